/*
 * Holds the handlers for this room's hotspots and dialog rows, named Room_Object_Action_Row. On
 * opening, the room either hands straight over to the chapter end or fades in and sets up the
 * player and the printer's BarringtonB hotspot from the incident states. Item pickups lock input
 * and register a handler for InventoryClosed that gives control back once the inventory closes.
 * Using the cartridge on the printer runs a chain of calls: the row ends, then Print, then the
 * printer video, then the inventory closes, and at each step incidents are set and input stays
 * locked. Leaving the room reverses the fade-in and the ambience.
 */
using UnityEngine;
using System.Xml.Serialization;
using tk2dRuntime.TileMap;

public class C04 : MonoBehaviour {
			
	public void C04_OnOpen(){
		// When the chapter-end incident is already "True", the normal room setup is skipped
		// entirely and only the chapter end runs.
		if(MAUSL.CheckIncidentState("C00_EndOfChapter", "True")){
			// Change to the next chapter
			GetComponent<C00>().RunEndOfChapter();
		}else{
			MAUWorld.Instance.Veil.FadeIn(0.3f);
			// Activate Custom Script to check when to enter screen
			if(MAUWorld.Instance.CurrentPlayerControl != 2){
				// Control is switched only if the player is not already on control 2.
				MAUWorld.Instance.ChangePlayerControl(2);
			}
			MAUWorld.Instance.CurrentPlayerGameObject.SetActive(true);
			// Active Hotspot of BarringtonB if Necessary
			if(MAUSL.CheckIncidentState("C00_Cartridge", "Lost") && MAUSL.CheckIncidentState("C00_BarringtonBJohn", "NotTaken")){
				// The Cartridge could be get and BarringtonB is not more inside the printer
				MAUSL.EnableHotspot("Printer_BarringtonB");
				MAUSL.EnableGameObject("BarringtonB_Inside");
			}else{
				MAUSL.DisableHotspot("Printer_BarringtonB");
				MAUSL.DisableGameObject("BarringtonB_Inside", false);				
			}
			MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_C04", 1f, 1f);
		}
	}

	public void C04_OnOpen_OnOpen(){
		// In the chapter-end case the queued opening dialog is flushed so it does not play over
		// the chapter change.
		if(MAUSL.CheckIncidentState("C00_EndOfChapter", "True")){
			MAUDialogManager.Instance.FlushQueue();
		}
	}
	
	public void C04_OnOpen_OnOpen_Enable_2(){
		// Check whether this is the first time the player enters to this room
		// and set the dialog position
		if(MAUSL.CheckIncidentState("C04_Screen", "NotEntered")){
			MAUSL.SetIncident("C04_Screen", "Entered", false);
			MAUSL.SetDialogPosition(120, 50);
		}else{
			MAUSL.SkipDialogPhrase(new[]{2,4,6});
		}
	}
	
	public void C04_OnOpen_OnOpen_Enable_4(){
		MAUSL.SetDialogPosition(120, 50);
	}
	
	public void C04_OnOpen_OnOpen_Enable_6(){
		MAUSL.SetDialogPosition(120, 50);
	}
	
	public void C04_Buffet(){
		
	}
	
	public void C04_Buffet_OnOpen(){
		
	}
	
	// Give item
	public void C04_Buffet_Pipe(){
		
	}
	
	public void C04_Buffet_Pipe_Enable_2(){
		
	}
		
	public void C04_Buffet_Pipe_Enable_90(){
		MAUSL.LockInputAndHideCursor();
		// The input locked above is released by this InventoryClosed handler after the pickup.
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Buffet_Pipe");
		MAUSL.SetProgressIncident("CP_GetItemPipe");
	}
	
	
	// Give item
	public void C04_Printer(){
	}
	
	public void C04_Printer_OnOpen(){
		
	}
	
