using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Dialog manager.
/// </summary>
public class MAUDialogManager : MonoBehaviour
{
	public struct ConversationLevel
	{
        public List<MAUScriptRow>   vRows;
        public string               strScriptCode;
        public string               conv;
        public string               key;
    }
    
    
    const float SECURE_SKIP_DIALOG_TIME = 0.25f;		// Global const
    private float m_fSecureSkipDialogTime = SECURE_SKIP_DIALOG_TIME;		// Not enough time to press skip when a rowdialog begins

	private static MAUDialogManager instance;			/// Singleton instance
    
    private bool waitForCurrentVideo = false;
    private float m_fWaitSeconds = -1;

    private bool        m_bShowDialog = false;
    private MAUScriptRow m_CurrentDialogRow = null;
    private Queue<MAUScriptRow> m_vDialogsQueue = new Queue<MAUScriptRow>();
    private Queue<MAUScriptRow> m_vDialogsQueueToInsert = new Queue<MAUScriptRow>();
    private List<int> m_vSkipPhrase = new List<int>();
    private float m_fCurrentPhraseTime = 0;

    private bool        m_bShowConversation = false;
    private int         m_iCurrentConversationLevel = 0;
    private int         m_iPreviousConversationLevel = -1;
    private int         m_iNextConversationLevel = -1;
    private Dictionary<int, ConversationLevel> m_vConversationLevelsDictionary = new Dictionary<int, ConversationLevel>();
    private MAUConversationController   m_ConversationController;
    private MAUSetConversation          m_ConversationSettings;
    private bool                        m_bEnableGoBack = false;
    private bool                        m_bEnableExit = true;

    private MAUIncidentConversation m_CurrentConversationIncident;

    private List<int> m_vSkipConvOptions = new List<int>();
    private List<MAUScriptRow> m_vConversationCurrentLevelStrOptions = new List<MAUScriptRow>();

    public bool Paused;
    public delegate void OnCurrentRowEndsType();
    public OnCurrentRowEndsType OnCurrentRowEnds;
	private bool queueFlushed = false;
    private Vector2? fixedPosition = null;
    private float fixedWidth = 0.0f;
    private BallonPeakPosition fixedPeak = BallonPeakPosition.NoPeak;

    /// <summary>
    /// If loaded.
    /// </summary>
    public static bool isLoaded
    {
        get { return instance != null; }
    }

    /// <summary>
    /// Singleton instance
    /// </summary>
    public static MAUDialogManager Instance
    {
        get { return instance; }
    }

    public List<int> SkipPhraseList { get { return m_vSkipPhrase; } }
    public Dictionary<int, ConversationLevel> ConversationLevelsDictionary { get { return m_vConversationLevelsDictionary; } }
    public MAUSetConversation ConversationSettings
    {
        get { return m_ConversationSettings; }
    }
    public string CurrentConversationName { get; set;  }
    public bool IsWorking { get { return m_bShowConversation || m_bShowDialog; } }
    public bool IsShowingDialog { get { return m_bShowDialog; } set { m_bShowDialog = value; } }
    public bool IsShowingConversation { get { return m_bShowConversation; } set { m_bShowConversation = value; } }
    public bool IsConversationGoBackEnabled { get { return m_bEnableGoBack; } }
    public bool IsConversationExitEnabled { get { return m_bEnableExit; } }
    public int CurrentConversationLevel { get { return m_iCurrentConversationLevel; } }
    public int PreviousConversationLevel { get { return m_iPreviousConversationLevel; } }
    public MAUScriptRow CurrentDialogRow { get { return m_CurrentDialogRow; } }
    public int DialogRowsCount { get { return m_vDialogsQueue.Count; } }
    public List<MAUScriptRow> currentConversationOnOpenRows = new List<MAUScriptRow>(); 
    public Vector2? FixedPosition
    {
        get
        {
            if(fixedPosition != null)
            {
                Vector2 retVal = new Vector2(fixedPosition.Value.x, fixedPosition.Value.y);
                fixedPosition = null;
                return retVal;
            }
            return null;
        }
        set
        {
            fixedPosition = value;
        }
    }
    public float FixedWidth
    {
        get
        {
            float retVal = fixedWidth;
            fixedWidth = 0.0f;
            return retVal;
        }
        set
        {
            fixedWidth = value;
        }
    }
    public BallonPeakPosition FixedPeak
    {
        get
        {
            BallonPeakPosition retVal = fixedPeak;
            fixedPeak = BallonPeakPosition.NoPeak;
            return retVal;
        }
        set
        {
            fixedPeak = value;
        }
    }
    public bool BuildingBalloon
    {
        get
        {
            return MAUWorld.Instance.UIController.defaultDialogCanvas.BuildingBalloon
                    || MAUWorld.Instance.UIController.godDialogCanvas.BuildingBalloon
                    || MAUWorld.Instance.UIController.infoDialogCanvas.BuildingBalloon;
        }
    }

