using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class J08 : MonoBehaviour {

	private bool DEBUG_J08 = false;

	
	public GameObject UrsusGO, UrsusHP, entryPoint0;
	public AnimationClip m_JohnExitAnimationClip;
	public Animator UrsusAnimator;	
	public Transform DummyJohnExitJ04;	
	public Animator DoorAnimator, BackdoorAnimator, JohnAnimator;
	
	public GameObject KeyGameobject;
	public MAUActionPlaceItem PlaceKeyOnShield;
	public GameObject ExitJ03, BackdoorRight;

	public Transform ExitJ04PlayerPos;

	private MAUIncidentInteger incidentUrsusRosaryWithInfoTimes;
	

 
	public void J08_OnOpen()
	{
		if(MAUSL.Item_GetUsedTimesWith("KeyChurch","BackdoorRight_OnOpen")==0) {	if(ExitJ03.activeSelf) {ExitJ03.SetActive(false);}
		} else {																	if(BackdoorRight.activeSelf) {BackdoorRight.SetActive(false);}}


		MAUWorld.Instance.Veil.FadeIn(0.3f);
		MAUSL.ShowUI();
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
		MAUWorld.Instance.LockInput = false;

		// JP_J07_CloseUpRitualTemple
		if(MAUSL.CheckIncidentState("J07_CloseUpRitualTemple", "Entered")) {
			entryPoint0.transform.position = DummyJohnExitJ04.position;

			MAUSL.PlaySound(MAUSoundType.Music, "Ursus");

			UrsusGO.SetActive(true);
			UrsusHP.SetActive(true);

			ExitJ04PlayerPos.position = new Vector3(3.111785f, -0.07157993f, 5.357223f);
			ExitJ04PlayerPos.rotation = Quaternion.Euler(ExitJ04PlayerPos.rotation.x, 311.9146f, ExitJ04PlayerPos.rotation.z);
			
			Transform playerGO = MAUWorld.Instance.CurrentPlayerGameObject.GetComponent<Transform>();
			if(Vector3.Distance(  playerGO.position, DummyJohnExitJ04.position) < 1.0f) {
				StartCoroutine(_JohnEnterFromJ04());
			}
		} else {
			UrsusGO.SetActive(false);
			UrsusHP.SetActive(false);
		}

		if(MAUWorld.Instance.PreviousLoadedScene != null && MAUWorld.Instance.PreviousLoadedScene.Equals("J03_ChurchInside")) {
			DoorAnimator.SetTrigger("CloseDoor");
		} else {
			if(MAUSL.CheckIncidentState("J07_CloseUpRitualTemple", "NotEntered")) {
				DoorAnimator.SetTrigger("CloseDoorFirstTimes");
				MAUSL.FadeSound(MAUSoundType.Ambience, "Valle", 0f, 0.5f);
			}
		}

		MAUSL.PlaySound(MAUSoundType.Ambience,"Torch");
		MAUSL.PlaySound(MAUSoundType.Ambience,"Cerrado");	

		// Avoid going to ursus over and over again and repeat rosary with information's dialog
		incidentUrsusRosaryWithInfoTimes = MAUWorld.Instance.GetIncident("J08_UrsusRosaryWithInfoTimes") as MAUIncidentInteger;
	}
	
	///////////////////////////////////////////////////////////////
	// JOHN CROSSING ANIMATIONS
	///////////////////////////////////////////////////////////////

	IEnumerator _JohnEnterFromJ04() {
		MAUSL.LockInputAndHideCursor();
		MAUSL.DisableGameObject("MeshBlock");
	
		UrsusAnimator.SetTrigger("OpenDoorEnter");
		DoorAnimator.SetTrigger("OpenDoorEnter");

        yield return new WaitForSeconds(2.0f);
			
		MAUSL.PlaySound(MAUSoundType.Ambience, "Valle");
		MAUSL.FadeSound(MAUSoundType.Ambience, "Valle", 0f, 2f);

		yield return new WaitForSeconds(2.0f);
		MAUSL.Character_Goto("PLAYER", "DummyJohnJ04Enter", OnPlayerEnterJ04);
	}

	void OnPlayerEnterJ04() {
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.EnableGameObject("MeshBlock");
	}

	public void J08_OnOpen_OnOpen() 
	{
		MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
	}



	// AL CLICAR SOBRE BackdoorLeft

	public void J08_BackdoorLeft()
	{
		
	}

	// AL CLICAR SOBRE BackdoorLeft - OBSERVAR
	public void J08_BackdoorLeft_OnOpen()
	{

	}

	// AL CLICAR SOBRE BackdoorLeft - OBSERVAR - Fila 2
	public void J08_BackdoorLeft_OnOpen_Enable_2()
	{
		
	}

	// AL CLICAR SOBRE BackdoorLeft - OBSERVAR - Fila 4
	public void J08_BackdoorLeft_OnOpen_Enable_4()
	{
		
	}

	// AL CLICAR SOBRE BackdoorLeft - OBSERVAR - UTILIZAR KeyChurch SOBRE - Fila 2
	public void J08_BackdoorLeft_OnOpen_KeyChurch_2()
	{
		
	}

	// AL CLICAR SOBRE BackdoorLeft - OBSERVAR - UTILIZAR ArrowQuiver SOBRE - Fila 2
	public void J08_BackdoorLeft_OnOpen_ArrowQuiver_2()
	{
		
	}

	// AL CLICAR SOBRE BackdoorLeft - OBSERVAR - UTILIZAR Handsaw SOBRE - Fila 2
	public void J08_BackdoorLeft_OnOpen_Handsaw_2()
	{
		
	}

	// AL CLICAR SOBRE BackdoorRight

	public void J08_BackdoorRight()
	{
		
	}

	// AL CLICAR SOBRE BackdoorRight - OBSERVAR
	public void J08_BackdoorRight_OnOpen()
	{
		
	}

	// AL CLICAR SOBRE BackdoorRight - OBSERVAR - Fila 2
	public void J08_BackdoorRight_OnOpen_Enable_2()
	{
		// Repeat dialog
		if(MAUSL.GetActivatedTimes("BackdoorRight") > 1 ) {
			// key taken
			if(MAUSL.CheckIncidentState("J00_KeyChurch", "Taken")) {
				MAUSL.KeepPhrase(2);
				
			} else {
				MAUSL.KeepPhrase(4);

			}
		}
	}
	
	// AL CLICAR SOBRE BackdoorRight - OBSERVAR - Fila 4
	public void J08_BackdoorRight_OnOpen_Enable_4()
	{
		
	}
	
	// AL CLICAR SOBRE BackdoorRight - OBSERVAR - UTILIZAR KeyChurch SOBRE - Fila 2
	public void J08_BackdoorRight_OnOpen_KeyChurch_2()
	{
		MAUSL.ExecuteOnCurrentRowEnds(OpenBackdoorRight);
		


	}

	void OpenBackdoorRight()
	{
		
		

		ExitJ03.SetActive(true);
		BackdoorRight.SetActive(false);
		MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;

		MAUSL.CloseAllViewports();

		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, CloseBackdoorRightOnKeyOpen, false);
		
	}

	bool CloseBackdoorRightOnKeyOpen(GameEvent gameEvent, object[] param) {

		MAUMessaging.RemoveListener(gameEvent, CloseBackdoorRightOnKeyOpen);

		MAUWorld.Instance.CurrentPlayer.LaunchHotspot(MAUHotspotManager.Instance.GetHotspot("ExitJ03"));		
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "J_ABRIR_CERRADURA_LLAVE");
		
		return false;
	}

	// AL CLICAR SOBRE TorchLeft

	public void J08_TorchLeft()
	{
		
	}

	// AL CLICAR SOBRE TorchLeft - OBSERVAR
	public void J08_TorchLeft_OnOpen()
	{
		PlayTorchSound();
		
		MAUSL.HotspotActionEnabled("Tube|Glove|NoteChurch|Crossbow|Quiver|LeatherStripes|Cape|Handsaw|ReelChurch|Boots", "TorchLeft_OnOpen", MAUSL.CheckIncidentState("J01_RitualTemple", "Entered"));
		MAUSL.HotspotActionEnabled("Radish|Marble|KeyChurch", "TorchLeft_OnOpen", MAUSL.CheckIncidentState("J01_RitualTemple", "Entered")); // To avoid weird rotated items
	}

	// AL CLICAR SOBRE TorchLeft - OBSERVAR - Fila 2
	public void J08_TorchLeft_OnOpen_Enable_2()
	{
		// If you have seen both torches, the dialog is different
		if(MAUSL.GetActivatedTimes("TorchLeft_OnOpen") > 1 ||  MAUSL.GetActivatedTimes("TorchRight_OnOpen") > 1) {
			MAUSL.SkipDialogPhrase(4);
		}
	}
	
	// AL CLICAR SOBRE TorchLeft - OBSERVAR - Fila 4
	public void J08_TorchLeft_OnOpen_Enable_4()
	{
		
	}
	
	// AL CLICAR SOBRE TorchLeft - OBSERVAR - UTILIZAR Flask SOBRE - Fila 2
	public void J08_TorchLeft_OnOpen_Flask_2()
	{
		
	}
	
	// AL CLICAR SOBRE TorchLeft - OBSERVAR - UTILIZAR Ring SOBRE - Fila 2
	public void J08_TorchLeft_OnOpen_Ring_2()
	{
		
	}
	
	// AL CLICAR SOBRE TorchLeft - OBSERVAR - UTILIZAR Tube|Glove|NoteChurch|Crossbow|Quiver|LeatherStripes|Cape|Handsaw|ReelChurch|Boots SOBRE - Fila 2
	public void J08_TorchLeft_OnOpen_TubeGloveNoteChurchCrossbowQuiverLeatherStripesCapeHandsawReelChurchBoots_2()
	{
		
	}
	
	// AL CLICAR SOBRE TorchLeft - OBSERVAR - UTILIZAR Radish|Marble|KeyChurch SOBRE - Fila 2
	public void J08_TorchLeft_OnOpen_RadishMarbleKeyChurch_2()
	{
		
	}
	
	// AL CLICAR SOBRE TorchRight

	public void J08_TorchRight()
	{
		
	}

	// AL CLICAR SOBRE TorchRight - OBSERVAR
	public void J08_TorchRight_OnOpen()
	{
	   PlayTorchSound();
	
		MAUSL.HotspotActionEnabled("Tube|Glove|NoteChurch|Crossbow|Quiver|LeatherStripes|Cape|Handsaw|ReelChurch|Boots", "TorchRight_OnOpen", MAUSL.CheckIncidentState("J01_RitualTemple", "Entered"));
		MAUSL.HotspotActionEnabled("Radish|Marble|KeyChurch", "TorchRight_OnOpen", MAUSL.CheckIncidentState("J01_RitualTemple", "Entered")); // To avoid weird rotated items


	}

	// AL CLICAR SOBRE TorchRight - OBSERVAR - Fila 2
	public void J08_TorchRight_OnOpen_Enable_90()
	{
		MAUSL.PlayRows("J08", "TorchLeft", "OnOpen", "Enable", new int[] {2,4});
		
	}
	
	// AL CLICAR SOBRE TorchRight - OBSERVAR - UTILIZAR Flask SOBRE - Fila 2
	public void J08_TorchRight_OnOpen_Flask_90()
	{
		MAUSL.PlayRows("J08", "TorchLeft", "OnOpen", "Flask", 2);

	}
	
	// AL CLICAR SOBRE TorchRight - OBSERVAR - UTILIZAR Ring SOBRE - Fila 2
	public void J08_TorchRight_OnOpen_Ring_90()
	{
		MAUSL.PlayRows("J08", "TorchLeft", "OnOpen", "Ring", 2);
	}
	
	// AL CLICAR SOBRE TorchRight - OBSERVAR - UTILIZAR Tube|Glove|NoteChurch|Crossbow|Quiver|LeatherStripes|Cape|Handsaw|ReelChurch|Boots SOBRE - Fila 2
	public void J08_TorchRight_OnOpen_TubeGloveNoteChurchCrossbowQuiverLeatherStripesCapeHandsawReelChurchBoots_90()
	{
		MAUSL.PlayRows("J08", "TorchLeft", "OnOpen", "Tube|Glove|NoteChurch|Crossbow|Quiver|LeatherStripes|Cape|Handsaw|ReelChurch|Boots", 2);
	}
	
	// AL CLICAR SOBRE TorchRight - OBSERVAR - UTILIZAR Radish|Marble|KeyChurch SOBRE - Fila 2
	public void J08_TorchRight_OnOpen_RadishMarbleKeyChurch_90()
	{
		MAUSL.PlayRows("J08", "TorchLeft", "OnOpen", "Radish|Marble|KeyChurch", 2);
	}


 

	private void PlayTorchSound()
	{
		MAUViewport3D vp = MAUViewportManager.Instance.CurrentViewport as MAUViewport3D;
		
		MAUSL.FadeSound(MAUSoundType.Ambience, "Torch", 1f, 0.3f);
		
        // Listen for each event
        MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnCloseTorchVP, true);
		
	}

	
	bool OnCloseTorchVP(GameEvent gameEvent, object[] param)
	{
		MAUSL.FadeSound(MAUSoundType.Ambience, "Torch", 0.2f, 0.3f);
		return false;
	}
	
	// AL CLICAR SOBRE GargoyleLeft

	public void J08_GargoyleLeft()
	{
		
	}

	// AL CLICAR SOBRE GargoyleLeft - OBSERVAR
	public void J08_GargoyleLeft_OnOpen()
	{
		
	}

	// AL CLICAR SOBRE GargoyleLeft - INFO
	public void J08_GargoyleLeft_Face()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleLeft - OBSERVAR - Fila 2
	public void J08_GargoyleLeft_OnOpen_Enable_2()
	{
		// If you have seen both gargoyles, the dialog is different
		if(MAUSL.GetActivatedTimes("GargoyleLeft_OnOpen") > 1 ||  MAUSL.GetActivatedTimes("GargoyleRight_OnOpen") > 1) {
			MAUSL.SkipDialogPhrase(2);
		}
	}
	
	// AL CLICAR SOBRE GargoyleLeft - INFO - Fila 2
	public void J08_GargoyleLeft_Face_Enable_2()
	{
		// If you see only one of gargoyles, it shows the observations dialog
		if( (MAUSL.GetActivatedTimes("GargoyleLeft_Face") == 1 && MAUSL.GetActivatedTimes("GargoyleRight_Face") == 0) ||
			(MAUSL.GetActivatedTimes("GargoyleLeft_Face") == 0 && MAUSL.GetActivatedTimes("GargoyleRight_Face") == 1)) {
			
			MAUSL.KeepPhrase(2, 4);
		
		} else {
			int randomInt = 0;
			
			do {
				randomInt = Random.Range(1, 5);
			} while(randomInt == 2);
			
			MAUSL.KeepPhrase(randomInt * 2);			// Returns 2, 6 or 8
		}
	}
	
	// AL CLICAR SOBRE GargoyleLeft - INFO - Fila 4
	public void J08_GargoyleLeft_Face_Enable_4()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleLeft - INFO - Fila 6
	public void J08_GargoyleLeft_Face_Enable_6()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleLeft - INFO - Fila 8
	public void J08_GargoyleLeft_Face_Enable_8()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleLeft - INFO - UTILIZAR KeyChurch SOBRE - Fila 2
	public void J08_GargoyleLeft_Face_KeyChurch_2()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleLeft - INFO - UTILIZAR Quiver|Arrow|Crosbow|LeatherStripes|Handsaw SOBRE - Fila 2
	public void J08_GargoyleLeft_Face_QuiverArrowCrosbowLeatherStripesHandsaw_2()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleLeft - Salt

	public void J08_GargoyleLeft_Salt()
	{
		
	}

	// AL CLICAR SOBRE GargoyleLeft - Salt - Fila 2
	public void J08_GargoyleLeft_Salt_Enable_2()
	{
		if(MAUSL.GetActivatedTimes("GargoyleLeft_Sulphur") == 0) {
			MAUSL.KeepPhrase(2);
		} else {
			MAUSL.KeepPhrase(4);
		}
	}
	
	// AL CLICAR SOBRE GargoyleLeft_Salt - Fila 4
	public void J08_GargoyleLeft_Salt_Enable_4()
	{
		
	}


	public void J08_GargoyleLeft_Salt_FlaskRadish_2() {
		if(	MAUSL.Item_GetUsedTimesWith("Flask", "GargoyleLeft_Salt") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Radish", "GargoyleLeft_Salt") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Flask", "GargoyleLeft_Sulphur") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Radish", "GargoyleLeft_Sulphur") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Flask", "GargoyleLeft_Gold") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Radish", "GargoyleLeft_Gold") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Flask", "GargoyleRight_Mercury") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Radish", "GargoyleRight_Mercury") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Flask", "GargoyleRight_Fire") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Radish", "GargoyleRight_Fire") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Flask", "GargoyleRight_Iron") > 0 ||
		   MAUSL.Item_GetUsedTimesWith("Radish", "GargoyleRight_Iron") > 0) {
			
			MAUSL.KeepPhrase(2);
		} 
	}
	
	// AL CLICAR SOBRE GargoyleLeft_Salt - UTILIZAR Flask|Radish SOBRE - Fila 4
	public void J08_GargoyleLeft_Salt_FlaskRadish_4()
	{
		
	}
	
	public void J08_GargoyleLeft_Salt_QuiverArrowCrosbowLeatherStripesHandsaw_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft","Face","Quiver|Arrow|Crosbow|LeatherStripes|Handsaw", 2);
	}
	
	public void J08_GargoyleLeft_Salt_KeyChurch_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft", "Face","KeyChurch", 2);
	}
	
	// AL CLICAR SOBRE GargoyleLeft - Sulphur

	public void J08_GargoyleLeft_Sulphur()
	{
		
	}

	// AL CLICAR SOBRE GargoyleLeft - Sulphur - Fila 2
	public void J08_GargoyleLeft_Sulphur_Enable_2()
	{
		if(MAUSL.GetActivatedTimes("GargoyleLeft_Salt") == 0) {
			MAUSL.KeepPhrase(2);
		} else {
			MAUSL.KeepPhrase(4);
		}
	}

	// AL CLICAR SOBRE GargoyleLeft - Sulphur - Fila 4
	public void J08_GargoyleLeft_Sulphur_Enable_4()
	{
		
	}

	public void J08_GargoyleLeft_Sulphur_FlaskRadish_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft", "Salt", "Flask|Radish", 2);
	}

	public void J08_GargoyleLeft_Sulphur_QuiverArrowCrosbowLeatherStripesHandsaw_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft","Face","Quiver|Arrow|Crosbow|LeatherStripes|Handsaw", 2);
	}

	public void J08_GargoyleLeft_Sulphur_KeyChurch_90()
	{
		MAUSL.PlayRows("J08", "GargoyleLeft","Face","KeyChurch", 2);
	}



	// AL CLICAR SOBRE GargoyleLeft - Gold

	public void J08_GargoyleLeft_Gold()
	{
		
	}

	// AL CLICAR SOBRE GargoyleLeft - Gold - Fila 2
	public void J08_GargoyleLeft_Gold_Enable_2()
	{

	}

	public void J08_GargoyleLeft_Gold_FlaskRadish_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft", "Salt", "Flask|Radish", 2);
	}
	
	public void J08_GargoyleLeft_Gold_QuiverArrowCrosbowLeatherStripesHandsaw_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft","Face","Quiver|Arrow|Crosbow|LeatherStripes|Handsaw", 2);
	}
	
	public void J08_GargoyleLeft_Gold_KeyChurch_90()
	{
		MAUSL.PlayRows("J08", "GargoyleLeft","Face","KeyChurch", 2);
	}

	// AL CLICAR SOBRE GargoyleRight

	public void J08_GargoyleRight()
	{
		
	}

	// AL CLICAR SOBRE GargoyleRight - OBSERVAR
	public void J08_GargoyleRight_OnOpen()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleRight - OBSERVAR - Fila 90
	public void J08_GargoyleRight_OnOpen_Enable_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft", "OnOpen" ,"Enable", 2);
	}

	// AL CLICAR SOBRE GargoyleRight - INFO
	public void J08_GargoyleRight_Face()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleRight - INFO - Fila 90
	public void J08_GargoyleRight_Face_Enable_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft", "Face", "Enable", 2,4,6,8);
	}

	// AL CLICAR SOBRE GargoyleRight - INFO - UTILIZAR KeyChurch SOBRE - Fila 90
	public void J08_GargoyleRight_Face_KeyChurch_90()
	{
		MAUSL.PlayRows("J08", "GargoyleLeft","Face","KeyChurch", 2);
	}
	
	// AL CLICAR SOBRE GargoyleRight - INFO - UTILIZAR Quiver|Arrow|Crosbow|LeatherStripes|Handsaw SOBRE - Fila 90
	public void J08_GargoyleRight_Face_QuiverArrowCrosbowLeatherStripesHandsaw_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft","Face","Quiver|Arrow|Crosbow|LeatherStripes|Handsaw", 2);
	}

	
	// AL CLICAR SOBRE GargoyleRight - Mercury

	public void J08_GargoyleRight_Mercury()
	{
		
	}

	
	// AL CLICAR SOBRE GargoyleRight_Mercury - OBSERVAR - Fila 2
	public void J08_GargoyleRight_Mercury_Enable_2()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleRight_Mercury - OBSERVAR - Fila 4
	public void J08_GargoyleRight_Mercury_Enable_4()
	{
		
	}

	public void J08_GargoyleRight_Mercury_FlaskRadish_90()
	{
		
		MAUSL.PlayRows("J08","GargoyleLeft", "Salt", "Flask|Radish", 2);
	}

	public void J08_GargoyleRight_Mercury_QuiverArrowCrosbowLeatherStripesHandsaw_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft","Face","Quiver|Arrow|Crosbow|LeatherStripes|Handsaw", 2);
	}

	public void J08_GargoyleRight_Mercury_KeyChurch_90()
	{
		MAUSL.PlayRows("J08", "GargoyleLeft","Face","KeyChurch", 2);
	}

	// AL CLICAR SOBRE GargoyleRight - Fire

	public void J08_GargoyleRight_Fire()
	{
		
	}

	// AL CLICAR SOBRE GargoyleRight - Fire - OBSERVAR - Fila 2
	public void J08_GargoyleRight_Fire_Enable_2()
	{
		if(MAUSL.GetActivatedTimes("GargoyleRight_Fire") > 1) {
			MAUSL.KeepPhrase(2);
		}
	}

	// AL CLICAR SOBRE GargoyleRight - OBSERVAR - Fila 4
	public void J08_GargoyleRight_Fire_Enable_4()
	{
		
	}

	// AL CLICAR SOBRE GargoyleRight FLASK O RADISH SOBRE
	public void J08_GargoyleRight_Fire_FlaskRadish_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft", "Salt", "Flask|Radish", 2);
	}
	
	public void J08_GargoyleRight_Fire_QuiverArrowCrosbowLeatherStripesHandsaw_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft","Face","Quiver|Arrow|Crosbow|LeatherStripes|Handsaw", 2);
	}
	
	public void J08_GargoyleRight_Fire_KeyChurch_90()
	{
		MAUSL.PlayRows("J08", "GargoyleLeft","Face","KeyChurch", 2);
	}
	
	// AL CLICAR SOBRE GargoyleRight - Iron
	
	public void J08_GargoyleRight_Iron()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleRight - Iron - OBSERVAR - Fila 2
	public void J08_GargoyleRight_Iron_Enable_2()
	{
		if(MAUSL.GetActivatedTimes("GargoyleRight_Iron") > 1) {
			MAUSL.KeepPhrase(2);
		}
	}
	
	// AL CLICAR SOBRE GargoyleRight - Iron - OBSERVAR - Fila 4
	public void J08_GargoyleRight_Iron_Enable_4()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleRight - Iron - OBSERVAR - Fila 6
	public void J08_GargoyleRight_Iron_Enable_6()
	{
		
	}
	
	// AL CLICAR SOBRE GargoyleRight - Iron - OBSERVAR - Fila 90
	public void J08_GargoyleRight_Iron_Enable_90()
    {
        
    }
	
	// AL CLICAR SOBRE GargoyleRight - Iron FLASK O RADISH SOBRE
	public void J08_GargoyleRight_Iron_FlaskRadish_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft", "Salt", "Flask|Radish", 2);
	}
	
	public void J08_GargoyleRight_Iron_QuiverArrowCrosbowLeatherStripesHandsaw_90()
	{
		MAUSL.PlayRows("J08","GargoyleLeft","Face","Quiver|Arrow|Crosbow|LeatherStripes|Handsaw", 2);
	}
	
	public void J08_GargoyleRight_Iron_KeyChurch_90()
	{
		MAUSL.PlayRows("J08", "GargoyleLeft","Face","KeyChurch", 2);
	}
	
	 

	// AL CLICAR SOBRE Shield

	public void J08_Shield()
	{
		
	}

	// AL CLICAR SOBRE Shield - OBSERVAR
	public void J08_Shield_OnOpen()
	{
		
	}

	// AL CLICAR SOBRE Shield - OBSERVAR - Fila 2
	public void J08_Shield_OnOpen_Enable_2()
	{

	}


	public void J08_Shield_OnOpen_KeyChurch_2()
	{
		KeyGameobject.SetActive(true);
		MAUSL.EnableHotspot("Shield_Key");
		PlaceKeyOnShield.OnAction();
		MAUSL.SetIncident("J00_KeyChurch", "NotTaken");

	}

	// AL CLICAR SOBRE Shield_Key

	public void J08_Shield_Key()
	{
		
	}

	// AL CLICAR SOBRE Shield_Key - OBSERVAR - Fila 2
	public void J08_Shield_Key_Enable_2()
	{
		if(MAUSL.CheckIncidentState("J00_KeyChurch", "NotTaken")) {
			MAUSL.ExecuteOnCurrentRowEnds(TakeKeyChurch);
		}
	}
	
	void TakeKeyChurch() {
		
		MAUSL.LockInputAndHideCursor();
        MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Shield_Key");
		MAUSL.SetProgressIncident("JP_GetItemKeyShield");
	}

	// Called from animation. Disables Shield hotspot to take the key because the user can take key many times
	public void DisableShield_KeyHotspot() {
		MAUSL.DisableHotspot("Shield_Key");
	}

	/*AL CLICAR EN EL ELEMENTO Ursus*/
	
    public void J08_Ursus()
    {
	
    }

    /*AL CLICAR EN EL ELEMENTO Ursus [OBSERVAR]*/
    public void J08_Ursus_OnOpen()
    {
        
    }

    /*AL CLICAR EN EL ELEMENTO Ursus [OBSERVAR], FILA 2*/
    public void J08_Ursus_OnOpen_Boots_2()
    {
        
    }

    /*AL CLICAR EN EL ELEMENTO Ursus [OBSERVAR], FILA 2*/
    public void J08_Ursus_OnOpen_CrossbowQuiverHandsawArrow_2()
    {
        
    }

    /*AL CLICAR EN EL ELEMENTO Ursus [OBSERVAR], FILA 2*/
    public void J08_Ursus_OnOpen_Flask_2()
    {
        
    }

    /*AL CLICAR EN EL ELEMENTO Ursus [OBSERVAR], FILA 2*/
    public void J08_Ursus_OnOpen_Radish_2()
    {
        
    }

    /*AL CLICAR EN EL ELEMENTO Ursus [OBSERVAR], FILA 2*/
    public void J08_Ursus_OnOpen_Glove_2()
    {
     
    }
	// NO TIENE FILA 2 PORQUE EL DIALOGO DEBE DE SER UN FLUJO CONVERSACIONAL
	public void J08_Ursus_OnOpen_InfoUrsusBleeds_90() {

		MAUDialogManager.Instance.FlushQueue();
		
		GetComponent<J08_Ursus>().UsingInfoUrsusBleeds = true;
		StartCoroutine(EnterToConversationToGiveItem());	
	}

	// INFO URSUS
	
	
	/*AL CLICAR EN EL ELEMENTO Ursus_Mask*/
	
    public void J08_Ursus_Mask()
    {
	
    }

    /*AL CLICAR EN EL ELEMENTO Ursus_Mask [OBSERVAR], FILA 2*/
    public void J08_Ursus_Mask_Enable_2()
    {
        
    }
	
	/*AL CLICAR EN EL ELEMENTO Ursus_Chest*/
	
    public void J08_Ursus_Chest()
    {
	
    }

    /*AL CLICAR EN EL ELEMENTO Ursus_Chest [OBSERVAR], FILA 2*/
    public void J08_Ursus_Chest_Enable_2()
    {
        
    }
	
	/*AL CLICAR EN EL ELEMENTO Ursus_Glove*/
	
    public void J08_Ursus_Glove()
    {
	
    }

    /*AL CLICAR EN EL ELEMENTO Ursus_Glove [OBSERVAR], FILA 2*/
    public void J08_Ursus_Glove_Enable_2()
    {
        
    }

    //AL CLICAR SOBRE Ursus_Rosary
    public void J08_Ursus_Rosary()
    {

    }

    //AL CLICAR SOBRE Ursus_Rosary - OBSERVAR - 2
    public void J08_Ursus_Rosary_Enable_2()
    {   

        // Burla si ya has cogido la informacion sobre la sangre
        
        if(  !(MAUSL.CheckIncidentState("J00_InfoUrsusBleeds", "Available")
            && incidentUrsusRosaryWithInfoTimes.IncrementValue() == 1) )        {
            MAUSL.KeepPhrase(2);
        }

        
    }

    //AL CLICAR SOBRE Ursus_Rosary - OBSERVAR - 4
    public void J08_Ursus_Rosary_Enable_4()
    {

    }


    /*AL CLICAR EN EL ELEMENTO Ursus_Blood*/

    public void J08_Ursus_Blood()
    {

    }

    /*AL CLICAR EN EL ELEMENTO Ursus_Blood [OBSERVAR], FILA 2*/
    public void J08_Ursus_Blood_Enable_2()
    {

        //El incidente cuando se  hace el dialogo cambia de NOT_AVAILABLE a AVAILABLE
        if (MAUSL.CheckIncidentState("J00_InfoUrsusBleeds", "NotAvailable"))
        {
            MAUSL.ExecuteOnCurrentRowEnds(GetInfoUrsusBleeds);

        }
    }
    //Cojer item y bloquear dialogos
    void GetInfoUrsusBleeds()
    {
        MAUSL.LockInputAndHideCursor();
		MAUSL.HideHotspotsUI();
        MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);

		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
        MAUSL.SetIncident("J00_InfoUrsusBleeds", "Available");
        MAUSL.SetProgressIncident("JP_GetInfoUrsusBleeds");
    }
    
	IEnumerator EnterToConversationToGiveItem()
	{
		MAUSL.LockInputAndHideCursor();
		yield return new WaitForSeconds(1.5f);
		
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		MAUSL.CloseViewportWithButtons();

		yield return StartCoroutine(MAUWorld.Instance.LoadConversation("Conv_J08_Ursus"));
	}
	

	


	// AL CLICAR SOBRE ExitJ04

	public void J08_ExitJ04()
	{
		if(MAUSL.CheckIncidentState("J07_CloseUpRitualTemple", "Entered")) {
			StartCoroutine(_JohnExitToJ04());
		} else {
			StartCoroutine(_JohnOpenDoorAndExitToJ04());
		}
	}

	IEnumerator _JohnOpenDoorAndExitToJ04()
	{
		
		MAUSL.LockInputAndHideCursor();
		   
	    MAUSL.SetAnimParameter ("John_Iglesia", "IsTakingPomo", "B", "true");
		
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0.7f);
		
		yield return new WaitForSeconds(1.0f);
		FadeSounds();	
		
		MAUSL.SetAnimParameter ("John_Iglesia", "IsTakingPomo", "B", "false");
		yield return null;
		
		MAUSL.SetAnimState("John_Iglesia", "Idle", 0, 0f);
		MAUSL.OpenScene("J04_ChurchOutside|1", false);
		
		

	}

	IEnumerator _JohnExitToJ04()
	{
		
		MAUSL.LockInputAndHideCursor();
		
        
		MAUSL.DisableGameObject("MeshBlock");

	
		UrsusAnimator.SetTrigger("OpenDoorExit");
		DoorAnimator.SetTrigger("OpenDoorExit");

		yield return new WaitForSeconds(0.6f);

		FadeSounds();
		
		MAUSL.PlaySound(MAUSoundType.Ambience, "Valle");

		yield return new WaitForSeconds(0.6f);

		MAUSL.Character_Goto("PLAYER", "DummyJohnJ04Exit");

		yield return new WaitForSeconds(2.7f);
		MAUWorld.Instance.Veil.FadeOut(0.5f, 0f);
		yield return new WaitForSeconds(0.5f);
		MAUSL.UnlockInputAndShowCursor();
		
		MAUSL.EnableGameObject("MeshBlock");	

		MAUSL.OpenScene("J04_ChurchOutside|1", false);


	}

	void FadeSounds() {
		// john is crossing door
		MAUSL.FadeSound(MAUSoundType.Ambience, "Cerrado", 0f, 1f); 
		MAUSL.FadeSound(MAUSoundType.Ambience, "Torch", 0f, 1f); 
	}



	// AL CLICAR SOBRE ExitJ03

	public void J08_ExitJ03()
	{
		FadeSounds();	
		
	}

	

	
}
