/*
 * Drives the scripted events of one scene: entering it, its clickable objects, and a conversation
 * that hands over items. Nothing in this class calls its public C03_* handlers, so each one is
 * invoked from outside, and the comment trees above each group show which step names belong
 * together. The steps work through scene incidents, per-object activation counts and dialog
 * phrases kept or skipped on the MAUSL helper. Longer sequences pause the dialog and register
 * one-shot message listeners or coroutines that resume it, unlock input or swap objects when an
 * animation, video or inventory event arrives. A few fields carry state between steps: foreground
 * for the web fade and caytirVideo/caytiyMusic for the gramophone.
 */
using UnityEngine;
using System;
using System.Collections;

public class C03 : MonoBehaviour {	
	
	// RIGHT CLICKS
	public AnimationClip m_AnimationPaulineEnter;
	/// <summary>
	/// Its length sets the delay before SwapJohnGameObjects runs after the chair animation starts
	/// in Enable_90.
	/// </summary>
	public AnimationClip m_JohnChairGoUpClip;
	public GameObject m_JohnChair;
	public GameObject m_Chair;
	public GameObject m_sdCard;
	
	/// <summary>
	/// When true, the first branch of C03_OnOpen_OnOpen_Enable_2 hands control to player 2 and
	/// skips the intro phrases. With the value false, that branch is never taken.
	/// </summary>
	private bool DEBUG_C03 = false;
	
	/// <summary>
	/// Set by OpenWebHotspot_Coroutine and read later by WebFadeIn, so the web viewport must be
	/// opened before the fade runs.
	/// </summary>
	private GameObject foreground;
	/// <summary>
	/// Set by Gramophone_Enable_4 only. On the phrase-8 route it stays null, which is why
	/// StopLoopCaytir checks it.
	/// </summary>
	private MAUVideoPlayer caytirVideo = null;
	/// <summary>
	/// Set by Gramophone_Enable_2, which runs before Enable_6 or Enable_8 schedules StopLoopCaytir,
	/// the method that fades this channel.
	/// </summary>
	private MAUChannel caytiyMusic = null;
	
	void Awake()
	{
		// Input is locked only when the world singleton exists. Later steps such as Enable_2 and
		// SwapJohnGameObjects unlock it again.
		if(MAUWorld.Instance != null) {
			MAUSL.LockInputAndHideCursor();
		}
	}
	
	
	
	// ***************************************************************
	//                              OnOpens
	// ***************************************************************
	
	// C03
	// --OnOpen
	// ----OnOpen_0
	// ----OnOpen_10
	// ----OnOpen_20
	// ----OnOpen_70
	// ----OnOpen_2
	// ----OnOpen_3
	// ----OnOpen_4
	// ----OnOpen_5
	// ----OnOpen_6
	// ----OnOpen_90
	public void C03_OnOpen()
	{

		// End of chapter takes priority: it hands off to C00 on the same GameObject and returns
		// before the fade-in. That component must be present.
		if(MAUSL.CheckIncidentState("C00_EndOfChapter", true.ToString()))
		{
			GetComponent<C00>().RunEndOfChapter();
			return;
		}
					
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		
		// Once the screen state is anything other than NotEntered, the chair version of the
		// character is hidden at once. On a first entry the chair stays and the C03_TimeOut music
		// starts instead.
		if(!MAUSL.CheckIncidentState("C03_Screen", "NotEntered"))
		{
			this.m_JohnChair.SetActive(false);
		}
		else
		{
			MAUSL.PlaySound(MAUSoundType.Music, "C03_TimeOut", false, 0f);
		}
	}	
									
	public void C03_OnOpen_OnOpen()
	{
		// This repeats the end-of-chapter check from C03_OnOpen, so queued dialog rows are dropped
		// while C00 runs its sequence.
		if(MAUSL.CheckIncidentState("C00_EndOfChapter", true.ToString()))
		{
			MAUDialogManager.Instance.FlushQueue();
		}	
	}
	
