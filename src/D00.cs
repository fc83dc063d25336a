/*
 * Holds the handlers for this area's hotspots and dialog rows. Opening the box lid plays a video,
 * and when the video ends a flag is set. The next time the box is opened, Enable_2 reads that flag
 * once to skip row 2. The Baxter card shows one of two cached objects depending on its incident,
 * and the book counts how often it is looked at in an integer incident.
 */
using UnityEngine;
using System.Xml.Serialization;
using tk2dRuntime.TileMap;

public class D00 : MonoBehaviour {
	
	/// <summary>
	/// This flag is set only by OnVideoBoxFullEnds and is cleared by the first Enable_2 that reads
	/// it.
	/// </summary>
	private bool openingBoxDVieportAfterVideo;
		
	public void D00_CertificateJohnD(){
		
	}
	
	public void D00_CertificateJohnD_OnOpen(){
		
	}

	public void D00_CertificateJohnD_OnOpen_Enable_2(){
		
	}

	public void D00_BoxD(){
		
	}
	
	public void D00_BoxD_OnOpen(){
		
	}
	
	public void D00_BoxD_OnOpen_Enable_2(){
		if(openingBoxDVieportAfterVideo){
			openingBoxDVieportAfterVideo = false;
			MAUSL.SkipDialogPhrase(new[]{2});
		}
	}
	
	public void D00_BoxD_Lid(){
		
	}
		
	public void D00_BoxD_Lid_Enable_90(){
		MAUSL.LockInputAndHideCursor();
		MAUSL.OverlapVideoInViewport("VC_BoxFull", true, OnVideoBoxFullEnds);
	}
	
	private void OnVideoBoxFullEnds(){
		MAUSL.UnlockInputAndShowCursor();
		openingBoxDVieportAfterVideo = true;
	}
	
	// -- SDCardJohnD
	public void D00_SDCardJohnD(){
		
	}
	
	public void D00_SDCardJohnD_OnOpen(){
		
	}
	
	public void D00_SDCardJohnD_OnOpen_Enable_2(){

	}
	
	// TOKEN 4
	public void D00_TokenD(){
		
	}
	
	public void D00_TokenD_OnOpen(){
		
	}
	
	public void D00_TokenD_Y(){
		
	}
	
	public void D00_TokenD_Y_Enable_2(){
	}

	
	public void D00_TokenD_NYC(){
		
	}


	public void D00_TokenD_NYC_Enable_2(){
	}
	// END TOKEN
	
	// --BaxterCard
	public void D00_BaxterCard(){
		
	}
	
	public void D00_BaxterCard_OnOpen(){	
		
		// Both card objects are cached here, before Enable_2 switches between them.
		MAUSL.CacheGameObject("BaxterCardWithResin");
		MAUSL.CacheGameObject("BaxterCardWithoutResin");
		
	}
	
	// States: Clean -> Tapped(With resin) -> Tapped(Without resined)
	public void D00_BaxterCard_OnOpen_Enable_2(){
		// Just change object exactly where it is
		if(MAUSL.CheckIncidentState("D00_BaxterCard", "Taken")){
			MAUSL.EnableGameObject("BaxterCardWithoutResin");
			MAUSL.DisableGameObject("BaxterCardWithResin", false);
			MAUSL.KeepPhrase(new[]{2}); // delete fourth row		
		}else{
			MAUSL.EnableGameObject("BaxterCardWithResin");
			MAUSL.DisableGameObject("BaxterCardWithoutResin", false);
			MAUSL.KeepPhrase(new[]{4}); // delete second row		
		}
	}
	
	public void D00_BaxterCard_OnOpen_Enable_4(){
	}
	
	// --Atomizer
	public void D00_Atomizer(){
		
	}
	
	public void D00_Atomizer_OnOpen(){
		
	}
	
	public void D00_Atomizer_OnOpen_Enable_2(){
		
	}
	
	public void D00_Atomizer_OnOpen_TokenBaxterCardKatanaSmartphone_2(){
	}
	
	// --Katana
	public void D00_Katana(){
		
	}
	
	public void D00_Katana_OnOpen(){
	}
	
	public void D00_Katana_OnOpen_Enable_2(){
		
	}
	
	public void D00_Katana_OnOpen_Enable_4(){
	}	
	
	public void D00_Katana_OnOpen_Enable_6(){
	}	
	
	
	// -- Envelope (#7)
	public void D00_InfoEnvelope(){
		
	}
	
	public void D00_InfoEnvelope_OnOpen(){
		
	}
	
	public void D00_InfoEnvelope_OnOpen_Enable_2(){
		
	}
	
	// -- Book on the Floor (#9)
	public void D00_InfoBook(){
		
	}
	
	public void D00_InfoBook_OnOpen(){

	}
	
	public void D00_InfoBook_OnOpen_Enable_2(){
		var incidentLooked = MAUWorld.Instance.GetIncident("D00_InfoBookTimes") as MAUIncidentInteger;
		// If the incident is missing, nothing is skipped. Otherwise row 2 is dropped once the
		// returned count is above 2.
		if(incidentLooked != null && incidentLooked.IncrementValue(1) > 2){
			MAUSL.SkipDialogPhrase(new[]{2});
		}
	}
}
