/*
 * Runs one boat scene from its hotspot and dialog callbacks, and the incident "K00_ChapterStatus"
 * picks between two ways of playing it. In state A the player is animated walking to each hotspot
 * before its viewport opens, then returned to a stored pose when the viewport closes. Outside A
 * the viewports open directly. Dialog handlers pick phrases from incident states and activation
 * counts, give items, and start cutscene coroutines that change incidents which later handlers
 * read. Multi-step sequences are chained through one-shot GameEvent listeners, and
 * m_sReturningAnimation carries the return pose from the opening coroutine to the close handler.
 */
using UnityEngine;
using System.Collections;

public class K04 : MonoBehaviour {
	
	/// <summary>
	/// Walk-left clip; K04_OpenHotspot_Coroutine waits its length, minus a per-hotspot offset,
	/// before opening a viewport.
	/// </summary>
	public AnimationClip m_clipForLeft;
	public AnimationClip m_clipForRight;
	public AnimationClip m_clipForTrunk;
	/// <summary>
	/// Its length sets how long FirstTime_Coroutine keeps input locked after the fade-in.
	/// </summary>
	public AnimationClip m_clipForFirstTime;
	/// <summary>
	/// The toolbox and exit coroutines set the GoRight, TakeTools and GoUp bools on this animator
	/// directly rather than through MAUSL.
	/// </summary>
	public Animator m_playerAnimator;
	/// <summary>
	/// PaulineFadeOut and PaulineFadeIn tween the alpha of this object to hide and show the player
	/// around teleports.
	/// </summary>
	public GameObject m_playerGraphics;
	/// <summary>
	/// Switched off by SetPlayerTransform for the duration of each teleport.
	/// </summary>
	public NavMeshAgent m_playerNavMeshAgent;
	/// <summary>
	/// ForceUpdate is held true only while the toolbox go and return coroutines run.
	/// </summary>
	public MAURescaler m_playerRescaler;
	/// <summary>
	/// Crawl path for the toolbox: the player is placed at the begin dummy and sent walking toward
	/// the end dummy.
	/// </summary>
	public Transform dummyBridgeBegin;
	public Transform dummyBridgeEnd;
	public Transform dummyToolboxBegin;
	/// <summary>
	/// Where PaulineReturnFromToolbox puts the player back.
	/// </summary>
	public Transform defaultPoint;
	
	GameObject m_playerGO = null;
	
	/// <summary>
	/// Pose to restore when a viewport close animation ends. K04_OpenHotspot_Coroutine writes it
	/// just before registering OnEndViewportClosing, so each opening overwrites the previous value.
	/// </summary>
	string m_sReturningAnimation = string.Empty;
	
