/*
 * Runs the scripted callbacks of one scene: on entry it sets up sound, hotspots, the box, the
 * light plane and the player buttons, and each named handler reacts to a hotspot or a dialog row
 * of this scene. A four-dial lock works in two phases: RotateRow or DoRotate start a 36-degree
 * step, and Update then calls ControlLockAnimation each frame to turn the dial bone until the step
 * is done and check for 1501. The companion conversation runs as a chain of steps:
 * CallJohnCorroutine plays rows, then a one-shot DialogEnds listener starts CallJohnCorroutine2,
 * which loads the conversation, and a ConversationViewportsClosed listener may start N05Outro.
 * That outro plays a video and opens the next scene. The lock state lives in currentCombination,
 * lockRotating, fRotatedAngle, boneToRotate and rowCache, which are shared between input handlers
 * and the per-frame update.
 */
using UnityEngine;
using System.Collections;

public class N05 : MonoBehaviour
{
	//#####################################################

	public float aniLockTime = 0.1f;
	/// <summary>
	/// Indexed by the same zero-based row as currentCombination, so it needs four entries for rows
	/// 0 to 3.
	/// </summary>
	public GameObject[] lockBones;
	
	/// <summary>
	/// Ten digits times 36 degrees make 360, so ten steps bring a dial back to its start, in step
	/// with the modulo 10 in DoRotate.
	/// </summary>
	private float fAngleForNumber = 36.0f;
	/// <summary>
	/// Replaced on every DoRotate; its Value is the total angle the current step should have
	/// reached by now.
	/// </summary>
	private MAUAnimatedFloat aniLock;
	public MAUEasingType aniLockEasing;
	/// <summary>
	/// Digits start at 0000 and each wraps within 0-9; they are read as one number, e.g. {1,5,0,1}
	/// gives 1000+500+0+1 = 1501.
	/// </summary>
	private int[] currentCombination = new int[4]; 
	/// <summary>
	/// Part of the current 36-degree step already applied to the bone, so each frame only rotates
	/// by the difference.
	/// </summary>
	private float fRotatedAngle;
	private int boneToRotate;
	/// <summary>
	/// Set by DoRotate and cleared by ControlLockAnimation when the step ends; while it is set,
	/// RotateRow drops new clicks.
	/// </summary>
	private bool lockRotating = false;
	/// <summary>
	/// Incremented once per dial step in DoRotate.
	/// </summary>
	private int totalLockMovements =  0;
	/// <summary>
	/// When true, N05_OnOpen takes the re-entry branch even on the first open.
	/// </summary>
	private bool SKIP_INTRO = false;
	//#####################################################
	
	public GameObject corkscrew;
	public GameObject switchVP;
	public Transform switchVPOn;
	public Transform switchVPOff;
	public Sprite johnSprite;
	public Animation[] wineBoxAnimation;
	public Animator switchAnimator;
	
	private IEnumerator AddListeners()
	{
		// A dos frames por la configuracion del player
		yield return null;
		yield return null;
		
		MAUMessaging.AddListener(GameEvent.ChangePlayer, ChangePlayer, false);
	}
	
	private void OnDestroy()
	{
		// Unsubscribes here as well, because the object can be destroyed before ChangeScene
		// removes the listener.
		MAUMessaging.RemoveListener(GameEvent.ChangePlayer, ChangePlayer);
	}
	
