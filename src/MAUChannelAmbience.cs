/*
 * An ambience channel that stores its Idle/Playing state in a world incident named "Audio_" plus
 * the GameObject name. After a load, DoAfterLoad uses that stored state to fade back in the
 * ambience that was playing.
 */
using UnityEngine;

public class MAUChannelAmbience : MAUChannel {

	override public void Awake()
	{		
		base.Awake ();
		this.soundType = MAUSoundType.Ambience;

        state = MAUChannel.MAUChannelState.Idle;
	}

	override public void OnDestroy()
	{
		base.OnDestroy();
		MAUWorld.Instance.UnregisterIncident( "Audio_" + name );	
	}	

	/// <summary>
	/// The state becomes Playing and is saved even if base.Play skipped playback because general
	/// sound was paused.
	/// </summary>
	override public void Play(float time = 0.0f, bool forceStart = false)
	{
		base.Play( time, false );
		this.state = MAUChannelState.Playing;
		SaveChannelState();
	}

	override public void Stop()
	{
		base.Stop();
		this.state = MAUChannelState.Idle;
		SaveChannelState();
	}

	override public void Fade( float initVolume, float endVolume, float fadeTime = 0f ) {
		base.Fade( initVolume, endVolume, fadeTime );

		// A fade to silence marks the channel Idle, so it is not restored after a load.
		if ( endVolume == 0.0f ) {
            state = MAUChannelState.Idle;
			SaveChannelState();
		}
	}

	/// <summary>
	/// It calls base.Stop instead of the override, so the stored Playing state is not overwritten
	/// with Idle before it is read below.
	/// </summary>
	override public void DoAfterLoad()
	{
		base.DoAfterLoad();

		base.Stop(); // Paramos el sonido
		state = MAUChannelState.Idle;

		MAUIncidentSound incidentSound = null;
		if ( MAUWorld.Instance.HasIncident( "Audio_" + name )) { // Si hay incidencia de sonido
			incidentSound = (MAUWorld.Instance.GetIncident( "Audio_" + name) as MAUIncidentSound);
		}

		if ( incidentSound != null && incidentSound.channelState == MAUChannelState.Playing ) { // Si estaba sonado
			Fade( 0, this.volume, 2.0f ); // Fade de entrada de 2 segundos
		}
	}

	/// <summary>
	/// Fetches the existing incident or constructs a new one, then copies the sound type and state
	/// into it.
	/// </summary>
	private void SaveChannelState() {
		MAUIncidentSound sound = null;
		if (MAUWorld.Instance.HasIncident( "Audio_" + name )) {
			sound = ( MAUWorld.Instance.GetIncident( "Audio_" + name ) as MAUIncidentSound);
		} else {
			sound = new MAUIncidentSound( "Audio_" + name ,new System.Collections.Generic.List<string>());
		}
		Debug.Log("[MAUChannelAmbience] SaveChannelState: "+name+" - "+this.state);
		sound.soundType = this.soundType;
		sound.channelState = this.state;
	}

}