	// C03
	// --OnOpen
	// ----OnOpen_OnOpen
	// ------Enable_2
	// ------Enable_3
	// ------Enable_4
	// ------Enable_5
	// ------Enable_6
	// --------OnOpen_OnOpen_Enable_6_0
	// ------Enable_90
	public void C03_OnOpen_OnOpen_Enable_2()
	{			
		// Four exclusive routes: debug, player 1 in control, first entry (intro plays), and
		// re-entry (intro skipped). The first two skip the intro phrase list, and re-entry skips
		// all of them except 8.
		if(DEBUG_C03 == true)
		{
			MAUWorld.Instance.ChangePlayerControl(2);
			MAUSL.SkipDialogPhrase(new int[] {2, 3, 4, 5, 6, 8, 90});
			MAUWorld.Instance.CurrentPlayerGameObject.SetActive(true);
			MAUSL.SetIncident("C03_Screen", "Entered");
			MAUSL.UnlockInputAndShowCursor();
		}
		else if(MAUWorld.Instance.CurrentPlayerControl == 1)
		{
			MAUSL.SkipDialogPhrase(new int[] {2, 3, 4, 5, 6, 8, 90});
			
		}
		else if(MAUSL.CheckIncidentState("C03_Screen", "NotEntered"))
		{
			// First entry: the player object and UI are hidden so the chair animation and intro
			// dialog play, with the dialog box placed at 120,50.
			MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
			MAUWorld.Instance.CurrentPlayerGameObject.SetActive(false);
			MAUSL.HideUI();
		
			MAUSL.SetDialogPosition(120,50);
			
			MAUSL.UnlockInputAndShowCursor();
		}
		else
		{
			MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
			MAUSL.SkipDialogPhrase(new int[] {2, 3, 4, 5, 6, 90});
			MAUWorld.Instance.CurrentPlayerGameObject.SetActive(true);
			this.m_JohnChair.SetActive(false);
			// The autosave runs before the entry-point check, so it happens even when the switch
			// returns early.
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
			
			// Only entry points 4 to 8 reach the unlock below. Any other value returns and leaves
			// input as it was, for example locked by Awake.
			switch(MAUWorld.Instance.CurrentEntryPointPlayer2)
			{
			case 4:
				break;
			
			case 5:
				break;
				
			case 6:
				break;
				
			case 7:
				break;

			case 8:
				break;
				
			default:
				return;
			}
			
			MAUSL.UnlockInputAndShowCursor();
		}
	}
	
	public void C03_OnOpen_OnOpen_Enable_3()
	{
		// Dialog resumes here, then input is locked while the info item's viewport plays. The
		// InfoItemVideoEnds listener continues the chain.
		MAUDialogManager.Instance.Paused = false;
		
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.OpenInventoryViewport(MAUInventoryManager.Instance.GetItem("InfoBarrington"), true);	
		MAUMessaging.AddListener(GameEvent.InfoItemVideoEnds, OnInfoItemVideoEnds, true);
	}
	
	// *El listener ON respon al fals de OnOpen_OnOpen
	// *El listener ON respon al veritat del OnOpen, OnOpen_OnOpen, per tant nomes pot entrar un cop
	private bool OnInfoItemVideoEnds(GameEvent gameEvent,params object[] param)
	{	
		// Registering this listener here, not in Enable_3, means inventory status changes are only
		// watched after the info video has finished.
		MAUMessaging.AddListener(GameEvent.InventoryStatusChange, OnInventoryStatusChange, false);	// Afegeixo el Listener de nou per no interferir amb altres animacions, ja el desactivare.
		
		MAUSL.SetIncident("C00_InfoBarrington", "Available");
		
		MAUWorld.Instance.UIController.godDialogCanvas.Hide();
		// Dialog stays paused until OnInventoryStatusChange sees the inventory hidden, so the
		// player can look at the item first.
		MAUDialogManager.Instance.Paused = true;
		
		MAUSL.UnlockInputAndShowCursor();
		
		return false;
	}

	
	// *El listener ON respon al fals de OnOpen_OnOpen
	private bool OnInventoryStatusChange(GameEvent gameEvent,params object[] param)		
	{	
		// param[0] must be a boxed Int32; the unbox cast throws for any other boxed type before
		// the enum conversion.
		UIElementState currentStatus = (UIElementState)(Int32)param[0];
		
		// Only the Hidden state ends the wait: the listener removes itself, dialog resumes,
		// viewports close, and the next dialog row starts. Other states leave everything as it is.
		if(currentStatus == UIElementState.Hidden)
		{	
			MAUMessaging.RemoveListener(GameEvent.InventoryStatusChange, OnInventoryStatusChange);
			
			MAUDialogManager.Instance.Paused = false;
			
			MAUSL.CloseAllViewports();		// Quan el tanca, ens assegurem que tanqui  el viewport de lanimatio		
			MAUSL.GoToNextDialogRow();
		}

		return false;
	}
	
	public void C03_OnOpen_OnOpen_Enable_4()
	{
		
	}
	
