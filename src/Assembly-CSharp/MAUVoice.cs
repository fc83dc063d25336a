/*
 * Plays a character's voice lines and keeps the lip-sync and facial-expression events in step with
 * the audio. Talk loads a clip from Resources by language, character and audio key, starts it on
 * the sibling MAUChannelVoice, and loads the matching phoneme and expression tracks. Each frame,
 * Update compares the audio time with the next entry in each track and sends it through
 * MAUMessaging once that time is reached. An index of -1 stops a track, which is how Skip halts
 * it; the component also registers itself with the world's sound controller and destroys its own
 * GameObject if registration is refused.
 */
using UnityEngine;

public class MAUVoice : MonoBehaviour 
{
	public MAUChannelVoice  channelVoice;
	public MAUPhoneme[]     phonemes = null;
	public MAUKeyFrame[]    expressions = null;
	public string           characterName;

	/// <summary>
	/// Assigned in Start, so OnDestroy's null check covers objects destroyed before Start ran.
	/// </summary>
	private MAUSoundController  soundController = null;
    
	// Phoneme utils
    private int currentPhonemeIndex = -1;
    private int currentExpressionIndex = -1;
    
	private void Awake()
	{
		channelVoice = GetComponent<MAUChannelVoice>();
		if(channelVoice == null)
		{
			Debug.LogError("[MAUVoice] No se encuentra el MAUChannelVoice");
		}
	}
	
    void Start() 
	{
		soundController = MAUWorld.Instance.SoundController;
		if( soundController.RegisterVoice(this) == false)
		{
			Destroy(this.gameObject);
		}
    }
    
    void OnDestroy()
	{
	    if(soundController!=null)
	    {
		    soundController.UnregisterVoice(this);
		}
    }
    
	
	void Update() 
	{
        if(phonemes != null)
        {
            // Only one entry per track is sent each frame, so entries that fall due together go
            // out on successive frames.
            if(currentPhonemeIndex >= 0 && currentPhonemeIndex < phonemes.Length)
            {
               //Check time
                if(channelVoice.AudioSource.time >= phonemes[currentPhonemeIndex].initSeconds)
                {
                    MAUMessaging.Send(GameEvent.NewPhoneme, characterName, phonemes[currentPhonemeIndex]);
                    currentPhonemeIndex = currentPhonemeIndex + 1;
                }
            }        
             
        }    
        if(expressions != null)
        {
            if(currentExpressionIndex >= 0 && currentExpressionIndex < expressions.Length)
            {
                //Check time
                if(channelVoice.AudioSource.time >= expressions[currentExpressionIndex].startTime)
                {
                    MAUMessaging.Send(GameEvent.NewExpression, expressions[currentExpressionIndex]);
                    currentExpressionIndex = currentExpressionIndex + 1;
                }
            }
             
        }    
    }
	

	public void Talk(MAUScriptRow dialogRow, float volume, bool forceStart = false)
	{
		// Path is voiceFolder/language/characterName/AudioKey; GetAudioClip builds the same path.
		string completeFilename = MAUConstants.voiceFolder + "/" + MAUWorld.Instance.LanguageManager.currentAudioLanguage + "/" + characterName + "/" + dialogRow.AudioKey;
		
        AudioClip a= Resources.Load<AudioClip>(completeFilename);
        if(a!=null)
        {
            // The dialog row lasts the clip length plus 0.2 seconds, e.g. a 2.5-second clip gives
            // 2.7, and a missing clip gives 3 seconds.
            MAUDialogManager.Instance.SetDialogRowTime(a.length + 0.2f);
            
            channelVoice.AudioSource.clip = a;
    	    channelVoice.AudioSource.volume = 1.0f;
    		channelVoice.Play(0, forceStart);
    		
    		phonemes = MAULipSync.lipSyncData.GetPhonemes(dialogRow.AudioKey, MAUWorld.Instance.LanguageManager.currentAudioLanguage);  
    		expressions = MAUExpressionsData.GetExpressions(dialogRow.AudioKey, MAUWorld.Instance.LanguageManager.currentAudioLanguage);   
    		  
    		// Playback of both tracks starts from the first entry only after the clip and tracks
    		// are in place.
    		currentPhonemeIndex = 0;
            currentExpressionIndex = 0;         
        }
        else
        {
            MAUDialogManager.Instance.SetDialogRowTime(3);
            Debug.LogError("[MAUVoice] Phrase '" + dialogRow.AudioKey + "' from character '" + characterName + "' not found. File: " + completeFilename);
        }
	}
	
	public AudioClip GetAudioClip(MAUScriptRow dialogRow)
	{
	    // Clearing the tracks means Update sends no phoneme or expression events for a clip played
	    // from this result.
	    phonemes = null;
  	    expressions = null;
		return Resources.Load<AudioClip>(MAUConstants.voiceFolder + "/" + MAUWorld.Instance.LanguageManager.currentAudioLanguage + "/" + characterName + "/" + dialogRow.AudioKey);
	}

	/// <summary>
	/// Detiene el diálogo y cierra la boca del personaje.
	/// </summary>
    public void Skip()
    {
        if(channelVoice != null)
        {
			channelVoice.Stop();
        }
        // Sends the closed-mouth phoneme so the face does not stay on the last phoneme sent, then
        // sets both indices to -1 so Update sends nothing until the next Talk.
        MAUMessaging.Send(GameEvent.NewPhoneme, characterName, MAULipSync.phonemeMouthClosed);
        currentPhonemeIndex = -1; 
        currentExpressionIndex = -1;
               
    }
}
