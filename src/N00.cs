/*
 * Drives the inspection view for inventory items: two corkscrew sets, three boxes, and items whose
 * dialog rows depend on game state. For each corkscrew set, an incident string (Closed, OpenKnife
 * or OpenCork) holds the shared state. The OnOpen handler rebuilds the animator pose and hotspots
 * from that string, and the open and close coroutines move it to a new value once their animations
 * have played. The per-row Enable handlers read incidents, the loaded scene or activation counts
 * to keep, skip or insert dialog phrases, or they forward to the N04 tables with PlayRows. The
 * N00_UseAnyWineTool incident changes from No to Yes only once, so the extra Corkscrew/Knife row 2
 * is inserted only the first time any wine tool is used.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class N00 : MonoBehaviour
{
	/// <summary>
	/// These names are passed to GameObject.Find for caching and to MAUSL animation calls; the
	/// knife and cork parts have separate animators, driven by the KnifeOpened and CorkOpened
	/// bools.
	/// </summary>
	public string m_Corkscrew_Knife = "KnifeGO";
	public string m_Corkscrew_KnifeCC = "KnifeCC";
	public string m_Corkscrew_Cork = "CorkGO";
	public string m_Corkscrew_Protect = "ProtectGO";

	/// <summary>
	/// These names are the same as the first corkscrew set's but point at the second set's objects;
	/// the Pauline region uses them along with its own incident and hotspots.
	/// </summary>
	public string m_CorkscrewPauline_Knife = "KnifePaulineGO";
	public string m_CorkscrewPauline_KnifeCC = "KnifePaulineCC";
	public string m_CorkscrewPauline_Cork = "CorkPaulineGO";
	public string m_CorkscrewPauline_Protect = "ProtectPaulineGO";

	/// <summary>
	/// These names identify the box objects whose AbrirCaja bool is set once the viewport has
	/// finished opening.
	/// </summary>
	public string m_SmallBox = "SmallBox_Idle_Cerada";
	public string m_MediumBox = "MediumBox_Idle_Cerrada";
	public string m_BigBox = "BigBox_Idle_Cerrada";

#region Corkscrew
	/// <summary>
	/// Input stays locked and the dialog paused for the whole 1.3 s sequence (0.8 s of animation,
	/// then the sound, then 0.5 s). The incident changes only at the end, so the state never reads
	/// OpenKnife while the knife is still moving. Disabling the corkscrew hotspot keeps the cork
	/// side from opening while the knife is out.
	/// </summary>
	IEnumerator OpenKnifeCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_Corkscrew_Knife, "KnifeOpened", "B", "True");
		yield return new WaitForSeconds (0.8f);
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "N_ABRIR_HERRAM_NAVAJA_SUIZA");
		yield return new WaitForSeconds (0.5f);
		MAUSL.SetIncident ("N00_Corkscrew", "OpenKnife", false);
		MAUSL.DisableHotspot ("Corkscrew_Corkscrew_Item");
		MAUSL.DisableGameObject ("KnifeCC");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}
	/// <summary>
	/// This reverses OpenKnifeCoroutine in a single 1.0 s wait, then returns the incident to Closed
	/// and restores the corkscrew hotspot and KnifeCC object that the open step removed.
	/// </summary>
	IEnumerator CloseKnifeCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_Corkscrew_Knife, "KnifeOpened", "B", "False");
		yield return new WaitForSeconds (1.0f);
		MAUSL.SetIncident ("N00_Corkscrew", "Closed", false);
		MAUSL.EnableHotspot ("Corkscrew_Corkscrew_Item");
		MAUSL.EnableGameObject ("KnifeCC");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}
	/// <summary>
	/// The protect part animates before the cork, 0.8 s each (1.6 s in all); only then is the
	/// incident set to OpenCork and the knife hotspot disabled, so the knife and the cork are never
	/// open at the same time.
	/// </summary>
	IEnumerator OpenCorkscrewCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_Corkscrew_Protect, "CorkOpened", "B", "True");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetAnimParameter (m_Corkscrew_Cork, "CorkOpened", "B", "True");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetIncident ("N00_Corkscrew", "OpenCork", false);
		MAUSL.DisableHotspot ("Corkscrew_Knife_Item");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}
	/// <summary>
	/// The order is the mirror of opening: the cork closes first and then the protect part, so each
	/// part is back in place before the one that covers it moves.
	/// </summary>
	IEnumerator CloseCorkscrewCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_Corkscrew_Cork, "CorkOpened", "B", "False");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetAnimParameter (m_Corkscrew_Protect, "CorkOpened", "B", "False");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetIncident ("N00_Corkscrew", "Closed", false);
		MAUSL.EnableHotspot ("Corkscrew_Knife_Item");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}
#endregion CorkscrewHelpers

	void EnableDisableSugusCorkScrew()
	{
	}

	public void N00_Corkscrew()
	{

	}
	/// <summary>
	/// An activation count of exactly 1 means this is the first time the item is opened, so the
	/// four objects are looked up by name and cached only then. The rest of the method rebuilds the
	/// pose from the incident on every open: each part gets both its bool and a direct jump to the
	/// matching state, so the view appears already in place rather than playing the transition.
	/// </summary>
	public void N00_Corkscrew_OnOpen()
	{
		if (MAUSL.GetActivatedTimes ("Corkscrew_Item") == 1)
		{
			MAUWorld.Instance.CacheGameObject (GameObject.Find (m_Corkscrew_Knife));
			MAUWorld.Instance.CacheGameObject (GameObject.Find (m_Corkscrew_Cork));
			MAUWorld.Instance.CacheGameObject (GameObject.Find (m_Corkscrew_Protect));
			MAUWorld.Instance.CacheGameObject (GameObject.Find (m_Corkscrew_KnifeCC));
		}

		// In the Closed state all parts are shut, and both hotspots plus KnifeCC are active so
		// either tool can be opened next.
		if (MAUSL.CheckIncidentState ("N00_Corkscrew", "Closed"))
		{
			MAUSL.SetAnimParameter (m_Corkscrew_Knife, "KnifeOpened", "B", "False");
			MAUSL.SetAnimState (m_Corkscrew_Knife, "KnifeClosed", 0, 0.0f);
			MAUSL.SetAnimParameter (m_Corkscrew_Protect, "CorkOpened", "B", "False");
			MAUSL.SetAnimState (m_Corkscrew_Protect, "ProtectClosed", 0, 0.0f);
			MAUSL.SetAnimParameter (m_Corkscrew_Cork, "CorkOpened", "B", "False");
			MAUSL.SetAnimState (m_Corkscrew_Cork, "CorkClosed", 0, 0.0f);

			MAUSL.EnableHotspot ("Corkscrew_Corkscrew_Item");
			MAUSL.EnableHotspot ("Corkscrew_Knife_Item");
			MAUSL.EnableGameObject ("KnifeCC");
		}
		else if (MAUSL.CheckIncidentState ("N00_Corkscrew", "OpenCork"))
		{
			// In the OpenCork state the protect and cork parts are open and the knife is shut; the
			// knife hotspot and KnifeCC are off, as OpenCorkscrewCoroutine left them.
			MAUSL.SetAnimParameter (m_Corkscrew_Knife, "KnifeOpened", "B", "False");
			MAUSL.SetAnimState (m_Corkscrew_Knife, "KnifeClosed", 0, 0.0f);
			MAUSL.SetAnimParameter (m_Corkscrew_Protect, "CorkOpened", "B", "True");
			MAUSL.SetAnimState (m_Corkscrew_Protect, "ProtectOpened", 0, 0.0f);
			MAUSL.SetAnimParameter (m_Corkscrew_Cork, "CorkOpened", "B", "True");
			MAUSL.SetAnimState (m_Corkscrew_Cork, "CorkOpened", 0, 0.0f);

			MAUSL.EnableHotspot ("Corkscrew_Corkscrew_Item");
			MAUSL.DisableHotspot ("Corkscrew_Knife_Item");
			MAUSL.DisableGameObject ("KnifeCC");
		}
		else
		{
			// This branch handles OpenKnife and any other incident value: the knife is open and
			// the cork parts are shut, and only the knife hotspot stays usable so the knife can be
			// closed.
			MAUSL.SetAnimParameter (m_Corkscrew_Knife, "KnifeOpened", "B", "True");
			MAUSL.SetAnimState (m_Corkscrew_Knife, "KnifeOpened", 0, 0.0f);
			MAUSL.SetAnimParameter (m_Corkscrew_Protect, "CorkOpened", "B", "False");
			MAUSL.SetAnimState (m_Corkscrew_Protect, "ProtectClosed", 0, 0.0f);
			MAUSL.SetAnimParameter (m_Corkscrew_Cork, "CorkOpened", "B", "False");
			MAUSL.SetAnimState (m_Corkscrew_Cork, "CorkClosed", 0, 0.0f);

			MAUSL.DisableHotspot ("Corkscrew_Corkscrew_Item");
			MAUSL.EnableHotspot ("Corkscrew_Knife_Item");
			MAUSL.DisableGameObject ("KnifeCC");
		}
	}

	public void N00_Corkscrew_Knife()
	{

	}
	/// <summary>
	/// This handler toggles the knife: Closed opens it, and any other state runs the close
	/// coroutine, which returns the incident to Closed.
	/// </summary>
	public void N00_Corkscrew_Knife_Enable_1()
	{
		if (MAUSL.CheckIncidentState ("N00_Corkscrew", "Closed"))
		{
			StartCoroutine (OpenKnifeCoroutine ());
		}
		else
		{
			StartCoroutine (CloseKnifeCoroutine ());
		}
	}
	/// <summary>
	/// The phrase choice depends on the scene and the incident. In a scene whose name contains N06,
	/// a Closed corkscrew skips 2, 4, 6 and 8. An open one keeps 2, 4 and 6 on the first wine-tool
	/// use (flipping the flag to Yes), and keeps 2 and 4 after that. In any other scene only phrase
	/// 8 is kept.
	/// </summary>
	public void N00_Corkscrew_Knife_Enable_2()
	{
		if (MAUWorld.Instance.CurrentLoadedScene.Contains ("N06"))
		{
			if (MAUSL.CheckIncidentState ("N00_Corkscrew", "Closed"))
			{
				MAUSL.SkipDialogPhrase (new int[]{2, 4, 6, 8});
			}
			else
			{
				if (MAUSL.CheckIncidentState ("N00_UseAnyWineTool", "No"))
				{
					MAUSL.SetIncident ("N00_UseAnyWineTool", "Yes", false);
					MAUSL.KeepPhrase (new int[]{2, 4, 6});
				}
				else
				{
					MAUSL.KeepPhrase (new int[]{2, 4});
				}
			}
		}
		else
		{
			MAUSL.KeepPhrase (new int[]{8});
		}
	}
	public void N00_Corkscrew_Knife_Enable_4()
	{
	}
	public void N00_Corkscrew_Knife_Enable_6()
	{

	}
	public void N00_Corkscrew_Knife_Enable_8()
	{

	}
	public void N00_Corkscrew_Corkscrew()
	{

	}
	/// <summary>
	/// Only the opening path registers EndOfRow1Corkscrew, so the one-time row insertion waits
	/// until the current dialog row has finished; closing registers nothing.
	/// </summary>
	public void N00_Corkscrew_Corkscrew_Enable_1()
	{
		if (MAUSL.CheckIncidentState ("N00_Corkscrew", "Closed"))
		{
			StartCoroutine (OpenCorkscrewCoroutine ());

			MAUSL.ExecuteOnCurrentRowEnds(EndOfRow1Corkscrew);
		}
		else
		{
			StartCoroutine (CloseCorkscrewCoroutine ());
		}
	}
	/// <summary>
	/// This has the same body as InsertRowCorkscrewEnable2FirstTime. Flipping the flag to Yes
	/// before inserting means a second call, from here or from the other wine-tool items, inserts
	/// nothing.
	/// </summary>
	void EndOfRow1Corkscrew()
	{
		if (MAUSL.CheckIncidentState ("N00_UseAnyWineTool", "No"))
		{
			MAUSL.SetIncident ("N00_UseAnyWineTool", "Yes", false);
			MAUSL.InsertRowsTextOnly ("Item", "Corkscrew", "Knife", "Enable", new int[]{2});
		}
	}
	/// <summary>
	/// Phrases 2 and 90 are skipped only while the incident still reads Closed; in any other state
	/// they play.
	/// </summary>
	public void N00_Corkscrew_Corkscrew_Enable_2()
	{
		if (MAUSL.CheckIncidentState ("N00_Corkscrew", "Closed"))
		{
			MAUSL.SkipDialogPhrase (new int[]{2, 90});
		}
	}
	/// <summary>
	/// This sets a flag on an A02_Guard component that must be on the same GameObject, then loads
	/// the Conv_A02_Guard conversation with input locked around the load.
	/// </summary>
	public void N00_Corkscrew_Corkscrew_Enable_90()
	{
		MAUSL.LockInputAndHideCursor ();
		GetComponent<A02_Guard> ().A01CorkscrewOpenActivated = true;
		MAUSL.Conv_Load ("Conv_A02_Guard");
		MAUSL.UnlockInputAndShowCursor ();
	}
#region OnOpen
	/// <summary>
	/// The Enable_1 handlers of Cap, WineStopper, FoilCutter and Spout all share this helper.
	/// Whichever wine tool is used first while the flag is No inserts row 2 of
	/// Item/Corkscrew/Knife/Enable; every later use finds Yes and does nothing.
	/// </summary>
	void InsertRowCorkscrewEnable2FirstTime()
	{
		if (MAUSL.CheckIncidentState ("N00_UseAnyWineTool", "No"))
		{
			MAUSL.SetIncident ("N00_UseAnyWineTool", "Yes", false);
			MAUSL.InsertRowsTextOnly ("Item", "Corkscrew", "Knife", "Enable", new int[]{2});
		}
	}
	public void N00_Cap()
	{

	}
	public void N00_Cap_OnOpen()
	{

	}
	public void N00_Cap_OnOpen_Enable_1()
	{
		InsertRowCorkscrewEnable2FirstTime ();
	}
	public void N00_Cap_OnOpen_Enable_6()
	{

	}
	public void N00_WineStopper()
	{

	}
	public void N00_WineStopper_OnOpen()
	{

	}
	public void N00_WineStopper_OnOpen_Enable_1()
	{
		InsertRowCorkscrewEnable2FirstTime ();
	}
	public void N00_WineStopper_OnOpen_Enable_2()
	{

	}
	public void N00_FoilCutter()
	{

	}
	public void N00_FoilCutter_OnOpen()
	{

	}
	public void N00_FoilCutter_OnOpen_Enable_1()
	{
		InsertRowCorkscrewEnable2FirstTime ();
	}
	public void N00_FoilCutter_OnOpen_Enable_2()
	{

	}
	public void N00_Spout()
	{

	}
	public void N00_Spout_OnOpen()
	{

	}
	public void N00_Spout_OnOpen_Enable_1()
	{
		InsertRowCorkscrewEnable2FirstTime ();
	}
	public void N00_Spout_OnOpen_Enable_2()
	{

	}
	public void N00_Spout_OnOpen_Enable_4()
	{

	}
	public void N00_SmallBox()
	{

	}
	/// <summary>
	/// Outside any scene whose name contains N04, the interior and hole hotspots are disabled, so
	/// the box can only be looked at. The listener defers the lid animation until the viewport's
	/// opening animation ends.
	/// </summary>
	public void N00_SmallBox_OnOpen()
	{
		if (MAUSL.GetActivatedTimes ("SmallBox_Item") == 1)
			MAUWorld.Instance.CacheGameObject (GameObject.Find (m_SmallBox));

		if (!MAUWorld.Instance.CurrentLoadedScene.Contains ("N04"))
		{
			MAUSL.DisableHotspot ("SmallBox_Interior_Item");
			MAUSL.DisableHotspot ("SmallBox_Hole_Item");
			MAUSL.DisableHotspot ("SmallBox_Hole2_Item");
		}

		MAUMessaging.AddListener (GameEvent.ViewportOpenAnimationEnds, SmallBoxOpens, true);
	}
	/// <summary>
	/// This sets the AbrirCaja bool on the small box; MediumBoxOpens and BigBoxOpens do the same
	/// for their boxes and also return false.
	/// </summary>
	bool SmallBoxOpens(GameEvent gameEvent, object[] param)
	{
		MAUSL.SetAnimParameter (m_SmallBox, "AbrirCaja", "B", "True");
		return false;
	}
	/// <summary>
	/// If the incident is 1Taken, phrase 2 is skipped in every scene; outside N04 the InfoHole rows
	/// are also inserted. With any other incident value, phrase 2 is kept.
	/// </summary>
	public void N00_SmallBox_OnOpen_Enable_2()
	{
		if (MAUSL.CheckIncidentState ("N00_SmallBox", "1Taken"))
		{
			if (MAUWorld.Instance.CurrentLoadedScene.Contains ("N04"))
			{
				MAUSL.SkipDialogPhrase (new int[]{2});
			}
			else
			{
				MAUSL.SkipDialogPhrase (new int[]{2});
				MAUSL.InsertRowsTextOnly ("N04", "AssembledBoxSmall", "OnOpen", "InfoHole");
			}
		}
		else
		{
			MAUSL.KeepPhrase (new int[]{2});
		}
	}
	/// <summary>
	/// These Info handlers play rows from the N04 AssembledBoxSmall table, so the box's text lives
	/// in one place.
	/// </summary>
	public void N00_SmallBox_OnOpen_InfoHole_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxSmall", "OnOpen", "InfoHole");
	}
	public void N00_SmallBox_OnOpen_InfoKeyN_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxSmall", "OnOpen", "InfoKeys");
	}

#region Interior_Enable
	public void N00_SmallBox_Interior()
	{

	}
	public void N00_SmallBox_Interior_Enable_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxSmall", "Interior", "Enable");
	}
	public void N00_SmallBox_Hole()
	{

	}
	public void N00_SmallBox_Hole_Enable_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxSmall", "Hole", "Enable");
	}
#endregion

	/// <summary>
	/// Hole2 reuses the Hole handler, so both hole hotspots play the same N04 Hole rows.
	/// </summary>
	public void N00_SmallBox_Hole2_Enable_90()
	{
		N00_SmallBox_Hole_Enable_90 ();
	}
	public void N00_MediumBox()
	{

	}
	/// <summary>
	/// Unlike the small box, this handler does not check the scene and leaves every hotspot
	/// enabled; it only caches the box on first open and defers the lid animation.
	/// </summary>
	public void N00_MediumBox_OnOpen()
	{
		if (MAUSL.GetActivatedTimes ("MediumBox_Item") == 1)
			MAUWorld.Instance.CacheGameObject (GameObject.Find (m_MediumBox));

		MAUMessaging.AddListener (GameEvent.ViewportOpenAnimationEnds, MediumBoxOpens, true);
	}
	bool MediumBoxOpens(GameEvent gameEvent, object[] param)
	{
		MAUSL.SetAnimParameter (m_MediumBox, "AbrirCaja", "B", "True");
		return false;
	}
	public void N00_MediumBox_OnOpen_InfoHole_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxMedium", "OnOpen", "InfoHole");
	}
	public void N00_MediumBox_OnOpen_InfoKeyN_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxMedium", "OnOpen", "InfoKeys");
	}

#region Interior_Enable
	public void N00_MediumBox_Interior()
	{

	}
	public void N00_MediumBox_Interior_Enable_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxMedium", "Interior", "Enable");
	}
	public void N00_MediumBox_Hole()
	{

	}
	public void N00_MediumBox_Hole_Enable_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxMedium", "Hole", "Enable");
	}
#endregion
	public void N00_MediumBox_Hole2_Enable_90()
	{
		N00_MediumBox_Hole_Enable_90 ();
	}
	public void N00_BigBox()
	{

	}
	/// <summary>
	/// This follows the same pattern as the medium box, with the BigBox object and the N04
	/// AssembledBoxBig rows.
	/// </summary>
	public void N00_BigBox_OnOpen()
	{
		if (MAUSL.GetActivatedTimes ("BigBox_Item") == 1)
			MAUWorld.Instance.CacheGameObject (GameObject.Find (m_BigBox));

		MAUMessaging.AddListener (GameEvent.ViewportOpenAnimationEnds, BigBoxOpens, true);
	}
	bool BigBoxOpens(GameEvent gameEvent, object[] param)
	{
		MAUSL.SetAnimParameter (m_BigBox, "AbrirCaja", "B", "True");
		return false;
	}
	public void N00_BigBox_OnOpen_InfoHole_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxBig", "OnOpen", "InfoHole");
	}
	public void N00_BigBox_OnOpen_InfoKeyN_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxBig", "OnOpen", "InfoKeys");
	}

#region Interior_Enable
	public void N00_BigBox_Interior()
	{

	}
	public void N00_BigBox_Interior_Enable_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxBig", "Interior", "Enable");
	}
	public void N00_BigBox_Hole()
	{

	}
	public void N00_BigBox_Hole_Enable_90()
	{
		MAUSL.PlayRows ("N04", "AssembledBoxBig", "Hole", "Enable");
	}
#endregion
	public void N00_BigBox_Hole2_Enable_90()
	{
		N00_BigBox_Hole_Enable_90 ();
	}
	public void N00_Wedge()
	{

	}
	public void N00_Wedge_OnOpen()
	{

	}
	/// <summary>
	/// This plays the Wedge rows from the N04 Door table rather than rows of its own.
	/// </summary>
	public void N00_Wedge_OnOpen_Enable_90()
	{
		MAUSL.PlayRows ("N04", "Door", "OnOpen", "Wedge");
	}
	public void N00_KeyN()
	{

	}
	public void N00_KeyN_OnOpen()
	{

	}
	/// <summary>
	/// The choice depends on whether the N05_John conversation has run: if it has never been
	/// activated, phrases 2 and 6 are kept, otherwise 4 and 6, so phrase 6 plays either way.
	/// </summary>
	public void N00_KeyN_OnOpen_Enable_2()
	{
		if ( MAUSL.Conv_GetActivatedTimes("N05_John") == 0 )
		{
			MAUSL.KeepPhrase (new int[]{2, 6});
		}
		else
		{
			MAUSL.KeepPhrase (new int[]{4, 6});
		}
	}
	public void N00_KeyN_OnOpen_Enable_4()
	{

	}
	public void N00_KeyN_OnOpen_Enable_6()
	{

	}
	public void N00_KeyN_OnOpen_Enable_90()
	{

	}
	public void N00_TabletN()
	{

	}
	public void N00_TabletN_OnOpen()
	{

	}
	public void N00_TabletN_OnOpen_Enable_2()
	{

	}
	public void N00_TabletN_OnOpen_Enable_4()
	{

	}
	public void N00_TabletN_OnOpen_Enable_6()
	{

	}
	public void N00_TabletN_OnOpen_Enable_8()
	{

	}
	public void N00_TabletN_OnOpen_Enable_10()
	{

	}
	public void N00_TabletN_OnOpen_Enable_12()
	{

	}
	public void N00_CoinN()
	{

	}
	public void N00_CoinN_OnOpen()
	{

	}
	/// <summary>
	/// The phrase alternates with the parity of the activation count: a count of 1 keeps phrase 4,
	/// a count of 2 keeps phrase 2, a count of 3 keeps phrase 4 again.
	/// </summary>
	public void N00_CoinN_OnOpen_Enable_2()
	{
		if (MAUSL.GetActivatedTimes ("CoinN_Item") % 2 == 0)
			MAUSL.KeepPhrase (new int[]{2});
		else
			MAUSL.KeepPhrase (new int[]{4});
	}
	public void N00_CoinN_OnOpen_Enable_4()
	{

	}
#endregion

#region Pauline Corkscrew
	/// <summary>
	/// The four Pauline coroutines repeat the timings and order of the first set, but write the
	/// N00_CorkscrewPauline incident and toggle the CorkscrewPauline hotspots and the
	/// KnifePaulineCC object.
	/// </summary>
	IEnumerator OpenKnifePaulineCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_CorkscrewPauline_Knife, "KnifeOpened", "B", "True");
		yield return new WaitForSeconds (0.8f);
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "N_ABRIR_HERRAM_NAVAJA_SUIZA");
		yield return new WaitForSeconds (0.5f);
		MAUSL.SetIncident ("N00_CorkscrewPauline", "OpenKnife", false);
		MAUSL.DisableHotspot ("CorkscrewPauline_Corkscrew_Item");
		MAUSL.DisableGameObject ("KnifePaulineCC");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}
	IEnumerator CloseKnifePaulineCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_CorkscrewPauline_Knife, "KnifeOpened", "B", "False");
		yield return new WaitForSeconds (1.0f);
		MAUSL.SetIncident ("N00_CorkscrewPauline", "Closed", false);
		MAUSL.EnableHotspot ("CorkscrewPauline_Corkscrew_Item");
		MAUSL.EnableGameObject ("KnifePaulineCC");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}
	IEnumerator OpenCorkscrewPaulineCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_CorkscrewPauline_Protect, "CorkOpened", "B", "True");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetAnimParameter (m_CorkscrewPauline_Cork, "CorkOpened", "B", "True");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetIncident ("N00_CorkscrewPauline", "OpenCork", false);
		MAUSL.DisableHotspot ("CorkscrewPauline_Knife_Item");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}
	IEnumerator CloseCorkscrewPaulineCoroutine ()
	{
		MAUSL.LockInputAndHideCursor ();
		MAUDialogManager.Instance.Paused = true;
		MAUSL.GodDialogHide ();

		MAUSL.SetAnimParameter (m_CorkscrewPauline_Cork, "CorkOpened", "B", "False");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetAnimParameter (m_CorkscrewPauline_Protect, "CorkOpened", "B", "False");
		yield return new WaitForSeconds (0.8f);
		MAUSL.SetIncident ("N00_CorkscrewPauline", "Closed", false);
		MAUSL.EnableHotspot ("CorkscrewPauline_Knife_Item");

		MAUSL.UnlockInputAndShowCursor ();
		MAUSL.ShowHotspotsUI ();
		MAUDialogManager.Instance.Paused = false;
	}

	public void N00_CorkscrewPauline()
	{

	}
	/// <summary>
	/// This has the same first-open caching and three-way pose rebuild as N00_Corkscrew_OnOpen, but
	/// it reads the N00_CorkscrewPauline incident, so the two sets keep their states apart.
	/// </summary>
	public void N00_CorkscrewPauline_OnOpen()
	{
		if(MAUSL.GetActivatedTimes("CorkscrewPauline_Item")==1)
		{
			MAUWorld.Instance.CacheGameObject(GameObject.Find(m_CorkscrewPauline_Knife));
			MAUWorld.Instance.CacheGameObject(GameObject.Find(m_CorkscrewPauline_Cork));
			MAUWorld.Instance.CacheGameObject(GameObject.Find(m_CorkscrewPauline_Protect));
			MAUWorld.Instance.CacheGameObject(GameObject.Find(m_CorkscrewPauline_KnifeCC));
		}
			
		if (MAUSL.CheckIncidentState ("N00_CorkscrewPauline", "Closed"))
		{
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Knife, "KnifeOpened", "B", "False" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Knife, "KnifeClosed", 0, 0.0f);
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Protect, "CorkOpened", "B", "False" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Protect, "ProtectClosed", 0, 0.0f);
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Cork, "CorkOpened", "B", "False" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Cork, "CorkClosed", 0, 0.0f);

			MAUSL.EnableHotspot("CorkscrewPauline_Corkscrew_Item");
			MAUSL.EnableHotspot("CorkscrewPauline_Knife_Item");
			MAUSL.EnableGameObject("KnifePaulineCC");
		}
		else if (MAUSL.CheckIncidentState ("N00_CorkscrewPauline", "OpenCork"))
		{
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Knife, "KnifeOpened", "B", "False" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Knife, "KnifeClosed", 0, 0.0f);
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Protect, "CorkOpened", "B", "True" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Protect, "ProtectOpened", 0, 0.0f);
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Cork, "CorkOpened", "B", "True" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Cork, "CorkOpened", 0, 0.0f);

			MAUSL.EnableHotspot("CorkscrewPauline_Corkscrew_Item");
			MAUSL.DisableHotspot("CorkscrewPauline_Knife_Item");
			MAUSL.DisableGameObject("KnifePaulineCC");
		}
		else
		{
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Knife, "KnifeOpened", "B", "True" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Knife, "KnifeOpened", 0, 0.0f);
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Protect, "CorkOpened", "B", "False" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Protect, "ProtectClosed", 0, 0.0f);
			MAUSL.SetAnimParameter(m_CorkscrewPauline_Cork, "CorkOpened", "B", "False" );
			MAUSL.SetAnimState(m_CorkscrewPauline_Cork, "CorkClosed", 0, 0.0f);

			MAUSL.DisableHotspot("CorkscrewPauline_Corkscrew_Item");
			MAUSL.EnableHotspot("CorkscrewPauline_Knife_Item");
			MAUSL.DisableGameObject("KnifePaulineCC");
		}			
	}
	public void N00_CorkscrewPauline_Knife()
	{

	}
	/// <summary>
	/// This toggles the Pauline knife from row 90: Closed opens it, and any other state closes it.
	/// </summary>
	public void N00_CorkscrewPauline_Knife_Enable_90()
	{
		if (MAUSL.CheckIncidentState ("N00_CorkscrewPauline", "Closed"))
		{
			StartCoroutine (OpenKnifePaulineCoroutine ());
		}
		else
		{
			StartCoroutine (CloseKnifePaulineCoroutine ());
		}
	}
	public void N00_CorkscrewPauline_Corkscrew()
	{

	}
	/// <summary>
	/// Unlike the first set's corkscrew handler, this toggle does not register an end-of-row
	/// callback or touch N00_UseAnyWineTool.
	/// </summary>
	public void N00_CorkscrewPauline_Corkscrew_Enable_90()
	{
		if (MAUSL.CheckIncidentState ("N00_CorkscrewPauline", "Closed"))
		{
			StartCoroutine (OpenCorkscrewPaulineCoroutine ());
		}
		else
		{
			StartCoroutine (CloseCorkscrewPaulineCoroutine ());
		}
	}
#endregion
#region Keys
	/// <summary>
	/// The handlers in the two Keys regions have empty bodies, so opening these items runs no code
	/// in this class.
	/// </summary>
	public void N00_InfoKeyN()
	{

	}
	public void N00_InfoKeyN_OnOpen()
	{

	}
	public void N00_InfoKeyN_OnOpen_Enable_2()
	{

	}
	public void N00_InfoHide()
	{

	}
	public void N00_InfoHide_OnOpen()
	{

	}
	public void N00_InfoHide_OnOpen_Enable_2()
	{

	}
	public void N00_InfoHole()
	{

	}
	public void N00_InfoHole_OnOpen()
	{

	}
	public void N00_InfoHole_OnOpen_Enable_2()
	{

	}
#endregion

#region Keys
	public void N00_RaddishN()
	{

	}
	public void N00_RaddishN_OnOpen()
	{

	}
	public void N00_RaddishN_OnOpen_Enable_2()
	{

	}
	public void N00_InfoTaupe()
	{

	}
	public void N00_InfoTaupe_OnOpen()
	{

	}
	public void N00_InfoTaupe_OnOpen_Enable_2()
	{

	}
#endregion
}