	public void C03_OnOpen_OnOpen_Enable_5()
	{
		// Dialog is paused while the viewports close. OnViewportCloseAnimationEnds unpauses it, so
		// the next row waits for the close animation.
		MAUViewportManager.Instance.CloseAllViewports();
		MAUWorld.Instance.UIController.godDialogCanvas.Hide();
		MAUDialogManager.Instance.Paused = true;
		
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportCloseAnimationEnds, true);
	}
	
	private bool OnViewportCloseAnimationEnds(GameEvent gameEvent,params object[] param)
	{	
		MAUDialogManager.Instance.Paused = false;
		
		return false;
	}
	
	public void C03_OnOpen_OnOpen_Enable_6()
	{
		MAUSL.SetDialogPosition(120,50);
		
		// Marking the screen Entered makes later visits to C03_OnOpen and Enable_2 take the
		// re-entry branches.
		MAUSL.SetIncident("C03_Screen", "Entered");
	}
	
	public void C03_OnOpen_OnOpen_Enable_90()	
	{
		// Input and cursor stay locked for the whole chair animation. SwapJohnGameObjects, run by
		// Invoke, releases them.
		MAUWorld.Instance.LockInput = true;
		MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
		
		// Activation pujada del john a la cadira
		m_JohnChair.GetComponent<Animator>().SetBool("GoUp", true);				
		m_Chair.GetComponent<Animator>().SetBool("MoveChair", true);
		
		// Invoke finds the method by its string name, so renaming SwapJohnGameObjects breaks the
		// swap without a compile error.
		Invoke("SwapJohnGameObjects", MAUUtils.GetAnimationClipLengthInSeconds(this.m_JohnChairGoUpClip));
	}

	// ***************************************************************
	//                              HOTSPOTS
	// ***************************************************************
	public void C03_Laptop()
	{

	}
	
	public void C03_Laptop_OnOpen()
	{
		
	}
	
	// Laptop
	// --SDPort
	// ----SDPort_2
	// ----SDPort_3
	// ----SDPort_4
	// ------SDCardJohnCPrimera_2
	// ------SDCardJohnCPrimera_4
	// --Cartridge
	// ----Cartridge_2
	// --SmartphoneC
	// ----SmartphoneC_2
	public void C03_Laptop_SDPort()
	{

	}

	public void C03_Laptop_SDPort_Enable_2()
	{
		// Counts here include the current click, so 1 means the first use: phrase 4 is dropped. On
		// later uses phrases 2 and 3 are dropped instead.
		if(MAUSL.GetActivatedTimes("Laptop_SDPort") == 1)
		{
			MAUSL.SkipDialogPhrase(new int[] {4});
		}
		else
		{
			MAUSL.SkipDialogPhrase(new int[] {2, 3});
		}
	}

	public void C03_Laptop_SDPort_Enable_3()
	{
		MAUSL.LockInputAndHideCursor();
		// Input stays locked from here until the next InventoryClosed event, which the item grant
		// below is expected to produce.
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		
		MAUSL.GetItem("Laptop_SDPort");
		
		MAUSL.SetProgressIncident("CP_GetItemSDCard");
	}
	
	public void C03_Laptop_SDPort_Enable_4()
	{
		
	}
	
	public void C03_Laptop_SDPort_SDCardJohnC_2()
	{
		// Only the TakenNoPics state keeps phrase 2. Any other state of the card, including unset,
		// keeps phrase 4.
		if(MAUSL.CheckIncidentState("C00_SDCardJohn", "TakenNoPics"))
		{
			MAUSL.KeepPhrase(2);
		}
		else
		{
			MAUSL.KeepPhrase(4);
		}
	}
	
	public void C03_Laptop_SDPort_SDCardJohnC_4()
	{
		
	}
	
	public void C03_Laptop_SDPort_Cartridge_2()
	{
		
	}
	
	public void C03_Laptop_SDPort_SmartphoneC_2()
	{
		
	}
	
	// Laptop
	// --Screen
	// ----Screen_2
	// ----Screen_4
	// ----Screen_6
	// ----Screen_8
	// ----InfoWebC_90
	// ------InfoWebC_90_2
	// ----InfoWebC_2
	// ----PipeJohn_2
	public void C03_Laptop_Screen()
	{

	}
	
	public void C03_Laptop_Screen_Enable_2()	
	{
		// Example: the first click keeps 2 and 4, the second keeps 6 and 8, and from the third on
		// Random.Range(0,2) returns 0 or 1, picking phrase 2 or 6 with equal odds.
		if(MAUSL.GetActivatedTimes("Laptop_Screen") == 1)
		{
			MAUSL.KeepPhrase(2, 4);
		}
		else if(MAUSL.GetActivatedTimes("Laptop_Screen") == 2)
		{
			MAUSL.KeepPhrase(6, 8);
		}
		else
		{
			if(UnityEngine.Random.Range(0,2) == 0)
				MAUSL.KeepPhrase(2);
			else
				MAUSL.KeepPhrase(6);
		}
	}
	
	public void C03_Laptop_Screen_Enable_4()	
	{
		
	}
	
	public void C03_Laptop_Screen_Enable_6()	
	{
		
	}
	
	public void C03_Laptop_Screen_Enable_8()	
	{
		
	}
	
	public void C03_Laptop_Screen_InfoWebC_2()
	{
		// The first time, phrase 2 plays, the incident becomes Done and the web viewport opens
		// once that row ends. After that, phrase 90 plays and its handler opens the viewport after
		// a delay.
		if(MAUSL.CheckIncidentState("C03_InfoWebLaptop", "NotDone"))
		{
			MAUSL.KeepPhrase(2);
			
			MAUSL.SetIncident("C03_InfoWebLaptop", "Done");
			
			MAUSL.ExecuteOnCurrentRowEnds(OpenWebHotspot);
		}
		else
		{
			MAUSL.KeepPhrase(90);
		}
	}
	
	public void C03_Laptop_Screen_InfoWebC_90()
	{
		// Opened with the 1.5-second delay, unlike the immediate path that OpenWebHotspot takes
		// after a row ends.
		StartCoroutine(OpenWebHotspot_Coroutine(true));
	}
	
	private void OpenWebHotspot()
	{
		StartCoroutine(OpenWebHotspot_Coroutine(false));
	}
	
	private IEnumerator OpenWebHotspot_Coroutine(bool delayed)
	{
		MAUSL.LockInputAndHideCursor();
		
		if(delayed == true)
		{
			yield return new WaitForSeconds(1.5f);
		}
		
		// The listener is registered before OpenViewport so the open-animation end event cannot
		// arrive before anyone is listening.
		MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportWebOpened, true);
		
		var vp3D = (MAUViewport3D)MAUSL.OpenViewport("Web_VP", false, false, true);
		
		// The foreground is found by child position (third child, then its first child). GetChild
		// throws if the viewport prefab has fewer children.
		foreground = vp3D.transform.GetChild(2).GetChild(0).gameObject;	
		if(foreground != null){
			// Multiplying by (1,1,1,0) keeps the RGB values and sets alpha to 0, so the foreground
			// starts invisible for WebFadeIn.
			foreground.GetComponent<MeshRenderer>().material.color *= new Vector4(1,1,1,0);
		}
		
		MAUSL.UnlockInputAndShowCursor();
	}
	
	private bool OnViewportWebOpened(GameEvent gameEvent, params object[] param)
	{		
		StartCoroutine(WebFadeIn());
		
		return false;
	}
	
	private IEnumerator WebFadeIn()
	{
		yield return new WaitForSeconds(0.5f);

		if(foreground != null){
			// After a 0.5-second wait, alpha tweens from 0 to 1 over 1.5 seconds.
			TweenAlpha.Begin (foreground, 1.5f, 1f);
		}
		
	}
	
	public void C03_Laptop_Screen_PipeJohn_2()
	{
		
	}
	
	// Laptop
	// --Qwerty
	// ----Qwerty_2
	// ----Qwerty_4
	// ----InfoWebC_2
	// ----PipeJohn_2
	public void C03_Laptop_Qwerty()
	{

	}
	
	public void C03_Laptop_Qwerty_Enable_2()	
	{
		// Phrase 4 is kept only from the second activation on; the first use gets the dialog's own
		// default.
		if(MAUSL.GetActivatedTimes("Laptop_Qwerty") > 1)
		{
			MAUSL.KeepPhrase(4);
		}	
	}
	
	public void C03_Laptop_Qwerty_Enable_4()	
	{
		
	}
	
	public void C03_Laptop_Qwerty_InfoWebC_2()
	{

		// Marking Done here sends any later Screen InfoWebC use to phrase 90, the delayed web
		// opening.
		MAUSL.SetIncident("C03_InfoWebLaptop", "Done");
	}
	
	public void C03_Laptop_Qwerty_PipeJohn_2()
	{
		
	}
	
	// AlchemyTable
	// --OnOpen
	// ----OnOpen_2
	public void C03_AlchemyTable()
	{

	}
	
	public void C03_AlchemyTable_OnOpen()
	{
		
	}
	
	public void C03_AlchemyTable_OnOpen_Enable_2()
	{

	}

	// CarpetItems
	// --OnOpen
	// ----OnOpen_2
	// ----OnOpen_4
	// ----Bird
	// ----Vase
	// ----Gramophone
	// ------Gramophone_2
	// ------Gramophone_4
	// ------Gramophone_6
	// ------Gramophone_8
	// ----CarpetItems_SDCardJohnC_2
	// ----Box
	// ------Box_2
	// ------Box_4
	public void C03_CarpetItems()
	{

	}

	public void C03_CarpetItems_OnOpen()
	{
		
	}
	
	public void C03_CarpetItems_OnOpen_Enable_2()
	{
		if(MAUSL.GetActivatedTimes("CarpetItems_OnOpen") > 1)
		{
			MAUSL.KeepPhrase(4);
		}
	}
	
	public void C03_CarpetItems_OnOpen_Enable_4()
	{
		
	}
	
	public void C03_CarpetItems_Bird()
	{

	}
	
	public void C03_CarpetItems_Bird_Enable_2()	
	{
		
	}
	
	public void C03_CarpetItems_Bird_TissuePaper_2()
	{
		
	}
	
	public void C03_CarpetItems_Bird_BarringtonBJohn_2()
	{

	}
	
	public void C03_CarpetItems_Bird_BarringtonBJohn_4()
	{
		
	}
	
	public void C03_CarpetItems_Vase()
	{

	}
	
	public void C03_CarpetItems_Vase_Enable_2()	
	{
		
	}
	
	public void C03_CarpetItems_Vase_TissuePaper_2()
	{
		
	}
	
	public void C03_CarpetItems_Vase_BarringtonBJohn_2()
	{

	}
	
	public void C03_CarpetItems_Vase_BarringtonBJohn_4()
	{
		
	}
	
	public void C03_CarpetItems_Vase_SmartphoneCTokenCSDCardJohnCCartridgeAntiqueCardTissuePaperBoxCPipeJohnCertificateJohnC_2()
	{
		
	}
	
	public void C03_CarpetItems_Vase_SmartphoneCTokenCSDCardJohnCCartridgeAntiqueCardTissuePaperBoxCPipeJohnCertificateJohnC_4()
	{
		
	}
	
	public void C03_CarpetItems_Gramophone()
	{
		
	}
	
	public void C03_CarpetItems_Gramophone_Enable_2()
	{
		// The scene music is suspended rather than stopped, so StopLoopCaytir can restore
		// C03_TimeOut afterwards.
		MAUSL.SuspendMusic("C03_TimeOut");
		caytiyMusic = MAUSL.PlaySoundOnce(MAUSoundType.Music, "LoopCaytir", true, 0f);
		// Looping is forced on the returned channel, so the music keeps playing until
		// StopLoopCaytir fades it.
		caytiyMusic.AudioSource.loop = true;
		
		// The first activation always gets the long 2-4-6 sequence. After that, each route has
		// roughly even odds, and the short route (8) never opens the video.
		if(UnityEngine.Random.value > 0.5f || MAUSL.GetActivatedTimes("CarpetItems_Gramophone") == 1)
		{
			MAUSL.KeepPhrase(2,4,6);
		}
		else
		{
			MAUSL.KeepPhrase(8);
		}
	}
	
	public void C03_CarpetItems_Gramophone_Enable_4()	
	{	
		caytirVideo = MAUSL.OverlapVideoInViewport("VC_Caytir", false, null);
	}
	
	public void C03_CarpetItems_Gramophone_Enable_6()	
	{
		// Waiting for the row to end keeps the music and video running through the last phrase.
		MAUSL.ExecuteOnCurrentRowEnds(StopLoopCaytir);
	}
	
	public void C03_CarpetItems_Gramophone_Enable_8()	
	{
		MAUSL.ExecuteOnCurrentRowEnds(StopLoopCaytir);
	}
	
	private void StopLoopCaytir()
	{
		if(caytirVideo != null) {
			MAUWorld.Instance.VideoManager.Release(caytirVideo);
			caytirVideo = null;
		}
		
		// The fade takes 3 seconds while the scene music is restored at the same time.
		caytiyMusic.FadeOut(3f);
		MAUSL.RestoreMusic("C03_TimeOut");
	}

	public void C03_CarpetItems_Gramophone_SDCardJohnC_2()
	{
		
	}
	
	public void C03_CarpetItems_BoxC()
	{
		
	}
	
	public void C03_CarpetItems_Box_Enable_2()	
	{
		
	}
	
	public void C03_CarpetItems_Box_Enable_4()	
	{
		MAUSL.LockInputAndHideCursor();
		// Same lock-until-InventoryClosed pattern as SDPort_Enable_3.
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		
		MAUSL.GetItem("CarpetItems_Box");

		MAUSL.SetProgressIncident("CP_GetItemBox");
	}
	
	// WallItems
	// --OnOpen
	// ----OnOpen_2
	// ----OnOpen_4
	// ----OnOpen_6
	public void C03_WallItems()
	{

	}

	public void C03_WallItems_OnOpen()
	{
		
	}
	
	public void C03_WallItems_OnOpen_Enable_2()
	{
		// The count is read under the key "WallItems". Phrase 4 is kept when that count is above
		// 1.
		if(MAUSL.GetActivatedTimes("WallItems") > 1)
		{
			MAUSL.KeepPhrase(4);
		}
	}
	
	public void C03_WallItems_OnOpen_Enable_4()
	{
		
	}
	
	public void C03_WallItems_OnOpen_Enable_6()
	{
		
	}
	
	// Cross
	// --OnOpen
	// ----OnOpen_2
	// --Center
	// ----Center_2
	// ----Center_4
	// ----Center_6
	// ------Center_6_0
	// ------Center_6_10
	// ------Center_6_20
	// --------Loop
	// ------Center_6_90
	// ----SDCardJohnCPipeBoxCAntiqueCard_2
	//	------SDCardJohnCPipeBoxCAntiqueCardP1_2
	// --Wheel
	// ----Wheel_2
	// ----Wheel_4
	// ----Wheel_6
	// 	----Loop
	// --Base
	// ----Base_1
	// ----Base_2
	// 	----Loop
	//	----Time
	//	----LoopFinal
	// ----SDCardJohnCPipeBoxCAntiqueCard_2
	//	------SDCardJohnCPipeBoxCAntiqueCardP1_2
	public void C03_Cross()
	{

	}
	
	public void C03_Cross_OnOpen()
	{
		
	}

	public void C03_Cross_OnOpen_Enable_2()
	{
		// On the first opening, phrase 2 is skipped; on later openings the dialog keeps it.
		if(MAUSL.GetActivatedTimes("Cross_OnOpen") == 1)
		{
			MAUSL.SkipDialogPhrase(new int[] {2});
		}
	}
	
	public void C03_Cross_Center()
	{
		
	}
	
	public void C03_Cross_Center_Enable_2()	
	{	
		// Phrases 2 and 4 need this to be the first click on the cross overall. Example: Center 1,
		// Wheel 0, Base 0 keeps 2 and 4, while Center 1 after one Wheel click keeps only 6.
		// Wheel_Enable_2 applies the same rule to the wheel.
		if(MAUSL.GetActivatedTimes("Cross_Center") == 1 
			&& MAUSL.GetActivatedTimes("Cross_Wheel") == 0
			&& MAUSL.GetActivatedTimes("Cross_Base") == 0)
		{
			MAUSL.KeepPhrase(2,4);
		}
		else
		{
			MAUSL.KeepPhrase(6);
		}
	}
	
	public void C03_Cross_Center_Enable_4()	
	{		
		
	}
	
	public void C03_Cross_Center_Enable_6()
	{
		
	}
	
	public void C03_Cross_Center_SDCardJohnCPipeBoxCAntiqueCard_2()
	{
		
	}
	
	public void C03_Cross_Wheel()
	{
		
	}
	
	public void C03_Cross_Wheel_Enable_2()	
	{
		if(MAUSL.GetActivatedTimes("Cross_Center") == 0 
			&& MAUSL.GetActivatedTimes("Cross_Wheel") == 1
			&& MAUSL.GetActivatedTimes("Cross_Base") == 0)
		{
			MAUSL.KeepPhrase(2,4);
		}
		else
		{
			MAUSL.KeepPhrase(6);
		}
	}
	
	public void C03_Cross_Wheel_Enable_4()	
	{
		
	}
	
	public void C03_Cross_Wheel_Enable_6()	
	{
		
	}
	
	public void C03_Cross_Base()
	{
		
	}

	public void C03_Cross_Base_Enable_1()	
	{	
		// If the base is the first part of the cross clicked, the video uses the VC_CrossOpens1
		// events file. Otherwise it plays with VC_CrossOpens2, but only while
		// C03_VC_CrossOpensPlayed is NotDone; after that nothing happens here.
		if(MAUSL.GetActivatedTimes("Cross_Center") == 0 
			&& MAUSL.GetActivatedTimes("Cross_Wheel") == 0 
			&& MAUSL.GetActivatedTimes("Cross_Base") == 1)
		{
			StartCoroutine(ShowCrossOpenVideo("VC_CrossOpens1"));	
		}
		else if(MAUSL.CheckIncidentState("C03_VC_CrossOpensPlayed", "NotDone"))
		{
			StartCoroutine(ShowCrossOpenVideo("VC_CrossOpens2"));
		}
	}
	
	private IEnumerator ShowCrossOpenVideo(string eventsFile)
	{
		MAUSL.SkipDialogPhrase(new int[] {2});
		MAUSL.LockInputAndHideCursor();
		
		// The coroutine waits for the full-screen video to finish before marking it played, so an
		// interrupted run leaves the incident NotDone.
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VC_CrossOpens", true, string.Empty, eventsFile, string.Empty));
		
		MAUSL.SetIncident("C03_VC_CrossOpensPlayed", "Done");
				
		if(MAUSL.CheckIncidentState("C00_InfoCrossJohn", "NotAvailable"))
		{
			yield return new WaitForSeconds(0.75f);
			
			// The listener goes in before the incident changes, and input stays locked until
			// OnInfoCrossJohnAnimationEnds runs on the next InventoryClosed.
			MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInfoCrossJohnAnimationEnds, true);
			MAUSL.SetIncident("C00_InfoCrossJohn", "Available");
		}
		else
		{
			MAUSL.UnlockInputAndShowCursor();
		}
	}
	
	private bool OnInfoCrossJohnAnimationEnds(GameEvent gameEvent,params object[] param)
	{
		MAUSL.UnlockInputAndShowCursor();
		// The progress incident is recorded only after the inventory closes, not when the video
		// ends.
		MAUSL.SetProgressIncident("CP_GetInfoCross");
		
		return false;
	}
	
	public void C03_Cross_Base_Enable_2()
	{
		
	}
	
	public void C03_Cross_Base_SDCardJohnCPipeBoxCAntiqueCard_2()
	{

	}
	
	public void C03_Cross_Base_SDCardJohnCPipeBoxCAntiqueCard_4()
	{
		
	}
	
	// UpDoor
	// --OnOpen
	// ----OnOpen_2
	// ----OnOpen_4
	// ----OnOpen_6
	public void C03_UpDoor()
	{

	}
	
	public void C03_UpDoor_OnOpen()
	{
		
	}
	
	public void C03_UpDoor_OnOpen_Enable_2()
	{
		if(MAUSL.GetActivatedTimes("UpDoor") == 1)
		{
			MAUSL.KeepPhrase(2, 4);
		}
		else
		{
			MAUSL.KeepPhrase(6);
		}
	}
	
	public void C03_UpDoor_OnOpen_Enable_4()
	{
		
	}
	
	public void C03_UpDoor_OnOpen_Enable_6()
	{
		
	}

	// TornWallpaper
	// --OnOpen
	// ----OnOpen_2
	// ----OnOpen_3
	// ----OnOpen_4
	public void C03_TornWallpaper()
	{

	}
	
	public void C03_TornWallpaper_OnOpen()
	{
		
	}
	
	public void C03_TornWallpaper_OnOpen_Enable_2()
	{
		
	}

	private IEnumerator EnterToConversationToGiveItem()
	{
		// Input stays locked through both waits and the conversation load: 1.5 seconds, then the
		// use-with windows close, 0.5 seconds more, then viewports close.
		MAUSL.LockInputAndHideCursor();
		
		yield return new WaitForSeconds(1.5f);
		
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		
		yield return new WaitForSeconds(0.5f);
		
		MAUSL.CloseAllViewports();
		MAUSL.Conv_Load("Conv_C03_JohnPauline");
	}
	
	// ******************************
	//        CONVERSATIONS
	// ******************************
	
	// JohnPauline
	// --OnOpen
	public void C03_JohnPauline()
	{

	}
	
	public void C03_JohnPauline_OnOpen()
	{				
		// Releases the lock that EnterToConversationToGiveItem leaves in place when it loads the
		// conversation.
		MAUSL.UnlockInputAndShowCursor();
	}

	// JohnPauline
	// --JohnPauline
	// ----JohnPauline_Farewell
	// --------JohnPauline_Farewell_OnClose
	// ------JohnPauline_Farewell_0
	// ----JohnPauline_PauPrejudice
	// ----JohnPauline_InfoSD
	// ------JohnPauline_InfoSD_90
	// ------JohnPauline_InfoSD_2
	// ------JohnPauline_InfoSD_3
	// ------JohnPauline_InfoSD_4
	// ------JohnPauline_InfoSD_5
	// --------JohnPauline_InfoSD_Exit
	// ----JohnPauline_PipePauline
	// ------JohnPauline_PipePauline_1
	//  ------JohnPauline_PipePauline_1_0
	// ------JohnPauline_PipePauline_2
	// --------JohnPauline_PipePauline_Exit
	// ----JohnPauline_CertificatePauline
	// ------JohnPauline_CertificatePauline_2
	// ------JohnPauline_CertificatePauline_4
	// ----JohnPauline_SDCardPauline
	// ------JohnPauline_SDCardPauline_1
	// ------JohnPauline_SDCardPauline_2
	// ----JohnPauline_InfoHammer

	public void C03_JohnPauline_JohnPauline_InfoSD_90()
	{
		// Each give handler flushes queued dialog and sets one enterTo* flag on the
		// C03_JohnPauline component before reloading the conversation. That component must be on
		// the same GameObject.
		MAUDialogManager.Instance.FlushQueue();
		GetComponent<C03_JohnPauline>().enterToGiveInfoSD = true;
		StartCoroutine(EnterToConversationToGiveItem());		
	}
	
	public void C03_JohnPauline_JohnPauline_PipePauline_1()
	{
		// Either TakenB or TakenFixed allows the hand-over; any other pipe state keeps phrase 2
		// and the conversation goes on.
		if(MAUSL.CheckIncidentState("C00_PipePauline", "TakenB") || MAUSL.CheckIncidentState("C00_PipePauline", "TakenFixed") )
		{
			MAUDialogManager.Instance.FlushQueue();
			GetComponent<C03_JohnPauline>().enterToGivePipePauline = true;
			StartCoroutine(EnterToConversationToGiveItem());
		}
		else
		{
			MAUSL.KeepPhrase(2);
		}
	}
	
	public void C03_JohnPauline_JohnPauline_PipePauline_2()
	{
		
	}
	
	public void C03_JohnPauline_JohnPauline_SDCardPauline_1()
	{
		// Only TakenPics allows the hand-over; otherwise phrase 2 is kept.
		if(MAUSL.CheckIncidentState("C00_SDCardPauline", "TakenPics"))
		{
			MAUDialogManager.Instance.FlushQueue();
			GetComponent<C03_JohnPauline>().enterToGiveSDCard = true;
			StartCoroutine(EnterToConversationToGiveItem());
		}
		else
		{
			MAUSL.KeepPhrase(2);
		}
	}

	public void C03_JohnPauline_JohnPauline_SDCardPauline_2()
	{
		
	}
	
	public void C03_JohnPauline_JohnPauline_CertificatePauline_90()
	{		
		MAUDialogManager.Instance.FlushQueue();
		GetComponent<C03_JohnPauline>().enterToGiveCertificate = true;
		StartCoroutine(EnterToConversationToGiveItem());
	}

	public void C03_JohnPauline_JohnPauline_InfoHammer_90()
	{		
		MAUDialogManager.Instance.FlushQueue();
		GetComponent<C03_JohnPauline>().enterToGiveInfoHammer = true;
		StartCoroutine(EnterToConversationToGiveItem());
	}
	
	// John
	// --Hair
	// ----Hair_2
	// ----Hair_4
	// --Eyes
	// ----Eyes_2
	// --Hand
	// ----Hand_2
	// --Shoes
	// ----Shoes_2
	// ----Shoes_4
	public void C03_JohnPauline_Hair()
	{

	}

	public void C03_JohnPauline_Hair_Enable_2()	
	{		
		
	}

	public void C03_JohnPauline_Hair_Enable_4()	
	{		
		
	}
	
	public void C03_JohnPauline_Eyes()
	{
		
	}
	
	public void C03_JohnPauline_Eyes_Enable_2()	
	{		
		
	}

	public void C03_JohnPauline_Hand()
	{

	}

	public void C03_JohnPauline_Hand_Enable_2()	
	{		
		
	}

	public void C03_JohnPauline_Shoes()
	{

	}

	public void C03_JohnPauline_Shoes_Enable_2()	
	{		
		
	}

	public void C03_JohnPauline_Shoes_Enable_4()	
	{		
		
	}

	public void C03_Upstairs()
	{
		// Floor changes are passed to AI_C03_Scene on the same GameObject, which must be present.
		GetComponent<AI_C03_Scene>().GoToUpFloor();
	}
	
	public void C03_Downstairs()
	{
		GetComponent<AI_C03_Scene>().GoToDownFloor();
	}
	
	public void C03_ExitC01()
	{
		
	}
	
	public void C03_ExitC04()
	{
		// Nothing in this class unlocks input after this exit.
		MAUSL.LockInputAndHideCursor();
	}
	
	/// <summary>
	/// Must stay public with this exact name because Enable_90 reaches it through Invoke by string.
	/// It restores the normal player view after the chair animation: player on, chair copy off, UI
	/// back, cinematic mode set to "False", input and cursor released.
	/// </summary>
	public void SwapJohnGameObjects()	
	{
		MAUWorld.Instance.CurrentPlayerGameObject.SetActive(true);
		m_JohnChair.SetActive(false);
		MAUSL.ShowUI();
		MAUSL.SetFullScreenCinematicMode("False");
		MAUWorld.Instance.LockInput = false;
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
	}
}
