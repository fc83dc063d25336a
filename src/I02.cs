/*
 * Holds the handlers for the I02 scene and its objects. The handler names pair an object, an
 * action and a row number. Most handlers pick dialog phrases from activation counts and incident
 * states, grant items, or start coroutines that load the Hans conversation or change scenes. The
 * field ilastBank is the only state the handlers share. Bank2 to Bank4 set it and then replay
 * Bank1's OnOpen rows, so one handler serves all four banks. Coroutines lock input first and only
 * open a new scene after their fade wait has elapsed.
 */
using UnityEngine;
using System.Collections;

public class I02 : MonoBehaviour
{
	/// <summary>
	/// Number of the bank being looked at. Bank2 to Bank4 set it before replaying Bank1's rows, so
	/// I02_Bank1_OnOpen_Enable_2 reads that bank's activation count. It is reset to 1 on scene open
	/// and after use.
	/// </summary>
	int ilastBank;

	/// <summary>
	/// Target that Intro walks the player to and turns the player toward; it must be assigned in
	/// the inspector.
	/// </summary>
	public Transform hansTransform;
	
	public void I02_OnOpen()
	{
		MAUSL.PlaySound(MAUSoundType.Ambience,"Parque",false,0f);
		
		MAUSL.LockInputAndHideCursor();
		// Sets the I03 entered incident here only when that state does not already hold.
		if(! MAUSL.CheckIncidentState("I03_Screen","Entered"))
		{MAUSL.SetIncident("I03_Screen","Entered",false);}
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		// Every scene open starts with Bank1 as the default bank.
		ilastBank = 1;
	}

	public void I02_OnOpen_OnOpen()
	{
		// The autosave runs only from the second activation of OnOpen onward, so the first arrival
		// skips it.
		if(MAUSL.GetActivatedTimes("OnOpen") > 1)
		{MAUSavedGamesManager.Instance.AutoSaveSceneChanged();}
	}
	
	public void I02_OnOpen_OnOpen_Enable_2()
	{
		// On the first visit Intro runs. Later visits skip phrase 2 and hand control back, and on
		// arrival from I03 the player also walks to the entry dummy.
		if(! MAUSL.CheckIncidentState("I02_Screen","Entered"))
		{StartCoroutine(Intro());}
		else
		{
			if(MAUWorld.Instance.PreviousLoadedScene == "I03_ConservatoryWate")
			{
				MAUSL.Character_Goto("PLAYER","DummyEnterFromI03");
			}
			MAUSL.SkipDialogPhrase(2);
			MAUSL.UnlockInputAndShowCursor();
		}
	}
	
