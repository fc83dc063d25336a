using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using tk2dRuntime.TileMap;

/// <summary>
/// Handlers for C03_JohnPauline. Each enterToGive flag forces one Lv1 choice when the conversation
/// opens, and the row that ends that choice clears the flag.
/// </summary>
public class C03_JohnPauline : MonoBehaviour {
	
	public bool enterToGiveInfoSD;
	public bool enterToGivePipePauline;
	public bool enterToGiveSDCard;
	public bool enterToGiveCertificate;
	public bool enterToGiveInfoHammer;
	
	// This is called from Start() inside the MANUAL SECTION
	// Use this function for initialize values and use other
	// Awake-Like functions.
	public void Conv_C03_JohnPauline(){
		
	}
	
	// Conversation #0 OnOpen
	public void Conv_C03_JohnPauline_OnOpen(){
		
	}
	
	// OnOpen Condition Enable #2
	public void Conv_C03_JohnPauline_OnOpen_Enable_2() {
		MAUSL.UnlockInputAndShowCursor();
		// Only the first true flag is used, in this order: InfoSD, PipePauline, SDCard,
		// Certificate, InfoHammer. The choice numbers are not in that order (2, 6, 3, 8, 7). Rows
		// 1 and 2 of each choice are left out.
		if(enterToGiveInfoSD){
			MAUDialogManager.Instance.FlushQueue();
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "C03_JohnPauline", "Lv1", "Ch2", new int[]{1,2});
		}else if(enterToGivePipePauline){
			MAUDialogManager.Instance.FlushQueue();
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "C03_JohnPauline", "Lv1", "Ch6", new int[]{1,2});
		}else if(enterToGiveSDCard){
			MAUDialogManager.Instance.FlushQueue();
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "C03_JohnPauline", "Lv1", "Ch3", new int[]{1,2});
		}else if(enterToGiveCertificate){
			MAUDialogManager.Instance.FlushQueue();
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "C03_JohnPauline", "Lv1", "Ch8", new int[]{1,2});
		}else if(enterToGiveInfoHammer){
			MAUDialogManager.Instance.FlushQueue();
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRowsBut("Conv", "C03_JohnPauline", "Lv1", "Ch7", new int[]{1,2});
		}
	}
	
	// Rows of Level Lv1
	public void Conv_C03_JohnPauline_Lv1(){
		// Camera
		if(!MAUSL.CheckIncidentState("C00_Camera", "NotTaken")){
			MAUSL.Conv_RemoveOption("1");
		}
		
		// SD
		if(MAUSL.CheckIncidentState("C00_InfoSD", "NotAvailable") || MAUSL.CheckIncidentState("C00_InfoSD", "Lost")){
			MAUSL.Conv_RemoveOption("2");
		}
		if(!MAUSL.CheckIncidentState("C00_SDCardPauline", "TakenPics")){
			MAUSL.Conv_RemoveOption("3");
		}
		
		// Pipe B
		if(!MAUSL.CheckIncidentState("C00_PipePauline", "NotTaken")){
			MAUSL.Conv_RemoveOption("4");
		}
		// Option "5" is hidden before John has B, and also after John's B is Lost and Pauline's is
		// Taken, which is exactly the state GiveBToPauline leaves.
		if((MAUSL.CheckIncidentState("C00_BarringtonBJohn", "NotTaken")) || 
			(MAUSL.CheckIncidentState("C00_BarringtonBJohn", "Lost") && MAUSL.CheckIncidentState("C00_BarringtonBPauline", "Taken"))){
			MAUSL.Conv_RemoveOption("5");
		}
		
		// Option "6" shows only while PipePauline is TakenB or TakenFixed.
		if(!MAUSL.CheckIncidentState("C00_PipePauline", "TakenB") && !MAUSL.CheckIncidentState("C00_PipePauline", "TakenFixed")){
			MAUSL.Conv_RemoveOption("6");
		}
		
		if(MAUSL.CheckIncidentState("C00_InfoHammer", "NotAvailable")){
			MAUSL.Conv_RemoveOption("7");
		}
		
		if(!MAUSL.CheckIncidentState("C00_CertificatePauline", "Taken")){
			MAUSL.Conv_RemoveOption("8");
		}
	}
	
	// Pre-Condictions of Rows of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Enable_2(){
		
	}

    // Pre-Condictions and Text of the Row 1 of the Level Lv1
    public void Conv_C03_JohnPauline_Lv1_Ch1_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch1_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch1_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch1_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch2_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch2_2(){
		
	}

	public void Conv_C03_JohnPauline_Lv1_Ch2_4(){
		// Row 7 hands the card to Pauline, and row 90 exits the forced InfoSD path, so both sets
		// end in 90.
		if(MAUSL.CheckIncidentState("C00_SDCardJohn", "TakenNoPics")){
			// Card of Pauline has been used on the camera
			MAUSL.KeepPhrase(new int[]{4,6,7,90});			
		}else{
			// Card is blank
			MAUSL.KeepPhrase(new int[]{4,8,90});						
		}
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch2_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 7 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch2_7(){
		// The handover starts only after this row has finished playing.
		MAUSL.ExecuteOnCurrentRowEnds(GiveSDCardToPaulineOnRowEnds);
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch2_8(){
		
	}
	
	// Pre-Condictions and Text of the Row 90 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch2_90(){
		if(enterToGiveInfoSD){
			enterToGiveInfoSD = false;
			MAUSL.Conv_Exit();
		}
	}

	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch3_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch3_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch3_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch3_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 7 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch3_7(){
		MAUSL.BallonDialogHide();
		MAUSL.PauseDialogAndResumeWhenTakingObjectAnimationEnds();
		// Setting the flag here makes GiveSDCardToJohnOnRowEnds do the handover whenever row 7 is
		// reached, not only on the forced SDCard path. That method clears the flag again.
		enterToGiveSDCard = true;
		MAUSL.ExecuteOnCurrentRowEnds(GiveSDCardToJohnOnRowEnds);
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_2(){
		
	}
	
	public void Conv_C03_JohnPauline_Lv1_Ch4_4(){
		// Order matters. The Barrington check is reached only after PipeJohn has left NotTaken.
		// Both taken-pipe sets include row 12, which hands over the pipe without B.
		if(MAUSL.CheckIncidentState("C00_PipeJohn", "NotTaken")){
			// Not taken Pipe B from John
			MAUSL.KeepPhrase(new int[]{4,6});
		}else if(MAUSL.CheckIncidentState("C00_BarringtonBJohn", "Taken")){
			// Taken Barrington B
			MAUSL.KeepPhrase(new int[]{4,8,10,12,20,22,23});
		}else{
			// Taken Pipe B, but not Barrington B
			MAUSL.KeepPhrase(new int[]{4,8,10,12,14,16,18});
		}
	}
		
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_8(){
		
	}
	
	// Pre-Condictions and Text of the Row 10 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_10(){
		
	}
	
	// Pre-Condictions and Text of the Row 12 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_12(){
		MAUSL.ExecuteOnCurrentRowEnds(GivePipeNoBToPaulineOnRowEnds);
	}
	
	// Pre-Condictions and Text of the Row 14 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_14(){
		
	}
		
	// Pre-Condictions and Text of the Row 16 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_16(){
		
	}
	
	// Pre-Condictions and Text of the Row 18 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_18(){

	}
	
	// Pre-Condictions and Text of the Row 19 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_19(){

	}
	
	// Pre-Condictions and Text of the Row 20 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_20(){
		// Only the Barrington set contains row 20, so only that path gives B to Pauline.
		MAUSL.ExecuteOnCurrentRowEnds(GiveBToPaulineOnRowEnds);
	}
	
	// Pre-Condictions and Text of the Row 22 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_22(){
		
	}
	
	// Pre-Condictions and Text of the Row 23 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch4_23(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch5_1(){		
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch5_2(){					

	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch5_4(){					

	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch5_6(){					
	}
	
	// Pre-Condictions and Text of the Row 7 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch5_7(){
		// This path passes true so that the handover closes the conversation. The row 20 path
		// passes false.
		StartCoroutine(GiveBToPauline(true));
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_4(){
		// Row 11 in the second set hands the pipe to John, and row 90 exits the forced path. The
		// TakenB set ends at row 6, which exits instead.
		if(MAUSL.CheckIncidentState("C00_PipePauline", "TakenB")){
			// Player has taken fixed pipe, so not more questions are needed
			MAUSL.KeepPhrase(new int[]{4,6});
		}else{
			// needed questions are enabled
			MAUSL.KeepPhrase(new int[]{8,10,11,90});

		}
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_6(){
		// Exit is deferred until row 6 ends so that its phrase still plays.
		MAUSL.ExecuteOnCurrentRowEnds(Conv_C03_JohnPauline_Lv1_Ch6_6_Ends);
	}
	
	private void Conv_C03_JohnPauline_Lv1_Ch6_6_Ends(){
		if(enterToGivePipePauline){
			enterToGivePipePauline = false;
			MAUSL.Conv_Exit();
		}
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_8(){
		
	}
	
	// Pre-Condictions and Text of the Row 10 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_10(){
		
	}
	
	// Pre-Condictions and Text of the Row 11 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_11(){
		// Despite its name, this is called directly, so the handover starts at the beginning of
		// row 11, not at its end.
		GivePipeFixedBToJohnOnRowEnds();
	}
	
	// Pre-Condictions and Text of the Row 90 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch6_90(){
		if(enterToGivePipePauline){
			enterToGivePipePauline = false;
			MAUSL.Conv_Exit();
		}
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch7_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch7_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch7_4(){
		// Second is used to know how many times player asked for boxes and keys.
		// If Boris told John about a hammer, there is an additional line to delete
		if(MAUSL.Conv_Option_GetChosenTimes("C01_BorisJohn", 1, 2) == 0){
			// Boris did not say anything about the hammer to John			
			MAUSL.KeepPhrase(new int[]{4,6,11});
		}else{
			// Boris said something about the hammer. Delete question needed
			MAUSL.KeepPhrase(new int[]{4,8,10,11});
		}
	}
		
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch7_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch7_8(){
	}
	
	// Pre-Condictions and Text of the Row 10 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch7_10(){
		
	}
	
	// Pre-Condictions and Text of the Row 11 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch7_11(){
		// Row 11 ends both phrase sets, so the forced InfoHammer path always exits here.
		if(enterToGiveInfoHammer){
			enterToGiveInfoHammer = false;
			MAUSL.Conv_Exit();
		}
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch8_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch8_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch8_4(){
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch8_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 7 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch8_7(){
		// Called directly, so the handover starts with the row. It also clears
		// enterToGiveCertificate. No row in Ch8 calls Conv_Exit.
		GiveCertificateToJohnOnRowEnds();
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch9_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch9_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch10_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch10_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch10_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch10_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch10_8(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch11_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch11_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch11_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch11_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_8(){
		
	}
	
	// Pre-Condictions and Text of the Row 10 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_10(){
		
	}
	
	// Pre-Condictions and Text of the Row 12 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_12(){
		
	}
	
	// Pre-Condictions and Text of the Row 14 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_14(){
		
	}
	
	// Pre-Condictions and Text of the Row 16 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_16(){
		
	}
	
	// Pre-Condictions and Text of the Row 18 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_18(){
		
	}
	
	// Pre-Condictions and Text of the Row 20 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_20(){
		
	}
	
	// Pre-Condictions and Text of the Row 22 of the Level Lv1
	public void Conv_C03_JohnPauline_Lv1_Ch12_22(){
		
	}
	
	// Rows of Level Lv2
	public void Conv_C03_JohnPauline_Lv2(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch1_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch1_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch1_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch1_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch2_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch2_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch2_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch2_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch2_8(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch3_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch3_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch3_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch3_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch3_8(){
		
	}
	
	// Pre-Condictions and Text of the Row 10 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch3_10(){
		
	}
	
	// Pre-Condictions and Text of the Row 12 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch3_12(){
		
	}
	
	// Pre-Condictions and Text of the Row 1 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch4_1(){
		
	}
	
	// Pre-Condictions and Text of the Row 2 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch4_2(){
		
	}
	
	// Pre-Condictions and Text of the Row 4 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch4_4(){
		
	}
	
	// Pre-Condictions and Text of the Row 6 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch4_6(){
		
	}
	
	// Pre-Condictions and Text of the Row 8 of the Level Lv2
	public void Conv_C03_JohnPauline_Lv2_Ch4_8(){
		
	}
	
	public void GiveBToPaulineOnRowEnds(){
		StartCoroutine(GiveBToPauline(false));
	}
	/// <summary>
	/// The progress incident is set only after the give coroutine has finished.
	/// </summary>
	private IEnumerator GiveBToPauline(bool closeConversation){
		yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_BarringtonBJohn", "Lost", 
																"C00_BarringtonBPauline", "Taken",
																"VC_PaulineTakenLetterB_C03", "VC_JohnGivesPaulineLetterB_C03", false, closeConversation, 4));
		MAUSL.SetProgressIncident("CP_GiveBarringtonBToPauline");
	}
	
	public void GiveCertificateToJohnOnRowEnds(){
		enterToGiveCertificate = false;
		StartCoroutine(GiveCertificateToJohn());
	}
	private IEnumerator GiveCertificateToJohn(){
		yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_CertificatePauline", "Given", 
																"C00_CertificateJohn", "Taken",
																"VC_PaulineGivesJohnCertificate_C03", "VC_JohnTakenCertificate_C03", true, true, 4));
		// Needs a C00 component on this GameObject. The end-of-chapter check runs after the
		// certificate has changed hands.
		GetComponent<C00>().CheckEndOfChapter();
		MAUSL.SetProgressIncident("CP_GiveCertificateJohn");
	}

	
	public void GivePipeNoBToPaulineOnRowEnds(){
		StartCoroutine(GivePipeNoBToPauline());
	}
	private IEnumerator GivePipeNoBToPauline(){
		yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_PipeJohn", "Given", 
																"C00_PipePauline", "TakenNoB",
																"VC_PaulineTakenPipeNotB_C03", "VC_JohnGivesPaulinePipeNotB_C03", false, false, 4));
		MAUSL.SetProgressIncident("CP_GivePipeToPauline");
	}
	
	public void GivePipeFixedBToJohnOnRowEnds(){
		StartCoroutine(GivePipeToJohn());
	}
	private IEnumerator GivePipeToJohn(){
		yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_PipePauline", "Given", 
																"C00_PipeJohn", "TakenB",
																"VC_PaulineGivesPipeWithB_C03", "VC_JohnTakenPipeWithB_C03", true, true, 4));
		MAUSL.SetProgressIncident("CP_GivePipeToJohn");
	}

	public void GiveSDCardToPaulineOnRowEnds(){
		StartCoroutine(GiveSDCardToPauline());
	}
	private IEnumerator GiveSDCardToPauline(){
		// Set before the handover starts, so option "2" is already gone if Lv1 is rebuilt while
		// the handover plays.
		MAUSL.SetIncident("C00_InfoSD", "Lost", false);
		// Card of Pauline has been used on the camera
		yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_SDCardJohn", "Given", 
																"C00_SDCardPauline", "TakenNoPics",
																"VC_PaulineTakenSD_C03", "VC_JohnGivesPaulineSD_C03", false, true, 4));
		MAUSL.SetProgressIncident("CP_GiveSDCardToPauline");
	}
	
	public void GiveSDCardToJohnOnRowEnds(){
		// The guard makes the handover run at most once per set. Ch3_7 sets the flag, and it is
		// cleared right after the coroutine starts.
		if(enterToGiveSDCard){
			StartCoroutine(GiveSDToJohn());			
			enterToGiveSDCard = false;
		}
	}
	private IEnumerator GiveSDToJohn(){
		yield return StartCoroutine(MAUSL.Conv_GiveItemToPlayer("C00_SDCardJohn", "TakenPics", 
																"C00_SDCardPauline", "Given",
																"VC_PaulineGivesJohnSD_C03", "VC_JohnTakenSD_C03", true, true, 4));
		// Needs a C00 component on this GameObject. The check runs only after the card has changed
		// hands.
		GetComponent<C00>().CheckEndOfChapter();
		MAUSL.SetProgressIncident("CP_GiveSDCardToJohn");
	}
}