	//#####################################################
	public void N05_OnOpen()
	{
		UnregisterGinesAndLennyVoice();
		
		MAUSL.PlaySound(MAUSoundType.Ambience, "Sotano", false, 0f);
		
		
		/*
		 * Para que el TabletN no es pueda dar a Gines en el baúl, lo desactivamos
		 */
		if (MAUSL.GetActivatedTimes("BoxOpen_Closure") == 0)
		{
			// Until BoxOpen_Closure has been used once, the items in the box stay unclickable; the
			// else branch restores the opened box and swaps which hotspots are active.
			MAUSL.DisableHotspot("BoxOpen_Corkscrew");
			MAUSL.DisableHotspot("BoxOpen_Cap");
			MAUSL.DisableHotspot("BoxOpen_WineStopper");
			MAUSL.DisableHotspot("BoxOpen_FoilCutter");
			MAUSL.DisableHotspot("BoxOpen_Spout");
		}
		else
		{
			// Shows the box already open with no sound, by jumping its animation to the last
			// frame.
			OpenWineBox(false);
			
			MAUSL.DisableHotspot("BoxOpen_Closure");
			MAUSL.EnableHotspot("BoxOpen_Corkscrew");
			MAUSL.EnableHotspot("BoxOpen_Cap");
			MAUSL.EnableHotspot("BoxOpen_WineStopper");
			MAUSL.EnableHotspot("BoxOpen_FoilCutter");
			MAUSL.EnableHotspot("BoxOpen_Spout");
		}		
		// The companion hotspot stays off until the switch handle is used;
		// N05_Switch_Handle_Enable_2 turns it on at the first use.
		if (MAUSL.GetActivatedTimes("Switch_Handle") == 0)
		{
			MAUSL.DisableHotspot("John");
		}
		// FadePlane mirrors the switch: shown while Off, hidden while On; the switch handler and
		// CallJohnCorroutineFinal keep it in step.
		if (MAUSL.CheckIncidentState("N05_Switch","Off"))
		{
			MAUSL.EnableGameObject("FadePlane");
		}
		else
		{
			MAUSL.DisableGameObject("FadePlane");
		}
	
		if(MAUSL.CheckIncidentState("N05_State", "SinglePlayer"))
			MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
		else
			MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Double);
		
		// Hands control to player 1 and gives button 2 the johnSprite picture.
		MAUWorld.Instance.ChangePlayerControl(1);
		
		MAUInventoryManager.Instance.SetPlayerButtonSprite(2, johnSprite);
		
		// Runs as a coroutine so the ChangePlayer subscription happens two frames later, not
		// during this call.
		StartCoroutine(AddListeners());
		
