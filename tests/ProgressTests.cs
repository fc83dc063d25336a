/*
 * Checks progress incidents set through MAUSL. Setting the same one twice raises HighestProgress
 * once and sends a single ProgressIncidentChanged with its key and true. Setting one also starts
 * an autosave. Loaded on a new boot from the same folder, that save brings back plain incidents,
 * current and highest progress, and which progress incidents are reached.
 */
using System.Collections.Generic;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ReachingAProgressIncidentSendsProgressIncidentChangedAndRaisesHighestProgress()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		int before = MAUProgress.Instance.HighestProgress;
		List<object[]> sent = new List<object[]>();
		MAUMessaging.AddListener(GameEvent.ProgressIncidentChanged, (e, p) => { sent.Add(p); return false; }, MAUMessaging.Priority.Highest);

		MAUSL.SetProgressIncident("AP_GetItemBoot");
		// Setting an incident that is already reached sends nothing and adds no progress.
		MAUSL.SetProgressIncident("AP_GetItemBoot");

		Assert.Single(sent);
		Assert.Equal(new object[] { "AP_GetItemBoot", true }, sent[0]);
		Assert.Equal(before + 1, MAUProgress.Instance.HighestProgress);
		Assert.True(Host.RunUntil(() => !MAUSavedGamesManager.Instance.isSavingGame, 300)); // its autosave's thread ends before the next boot
	}

	[Fact]
	public void IncidentsAndProgressIncidentsSurviveAnAutosaveAndALoadFromItsFile()
	{
		string persistent = Game.BootToSlots();
		Game.PlaySlot1(true);
		MAUSL.RegisterIncident("A01_TestDoor", "Closed", "Open");
		MAUSL.SetIncident("A01_TestDoor", "Open");
		bool saved = false;
		MAUMessaging.AddListener(GameEvent.SavedGame, (e, p) => { saved = true; return false; });

		MAUSL.SetProgressIncident("AP_GetItemBoot");
		Assert.True(MAUSavedGamesManager.Instance.isSavingGame);
		Assert.True(Host.RunUntil(() => saved, 300), "the autosave was not written");
		int progress = MAUProgress.Instance.CurrentProgress;

		// BootToSlots returned the persistent folder, so booting again with it reads the save that
		// was just written.
		Game.BootToSlots(persistent);
		Game.PlaySlot1(false);
		Assert.Equal(progress, MAUProgress.Instance.HighestProgress);

		Assert.Equal("Open", MAUSL.GetCurrentIncidentState("A01_TestDoor"));
		Assert.Equal(progress, MAUProgress.Instance.CurrentProgress);
		Assert.Contains(MAUProgress.Instance.GetProgressIncidentsArray(), i => i.m_Key == "AP_GetItemBoot" && i.m_Reached);
		Assert.Contains(MAUProgress.Instance.GetProgressIncidentsArray(), i => i.m_Key == "AP_GetItemCloth" && !i.m_Reached);
	}
}
