/*
 * Scene handlers for level H02, called by the game's scripting layer. Opening the level locks
 * input, fades in, and after a delay shows paulineScreen and loads the laptop conversation.
 * Revealing the third coin set swaps the viewport-close listener from H02_Laptop to this class and
 * opens the TruthCoinSet hotspot; closing that viewport hands control back to H02_Laptop. Finding
 * the truth coin plays a video, and phrase 8 calls H02_Laptop's AfterCloseChest.
 */
using UnityEngine;
using System.Collections;

public class H02 : MonoBehaviour {

	public GameObject paulineScreen;
	
	public void H02_OnOpen() {
		
			MAUSL.LockInputAndHideCursor();
						// An OnOpen activation count of exactly 1 takes a 0.3 s fade and 2 s
						// delay; any other count records the progress incident, starts the music
						// and uses a 4 s fade and delay.
						if (MAUSL.GetActivatedTimes("OnOpen") == 1) {
								MAUWorld.Instance.Veil.FadeIn (0.3f);
								StartCoroutine (ShowConv (2f));
						} else {
								MAUSL.SetProgressIncident ("HP_BeginH02");
								MAUSL.PlaySound (MAUSoundType.Music, "H02_TimeOut", false, 0f);
								MAUWorld.Instance.Veil.FadeIn (4f);
								StartCoroutine (ShowConv (4f));
						}
	}

	/// <summary>
	/// Waits the given delay, activates paulineScreen, then after 2.5 s loads the conversation with
	/// click-to-exit disabled.
	/// </summary>
	IEnumerator ShowConv(float timeToEnterPauline){
		yield return new WaitForSeconds (timeToEnterPauline);
		paulineScreen.SetActive (true);	
		yield return new WaitForSeconds (2.5f);
		MAUSL.Conv_Load("Conv_H02_Laptop");
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}

	public void H02_OnOpen_OnOpen() {
	}	

	public void H02_AuctionChest(){

	}

	public void H02_AuctionChest_OnOpen(){
		
	}


	public void H02_AuctionChest_OnOpen_Enable_2() {
		// On activations after the first, dialog phrase 2 is skipped.
		if(MAUSL.GetActivatedTimes("AuctionChest_OnOpen")>1){
			MAUSL.SkipDialogPhrase(2);
		}
	}

	public void H02_AuctionChest_CoinSet1(){
		
	}
	
	public void H02_AuctionChest_CoinSet1_Enable_2() {
		
	}

	public void H02_AuctionChest_CoinSet2(){
		
	}
	
	public void H02_AuctionChest_CoinSet2_Enable_2() {
		
	}
	public void H02_AuctionChest_CoinSet3(){
		
	}
	
	public void H02_AuctionChest_CoinSet3_Enable_2() {
		StartCoroutine (OpenTruthCoinSet());
	}

	IEnumerator OpenTruthCoinSet (){
				// Detaches H02_Laptop's close handler so only OnTruthCointVPClosedByUser reacts
				// while the coin set viewport is open.
				MAUMessaging.RemoveListener (GameEvent.ViewportCloseAnimationEnds, GetComponent<H02_Laptop>().OnChestVPClosedByUser);
				MAUMessaging.AddListener (GameEvent.ViewportCloseAnimationEnds, OnTruthCointVPClosedByUser);
				// Waits one frame between the listener swap and opening the hotspot.
				yield return null;
				MAUSL.OpenHotspot ("TruthCoinSet", true);
		}

		/// <summary>
		/// Ignores closes of any other viewport. For TruthCoinSet_VP it unregisters itself and
		/// relaunches the chest view. If the truth coin was never activated, it also inserts text
		/// row 2 for TruthCoinSet OnOpen. Returns false in every case.
		/// </summary>
		bool OnTruthCointVPClosedByUser (GameEvent gameEvent, params object[] param)
		{
				var VP = param [0] as MAUViewport3D;
				if (VP != null) {
						if (VP.Name == "TruthCoinSet_VP") {
								MAUMessaging.RemoveListener (GameEvent.ViewportCloseAnimationEnds, OnTruthCointVPClosedByUser);
								GetComponent<H02_Laptop>().LaunchShowChest ();
								if (MAUSL.GetActivatedTimes("TruthCoinSet_TruthCoin")==0){
									MAUSL.InsertRowsTextOnly("H02","TruthCoinSet","OnOpen","Enable",new int[1]{2});
								}
						}
				}
				return false;
		}
	

	public void H02_AuctionChest_CoinSet4(){
		
	}
	
	public void H02_AuctionChest_CoinSet4_Enable_2() {
		
	}
	
	public void H02_TruthCoinSet(){
		
	}
	public void H02_TruthCoinSet_OnOpen(){
		
	}
	
	public void H02_TruthCoinSet_OnOpen_Enable_2() {
			MAUSL.SkipDialogPhrase(2);
	}
	
	public void H02_TruthCoinSet_TruthCoin(){
	}
	
	public void H02_TruthCoinSet_TruthCoin_Enable_2() {
		// Unregisters the close handler so a later close of the coin set viewport does not call
		// LaunchShowChest.
		MAUMessaging.RemoveListener (GameEvent.ViewportCloseAnimationEnds, OnTruthCointVPClosedByUser);
		MAUSL.SetAnimTrigger("Pauline","Find");
		MAUSL.SetIncident("H02_AuctionChest_TruthCoin", "Enable", false);
		MAUSL.OverlapVideoInViewport("VH_TruthCoin", false, null);
		// On repeat finds, SkipDialogPhrase is called with 2 and 4.
		if (MAUSL.GetActivatedTimes("TruthCoinSet_TruthCoin")>1){
			MAUSL.SkipDialogPhrase(2,4);
		}
		
	}
	
	public void H02_TruthCoinSet_TruthCoin_Enable_4() {
		
	}
	
	public void H02_TruthCoinSet_TruthCoin_Enable_6() {
		
	}
	
	public void H02_TruthCoinSet_TruthCoin_Enable_8() {
		StartCoroutine (GoToNextLevel ());
	}
	
	IEnumerator GoToNextLevel(){
		// Waits one frame before handing off to H02_Laptop.
		yield return null;
		GetComponent<H02_Laptop>().AfterCloseChest();
	}
}
