/*
 * Runs script text through MAUScriptEngine and MAUSL and reads the effect back from incident
 * states, hotspot activation counts and the dialog queue. An incident starts in the first state it
 * was registered with.
 */
using Xunit;

public class ScriptingTests
{
	[Fact]
	public void ASetIncidentScriptLineChangesTheIncidentStateMAUSLAnswers()
	{
		Game.BootToSlots();
		MAUSL.RegisterIncident("T00_Door", "Closed", "Open");
		Assert.Equal("Closed", MAUSL.GetCurrentIncidentState("T00_Door"));

		// The state can be written quoted or bare; both forms appear in these tests.
		MAUScriptEngine.Instance.ExecuteScript("SETINCIDENT(T00_Door,\"Open\")");

		Assert.True(MAUSL.CheckIncidentState("T00_Door", "Open"));
		Assert.False(MAUSL.CheckIncidentState("T00_Door", "Closed"));
		Assert.Equal("Open", MAUSL.GetCurrentIncidentState("T00_Door"));
	}

	[Fact]
	public void GetActivatedTimesCountsAHotspotsOpeningsEvenAfterItIsRemoved()
	{
		Game.BootToSlots();
		Game.PlaySlot1(true);
		Assert.Equal(0, MAUSL.GetActivatedTimes("CorpseGround"));

		MAUSL.OpenHotspot("CorpseGround");
		Host.Frames(60);
		MAUSL.OpenHotspot("CorpseGround");
		Host.Frames(60);
		Assert.Equal(2, MAUSL.GetActivatedTimes("CorpseGround"));

		// The object is gone one frame after removal, but its activation count is kept.
		MAUSL.RemoveHotspot("CorpseGround");
		Host.Frames(1);
		Assert.Null(Host.Find("CorpseGround"));
		Assert.Equal(2, MAUSL.GetActivatedTimes("CorpseGround"));
	}

	[Fact]
	public void PlayRowsQueuesTheScriptRowsOfTheActionForTheDialogManager()
	{
		Game.BootToSlots();
		MAUDialogManager dialog = MAUDialogManager.Instance;
		Assert.Equal(0, dialog.DialogRowsCount);

		MAUSL.PlayRows("X90", "Move", "", "GamePad");
		// After both calls only one row is queued. PlayDialog takes it and empties the queue, and
		// its key is built from the arguments, where the empty third argument leaves a double
		// underscore.
		MAUSL.PlayRows("X90", "Move", "", "GamePad", 1);
		Assert.Equal(1, dialog.DialogRowsCount);

		dialog.PlayDialog();
		Assert.Equal("X90_Move__GamePad_2", dialog.CurrentDialogRow.Key);
		Assert.Equal("USE THE LEFT STICK TO WALK.", dialog.CurrentDialogRow.GetTranslatedText());
		Assert.Equal(0, dialog.DialogRowsCount);
	}

	[Fact]
	public void AOneLineIfEvaluatesItsConditionsAndAFailedIfNotLetsTheScriptGoOn()
	{
		Game.BootToSlots();
		MAUSL.RegisterIncident("T00_Door", "Closed", "Open", "Ajar");

		// HASINCIDENT is true for the registered door, so IF picks Open. IFOR needs only one true
		// condition, so the unregistered window does not stop it from picking Ajar.
		MAUScriptEngine.Instance.ExecuteScript("SETINCIDENT(T00_Door,IF(HASINCIDENT(T00_Door),Open,Closed))");
		Assert.Equal("Open", MAUSL.GetCurrentIncidentState("T00_Door"));

		MAUScriptEngine.Instance.ExecuteScript("SETINCIDENT(T00_Door,IFOR(HASINCIDENT(T00_Window),HASINCIDENT(T00_Door),Ajar,Open))");
		Assert.Equal("Ajar", MAUSL.GetCurrentIncidentState("T00_Door"));

		// GETVAR of an unknown variable answers NULL, which is no condition
		MAUScriptEngine.Instance.ExecuteScript("IF NOT GETVAR(T00_Unknown)\nENDIF\nSETINCIDENT(T00_Door,Closed)");
		Assert.Equal("Closed", MAUSL.GetCurrentIncidentState("T00_Door"));
	}
}
