using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void TheOpeningsAchievementUnlocksWhenItsVideoEndsAndIsStillUnlockedAfterANewBoot()
	{
		// The folder returned here is passed back to the second BootToSlots below, so the second
		// boot reads the files this game saved.
		string persistent = Game.BootToSlots();
		Game.PlaySlot1(true);
		Assert.True(Host.RunUntil(() => MAUSL.CheckIncidentState("A01_IntroVideoFinished", "True"), 600), "the opening video did not end");
		// Only the first achievement should be unlocked; the next one must stay locked, so the
		// video's end unlocks just the one.
		Assert.True(MAUAchievementsManager.GetAchievement("NEW_ACHIEVEMENT_1_0").isUnlocked);
		Assert.False(MAUAchievementsManager.GetAchievement("NEW_ACHIEVEMENT_1_1").isUnlocked);

		// the config is written with the next save, the one of the next progress point
		bool saved = false;
		// The listener is added before the progress incident is set, so the save that the incident
		// triggers cannot be missed.
		MAUMessaging.AddListener(GameEvent.SavedGame, (e, p) => { saved = true; return false; });
		MAUSL.SetProgressIncident("AP_GetItemBoot");
		Assert.True(Host.RunUntil(() => saved, 300), "the autosave was not written");

		// This boots again on the same folder; the same two checks then read the state that the
		// saved files restored.
		Game.BootToSlots(persistent);
		Assert.True(MAUAchievementsManager.GetAchievement("NEW_ACHIEVEMENT_1_0").isUnlocked);
		Assert.False(MAUAchievementsManager.GetAchievement("NEW_ACHIEVEMENT_1_1").isUnlocked);
	}

	[Fact]
	public void TheOpeningVideosSubtitlesShowInTurnAtTheirTimes()
	{
		Game.BootToSlots();
		List<string> shown = new List<string>();
		List<float> times = new List<float>();
		// The listener is added before PlaySlot1, so the subtitles from the very start of the
		// video are recorded.
		MAUMessaging.AddListener(GameEvent.DialogShowed, (e, p) =>
		{
			MAUViewportVideo video = MAUViewportManager.Instance.CurrentViewport as MAUViewportVideo;
			shown.Add(((MAUDialogCanvas)p[0]).name + ": " + ((MAUDialogCanvas)p[0]).text.text);
			// A value of -1 marks a subtitle shown while no video was playing, and the InRange
			// checks below would reject it.
			times.Add(video != null && video.VideoState == VideoState.Playing ? video.CurrentTime : -1f);
			return false;
		});

		Game.PlaySlot1(true);
		Assert.True(Host.RunUntil(() => MAUSL.CheckIncidentState("A01_IntroVideoFinished", "True"), 600), "the opening video did not end");

		Assert.True(shown.Count >= 2, "no subtitles");
		// the events file shows them at 0.2 s and 0.8 s of the video; the balloon takes a few frames to build
		Assert.Equal("GodDialogCanvas: SPAIN, 1481.", shown[0]);
		Assert.InRange(times[0], 0.2f, 0.8f);
		Assert.Equal("GodDialogCanvas: IN THE DUNGEONS OF THE HOLY INQUISITION...", shown[1]);
		Assert.InRange(times[1], 0.8f, 1.7f);
	}

	[Fact]
	public void OpeningAHotspotThatCountsMovesItsBlocksCounterOnce()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		MAUWorld.Instance.OpenScene("A02_Guard|5");
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "A02_Guard" && !MAUWorld.Instance.LockInput, 1500), "the guard's room did not open");
		Assert.Equal(0, MAUAchievementsManager.GetHotspotsActivatedInBlock("A"));

		// The same hotspot is opened twice: the block counter must still read 1 afterwards, so a
		// repeated open is not counted again.
		MAUHotspotManager.Instance.OpenHotspot(MAUHotspotManager.Instance.GetHotspot("GuardNormal"), true);
		MAUHotspotManager.Instance.OpenHotspot(MAUHotspotManager.Instance.GetHotspot("GuardNormal"), true);

		Assert.Equal(1, MAUAchievementsManager.GetHotspotsActivatedInBlock("A"));
		Assert.True(MAUAchievementsManager.ActivatedHotspots["A"]["A02_GuardNormal"]);
		// The scar's entry stays false, so only the opened hotspot's own key was set in block A.
		Assert.False(MAUAchievementsManager.ActivatedHotspots["A"]["A02_GuardNormal_Scar"]);
	}

	[Fact]
	public void AnAchievementWaitsForAllItsTargetsAfterAMetIncidentState()
	{
		Game.BootToSlots();
		Game.PlayToControl();
		// The first target is an incident state that PlayToControl has already met; the second
		// needs ALL_HOTSPOTS_BLOCK_A to be 1 or more.
		MAUAchievement both = new MAUAchievement { m_id = "T_BOTH", m_targets = new[] {
			new MAUAchievement.Target { m_incidentType = true, m_incident = ETypeIncident.UNDEFINED, m_name = "A01_IntroVideoFinished", m_string = "True" },
			new MAUAchievement.Target { m_name = "ALL_HOTSPOTS_BLOCK_A", m_value = 1, m_type = MAUAchievement.Target.TargetType.EqualOrMore } } };
		// This is false even though the incident target is met: the counter is still below 1.
		// Raising it from 0 to 1 satisfies EqualOrMore 1, and then it turns true.
		Assert.False(both.isReadyToUnlock);

		MAUAchievementsManager.GetVariable("ALL_HOTSPOTS_BLOCK_A").Value += 1;
		Assert.True(both.isReadyToUnlock);
	}
}
