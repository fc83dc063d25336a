using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// A event defined for a video.
/// </summary>
[Serializable]
public class VideoEvent
{
    /// <summary>
    /// The time in seconds required to run the event.
    /// </summary>
    public float startSeconds;
    
    /// <summary>
    /// Run this event if the user skip the video.
    /// </summary>
    public bool runOnSkip;

    /// <summary>
    /// The method to run with their given parameters.
    /// </summary>
    public string method;

    /// <summary>
    /// A collection of parameters to run with the given method.
    /// </summary>
    public string[] parameters;

    /// <summary>
    /// Dicitionary with the default method parameters.
    /// </summary>
    public static Dictionary<string, string[]> paramsPerEvent;

    /// <summary>
    /// Initializes a new instance of the <see cref="VideoEvent"/> class.
    /// </summary>
    public VideoEvent()
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VideoEvent"/> class.
    /// </summary>
    /// <param name="startSeconds">The time in seconds required to run the event.</param>
    /// <param name="method">The method to invoke.</param>
    /// <param name="parameters">A collection of parameters to run with the given method.</param>
    public VideoEvent(float startSeconds, string method, string[] parameters)
    {
        this.startSeconds = startSeconds;
        this.method = method;
        this.parameters = parameters;
    }

    /// <summary>
    /// Fills the Default params dictionary.
    /// </summary>
    public static void InitParamsPerEvent()
    {
        paramsPerEvent = new Dictionary<string, string[]>();
        paramsPerEvent.Add("ShowSub", new string[] { "PhraseIndex", "x", "y", "Width", "Peak" } );
        paramsPerEvent.Add("ClearSub", new string[] { });
        paramsPerEvent.Add("PlaySound", new string[] { "SoundType", "Name", "FadeIn", "Seek" } );
        paramsPerEvent.Add("PlaySoundOnce", new string[] { "SoundType", "Name", "FadeIn", "Seek" });
        paramsPerEvent.Add("FadeSound", new string[] { "SoundType", "Name", "TargetVol", "Duration" } );
        paramsPerEvent.Add("Vibrate", new string[] { "Motor", "Intensity", "Duration" });
        paramsPerEvent.Add("DisableReverb", new string[] { });
        paramsPerEvent.Add("EnableReverb", new string[] { });
        paramsPerEvent.Add("PresetReverb", new string[] { "Preset", "MinDistance", "MaxDistance" });
    }

    /// <summary>
    /// Makes a copy of the current VideoEvent .
    /// </summary>
    public VideoEvent Copy()
    {
        VideoEvent newEvent = new VideoEvent();
        newEvent.startSeconds = this.startSeconds;
        newEvent.runOnSkip = this.runOnSkip;
        newEvent.method = this.method;

        if (this.parameters != null)
        {
            newEvent.parameters = new string[this.parameters.Length];
            this.parameters.CopyTo(newEvent.parameters, 0);
        }

        return newEvent;
    }
}

/// <summary>
/// Controls the video events and allows to run given methods to a specific time.
/// </summary>
public class MAUVideoController : MonoBehaviour, IMAUVideoEventsHandler
{
    /// <summary>
    /// A collection of events defined for this video.
    /// </summary>
    [HideInInspector]
    public List<VideoEvent> events = new List<VideoEvent>();

    /// <summary>
    /// The current event running.
    /// </summary>
    [HideInInspector]
    public int currentEventIndex = 0;

    /// <summary>
    /// List of rows of DIALOG to be used scenes and videos.
    /// </summary>
    public List<MAUScriptRow> scriptRows = new List<MAUScriptRow>();

    private MAUViewportVideo viewportVideo;
    

    /// <summary>
    /// Sets the viewport video controlled by this script.
    /// </summary>
    public MAUViewportVideo ViewportVideo
    {
        set
        {
            viewportVideo = value;
        }
    }


    #region EventHandling

