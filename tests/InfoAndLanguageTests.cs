/*
 * Checks the localized message rows behind MAUInfoMsg. A YES_NO "Delete" message shows its English
 * text on the info dialog canvas and fires only the yes callback. Switching the LanguageManager to
 * "fr" sends exactly one ChangeLanguage event and makes the same row answer in French, uppercased.
 */
using Xunit;

public class InfoAndLanguageTests
{
	[Fact]
	public void TheDeleteMessageShowsItsRowForTheInputModeAndYesCallsBack()
	{
		Game.BootToSlots();
		int yes = 0, no = 0;

		MAUInfoMsg.ShowMessage("Delete", MAUDialogCanvasInfo.InfoType.YES_NO, () => yes++, () => no++);
		Host.Frames(5);

		Assert.True(MAUDialogCanvasInfo.isShowingInfoDialog);
		string screen = Commands.Screen();
		Assert.Contains("dialog Canvas_UI/InfoDialogCanvas", screen);
		Assert.Contains("\"DO YOU WANT TO DELETE THIS PROFILE? THE SAVED GAME WILL BE LOST.\"", screen);
		Assert.True(Host.Click("InfoDialogCanvas/buttonsYesNo/Yes"), screen);
		Host.Frames(2);

		Assert.Equal(1, yes);
		Assert.Equal(0, no);
	}

	[Fact]
	public void ChangingTheSubtitleLanguageMakesTheScriptAnswerInIt()
	{
		Game.BootToSlots();
		// The row is looked up by message name and then by input mode. The same object is asked
		// again after the switch, so its text is translated on each call and not fixed when it was
		// fetched.
		MAUScriptRow row = MAUInfoMsg.infoMsgRows["Delete"]["Mouse"];
		Assert.Equal("DO YOU WANT TO DELETE THIS PROFILE? THE SAVED GAME WILL BE LOST.", row.GetTranslatedText());
		int sent = 0;
		MAUMessaging.AddListener(GameEvent.ChangeLanguage, (e, p) => { sent++; return false; });

		MAUWorld.Instance.LanguageManager.CurrentLanguage = "fr";

		Assert.Equal(1, sent);
		Assert.Equal(MAULanguage.FRENCH, MAUWorld.Instance.LanguageManager.CurrentLanguageEnum);
		Assert.Equal("Voulez-vous supprimer ce profil ? La partie sauvegardée sera perdue.".ToUpper(), row.GetTranslatedText());
	}
}
