/*
 * Plays a random footstep clip for the current step type each time NewStep is called, choosing
 * from per-type clip lists. Start routes the sound to the mixer's FX group once the world has
 * loaded, and MAUFootstepsCollider triggers switch or reset the type between steps.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

[System.Serializable]
public class StepsByType
{
    public StepType stepType;
    public List<AudioClip> clips;
}

public class MAUFootsteps : MAUChannelFX
{
    [Range(0, 10)]
    public float volumeScale = 1;
    public StepType m_currentStepType;
    public List<StepsByType> stepsByType = new List<StepsByType>();
    int currentStepIndex = 0;
    NavMeshAgent m_agent;

    IEnumerator Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        m_agent = GetComponent<NavMeshAgent>();
        SetDefault();
        // The mixer is reached through MAUWorld, so the coroutine waits frame by frame until the
        // world has loaded.
        while (!MAUWorld.isLoaded) { yield return null; }
        AudioMixerGroup[] group = MAUWorld.Instance.SoundController.AudioMixer.FindMatchingGroups("FX");
        if (group.Length > 0)
        {
            audioSource.outputAudioMixerGroup = group[0];
        }
        else
        {
            Debug.LogError("[MAUSoundPlayOnce] No se ha encontrado el mixing group: FX");
        }
    }

    public void SetDefault()
    {
        // The first entry acts as the default type; an empty list leaves the type unchanged.
        if(stepsByType.Count > 0)
        {
            m_currentStepType = stepsByType[0].stepType;
        }
    }
    public void NewStep (string type = "")
    {
        if(!string.IsNullOrEmpty(type))
        {
            // The name must match a StepType member, because Enum.Parse throws otherwise.
            m_currentStepType = (StepType) StepType.Parse(typeof(StepType), type);
        }

        if(stepsByType.Count > 0)
        {
            StepsByType currStepsByType = null;

            foreach (var item in stepsByType)
            {
                if(item.stepType == m_currentStepType)
                {
                    currStepsByType = item;
                    break;
                }
            }

            if (currStepsByType != null)
            {
                int lastStepIndex = currentStepIndex;
                // Redraws until the index differs from the last one, unless there is only one
                // clip: with 3 clips after index 1, only 0 or 2 ends the loop. Because the index
                // starts at 0, the first step also avoids clip 0.
                do
                {
                    currentStepIndex = UnityEngine.Random.Range(0, currStepsByType.clips.Count);
                }
                while (lastStepIndex == currentStepIndex && currStepsByType.clips.Count > 1);

                AudioSource.volume = volumeScale;
                AudioSource.clip = currStepsByType.clips[currentStepIndex];
                Play();
            }
            else
            {
                Debug.LogError("No se han encontrado los pasos del tipo " + m_currentStepType);
            }
        }

    }
}