	public void C04_Printer_OnOpen_Enable_2(){
		// There are three cases. If the cartridge is not "Lost", rows 2 and 3 are kept. If it is
		// "Lost" and B is "NotTaken", rows 4 and 6 are skipped. If B is already taken, the first
		// activation keeps rows 4 and 6 and later ones keep only row 4.
		if(!MAUSL.CheckIncidentState("C00_Cartridge", "Lost")){
			// Cartridge is in the printer
			MAUSL.KeepPhrase(new[]{2,3});
		}else{
			if(MAUSL.CheckIncidentState("C00_BarringtonBJohn", "NotTaken")){
				// B is still inside the printer
				MAUSL.SkipDialogPhrase(new[]{4, 6});
			}else{
				// B is not longer inside the printer
				if(MAUSL.GetActivatedTimes("Printer") == 1){
					// The first time, the player can interact with the printer. Skip additional line
					MAUSL.KeepPhrase(new[]{4,6});
				}else{
					// The second time, the player cannot interct with this printer, additional line is skipped
					MAUSL.KeepPhrase(new[]{4});				
				}
			}
		}
	}

	public void C04_Printer_OnOpen_Enable_3(){
		// This needs both states, and the incident is set to "Available" here, so the info is
		// handed out only once.
		if(MAUSL.CheckIncidentState("C00_InfoCartridge", "NotAvailable") && MAUSL.CheckIncidentState("C00_Cartridge", "NotTaken")){
			// Talk to B to get Info about the cartridge
			MAUSL.LockInputAndHideCursor();
			MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
			MAUSL.SetIncident("C00_InfoCartridge", "Available", false);
			MAUSL.SetProgressIncident("CP_GetInfoCartridge");		
		}
	}
	
	public void C04_Printer_OnOpen_Enable_4(){
		
	}
	
	public void C04_Printer_OnOpen_Enable_6(){
		
	}
	
	public void C04_Printer_Printer_Cartridge_90(){
		// Input stays locked from here until OnBarringtonBJohnOnInventory, and Print waits until
		// the current row has ended.
		MAUSL.LockInputAndHideCursor();
		MAUSL.ExecuteOnCurrentRowEnds(Print);
	}
	
	private void Print(){
		MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
		MAUSL.SetIncident("C00_Cartridge", "Lost", false);
		// Marking the cartridge "Lost" before the video is what lets C04_OnOpen enable the
		// BarringtonB hotspot later, unless B has been taken by then.
		MAUSL.OverlapVideoInViewport("VC_Printer", true, OnVC_PrinterEnds);
		// The string must match the method name. It fires after 5 seconds whatever the length of
		// the video.
		Invoke("HideCartridge", 5f);
	}
	
	private void HideCartridge(){
		MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
	}
	
	private void OnVC_PrinterEnds(){
		
		MAUSL.LockInputAndHideCursor();
		// The lock is applied again after the video, and the final unlock waits for the inventory
		// to close.
		MAUMessaging.AddListener(GameEvent.InventoryClosed, OnBarringtonBJohnOnInventory, true);
		MAUSL.SetIncident("C00_BarringtonBJohn", "Taken", false);
	}
	
	private bool OnBarringtonBJohnOnInventory(GameEvent gameEvent, object[] param) {
		MAUSL.CloseAllViewports();
		MAUSL.UnlockInputAndShowCursor();
		MAUSL.SetProgressIncident("CP_GetItemBarringtonB");
		return false;
	}
	
	public void C04_Printer_Printer_InfoCartridge_2(){
		
	}

	
	public void C04_Printer_BarringtonB(){
		// Normal Watch letter
	}
	
	public void C04_Printer_BarringtonB_Enable_2(){
		
	}
	
	/// <summary>
	/// Rows 4 and 6 bracket the capture object: it is shown at row 4 and hidden again at row 6.
	/// </summary>
	public void C04_Printer_BarringtonB_Enable_4(){
		MAUSL.EnableGameObject("TypeE_VideoCapture");
	}

	public void C04_Printer_BarringtonB_Enable_6(){
		MAUSL.DisableGameObject("TypeE_VideoCapture", false);
	}
	
	public void C04_Printer_BarringtonB_Enable_90(){
		
	}
	

	public void C04_Lamp(){

	}
	
	public void C04_Lamp_OnOpen(){

	}
	