	/// <summary>
	/// Creates the instance.
	/// </summary>
	void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }

        MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputModeChange);
        MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.High);
    }

    // Use this for initialization
    void Start()
    {
	}

    private void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
        MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnClick);
    }

    /// <summary>
    /// Raises the click event.
    /// </summary>
    /// <param name="gameEvent">Game event.</param>
    /// <param name="param">Parameters.</param>
    private bool OnClick(GameEvent gameEvent, params object[] param)
    {
        if(MAUWorld.Instance.InputMode == MAUInputMode.GamePad && param != null && param.Length > 0)
        {
            MAUGamePadButton button = (MAUGamePadButton)param[0];
            if (button != MAUGamePadButton.Accept) return false;
        }

        // If the current dialogue row is a video, do not skip dialog rows because the video
        // could have a PhraseID while the dialogue row of the video does not
        if (m_CurrentDialogRow != null && m_CurrentDialogRow.Screen == "Video")
        {
            return false;
        }

		// Skip dialog text
		if(m_bShowDialog && m_fSecureSkipDialogTime <= 0 && !BuildingBalloon)
		{
            MAUMessaging.Send(GameEvent.DialogSkipped, m_CurrentDialogRow, m_vDialogsQueue);
            if (m_CurrentDialogRow != null && m_CurrentDialogRow.Character.ToUpper().CompareTo("GOD") != 0 && m_CurrentDialogRow.Character.ToUpper().CompareTo("INFO") != 0)
			{
                MAUWorld.Instance.SoundController.SkipVoice(m_CurrentDialogRow.Character);
            }
            m_fWaitSeconds = 0;
            GoToNextDialogRow();

            return true;
        }
        return false;
    }

    void Update()
    {
        if(m_fSecureSkipDialogTime > 0)
        {
            m_fSecureSkipDialogTime -= Time.deltaTime;
        }

        if(m_fWaitSeconds > 0)
        {
            m_fWaitSeconds -= Time.deltaTime;
            return;
        }

        if (waitForCurrentVideo && (MAUViewportManager.Instance.CurrentViewport is MAUViewportVideo))
        {
            if (((MAUViewportManager.Instance.CurrentViewport as MAUViewportVideo).VideoState == VideoState.End))
            {
                waitForCurrentVideo = false;
            }
            else
            {
                return;
            }
        }
        
        if (m_bShowDialog && !Paused && m_CurrentDialogRow != null)
        {
            m_fCurrentPhraseTime -= Time.deltaTime;
            if (m_fCurrentPhraseTime <= 0)
            {
                GoToNextDialogRow();
            }
        }

        if(this.removeViewportCloseAnimationEndsListener)
        {
            MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds);
            removeViewportCloseAnimationEndsListener = false;
        }
    }
    
    /// <summary>
    /// Wait the specified _fSeconds.
    /// </summary>
    /// <param name="_fSeconds">F seconds.</param>
    public void Wait(float _fSeconds)
    {
        m_fWaitSeconds = _fSeconds;
    }
    
    public void WaitForCurrentVideo()
    {
        waitForCurrentVideo = true;
    }

    /// <summary>
    /// Skips the phrase.
    /// </summary>
    public void SkipPhrase(int[] _vPhrasesID)
    {
        for (int i = 0; i < _vPhrasesID.Length; i++)
            m_vSkipPhrase.Add(_vPhrasesID[i]);
    }

    public void SkipPhrase(int _iPhraseID)
    {
        int[] _vPhrasesID = new int[1]{ _iPhraseID };
        SkipPhrase(_vPhrasesID);
    }
    
	/// <summary>
	/// Keeps the phrase.
	/// </summary>
	public void KeepPhrase(params int[] keepPhrases)
	{
		List<int> keepPhraseList = new List<int>(keepPhrases);
		foreach (MAUScriptRow row in m_vDialogsQueue)
            if(!keepPhraseList.Contains(row.PharseID)) m_vSkipPhrase.Add(row.PharseID);
        if (!keepPhraseList.Contains(m_CurrentDialogRow.PharseID)) m_vSkipPhrase.Add(m_CurrentDialogRow.PharseID);
    }

    /// <summary>
    /// Clears the skip phrase list.
    /// </summary>
    public void ClearSkipPhraseList()
    {
        m_vSkipPhrase.Clear();
    }

    /// <summary>
    /// Dangerous! Forces skip of all pending dialogs
    /// </summary>
    public void ForceSkipAll()
    {
        if(!m_bShowConversation)
        {
            for (int i = 0, n = m_vDialogsQueue.Count; i < n; i++)
            {
                MAUScriptEngine.Instance.ForceExecuteDelayedCode();
                MAUScriptRow row = m_vDialogsQueue.Dequeue();
                if (row != null)
                {
                    MAUScriptEngine.Instance.ExecuteScript(row.ScriptCode, null);
                }
            }

            StopDialog();
        }
    }

    public void SetDialogFixedPositionAndWidth(Vector2 _vectorPos, float width = 0, BallonPeakPosition peak = BallonPeakPosition.NoPeak)
    {
        FixedPosition = _vectorPos;
        FixedWidth = width;
        FixedPeak = peak;
    }
    
	public void AddRowToDialog(MAUScriptRow _row)
    {
        m_vDialogsQueue.Enqueue(_row);
    }

    public void AddRowToDialogInCurrentPosition(MAUScriptRow _row)
    {
        m_vDialogsQueueToInsert.Enqueue(_row);
    }

    private void EnqueuePendingRows()
    {
        Queue<MAUScriptRow> preservedQueue = m_vDialogsQueue;
        m_vDialogsQueue = new Queue<MAUScriptRow>();
        
        while (m_vDialogsQueueToInsert.Count > 0)
            m_vDialogsQueue.Enqueue(m_vDialogsQueueToInsert.Dequeue());

        while (preservedQueue.Count > 0)
            m_vDialogsQueue.Enqueue(preservedQueue.Dequeue());
    }

    public void PlayDialog()
    {
        if (m_vDialogsQueue.Count > 0 && !Paused)
        {
            MAUMessaging.Send(GameEvent.DialogStarts);
            GoToNextDialogRow();
        }
    }

    public void StopDialog()
    {
        if (m_CurrentDialogRow != null && m_CurrentDialogRow.Character.ToUpper().CompareTo("GOD") != 0)
        {
            MAUWorld.Instance.SoundController.SkipVoice(m_CurrentDialogRow.Character);
        }

        m_vDialogsQueue.Clear();
        GoToNextDialogRow();
    }

    public void SkipVideoPhrases()
    {
        if(m_CurrentDialogRow != null && m_CurrentDialogRow.Key.StartsWith("Video_"))
        {
            if (m_CurrentDialogRow.Character.ToUpper().CompareTo("GOD") != 0)
            {
                MAUWorld.Instance.SoundController.SkipVoice(m_CurrentDialogRow.Character);
            }
            GoToNextDialogRow();
        }
    }

    public void FlushQueue()
    {
        m_vDialogsQueue.Clear();
        m_vSkipPhrase.Clear();
        queueFlushed = true;
    }

    public bool GoToNextDialogRow()
    {
        if(OnCurrentRowEnds != null)
        {
            OnCurrentRowEnds();
            OnCurrentRowEnds = null;
        }

        if (Paused)
        {
            MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
            MAUWorld.Instance.UIController.godDialogCanvas.Hide();
            MAUWorld.Instance.UIController.infoDialogCanvas.Hide();
            m_fCurrentPhraseTime = -1;
            return false;
        }

        if (m_vDialogsQueueToInsert.Count > 0)
            EnqueuePendingRows();
        
        if (m_vDialogsQueue.Count > 0)
        {
            MAUScriptRow row = m_vDialogsQueue.Dequeue();
            if(MAUViewportManager.Instance.CurrentViewport != null)
            {
                MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
            }

            if (m_vSkipPhrase.Contains(row.PharseID)) return GoToNextDialogRow();
            else return PlayDialogRow(row);
        }
        else
        {
            // No more dialogue rows
            m_bShowDialog = false;
            m_fCurrentPhraseTime = 0.0f;
            m_CurrentDialogRow = null;
			queueFlushed = false;

			// Hide default balloon
			MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
            MAUWorld.Instance.UIController.godDialogCanvas.Hide();
            MAUWorld.Instance.UIController.infoDialogCanvas.Hide();

            ClearSkipPhraseList();

            if (m_bShowConversation)
            {
                if(m_vConversationCurrentLevelStrOptions.Count > 0)
                    ShowConversationCurrentLevelOptions();
                else
                    GoToNextConversationLevel();
            }
            
			if(MAUViewportManager.Instance.CurrentViewport != null && !MAUInventoryManager.Instance.UseWindowController.ShowingItems)
			{
                MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D, null);
            }

            MAUMessaging.Send(GameEvent.DialogEnds);
            return false;
        }
    }
    
    private bool PlayDialogRow(MAUScriptRow _row)
    {
        m_CurrentDialogRow = _row;

        MAUMessaging.Send(GameEvent.PlayDialogRow, m_CurrentDialogRow);
        
        m_fSecureSkipDialogTime = SECURE_SKIP_DIALOG_TIME;

        
		if(_row.Character != "INFO")
		{
	        // Execute script marked on this row
	        bool scriptExecution = MAUScriptEngine.Instance.ExecuteScript(_row.ScriptCode, this);
			// Execute internal script
	        bool internalScriptExecution = MAUScriptEngine.Instance.ExecuteInternalScript(_row.Screen != "Conv" ? _row.Screen : _row.Hotspot, _row.Key);

	        if (internalScriptExecution)
	        {
				if (scriptExecution)
				{
					Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
				}
	        }
		}

        // Check if the queue has been flushed. If so we have to go to next dialog row
        if(queueFlushed)
        {
            queueFlushed = false;
            return GoToNextDialogRow();
        }

        if(m_vSkipPhrase.Contains(_row.PharseID))
        {
            return GoToNextDialogRow();
        }
        
        if(_row.Character.ToUpper().CompareTo("MAUSL") == 0)
        {
            UnityEngine.Debug.Log("[MAUDialogManager][PlayDialogRow] Executing just MAUSL code");

            SetDialogRowTime(0);
            m_bShowDialog = true;
            return true;
        }

        BallonPeakPosition peak = FixedPeak;
        float offsetPercent = 0.2f;

        if (m_ConversationSettings != null)
        {
            MAUSetConversation.MAUConversationCharacterSetup characterSetup = null;
            foreach (MAUSetConversation.MAUConversationCharacterSetup setup in m_ConversationSettings.m_CharactersSetup)
            {
                if (setup.m_CharacterNameInScript == _row.Character.ToUpper())
                {
                    characterSetup = setup;
                    break;
                }
            }
            if (characterSetup != null)
            {
                peak = characterSetup.balloonPeakPosition;
                offsetPercent = characterSetup.balloonPeakOffsetPercent;
            }
        }

        // Show balloon
        ShowBalloon(m_CurrentDialogRow.Character, m_CurrentDialogRow.GetTranslatedText(string.Empty), peak, offsetPercent, true, MAUDialogCanvasInfo.InfoType.NORMAL);
        
        if (m_bShowConversation)
        {
            MAUViewportManager.Instance.ShowConversationViewports(_row.Character.ToUpper());
        }
		
        return true;
    }

    public void PlayGeneralRow(string key, BallonPeakPosition peak = BallonPeakPosition.NoPeak)
    {
        MAUScriptGeneralString row = MAUWorld.Instance.Script.GetGeneralString(key);

        ShowBalloon(row.Character, row.GetTranslatedText(string.Empty).ToUpper(), peak, 0.2f, true, MAUDialogCanvasInfo.InfoType.NORMAL);
    }

    public void PlayGeneralRow(MAUScriptGeneralString row, BallonPeakPosition peak = BallonPeakPosition.NoPeak)
    {
        ShowBalloon(row.Character, row.GetTranslatedText(string.Empty).ToUpper(), peak, 0.2f, true, MAUDialogCanvasInfo.InfoType.NORMAL);
    }

    public MAUDialogCanvas PlayVideoRow(MAUScriptRow _row, int peak)
    {
        m_CurrentDialogRow = _row;
        
        return ShowBalloon(m_CurrentDialogRow.Character, m_CurrentDialogRow.GetTranslatedText(string.Empty), (BallonPeakPosition)peak, 0.2f, false, MAUDialogCanvasInfo.InfoType.NORMAL);
    }
    
    private MAUDialogCanvas ShowBalloon(string character, string text, BallonPeakPosition peak, float offsetPercent = 0.2f, bool playVoice = true, MAUDialogCanvasInfo.InfoType infoType = MAUDialogCanvasInfo.InfoType.NORMAL)
    {
        m_bShowDialog = true;

        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log("[MAUDialogManager][PlayDialogRow]" + character + " - " + text);
        }

        if(character.ToUpper().CompareTo("GOD") == 0)
        {
            SetDialogRowTime(float.MaxValue);
            MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
            MAUWorld.Instance.UIController.infoDialogCanvas.Hide();
            MAUWorld.Instance.UIController.godDialogCanvas.Show(text, FixedPosition, FixedWidth, BallonPeakPosition.NoPeak, 0.2f);

            return MAUWorld.Instance.UIController.godDialogCanvas;
        }
        else if (character.ToUpper().CompareTo("INFO") == 0)
        {
            if(infoType == MAUDialogCanvasInfo.InfoType.YES_NO)
            {
                m_bShowDialog = false;
            }

            SetDialogRowTime(float.MaxValue);
            MAUWorld.Instance.UIController.defaultDialogCanvas.Hide();
            MAUWorld.Instance.UIController.godDialogCanvas.Hide();

            Vector2? specifiedPos = null;
            bool continueOnScroll = false;

            if (m_CurrentDialogRow != null && m_CurrentDialogRow.ScriptCode != null && m_CurrentDialogRow.ScriptCode.Replace("\n", string.Empty) != string.Empty)
            {
                string[] s = m_CurrentDialogRow.ScriptCode.Replace("\n", string.Empty).Split(new char[] { '|' });
                if (s.Length > 0) continueOnScroll = bool.Parse(s[0]);
                if(s.Length == 3) specifiedPos = new Vector2(int.Parse(s[1]), int.Parse(s[2]));
            }

            MAUWorld.Instance.UIController.infoDialogCanvas.Show(text, infoType, null, null, specifiedPos, continueOnScroll);
            return MAUWorld.Instance.UIController.infoDialogCanvas;
        }
        else
        {
			if (m_fCurrentPhraseTime <= 0)
			{
                SetDialogRowTime(float.MaxValue);
            }
            MAUWorld.Instance.UIController.godDialogCanvas.Hide();
            MAUWorld.Instance.UIController.infoDialogCanvas.Hide();


            if (MAUDialogManager.Instance.IsShowingConversation == false)
            {
                MAUViewportDialogPeaksNoConv vp = null;
                if(MAUViewportManager.Instance.CurrentViewport != null)
                    vp = MAUViewportManager.Instance.CurrentViewport.UnityGameObject.GetComponent<MAUViewportDialogPeaksNoConv>();
                if (vp != null && character.ToUpper() == vp.m_CharacterNameInScript.ToUpper())
                {
                    peak = vp.balloonPeakPosition;
                    offsetPercent = vp.balloonPeakOffsetPercent;
                }
            }

            MAUWorld.Instance.UIController.defaultDialogCanvas.Show(text, FixedPosition, FixedWidth, peak, offsetPercent);

            if (playVoice)
            {
                MAUWorld.Instance.SoundController.PlayVoice(m_CurrentDialogRow);
            }

            return MAUWorld.Instance.UIController.defaultDialogCanvas;
        }
    }

    public void ShowBalloonInfo(string text, MAUDialogCanvasInfo.InfoType infoType = MAUDialogCanvasInfo.InfoType.NORMAL)
    {
        ShowBalloon("INFO", text, BallonPeakPosition.NoPeak, 0.2f, false, infoType);
    }

    public void ShowBalloonInfoGamepad(string text)
    {
        SetDialogRowTime(float.MaxValue);
        MAUWorld.Instance.UIController.infoGamepadDialogCanvas.Show(text, MAUDialogCanvasInfo.InfoType.NORMAL, null, null, null, false);
    }

    private void CalcDialogRowTime()
    {
        if(m_bShowConversation)
        {
            m_fCurrentPhraseTime = 5000;
        }
        else
        {
            m_fCurrentPhraseTime = 5000;
        }
    }

    public void SetDialogRowTime(float time)
    {
        m_fCurrentPhraseTime = time;
    }

    public MAUScriptRow GetCurrentRow()
    {
        return m_CurrentDialogRow;
    }

    public void PlayConversation(string _strConvId, MAUSetConversation _settings)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log("[MAUDialogManager] Play conversation (" + m_vDialogsQueue.Count + " rows). Skip " + m_vSkipPhrase.Count + " rows");
        }

        m_bEnableGoBack = false;
        m_bEnableExit = true;

        // Check incidents
        if (MAUWorld.Instance.HasIncident(_strConvId + "_Conversation") == false)
            m_CurrentConversationIncident = new MAUIncidentConversation(_strConvId + "_Conversation", new List<string>());
        else
            m_CurrentConversationIncident = MAUWorld.Instance.GetIncident(_strConvId + "_Conversation") as MAUIncidentConversation;
        m_CurrentConversationIncident.OnConversationOpen();


        MAUScriptHotspot conversation = MAUWorld.Instance.Script.Conversations.GetHotspot(_strConvId);
        if (conversation != null)
        {
            m_ConversationSettings = _settings;

            // Execute script
            bool scriptExecution = MAUScriptEngine.Instance.ExecuteScript(conversation.ScriptCode, this);

            // Execute internal script
            bool internalScriptExecution = MAUScriptEngine.Instance.ExecuteInternalScript(conversation.Name, "Conv_" + conversation.Name);

            if (internalScriptExecution)
            {
                if (scriptExecution)
                {
                    Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
                }
            }
            
            //Play on open
            MAUScriptSubHotspot conv_open = conversation.GetSubHotspot("OnOpen");
            if (conv_open != null)
            {
                scriptExecution = MAUScriptEngine.Instance.ExecuteScript(conv_open.ScriptCode, null);
                internalScriptExecution = MAUScriptEngine.Instance.ExecuteInternalScript(conv_open.Hotspot.Name, "Conv_" + conversation.Name + "_" + conv_open.Name);

                if (internalScriptExecution)
                {
                    if (scriptExecution)
                    {
                        Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
                    }
                }
            }
            
            MAUScriptRow[] rows = MAUWorld.Instance.Script.Conversations.GetRowsFromHotspot(conversation.Name);
            
            //go to to next convo on open is the same as all levels of the conversaion.
            currentConversationOnOpenRows.Clear();
            foreach (MAUScriptRow row in rows)
            {             
                //Add on open rows
                if (row.SubHotspot.ToLower().StartsWith("onopen"))
                {
                    AddRowToDialog(row);
                    currentConversationOnOpenRows.Add(row);
                }
                //Add conversation level rows and levels options
                else if (row.SubHotspot.ToLower().StartsWith("lv"))
                {
                    int iLevel = int.Parse(row.SubHotspot.Substring(2));
                    if (m_vConversationLevelsDictionary.ContainsKey(iLevel) == false)
                    {
                        ConversationLevel conv;
                        conv.vRows = new List<MAUScriptRow>();
                        conv.strScriptCode = conversation.GetSubHotspot(row.SubHotspot).ScriptCode;
                        conv.conv = conversation.Name;
                        conv.key = "Conv_" + conversation.Name + "_" + conversation.GetSubHotspot(row.SubHotspot).Name;
                        m_vConversationLevelsDictionary.Add(iLevel, conv);
                    }
                    m_vConversationLevelsDictionary[iLevel].vRows.Add(row);
                }
            }


            if(MAUViewportManager.Instance.CurrentViewport != null && !MAUViewportManager.Instance.CurrentViewport.AvoidAutoclose)
            {
                // Open conversation viewports after current viewport has been closed
                MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds, MAUMessaging.Priority.Low);

                // You have to change viewport to one in the list of conversation viewports
                // so we close previous viewport and open the first conversation viewport
                MAUViewportManager.Instance.CloseCurrentViewport();
            }
            else
            {
                // Automatically open the conversation
                OnViewportCloseAnimationEnds(GameEvent.ViewportCloseAnimationEnds, null);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("[MAUDialogManager][PlayConversation] ERROR! Conversation " + _strConvId + " not found in script!");
        }
    }

    private bool removeViewportCloseAnimationEndsListener = false;
    private bool OnViewportCloseAnimationEnds(GameEvent gameEvent, object[] param)
    {
		if (m_bShowConversation)
		{
			return false;
		}

		MAUViewportManager.Instance.OpenConversationViewports(m_ConversationSettings);
        m_bShowConversation = true;

        if (m_vDialogsQueue.Count > 0)
            PlayDialog();
        else
            GoToNextConversationLevel();

        removeViewportCloseAnimationEndsListener = true;
        return false;
    }
    
    public void GoToNextConversationLevel()
    {
        if (m_iNextConversationLevel == -2)
        {
            return;
        }

        if(m_iNextConversationLevel != -1)
        {
            m_iCurrentConversationLevel = m_iNextConversationLevel;
            m_iNextConversationLevel = -1;
        }
        else
        {
            m_iCurrentConversationLevel++;
        }

        if (m_vConversationLevelsDictionary.ContainsKey(m_iCurrentConversationLevel))
        {
            PlayConversationLevel(m_iCurrentConversationLevel);
        }
    }

    private bool CheckTickEnabled(int level, ref List<int> tickedOptions)
    {
        Dictionary<int, bool> auxDict = new Dictionary<int, bool>();

        bool res = true;
        string callString = "CONV_SETNEXTLEVEL(";

        ClearRemovedConversationOptions();

        // Execute script
        bool scriptExecution = MAUScriptEngine.Instance.ExecuteScript(m_vConversationLevelsDictionary[level].strScriptCode, this);
        bool internalScriptExecution = MAUScriptEngine.Instance.ExecuteInternalScript(m_vConversationLevelsDictionary[level].conv, m_vConversationLevelsDictionary[level].key);

        if (internalScriptExecution)
        {
            if (scriptExecution)
            {
                Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
            }
        }


        ConversationLevel convLevel = m_vConversationLevelsDictionary[level];
        foreach(MAUScriptRow row in convLevel.vRows)
        {
            if (row.Character.ToUpper().CompareTo("MAUSL") == 0)
            {
                bool resTickConditions = false;

                int level_aux = level;
                int op = -1;

                string action = row.Action.ToUpper();
                try {

                    if (action.Contains("CH"))
                    {
                        op = int.Parse(action.Replace("CH", string.Empty));
                    }
                    else
                    {
                        // no script
                        continue;
                    }

                    if (row.ScriptCode.Contains(callString))
                    {
                        int ini = row.ScriptCode.IndexOf(callString) + callString.Length;
                        int end = row.ScriptCode.IndexOf(")", ini);
                        string n = row.ScriptCode.Substring(ini, end - ini);
                        level_aux = int.Parse(n);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(string.Format("[CheckTickEnabled] Error: {0} Action: {1} Script code: {2}", e.Message, action, row.ScriptCode));
                    continue;
                }

                if (level_aux > level)
                {
                    if (auxDict.ContainsKey(level_aux))
                    {
                        resTickConditions = auxDict[level_aux];
                    }
                    else
                    {
                        // check all levels in script dialog.

                        List<int> opListAux = new List<int>();
                        resTickConditions = CheckTickEnabled(level_aux, ref opListAux);

                        auxDict.Add(level_aux, resTickConditions);

                        // Execute script again, because in last level, CheckTickEnabled could be called. It must be disabled.
                        MAUScriptEngine.Instance.ExecuteScript(m_vConversationLevelsDictionary[level].strScriptCode, this);
                        MAUScriptEngine.Instance.ExecuteInternalScript(m_vConversationLevelsDictionary[level].conv, m_vConversationLevelsDictionary[level].key);
                    }
                }
                else
                {
                    int iChosenTimes = m_CurrentConversationIncident.GetConversationOptionChosenTimes(level, op);    
                    resTickConditions = (iChosenTimes > 0 || m_vSkipConvOptions.Contains(op));
                }

                if(resTickConditions)
                {
                    tickedOptions.Add(op);
                }

                res &= resTickConditions;
            }
        }

        ClearRemovedConversationOptions();

        return res;
    }

    private void ResetCharacterExpresions()
    {
    }

    public void PlayConversationLevel(int _iLevel)
    {
        ResetCharacterExpresions();
        
        ClearRemovedConversationOptions();
        
        bool scriptExecution = MAUScriptEngine.Instance.ExecuteScript(m_vConversationLevelsDictionary[_iLevel].strScriptCode, this);
        bool internalScriptExecution = MAUScriptEngine.Instance.ExecuteInternalScript(m_vConversationLevelsDictionary[_iLevel].conv, m_vConversationLevelsDictionary[_iLevel].key);

        if (internalScriptExecution)
        {
            if (scriptExecution)
            {
                Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
            }
        }
        
        MAUScriptRow            row;
        int                     iCurrentIndex = 0;
        while (iCurrentIndex < m_vConversationLevelsDictionary[_iLevel].vRows.Count)
        {
            ConversationLevel level = m_vConversationLevelsDictionary[_iLevel];
            row = level.vRows[iCurrentIndex];
            if (row != null)
            {
               if (row.Character.ToUpper().CompareTo("PLAYER") == 0)
                {
                    int option = int.Parse(row.Action.ToUpper().Replace("CH", string.Empty));
                    if(!m_vSkipConvOptions.Contains(option))
                        m_vConversationCurrentLevelStrOptions.Add(row);
                }
                else if (row.Action.Equals("Enable"))
                {
                    AddRowToDialog(row);
                }

            }
            iCurrentIndex++;
        }

        if (m_vDialogsQueue.Count > 0)
        {
            GoToNextDialogRow();
        }
        else
        {
			ShowConversationCurrentLevelOptions();
        }
	}

    /// <summary>
    /// Shows the conversation current level options.
    /// </summary>
    private void ShowConversationCurrentLevelOptions()
    {
        m_ConversationController = MAUWorld.Instance.UIController.GetConversationController();

        int[] opts;
        if (m_vConversationCurrentLevelStrOptions.Count < MAUConstants.CONVERSATION_MAX_OPTIONS)
        {
            opts = new int[m_vConversationCurrentLevelStrOptions.Count];
        }
        else
        {
            opts = new int[MAUConstants.CONVERSATION_MAX_OPTIONS];
        }

        for (int i = 0; i < opts.Length; i++)
        {
            opts[i] = int.Parse(m_vConversationCurrentLevelStrOptions[i].Action.Replace("Ch", string.Empty));
        }

        HeroPosition heroPosition = m_ConversationSettings.GetHeroPosition(m_iCurrentConversationLevel);
        m_ConversationController.Initialize(opts.Length, opts, heroPosition);

        MAUViewportManager.Instance.SetMainCharacterViewport(heroPosition);

        // Check ticked options by incidents
        List<int> tickedOptions = new List<int>();
        CheckTickEnabled(m_iCurrentConversationLevel, ref tickedOptions);


		bool scriptExecution = MAUScriptEngine.Instance.ExecuteScript(m_vConversationLevelsDictionary[m_iCurrentConversationLevel].strScriptCode, this);
		bool internalScriptExecution = MAUScriptEngine.Instance.ExecuteInternalScript(m_vConversationLevelsDictionary[m_iCurrentConversationLevel].conv, m_vConversationLevelsDictionary[m_iCurrentConversationLevel].key);

		if (internalScriptExecution)
		{
			if (scriptExecution)
			{
				Debug.Log("[MAUDialogManager] Se ha ejecutado código del guión y código interno para una misma acción");
			}
		}


		for (int i = 0; i < opts.Length; i++)
        {
            m_ConversationController.SetOptionText(i, m_vConversationCurrentLevelStrOptions[i].GetTranslatedText(string.Empty));
            if(tickedOptions.Contains(opts[i]))
            {
                m_ConversationController.SetTicActive(i);
            }
        }
        m_ConversationController.LocateOptions();
        m_vConversationCurrentLevelStrOptions.Clear();
        
        MAUViewportManager.Instance.HideSecondaryConversationViewports();

        MAUMessaging.Send(GameEvent.ShowConversationOptions);
    }
    
    public void OnConversationOption(int _iOption)
    {
        if (!IsShowingConversation || m_vConversationLevelsDictionary.Count == 0 || !m_vConversationLevelsDictionary.ContainsKey(m_iCurrentConversationLevel))
            return;

        // Save on incidents
        if (m_CurrentConversationIncident != null)
        {
            m_CurrentConversationIncident.OnConversationOptionChoosen(m_iCurrentConversationLevel, _iOption);
        }
     
        MAUScriptRow            row;
        int                     iCurrentIndex = 0;
        while (iCurrentIndex < m_vConversationLevelsDictionary[m_iCurrentConversationLevel].vRows.Count)
        {
            ConversationLevel level = m_vConversationLevelsDictionary[m_iCurrentConversationLevel];
            row = level.vRows[iCurrentIndex];
            int option = 0;
            if(int.TryParse(row.Action.ToUpper().Replace("CH", string.Empty), out option) && row != null && option == _iOption && row.Character.ToUpper().CompareTo("PLAYER") != 0)
            {
                AddRowToDialog(row);
            }
            iCurrentIndex++;
        }

        RemoveConversationOptions();
        if (!MAUMessaging.Send(GameEvent.ChooseConversationOptionBeforePlayDialog, m_iCurrentConversationLevel, _iOption))
        {
            // Play at current level
            PlayDialog();
        }
    }

    public void RemoveConversationOptions()
    {
        if(m_ConversationController != null)
        {
            m_ConversationController.RemoveOptions();
        }
    }

    public void SetNextConversationLevel(int _iLevel)
    {
        m_iNextConversationLevel = _iLevel;
    }

    public void SetPreviousConversationLevel(int _iLevel)
    {
        m_iPreviousConversationLevel = _iLevel;
    }
    
    public void StopConversation()
    {
        m_iCurrentConversationLevel = 0;
        m_iPreviousConversationLevel = -1;
        m_iNextConversationLevel = -1;
        m_vConversationLevelsDictionary.Clear();
        m_CurrentConversationIncident = null;

        m_vSkipConvOptions.Clear();
        m_vConversationCurrentLevelStrOptions.Clear();

        m_bShowConversation = false;
		MAUWorld.Instance.UIController.UIButtonsLocked = false;

        MAUViewportManager.Instance.CloseConversationViewports();

        m_ConversationSettings = null;
        MAUWorld.Instance.UIController.ReleaseConversationController();

        MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, UnloadConversation);
    }

    private bool UnloadConversation(GameEvent gameEvent, object[] param)
    {
        MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, UnloadConversation);

        if (!String.IsNullOrEmpty(this.CurrentConversationName))
        {
            SceneManager.UnloadScene(this.CurrentConversationName);
        }
        CurrentConversationName = null;
        return false;
    }

    public void SetConversationEnableGoBack(bool _bEnable)
    {
        m_bEnableGoBack = _bEnable;
    }

    public void SetConversationEnableExit(bool _bEnable)
    {
        m_bEnableExit = _bEnable;
    }

    public void RemoveConversationOption(int[] _vOptions)
    {
        for(int i = 0; i < _vOptions.Length; i++)
        {
            if(!m_vSkipConvOptions.Contains(_vOptions[i]))
            {
                m_vSkipConvOptions.Add(_vOptions[i]);
            }
        }
    }

    public void ClearRemovedConversationOptions()
    {
        m_vSkipConvOptions.Clear();
    }

    private bool OnInputModeChange(GameEvent gameEvent, object[] param)
    {
        if(param.Length == 1)
        {
            MAUInputMode inputMode = (MAUInputMode)param[0];            
            if (inputMode == MAUInputMode.GamePad)
            {
                MAUMessaging.RemoveListener(GameEvent.Click, OnClick);
                MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnClick, MAUMessaging.Priority.High);
            }
            else
            {
                MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnClick);
                MAUMessaging.AddListener(GameEvent.Click, OnClick, MAUMessaging.Priority.High);
            }
        }
        return false;
    }
}
