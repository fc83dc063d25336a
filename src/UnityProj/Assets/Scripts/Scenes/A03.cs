/*
 * Drives a scripted cutscene. A03_OnOpen starts Take0, which places the three characters, plays a
 * video and runs a Gines dialog, then loads a conversation. Take1 is public and runs a second
 * dialog, then a full-screen video. Both takes wait on the characterSpeaking flag, which
 * OnDialogEnds clears. Once that video reports Playing, a state listener closes the dialog
 * viewport, and the video's end callback opens the next scene. PlayPresentationTitles fades two
 * groups of translated title lines in and out. The Enable methods set balloon placement, and their
 * names join the scene, hotspot, event and row numbers that are passed to PlayRows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class A03 : MonoBehaviour 
{

	private enum Characters { JOHN, GINES, URSUS };
	/// <summary>
	/// PlayPresentationTitles fills each entry from the same index of a split translated string, so
	/// that string must yield at least as many lines as the array holds.
	/// </summary>
	public GameObject[] lorvevikTexts;
    public GameObject[] melvevioTexts;
    public GameObject[] yesterdayLogos;

    public GameObject ursusCloseUp;
	public GameObject ginesClose;

	public MAUViewportVideo ursusTakeJohnHandVP;

	public NavMeshAgent m_GinesNavMeshAgent;
	public GameObject ginesTarget;
    public GameObject johnSpeakingWithGinesPosition;

    /// <summary>
    /// SetCharactersPosition reads indices 0 to 2 of this array and of each take array, so each
    /// needs three entries in the same character order. Take1 treats index 0 as John.
    /// </summary>
    public GameObject[] m_CharacterObjects;
	public GameObject[] m_Take0CharacterPosition;
	public GameObject[] m_Take1CharacterPosition;
	public GameObject[] m_Take2CharacterPosition;

	public RuntimeAnimatorController controllerJohnDialog;
	public RuntimeAnimatorController controllerJohnWalk;
	public RuntimeAnimatorController controllerGinesWalk;

	public GameObject A03_OutsideScene;

    public MAUControlBGCurve horse0Path;
    public MAUControlBGCurve horse1Path;
    public MAUControlBGCurve horse2Path;

    /// <summary>
    /// Set to true just before a dialog starts and cleared by OnDialogEnds; each take polls it once
    /// per frame.
    /// </summary>
    private bool characterSpeaking;
    /// <summary>
    /// Assigned only in Take0, which is why Take1 checks it for null before fading it out.
    /// </summary>
    private MAUChannel music;

    public Light bgLight1;
    public Light bgLight2;

    /// <summary>
    /// Kept in a field so the state-change and end callbacks reach the same viewport that Take1
    /// opened.
    /// </summary>
    private MAUViewportVideo videoYesterdayOrigins;

    /// <summary>
    /// For each of the first three characters, copies position and rotation from the marker array
    /// for the take. For example, take 1 moves m_CharacterObjects[2] onto
    /// m_Take1CharacterPosition[2]. A take outside 0 to 2 leaves every character where it is.
    /// </summary>
    public void SetCharactersPosition(int take)
    {
		for (int i = 0; i < 3; i++)
		{
			switch (take)
			{
			case 0:
				m_CharacterObjects[i].transform.position = m_Take0CharacterPosition[i].transform.position;
				m_CharacterObjects[i].transform.rotation = m_Take0CharacterPosition[i].transform.rotation;
				break;
			case 1:
                
                m_CharacterObjects[i].transform.position = m_Take1CharacterPosition[i].transform.position;
				m_CharacterObjects[i].transform.rotation = m_Take1CharacterPosition[i].transform.rotation;
				break;
			case 2:
				m_CharacterObjects[i].transform.position = m_Take2CharacterPosition[i].transform.position;
				m_CharacterObjects[i].transform.rotation = m_Take2CharacterPosition[i].transform.rotation;
				break;
			default:
				break;
			}
		}
    }

    /// <summary>
    /// Relocks input and hides the cursor, then clears characterSpeaking so the waiting loop in
    /// Take0 or Take1 can move on.
    /// </summary>
    private bool OnDialogEnds(GameEvent gameEvent, object[] param)
    {
        MAUSL.LockInputAndHideCursor();
		characterSpeaking = false;
		return false;
    }

	public void A03_OnOpen() 
	{
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		StartCoroutine(Take0());
	}

	public void A03_OnOpen_OnOpen()
	{
	}

	private IEnumerator Take0() 
	{
		SetCharactersPosition(0);

        // Preloads the hand-taking video during setup; it is opened only after the 3.5-second wait
        // below.
        ursusTakeJohnHandVP.Preload(string.Empty, null); 

		MAUSL.DisableReverb();
		MAUSL.DisableGameObject("Cover", true);

		MAUSL.SetProgressIncident("AP_MultipleCorpseClothGuardPoisoned");
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.Veil.FadeIn(3f);

		MAUWorld.Instance.UIController.SetUIButtonsState(UIElementState.Hidden);
		MAUWorld.Instance.UIController.UIButtonsLocked = true;
		// Resets the conversation sentence counter at the start of the scene.
		MAUScriptEngine.Instance.ExecuteScript("SETVAR(\"A03_Conv_Sentences_Number\", 0)", null);
        yield return new WaitForSeconds(3.5f);

		music = MAUSL.PlaySoundOnce(MAUSoundType.Music, "Gines", false);
		music.AudioSource.loop = true;
		music.Fade(1f, 0.4f, 5f);

        // Waits for the video coroutine to finish, then closes whichever viewport is current.
        yield return MAUSL.OpenVideoViewport_Coroutine("VA_UrsusTakesJohnHand", false, false, true, false);

        MAUViewportManager.Instance.CloseViewport(MAUViewportManager.Instance.CurrentViewport, false);
		MAUSL.OpenHotspot("GinesSpeakInUrsusCloseUp", true);
		ursusCloseUp.SetActive(true);
		yield return new WaitForSeconds(2f);
		// Clears any dialog left from the close-up hotspot before Gines's close-up and his own
		// rows start.
		MAUDialogManager.Instance.StopDialog();
		ursusCloseUp.SetActive(false);
		ginesClose.SetActive(true);
		characterSpeaking = true;
		MAUSL.PlayRows("A03", "GinesSpeaking", "OnOpen", "Enable", new[] { 1 });
		MAUSL.PlayDialog();
		// The listener is added after PlayDialog; the loop below waits until OnDialogEnds clears
		// the flag.
		MAUMessaging.AddListener (GameEvent.DialogEnds, new MAUMessaging.Callback (OnDialogEnds), true);
		while (characterSpeaking) 
		{
			yield return null;
		}

		// Switches to take-1 poses and sets the grille-placing animation parameters and states on
		// Ursus and the grille.
		SetCharactersPosition(1);
		MAUSL.SetAnimParameter("John_Corpse_Clothes", "IsUp", "B", "True");

		MAUSL.SetAnimParameter("Ursus_Scriptorium", "IsPlacingGrille", "B", "True");
		MAUSL.SetAnimState("Ursus_Scriptorium", "Grille", 0, 0.1f);
		MAUSL.SetAnimState("Grille", "Place", 0, 0.1f);
		MAUSL.DisableGameObject("Rope", false);

		MAUSL.PlaySoundOnce(MAUSoundType.FX, "A_MOVER_ALCANTARILLA_A03", false);

		yield return null;


		ginesClose.SetActive(false);
		yield return new WaitForSeconds(2);
		MAUSL.Conv_Load("Conv_A03_Gines");
		yield return new WaitForSeconds(1);
		// Cover was disabled at the start of Take0 and is restored here, after the grille is
		// disabled.
		MAUSL.DisableGameObject("Grille", false);
		MAUSL.EnableGameObject("Cover");
    }


	public IEnumerator Take1()
	{
		SetCharactersPosition(1);
		// John gets the dialog controller and is then moved to the dedicated spot, which overrides
		// his take-1 marker.
		m_CharacterObjects[0].GetComponent<Animator>().runtimeAnimatorController = this.controllerJohnDialog;
        m_CharacterObjects[0].transform.position = johnSpeakingWithGinesPosition.transform.position;
		m_CharacterObjects[0].transform.rotation = johnSpeakingWithGinesPosition.transform.rotation;
		
		// Held true for the whole dialog and reset once it ends.
		MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;
		yield return StartCoroutine(MAUSL.OpenViewport_Coroutine("GinesSpeakingWithJohn", false, false, true, false));

		// The outside scene stays hidden while the dialog viewport is open and is shown again
		// afterwards.
		A03_OutsideScene.SetActive(false);

		characterSpeaking = true;
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(100f, 100f), 700f, BallonPeakPosition.BottomRight);
		MAUSL.PlayRows("A03", "GinesSpeakingWithJohn", "OnOpen", "Enable", new int[]{1,2,3});
		MAUSL.PlayDialog();
		MAUMessaging.AddListener (GameEvent.DialogEnds, new MAUMessaging.Callback (this.OnDialogEnds), true);
		while (characterSpeaking)
        {
			yield return null;
		}

        MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
        A03_OutsideScene.SetActive(true);
        

        // m_AutoClose is turned off, so OnVN_YesterdayOriginsEnds closes the viewport and opens
        // the next scene itself.
        this.videoYesterdayOrigins = MAUSL.ShowVideoFullScreen("VN_YesterdayOrigins", new MAUViewportVideo.OnVideoEnds(this.OnVN_YesterdayOriginsEnds), string.Empty, string.Empty, string.Empty);
        MAUMessaging.AddListener(GameEvent.VideoStateChange, new MAUMessaging.Callback(OnVN_YesterdayOriginsStateChange), false);
        this.videoYesterdayOrigins.m_AutoClose = false;
        this.videoYesterdayOrigins.CameraDepth = -0.5f;
        // 1.4 seconds after the video starts, the music fades out over 6 seconds. The titles run
        // alongside, since that coroutine is started but not awaited, and the ambience fades to 0
        // over 14 seconds.
        yield return new WaitForSeconds(1.4f);

        if (music != null)
        {
            music.FadeOut(6f);
        }
		
        StartCoroutine(PlayPresentationTitles());

        MAUSL.FadeSound(MAUSoundType.Ambience, "NightAmbience", 0f, 14f);
		MAUAchievementsManager.IncrementIncident("BLOCK_A_FINISHED", 1);
	}

    /// <summary>
    /// Ignores events with no parameters and any other video or state. When VN_YesterdayOrigins
    /// reaches Playing, it unregisters itself, blocks skipping, closes the dialog viewport and
    /// lifts the veil, so this runs at most once while registered.
    /// </summary>
    private bool OnVN_YesterdayOriginsStateChange(GameEvent gameEvent, object[] param)
    {
        if (param.Length > 0)
        {
            MAUViewportVideo viewportVideo = (MAUViewportVideo)param[0];
            if (viewportVideo.VideoName == "VN_YesterdayOrigins" && viewportVideo.VideoState == VideoState.Playing)
            {
                MAUMessaging.RemoveListener(GameEvent.VideoStateChange, new MAUMessaging.Callback(OnVN_YesterdayOriginsStateChange));
                this.videoYesterdayOrigins.AllowSkip = false;

                MAUSL.CloseViewport("GinesSpeakingWithJohn", true);
                MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
            }
        }

        return false;
    }

    /// <summary>
    /// Disables the video camera before closing the viewport and switching to B01_Paris|0.
    /// </summary>
    private void OnVN_YesterdayOriginsEnds()
    {
        this.videoYesterdayOrigins.ViewportCamera.enabled = false;
        MAUSL.CloseViewport("VN_YesterdayOrigins", false);
        MAUSL.OpenScene("B01_Paris|0", true);
    }

    private IEnumerator PlayPresentationTitles()
    {
        MAUScriptScreen credits = MAUWorld.Instance.Script.Credits;
        // Only the first two rows of the Intro hotspot are read: row 0 for the first text group,
        // row 1 for the second.
        MAUScriptRow[] subSections = credits.GetRowsFromHotspot("Intro");

        string strLorvevik = subSections[0].GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);
        string strMelvevio = subSections[1].GetTranslatedText(MAUWorld.Instance.LanguageManager.CurrentLanguage);

        // Raw newlines are removed before br tags become newlines, so only br tags split lines.
        // For example, "A<br>B\n" becomes "A\nB" and splits into "A" and "B". Both cases of h are
        // stripped.
        strLorvevik = strLorvevik.Replace("\n", "").Replace("<h>", "").Replace("<H>", "").Replace("<br>", "\n").Replace("<BR>", "\n");
        strMelvevio = strMelvevio.Replace("\n", "").Replace("<h>", "").Replace("<H>", "").Replace("<br>", "\n").Replace("<BR>", "\n");

        string[] strLorvevikSplit = strLorvevik.Split('\n');
        string[] strMelvevioSplit = strMelvevio.Split('\n');

        for (int i = 0; i < lorvevikTexts.Length; ++i)
        {
            Text textComponent = lorvevikTexts[i].GetComponent<Text>();

            textComponent.text = strLorvevikSplit[i];
            textComponent.font = MAUWorld.Instance.UIController.GetLanguageFont();
        }

        for (int i = 0; i < melvevioTexts.Length; ++i)
        {
            Text textComponent = melvevioTexts[i].GetComponent<Text>();

            textComponent.text = strMelvevioSplit[i];
            textComponent.font = MAUWorld.Instance.UIController.GetLanguageFont();
        }

        // Each wait loop polls only the most recently started tween. In the fade-out loops, that
        // means the tween on the last text in the array.
        TweenAlphaUIText tween = null;
        tween = TweenAlphaUIText.Begin(this.lorvevikTexts[0], 1f, 1f);
        yield return new WaitForSeconds(1f);
        tween = TweenAlphaUIText.Begin(this.lorvevikTexts[1], 0.5f, 1f);
        while (tween.enabled)
        {
            yield return null;
        }

        // The first group stays fully shown for 3 seconds and the second for 4 before fading out.
        yield return new WaitForSeconds(3f);

        for (int i = 0; i < this.lorvevikTexts.Length; i++)
        {
            tween = TweenAlphaUIText.Begin(this.lorvevikTexts[i], 0.5f, 0f);
        }
        while (tween.enabled)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1f);

        tween = TweenAlphaUIText.Begin(this.melvevioTexts[0], 0.5f, 1f);
        yield return new WaitForSeconds(1f);
        tween = TweenAlphaUIText.Begin(this.melvevioTexts[1], 1f, 1f);
        while (tween.enabled)
        {
            yield return null;
        }

        yield return new WaitForSeconds(4f);

        for (int i = 0; i < this.melvevioTexts.Length; i++)
        {
            tween = TweenAlphaUIText.Begin(this.melvevioTexts[i], 0.5f, 0f);
        }
        while (tween.enabled)
        {
            yield return null;
        }
    }

    public void A03_VA_UrsusTakesJohnHand()
	{
	}

	public void A03_VA_UrsusTakesJohnHand_OnOpen()
	{
	}
	

	public void A03_GinesSpeakInUrsusCloseUp_OnOpen_Enable_1()
	{
		// Sets a fixed balloon position for the close-up row without changing its width.
		MAUDialogManager.Instance.FixedPosition = new Vector2?(new Vector2(1300f, 160f));
	}

	public void A03_GinesSpeaking_OnOpen_Enable_1()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(100, 50), 700f, BallonPeakPosition.BottomRight);
    }
	
	public void A03_GinesSpeakingWithJohn_OnOpen_Enable_1()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(650f, 200f), 700f, BallonPeakPosition.BottomRight);
    }

		/// <summary>
		/// Row 2 of Gines's talk with John places the balloon high at (1100, 800) with a top-left
		/// peak. The other rows use bottom-right.
		/// </summary>
		public void A03_GinesSpeakingWithJohn_OnOpen_Enable_2()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(1100, 800), 700f, BallonPeakPosition.TopLeft);
    }

	public void A03_GinesSpeakingWithJohn_OnOpen_Enable_3()
	{
		// Row 3 widens the balloon to 900 against 700 for the earlier rows.
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(500, 200), 900f, BallonPeakPosition.BottomRight);
    }

	public void A03_EndingSentences_OnOpen_Enable_1()
	{
		// The ending rows use SetDialogPosition rather than a fixed position with a width.
		MAUSL.SetDialogPosition(20f, 40f);
	}
}
