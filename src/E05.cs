
/*
 * Scripts one scene. When the scene opens, it starts the blizzard ambience and fades in the veil.
 * It then branches on the stored "E05_Screen" incident to either run a first-visit sequence or
 * restore input and autosave. The public methods named E05_<hotspot>_<option>_<number> react to
 * conversation rows: they pick which phrases stay with KeepPhrase or SkipDialogPhrase, set
 * incident and progress states, grant items, and open or close viewports. Several steps are
 * deferred through MAUSL.ExecuteOnCurrentRowEnds or run as coroutines started on this component.
 * Timed sequences lock input first and, unless they change scene, unlock it when the coroutine
 * ends or when a one-off InventoryClosed listener fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

/// <summary>
/// Every coroutine here is started with this component's StartCoroutine, so it runs only while this
/// MonoBehaviour is active.
/// </summary>
public class E05 : MonoBehaviour
{
    /// <summary>
    /// FirstEnter uses this transform twice, first as the walk target and then as the point the
    /// player turns to face, so it must be assigned in the scene.
    /// </summary>
    public Transform dummyPosEzequiel;

	/// <summary>
	/// When true, E05_OnOpen skips both the first-visit and returning branches; it unlocks input
	/// and forces incident states for testing instead.
	/// </summary>
	private bool DEBUG_E05;

    public void E05_OnOpen()
    {
		// Raises the blizzard ambience with a 1.0 target and 1.0 duration; E05_ExitE03 later fades
		// the same sound toward 0.0.
		MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Ventisca", 1.0f, 1.0f);
		MAUSL.PanSound(MAUSoundType.Ambience, "Ambiente_Ventisca", 1.0f);
		
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		if (DEBUG_E05)
		{
			MAUSL.UnlockInputAndShowCursor();
			MAUSL.SetIncident("E05_Screen", "EnteredOnce", false);
			((MAUIncidentObject)MAUWorld.Instance.GetIncident("E00_InfoThiefTear")).__SetCurrentStatusDEBUG("Available");
			MAUSL.SetIncident("E05_Screen", MAUSL.CheckIncidentState("E05_Screen", "NotEntered") ? "EnteredOnce" : "EnteredMoreTimes", false);
		}
		else if (MAUSL.CheckIncidentState("E05_Screen", "NotEntered"))
		{
			// First visit only: input is locked and EnteredOnce is stored before the coroutine
			// starts, so opening the scene again takes the returning branch.
			MAUSL.PlaySound(MAUSoundType.Music, "E05_Ezequiel", false, 0);
			MAUSL.LockInputAndHideCursor();
			MAUSL.SetIncident("E05_Screen", "EnteredOnce", false);
			StartCoroutine(FirstEnter());
		}
		else
		{
			MAUSL.SetIncident("E05_Screen", "EnteredMoreTimes", false);

			// Only arrivals from E03_Corridor are moved to DummyEnterNextTimes; players coming
			// from any other scene keep their current position.
			if (MAUWorld.Instance.PreviousLoadedScene == "E03_Corridor")
            {
				MAUSL.Character_Goto("PLAYER", "DummyEnterNextTimes");
			}
			// Input is unlocked before the autosave, and the autosave happens only on returning
			// visits, never on the first one.
			MAUSL.UnlockInputAndShowCursor();
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
		}
    }

    public void E05_OnOpen_OnOpen()
	{

	}

    /// <summary>
    /// Each yield return StartCoroutine waits for the inner coroutine, so the player walks, then
    /// turns, and the conversation loads only after both finish. Input stays locked from E05_OnOpen
    /// throughout.
    /// </summary>
    IEnumerator FirstEnter()
	{
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyPosEzequiel));
		yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, dummyPosEzequiel));
		
		MAUSL.Conv_Load("Conv_E05_Ezequiel");
	}
	public void E05_Ezequiel()
	{

	}
	public void E05_Ezequiel_OnOpen()
	{

	}
	public void E05_Ezequiel_Ezequiel()
	{

	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibrary_2()
	{
	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibrary_4()
	{
	}
	public void E05_Ezequiel_Ezequiel_InfoGregorian_2()
	{
	}
	public void E05_Ezequiel_Ezequiel_InfoGregorian_4()
	{
	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibraryInfoGregorian_1()
	{
	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibraryInfoGregorian_2()
	{
		// Records that this combined info option has been completed, so later checks of
		// "E05_Ezequiel_InfoWinInfoGreg" see "Done".
		MAUSL.SetIncident("E05_Ezequiel_InfoWinInfoGreg", "Done", false);
	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibraryInfoGregorian_4()
	{
		// Opening the viewport is handed to ExecuteOnCurrentRowEnds rather than called here, so
		// the swap waits for the current row.
		MAUSL.ExecuteOnCurrentRowEnds(OpenEzequielViewport);
	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibraryInfoGregorian_6()
	{
	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibraryInfoGregorian_8()
	{
	}
	public void E05_Ezequiel_Ezequiel_InfoWindowsLibraryInfoGregorian_90()
	{

		MAUSL.LockInputAndHideCursor();
		// Input is locked here and never unlocked in GoToE07, because that sequence ends by
		// opening another scene.
		StartCoroutine(GoToE07());
	}

	/// <summary>
	/// Marks both info incidents "Lost" before leaving. Timing: closing viewports is followed by a
	/// 0.5 s wait, then a 1.0 s fade-out with a 2.0 s wait, so the scene opens about 2.5 s after
	/// the call.
	/// </summary>
	IEnumerator GoToE07()
	{
		MAUSL.SetIncident("E00_InfoWindowsLibrary", "Lost", false);
		MAUSL.SetIncident("E00_InfoGregorian", "Lost", false);

		// Close viewport
		MAUSL.CloseAllViewports();
		yield return new WaitForSeconds(0.5f);
		MAUWorld.Instance.Veil.FadeOut(1.0f);
		yield return new WaitForSeconds(2.0f);
		MAUSL.OpenScene("E07_Painting|0");
	}
	public void E05_Ezequiel_Ezequiel_ManyTypes_1()
	{
		MAUSL.SetIncident("E05_Ezequiel_ManyTypes", "Given", false);       

		// The incident is set immediately, while the viewport change is deferred to the end of the
		// row.
		MAUSL.ExecuteOnCurrentRowEnds(OpenEzequielViewport);
	}
	public void E05_Ezequiel_Ezequiel_ManyTypes_2()
	{
	}
	public void E05_Ezequiel_Ezequiel_ManyTypes_4()
	{        
	}
	public void E05_Ezequiel_Ezequiel_ManyTypes_6()
	{
	}
	public void E05_Ezequiel_Ezequiel_ManyTypes_90()
	{
		MAUSL.LockInputAndHideCursor();
		StartCoroutine(GoToE02());
	}

	/// <summary>
	/// Same pattern as GoToE07 but with a 2.0 s fade and a 3.0 s wait, about 3.5 s in all; the
	/// target string carries "|3" after the scene name.
	/// </summary>
	IEnumerator GoToE02()
	{
		MAUSL.CloseAllViewports();
		yield return new WaitForSeconds(0.5f);
		MAUWorld.Instance.Veil.FadeOut(2.0f);
		yield return new WaitForSeconds(3.0f);
		MAUSL.OpenScene("E02_Toribio|3");
	}
	public void E05_Ezequiel_Ezequiel_GlassesChiselPeriscopeMouldTypeE_2()
	{

	}

	public void E05_Ezequiel_Ezequiel_Reel_1()
    {
		OpenEzequielViewport();
	}

	/// <summary>
	/// Pausing the dialog manager stops the conversation from advancing while viewports are
	/// swapped; the coroutine clears the pause once the new viewport is open.
	/// </summary>
	void OpenEzequielViewport()
    {
		MAUSL.LockInputAndHideCursor();
		MAUDialogManager.Instance.Paused = true;
		StartCoroutine(OpenEzequielViewportCoroutine());
	}
	IEnumerator OpenEzequielViewportCoroutine()
    {

		// Total delay before input returns is 1.0 s, plus both viewport coroutines, plus 0.5 s
		// after the dialog is unpaused.
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(MAUSL.CloseViewportWithButtons_Coroutine());
		yield return StartCoroutine(MAUSL.OpenViewport_Coroutine("Ezequiel_VP", true, false, true));

		MAUDialogManager.Instance.Paused = false;		
		yield return new WaitForSeconds(0.5f);
		MAUSL.UnlockInputAndShowCursor();
	}

	void CloseEzequielViewport()
    {
		MAUSL.LockInputAndHideCursor();
		StartCoroutine(CloseEzequielViewportCoroutine());
	}
	/// <summary>
	/// Waits for every viewport to close, then reopens the Ezequiel hotspot and only afterwards
	/// gives input back.
	/// </summary>
	IEnumerator CloseEzequielViewportCoroutine()
    {
		yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		
		// Lets open Ezequiel
		MAUSL.OpenHotspot("Ezequiel", true);
		MAUSL.UnlockInputAndShowCursor();
	}
	public void E05_Ezequiel_Ezequiel_Reel_2()
	{          
	}
	public void E05_Ezequiel_Ezequiel_Reel_4()
	{
		MAUSL.ExecuteOnCurrentRowEnds(TakeInfoThreadGiuseppe);
	}

	/// <summary>
	/// Both paths end in CloseEzequielViewport. On the first take (state "NotAvailable"), the close
	/// is deferred to the next InventoryClosed event through a listener whose lambda returns false,
	/// like the other listeners here. On any later take, it closes at once.
	/// </summary>
	void TakeInfoThreadGiuseppe()
    {
		if (MAUSL.CheckIncidentState("E00_InfoThreadGiuseppe", "NotAvailable"))
		{
			MAUSL.BallonDialogHide();
			MAUSL.LockInputAndHideCursor();
			MAUMessaging.AddListener(GameEvent.InventoryClosed, (x, y) => { CloseEzequielViewport(); return false; }, true);
			// Switching the state away from "NotAvailable" is what routes later calls to the
			// immediate-close branch.
			MAUSL.SetIncident("E00_InfoThreadGiuseppe", "Available", false);
			MAUSL.SetProgressIncident("EP_GetInfoThread");
		}
		else
        {
			CloseEzequielViewport();
		}
		
	}

	public void E05_Ezequiel_Ezequiel_TypeE_1()
	{
		OpenEzequielViewport();
	}

	public void E05_Ezequiel_Ezequiel_TypeE_2()
	{
		MAUSL.ExecuteOnCurrentRowEnds(CloseEzequielViewport);
	}

	public void E05_Ezequiel_Eyes()
	{

	}
	/// <summary>
	/// Phrase choice, for example: if option 1,2 of "E05_Ezequiel" was never chosen, phrases 2 and
	/// 4 stay; otherwise phrase 6 stays while the glasses are "NotTaken", and phrase 8 once they
	/// are taken.
	/// </summary>
	public void E05_Ezequiel_Eyes_Enable_2()
	{        
		if (MAUSL.Conv_Option_GetChosenTimes("E05_Ezequiel", 1, 2) == 0)
		{
			MAUSL.KeepPhrase(new int[] { 2, 4 });
		}
		else if (MAUSL.CheckIncidentState("E00_Glasses", "NotTaken")) MAUSL.KeepPhrase(new int[] { 6 });

		else MAUSL.KeepPhrase(new int[] { 8 });
	}
	public void E05_Ezequiel_Eyes_Enable_4()
	{
		MAUSL.ExecuteOnCurrentRowEnds(E05_Ezequiel_Eyes_Enable_4_Ends);
	}

	/// <summary>
	/// Public so it can be passed as the end-of-row callback; it only records the progress
	/// incident.
	/// </summary>
	public void E05_Ezequiel_Eyes_Enable_4_Ends()
	{
		MAUSL.SetProgressIncident("EP_LookEzequielEyes");
	}

	public void E05_Ezequiel_Eyes_Enable_6()
	{
	}
	public void E05_Ezequiel_Eyes_Enable_8()
	{
	}
	public void E05_Ezequiel_Eyes_Glasses_2()
	{
	}
	/// <summary>
	/// Opens "Ezequiel_VP" at once and "EzequielViewport" after the row ends; the two names are
	/// distinct as written.
	/// </summary>
	public void E05_Ezequiel_Eyes_Glasses_4()
	{
		MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
		MAUSL.ExecuteOnCurrentRowEnds(E05_Ezequiel_Eyes_Glasses_4_Ends);       
	}

	void E05_Ezequiel_Eyes_Glasses_4_Ends()
    {
		MAUSL.OpenViewport("EzequielViewport", true, false, true);
	}

	public void E05_Ezequiel_Head()
	{

	}
	public void E05_Ezequiel_Head_Enable_2()
	{
	}
	public void E05_Ezequiel_Head_Enable_4()
	{
	}
	public void E05_Ezequiel_Belt()
	{

	}
	public void E05_Ezequiel_Belt_Enable_2()
	{

		// Phrase 8 is kept only when none of chisel, periscope and rope is still "NotTaken". For
		// example, with the chisel taken but the rope "NotTaken", phrases 2, 4 and 6 are kept.
		if (!MAUSL.CheckIncidentState("E00_Chisel", "NotTaken") && !MAUSL.CheckIncidentState("E00_Periscope", "NotTaken")
			&& !MAUSL.CheckIncidentState("E00_Rope", "NotTaken"))
		{
			MAUSL.KeepPhrase(new int[] { 8 });
		}
		else MAUSL.KeepPhrase(new int[] { 2, 4, 6 });
	}
	public void E05_Ezequiel_Belt_Enable_4()
	{
	}
	public void E05_Ezequiel_Belt_Enable_6()
	{
	}
	public void E05_Ezequiel_Belt_Enable_8()
	{
	}
	public void E05_Ezequiel_Socks()
	{

	}
	public void E05_Ezequiel_Socks_Enable_2()
	{
	}
	public void E05_Ezequiel_Socks_Enable_4()
	{
	}

	public void E05_Print()
	{

	}
	public void E05_Print_OnOpen()
	{

	}
	public void E05_Print_OnOpen_Enable_2()
	{
	}
	public void E05_Print_Paperholder()
	{

	}
	public void E05_Print_Paperholder_Enable_2()
	{
	}
	public void E05_Print_Inkplatten()
	{

	}
	public void E05_Print_Inkplatten_Enable_2()
	{
	}
	public void E05_Print_Typeplatten()
	{

	}
	public void E05_Print_Typeplatten_Enable_2()
	{
	}
	public void E05_Print_Typeplatten_TypeEMould_2()
	{
	}
	public void E05_Print_Typeplatten_ManyTypes_2()
	{

	}
	public void E05_Print_Lever()
	{

	}
	public void E05_Print_Lever_Enable_2()
	{
	}

	public void E05_Mono()
	{

	}
	public void E05_Mono_OnOpen()
	{

	}
	public void E05_Mono_OnOpen_Enable_2()
	{
		// Only when "Mono_OnOpen" has been activated exactly once does the player get phrase 2 and
		// the two-step viewport change; on any other count, phrase 4 is kept.
		if (MAUSL.GetActivatedTimes("Mono_OnOpen") == 1)
		{
			MAUSL.KeepPhrase(new int[] { 2 });
			MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
			MAUSL.ExecuteOnCurrentRowEnds(E05_Mono_OnOpen_Enable_2_Ends);
		}
		else MAUSL.KeepPhrase(new int[] { 4 });
	}

	void E05_Mono_OnOpen_Enable_2_Ends()
    {
		MAUSL.OpenViewport("Mono_VP", true, false, true);
	}
	public void E05_Mono_OnOpen_Enable_4()
	{
	}
	public void E05_Mono_Mono()
	{
	}
	public void E05_Mono_Mono_WhipRopeWhipRopeReelChiselPeriscope_2()
	{
	}

	public void E05_Workbench()
	{
	}
	public void E05_Workbench_OnOpen()
	{
	}
	public void E05_Workbench_OnOpen_Enable_2()
	{

	}
	public void E05_Workbench_OnOpen_Enable_4()
	{
	}
	public void E05_Workbench_Chisel()
	{

	}
	public void E05_Workbench_Chisel_Enable_2()
	{
	}
	public void E05_Workbench_Chisel_Enable_90()
	{

		// Input stays locked until the inventory closes, when the one-off listener calls
		// UnlockInputAndShowCursorOnEvent.
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Workbench_Chisel");
		MAUSL.SetProgressIncident("EP_GetItemChisel");
	}

	public void E05_ChimneyTools()
	{
	}
	public void E05_ChimneyTools_OnOpen()
	{
	}
	public void E05_ChimneyTools_OnOpen_Enable_2()
	{
		
	}
	public void E05_ChimneyTools_OnOpen_Enable_4()
	{
	}
	public void E05_ChimneyTools_String()
	{

	}
	public void E05_ChimneyTools_String_Enable_2()
	{
	}
	public void E05_ChimneyTools_String_Enable_90()
	{

		MAUSL.LockInputAndHideCursor();

		// Same grant pattern as the chisel, but GetItem runs before the unlock listener is
		// registered.
		MAUSL.GetItem("ChimneyTools_String");
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.SetProgressIncident("EP_GetItemRope");

	}

	public void E05_Window()
	{

	}
	public void E05_Window_OnOpen()
	{

	}
	public void E05_Window_OnOpen_Enable_2()
	{
		// Runs only after the glasses info has already been used on the window and the glasses are
		// still "NotTaken": it shows the glasses viewport and skips phrase 2.
		if (MAUSL.Item_GetUsedTimesWith("InfoGlassesWindow", "Window_OnOpen") > 0
			&& MAUSL.CheckIncidentState("E00_Glasses", "NotTaken"))
		{
			MAUSL.OpenViewport("WindowGlasses_VP", true, false, true);
			MAUSL.SkipDialogPhrase(new int[] { 2 });
		}
	}
	public void E05_Window_OnOpen_InfoGlassesWindow_2()
	{
		// Only the first use, when the used-with count is still 0, schedules OhTheGlasses at the
		// end of the row.
		if (MAUSL.Item_GetUsedTimesWith("InfoGlassesWindow", "Window_OnOpen") == 0)
		{
			MAUSL.ExecuteOnCurrentRowEnds(OhTheGlasses);
		}
	}

	void OhTheGlasses()
    {
		// Unlike the other OpenViewport calls here, this one passes false as the last argument.
		MAUSL.OpenViewport("WindowGlasses_VP", true, false, false);
		MAUSL.SetProgressIncident("EP_MultipleWindowInfoGlasses");
	}

	public void E05_Window_Glasses()
	{

	}
	public void E05_Window_Glasses_Enable_2()
	{
	}
	public void E05_Window_Glasses_Rope_2()
	{
	}
	public void E05_Window_Glasses_Rope_90()
	{
		MAUSL.LockInputAndHideCursor();
		StartCoroutine(GetGlasses());
	}

	IEnumerator GetGlasses()
	{
		// The incidents change only after the overlay video coroutine finishes; the
		// InventoryClosed listener is registered first, before the states are written.
		yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VE_GetGlasses"));

		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnInventoryClosed, true);

		MAUSL.SetIncident("E00_InfoGlassesWindow", "NotAvailable", false);
		MAUSL.SetIncident("E00_Glasses", "Taken", false);
	}

	/// <summary>
	/// Listener for the inventory closing after the glasses are taken: it restores input, closes
	/// all viewports and records progress; it returns false like the other listeners.
	/// </summary>
	bool OnInventoryClosed(GameEvent gameEvent, object[] param)
    {
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.CloseAllViewports();
		MAUSL.SetProgressIncident("EP_GetItemGlasses");
		return false;
	}

	public void E05_GrindingWheel()
	{

	}
	public void E05_GrindingWheel_OnOpen()
	{

	}
	public void E05_GrindingWheel_OnOpen_Enable_2()
	{
	}
	public void E05_GrindingWheel_OnOpen_Enable_4()
	{
	}
	public void E05_GrindingWheel_GrindingWheel()
	{

	}
	public void E05_GrindingWheel_GrindingWheel_SilverPlaque_2()
	{
		// Phrase 90, which starts the polishing, is kept only while the plaque is "TakenRough";
		// once it is "TakenPolished", this method keeps nothing.
		if (MAUSL.CheckIncidentState("E00_SilverPlaque", "TakenRough"))
		{
			MAUSL.KeepPhrase(new int[] { 90 });
		}
	}
	public void E05_GrindingWheel_GrindingWheel_SilverPlaque_90()
	{

		MAUSL.LockInputAndHideCursor();
		// The inventory is hidden during the video and shown again in GriderSilverPlaque.
		MAUInventoryManager.Instance.CurrentInventory.Show(false);
		StartCoroutine(GriderSilverPlaque());
	}

	IEnumerator GriderSilverPlaque()
	{
		// After the video, open use-with windows are closed before the inventory reappears, and
		// the plaque state moves from "TakenRough" to "TakenPolished".
		yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VE_GrinderSilverPlaque", true));
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		MAUInventoryManager.Instance.CurrentInventory.Show(true);
		MAUSL.SetIncident("E00_SilverPlaque", "TakenPolished", false);
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("EP_MultipleGrindingWheelSilverPlaque");
	}

	public void E05_GrindingWheel_GrindingWheel_Reel_2()
	{

	}
	public void E05_GrindingWheel_GrindingWheel_Compass_2()
	{

	}
	public void E05_GrindingWheel_GrindingWheel_Chisel_2()
	{
		// Shows Ezequiel's viewport for the row, then, when the row ends, closes use-with windows
		// and switches to the grinding wheel viewport.
		MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
		MAUSL.ExecuteOnCurrentRowEnds(E05_GrindingWheel_GrindingWheel_Chisel_2_Ends);
	}

	void E05_GrindingWheel_GrindingWheel_Chisel_2_Ends()
    {
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
		MAUSL.OpenViewport("GrindingWheel_VP", true, false, true);
	}

	public void E05_Table()
	{

	}
	public void E05_Table_OnOpen()
	{
	}
	public void E05_Table_OnOpen_Enable_2()
	{
	}
	public void E05_Table_OnOpen_Enable_4()
	{

		MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
		// Same two-step pattern: the Ezequiel viewport during the row, then the table viewport
		// once the row ends.
		MAUSL.ExecuteOnCurrentRowEnds(E05_Table_OnOpen_Enable_4_Ends);

	}

	void E05_Table_OnOpen_Enable_4_Ends()
    {
		MAUSL.OpenViewport("Table_VP", true, false, true);
	}

	public void E05_Table_Periscope()
	{
	}
	public void E05_Table_Periscope_Enable_2()
	{

	}
	public void E05_Table_Periscope_Enable_4()
	{
		MAUSL.OpenViewport("Ezequiel_VP", true, false, true);
	}
	public void E05_Table_Periscope_Enable_6()
	{
	}
	public void E05_Table_Periscope_Enable_8()
	{
	}
	public void E05_Table_Periscope_Enable_90()
	{

		// The table viewport is opened before the item is granted; input is unlocked by the
		// InventoryClosed listener.
		MAUSL.LockInputAndHideCursor();
		MAUSL.OpenViewport("Table_VP", true, false, true);
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Table_Periscope");
		MAUSL.SetProgressIncident("EP_GetItemPeriscope");
	}

	public void E05_ExitE03()
	{
		// Fades the blizzard ambience toward 0.0 over 1.0, undoing the 1.0 target set in
		// E05_OnOpen.
		MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Ventisca", 0.0f, 1.0f);
	}
}
