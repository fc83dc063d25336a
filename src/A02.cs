/*
 * Scripted handlers for the A02 dungeon scene. The opening handler locks teleport for the first
 * player, sets an idle animation, hides the cursor and fades the veil in. It plays the scene music
 * only on the first activation, then unlocks input. A second open handler records a one-time
 * incident and autosaves. The remaining bodies toggle a hotspot action from an incident state,
 * reuse rows from other entries, open and close a viewport around the keg steps, bump an
 * achievement counter, and choose which horn phrases play depending on earlier activation counts.
 */
using UnityEngine;

public class A02 : MonoBehaviour
{
	public void A02_OnOpen()
	{
		// Teleport is locked before the fade and the music, so the player cannot move while the
		// scene is being set up.
		MAUSceneSettings.Instance.PlayerOne.GetComponent<MAUPlayer>().LockTeleport(true);
		MAUSL.SetAnimState("JOHN_KID_DUNGEON", "Idle Normal", 0);
		MAUWorld.Instance.UIController.Cursor.Show(false);
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		// The music branch runs only when the OnOpen count is exactly 1. A count of 2 or more on
		// later visits skips it, so re-entering the scene does not restart the track.
		if (MAUSL.GetActivatedTimes("OnOpen") == 1)
		{
			MAUSL.PlaySound(MAUSoundType.Music, "A02_Ubaldino", false);
		}
		// This comes last so that input and the cursor, which was hidden above, return only after
		// the setup calls have been issued.
		MAUSL.UnlockInputAndShowCursor();
	}

	public void A02_OnOpen_OnOpen()
	{
		// Both checks are needed. Without the HasIncident guard on A02_VA_DemonJar_Seen, every
		// later open after A01_JarSwap would register the incident again.
		if (MAUSL.HasIncident("A01_JarSwap") && !MAUSL.HasIncident("A02_VA_DemonJar_Seen"))
		{
			MAUSL.RegisterIncident("A02_VA_DemonJar_Seen", new string[] { "True" });
		}
		// The autosave runs on every call, whether or not the incident branch was taken.
		MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
	}

	private void Start()
	{
	}

	public void A02_GuardNormal()
	{
	}

	public void A02_GuardNormal_OnOpen()
	{
		// The enabled flag is the negation of the check. When A01_Cloth is in state Bloody,
		// GuardNormal_Blood on Cloth is disabled; in any other state it is enabled.
		MAUSL.HotspotActionEnabled("Cloth", "GuardNormal_Blood", !MAUSL.CheckIncidentState("A01_Cloth", "Bloody"), false);
	}

	public void A02_GuardNormal_OnOpen_Enable_1()
	{
	}

	public void A02_GuardNormal_Scar()
	{
	}

	public void A02_GuardNormal_Scar_Enable_1()
	{
	}

	public void A02_GuardNormal_Scar_Enable_2()
	{
	}

	public void A02_GuardNormal_Scar_IronBar_1()
	{
	}

	public void A02_GuardNormal_Scar_IronBar_2()
	{
	}

	public void A02_GuardNormal_Scar_IronBar_3()
	{
	}

	public void A02_GuardNormal_Scar_IronBar_4()
	{
	}

	public void A02_GuardNormal_Scar_Boot_1()
	{
	}

	public void A02_GuardNormal_Scar_Toad_1()
	{
	}

	public void A02_GuardNormal_Mouth()
	{
	}

	public void A02_GuardNormal_Jar()
	{
	}

	public void A02_GuardNormal_Jar_Enable_1()
	{
	}

	public void A02_GuardNormal_Jar_Enable_2()
	{
	}

	public void A02_GuardNormal_Jar_Enable_3()
	{
	}

	public void A02_GuardNormal_Jar_JarCell_1()
	{
	}

	public void A02_GuardNormal_Jar_JarCell_2()
	{
	}

	public void A02_GuardNormal_Jar_Toad_1()
	{
	}

	public void A02_GuardNormal_Jar_Cloth_1()
	{
	}

	public void A02_GuardNormal_Blood()
	{
	}

	public void A02_GuardNormal_Blood_Enable_1()
	{
	}

	public void A02_GuardNormal_Blood_Cloth_1()
	{
	}

	public void A02_GuardNormal_Blood_Cloth_2()
	{
	}

	public void A02_GuardNormal_Blood_Ironbar_2()
	{
		// The iron bar used on the blood plays the Scar/IronBar rows instead of rows of its own.
		MAUSL.PlayRows("A02", "GuardNormal", "Scar", "IronBar");
	}

	public void A02_GuardPoisoned()
	{
	}

	public void A02_GuardPoisoned_OnOpen()
	{
	}

	public void A02_GuardPoisoned_Eye()
	{
	}

	public void A02_GuardPoisoned_Eye_Enable_1()
	{
	}

	public void A02_GuardPoisoned_Eye_Enable_2()
	{
	}

	public void A02_GuardPoisoned_Eye_Enable_3()
	{
	}

