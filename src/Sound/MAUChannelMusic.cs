/*
 * Plays background music as a cycle of clips with random pauses between them, and never picks the
 * same clip twice in a row when more than one exists. Update drives the Idle, Playing and Waiting
 * cycle. Suspend and Restore keep a backup of the state, clip index and time, so the music resumes
 * where it stopped. Scene loads and messaging events decide whether the active scene is listed in
 * scenesAvailableOn, after incident rules have pruned that list. Play, Suspend, Restore and the
 * switch to Waiting mirror the channel into a sound incident keyed "Audio_" plus the object name,
 * which DoAfterLoad reads back after loading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MAUChannelMusic : MAUChannel
{
	/// <summary>
	/// Seconds left before the next clip starts; only Update in the Waiting state counts it down,
	/// and it is saved as the incident time in that state.
	/// </summary>
	float waitingTime;
	public float minWaitingTime = 60.0F;
	public float maxWaitingTime = 120.0F;
	public AudioClip[] fragments;
	/// <summary>
	/// Play indexes fragments with this value directly, so it must stay below fragments.Length.
	/// </summary>
	public int currentFragmentIndex;
	// Si es distinto de null esta indefinido pero suspendido
	MAUChannel.MAUChannelState? backupState;
	//Lugares en los que esta música puede sonar (en la lista odenada)
	public List<string> scenesAvailableOn;
	//Lista de cadenas: 
	//compuestala por 3 campos separados por |
	// 1- Escena en la que esta musica dejara de estar disponible cuando se active la incidencia
	// 2- Nombre de la incidencia
	// 3- Estado de la incidencia ( On | Off);
	public List<string> removeSceneFromAvailableListWhenIncident;
	/// <summary>
	/// Together with backupTime, this holds what Suspend captured, and it only means something
	/// while backupState is non-null.
	/// </summary>
	int backupFragmentIndex;
	float backupTime;
	
	public override void Awake()
	{
		base.Awake();
		soundType = MAUSoundType.Music;
		// Each listener added here is removed in OnDestroy with the same handler, so the two lists
		// must stay in step.
		MAUMessaging.AddListener(GameEvent.SuspendAmbienceMusicDuring, OnSuspendAmbienceMusicDuring);
		MAUMessaging.AddListener(GameEvent.SuspendMusic, OnSuspendMusic);
		MAUMessaging.AddListener(GameEvent.RestoreMusic, OnRestoreMusic);
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		MAUMessaging.RemoveListener(GameEvent.SuspendAmbienceMusicDuring, OnSuspendAmbienceMusicDuring);
		MAUMessaging.RemoveListener(GameEvent.SuspendMusic, OnSuspendMusic);
		MAUMessaging.RemoveListener(GameEvent.RestoreMusic, OnRestoreMusic);
		MAUWorld.Instance.UnregisterIncident("Audio_" + name);
	}
	
	public override void Play(float time = 0.0F, bool forceStart = false)
	{
		if (fragments != null && fragments.Length > 0)
		{
			AudioSource.clip = fragments[currentFragmentIndex];
			
			AudioSource.volume = volume;
			base.Play(time, forceStart);
			// The offset is applied after base.Play so playback starts at the requested point; for
			// example, Restore passing 42.5 resumes 42.5 seconds into the clip.
			AudioSource.time = time;
			state = MAUChannel.MAUChannelState.Playing;
			SaveChannelState();
		}
	}
	
	void Update()
	{
		switch(state)
		{
		case MAUChannel.MAUChannelState.Idle:
			break;
		case MAUChannel.MAUChannelState.Playing:
			// A clip that ended on its own, not one that is paused, starts a wait drawn between
			// minWaitingTime and maxWaitingTime, which is 60 to 120 seconds by default.
			if (!IsPlaying && !IsPaused)
			{
				state = MAUChannel.MAUChannelState.Waiting;
				waitingTime = Random.Range(minWaitingTime, maxWaitingTime);
				SaveChannelState();
			}
			break;
		case MAUChannel.MAUChannelState.Waiting:
			
			if (fragments != null)
			{
				//No hacer nada si la musica esta parada
				if (MAUWorld.Instance.SoundController.GeneralSoundPaused)
				{
					// Returning leaves waitingTime untouched, so the countdown picks up where it
					// stopped once general sound resumes.
					return;
				}
				waitingTime -= Time.deltaTime;
				if (waitingTime < 0.0F)
				{
					// Lo primero es ver que el siguiente fragmento no es el mismo que el actual (salvo que solo haya uno)
					if (fragments.Length > 1)
					{
						// Random.Range with ints excludes the upper bound, so draws fall in
						// 0..Length-1 and repeat until one differs from the current clip; with
						// three clips and current 1, only 0 or 2 ends the loop.
						int index = -1;
						do
						{
							index = Random.Range(0, fragments.Length);
						}
						while(index == currentFragmentIndex);
						currentFragmentIndex = index;
					}
					else
					{
						currentFragmentIndex = 0;
					}
					
					Play();
				}
			}
			
			break;
		}
	}
	/// <summary>
	/// For each "Scene|Incident|State" rule, the scene is removed when MAUSL.CheckIncidentState
	/// holds; nothing in this class adds scenes back, and malformed rules are logged and skipped.
	/// </summary>
	void UpdateScenesAvailableList()
	{
		if (removeSceneFromAvailableListWhenIncident != null)
		{
			foreach(string fragment in removeSceneFromAvailableListWhenIncident)
			{
				string[] tokens = fragment.Split ('|');
				if (tokens != null && tokens.Length == 3)
				{
					if (MAUSL.CheckIncidentState (tokens [1], tokens [2]))
					{
						scenesAvailableOn.Remove (tokens [0]);
					}
				}
				else
				{
					Debug.LogError ("[MAUChannelMusic] removeSceneFromAvailableListWhenIncident necesita tres parámetros separados por pipe (Escena|Incidencia|Estado) Si se cumple el estado de la incidencia se elimina la escena");
				}
			}
		}
	}
	
	protected override void OnLevelLoaded(int level)
	{
		base.OnLevelLoaded(level);
		Scene activeScene = SceneManager.GetActiveScene();
		// A scene named "Loading" neither suspends nor restores the channel.
		if (activeScene.name == "Loading")
		{
			return;
		}
		//Reactualizamos la lista de escenas disponibles
		UpdateScenesAvailableList();
		
		if (scenesAvailableOn.Contains(SceneManager.GetActiveScene().name))
		{
			Restore();
		}
		else
		{
			Suspend();
		}
	}
	/// <summary>
	/// Only the first Suspend records a backup; later calls leave it alone, so they cannot
	/// overwrite the real state with Idle.
	/// </summary>
	void Suspend()
	{
		if (backupState == null)
		{
			// Memorizar estado actual y parar reproduccion
			backupState = state;
			backupFragmentIndex = currentFragmentIndex;
			if (state == MAUChannel.MAUChannelState.Playing)
			{
				// The playback position is captured before the fade so Restore can resume at it.
				backupTime = AudioSource.time;
				FadeOut(0);
			}
			state = MAUChannel.MAUChannelState.Idle;
			SaveChannelState();
		}
	}
	/// <summary>
	/// Does nothing when no backup exists. Only a backed-up Playing state restarts the audio, while
	/// a Waiting state keeps whatever waitingTime it already had.
	/// </summary>
	void Restore()
	{
		// Restaurar el estado que tenia antes de hacer la copia de seguridad	
		if (backupState != null)
		{
			state = backupState.Value;
			if (state == MAUChannel.MAUChannelState.Playing)
			{
				currentFragmentIndex = backupFragmentIndex;
				Play(backupTime);
				FadeIn();
			}
			backupState = null;
			SaveChannelState();
		}
	}
	/// <summary>
	/// param[0] must be a boxed float duration. The channel suspends only if the active scene is
	/// available, and TryToRestore is scheduled by name, so renaming that method breaks the
	/// restore.
	/// </summary>
	bool OnSuspendAmbienceMusicDuring(GameEvent gameEvent, object[] param)
	{
		float totalTime = (float)param[0];
		//Reactualizamos la lista de escenas disponibles
		UpdateScenesAvailableList();
		if (scenesAvailableOn != null)
		{
			if (scenesAvailableOn.Contains(SceneManager.GetActiveScene().name))
			{
				Suspend();
				Invoke( "TryToRestore", totalTime);
			}
		}
		return false;
	}
	/// <summary>
	/// Only the channel whose GameObject name equals param[0] reacts, and it then returns true.
	/// </summary>
	bool OnSuspendMusic(GameEvent gameEvent, object[] param)
	{
		string aChannelName = (string)param [0];
		if (aChannelName == gameObject.name)
		{
			Suspend();
			return true;
		}
		return false;
	}
	bool OnRestoreMusic(GameEvent gameEvent, object[] param)
	{
		string aChannelName = (string)param[0];
		if (aChannelName == gameObject.name)
		{
			Restore();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Checks availability again, because the scene or the incidents may have changed during the
	/// delay.
	/// </summary>
	void TryToRestore()
	{
		//Reactualizamos la lista de escenas disponibles
		UpdateScenesAvailableList();
		if (scenesAvailableOn.Contains(SceneManager.GetActiveScene().name))
		{
			Restore();
		}
	}
	/// <summary>
	/// Resets to Idle with no backup, then rebuilds from the saved incident. An unsuspended Playing
	/// state restarts at the saved clip and time, and Waiting resumes its countdown. A suspended
	/// incident only refills the backup fields, so a later Restore resumes it.
	/// </summary>
	public override void DoAfterLoad()
	{
		base.DoAfterLoad();
		
		Stop();
		state = MAUChannel.MAUChannelState.Idle;
		backupState = null;
		
		// Ver el estado post carga, si hay que buscar en el diccionario las incidencias
		MAUIncidentSound incident = null;
		if (MAUWorld.Instance.HasIncident(("Audio_" + name)))
		{
			incident = MAUWorld.Instance.GetIncident("Audio_" + name) as MAUIncidentSound;
		}
		if (incident != null)
		{
			if (!incident.suspended)
			{
				//Resuelta
				switch(incident.channelState)
				{
				case MAUChannel.MAUChannelState.Playing:
					currentFragmentIndex = incident.fragmentIndex;
					this.Play(incident.time);
					FadeIn();
					break;
				case MAUChannel.MAUChannelState.Waiting:
					state = MAUChannel.MAUChannelState.Waiting;
					waitingTime = incident.time;
					break;
				}
			}
			else
			{
				//Suspendida
				backupState = incident.channelState;
				backupFragmentIndex = incident.fragmentIndex;
				backupTime = incident.time;
			}
		}
	}
	
	/// <summary>
	/// While suspended, the backup values are written, so the incident describes what to resume.
	/// The time field holds the playback position when Playing, the remaining wait when Waiting,
	/// and 0 otherwise.
	/// </summary>
	void SaveChannelState()
	{
		MAUIncidentSound incident = null;
		if (MAUWorld.Instance.HasIncident(("Audio_" + name)))
		{
			incident = MAUWorld.Instance.GetIncident("Audio_" + name) as MAUIncidentSound;
		}
		else
		{
			incident = new MAUIncidentSound(("Audio_" + name), new List<string>());
		}
		Debug.Log ("[MAUChannelMusic] SaveChannelState: "+name+" - "+state);
		incident.soundType = soundType;
		incident.suspended = (backupState != null);
		incident.fragmentIndex = (backupState == null) ? currentFragmentIndex : backupFragmentIndex;
		incident.channelState = (backupState == null) ? state : backupState.Value;
		if (backupState != null)
		{
			incident.time = backupTime;
		}
		else if (state == MAUChannel.MAUChannelState.Playing)
		{
			incident.time = AudioSource.time;
		}
		else if (state == MAUChannel.MAUChannelState.Waiting)
		{
			incident.time = waitingTime;
		}
		else
		{
			incident.time = 0;
		}
	}
}
