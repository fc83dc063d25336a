using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class B01 : MonoBehaviour
{
	public B00 m_inventoryReference;
	public Transform m_mirrorPosition;
	public Transform dummyBuzzer;
	public GameObject m_DummyForJohnSleeping;
	public GameObject m_DummyForJohnSat;
	public GameObject m_DummyForPaulineShower;
	public GameObject m_DummyPaulineReturnShower;
	public MAUPlayer pauline;
	public MAUIncidentInteger changePlayerTimes;
    private bool SKIP_INTRO;
	private int internalChangePlayerTimes;

	private String itemCupboard = String.Empty;

	// Use this for initialization
	void Start ()
	{
        if (SceneManager.GetActiveScene().name == "B01_Paris")
        {
            MAUMessaging.AddListener(GameEvent.ChangePlayer, OnChangeToPauline, false);
        }

    }
	
	void OnDestroy()
	{
		MAUMessaging.RemoveListener (GameEvent.ChangePlayer, OnChangeToPauline);
	}

    private bool OnChangeToPauline(GameEvent gameEvent, object[] param)
    {
        if (MAUSL.CheckIncidentState("B01_PaulineAppeared", "True") && MAUSL.CheckIncidentState("B01_PaulineSuicided", "False"))
        {
            if (param.Length >= 1)
            {
				switch((int) param[0])
				{
					case 1:
						MAUSL.SuspendMusic ("B01_John");
						MAUSL.RestoreMusic ("B01_Pauline");
						MAUSL.SetAnimParameter ("Pauline_Towel", "PaulineInMirror", "B", "False");
						break;
					case 2:
						MAUSL.SuspendMusic ("B01_Pauline");
						MAUSL.RestoreMusic ("B01_John");
						StartCoroutine (PaulineGoesToMirror ());
						break;
				}
            }
        }
		internalChangePlayerTimes++;
		if (internalChangePlayerTimes > 2) {
			changePlayerTimes.IncrementValue (1);
		}
        return false;
    }

	private IEnumerator PaulineGoesToMirror()
	{
		MAUSL.CursorHide ();
		MAUWorld.Instance.LockInput = true;
		pauline.TeleportTo (m_mirrorPosition.gameObject);
		while (pauline.playerState != PlayerState.IDLE) 
		{
			yield return null;
		}
		yield return StartCoroutine (MAUSL.Character_RotateTowards_Coroutine (MAUSceneSettings.Instance.PlayerOne, m_mirrorPosition));
		MAUSL.SetAnimParameter ("Pauline_Towel", "PaulineInMirror", "B", "True");
		MAUSL.CursorShow ();
		MAUWorld.Instance.LockInput = false;
	}

	#region OnOpen

	public void B01_OnOpen()
	{
		//First time that scene opens
		changePlayerTimes = MAUWorld.Instance.GetIncident("B01_ChangePlayerTimes") as MAUIncidentInteger;

		if (MAUSL.GetActivatedTimes("OnOpen") == 1)
		{
			if (!SKIP_INTRO)
			{
	            StartCoroutine(StartScene());
			}
			else
			{
				StartCoroutine (SKIP_INTRO_FUNC ());
			}
		}
		else
		{
			MAUSceneSettings.Instance.PlayerTwo.LockMovement(true);
			MAUSL.ShowUI ();
			MAUWorld.Instance.Veil.FadeIn(1);
			MAUSL.UnlockInputAndShowCursor ();

			if (MAUSL.CheckIncidentState("B01_PaulineAppeared", "True") && MAUSL.CheckIncidentState("B01_PaulineSuicided", "False"))
			{
				MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Double);

				switch(MAUWorld.Instance.CurrentPlayerControl)
				{
					case 1:
						MAUSL.SuspendMusic ("B01_John");
						MAUSL.RestoreMusic ("B01_Pauline");
						break;
					case 2:
						MAUSL.SuspendMusic ("B01_Pauline");
						MAUSL.RestoreMusic ("B01_John");
						break;
				}
			}
			else
			{
				MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
				MAUSL.SuspendMusic ("B01_Pauline");
				MAUSL.RestoreMusic ("B01_John");
				MAUSL.PlaySound (MAUSoundType.FX, "B01_Ducha", true); //Shower is enabled in the intro
			}

			if (this.IsEverythingReadyForOutro)
			{
				StartCoroutine (this.LaunchOutro ());
			}
		}
	}

	private IEnumerator SKIP_INTRO_FUNC()
	{
		MAUSL.EnableGameObject ("Pauline_Towel");
		MAUInventoryManager.Instance.SetButtonsMode (PlayerButtonsMode.Single);
		MAUSL.DisableHotspot ("SmartphoneJohn");
		MAUSL.DisableGameObject ("SmartphoneCama", false);
		MAUSL.SetIncident("B00_Smartphone", "TakenLight", false);
		MAUSL.SetIncident("B01_Reminder", "NotViewed", false);
		yield return new WaitForSeconds (0.2f);
		MAUWorld.Instance.CurrentPlayer.gameObject.transform.position = m_DummyForJohnSat.transform.position;
		MAUWorld.Instance.Veil.FadeIn (0.3f);
		MAUWorld.Instance.LockInput = false;
		MAUSL.CursorShow ();
	}

	private IEnumerator StartScene ()
	{
		MAUSL.DisableHotspot ("PaulineJohn");
		MAUSL.DisableGameObject ("Pauline_Towel", false);

		MAUWorld.Instance.ChangePlayerControl (2);
		MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
		MAUWorld.Instance.CurrentPlayer.LockMovement (true);
		MAUWorld.Instance.UIController.UIButtonsLocked = true;
		MAUSL.LockInputAndHideCursor ();
		MAUWorld.Instance.Veil.FadeIn (5);

		MAUSL.PlaySound (MAUSoundType.Music, "B01_John");
		MAUSL.PlaySound (MAUSoundType.FX, "B01_Ducha", true);

		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine("VB_Intro", true));

		MAUSL.DisableGameObject ("SmartphoneCama", false);
		MAUSL.SetAnimTrigger ("John_Bed", "Estira");
		MAUWorld.Instance.CurrentPlayer.gameObject.transform.position = m_DummyForJohnSat.transform.position;
		yield return new WaitForSeconds (5f);
		MAUMessaging.AddListener (GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.SetIncident("B00_Smartphone", "TakenLight", false);
		MAUSL.SetIncident("B01_Reminder", "NotViewed", false);

		// If Pauline can be taked, we have to remove the possibility to grab John with Pauline to force it to take only with John (and avoid creating extra chapters or do it with pauline:))
		if (MAUInventoryManager.Instance.playerButtonsMode == PlayerButtonsMode.Exclusive) // John
		{
			MAUSL.DisableHotspot ("PaulineJohn");
		}
		MAUSL.ShowUI ();
		MAUSL.SetProgressIncident ("BP_AfterIntro");
	}

	public void B01_OnOpen_OnOpen()
	{
	}

	#endregion

	#region JohnJohn

	public void B01_JohnJohn()
	{
	}
	//First time that scene opens
	public void B01_JohnJohn_OnOpen()
	{
	}
	//Hair
	public void B01_JohnJohn_Hair()
	{
	}
	//First time that scene opens
	public void B01_JohnJohn_Hair_Enable_2()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 
	public void B01_JohnJohn_Hair_Enable_4()
	{
	}
	//Eyes
	public void B01_JohnJohn_Eyes()
	{
	}
	//First time that scene opens
	public void B01_JohnJohn_Eyes_Enable_2()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 
	public void B01_JohnJohn_Eyes_Enable_4()
	{
	}
	//Hand
	public void B01_JohnJohn_Hand()
	{
	}
	//First time that scene opens
	public void B01_JohnJohn_Hand_Enable_2()
	{
	}

	#endregion

	#region SmartphoneJohn

	public void B01_SmartphoneJohn()
	{
	}
	//First time that scene opens
	public void B01_SmartphoneJohn_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_SmartphoneJohn_OnOpen_Enable_1()
	{
	}
	//SmartphoneJohn
	public void B01_SmartphoneJohn_SmartphoneJohn()
	{
	}
	//First time that scene opens
	public void B01_SmartphoneJohn_SmartphoneJohn_Enable_1()
	{
	}

	#endregion

	#region TokenJohn

	public void B01_TokenJohn()
	{
	}
	//First time that scene opens
	public void B01_TokenJohn_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_TokenJohn_OnOpen_Enable_2()
	{
	}
	//TokenJohn
	public void B01_TokenJohn_TokenJohn()
	{
	}
	//First time that scene opens
	public void B01_TokenJohn_TokenJohn_Enable_1()
	{
		MAUSL.LockInputAndHideCursor ();

		MAUMessaging.AddListener (GameEvent.InventoryClosed, OnTokenTaken, true);
		MAUSL.GetItem ("TokenJohn_TokenJohn");
	}

	bool OnTokenTaken(GameEvent gameEvent, object[] param)
	{
		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.SetProgressIncident ("BP_GetItemToken");

		if (this.IsEverythingReadyForOutro)
		{
			StartCoroutine (this.LaunchOutro ());
		}

		return false;
	}

	#endregion

	#region DiaryJohn

	public void B01_DiaryJohn()
	{
	}
	//First time that scene opens
	public void B01_DiaryJohn_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_DiaryJohn_OnOpen_Enable_2()
	{
	}
	//DiaryJohn
	public void B01_DiaryJohn_DiaryJohn()
	{
	}
	//First time that scene opens
	public void B01_DiaryJohn_DiaryJohn_Enable_1()
	{
		MAUSL.LockInputAndHideCursor ();

		MAUMessaging.AddListener (GameEvent.InventoryClosed, OnDiaryTaken, true);
		MAUSL.GetItem ("DiaryJohn_DiaryJohn");
	}

	bool OnDiaryTaken(GameEvent gameEvent, object[] param)
	{
		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.SetProgressIncident ("BP_GetItemDiary");

		if (this.IsEverythingReadyForOutro)
		{
			StartCoroutine (this.LaunchOutro ());
		}

		return false;
	}

	#endregion

	#region PhotosJohn

	public void B01_PortraitsJohn()
	{
	}
	//Choke
	public void B01_PortraitsJohn_Choke()
	{
	}
	//First time that scene opens
	public void B01_PortraitsJohn_Choke_Enable_2()
	{
	}
	//Which can happen only one time and it is possible with phrase id(s): 2
	public void B01_PortraitsJohn_Choke_TokenB_2()
	{
	}
	//Which can happen only one time and it is possible with phrase id(s): 4
	public void B01_PortraitsJohn_Choke_TokenB_4()
	{
	}
	//Always can happen and it is possible with phrase id(s): 2
	public void B01_PortraitsJohn_Choke_Diary_2()
	{
	}
	//Petit
	public void B01_PortraitsJohn_Petit()
	{
	}
	//First time that scene opens
	public void B01_PortraitsJohn_Petit_Enable_2()
	{
		if (MAUSL.GetActivatedTimes ("PortraitsJohn_Petit") == 1)
		{
			MAUSL.KeepPhrase (new int[] { 2 });
		}
		else if (MAUSL.GetActivatedTimes ("PortraitsJohn_Petit") == 2)
		{
			MAUSL.KeepPhrase (new int[] { 4 });
		}
		else if (MAUSL.GetActivatedTimes ("PortraitsJohn_Petit") % 2 == 0)
		{
			MAUSL.KeepPhrase (new int[]{ 2 });
		}
		else
		{
			MAUSL.KeepPhrase (new int[]{ 4 });
		}
	}
	//Which can happen at any time that the scene has been open
	public void B01_PortraitsJohn_Petit_Enable_4()
	{
	}
	//Always can happen and it is possible with phrase id(s): 2
	public void B01_PortraitsJohn_Petit_Diary_2()
	{
	}

	#endregion

	#region MaskJohn

	public void B01_MaskJohn()
	{
	}
	//First time that scene opens
	public void B01_MaskJohn_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_MaskJohn_OnOpen_Enable_2()
	{
	}
	//Always can happen and it is possible with phrase id(s): 2
	public void B01_MaskJohn_OnOpen_Diary_2()
	{
	}

	#endregion
		
	#region EiffelJohn

	public void B01_EiffelJohn()
	{
	}
	//First time that scene opens
	public void B01_EiffelJohn_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_EiffelJohn_OnOpen_Enable_2()
	{
	}
	//First time that scene opens
	public void B01_EiffelJohn_OnOpen_Enable_4()
	{
	}

	#endregion

	#region PaulineJohn

	public void B01_PaulineJohn()
	{
	}
	// First time that scene opens
	public void B01_PaulineJohn_OnOpen()
	{
	}
	// First time that scene opens
	public void B01_PaulineJohn_OnOpen_Enable_2()
	{
	}
	// Eyes
	public void B01_PaulineJohn_Eyes()
	{
	}
	// First time that scene opens
	public void B01_PaulineJohn_Eyes_Enable_2()
	{
	}
	//Which can happen at any time that the scene has been open
	public void B01_PaulineJohn_Eyes_Enable_4()
	{
	}
	//Mouth
	public void B01_PaulineJohn_Mouth()
	{
	}
	//First time that scene opens
	public void B01_PaulineJohn_Mouth_Enable_2()
	{
	}
	// Tatoo
	public void B01_PaulineJohn_Tatoo()
	{
	}
	// First time that scene opens
	public void B01_PaulineJohn_Tatoo_Enable_2()
	{
	}
	// Which can happen at any time that the scene has been open
	public void B01_PaulineJohn_Tatoo_Enable_4()
	{
	}

	#endregion

	#region PaulinePauline

	public void B01_PaulinePauline()
	{
	}
	//First time that scene opens
	public void B01_PaulinePauline_OnOpen()
	{
	}
	//Eyes
	public void B01_PaulinePauline_Eyes()
	{
	}
	//First time that scene opens
	public void B01_PaulinePauline_Eyes_Enable_2()
	{
	}
	//Which can happen at any time that the scene has been open
	public void B01_PaulinePauline_Eyes_Enable_4()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 2
	public void B01_PaulinePauline_Eyes_Gun_2()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 4
	public void B01_PaulinePauline_Eyes_Gun_4()
	{
	}
	// Which can happen at any time more than one time and it is possible with phrase id(s): 6
	public void B01_PaulinePauline_Eyes_Gun_6()
	{
	}
	//Which can happen only one time and it is possible with phrase id(s): 1
	public void B01_PaulinePauline_Eyes_Bullet_1()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 2
	public void B01_PaulinePauline_Eyes_Bullet_2()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 2
	public void B01_PaulinePauline_Eyes_Cream_2()
	{
	}
	//Mouth
	public void B01_PaulinePauline_Mouth()
	{
	}
	//First time that scene opens
	public void B01_PaulinePauline_Mouth_Enable_2()
	{
	}
	//Which can happen at any time that the scene has been open
	public void B01_PaulinePauline_Mouth_Enable_4()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 2
	public void B01_PaulinePauline_Mouth_Gun_2()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 4
	public void B01_PaulinePauline_Mouth_Gun_4()
	{
	}
	//Tattoo
	public void B01_PaulinePauline_Tattoo()
	{
	}

	#endregion

	#region PaulinePortraits

	public void B01_PortraitsPauline()
	{
	}
	//First time that scene opens
	public void B01_PortraitsPauline_OnOpen()
	{
	}
	//Choke
	public void B01_PortraitsPauline_Choke()
	{
	}
	//First time that scene opens
	public void B01_PortraitsPauline_Choke_Enable_2()
	{
	}
	// Which can happen at any time that the scene has been open
	public void B01_PortraitsPauline_Choke_Enable_4()
	{
	}
	//Petit
	public void B01_PortraitsPauline_Petit()
	{
	}
	//First time that scene opens
	public void B01_PortraitsPauline_Petit_Enable_2()
	{
	}

	#endregion

	#region PaulineMask

	public void B01_MaskPauline()
	{
	}
	//First time that scene opens
	public void B01_MaskPauline_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_MaskPauline_OnOpen_Enable_2()
	{
	}

	#endregion

	#region PaulineEiffel

	public void B01_EiffelPauline()
	{
	}
	//First time that scene opens
	public void B01_EiffelPauline_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_EiffelPauline_OnOpen_Enable_2()
	{
	}

	#endregion

	#region PaulineMirror

	public void B01_MirrorPauline()
	{
	}
	//First time that scene opens
	public void B01_MirrorPauline_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_MirrorPauline_OnOpen_Enable_1()
	{
		if(MAUSL.GetCurrentIncidentState("B00_InfoWrinkles") == "Available")
			MAUSL.SkipDialogPhrase(new int[] { 2, 4 });
	}
	//First time that scene opens 
	public void B01_MirrorPauline_OnOpen_Enable_2()
	{
	}
	//First time that scene opens
	public void B01_MirrorPauline_OnOpen_Enable_4()
	{
		MAUSL.ExecuteOnCurrentRowEnds(OnGetInfoWrinkles);
	}

	private void OnGetInfoWrinkles()
	{
		MAUSL.LockInputAndHideCursor();
		MAUSL.SetIncident("B00_InfoWrinkles", "Available", false);
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnGetItemAnimEnds, true);
	}

	private bool OnGetItemAnimEnds(GameEvent gameEvent, object[] parameters)
	{
		MAUSL.CloseAllViewports();
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("BP_GetInfoWrinkles");

		return false;
	}

	#endregion

	#region PaulineBigHairDryer

	public void B01_BigHairDryerPauline()
	{
	}
	//First time that scene opens
	public void B01_BigHairDryerPauline_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_BigHairDryerPauline_OnOpen_Enable_2()
	{
	}
	//First time that scene opens
	public void B01_BigHairDryerPauline_OnOpen_Enable_4()
	{
	}

	#endregion

	#region PaulineCupboard

	public void B01_CupboardPauline()
	{
	}
	//First time that scene opens
	public void B01_CupboardPauline_OnOpen()
	{
	}
	//First time that scene opens
	public void B01_CupboardPauline_OnOpen_Enable_1()
	{
	}
	//SmallHairDryer
	public void B01_CupboardPauline_SmallHairDryer()
	{
	}
	//First time that scene opens
	public void B01_CupboardPauline_SmallHairDryer_Enable_1()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUMessaging.AddListener (GameEvent.InventoryClosed, OnCupboardItemTaken, true);
		MAUSL.GetItem ("CupboardPauline_SmallHairDryer");
		itemCupboard = "Hairdryer";
	}
	//Hairspray
	public void B01_CupboardPauline_Hairspray()
	{
	}
	//First time that scene opens
	public void B01_CupboardPauline_Hairspray_Enable_1()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUMessaging.AddListener (GameEvent.InventoryClosed, OnCupboardItemTaken, true);
		MAUSL.GetItem ("CupboardPauline_Hairspray");
		itemCupboard = "Hairspray";
	}
	//Cream
	public void B01_CupboardPauline_Cream()
	{
	}
	//First time that scene opens
	public void B01_CupboardPauline_Cream_Enable_1()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUMessaging.AddListener (GameEvent.InventoryClosed, OnCupboardItemTaken, true);
		MAUSL.GetItem ("CupboardPauline_Cream");
		itemCupboard = "Cream";
	}

	private bool OnCupboardItemTaken (GameEvent gameEvent, object[] param)
	{
		if (!MAUSL.CheckIncidentState ("B00_HairDryer", "NotTaken") && !MAUSL.CheckIncidentState ("B00_Hairspray", "NotTaken") && !MAUSL.CheckIncidentState ("B00_Cream", "NotTaken")) 
		{
			MAUSL.CloseAllViewports ();
			MAUSL.RemoveHotspot ("CupboardPauline");
		}
		MAUSL.UnlockInputAndShowCursor ();
		switch (itemCupboard)
		{
			case "Hairdryer":
				MAUSL.SetProgressIncident ("BP_GetItemHairDryer");
				break;
			case "Hairspray":
				MAUSL.SetProgressIncident ("BP_GetItemHairSpray");
				break;
			case "Cream":
				MAUSL.SetProgressIncident ("BP_GetItemCream");
				break;
		}
		return false;	
	}

	#endregion

	#region ShowerPauline

	public void B01_ShowerPauline()
	{
	}
	//First time that scene opens
	public void B01_ShowerPauline_OnOpen()
	{
		MAUSL.EnableGameObject ("MeshBlock");
		MAUSL.UnlockInputAndShowCursor ();
		MAUMessaging.AddListener (GameEvent.ViewportCloseAnimationEnds, OnShowerViewportClosed, true);
	}

	public void GoToShower()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUSL.DisableGameObject ("MeshBlock", false);
	}

	private bool OnShowerViewportClosed(GameEvent gameEvent, object[] param)
	{
		StartCoroutine (PaulineReturnFromShower ());
		return false;
	}

	private IEnumerator PaulineReturnFromShower ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUSL.DisableGameObject ("MeshBlock", false);
		yield return StartCoroutine (MAUSL.Character_Goto_Coroutine (this.pauline, this.m_DummyPaulineReturnShower.transform));
		MAUSL.EnableGameObject ("MeshBlock");
		MAUSL.UnlockInputAndShowCursor ();
	}

	public void B01_ShowerPauline_OnOpen_Enable_2()
	{
	}
	public void B01_ShowerPauline_OnOpen_Enable_4()
	{
	}
	public void B01_ShowerPauline_OnOpen_Enable_90()
	{
	}


	public void B01_ShowerPauline_ShowerPauline()
	{
	}
	//Gun
	public void B01_ShowerPauline_ShowerPauline_Gun_2()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 2, 4
	public void B01_ShowerPauline_ShowerPauline_Gun_4()
	{
		MAUSL.ExecuteOnCurrentRowEnds(BreakMultipleActionOnRowEnds);
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 2, 6
	public void B01_ShowerPauline_ShowerPauline_Gun_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(BreakMultipleActionOnRowEnds);
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 2, 8
	public void B01_ShowerPauline_ShowerPauline_Gun_8()
	{
	}
	//Always can happen and it is possible with phrase id(s): 2
	public void B01_ShowerPauline_ShowerPauline_InfoWrinkles_2()
	{
	}
	//Always can happen and it is possible with phrase id(s): 2
	public void B01_ShowerPauline_ShowerPauline_GunInfoWrinkles_2()
	{
	}
	//Which can happen at any time that the scene has been open and it is possible with phrase id(s): 4
	public void B01_ShowerPauline_ShowerPauline_GunInfoWrinkles_4()
	{
		if(MAUSL.CheckIncidentState("B00_Gun", "WithBulletSilencer"))
		{
			MAUInventoryManager.Instance.CurrentInventory.ShowInventoryOnDialogEnds = false;
			MAUWorld.Instance.LockInput = true;
			MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
			MAUWorld.Instance.UIController.UIButtonsLocked = true;
			StartCoroutine (VideoPaulineSuicides ());
		}
		else if (!MAUSL.CheckIncidentState ("B00_Gun", "Empty") || MAUSL.CheckIncidentState ("B00_Gun", "WithSilencer")) 
		{
			MAUSL.PlayRows ("B01", "ShowerPauline", "ShowerPauline", "Gun", new int[] {4});
		} 
		else 
		{
			MAUSL.PlayRows ("B01", "ShowerPauline", "ShowerPauline", "Gun", new int[] {6});
		}
	}

	private IEnumerator VideoPaulineSuicides()
	{
		MAUMessaging.RemoveListener (GameEvent.ViewportCloseAnimationEnds, OnShowerViewportClosed);
		yield return StartCoroutine (MAUSL.CloseAllViewports_Coroutine ());
		MAUWorld.Instance.Veil.FadeOut (0.3f, 0);
		yield return new WaitForSeconds (0.4f);
		MAUSL.SuspendMusic ("B01_Pauline");
		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine ("VB_PaulineSuicides", true));
		MAUSL.PlaySound (MAUSoundType.FX, "B01_Ducha", true);
		MAUSL.SetIncident ("B01_PaulineSuicided", "True", false);
		this.pauline.LockMovement (true);
		this.pauline.GetComponent<NavMeshAgent>().enabled = false;
		this.pauline.transform.position = this.m_DummyForPaulineShower.transform.position;
		this.pauline.GetComponent<NavMeshAgent>().enabled = true;
		this.pauline.LockMovement (false);
		MAUSL.DisableGameObject ("Pauline_Towel", false);

		if (!this.IsEverythingReadyForOutro)
		{
			StartCoroutine (this.ChangeToJohnAfterPaulineSuicides ());
		}
		else
		{
			MAUSL.SetProgressIncident("BP_MultipleShowerGunWrinkles");
			StartCoroutine(LaunchOutro());
		}
	}

	private IEnumerator ChangeToJohnAfterPaulineSuicides()
	{
		MAUWorld.Instance.Veil.FadeIn (0.3f);
		yield return new WaitForSeconds (0.4f);
		MAUWorld.Instance.LockInput = false;
		MAUMessaging.AddListener (GameEvent.ChangePlayer, OnChangePlayer, true);
		MAUInventoryManager.Instance.CurrentInventory.Players.SwapPlayers (0);
		MAUWorld.Instance.ShowVeil (0.2f);
	}

	private void B01_AfterPaulineSuicides ()
	{
		MAUSL.DisableGameObject ("MeshBlock", false);
		MAUSceneSettings.Instance.PlayerOne.MoveTo (m_inventoryReference.m_mirrorPosition.position, false, true, false, onPaulineArrives);
	}

	private void onPaulineArrives()
	{
		MAUSL.EnableGameObject ("MeshBlock");
		MAUSL.SetAnimParameter ("Pauline_Towel", "PaulineInMirror", "B", "true");
		MAUWorld.Instance.LockInput = false;
		MAUInventoryManager.Instance.CurrentInventory.Players.SwapPlayers(0);
		MAUWorld.Instance.ShowVeil (0.2f);
		MAUMessaging.AddListener (GameEvent.ChangePlayer, OnChangePlayer, true);
	}

	private bool OnChangePlayer(GameEvent gameEvent, object[] param)
	{
		MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Single);
		if (IsEverythingReadyForOutro) 
		{
			StartCoroutine (LaunchOutro());		
		}
		else
		{
			MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
			MAUWorld.Instance.UIController.UIButtonsLocked = false;
			MAUSL.SetProgressIncident("BP_MultipleShowerGunWrinkles");
		}
		return false;
	}

	// Bad Flow
	public void B01_ShowerPauline_ShowerPauline_Silencer_2()
	{
	}
	public void B01_ShowerPauline_ShowerPauline_Silencer_4()
	{
	}
	public void B01_ShowerPauline_ShowerPauline_Bullet_2()
	{
	}

	private void BreakMultipleActionOnRowEnds()
	{
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;		
	}

	#endregion

	#region JohnPauline

	public void B01_JohnPauline()
	{
	}
	//First time that scene opens
	public void B01_JohnPauline_OnOpen()
	{
	}
	//Hair
	public void B01_JohnPauline_Hair()
	{
	}
	//First time that scene opens
	public void B01_JohnPauline_Hair_Enable_2()
	{
	}
	//Which can happen at any time more than one time and it is possible with phrase id(s): 4
	public void B01_JohnPauline_Hair_Enable_4()
	{
	}
	//Which can happen at any time that the scene has been open
	public void B01_JohnPauline_Hair_HairDryer_2()
	{
		
	}
	//Which can happen at any time that the scene has been open
	public void B01_JohnPauline_Hair_HairSpray_2()
	{
	}
	//Which can happen at any time that the scene has been open
	public void B01_JohnPauline_Hair_Gun_2()
	{
	}
	//Eyes
	public void B01_JohnPauline_Eyes()
	{
	}
	//First time that scene opens
	public void B01_JohnPauline_Eyes_Enable_2()
	{
	}
	//Which can happen at any time that the scene has been open
	public void B01_JohnPauline_Eyes_Cream_2()
	{
		if (!MAUSL.CheckIncidentState ("B00_Cream", "WithoutBullet")) {
			MAUSL.SkipDialogPhrase (new int[]{ 4 });
		}
	}
	//Which can happen at any time that the scene has been open
	public void B01_JohnPauline_Eyes_Cream_4()
	{
	}
	//Which can happen at any time that the scene has been open
	public void B01_JohnPauline_Eyes_Gun_1()
	{
	}
	//Hand
	public void B01_JohnPauline_Hand()
	{
	}
	//First time that scene opens
	public void B01_JohnPauline_Hand_Enable_2()
	{
	}

	#endregion
		
	private bool IsEverythingReadyForOutro
	{
		get
		{
			if (MAUWorld.Instance.GetIncident ("B00_Diary").CurrentStatus == "Taken" && MAUWorld.Instance.GetIncident ("B00_Token").CurrentStatus == "Taken" && MAUWorld.Instance.GetIncident("B01_PaulineSuicided").CurrentStatus == "True")
			{
				return true;
			}
			return false;
		}
	}

	#region Outro

	private IEnumerator LaunchOutro()
	{
		MAUSL.CloseAllViewports ();
		MAUSL.CursorHide ();
		MAUWorld.Instance.LockInput = true;
		MAUInventoryManager.Instance.Show (false, 0, 1);
		MAUInventoryManager.Instance.Show (false, 0, 2);
		yield return new WaitForSeconds (0.2f);
		MAUSL.FadeSound (MAUSoundType.FX, "B01_Ducha", 0, 0.2f);
		MAUWorld.Instance.Veil.FadeOut (0.3f);
		yield return new WaitForSeconds (0.3f);
		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine ("VB_PaulineResurrects", true));
		MAUSL.EnableGameObject ("Pauline_Towel");
		this.pauline.GetComponent<MAUPlayer> ().LockMovement (true);
		this.pauline.GetComponent<NavMeshAgent> ().enabled = false;

		this.pauline.transform.position = this.m_DummyForPaulineShower.transform.position;
		this.pauline.transform.rotation = this.m_DummyForPaulineShower.transform.rotation;
		this.pauline.GetComponent<NavMeshAgent> ().enabled = true;
		this.pauline.GetComponent<MAUPlayer> ().LockMovement (false);
		MAUWorld.Instance.Veil.FadeIn (0.3f);
		yield return new WaitForSeconds (0.3f);
		MAUSL.RestoreMusic ("B01_Pauline");
		MAUSL.DisableGameObject ("MeshBlock", false);
		yield return StartCoroutine (MAUSL.Character_Goto_Coroutine ("Pauline_Towel", m_mirrorPosition));
		yield return StartCoroutine (MAUSL.Character_RotateTowards_Coroutine (MAUSceneSettings.Instance.PlayerOne, m_mirrorPosition));
		MAUSL.EnableGameObject ("MeshBlock");
		MAUSL.SetAnimParameter ("Pauline_Towel", "PaulineInMirror", "B", "True");
		yield return new WaitForSeconds (3);
		MAUSL.PlaySoundOnce (MAUSoundType.FX, "B_LLAMAR_TELEFONILLO", false, 0, 0.6f);
		yield return new WaitForSeconds (0.5f);
		MAUSL.SetAnimParameter ("Pauline_Towel", "PaulineInMirror", "B", "False");
		yield return new WaitForSeconds (1.5f);
		MAUSL.DisableGameObject ("MeshBlock", false);
		yield return StartCoroutine (MAUSL.Character_Goto_Coroutine (MAUSceneSettings.Instance.PlayerOne, dummyBuzzer));
		yield return StartCoroutine (MAUSL.Character_RotateTowards_Coroutine (MAUSceneSettings.Instance.PlayerOne, dummyBuzzer));


		MAUWorld.Instance.Veil.FadeOut (0.3f);
		MAUSL.FadeSound (MAUSoundType.Music, "B01_John", 0, 3);
		MAUSL.FadeSound (MAUSoundType.Music, "B01_Pauline", 0, 3);
		MAUSL.FadeSound (MAUSoundType.FX, "B01_Ducha", 0, 3);
		MAUSL.FadeSound (MAUSoundType.Ambience, "Night", 0, 3);
		yield return StartCoroutine (MAUSL.ShowVideoFullScreen_Coroutine ("VB_BorisIntercom", true));
		MAUWorld.Instance.UIController.UIButtonsLocked = false;

		MAUWorld.Instance.GiveNextLevelControlToPlayerNumber (1);
		MAUSL.OpenScene ("C02_Taller|0|4");

		MAUAchievementsManager.IncrementIncident ("BLOCK_B_FINISHED");
	}

	public void B01_Outro()
	{

	}

	public void B01_Outro_OnOpen()
	{

	}

	public void B01_Outro_OnOpen_Enable_2()
	{

	}

	#endregion
}