	public void A02_GuardPoisoned_Mouth()
	{
	}

	public void A02_GuardPoisoned_Jar()
	{
	}

	public void A02_GuardPoisoned_Jar_Enable_1()
	{
	}

	public void A02_GuardPoisoned_Blood()
	{
	}

	public void A02_Keg()
	{
	}

	public void A02_Keg_OnOpen()
	{
	}

	public void A02_Keg_OnOpen_Enable_1()
	{
	}

	public void A02_Keg_OnOpen_Enable_2()
	{
	}

	public void A02_Keg_OnOpen_JarCell_1()
	{
	}

	public void A02_Keg_OnOpen_JarCell_2()
	{
		// Opens the guard viewport partway through the JarCell steps. JarCell_6 later closes it
		// along with any other open viewport.
		MAUSL.OpenViewport("GuardConvViewport", true, false, true);
	}

	public void A02_Keg_OnOpen_JarCell_3()
	{
	}

	public void A02_Keg_OnOpen_JarCell_4()
	{
	}

	public void A02_Keg_OnOpen_JarCell_5()
	{
	}

	public void A02_Keg_OnOpen_JarCell_6()
	{
		MAUSL.CloseAllViewports();
		// The counter rises by one each time this final step runs, so repeating the keg sequence
		// keeps adding to it.
		MAUAchievementsManager.GetVariable("A02_USE_JARCELL_WITH_KEG").Value += 1;
	}

	public void A02_Upstairs()
	{
	}

	public void A02_Upstairs_OnOpen()
	{
	}

	public void A02_Upstairs_OnOpen_Enable_1()
	{
	}

	public void A02_IronMaiden()
	{
	}

	public void A02_IronMaiden_OnOpen()
	{
	}

	public void A02_IronMaiden_OnOpen_Enable_1()
	{
	}

	public void A02_IronMaiden_OnOpen_Enable_2()
	{
	}

	public void A02_IronMaiden_OnOpen_Toad_1()
	{
	}

	public void A02_IronMaiden_OnOpen_Toad_2()
	{
	}

	public void A02_IronMaiden_OnOpen_Boot_1()
	{
	}

	public void A02_Hood()
	{
	}

	public void A02_Hood_OnOpen()
	{
	}

	public void A02_Hood_OnOpen_Enable_1()
	{
	}

	public void A02_Hood_OnOpen_Enable_2()
	{
	}

	public void A02_Hood_OnOpen_Enable_3()
	{
	}

	public void A02_Hood_OnOpen_Enable_4()
	{
	}

	public void A02_Hood_Horns_Enable_1()
	{
		// The condition is true if Horns was activated more than once or HornRight at least once.
		// In that case phrases 1 and 3 are skipped.
		if (MAUSL.GetActivatedTimes("Hood_Horns") > 1 || MAUSL.GetActivatedTimes("Hood_HornRight") > 0)
		{
			MAUSL.SkipDialogPhrase(new int[] { 1, 3 });
		}
	}

	public void A02_Hood_HornRight_Enable_1()
	{
		if (MAUSL.GetActivatedTimes("Hood_Horns") > 1 || MAUSL.GetActivatedTimes("Hood_HornRight") > 0)
		{
			// Uses the same condition as the Horns handler. When it holds, only row 2 is passed to
			// PlayRows; otherwise all Horns/Enable rows play.
			MAUSL.PlayRows("A02", "Hood", "Horns", "Enable", new int[] { 2 });
		}
		else
		{
			MAUSL.PlayRows("A02", "Hood", "Horns", "Enable");
		}
	}

	public void A02_Hood_HornRight_Note_1()
	{
		// The HornRight note shares the Horns/Note rows.
		MAUSL.PlayRows("A02", "Hood", "Horns", "Note");
	}

	public void A02_Hood_Beak()
	{
	}

	public void A02_Hood_Beak_Enable_1()
	{
	}

	public void A02_Hood_Beak_Toad_1()
	{
	}

	public void A02_Hood_Beak_JarCell_JarGuard_1()
	{
	}

	public void A02_Hood_Beak_JarGuard_1()
	{
	}

	public void A02_Banner()
	{
	}

	public void A02_Banner_OnOpen()
	{
	}

	public void A02_Banner_OnOpen_Enable_1()
	{
	}

	public void A02_Banner_OnOpen_Enable_2()
	{
	}

	public void A02_Banner_OnOpen_Enable_3()
	{
	}

	public void A02_Banner_OnOpen_Enable_4()
	{
	}

	public void A02_Banner_OnOpen_Enable_5()
	{
	}

	public void A02_Banner_OnOpen_Enable_6()
	{
	}

	public void A02_Banner_OnOpen_Enable_7()
	{
	}

	public void A02_Banner_OnOpen_Enable_8()
	{
	}

	public void A02_ExitA01()
	{
	}

	public void A02_ExitA01_OnOpen()
	{
	}
}