	IEnumerator Intro()
	{
		// The entered incident is set first, so any re-entry takes the else branch of
		// I02_OnOpen_OnOpen_Enable_2.
		MAUSL.SetIncident("I02_Screen","Entered",false);
		MAUSL.SetProgressIncident("IP_BeginCentralParkPart");
		
		
		// Pins the dialog balloon to a fixed screen position and peak corner for the coming
		// conversation.
		MAUDialogManager.Instance.FixedPosition = new Vector2(980f,50f);
		MAUDialogManager.Instance.FixedPeak = BallonPeakPosition.BottomLeft;

		// Each step is awaited, so the player turns toward Hans only after reaching him.
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, hansTransform));
		yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, hansTransform));
		// If a dialog is still running, Show_Conv is deferred until DialogEnds. OnDialogEnds
		// removes its own listener, so it fires once.
		if(MAUDialogManager.Instance.IsWorking)
			MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds);
		else
			Show_Conv();
	}
	
	bool OnDialogEnds(GameEvent gameEvent, params object[] param)
	{
		MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);
		Show_Conv();
		return false;
	}
	void Show_Conv()
	{
		// Unlocks the cursor and the UI buttons before loading the conversation; input itself
		// stays locked until the conversation's level 1 row 2 unlocks it.
		MAUWorld.Instance.UIController.Cursor.Lock(false);
		MAUWorld.Instance.UIController.UIButtonsLocked = false;
		MAUSL.Conv_Load("Conv_I02_Hans");
	}


	//IN SCENE OBJECTS
	
	public void I02_OnOpen_OnOpen_Enable_4()
	{
	}
	
	public void I02_OnOpen_OnOpen_Enable_6()
	{
	}
	
	public void I02_OnOpen_OnOpen_Enable_90()
	{
	}
	
	public void I02_Hans(){}
	
	public void I02_Hans_OnOpen(){}
	
	public void I02_Hans_OnOpen_Enable_2()
	{
	}
	
	public void I02_Hans_OnOpen_Enable_4()
	{
	}
	
	public void I02_Hans_OnOpen_Enable_6()
	{
	}
	
	public void I02_Hans_OnOpen_Enable_90()
	{
	}
	
	
	/// <summary>
	/// The item handlers choose the conversation level: PortraitJohn 4, PicBook 5, Remote 6,
	/// USBCable 7. These match levels 4 to 7 of the Hans conversation, whose row 2 unlocks the
	/// input that LoadConv locks.
	/// </summary>
	public void I02_Hans_OnOpen_PortraitJohn_90()
	{
		StartCoroutine(LoadConv(4));
	}
	
	public void I02_Hans_OnOpen_PicBook_90()
	{
		StartCoroutine(LoadConv(5));
	}
	
	public void I02_Hans_OnOpen_Remote_90()
	{
		StartCoroutine(LoadConv(6));
	}
	
	public void I02_Hans_OnOpen_USBCable_90()
	{
		StartCoroutine(LoadConv(7));
	}
	
	/// <summary>
	/// Locks input, waits 1.5 s, closes the item windows, then sets the level before loading, so
	/// the conversation opens at iNextConvLv.
	/// </summary>
	IEnumerator LoadConv(int iNextConvLv)
	{
		MAUSL.LockInputAndHideCursor();
		yield return new WaitForSeconds(1.5f);
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		MAUSL.Conv_SetNextLevel(iNextConvLv);
		MAUSL.Conv_Load("Conv_I02_Hans");
	}
	
	public void I02_Hans_SafeBox(){}
	
	public void I02_Hans_SafeBox_Enable_2()
	{
		// The first three activations give phrases 2, 4, then 8 if option 2,4 of I02_Hans was ever
		// chosen, or 6 otherwise. Later activations are random: Random.Range(1,4) yields 1 to 3.
		// With the option chosen, 1 maps to 2, 2 to 4 and 3 to 8; without it the result is
		// doubled, giving 2, 4 or 6.
		if(MAUSL.GetActivatedTimes("Hans_SafeBox") == 1)
		{MAUSL.KeepPhrase(2);}
		else if(MAUSL.GetActivatedTimes("Hans_SafeBox") == 2)
		{MAUSL.KeepPhrase(4);}
		else if(MAUSL.GetActivatedTimes("Hans_SafeBox") == 3)
		{
			if(MAUSL.Conv_Option_GetChosenTimes("I02_Hans",2,4) > 0)
			{MAUSL.KeepPhrase(8);}
			else
			{MAUSL.KeepPhrase(6);}
		}
		else
		{
			if(MAUSL.Conv_Option_GetChosenTimes("I02_Hans",2,4) > 0)
			{
				int iResult = Random.Range(1,4);
				if(iResult == 3)
				{MAUSL.KeepPhrase(8);}
				else{MAUSL.KeepPhrase(iResult*2);}
			}
			else
			{MAUSL.KeepPhrase(Random.Range(1,4)*2);}
		}
	}
	
	public void I02_Hans_SafeBox_Enable_4()
	{
	}
	
	public void I02_Hans_SafeBox_Enable_6()
	{
	}
	
	public void I02_Hans_SafeBox_Enable_90()
	{
	}
	
	public void I02_Hans_SafeBox_Item1_2(){}
	
	public void I02_Hans_SafeBox_Item1_4(){}
	
	public void I02_Hans_SafeBox_Item1_6(){}
	
	public void I02_Hans_SafeBox_Item1_90(){}
	
	public void I02_Hans_SafeBox_Item2_2(){}
	
	public void I02_Hans_SafeBox_Item2_4(){}
	
	public void I02_Hans_SafeBox_Item2_6(){}
	
	public void I02_Hans_SafeBox_Item2_90(){}
	
	public void I02_Hans_SafeBox_Item3_2(){}
	
	public void I02_Hans_SafeBox_Item3_4(){}
	
	public void I02_Hans_SafeBox_Item3_6(){}
	
	public void I02_Hans_SafeBox_KeySafe_90()
	{
		StartCoroutine(GoToBlockJ());
	}
	
	/// <summary>
	/// Locks input and hides the inventory, waits 1 s, then fades out over 2 s. The 2 s wait lets
	/// the fade finish before the scene opens.
	/// </summary>
	IEnumerator GoToBlockJ()
	{
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.Show(false);
		yield return new WaitForSeconds(1.0f);
		MAUWorld.Instance.Veil.FadeOut(2.0f, 0f);
		MAUSL.CloseAllViewports();
		yield return new WaitForSeconds(2.0f);
		MAUSL.OpenScene("J06_CaytirsRoom|0");
	}
	
	public void I02_Hans_Face(){}
	
	public void I02_Hans_Face_Enable_2()
	{
		// Phrase 2 on the first activation, 4 on the second, then Random.Range(1,3)*2, which is 2
		// or 4.
		if(MAUSL.GetActivatedTimes("Hans_Face") == 1)
		{MAUSL.KeepPhrase(2);}
		else if(MAUSL.GetActivatedTimes("Hans_Face") == 2)
		{MAUSL.KeepPhrase(4);}
		else
		{MAUSL.KeepPhrase(Random.Range(1,3)*2);}
	}
	
	public void I02_Hans_Face_Enable_4()
	{
	}
	
	public void I02_Hans_Face_Enable_6()
	{
	}
	
	public void I02_Hans_Face_Enable_90()
	{
	}
	
	public void I02_Hans_Face_Item1_2(){}
	
	public void I02_Hans_Face_Item1_4(){}
	
	public void I02_Hans_Face_Item1_6(){}
	
	public void I02_Hans_Face_Item1_90(){}
	
	public void I02_Hans_Face_Item2_2(){}
	
	public void I02_Hans_Face_Item2_4(){}
	
	public void I02_Hans_Face_Item2_6(){}
	
	public void I02_Hans_Face_Item2_90(){}
	
	public void I02_Hans_Face_Item3_2(){}
	
	public void I02_Hans_Face_Item3_4(){}
	
	public void I02_Hans_Face_Item3_6(){}
	
	public void I02_Hans_Face_Item3_90(){}
	
	public void I02_Hans_Book(){}
	
	public void I02_Hans_Book_Enable_2()
	{
		// From the second activation onward phrase 4 is kept.
		if(MAUSL.GetActivatedTimes("Hans_Book") > 1)
		{MAUSL.KeepPhrase(4);}
	}
	
	public void I02_Hans_Book_Enable_4()
	{
	}
	
	public void I02_Hans_Book_Enable_6()
	{
	}
	
	public void I02_Hans_Book_Enable_90()
	{
	}
	
	public void I02_Hans_Book_Item1_2(){}
	
	public void I02_Hans_Book_Item1_4(){}
	
	public void I02_Hans_Book_Item1_6(){}
	
	public void I02_Hans_Book_Item1_90(){}
	
	public void I02_Hans_Book_Item2_2(){}
	
	public void I02_Hans_Book_Item2_4(){}
	
	public void I02_Hans_Book_Item2_6(){}
	
	public void I02_Hans_Book_Item2_90(){}
	
	public void I02_Hans_Book_Item3_2(){}
	
	public void I02_Hans_Book_Item3_4(){}
	
	public void I02_Hans_Book_Item3_6(){}
	
	public void I02_Hans_Book_Item3_90(){}
	
	public void I02_Hans_Sub4(){}
	
	public void I02_Hans_Sub4_Enable_2()
	{
	}
	
	public void I02_Hans_Sub4_Enable_4()
	{
	}
	
	public void I02_Hans_Sub4_Enable_6()
	{
	}
	
	public void I02_Hans_Sub4_Enable_90()
	{
	}
	
	public void I02_Hans_Sub4_Item1_2(){}
	
	public void I02_Hans_Sub4_Item1_4(){}
	
	public void I02_Hans_Sub4_Item1_6(){}
	
	public void I02_Hans_Sub4_Item1_90(){}
	
	public void I02_Hans_Sub4_Item2_2(){}
	
	public void I02_Hans_Sub4_Item2_4(){}
	
	public void I02_Hans_Sub4_Item2_6(){}
	
	public void I02_Hans_Sub4_Item2_90(){}
	
	public void I02_Hans_Sub4_Item3_2(){}
	
	public void I02_Hans_Sub4_Item3_4(){}
	
	public void I02_Hans_Sub4_Item3_6(){}
	
	public void I02_Hans_Sub4_Item3_90(){}
	
	public void I02_UglyDuckling(){}
	
	public void I02_UglyDuckling_OnOpen(){}
	
	public void I02_UglyDuckling_OnOpen_Enable_2()
	{
		// The first activation keeps phrase 2 plus 6 when the Unfaithful incident holds, else plus
		// 4. Later activations keep only 2.
		if(MAUSL.GetActivatedTimes("UglyDuckling_OnOpen") == 1)
		{
			if(MAUSL.CheckIncidentState("G01_LovestoryJohnFaithful", "Unfaithful"))
				MAUSL.KeepPhrase(2,6);
			else
				MAUSL.KeepPhrase(2,4);
		}
		else
			MAUSL.KeepPhrase(2);
	}
	
	public void I02_UglyDuckling_OnOpen_Enable_4()
	{
	}
	
	public void I02_UglyDuckling_OnOpen_Enable_6()
	{
	}
	
	public void I02_UglyDuckling_OnOpen_Enable_90()
	{
	}
	
	public void I02_UglyDuckling_OnOpen_Item1_2(){}
	
	public void I02_UglyDuckling_OnOpen_Item1_4(){}
	
	public void I02_UglyDuckling_OnOpen_Item1_6(){}
	
	public void I02_UglyDuckling_OnOpen_Item1_90(){}
	
	public void I02_UglyDuckling_OnOpen_Item2_2(){}
	
	public void I02_UglyDuckling_OnOpen_Item2_4(){}
	
	public void I02_UglyDuckling_OnOpen_Item2_6(){}
	
	public void I02_UglyDuckling_OnOpen_Item2_90(){}
	
	public void I02_UglyDuckling_OnOpen_Item3_2(){}
	
	public void I02_UglyDuckling_OnOpen_Item3_4(){}
	
	public void I02_UglyDuckling_OnOpen_Item3_6(){}
	
	public void I02_UglyDuckling_OnOpen_Item3_90(){}
	
	
	public void I02_Bank1(){}
	
	public void I02_Bank1_OnOpen()
	{
	}
	
	public void I02_Bank1_OnOpen_Enable_2()
	{
		// Builds the count key from ilastBank, so ilastBank 3 reads "Bank3_OnOpen". A repeat look
		// at the same bank keeps phrase 8. A first look resets ilastBank and scans LookAnyBank
		// states 0 to 3. At state 0, phrases 2 to 8 are skipped; at state i, phrase 2*i is kept.
		// The state then advances to i+1. Example: at state "2" phrase 4 is kept and the state
		// becomes "3". If no state from 0 to 3 matches, nothing is kept or set.
		if(MAUSL.GetActivatedTimes("Bank" + ilastBank + "_OnOpen") == 1)
		{
			ilastBank = 1;
			for(int i = 0; i < 4; i++)
			{
				if(MAUSL.CheckIncidentState("I02_LookAnyBank", "" + i))
				{
					if(i!=0)
					{MAUSL.KeepPhrase(2*i);}
					else{MAUSL.SkipDialogPhrase(2,4,6,8);}
					
					MAUSL.SetIncident("I02_LookAnyBank", "" + (i+1), false);
					break;
				}
			}
		}
		else
		{MAUSL.KeepPhrase(8);}
	}
	
	public void I02_Bank1_Remote(){}
	
	public void I02_Bank1_Remote_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		// Input stays locked until InventoryClosed calls the unlock handler, which is registered
		// before GetItem.
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Bank1_Remote");
		MAUSL.SetProgressIncident("IP_GetItemRemote");
	}
	
	public void I02_Bank2(){}
	
	public void I02_Bank2_OnOpen(){}
	
	public void I02_Bank2_OnOpen_Enable_90()
	{
		// Records this bank, then replays Bank1's OnOpen rows, so their count and phrase logic
		// applies to Bank2.
		ilastBank = 2;
		MAUSL.PlayRows("I02", "Bank1", "OnOpen", "Enable", 2,4,6,8,10);
	}
	
	public void I02_Bank2_USBCharger(){}
	
	public void I02_Bank2_USBCharger_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Bank2_USBCharger");
		MAUSL.SetProgressIncident("IP_GetItemUSBCable");
	}

	
	public void I02_Bank3(){}

	public void I02_Bank3_OnOpen(){}
	
	public void I02_Bank3_OnOpen_Enable_90()
	{
		ilastBank = 3;
		MAUSL.PlayRows("I02", "Bank1", "OnOpen", "Enable", 2,4,6,8,10);
	}

	public void I02_Bank3_PortraitJohn(){}
	
	public void I02_Bank3_PortraitJohn_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Bank3_PortraitJohn");
	}
	
	public void I02_Bank4(){}

	public void I02_Bank4_OnOpen(){}

	public void I02_Bank4_OnOpen_Enable_90()
	{
		ilastBank = 4;
		MAUSL.PlayRows("I02", "Bank1", "OnOpen", "Enable", 2,4,6,8,10);
	}

	public void I02_Bank4_PicBook(){}
	
	public void I02_Bank4_PicBook_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Bank4_PicBook");
	}

	public void I02_ExitI03()
	{
		StartCoroutine(ExitI03());
	}
	
	IEnumerator ExitI03()
	{
		// The 0.3 s wait matches the fade length, so I03 opens once the screen is dark.
		MAUSL.LockInputAndHideCursor();
		MAUSL.Character_Goto("PLAYER","DummyWalkingToI03");
		MAUWorld.Instance.Veil.FadeOut(0.3f);
		yield return new WaitForSeconds(0.3f);
		MAUSL.OpenScene("I03_ConservatoryWate|1",false);
	}

	public void I02_ConvScarpetta(){}
}