	public void C04_Lamp_OnOpen_Enable_2(){
	
	}
	
	
	public void C04_Showcase(){
	}
	
	public void C04_Showcase_OnOpen(){
		// --Question 6
		MAUSL.HotspotActionEnabled("BoxC", "Showcase_TissuePapers", MAUSL.CheckIncidentState("C00_Box", "TakenEmpty"), false);
	}
	
	public void C04_Showcase_TissuePapers(){
	}
	
	public void C04_Showcase_TissuePapers_Enable_2(){
		// From the second activation on, row 90 is skipped, so the item is given only once. The
		// same rule applies to the cards.
		if(MAUSL.GetActivatedTimes("Showcase_TissuePapers") > 1){
			MAUSL.SkipDialogPhrase(new[]{90});
		}
	}
	
	public void C04_Showcase_TissuePapers_Enable_90(){
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Showcase_TissuePapers");
		MAUSL.SetProgressIncident("CP_GetItemTissuePaper");		
	}
	
	public void C04_Showcase_TissuePapers_PipeJohn_2(){
		// Only one of rows 2 and 4 is kept, depending on whether John's pipe is "TakenB".
		if(MAUSL.CheckIncidentState("C00_PipeJohn", "TakenB")){
			MAUSL.KeepPhrase(new[]{2});
		}else{
			MAUSL.KeepPhrase(new[]{4});
		}
		
	}
	
	public void C04_Showcase_TissuePapers_PipeJohn_4(){
	}

	
	public void C04_Showcase_TissuePapers_BoxC_2(){
	}
	
	public void C04_Showcase_TissuePapers_BarringtonBJohn_2(){
	}

	
	
	
	public void C04_Showcase_Cards(){
	}
	
	public void C04_Showcase_Cards_Enable_2(){
		if(MAUSL.GetActivatedTimes("Showcase_Cards") > 1){
			MAUSL.SkipDialogPhrase(new[]{90});
		}
	}
	
	public void C04_Showcase_Cards_Enable_90(){
		MAUSL.LockInputAndHideCursor();
		MAUMessaging.AddListener(GameEvent.InventoryClosed, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		MAUSL.GetItem("Showcase_Cards");
		MAUSL.SetProgressIncident("CP_GetItemCard");		
	}
	
	// Row from other rooms (BoxCPipeJohnTissuePaper are all)
	public void C04_Showcase_Cards_BoxCPipeJohnTissuePaper_2(){
	}
	
	// --Question #
	public void C04_Showcase_Brochures(){
			
	}
	
	public void C04_Showcase_Brochures_Enable_2(){
	}
	
	

	
	public void C04_Candelabrum(){
		
	}
	
	public void C04_Candelabrum_OnOpen(){
	}
	
	public void C04_Candelabrum_OnOpen_Enable_2(){
	}
	
	public void C04_Candelabrum_OnOpen_BoxCPipeJohnAntiqueCardTissuePaperBarringtonBJohnSDCardJohnCCartridgeSmartphoneCTokenC_2(){
	}
	
	
	public void C04_Shields(){
		
	}
	
	public void C04_Shields_OnOpen(){
	}
	
	public void C04_Shields_OnOpen_Enable_2(){
		// Random.Range with int bounds excludes the upper bound, so it returns 0 or 1. From the
		// second look on, the reply is a coin flip between row 2 and rows 4 and 6.
		if(MAUSL.GetActivatedTimes("Shields_OnOpen") > 1){
			// Random response after the second time.
			if(Random.Range(0, 2) == 0){
				MAUSL.KeepPhrase(new[]{2});
			}else{
				MAUSL.KeepPhrase(new[]{4,6});
			}
		}
	}
	
	public void C04_Shields_OnOpen_Enable_4(){

	}
	
	public void C04_Shields_OnOpen_Enable_6(){

	}
	
	public void C04_Shields_OnOpen_BoxC_2(){
	}
	
	public void C04_Shields_OnOpen_BarringtonBJohn_2(){
	}
	
	
	public void C04_ExitC03(){
		MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
		MAUSL.LockInputAndHideCursor();
		MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_C04", 0f, 1f);
		
	}
}