    void Awake()
    {
        MAUMessaging.AddListener(GameEvent.VideoSkipped, OnVideoSkipped);
        MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoEnds);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.VideoSkipped, OnVideoSkipped);
        MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoEnds);
    }

    /// <summary>
    /// Loads the events from {VideoName}Events_{Language} file, or from {VideoName}Events if it does not exist.
    /// </summary>
    /// <param name="getEventsFrom">If it is assigned, loads the events from other video file name stored on the language resources.</param>
    private void LoadEvents(string getEventsFrom = "")
    {
        TextAsset file;
        string eventFileName;
        string videoName = (getEventsFrom != String.Empty) ? getEventsFrom : viewportVideo.VideoName;

        eventFileName = videoName + "Events_" + MAUWorld.Instance.LanguageManager.CurrentLanguage;
        file = Resources.Load("Movies/" + eventFileName) as TextAsset;

        if (file == null)
        {
            eventFileName = videoName + "Events";
            file = Resources.Load("Movies/" + eventFileName) as TextAsset;
        }

        if (file != null)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<VideoEvent>));

            using (StringReader reader = new StringReader(file.text))
            {
                this.events = (List<VideoEvent>)serializer.Deserialize(reader);
            }

            Debug.Log("[MAUVideoController] Cargado el ficheo de eventos: " + videoName);
        }
        else
        {
            Debug.Log("[MAUVideoController] No se ha creado el fichero de eventos para el video " + videoName);
        }
    }

    /// <summary>
    /// Initializes this script and load the events from the video clip name.
    /// </summary>
    /// <param name="getRowsFromHotspot">If it is assigned, loads the state rows (from CSV files) from other hotspot name.</param>
    /// <param name="getEventsFrom">If it is assigned, loads the events from other video file name stored on the language resources.</param>
    public void Initialize( MAUViewportVideo viewport, string getRowsFromHotspot = "", string getEventsFrom = "" )
    {
        viewportVideo = viewport;

        this.scriptRows = MAUWorld.Instance.Script.Videos.GetRowsFromVideo((getRowsFromHotspot == string.Empty) ? viewport.VideoName : getRowsFromHotspot);

        LoadEvents(getEventsFrom);
    }

    /// <summary>
    /// Checks the current video time to invoke the event methods.
    /// </summary>
    void Update()
    {
        if (viewportVideo.VideoState == VideoState.Playing && currentEventIndex < events.Count)
        {
            if (viewportVideo.CurrentTime > events[currentEventIndex].startSeconds)
            {
                MethodInfo m = this.GetType().GetMethod(events[currentEventIndex].method);
                m.Invoke(this, events[currentEventIndex].parameters);

                currentEventIndex++;
            }
        }
    }

    /// <summary>
    /// Invoked when the video is skipped to run required events (as move player, show character, etc....).
    /// </summary>
    private bool OnVideoSkipped(GameEvent gameEvent, params object[] param)
    {
        if (!gameObject.activeInHierarchy)
            return false;

        for (int i = currentEventIndex; i < events.Count; i++) 
        {
            if (events[i].runOnSkip)
            {
                MethodInfo m = this.GetType().GetMethod(events[i].method);
                m.Invoke(this, events[i].parameters);
            }
        }

        ClearSub();
        return false;
    }

    /// <summary>
    /// Triggered when a video state changes; if this video has ended, skips the pending video phrases.
    /// </summary>
    /// <param name="gameEvent">Event type: VIDEOSTATECHANGE </param>
    /// <param name="param">MAUViewportVideo</param>
    private bool OnVideoEnds(GameEvent gameEvent, object[] param)
    {
        MAUViewportVideo viewportVideo = (MAUViewportVideo)param[0];

        if (viewportVideo.VideoState == VideoState.End && viewportVideo == this.viewportVideo)
        {
            MAUDialogManager.Instance.SkipVideoPhrases();
        }

        return false;
    }

    #endregion

    #region Events

    public void ShowSub(string phraseIndex, string x, string y, string width, string peak)
    {
        if (int.Parse(phraseIndex) >= scriptRows.Count)
        {
            Debug.LogError("[MAUVideoController] ERROR! phraseIndex is greater than scriptRows.Count!!");
        }
        else
        {
            MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(
                float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture)),
                float.Parse(width, CultureInfo.InvariantCulture), BallonPeakPosition.NoPeak);
                
            MAUDialogManager.Instance.PlayVideoRow(scriptRows[int.Parse(phraseIndex)], int.Parse(peak));

            //Now subtitles are eternal!!!!
            MAUDialogManager.Instance.SetDialogRowTime(float.MaxValue);
        }
    }

    public void ClearSub()
    {
        MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
        MAUWorld.Instance.UIController.godDialogCanvas.Hide();
    }

    public void PlaySound(string soundType, string name, string fadeIn, string seek)
    {
        MAUSoundType type = (MAUSoundType) Enum.Parse(typeof(MAUSoundType), soundType);
        bool fade = bool.Parse(fadeIn);
        float seekNormalized = float.Parse(seek, CultureInfo.InvariantCulture);

        MAUSL.PlaySound(type, name, fade, seekNormalized);
    }

    public void PlaySoundOnce(string soundType, string name, string fadeIn, string seek)
    {
        MAUSoundType type = (MAUSoundType)Enum.Parse(typeof(MAUSoundType), soundType);
        bool fade = bool.Parse(fadeIn);
        float seekNormalized = float.Parse(seek, CultureInfo.InvariantCulture);

        MAUSL.PlaySoundOnce(type, name, fade, seekNormalized);
    }

    public void FadeSound(string soundType, string name, string targetVol, string time)
    {
        MAUSoundType type = (MAUSoundType)Enum.Parse(typeof(MAUSoundType), soundType);
        float target = float.Parse(targetVol, CultureInfo.InvariantCulture);
        float duration = float.Parse(time, CultureInfo.InvariantCulture);

        MAUSL.FadeSound(type, name, target, duration);
    }

    public void Vibrate(string motor, string intensity, string duration)
    {
        MAUGamePad.VibrationMotor motorType = (MAUGamePad.VibrationMotor)Enum.Parse(typeof(MAUGamePad.VibrationMotor), motor);
        float intensityLevel = float.Parse(intensity, CultureInfo.InvariantCulture);
        float timeSeconds = float.Parse(duration, CultureInfo.InvariantCulture);

        if (MAUGamePad.isLoaded)
            MAUGamePad.Instance.Vibrate(motorType, intensityLevel, timeSeconds);
    }

    public void DisableReverb()
    {
        MAUSL.DisableReverb();
    }

    public void EnableReverb()
    {
        MAUSL.EnableReverb();
    }

    public void PresetReverb(string reverbPreset, string minDistance, string maxDistance)
    {
        MAUSL.PresetReverb(
            (AudioReverbPreset) Enum.Parse(typeof(AudioReverbPreset), reverbPreset),
            float.Parse(minDistance, CultureInfo.InvariantCulture), float.Parse(maxDistance, CultureInfo.InvariantCulture)
        );
    }

    #endregion
}