		// On the first open with SKIP_INTRO false, nothing more happens here and Intro is started
		// by N05_OnOpen_OnOpen_Enable_4; on any other open count, input comes back at once,
		// phrases 2 to 4 are skipped and the veil fades in.
		if( MAUSL.GetActivatedTimes("OnOpen") != 1 || SKIP_INTRO)
		{	
			MAUSL.UnlockInputAndShowCursor();
			//Pauline ni habla y saltamos a Jhon	
			MAUSL.SkipDialogPhrase(2,4);
			//###################################
			MAUWorld.Instance.Veil.FadeIn(1);
			
			// With N05_State AllDone, the player is placed at the talk position and the
			// conversation starts through CallJohnCorroutine2 with input locked.
			if(MAUSL.CheckIncidentState("N05_State", "AllDone"))
			{
				MAUSL.LockInputAndHideCursor();
				MAUSL.SetGOTransform("Pauline_Amsterdan_Abierta", "TalkToJohnPosition", true);
				StartCoroutine(CallJohnCorroutine2());
			}
			else
			{
				MAUSL.SetGOTransform("Pauline_Amsterdan_Abierta", "TargetPaulineFirstTime", true);
				MAUSL.SetGOTransform("John_N", "Origin", true);
			}
		}
	}
	
	/// <summary>
	/// Each voice object is destroyed only if its key is present, so GetVoice is never called for a
	/// missing key.
	/// </summary>
	private void UnregisterGinesAndLennyVoice()
	{
		if(MAUWorld.Instance.SoundController != null)
		{
			if(MAUWorld.Instance.SoundController.voiceObjects.ContainsKey("GINES"))
				Destroy(MAUWorld.Instance.SoundController.GetVoice("GINES").gameObject);//A traves de MAUWorld.Instance.SoundController
			
			if(MAUWorld.Instance.SoundController.voiceObjects.ContainsKey("LENNY"))
				Destroy(MAUWorld.Instance.SoundController.GetVoice("LENNY").gameObject);//A traves de MAUWorld.Instance.SoundController
		}
	}
	
	/// <summary>
	/// Both animation entries need a "Box_Open" state. The unanimated path still calls Play and
	/// then sets normalizedTime to 1, so the box shows its final open pose on the same frame.
	/// </summary>
	private void OpenWineBox(bool animated = true)
	{
		if(animated)
		{
			wineBoxAnimation[0].Play();
			wineBoxAnimation[1].Play();
			MAUSL.PlaySoundOnce(MAUSoundType.FX, "N_ABRIR_CAJA_VINO");
		}
		else
		{
			wineBoxAnimation[0].Play();
			wineBoxAnimation[1].Play();
			
			wineBoxAnimation[0]["Box_Open"].normalizedTime = 1.0f;
			wineBoxAnimation[1]["Box_Open"].normalizedTime = 1.0f;
		}
	}
	//#####################################################
	
	public void N05_OnOpen_OnOpen()
	{
		// Autosaves only on re-entries, not on the first open of the scene.
		if (MAUSL.GetActivatedTimes("OnOpen") > 1)
		{	
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
		}
	}
	//#####################################################
	
	public void N05_OnOpen_OnOpen_Enable_2()
	{
		MAUWorld.Instance.LockInput = false;
	}
	
	public void N05_OnOpen_OnOpen_Enable_4()
	{
		StartCoroutine(Intro());
	}
	
	//#####################################################
	
	IEnumerator Intro()
	{
		MAUSL.LockInputAndHideCursor();
		
		MAUWorld.Instance.Veil.FadeIn(4);
		
		// Waits five seconds from the start of the fade, walks the player to
		// TargetPaulineFirstTime, and only then gives control back and records the progress
		// incident.
		yield return new WaitForSeconds(5.0f);
		
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUTags.PLAYER, "TargetPaulineFirstTime"));
		
		MAUSL.UnlockInputAndShowCursor();
		
		MAUSL.SetProgressIncident("NP_BeginN05");
	}
	
	//#####################################################
	
	public void N05_Switch()
	{
		
	}
	
	public void N05_Switch_OnOpen()
	{
		// Snaps the animator with zero transition to the state named by the switch incident's
		// current status, so the lever matches the saved On/Off value when the view opens.
		switchAnimator.CrossFade(Animator.StringToHash(MAUWorld.Instance.GetIncident("N05_Switch").CurrentStatus), 0f);
	}
	
	//#####################################################
	
	public void N05_Switch_Handle()
	{
		
	}
	//#####################################################
	
	public void N05_Switch_Handle_Enable_1()
	{
		StartCoroutine(WaitForSwitchAnimation());
	}
		
	/// <summary>
	/// The trigger is chosen from the switch state before N05_Switch_Handle_Enable_2 flips it; the
	/// dialog stays paused for a fixed 2 seconds, not for the clip length.
	/// </summary>
	private IEnumerator WaitForSwitchAnimation()
	{
		// Minimizamos el dialogo
		MAUDialogManager.Instance.Paused = true;
		
		// Animamos el switch
		switchAnimator.SetTrigger(MAUSL.CheckIncidentState("N05_Switch", "Off") ? "On" : "Off");
		
		// Esperamos a que termine
		yield return new WaitForSeconds(2.0f);
		
		// Maximizamos el dialogo
		MAUDialogManager.Instance.Paused = false;
	}
	
	public void N05_Switch_Handle_Enable_2()
	{
		// On the first use, the handler enables the companion hotspot, closes the viewports, moves
		// the dialog box and listens once for the dialog end; on later uses it skips phrase 2.
		if (MAUSL.GetActivatedTimes("Switch_Handle") == 1)
		{
			MAUSL.EnableHotspot("John");
			
			MAUSL.CloseAllViewports();
			
			MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(960,200), 0f, BallonPeakPosition.BottomLeft);
				
			MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEndsAfterSwitch, true);
		}
		else
		{
			MAUSL.SkipDialogPhrase(2);
		}
		
		// Toggles the incident and FadePlane together, so the dark plane is shown exactly when the
		// switch reads Off.
		if (MAUSL.CheckIncidentState("N05_Switch", "Off"))
		{
			MAUSL.SetIncident("N05_Switch", "On");
			MAUSL.DisableGameObject("FadePlane");
		}
		else
		{
			MAUSL.SetIncident("N05_Switch", "Off");
			MAUSL.EnableGameObject("FadePlane");
		}
	}
	
	bool OnDialogEndsAfterSwitch(GameEvent gameEvent, params object[] param)
	{
		// The player walks to the talk position while CallJohnCorroutine2 starts moving the other
		// character at the same time; PaulineArrive turns the player on arrival.
		MAUSL.Character_Goto(MAUTags.PLAYER, "TalkToJohnPosition", PaulineArrive);
		StartCoroutine(CallJohnCorroutine2());
		
		return false;
	}
	
	void PaulineArrive()
	{
		MAUSL.Character_RotateTowards(MAUTags.PLAYER, "TalkToJohnPosition");
	}
	//#####################################################
	
	public void N05_BoxOpen()
	{
		
	}
	//#####################################################
	
	public void N05_BoxOpen_OnOpen()
	{
		// When the box has been opened before, reopening this view shows it open without replaying
		// the animation.
		if(MAUSL.GetActivatedTimes("BoxOpen_Closure") > 0)
		{
			OpenWineBox(false);
		}
	}
	
	public void N05_BoxOpen_Closure_Enable_90()
	{
		MAUSL.DisableHotspot("BoxOpen_Closure");
		OpenWineBox();
		
		// The item hotspots come back two seconds after the opening animation starts; Invoke finds
		// the method by this string, so it must match EnableHotspots.
		Invoke("EnableHotspots",2);
	}
	
	void EnableHotspots()
	{
		MAUSL.EnableHotspot("BoxOpen_Corkscrew");
		MAUSL.EnableHotspot("BoxOpen_Cap");
		MAUSL.EnableHotspot("BoxOpen_WineStopper");
		MAUSL.EnableHotspot("BoxOpen_FoilCutter");
		MAUSL.EnableHotspot("BoxOpen_Spout");
	}
	//#####################################################
	
	public void N05_BoxOpen_Corkscrew()
	{
		
	}
	
	/// <summary>
	/// The item can be taken only while the incident reads NotTaken; taking it sets "Closed", skips
	/// phrase 2 and records progress, so phrase 2 plays only when nothing is taken.
	/// </summary>
	public void N05_BoxOpen_Corkscrew_Enable_2()
	{
		//Items de la N05
		if(MAUSL.CheckIncidentState("N00_CorkscrewPauline", "NotTaken"))
		{
			MAUSL.SetIncident("N00_CorkscrewPauline", "Closed" );
			MAUSL.GetItem("BoxOpen_Corkscrew");
			MAUSL.SkipDialogPhrase(2);
			
			MAUSL.SetProgressIncident("NP_GetItemCorkscrew");
		}
	}
	
	/// <summary>
	/// Using the item on the box is the reverse of taking it: it works only while the item is out,
	/// and LeaveCorkscrew puts it back.
	/// </summary>
	public void N05_BoxOpen_Corkscrew_CorkscrewPauline_90()
	{
		//Vamos al baúl
		if(!MAUSL.CheckIncidentState("N00_CorkscrewPauline","NotTaken"))
		{
			MAUSL.LockInputAndHideCursor();
			MAUSL.EnableGameObject(corkscrew);
			StartCoroutine(LeaveCorkscrew());
		}
		
	}
	
	/// <summary>
	/// After one second the incident goes back to NotTaken, the item windows close and the object
	/// scales up to 1 over 0.5 seconds. Then the hotspots of the current viewport are shown again
	/// and input is unlocked.
	/// </summary>
	IEnumerator LeaveCorkscrew()
	{
		yield return new WaitForSeconds(1f);
		
		MAUSL.SetIncident("N00_CorkscrewPauline", "NotTaken" );
		MAUSL.CloseAllItemToUseWithWindows();
		TweenScale.Begin(corkscrew, 0.5f, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.5f);
		
		MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D);
		
		MAUSL.UnlockInputAndShowCursor();
	}
	
	//#####################################################
	
	public void N05_BoxOpen_Cap()
	{
		
	}
	//#####################################################
	
	public void N05_BoxOpen_Cap_Enable_2()
	{
		// The first look at the cap plays phrase 2 and raises the shared flag; after that, phrase
		// 2 is skipped.
		if(MAUSL.CheckIncidentState("N05_BoxOpenSomeObjectLooked","false"))
		{
			MAUSL.SetIncident("N05_BoxOpenSomeObjectLooked", "true");
		}
		else
		{
			MAUSL.SkipDialogPhrase(2);
		}
	}
		
	public void N05_BoxOpen_Cap_Enable_4()
	{
		
	}
	
	public void N05_BoxOpen_Cap_Enable_6()
	{	
		
	}
	
	public void N05_BoxOpen_Cap_Enable_8()
	{
		//AutoActivo 2
		
	}
	
	//#####################################################
	
	private void InsertPhraseJohnAgorer()
	{
		
		// Whichever of stopper, cutter or spout is examined first while the flag is false, the
		// cap's Enable row 2 text is inserted and the flag raised, so that line is heard once
		// across all box items.
		if(MAUSL.CheckIncidentState("N05_BoxOpenSomeObjectLooked","false"))
		{
			//Insertamos la frase de Jhon y la marcamos
			MAUSL.InsertRowsTextOnly("N05","BoxOpen","Cap","Enable",2);
			MAUSL.SetIncident("N05_BoxOpenSomeObjectLooked", "true");
		}
	}
	
	public void N05_BoxOpen_WineStopper()
	{
		//Repeat N05, cuando en el baúl se mira someObject se saltan las frases
		//excepto una de jhon que tiene que decir algo más.
		InsertPhraseJohnAgorer();
	}
	
	public void N05_BoxOpen_WineStopper_Enable_2()
	{
		
	}
	
	public void N05_BoxOpen_WineStopper_Enable_4()
	{
		
	}
		
	public void N05_BoxOpen_WineStopper_Enable_6()
	{	
		
	}	
	
	public void N05_BoxOpen_FoilCutter()
	{
		InsertPhraseJohnAgorer();
	}
	
	public void N05_BoxOpen_FoilCutter_Enable_2()
	{
		
	}
	
	public void N05_BoxOpen_FoilCutter_Enable_4()
	{
		
	}
		
	public void N05_BoxOpen_FoilCutter_Enable_6()
	{	
		
	}
	
	public void N05_BoxOpen_Spout()
	{
		InsertPhraseJohnAgorer();
	}
	
	public void N05_BoxOpen_Spout_Enable_2()
	{
		
	}
	
	public void N05_BoxOpen_Spout_Enable_4()
	{
		
	}
		
	public void N05_BoxOpen_Spout_Enable_6()
	{	
		
	}
	//#####################################################
	
	public void N05_Lock()
	{
		
	}

	//#####################################################
	public void N05_Lock_OnOpen()
	{
	
	}
	//####################################################
	public void N05_Lock_OnOpen_1501First_2()
	{
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "C_CIERRES_BAUL");
	}
	/// <summary>
	/// With the light already on, phrases 4 and 5 are skipped and two coroutines run at once: one
	/// closes the viewports, the other walks to the talk position and unpauses the dialog.
	/// Otherwise row 5 goes to the switch first.
	/// </summary>
	public void N05_Lock_OnOpen_1501First_4()
	{
		if (MAUSL.CheckIncidentState("N05_Switch", "On"))
		{
			MAUDialogManager.Instance.Paused = true;
			MAUSL.SkipDialogPhrase(4,5);
			StartCoroutine(CloseAllViewports());
			StartCoroutine(CallJohnCorroutineFinalAfterTurningOnLight());
		}
	}
	
	IEnumerator CloseAllViewports()
	{
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
	}
	
	public void N05_Lock_OnOpen_1501First_5()
	{
		MAUSL.GodDialogHide();
		MAUDialogManager.Instance.Paused = true;
		StartCoroutine(CallJohnCorroutineFinal());
	}
	
	/// <summary>
	/// Walks to the switch, faces it, waits two seconds, turns the light on, waits one frame, and
	/// then reuses the walk to the companion, which ends by unpausing the dialog.
	/// </summary>
	IEnumerator CallJohnCorroutineFinal()
	{
		// Un frame para que se destruya el viewport
		yield return null;
		
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", "SwitchPosition"));
		
		yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, MAUWorld.Instance.GetGameObject("SwitchPosition").transform)); 
		
		yield return new WaitForSeconds(2f);
		
		MAUSL.SetIncident("N05_Switch","On");
		MAUSL.DisableGameObject("FadePlane");
		
		yield return null; // Lo necesitamos para que el frase termine y le llame su primer row ontalkfinalens
		
		yield return StartCoroutine(CallJohnCorroutineFinalAfterTurningOnLight());
	}
	
	IEnumerator CallJohnCorroutineFinalAfterTurningOnLight()
	{
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", "TalkToJohnPosition"));
	
		yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, MAUWorld.Instance.GetGameObject("TalkToJohnPosition").transform));

		MAUDialogManager.Instance.Paused = false;
	}
	
	public void N05_Lock_OnOpen_1501First_6()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(600,200), 0f, BallonPeakPosition.BottomRight);
	}
	
	//####################################################
	public void N05_Lock_OnOpen_1501First_8()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(200,200), 0f, BallonPeakPosition.BottomRight);
		
		StartCoroutine(WaitForAWhile());
	}
	
	IEnumerator WaitForAWhile()
	{
		yield return new WaitForSeconds(3);
		
	}
	
	public void N05_Lock_OnOpen_1501First_10()
	{

		// Branches on whether option 1,2 of the N07_Boris conversation was ever chosen: if so, the
		// dialog box moves and the 12-14 skip is used, otherwise the 10-90 skip.
		if(MAUSL.Conv_Option_GetChosenTimes("N07_Boris", 1, 2) > 0)
		{
			// cambiar la posicion del dialogo
			MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(960,100), 0f, BallonPeakPosition.BottomLeft);
			MAUSL.SkipDialogPhrase(12,14);
		}
		else
		{
			MAUSL.SkipDialogPhrase(10,90);
		}
	}
	
	public void N05_Lock_OnOpen_1501First_12()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(960,100), 0f, BallonPeakPosition.BottomLeft);
	}
	
	public void N05_Lock_OnOpen_1501First_14()
	{
		MAUDialogManager.Instance.SetDialogFixedPositionAndWidth(new Vector2(960,100), 0f, BallonPeakPosition.BottomLeft);
		// The scene change waits until the current row has finished; then the veil fades over 0.3
		// seconds and the next scene opens 0.5 seconds later.
		MAUSL.ExecuteOnCurrentRowEnds(onCurrentRowEnds);
	}
	void onCurrentRowEnds()
	{
		StartCoroutine(SwappingToN07());
	}
	
	IEnumerator SwappingToN07()
	{
		MAUWorld.Instance.Veil.FadeOut(0.3f);
		
		yield return new WaitForSeconds(0.5f);
		
		MAUSL.OpenScene("N07_Cell_FloorLights|0");
	}
	
	public void N05_Lock_OnOpen_1501First_90()
	{
		//Y llama a la corrutina de la película.
		StartCoroutine(N05Outro());
	}
	

	
	public void N05_Lock_OnOpen_1501Move_2()
	{	//Muere esta fase
		
	}
	
	public void N05_Lock_OnOpen_KeyN_2()
	{
	}
	
	public void N05_Lock_OnOpen_Tablet_2()
	{
	}
	
	public void N05_Lock_OnOpen_Tablet_4()
	{
	}
	//####################################################
		
	//####################################################
	public void N05_Lock_Row1_Enable_90()
	{
		// The hotspot names Row1 to Row4 map to zero-based indexes 0 to 3.
		RotateRow(0);
	}
	//####################################################
	public void N05_Lock_Row2_Enable_90()
	{
		RotateRow(1);
	}
	//####################################################
	public void N05_Lock_Row3_Enable_90()
	{
		RotateRow(2);
	}
	//#####################################################
	public void N05_Lock_Row4_Enable_90()
	{
		RotateRow(3);
	}
	//#####################################################
	
	int rowCache;
	/// <summary>
	/// The click sound plays even when the click is dropped because a step is still turning. If the
	/// dials already read 1501, the move is deferred: the row goes into rowCache, the 1501Move rows
	/// play, and OnCloseDialog applies the step later.
	/// </summary>
	void RotateRow(int iRow)
	{
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "M_COLOCAR_LASER_CALABERA");
		if(lockRotating)
		{
			return;
		}
		
		int combinacionActual = currentCombination[0]*1000 + currentCombination[1]*100 + currentCombination[2] * 10 + currentCombination[3];
		if (combinacionActual == 1501)
		{
			rowCache = iRow;
			StartCoroutine(ShowMovePhrase());
			return;
		}
		
		DoRotate(iRow);
	}
	
	IEnumerator ShowMovePhrase()
	{
		// Waits one frame before starting the rows, outside the hotspot call that triggered it.
		yield return null;
		
		MAUSL.PlayRows("N05", "Lock", "OnOpen", "1501Move");
		MAUSL.PlayDialog();
		
		MAUMessaging.AddListener(GameEvent.DialogSkipped, OnCloseDialog, true);
	}
		
	/// <summary>
	/// Only the DialogSkipped event reaches this one-shot listener; it rotates the last row stored
	/// by RotateRow.
	/// </summary>
	bool OnCloseDialog(GameEvent gameEvent, params object[] param)
	{
		DoRotate(rowCache);
		return false;
	}
	
	/// <summary>
	/// Advances the digit with wraparound, e.g. 9 becomes 0, resets the applied angle, and starts a
	/// fresh 0-to-36 animation; Update then does the actual turning.
	/// </summary>
	void DoRotate(int iRow)
	{
		currentCombination[iRow] = (currentCombination[iRow] + 1) % 10;
		fRotatedAngle = 0.0f;
		aniLock = new MAUAnimatedFloat(0, fAngleForNumber, aniLockTime, aniLockEasing);
		boneToRotate = iRow;
		totalLockMovements++;
		lockRotating = true;
	}
	
	/// <summary>
	/// While the animation runs, each frame rotates by the animated value minus what was already
	/// applied, e.g. value 20 after 12 rotates 8. When the animation ends, the step is topped up to
	/// exactly 36 and the flag is cleared. If the digits now read 1501, the door incident is set
	/// and the 1501First rows play.
	/// </summary>
	void ControlLockAnimation()
	{
		float fAngle;
		if(lockRotating == true)
		{
			if(aniLock != null && !aniLock.IsDone)
			{
				fAngle = aniLock.Value - fRotatedAngle;
				lockBones[boneToRotate].transform.Rotate(0.0f, 0.0f, fAngle);
				fRotatedAngle += fAngle;
			}
			else
			{
				// Adds any remainder the animation fell short by, e.g. 2.5 degrees after stopping
				// at 33.5. fRotatedAngle is not updated here because DoRotate resets it before the
				// next step.
				if (fAngleForNumber - fRotatedAngle > float.Epsilon)
				{
					fAngle = fAngleForNumber - fRotatedAngle;
					lockBones[boneToRotate].transform.Rotate(0.0f, 0.0f, fAngle);
				}
				lockRotating = false;
				int combinacionActual = currentCombination[0]*1000 + 
										currentCombination[1]*100 + 
										currentCombination[2] * 10 + 
										currentCombination[3];
				
				if (combinacionActual == 1501)
				{//Abrimos Candado
					//Abrimos el candado, Pauline abre el baúl
					MAUSL.SetIncident("N05_Door","Opened");
					//Ya se observó sale Pauline
					MAUSL.PlayRows("N05","Lock","OnOpen","1501First");
					MAUSL.PlayDialog();
					
					MAUSL.SetProgressIncident("NP_OpenLock1501");
				}
			}
		}
	}
	
	//####################################################
	public void N05_John()
	{
		
	}
	//####################################################
	public void N05_John_OnOpen()
	{
		
	}
	
	public void N05_John_OnOpen_Enable_90()	//Mirar a Jhon [ID]
	{

	}
	
	//####################################################
	public void N05_John_OnOpen_TabletN_90()
	{
		//Vamos a por Jhon agorer en este momento
		MAUDialogManager.Instance.FlushQueue();
		// GetComponent expects an N05_John component on this same GameObject; the flag is set
		// before the conversation chain starts.
		GetComponent<N05_John>().enterToShowTablet = true;
		StartCoroutine(EnterToConversationToGiveItem());
	}
	//####################################################
	public void N05_John_OnOpen_CoinN_90()
	{
		MAUDialogManager.Instance.FlushQueue();
		GetComponent<N05_John>().enterToShowCoin = true;
		StartCoroutine(EnterToConversationToGiveItem());	
	}
	//####################################################
	public void N05_John_OnOpen_CorkscrewPauline_90() //Sacacorchos
	{
		MAUDialogManager.Instance.FlushQueue();
		GetComponent<N05_John>().enterToGiveCorkscrew = true;
		StartCoroutine(EnterToConversationToGiveItem());
	}
	
	/// <summary>
	/// Locks input, waits 1.5 seconds, closes the item windows and then runs the same
	/// row-and-conversation chain as CallJohn.
	/// </summary>
	IEnumerator EnterToConversationToGiveItem()
	{
		MAUSL.LockInputAndHideCursor();
		yield return new WaitForSeconds(1.5f);
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		//Control obstaculizado [N05]
		yield return StartCoroutine(CallJohnCorroutine());
	}
	
	
	//####################################################
	
	public void N05_John_Eyes()
	{
		
	}
	
	public void N05_John_Eyes_Enable_2()//Mirar ojos
	{
	
	}
	
	public void N05_John_Eyes_Enable_4()//Mirar ojos
	{

	}
		
	public void N05_John_Crotch()
	{
		
	}
	//####################################################
	public void N05_John_Crotch_Enable_2()
	{
		// From the second activation on, a coin flip picks the phrases to skip: Random.value above
		// 0.5 skips phrases 2 to 4, otherwise phrase 6 is skipped. The first activation plays
		// everything.
		if(MAUSL.GetActivatedTimes("John_Crotch") > 1)
		{
			//Se aleatoriza entre dos filas de dialogo
			if(UnityEngine.Random.value > 0.5f)
			{
				MAUSL.SkipDialogPhrase(2,4);
			}
			else
			{
				MAUSL.SkipDialogPhrase(6);
			}
		}
	}
	
	public void N05_John_Crotch_Enable_4()//Mirar JHON
	{
		
	}
		
	public void N05_John_Crotch_Enable_6()//Mirar JHON
	{
		
	}
	//####################################################	
	
	void Update () 
	{
		// Drives the lock dial each frame; it does nothing while lockRotating is false.
		ControlLockAnimation();
	}
	//####################################################
	public void CallJohn()
	{
		StartCoroutine(CallJohnCorroutine());
	}
	
	
	IEnumerator CallJohnCorroutine()
	{
		MAUSL.LockInputAndHideCursor();
		// Closes viewports first, then plays the 1501First rows from row 6 and listens once for
		// their end, which starts CallJohnCorroutine2.
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		//Control obstaculizado [N05]
		MAUSL.PlayRows("N05","Lock","OnOpen","1501First",6);
		MAUSL.PlayDialog();
		MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEndsAfterCallJohn, true);
		
	}
	
	bool OnDialogEndsAfterCallJohn(GameEvent gameEvent, params object[] param)
	{
		StartCoroutine(CallJohnCorroutine2());
		return false;
	}
	
	IEnumerator CallJohnCorroutine2()
	{
		MAUSL.LockInputAndHideCursor();
		
		// Moves John_N to Target and waits three seconds. It subscribes to the closing event
		// before loading the conversation, so the close is not missed.
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_N", "Target"));
		
		yield return new WaitForSeconds(3f);
		
		MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConversationClosed, true);
		MAUSL.Conv_Load("Conv_N05_John");
	}
	
	bool OnConversationClosed(GameEvent gameEvent, params object[] param)
	{
		// John_N always walks back to Origin; the outro starts only when N05_State reads AllDone.
		MAUSL.Character_Goto("John_N", "Origin");
		
		if(MAUSL.CheckIncidentState("N05_State", "AllDone"))
		{
			StartCoroutine(N05Outro());
		}
		
		return false;
	}
	
	//####################################################
	
	IEnumerator N05Outro()
	{
		// Picks one of four videos from two incidents: SmallBox 2Taken with MediumBox Taken gives
		// 01, SmallBox alone gives 02, MediumBox alone gives 03, and neither gives 04. The
		// MainEntrance scene opens after the video ends.
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0);
		yield return new WaitForSeconds(0.3f);
		
		//Y llamar a control de la despedida del juego con transiciones
		if(MAUSL.CheckIncidentState("N00_SmallBox", "2Taken")) 
		{
			if(MAUSL.CheckIncidentState("N00_MediumBox", "Taken"))
			{
				yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_PaulineBorisLeave01", true, "VN_PaulineBorisLeave", "VN_PaulineBorisLeave", "VN_PaulineBorisLeave"));
			}
			else
			{
				yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_PaulineBorisLeave02", true, "VN_PaulineBorisLeave", "VN_PaulineBorisLeave", "VN_PaulineBorisLeave"));
			}
			
		}
		else
		{
			if(MAUSL.CheckIncidentState("N00_MediumBox", "Taken"))
			{
				yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_PaulineBorisLeave03", true, "VN_PaulineBorisLeave", "VN_PaulineBorisLeave", "VN_PaulineBorisLeave"));
			}
			else
			{
				yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VN_PaulineBorisLeave04", true, "VN_PaulineBorisLeave", "VN_PaulineBorisLeave", "VN_PaulineBorisLeave"));
			}
		}
		
		MAUSL.OpenScene("N01_MainEntrance|0");
	}
	
	/// CAMBIO DE PLAYER
	private bool ChangePlayer(GameEvent gameEvent, params object[] param)
	{
		MAUSL.LockInputAndHideCursor();
		MAUViewportManager.Instance.CloseAllViewports();
		
		// Unity's bool conversion is false once this component is destroyed, so no coroutine is
		// started on a destroyed object.
		if (this)
		{
	        //we need to wait until the currentplayer has been changed FORCED (after the two frames in the other iterator)
	        StartCoroutine(ChangeScene());
		}
		
		return false;
	}
	
	IEnumerator ChangeScene()
	{
		// Hides the cursor and waits 0.3 seconds, then fades for one second before switching
		// scenes.
		MAUWorld.Instance.UIController.Cursor.Hide();
		yield return new WaitForSeconds(0.3f);
		
		// Fade out
		MAUWorld.Instance.Veil.FadeOut(1f);
		
		yield return new WaitForSeconds(1f);
		
		// Cambio de escena
		MAUWorld.Instance.OpenScene((MAUSL.CheckIncidentState("N05_Switch","Off") ? "N07_Cell_Dark" : "N07_Cell_FloorLights") + "|0");
		
		MAUMessaging.RemoveListener(GameEvent.ChangePlayer, ChangePlayer);
	}
	
}
