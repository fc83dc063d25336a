/*
 * Runs the ritual temple scene and its ending scene. J07_OnOpen sets the player's speed from the
 * input mode and registers three message listeners, which OnDestroy removes. J07_OnOpen_OnOpen
 * then starts LaunchIntro, which branches on the loaded scene name. In the ending scene, videos
 * and conversations run in a fixed chain: each step registers a ConversationViewportsClosed
 * handler that starts the next step, and the chain ends by opening another scene. The remaining
 * methods act on the current dialog through KeepPhrase, SkipDialogPhrase and InsertRows, choosing
 * phrases from saved incident states such as the boots state and whether Fergus is awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class J07 : MonoBehaviour
{
	/// <summary>
	/// These three animators always get the same "IsAwake" value, both in LaunchIntro and in
	/// FergusAwaken, so the scene, character and viewport views of Fergus stay in step.
	/// </summary>
	public Animator FergusAnimator;
	public Animator FergusCharAnimator;
	public Animator FergusVPAnimator;
	public GameObject DummyEntryGoto;
	
	/// <summary>
	/// This becomes the sound controller's reverb zone once the ending scene starts.
	/// </summary>
	public AudioReverbZone reverb;
	
	
	/// <summary>
	/// When true, the temple branch of LaunchIntro ignores the first-visit state and just fades in
	/// and restores input.
	/// </summary>
	bool DEBUG_J07 = false;
	
	
	/// <summary>
	/// Each listener added here has a matching RemoveListener in OnDestroy; if a listener is added
	/// without one, its handler stays registered after this object is destroyed.
	/// </summary>
	public void J07_OnOpen()
	{		

		SpeedAdjust();
		
		MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputChange);
		// The "Y_Front" ambient plays only in the temple scene, and FadeSounds fades it out under
		// the same scene-name check.
		if(SceneManager.GetActiveScene().name.Equals("J07_CloseUpRitualTemple"))
		  MAUSL.PlaySound( MAUSoundType.FX, "Y_Front" );
		
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
        MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);		
	}
	
	public void J07_OnOpen_OnOpen()
	{
		// LaunchIntro runs as a coroutine because both scene branches must wait on fades, delays
		// and videos.
		StartCoroutine(LaunchIntro());
	}
	
	IEnumerator LaunchIntro()
	{
		// Any other loaded scene matches neither branch, and the coroutine finishes without doing
		// anything.
		if (MAUWorld.Instance.CurrentLoadedScene == "J07_CloseUpRitualTemple")
		{
			if (DEBUG_J07 == false)
			{
				// On a first visit the state goes from NotEntered to Entered before the video
				// plays, so every later open takes the short fade-in path instead.
				if ( MAUSL.CheckIncidentState("J07_CloseUpRitualTemple","NotEntered") )
				{
					MAUSL.PlaySound( MAUSoundType.Music, "Why" );
					MAUSL.SetIncident( "J07_CloseUpRitualTemple","Entered" );

					MAUSL.LockInputAndHideCursor();
					MAUWorld.Instance.Veil.FadeIn(2.0f);
					// The yield holds back the conversation load until the full-screen video
					// coroutine has finished.
					yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VJ_GinesUrsusFergus0", true));
					// Continuar la J07
					MAUSL.Conv_Load("Conv_J07_Altar");
					
					// Aqui bloqueada la escena. No poder salir
					MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
				}
				else
				{
					// On a return visit the veil fades in quickly and input comes back at once,
					// with no cutscene.
					MAUWorld.Instance.Veil.FadeIn(0.3f);
					MAUSL.UnlockInputAndShowCursor();
				}
			}
			else
			{
				MAUWorld.Instance.Veil.FadeIn(0.3f);
					MAUSL.UnlockInputAndShowCursor();				
			}
			
			// The animators are rebuilt from the saved incident, so reopening the scene shows
			// Fergus awake or asleep as he was left.
			if( MAUSL.CheckIncidentState("J07_Fergus","Awaken") )
			{
				FergusAnimator.SetBool("IsAwake", true);
				FergusCharAnimator.SetBool("IsAwake", true );
				FergusVPAnimator.SetBool("IsAwake", true );
			}
			else
			{
				FergusAnimator.SetBool("IsAwake", false);
				FergusCharAnimator.SetBool("IsAwake", false );
				FergusVPAnimator.SetBool("IsAwake", false );
			}

			// The autosave is skipped on the first activation and runs from the second on. For
			// example, a count of 1 skips it and a count of 2 saves.
			if (MAUSL.GetActivatedTimes("OnOpen") > 1) {
				MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
			}			
		}
		
		// -----------------------------------------------
		// -----------------------------------------------
		// -----------------------------------------------
		// -------------J07CloseUpRitualTempleEnd----------
		// -----------------------------------------------
		// -----------------------------------------------
		// -----------------------------------------------		
		else if ( MAUWorld.Instance.CurrentLoadedScene == "J07_CloseUpRitualTempleEnd")
		{
			// This is the ending scene. It records chapter progress first and then plays the outro
			// sequence with input locked.
			MAUSL.SetProgressIncident( "IP_ReturnFromJChapter" );
			MAUWorld.Instance.Veil.FadeIn(0.3f);
			MAUSL.LockInputAndHideCursor();
			// A 1.5-second wait runs after the 0.3-second fade, then every viewport is closed
			// before the outro video starts.
			yield return new WaitForSeconds(1.5f);
			yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
			// This clears the inventory lock that the TwoCut branch of
			// J07_Fergus_OnOpen_BootsLeatherStripesCapeInfoFreeFergus_2 sets before the ending
			// scene opens.
			MAUInventoryManager.Instance.Lock = false;
			
			MAUWorld.Instance.SoundController.reverbZone = reverb;
			
			// VJ_Outro0
			yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VJ_Outro0", true));
			
			MAUSL.PlaySound( MAUSoundType.Music, "Why_J_Outro", true, 2f );
			
			// The listener is registered before the conversation loads, so the close of that
			// conversation's viewports is what starts VJ_Outro1.
			MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, OnConvJ07_OutroClosed, true);
			MAUSL.Conv_Load("Conv_J07_Outro");
			MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
		}
	}
	
	/// <summary>
	/// This moves the outro chain on to the second video.
	/// </summary>
	bool OnConvJ07_OutroClosed(GameEvent gameEvent, object[] param)
	{		
		StartCoroutine(VJ_Outro1());
		return false;
	}
	
	/// <summary>
	/// This is the second outro step. It plays its video to the end, fades the temple ambient,
	/// counts the block as finished, and chains the Scarpetta conversation the same way the outro
	/// conversation was chained.
	/// </summary>
	IEnumerator VJ_Outro1()
	{
		yield return StartCoroutine(MAUSL.ShowVideoFullScreenConv_Coroutine("VJ_Outro1", true));
		
		FadeSounds();
		MAUAchievementsManager.IncrementIncident("BLOCK_J_FINISHED", 1);
		
		MAUMessaging.AddListener(GameEvent.ConversationViewportsClosed, Conv_J07_ScarpettaClosed, true);
		MAUSL.Conv_Load("Conv_J07_Scarpetta");
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}
	
	bool Conv_J07_ScarpettaClosed(GameEvent gameEvent, object[] param)
	{
		StartCoroutine(OutroToH01());
		return false;
	}
	
	/// <summary>
	/// This is the last step of the chain. The one-second wait outlasts the 0.3-second veil fade
	/// before the achievement counter goes up and the next scene opens.
	/// </summary>
	IEnumerator OutroToH01()
	{
		MAUSL.FadeSound(MAUSoundType.Music, "WhyScarpetta", 0f, 1f);

		MAUWorld.Instance.Veil.FadeOut(0.3f, 0.0f);		
		// Each conversation in the chain turned click-to-exit off on the shared conversation
		// controller, so it is turned back on here before leaving the scene.
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		
		yield return new WaitForSeconds(1f);
		
		MAUAchievementsManager.IncrementIncident("BLOCK_I_FINISHED", 1);

		MAUSL.OpenScene("H01_SellingNiou|0", true);
	}	
	
	public void J07_OnOpen_OnOpen_Enable_90()
	{	
	}
	
	void OnVideoGinesUrsusFergusEnds()
	{
		MAUWorld.Instance.LockInput = false;
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
	}
	public void J07_OnOpen_OnOpen_Enable_2()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_4()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_6()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_8()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_10()
	{
	}
	public void J07_OnOpen_OnOpen_Enable_12()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_14()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_16()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_18()
	{
	}
	


	public void J07_OnOpen_OnOpen_Enable_30()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_32()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_34()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_36()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_38()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_40()
	{
	}
	
	public void J07_OnOpen_OnOpen_Enable_42()
	{
	}
	
	//-	J07_AfterVJGinesUrsusFergus1 -----------------------
	//--------------------------------------------------
	public void J07_AfterVJGinesUrsusFergus1()
	{
	
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen()
	{
		
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen_Enable_2()
	{
				
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen_Enable_4()
	{
		
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen_Enable_6()
	{
		
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen_Enable_8()
	{
		
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen_Enable_10()
	{
		
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen_Enable_12()
	{
		
	}
	public void J07_AfterVJGinesUrsusFergus1_OnOpen_Enable_14()
	{
		
	}
	




	
	//-	J07_Boot -----------------------
	//--------------------------------------------------
	public void J07_Boot()
	{

	}
	public void J07_Boot_OnOpen()
	{
		
	}
	
	/// <summary>
	/// Phrase 2 is dropped while the boots have not been taken.
	/// </summary>
	public void J07_Boot_OnOpen_Enable_2()
	{
		if(MAUSL.CheckIncidentState("J00_Boots","NotTaken"))
			MAUSL.SkipDialogPhrase( new int[]{2});
	}
	/// <summary>
	/// Two text rows are inserted from another conversation. Only when the current row finishes
	/// does the follow-up open the Ubaldino viewport.
	/// </summary>
	public void J07_Boot_OnOpen_Enable_4()
	{
		MAUSL.InsertRowsTextOnly( "Conv", "A02_Guard","Lv5","Ch1", new int[]{4,5});
		MAUSL.ExecuteOnCurrentRowEnds(J07_Boot_OnOpen_Enable_4_Ends);
	}
	
	void J07_Boot_OnOpen_Enable_4_Ends()
	{
		MAUSL.OpenViewport("Ubaldino_VP", true, false, true);
	}
	
	public void J07_Boot_OnOpen_Enable_90()
	{	
		MAUSL.OpenViewport("Boot_VP", true, false, true);
	}
	
	/// <summary>
	/// Picking up a boot moves the boots state along: NotTaken goes to OneWhole, OneWhole to
	/// TwoWhole, and OneCut to TwoMixed. Any other state stays as it is, but the progress incident
	/// is set in every case. Input stays locked until the next viewport close animation ends.
	/// </summary>
	public void J07_Boot_Boot_Enable_90()
	{
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		if( MAUSL.CheckIncidentState("J00_Boots","NotTaken") )
		{
			MAUSL.SetIncident( "J00_Boots","OneWhole");
		}
		else if( MAUSL.CheckIncidentState("J00_Boots","OneWhole") )
		{
			MAUSL.SetIncident( "J00_Boots","TwoWhole");
		}
		else if( MAUSL.CheckIncidentState("J00_Boots","OneCut") )
		{
			MAUSL.SetIncident( "J00_Boots","TwoMixed");
		}
		MAUSL.SetProgressIncident( "JP_GetItemFergusBoot" );
	}

	/// <summary>
	/// The handler returns early while a conversation is showing or when the event carries no
	/// viewport. Otherwise it fades both Fergus loops without checking which viewport closed.
	/// </summary>
	bool OnViewportClosed(GameEvent gameEvent, object[] param)
    {
        if (MAUDialogManager.Instance.IsShowingConversation == true)
        {
            return false;
        }

        if (param.Length == 0 || param[0] == null)
        {
            return false;
        }

		MAUSL.FadeSound( MAUSoundType.FX, "FergusAwake" );
		MAUSL.FadeSound( MAUSoundType.FX, "FergusSleep" );

        return false;
    }
	
	/// <summary>
	/// This uses the same early-return guards as OnViewportClosed. It then starts the awake or
	/// sleeping loop that matches the saved Fergus state.
	/// </summary>
	bool OnViewportOpened(GameEvent gameEvent, object[] param)
    {
        if (MAUDialogManager.Instance.IsShowingConversation == true)
        {
            return false;
        }

        if (param.Length == 0 || param[0] == null)
        {
            return false;
        }
		
		MAUViewport3D vp = param[0] as MAUViewport3D;
		
		if(vp != null && vp.name.Equals("Character_FergusViewport") || vp.name.Equals("Fergus_VP") )
		{
			if( MAUSL.CheckIncidentState("J07_Fergus","Awaken") )
			{
				MAUSL.PlaySound( MAUSoundType.FX, "FergusAwake" );
				MAUSL.FadeSound( MAUSoundType.FX, "FergusAwake",0.2f, 1f );
			}
			else
			{
				MAUSL.PlaySound( MAUSoundType.FX, "FergusSleep" );
				MAUSL.FadeSound( MAUSoundType.FX, "FergusSleep",0.2f, 1f );
			}
		}
		
        return false;
    }
	
	
	//-	J07_Fergus ------------------
	//--------------------------------------------------
	public void J07_Fergus()
	{}
	/// <summary>
	/// The radish action stays enabled only while Fergus is asleep. The weapon action stays enabled
	/// while the combined use count is at most 2: counts 0, 1 and 2 enable it, and 3 disables it.
	/// </summary>
	public void J07_Fergus_OnOpen()
	{
		// Solo una vez
		MAUSL.HotspotActionEnabled("Radish", "Fergus_OnOpen", ! MAUSL.CheckIncidentState("J07_Fergus","Awaken")  );
		
		Dictionary<string, int> hotspotTimesActivated;
		MAUSL.HotspotActionEnabled("Crossbow|Handsaw|Quiver|Arrow", "Fergus_OnOpen", ( MAUSL.Item_GetUsedTimesWithMultiple( "Fergus_OnOpen", out hotspotTimesActivated, new string[] {"Crossbow", "Handsaw", "Quiver", "Arrow"} ) <= 2), false );

		if( MAUSL.CheckIncidentState("J07_Fergus","Awaken") )
		{
			MAUSL.EnableHotspot("Fergus_Eyes");
			MAUSL.PlaySound( MAUSoundType.FX, "FergusAwake");
		}
		else
		{
			MAUSL.DisableHotspot("Fergus_Eyes");
			MAUSL.PlaySound( MAUSoundType.FX, "FergusSleep");
		}
		
	}
	
	/// <summary>
	/// The overlay video plays only on the first activation. A 2-second timer and the end of the
	/// video each advance the dialog one row. On later opens, phrases 2 and 4 are skipped instead.
	/// </summary>
	public void J07_Fergus_OnOpen_Enable_2()
	{
		// Fergus recien  abierta la escena y primera que se abre
		// Para que no se repita el video VJ_FergusAlonso
		
		if( MAUSL.GetActivatedTimes("Fergus_OnOpen") == 1 )
		{
			MAUSL.LockInputAndHideCursor();
			MAUSL.OverlapVideoInViewport("VJ_FergusAlonso", true, OnVJ_FergusAlonsoEnds);
			StartCoroutine( GoToNextDialogRowDelayed(2.0f) );
		}
		else
		{
			MAUSL.SkipDialogPhrase( new int[] {2, 4});
		}
		
	}
	
	/// <summary>
	/// After the given delay, the dialog moves on one row, independent of any video callback.
	/// </summary>
	IEnumerator GoToNextDialogRowDelayed(float delay)
	{		
		yield return new WaitForSeconds(delay);
		MAUSL.GoToNextDialogRow();
	}
	
	/// <summary>
	/// When the Fergus video ends, the dialog advances and the input that
	/// J07_Fergus_OnOpen_Enable_2 locked is restored.
	/// </summary>
	void OnVJ_FergusAlonsoEnds()
	{
		MAUSL.GoToNextDialogRow();
		MAUSL.UnlockInputAndShowCursor();
	}
	
	
	
	public void J07_Fergus_OnOpen_Enable_4()
	{
	}

	/// <summary>
	/// The radish action is disabled before the 2-second wait starts, so it cannot be used again
	/// while the awakening runs.
	/// </summary>
	public void J07_Fergus_OnOpen_Radish_90()
	{
		if( ! MAUSL.CheckIncidentState("J07_Fergus","Awaken") )
		{
			MAUSL.HotspotActionEnabled("Radish", "Fergus_OnOpen", false); // Default banned value
			MAUSL.LockInputAndHideCursor();
			StartCoroutine(FergusAwaken());
		}
	}
	
	/// <summary>
	/// The Awaken incident and the animators are set only after the wake-up video has finished. The
	/// conversation loads last, so it sees the awake state.
	/// </summary>
	IEnumerator FergusAwaken()
	{
		yield return new WaitForSeconds(2.0f);
		MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.LockShowButtons(true);
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

		MAUInventoryManager.Instance.CurrentInventory.Show(false, 0.0f);
		yield return StartCoroutine( MAUSL.OverlapVideoInViewport_Coroutine("VJ_FergusAwakens", false));
		MAUSL.SetIncident( "J07_Fergus","Awaken" );

		FergusAnimator.SetBool("IsAwake", true);
		FergusCharAnimator.SetBool("IsAwake", true );
		FergusVPAnimator.SetBool("IsAwake", true );

		MAUSL.Conv_Load("Conv_J07_Fergus");
	}
	
	/// <summary>
	/// On the first combined use (count 1), phrases 2, 4 and 6 are kept. From the second use on,
	/// only phrases 4 and 6 are kept, and the action is disabled here as well.
	/// </summary>
	public void J07_Fergus_OnOpen_CrossbowHandsawQuiverArrow_2()
	{
		Dictionary<string, int> hotspotTimesActivated;
		if(	MAUSL.Item_GetUsedTimesWithMultiple( "Fergus_OnOpen", out hotspotTimesActivated, new string[] {"Crossbow", "Handsaw", "Quiver", "Arrow"} ) == 1 )
		{
			MAUSL.KeepPhrase( new int[] {2, 4, 6});	
		}
		else
		{
			// Solo puedes hacerlo una vez
			MAUSL.KeepPhrase( new int[] {4, 6});
			MAUSL.HotspotActionEnabled("Crossbow|Handsaw|Quiver|Arrow", "Fergus_OnOpen", false ); // Default banned value
		}
	}
	
	public void J07_Fergus_OnOpen_CrossbowHandsawQuiverArrow_4()
	{}
	
	public void J07_Fergus_OnOpen_CrossbowHandsawQuiverArrow_6()
	{}
	
	
	/// <summary>
	/// Phrase 2 is kept in every listed state, along with one phrase per state: TwoCut keeps 4,
	/// TwoMixed 6, TwoWhole 8, OneWhole 10 and OneCut 12. NotTaken matches no branch.
	/// </summary>
	public void J07_Fergus_OnOpen_Boots_2()
	{
		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
			MAUSL.KeepPhrase( new int[] {2, 4});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") )
			MAUSL.KeepPhrase( new int[] {2, 6});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
			MAUSL.KeepPhrase( new int[] {2, 8});	
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") )
			MAUSL.KeepPhrase( new int[] {2, 10});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneCut") )
			MAUSL.KeepPhrase( new int[]{2, 12});	
	}
	/// <summary>
	/// This runs at the end of a row. It closes the use-item windows and hides the question mark.
	/// </summary>
	void CloseItemsToUseOnRowEnds()
	{
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		MAUInventoryManager.Instance.UseWindowController.ShowQuestionMark = false;
	}
	
	public void J07_Fergus_OnOpen_Boots_4()
	{
	}
	
	/// <summary>
	/// The item windows close only after this row finishes, not when it starts.
	/// </summary>
	public void J07_Fergus_OnOpen_Boots_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_Boots_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_Boots_10()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_Boots_12()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_LeatherStripes_2()
	{
	}
	
	public void J07_Fergus_OnOpen_Cape_2()
	{
	}
	
	public void J07_Fergus_OnOpen_Cape_4()
	{
	}
	
	public void J07_Fergus_OnOpen_InfoFreeFergus_2()
	{
	}
	
	public void J07_Fergus_OnOpen_InfoFreeFergus_4()
	{
	}
	
	/// <summary>
	/// Each boots state keeps exactly one phrase. TwoMixed and TwoWhole share phrase 4, OneWhole
	/// keeps 6 and OneCut keeps 8.
	/// </summary>
	public void J07_Fergus_OnOpen_BootsLeatherStripes_2()
	{
		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
			MAUSL.KeepPhrase( new int[] {2});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") || MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
			MAUSL.KeepPhrase( new int[] {4});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") )
			MAUSL.KeepPhrase( new int[] {6});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneCut") )
			MAUSL.KeepPhrase( new int[] {8});
	}
	public void J07_Fergus_OnOpen_BootsLeatherStripes_4()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	public void J07_Fergus_OnOpen_BootsLeatherStripes_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	public void J07_Fergus_OnOpen_BootsLeatherStripes_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	/// <summary>
	/// Here OneWhole and OneCut share phrase 6, unlike the leather-stripes combination, which
	/// splits them.
	/// </summary>
	public void J07_Fergus_OnOpen_BootsCape_2()
	{
		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
			MAUSL.KeepPhrase( new int[] {2});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") || MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
			MAUSL.KeepPhrase( new int[] {4});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") || MAUSL.CheckIncidentState("J00_Boots","OneCut") )
			MAUSL.KeepPhrase( new int[] {6});
	}
	
	public void J07_Fergus_OnOpen_BootsCape_4()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	public void J07_Fergus_OnOpen_BootsCape_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	/// <summary>
	/// The queue is flushed before rows are inserted. TwoCut gets text-only rows from the Boots row
	/// and the combined row. The other states insert Boots rows 2 plus a state row, using the same
	/// mapping as J07_Fergus_OnOpen_Boots_2.
	/// </summary>
	public void J07_Fergus_OnOpen_BootsInfoFreeFergus_2()
	{
		MAUDialogManager.Instance.FlushQueue();
		
		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
		{
			MAUDialogManager.Instance.FlushQueue();
			MAUSL.InsertRowsTextOnly("J07", "Fergus", "OnOpen", "Boots", new int[]{2});
			MAUSL.InsertRowsTextOnly("J07", "Fergus", "OnOpen", "Boots&InfoFreeFergus", new int[]{2});
		}
		else
		{
			if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") )
				MAUSL.InsertRows("J07", "Fergus", "OnOpen", "Boots", new int[]{2,6});
			
			else if(MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
				MAUSL.InsertRows("J07", "Fergus", "OnOpen", "Boots", new int[]{2,8});
			
			else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") )
				MAUSL.InsertRows("J07", "Fergus", "OnOpen", "Boots", new int[]{2,10});
			
			else if(MAUSL.CheckIncidentState("J00_Boots","OneCut") )
				MAUSL.InsertRows("J07", "Fergus", "OnOpen", "Boots", new int[]{2,12});
		}
	}
	
	public void J07_Fergus_OnOpen_LeatherStripesCape_2()
	{

	}
	public void J07_Fergus_OnOpen_LeatherStripesCape_4()
	{
	}
	
	public void J07_Fergus_OnOpen_LeatherStripesInfoFreeFergus_2()
	{
	}
	
	public void J07_Fergus_OnOpen_LeatherStripesInfoFreeFergus_4()
	{
	}
	
	/// <summary>
	/// The queue is flushed, then the text-only row 2 from two combined rows is queued in order.
	/// </summary>
	public void J07_Fergus_OnOpen_CapeInfoFreeFergus_2()
	{
		MAUDialogManager.Instance.FlushQueue();
		
		MAUSL.InsertRowsTextOnly("J07", "Fergus", "OnOpen", "LeatherStripes&InfoFreeFergus", new int[]{2});
		MAUSL.InsertRowsTextOnly("J07", "Fergus", "OnOpen", "Cape&InfoFreeFergus", new int[]{2});
	}
	
	/// <summary>
	/// TwoCut keeps phrases 2 and 4, while every other listed state keeps 6 plus either 8 or 10.
	/// </summary>
	public void J07_Fergus_OnOpen_BootsLeatherStripesCape_2()
	{

		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
			MAUSL.KeepPhrase( new int[]{2,4});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") || MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
			MAUSL.KeepPhrase( new int[]{6,8});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") || MAUSL.CheckIncidentState("J00_Boots","OneCut") )
			MAUSL.KeepPhrase( new int[]{6,10});
	}
	public void J07_Fergus_OnOpen_BootsLeatherStripesCape_4()
	{
	}
	public void J07_Fergus_OnOpen_BootsLeatherStripesCape_6()
	{
	}
	public void J07_Fergus_OnOpen_BootsLeatherStripesCape_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds);
	}
	public void J07_Fergus_OnOpen_BootsLeatherStripesCape_10()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesInfoFreeFergus_2()
	{
		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
			MAUSL.KeepPhrase( new int[]{2,4});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") || MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
			MAUSL.KeepPhrase( new int[]{6,8});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") || MAUSL.CheckIncidentState("J00_Boots","OneCut") )
			MAUSL.KeepPhrase( new int[]{6,10});
	}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesInfoFreeFergus_4()
	{}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesInfoFreeFergus_6()
	{}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesInfoFreeFergus_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesInfoFreeFergus_10()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	
	public void J07_Fergus_OnOpen_BootsCapeInfoFreeFergus_2()
	{
		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
			MAUSL.KeepPhrase( new int[]{2,4});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") || MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
			MAUSL.KeepPhrase( new int[]{2,6});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") || MAUSL.CheckIncidentState("J00_Boots","OneCut") )
			MAUSL.KeepPhrase( new int[]{2,8});
		
	}
	public void J07_Fergus_OnOpen_BootsCapeInfoFreeFergus_4()
	{}
	
	public void J07_Fergus_OnOpen_BootsCapeInfoFreeFergus_6()
	{
MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_BootsCapeInfoFreeFergus_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_LeatherStripesCapeInfoFreeFergus_2()
	{}
	
	/// <summary>
	/// Only TwoCut locks the viewport buttons and the inventory and keeps phrase 4, whose row end
	/// leaves for the ending scene. The other states keep 6 or 8, which only close item windows.
	/// </summary>
	public void J07_Fergus_OnOpen_BootsLeatherStripesCapeInfoFreeFergus_2()
	{
		if(MAUSL.CheckIncidentState("J00_Boots","TwoCut") )
		{
			MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.LockShowButtons(true);
		  MAUInventoryManager.Instance.Lock = true;
		  MAUSL.KeepPhrase( new int[]{2, 4});
		}
		
		else if(MAUSL.CheckIncidentState("J00_Boots","TwoMixed") || MAUSL.CheckIncidentState("J00_Boots","TwoWhole") )
			MAUSL.KeepPhrase( new int[]{2,8});
		
		else if(MAUSL.CheckIncidentState("J00_Boots","OneWhole") || MAUSL.CheckIncidentState("J00_Boots","OneCut") )
			MAUSL.KeepPhrase( new int[]{2,6});
	}
	/// <summary>
	/// The scene switch waits for this row to finish, so its line plays out first.
	/// </summary>
	public void J07_Fergus_OnOpen_BootsLeatherStripesCapeInfoFreeFergus_4()
	{		
		MAUSL.ExecuteOnCurrentRowEnds( J07_Fergus_OnOpen_BootsLeatherStripesCapeInfoFreeFergus_4_Ends );
	}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesCapeInfoFreeFergus_4_Ends()
	{
		StartCoroutine( GoToJ07Ends() );
	}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesCapeInfoFreeFergus_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	public void J07_Fergus_OnOpen_BootsLeatherStripesCapeInfoFreeFergus_8()
	{
		MAUSL.ExecuteOnCurrentRowEnds( CloseItemsToUseOnRowEnds );
	}
	
	
	/// <summary>
	/// Input is locked and all viewports are closed before a 0.2-second pause, then the ending
	/// scene opens. The second argument passed to OpenScene is false, unlike the true passed in
	/// OutroToH01.
	/// </summary>
	IEnumerator GoToJ07Ends()
	{
		MAUSL.LockInputAndHideCursor();
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		
		yield return new WaitForSeconds(0.2f);
		MAUSL.OpenScene("J07_CloseUpRitualTempleEnd|0", false);
	}
	
	//-	J07_Fergus_Hair --- 
	//--------------------------------------------------
	public void J07_Fergus_Hair()
	{
	}
	
	public void J07_Fergus_Hair_Enable_2()
	{
	}
	
	
	//-	J07_Fergus_Eyes ------
	//--------------------------------------------------
	public void J07_Fergus_Eyes()
	{
	}
	
	/// <summary>
	/// The eyes info is granted only while it is still NotAvailable, and the grant waits for the
	/// current row to end.
	/// </summary>
	public void J07_Fergus_Eyes_Enable_2()
	{
		
		// Para que el segundo dialogo del fergus eyes no lo dispare posteriormente el radish
		if( MAUSL.CheckIncidentState("J00_InfoEyesFergus","NotAvailable") )
		{
			// Cuando termina la fila actual, para que de tiempo a que se cierre/abra el dialogo
			MAUSL.ExecuteOnCurrentRowEnds( GetInfoEyesFergus );
		}
	}
	
	/// <summary>
	/// Input stays locked until the inventory closes. Setting the incident to Available also stops
	/// J07_Fergus_Eyes_Enable_2 from granting it again.
	/// </summary>
	void GetInfoEyesFergus()
	{
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		
		MAUSL.SetIncident( "J00_InfoEyesFergus","Available" );
		MAUSL.SetProgressIncident( "JP_GetInfoFergusEyes" );
	}
	
	
	//-	J07_Fergus_Front ------
	//--------------------------------------------------
	public void J07_Fergus_Front()
	{
	}
	
	public void J07_Fergus_Front_Enable_2()
	{
		
	}
	
	
	//-	J07_Fergus_Dirt ------
	//--------------------------------------------------
	public void J07_Fergus_Dirt()
	{
	}
	
	public void J07_Fergus_Dirt_Enable_2()
	{

	}


	/// <summary>
	/// Both exit callbacks fade the temple ambient on the way out.
	/// </summary>
	public void J07_ExitJ01L()
	{
		FadeSounds();
	}
	
	public void J07_ExitJ01R()
	{
		FadeSounds();
	}
	
	/// <summary>
	/// This uses the same scene-name guard as J07_OnOpen, so only the ambient started there is
	/// faded.
	/// </summary>
	void FadeSounds()
	{
		if( SceneManager.GetActiveScene().name.Equals("J07_CloseUpRitualTemple") )
			MAUSL.FadeSound( MAUSoundType.FX, "Y_Front", 0f, 1f );
	}
	

	void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.InputModeChange, OnInputChange);
		MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
		MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);
    }

    /// <summary>
    /// The speed is recomputed whenever the input mode changes, so switching between gamepad and
    /// keyboard takes effect right away.
    /// </summary>
    bool OnInputChange(GameEvent gameEvent, object[] parameters)
    {
        SpeedAdjust();

        return false;
    }

	
    /// <summary>
    /// The speed is left untouched when there is no current player. Otherwise a gamepad gets 50 and
    /// any other input gets 25.
    /// </summary>
    void SpeedAdjust()
    {
		if (MAUWorld.Instance.CurrentPlayer != null)
        {

			if (MAUGamePad.Instance.GamepadEnabled)
            {
				MAUWorld.Instance.CurrentPlayer.MovementSpeed = 50.0f; 
			}
            else
            {
				MAUWorld.Instance.CurrentPlayer.MovementSpeed = 25.0f; // Non gamepad or keyboard
			}		
        }
    }
}
