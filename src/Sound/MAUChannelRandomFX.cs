/*
 * Plays random effect clips at a random volume and stereo pan, with 10 to 30 second pauses between
 * them, but only in scenes listed in scenesAvailableOn. Update runs the Idle, Playing and Waiting
 * cycle, and OnLevelLoaded starts a wait in listed scenes or goes Idle elsewhere. Nothing here
 * saves state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MAUChannelRandomFX : MAUChannel
{
	public MAUChannel.MAUChannelState state;
	float waitingTime;
	public AudioClip[] soundFX;
	public int currentFragmentIndex;
	//Lugares en los que esta música puede sonar (en la lista odenada)
	public List<string> scenesAvailableOn;
	
	public override void Awake()
	{
		base.Awake();
		soundType = MAUSoundType.FX;
	}
	
	public override void Play(float time = 0.0F, bool forceStart = false)
	{
		if (soundFX != null && soundFX.Length > 0)
		{
			AudioSource.clip = soundFX[currentFragmentIndex];
			// Volume is scaled to between 50% and 100% of the channel volume. Pan maps
			// Random.value from 0..1 onto -1..1, so 0.25 gives -0.5, toward the left.
			AudioSource.volume = Random.Range(0.5f,1) * volume;
			AudioSource.panStereo = Random.value * 2.0f - 1.0f; 
			base.Play(time, forceStart);
			state = MAUChannel.MAUChannelState.Playing;
		}
	}
	
	void Update()
	{
		switch(state)
		{
		case MAUChannel.MAUChannelState.Idle:
			break;
		case MAUChannel.MAUChannelState.Playing:
			if (!IsPlaying && !IsPaused)
			{
				state = MAUChannel.MAUChannelState.Waiting;
				waitingTime = Random.Range(10.0F, 30.0F);
			}
			break;
		case MAUChannel.MAUChannelState.Waiting:
			//No hacer nada si los FX estan parados
			if (MAUWorld.Instance.SoundController.GeneralSoundPaused)
			{
				return;
			}
			waitingTime -= Time.deltaTime;
			if (waitingTime < 0.0F)
			{
				// Lo primero es ver que el siguiente fragmento no es el mismo que el actual (salvo que solo haya uno)
				if (soundFX.Length > 1)
				{
					int index = -1;
					do
					{
						// Redraws until the clip differs from the last one; the Length > 1 check
						// keeps this loop from spinning forever on a single clip.
						index = Random.Range(0, soundFX.Length);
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
			break;
		}
	}
	
	protected override void OnLevelLoaded(int level)
	{
		base.OnLevelLoaded(level);
		Scene activeScene = SceneManager.GetActiveScene();
		if (activeScene.name == "Loading")
		{
			return;
		}
		if (scenesAvailableOn.Contains(SceneManager.GetActiveScene().name))
		{
			// Only an Idle channel starts waiting, so a scene change does not restart an effect
			// that is playing or already waiting.
			if (state == MAUChannel.MAUChannelState.Idle)
			{
				state = MAUChannel.MAUChannelState.Waiting;
				waitingTime = Random.Range(10.0F, 30.0F);
			}
		}
		else
		{
			state = MAUChannel.MAUChannelState.Idle;
		}
	}
}