	/// <summary>
	/// In chapter state A, movement is locked and the entry sequence is handed to a coroutine.
	/// Otherwise exit B is enabled, the pose set, and fade-in, input unlock and autosave happen at
	/// once.
	/// </summary>
	public void K04_OnOpen()
	{
		// Activamos sonido ambiental
		MAUSL.PlaySound(MAUSoundType.Ambience, "Night", false, 0.0f);
		
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			MAUSL.EnableHotspot("ExitK01A");
			MAUSL.DisableHotspot("ExitK01B");
			
			MAUWorld.Instance.CurrentPlayer.LockMovement(true);
			
			// A count of 1 is the first activation, which plays the boarding animation; any other
			// count takes the returning path.
			if (MAUSL.GetActivatedTimes("OnOpen") == 1)
			{
				StartCoroutine(FirstTime_Coroutine());
			}
			else
			{
				StartCoroutine(NextTimes_Coroutine());
			}
		}
		else
		{
			GetComponent<MAUGamePad>().noPlayerScene = false;
			
			MAUSL.DisableHotspot("ExitK01A");
			MAUSL.EnableHotspot("ExitK01B");
			
			// The same two phrases are skipped in NextTimes_Coroutine, so they play only on the
			// first entry in state A.
			MAUSL.SkipDialogPhrase(new int[] { 2, 90 });
			
			MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Idle", 0, 0.01f);
			
			MAUWorld.Instance.CurrentPlayer.IsStatic = false;
			
			MAUWorld.Instance.Veil.FadeIn(0.3f);
			
			MAUSL.UnlockInputAndShowCursor();
			
			// AutoSave
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
		}
	}
	
	/// <summary>
	/// Movement stays locked from K04_OnOpen; this only holds input and cursor until the boarding
	/// clip has played out.
	/// </summary>
	IEnumerator FirstTime_Coroutine()
	{
		MAUWorld.Instance.LockInput = true;
		
		MAUSL.CursorHide();
		
		MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Boat_Deck", 0, 0.0f);
		
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "K_CAER_TACONES_MADERA_1", false, 0.0f);
		// The 0.1 s wait starts the fade-in just after the heel sound.
		yield return new WaitForSeconds(0.1f);
		
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(m_clipForFirstTime));
		
		MAUWorld.Instance.LockInput = false;
		
		MAUSL.CursorShow();
	}
	
	/// <summary>
	/// Returning path: skip the opening phrases, wait one frame, reset the animator flags and
	/// position, choose a starting pose, then fade in, unlock and autosave.
	/// </summary>
	IEnumerator NextTimes_Coroutine()
	{
		MAUSL.SkipDialogPhrase(new int[] { 2, 90 });
		yield return null;
		
		ResetPlayerPositionAndParameters();
		// Coming back from K01_Houseboat starts from the stairs pose; any other previous scene
		// starts idle.
		if (MAUWorld.Instance.PreviousLoadedScene == "K01_Houseboat")
		{
			MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Back_Stairs", 0, 0.0f);
		}
		else
		{
			MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Idle_K04", 0, 0.0f);
		}
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		
		MAUSL.UnlockInputAndShowCursor();
		
		// AutoSave
		MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
	}
	
	/// <summary>
	/// Clears every movement bool that the coroutines here can leave set, then snaps the player to
	/// the DefaultPoint object.
	/// </summary>
	void ResetPlayerPositionAndParameters()
	{
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", "GoRight", "B", "False");
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", "GoLeft", "B", "False");
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", "GoUp", "B", "False");
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", "GoTrunk", "B", "False");
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", "Crawl", "B", "False");
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", "TakeTools", "B", "False");
		MAUSL.SetGOTransform("Pauline_Amsterdan_Cerrada", "DefaultPoint", false);
	}
	
	#region K04_OnOpen

	public void K04_OnOpen_OnOpen() { }

	public void K04_OnOpen_OnOpen_Enable_2() {
		MAUSL.SetDialogPosition(50F, 50F);
	}

	public void K04_OnOpen_OnOpen_Enable_90() { }
	#endregion

	#region K04_Porthole

	public void K04_Porthole() { }

	public void K04_Porthole_OnOpen() { }

	public void K04_Porthole_OnOpen_Enable_1()
	{
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			// Dialog stays paused during the walk; K04_OpenHotspot_Coroutine unpauses it once the
			// viewport is open.
			MAUDialogManager.Instance.Paused = true;
			StartCoroutine(K04_OpenHotspot_Coroutine("Porthole_VP", "GoLeft", m_clipForLeft, 0.6f, "Pauline_Amsterdan_Cerrada_Back_Left"));
			
			// While Julius is free the porthole offers him as a hotspot; once trapped, the gun is
			// offered instead.
			if (MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
			{
				MAUSL.EnableHotspot("Porthole_Julius");
				MAUSL.DisableHotspot("Porthole_Gun");
			}
			else
			{
				MAUSL.DisableHotspot("Porthole_Julius");
				MAUSL.EnableHotspot("Porthole_Gun");
			}
		}
		else
		{
			// Outside state A the porthole view is made static: content movement and 2D panning
			// are turned off, and the type is set to Basic. The camera and sea ring are then
			// snapped to the B dummies under the viewport's first child.
			MAUSL.OpenViewport("Porthole_VP", false, false, true);
			MAUSL.DisableHotspot("Porthole_Julius");
			MAUSL.DisableHotspot("Porthole_Markus");
			MAUSL.DisableHotspot("Porthole_Gun");
			
			MAUViewport3D pPips = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;
			pPips.MoveContent = null;
			pPips.UnityGameObject.GetComponent<MAUViewportPanning2DController>().enabled = false;
			pPips.Type = Viewport3DType.Basic;
			Transform basicCameraPos = pPips.UnityGameObject.transform.GetChild(0).FindChild("DummyCameraB");
			Transform pipsPos = pPips.UnityGameObject.transform.GetChild(0).FindChild("DummyPortholeB");
			Transform seaRingTransform = pPips.UnityGameObject.transform.GetChild(0).FindChild("PortholeSea");
			seaRingTransform.position = pipsPos.position;
			seaRingTransform.rotation = pipsPos.rotation;
			pPips.ViewportCamera.transform.position = basicCameraPos.position;
			pPips.ViewportCamera.transform.rotation = basicCameraPos.rotation;
		}
	}

	/// <summary>
	/// In state A, the first porthole opening keeps phrases 2 and 4, and later ones skip 2, 4 and
	/// 6. Outside A, a separate incident lets phrase 6 play once, then flips to Next so later
	/// openings skip all three.
	/// </summary>
	public void K04_Porthole_OnOpen_Enable_2()
	{
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			if (MAUSL.GetActivatedTimes("Porthole_OnOpen") == 1)
			{
				MAUSL.KeepPhrase(new int[] { 2, 4 });
			}
			else
			{
				MAUSL.SkipDialogPhrase(new int[] { 2, 4, 6 });
			}
		}
		else
		{
			if (MAUSL.CheckIncidentState("K04_TimesOpeningPortHoleChapterStateB", "First"))
			{
				MAUSL.KeepPhrase(new int[] { 6 });
				MAUSL.SetIncident("K04_TimesOpeningPortHoleChapterStateB", "Next", false);
			}
			else
			{
				MAUSL.SkipDialogPhrase(new int[] { 2, 4, 6 });
			}
		}
	}

	public void K04_Porthole_OnOpen_Enable_4() { }

	public void K04_Porthole_OnOpen_Enable_6() { }

	public void K04_Porthole_OnOpen_Tablet_2() { }

	public void K04_Porthole_Julius() { }

	public void K04_Porthole_Julius_Enable_2()
	{
		// Count 1 keeps phrase 2, count 2 keeps phrase 4, and any other count, such as the third
		// and later activations, keeps phrase 6.
		switch (MAUSL.GetActivatedTimes("Porthole_Julius"))
		{
			case 1:
				MAUSL.KeepPhrase(new int[] { 2 });
				break;
			case 2:
				MAUSL.KeepPhrase(new int[] { 4 });
				break;
			default:
				MAUSL.KeepPhrase(new int[] { 6 });
				break;
		}
	}

	public void K04_Porthole_Julius_Enable_4() { }

	public void K04_Porthole_Julius_Enable_6() { }

	public void K04_Porthole_Julius_Enable_8() { }

	public void K04_Porthole_Julius_Oar_2() { }

	public void K04_Porthole_Julius_Lifesaver_2() { }

	public void K04_Porthole_Julius_GafferTape_2() { }

	public void K04_Porthole_Julius_InfoSurprise_2() { }

	public void K04_Porthole_Julius_OarLifesaver_2() { }

	public void K04_Porthole_Julius_OarLifesaver_4() { }

	/// <summary>
	/// Several combinations reuse another combination's rows. This one, LifesaverGafferTape and
	/// LifesaverGafferTapeInfoSurprise play Oar&amp;Lifesaver; OarInfoSurprise and
	/// GafferTapeOarInfoSurprise play Oar&amp;GafferTape.
	/// </summary>
	public void K04_Porthole_Julius_OarGafferTape_2()
	{
		MAUSL.PlayRows("K04", "Porthole", "Julius", "Oar&Lifesaver", 4);
	}

	public void K04_Porthole_Julius_OarGafferTape_4() { }

	public void K04_Porthole_Julius_OarInfoSurprise_2()
	{
		MAUSL.PlayRows("K04", "Porthole", "Julius", "Oar&GafferTape", 4);
	}

	public void K04_Porthole_Julius_LifesaverGafferTape_2()
	{
		MAUSL.PlayRows("K04", "Porthole", "Julius", "Oar&Lifesaver", 4);
	}

	public void K04_Porthole_Julius_LifesaverInfoSurprise_2() { }

	public void K04_Porthole_Julius_GafferTapeInfoSurprise_2() { }

	public void K04_Porthole_Julius_GafferTapeInfoSurprise_4() { }

	public void K04_Porthole_Julius_OarLifesaverGafferTape_2() { }

	public void K04_Porthole_Julius_OarLifesaverInfoSurprise_2() { }

	public void K04_Porthole_Julius_OarLifesaverInfoSurprise_4() { }

	public void K04_Porthole_Julius_LifesaverGafferTapeInfoSurprise_2()
	{
		MAUSL.PlayRows("K04", "Porthole", "Julius", "Oar&Lifesaver", 4);
	}

	public void K04_Porthole_Julius_GafferTapeOarInfoSurprise_2()
	{
		MAUSL.PlayRows("K04", "Porthole", "Julius", "Oar&GafferTape", 4);
	}

	/// <summary>
	/// Only the four-item combination traps Julius; the cutscene waits until the current dialog row
	/// ends.
	/// </summary>
	public void K04_Porthole_Julius_OarLifesaverGafferTapeInfoSurprise_2()
	{
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(K04_Porthole_Julius_OarLifesaverGafferTapeInfoSurprise_2_Ends));
	}

	void K04_Porthole_Julius_OarLifesaverGafferTapeInfoSurprise_2_Ends()
	{
		StartCoroutine(VJ_JuliusTrapped());
	}
	
	/// <summary>
	/// Hides dialog and inventory, then closes item windows and viewports with fixed pauses. It
	/// fades out, plays the farewell video, and records the trap while the screen is dark, then
	/// fades back in and releases input.
	/// </summary>
	IEnumerator VJ_JuliusTrapped()
	{
		MAUSL.LockInputAndHideCursor();
		MAUDialogManager.Instance.Paused = true;
		
		MAUSL.GodDialogHide();
		MAUInventoryManager.Instance.CurrentInventory.Show(false, 0.0F);
		yield return new WaitForSeconds(1.0f);
		
		MAUSL.CloseAllItemToUseWithWindows();
		yield return new WaitForSeconds(0.5f);
		
		// Cerrar los viewports abiertos
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		
		// Iniciamos el fading out
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);
		// The 0.4 s wait outlasts the 0.3 s fade-out before the video starts.
		yield return new WaitForSeconds(0.4f);
		
		// Se muestra el vídeo de despedida de Julius
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VK_JuliusTrapped", true, string.Empty, string.Empty, string.Empty));
		
		// From here the porthole offers the gun, the toolbox uses the crawl sequence, the toolbox
		// items can be taken, and the Markus phrases change.
		MAUSL.SetIncident("K00_JuliusTrapped", "Trapped", false);
		MAUSL.DisableHotspot("Porthole_Julius");
		
		MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Back_Of_Closet", 0, 0.0f);
		
		// Realizamos el fadein
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		yield return new WaitForSeconds(0.2f);
		
		MAUDialogManager.Instance.Paused = false;
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("KP_MultipleJuliusLifesaverOarGafferTapeInfoSurprise");
	}
	
	public void K04_Porthole_Julius_Painting_2() { }
	
	public void K04_Porthole_Markus() { }

	/// <summary>
	/// Before Julius is trapped, only phrase 2 is kept. After that, count 1 keeps 4, 6 and 8, even
	/// counts keep 2, and other odd counts keep 6 and 8. For example, the third activation is not 1
	/// and 3 % 2 is 1, so it keeps 6 and 8.
	/// </summary>
	public void K04_Porthole_Markus_Enable_2()
	{
		if (MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
		{
			MAUSL.KeepPhrase(new int[] { 2 });
		}
		else
		{
			if (MAUSL.GetActivatedTimes("Porthole_Markus") == 1)
			{
				MAUSL.KeepPhrase(new int[] { 4, 6, 8 });
			}
			else if (MAUSL.GetActivatedTimes("Porthole_Markus") % 2 == 0)
			{
				MAUSL.KeepPhrase(new int[] { 2 });
			}
			else
			{
				MAUSL.KeepPhrase(new int[] { 6, 8 });
			}
		}
	}

	public void K04_Porthole_Markus_Enable_4() { }

	public void K04_Porthole_Markus_Enable_6() { }

	public void K04_Porthole_Markus_Enable_8() { }

	public void K04_Porthole_Markus_PVCGun_2() { }

	public void K04_Porthole_Markus_PVCTubes_2() { }

	public void K04_Porthole_Markus_Thorn_2() { }

	public void K04_Porthole_Markus_PVCGunPVCTubes_2() { }

	public void K04_Porthole_Markus_PVCGunThorn_2() { }

	public void K04_Porthole_Markus_PVCGunThorn_4() { }

	public void K04_Porthole_Markus_PVCTubesThorn_2() { }

	public void K04_Porthole_Markus_PVCTubesThorn_4() { }

	/// <summary>
	/// Only the three-item combination traps Markus, after the current row ends.
	/// </summary>
	public void K04_Porthole_Markus_PVCGunPVCTubesThorn_2()
	{
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(K04_Porthole_Markus_PVCGunPVCTubesThorn_2_Ends));
	}

	void K04_Porthole_Markus_PVCGunPVCTubesThorn_2_Ends()
	{
		StartCoroutine(VJ_MarkusTrapped());
	}
	
	/// <summary>
	/// Same hide, close and fade steps as VJ_JuliusTrapped, plus a music fade. Unlike it, this
	/// neither fades in nor unlocks input; the next InventoryClosed event leads to OnMarkusGunTaken
	/// and its scene change.
	/// </summary>
	IEnumerator VJ_MarkusTrapped()
	{
		MAUSL.LockInputAndHideCursor();
		MAUDialogManager.Instance.Paused = true;
		
		MAUSL.GodDialogHide();
		MAUInventoryManager.Instance.CurrentInventory.Show(false, 0.0F);
		yield return new WaitForSeconds(1.0F);
		
		MAUSL.CloseAllItemToUseWithWindows();
		yield return new WaitForSeconds(0.5F);
		
		// Cerrar los viewports abiertos
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		
		// Iniciamos el fading out
		MAUWorld.Instance.Veil.FadeOut(0.3F, 0.0F);
		yield return new WaitForSeconds(0.4F);
		
		// Cambiamos la música
		MAUSL.FadeSound(MAUSoundType.Music, "Amsterdam", 0.0f, 4.0f);
		
		// Se muestra el vídeo de despedida de Markus
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VK_MarkusTrapped", true, string.Empty, string.Empty, string.Empty));
		
		// Chapter state B switches the handlers to their direct branches: exit B, viewports
		// without walking, Trunk_Julius disabled, and bridge phrase 4.
		MAUSL.SetIncident("K00_ChapterStatus", "B", false);
		MAUSL.SetIncident("K01_NavMeshState", "OnFloor", false);
		MAUSL.DisableHotspot("Porthole_Markus");
		
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnMarkusGunTaken, true);
		
		MAUSL.SetIncident("K00_JuliusGun", "Taken", false);
		MAUSL.SetIncident("K00_MarkusGun", "Taken", false);
		
		MAUDialogManager.Instance.Paused = false;
	}
	
	/// <summary>
	/// Opens "K03_Inside|1" on the first InventoryClosed after the Markus cutscene.
	/// </summary>
	bool OnMarkusGunTaken(GameEvent gameEvent, params object[] param)
	{
		MAUSL.OpenScene("K03_Inside|1", false);
		
		return false;
	}
	
	public void K04_Porthole_Markus_PliersPVCElbow_2() { }
	
	public void K04_Porthole_Markus_PliersPVCElbow_4() { }
	
	public void K04_Porthole_Markus_GafferTape_2() { }
	
	public void K04_Porthole_Markus_GafferTape_4() { }
	
	/// <summary>
	/// Oar and Lifesaver on Markus both play the GafferTape rows.
	/// </summary>
	public void K04_Porthole_Markus_Oar_2()
	{
		MAUSL.PlayRows("K04", "Porthole", "Markus", "GafferTape", 4);
	}
	
	public void K04_Porthole_Markus_Lifesaver_2()
	{
		MAUSL.PlayRows("K04", "Porthole", "Markus", "GafferTape", 4);
	}
	#endregion

	#region K04_Lifesaver

	public void K04_Lifesaver() { }

	public void K04_Lifesaver_OnOpen()
	{
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			StartCoroutine(K04_OpenHotspot_Coroutine("Lifesaver_VP", "GoLeft", m_clipForLeft, 0.6f, "Pauline_Amsterdan_Cerrada_Back_Left"));
		}
		else
		{
			MAUSL.OpenViewport("Lifesaver_VP", false, false, true);
		}
	}

	/// <summary>
	/// Sets the walk bool, waits the clip length minus fTimeToQuit, and opens the viewport, waiting
	/// for it. It then unpauses dialog, stores the return pose, registers the close handler and
	/// clears the walk bool.
	/// </summary>
	IEnumerator K04_OpenHotspot_Coroutine(string sViewport, string sGoAnimParam, AnimationClip clip, float fTimeToQuit, string sReturnAnim)
	{
		// Activamos la animación para llegar
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", sGoAnimParam, "B", "true");
		// With a 2.0 s clip and an offset of 0.6, the viewport opens after 1.4 s; an offset of 0
		// waits the whole clip.
		yield return new WaitForSeconds(MAUUtils.GetAnimationClipLengthInSeconds(clip) - fTimeToQuit);
		
		yield return StartCoroutine(MAUSL.OpenViewport_Coroutine(sViewport, false, false, true, false));
		MAUDialogManager.Instance.Paused = false;
		
		// Animación para volver
		m_sReturningAnimation = sReturnAnim;
		// Registered only once the viewport is open, so it reacts to that viewport's later
		// closing.
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnEndViewportClosing, true);
		MAUSL.SetAnimParameter("Pauline_Amsterdan_Cerrada", sGoAnimParam, "B", "false");
	}
	
	/// <summary>
	/// Jumps the player to the pose stored by the last K04_OpenHotspot_Coroutine.
	/// </summary>
	bool OnEndViewportClosing(GameEvent gameEvent, params object[] param)
	{
		MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", m_sReturningAnimation, 0, 0.01f);
		
		return false;
	}

	/// <summary>
	/// Item pattern repeated in other handlers: input is locked, an InventoryClosed listener
	/// unlocks it, then the item is given and a progress incident set.
	/// </summary>
	public void K04_Lifesaver_Lifesaver_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Lifesaver_Lifesaver");
		MAUSL.SetProgressIncident("KP_GetItemLifesaver");
	}
	#endregion

	#region K04_Oar
	
	public void K04_Oar() { }
	
	public void K04_Oar_OnOpen()
	{
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			StartCoroutine(K04_OpenHotspot_Coroutine("Oar_VP", "GoLeft", m_clipForLeft, 0.0f, "Pauline_Amsterdan_Cerrada_Back_Left"));
		}
		else
		{
			MAUSL.OpenViewport("Oar_VP", false, false, true);
		}
	}
	
	public void K04_Oar_LeftOar() { }
	
	/// <summary>
	/// Only while the oar incident is NotTaken: phrase 2 is skipped and the item given; otherwise
	/// phrase 2 plays.
	/// </summary>
	public void K04_Oar_LeftOar_Enable_2()
	{
		if (MAUSL.CheckIncidentState("K00_Oar", "NotTaken"))
		{
			MAUSL.SkipDialogPhrase(new int[] { 2 });
			
			MAUSL.LockInputAndHideCursor();
			MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
			MAUSL.GetItem("Oar_LeftOar");
			MAUSL.SetProgressIncident("KP_GetItemOar");
		}
	}
	
	public void K04_Oar_RightOar() { }
	
	/// <summary>
	/// The right oar gives the same progress incident; once taken, the LeftOar Enable rows are
	/// inserted as text instead.
	/// </summary>
	public void K04_Oar_RightOar_Enable_90()
	{
		if (MAUSL.CheckIncidentState("K00_Oar", "NotTaken"))
		{
			MAUSL.SkipDialogPhrase(new int[] { 2 });
			
			MAUSL.LockInputAndHideCursor();
			MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
			MAUSL.GetItem("Oar_RightOar");
			MAUSL.SetProgressIncident("KP_GetItemOar");
		}
		else
		{
			MAUSL.InsertRowsTextOnly("K04", "Oar", "LeftOar", "Enable");
		}
	}
	
	#endregion
	
	#region K04_Toolbox
	
	public void K04_Toolbox()
	{
	}
	
	/// <summary>
	/// In state A the toolbox opens directly while Julius is free, and through the crawl sequence
	/// once he is trapped. Outside A it opens directly with its first flag false.
	/// </summary>
	public void K04_Toolbox_OnOpen()
	{
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			if (MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
			{
				MAUSL.OpenViewport("Toolbox_VP", true, false, true);
			}
			else
			{
				StartCoroutine(PaulineGoToToolbox());
			}
		}
		else
		{
			MAUSL.OpenViewport("Toolbox_VP", false, false, true);
		}
	}
	
	/// <summary>
	/// Walks right and fades out, then crawls from the bridge begin dummy toward its end at speed
	/// 0.6 while faded in. It fades out again, teleports to the toolbox pose and opens the
	/// viewport, leaving the return to OnToolboxViewportClosed.
	/// </summary>
	IEnumerator PaulineGoToToolbox()
	{
		MAUSL.LockInputAndHideCursor();
		
		m_playerRescaler.ForceUpdate = true;
		
		m_playerAnimator.SetBool("GoRight", true);
		yield return StartCoroutine(PaulineFadeOut(0.5f, 0.5f));
		m_playerAnimator.SetBool("GoRight", false);
		
		SetPlayerTransform(dummyBridgeBegin);
		MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Repta", 0, 0f);
		
		MAUWorld.Instance.CurrentPlayer.LockMovement(false);
		// The speed is saved so the crawl can be slowed and restored afterwards.
		float oldSpeed = MAUWorld.Instance.CurrentPlayer.MovementSpeed;
		MAUWorld.Instance.CurrentPlayer.MovementSpeed = 0.6f;
		MAUSL.Character_Goto("Pauline_Amsterdan_Cerrada", dummyBridgeEnd, null);
		
		// The crawl shows for about 1.7 s: 0.5 s delay and 0.5 s fade-in, then 0.2 s delay and 0.5
		// s fade-out. The code does not wait for Character_Goto to finish.
		yield return StartCoroutine(PaulineFadeIn(0.5f, 0.5f));
		yield return StartCoroutine(PaulineFadeOut(0.2f, 0.5f));
		MAUWorld.Instance.CurrentPlayer.MovementSpeed = oldSpeed;
		MAUWorld.Instance.CurrentPlayer.LockMovement(true);
		SetPlayerTransform(dummyToolboxBegin);
		
		m_playerAnimator.SetBool("TakeTools", true);
		MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Take_Tools", 0, 0f);
		
		yield return StartCoroutine(PaulineFadeIn(0.5f, 0.5f));
		
		yield return StartCoroutine(MAUSL.OpenViewport_Coroutine("Toolbox_VP", true, false, true, false));
		
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnToolboxViewportClosed, true);
		
		m_playerRescaler.ForceUpdate = false;
		MAUSL.UnlockInputAndShowCursor();
	}
	
	/// <summary>
	/// A zero delay skips the wait. The loop polls each frame until the tween component is no
	/// longer enabled.
	/// </summary>
	IEnumerator PaulineFadeOut(float delay = 0f, float time = 0.5f)
	{
		if (delay != 0f) yield return new WaitForSeconds(delay);
		TweenAlpha tween = TweenAlpha.Begin(m_playerGraphics, time, 0.0f);
		while (tween.enabled) yield return null;
	}
	
	IEnumerator PaulineFadeIn(float delay = 0f, float time = 0.5f)
	{
		if (delay != 0f) yield return new WaitForSeconds(delay);
		TweenAlpha tween = TweenAlpha.Begin(m_playerGraphics, time, 1.0f);
		while (tween.enabled) yield return null;
	}
	
	/// <summary>
	/// A NavMeshAgent keeps its own position, so it is switched off while the transform is set
	/// directly. Here transform is the parameter, not the component's own.
	/// </summary>
	void SetPlayerTransform(Transform transform)
	{
		m_playerNavMeshAgent.enabled = false;
		MAUWorld.Instance.CurrentPlayer.transform.position = transform.position;
		MAUWorld.Instance.CurrentPlayer.transform.rotation = transform.rotation;
		m_playerNavMeshAgent.enabled = true;
	}
	
	bool OnToolboxViewportClosed(GameEvent gameEvent, params object[] param)
	{
		StartCoroutine(PaulineReturnFromToolbox());
		
		return false;
	}
	
	/// <summary>
	/// Clears TakeTools, fades out, teleports to defaultPoint in the back-right pose, and fades in
	/// with the default 0 s delay and 0.5 s time.
	/// </summary>
	IEnumerator PaulineReturnFromToolbox()
	{
		MAUSL.LockInputAndHideCursor();
		
		m_playerRescaler.ForceUpdate = true;
		
		m_playerAnimator.SetBool("TakeTools", false);
		yield return StartCoroutine(PaulineFadeOut(0.5f, 0.5f));
		
		SetPlayerTransform(this.defaultPoint);
		MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Back_Right", 0, 0.0f);
		
		yield return StartCoroutine(PaulineFadeIn());
		
		m_playerRescaler.ForceUpdate = false;
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void K04_Toolbox_PVCElbows()
	{
	}
	
	/// <summary>
	/// Before Julius is trapped, phrase 2 is kept. After, an untaken elbow is given and phrases 2
	/// and 4 skipped; once taken, phrase 4 plays.
	/// </summary>
	public void K04_Toolbox_PVCElbows_Enable_2()
	{
		if (MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
		{
			MAUSL.KeepPhrase(new int[] { 2 });
		}
		else
		{
			if (MAUSL.CheckIncidentState("K00_PVCElbow", "NotTaken"))
			{
				MAUSL.SkipDialogPhrase(new int[] { 2, 4 });
				
				MAUSL.LockInputAndHideCursor();
				MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
				MAUSL.GetItem("Toolbox_PVCElbows");
				MAUSL.SetProgressIncident("KP_GetItemElbow");
			}
			else
			{
				MAUSL.KeepPhrase(new int[] { 4 });
			}
		}
	}
	
	public void K04_Toolbox_PVCElbows_Enable_4()
	{
	}
	
	public void K04_Toolbox_PVCTubes()
	{
	}
	
	public void K04_Toolbox_PVCTubes_Enable_2()
	{
		// Before Julius is trapped, the queue is flushed and PVCElbows phrase 2 is shown instead;
		// after, the tubes are given if not taken.
		if (MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
		{
			MAUDialogManager.Instance.FlushQueue();
			MAUSL.InsertRowsTextOnly("K04", "Toolbox", "PVCElbows", "Enable", new int[] { 2 });
		}
		else
		{
			if (MAUSL.CheckIncidentState("K00_PVCTubes", "NotTaken"))
			{
				MAUSL.SkipDialogPhrase(new int[] { 2, 4 });
				
				MAUSL.LockInputAndHideCursor();
				MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
				MAUSL.GetItem("Toolbox_PVCTubes");
				MAUSL.SetProgressIncident("KP_GetItemTubes");
			}
		}
	}
	
	public void K04_Toolbox_Pliers()
	{
	}
	
	public void K04_Toolbox_Pliers_Enable_90()
	{
		// Pliers share the PVCElbows phrase 2 until Julius is trapped, then are given.
		if (MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
		{
			MAUSL.InsertRowsTextOnly("K04", "Toolbox", "PVCElbows", "Enable", new int[] { 2 });
		}
		else
		{
			MAUSL.LockInputAndHideCursor();
			MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
			MAUSL.GetItem("Toolbox_Pliers");
			MAUSL.SetProgressIncident("KP_GetItemPliers");
		}
	}
	
	#endregion
	
	#region K04_Trunk
	
	public void K04_Trunk()
	{
	}
	
	public void K04_Trunk_OnOpen()
	{
		// The tablet can be used on the ropes only when the tablet incident is TakenEmpty.
		MAUSL.HotspotActionEnabled("Tablet", "Trunk_Ropes", MAUSL.CheckIncidentState("K00_Tablet", "TakenEmpty"), false);
		
		// Deshabilitamos el clic en Julius si ya ha sido encontrado o ha llegado el momento de encontrar a Markus
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "B") || MAUSL.CheckIncidentState("K00_JuliusTrapped", "NotTrapped"))
			MAUSL.DisableHotspot("Trunk_Julius");
		else
			MAUSL.EnableHotspot("Trunk_Julius");
		
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			StartCoroutine(K04_OpenHotspot_Coroutine("Trunk_VP", "GoTrunk", m_clipForTrunk, 0.0f, "Pauline_Amsterdan_Cerrada_Back_Of_Closet"));
		}
		else
		{
			MAUSL.OpenViewport("Trunk_VP", false, false, true);
		}
	}
	
	public void K04_Trunk_Gaffertape()
	{
	}
	
	public void K04_Trunk_Gaffertape_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Trunk_Gaffertape");
		MAUSL.SetProgressIncident("KP_GetItemGafferTape");
	}
	
	public void K04_Trunk_Julius()
	{
	}
	
	public void K04_Trunk_Julius_Enable_2()
	{
		// Odd counts, including the first activation, keep phrase 4; even counts keep phrase 2.
		if (MAUSL.GetActivatedTimes("Trunk_Julius") % 2 == 0)
		{
			MAUSL.KeepPhrase(new int[] { 2 });
		}
		else
		{
			MAUSL.KeepPhrase(new int[] { 4 });
		}
	}
	
	public void K04_Trunk_Julius_Enable_4()
	{
	}
	
	public void K04_Trunk_Julius_Pliers_2()
	{
	}
	
	public void K04_Trunk_Julius_Oar_2()
	{
	}
	
	public void K04_Trunk_Ropes()
	{
	}
	
	public void K04_Trunk_Ropes_Enable_2()
	{
	}
	
	public void K04_Trunk_Ropes_Lifesaver_2()
	{
	}
	
	public void K04_Trunk_Ropes_Lifesaver_4()
	{
	}
	
	public void K04_Trunk_Ropes_Tablet_2()
	{
	}
	
	#endregion
	
	#region K04_Plant
	
	public void K04_Plant()
	{
	}
	
	public void K04_Plant_OnOpen()
	{
	}
	
	public void K04_Plant_OnOpen_Enable_1()
	{
		MAUSL.HotspotActionEnabled("Tablet", "Plant_OnOpen", MAUSL.CheckIncidentState("K00_Tablet", "TakenEmpty"), false);
		
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
		{
			MAUDialogManager.Instance.Paused = true;
			StartCoroutine(K04_OpenHotspot_Coroutine("Plant_VP", "GoLeft", m_clipForLeft, 0.0f, "Pauline_Amsterdan_Cerrada_Back_Left"));
		}
		else
		{
			MAUSL.OpenViewport("Plant_VP", false, false, true);
		}
	}
	
	public void K04_Plant_OnOpen_Enable_2()
	{
	}
	
	public void K04_Plant_Plant_Pliers_2()
	{
		// The thorn is cut only while NotTaken; phrase 2 is skipped in that case.
		if (MAUSL.CheckIncidentState("K00_Thorn", "NotTaken"))
		{
			MAUSL.SkipDialogPhrase(new int[] { 2 });
			StartCoroutine(GetThorn());
		}
	}
	
	/// <summary>
	/// Hides the inventory, plays the cut video in the viewport, and keeps the inventory from
	/// closing next time. It then waits for the items animation to end before finishing in
	/// OnGetThornEnd.
	/// </summary>
	IEnumerator GetThorn()
	{
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.CurrentInventory.Show(false, 0.0F);
		yield return new WaitForSeconds(1.0F);
		
		// Play video
		yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VK_CutThorn", true, null));
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
		
		MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, OnGetThornEnd, true);
		
		MAUSL.SetIncident("K00_Thorn", "Taken", false);
	}
	
	bool OnGetThornEnd(GameEvent gameEvent, params object[] param)
	{
		MAUSL.SetProgressIncident("KP_GetItemThorn");
		MAUSL.CloseAllItemToUseWithWindows();
		MAUSL.UnlockInputAndShowCursor();
		
		return false;
	}
	
	public void K04_Plant_Plant_Tablet_2()
	{
	}
	
	#endregion
	
	#region K04_Bridge
	
	public void K04_Bridge()
	{
	}
	
	public void K04_Bridge_OnOpen()
	{
		MAUSL.UnlockInputAndShowCursor();
	}
	
	public void K04_Bridge_OnOpen_Enable_1()
	{
	}
	
	/// <summary>
	/// Phrase 2 in chapter state A, phrase 4 otherwise.
	/// </summary>
	public void K04_Bridge_OnOpen_Enable_2()
	{
		if (MAUSL.CheckIncidentState("K00_ChapterStatus", "A"))
			MAUSL.KeepPhrase(new int[] { 2 });
		else
			MAUSL.KeepPhrase(new int[] { 4 });
	}
	
	public void K04_Bridge_OnOpen_Enable_4()
	{
	}
	
	#endregion
	
	#region Escenas Salientes
	
	#region ExitK01A
	
	public void K04_ExitK01A()
	{
		StartCoroutine(ExitK01A());
	}
	
	/// <summary>
	/// Plays GoUp for 1.2 s, fades out over 0.3 s, and resets the pose to idle. It then sets
	/// K01_NavMeshState to OnRoof (VJ_MarkusTrapped sets OnFloor) and opens K01_Houseboat.
	/// </summary>
	IEnumerator ExitK01A()
	{
		MAUSL.LockInputAndHideCursor();
		
		m_playerAnimator.SetBool("GoUp", true);
		yield return new WaitForSeconds(1.2f);
		m_playerAnimator.SetBool("GoUp", false);
		
		// Iniciamos el fading out
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);
		yield return new WaitForSeconds(0.3f);
		
		MAUSL.SetAnimState("Pauline_Amsterdan_Cerrada", "Pauline_Amsterdan_Cerrada_Idle_K04", 0, 0f);
		yield return null;
		
		MAUSL.SetIncident("K01_NavMeshState", "OnRoof", false);
		MAUSL.OpenScene("K01_Houseboat|0", false);
	}
	#endregion
	
	#region ExitK01B
	
	public void K04_ExitK01B()
	{
	}
	
	#endregion
	
	#endregion
}
