/*
 * Restores and runs one scene from saved incident states. On open it sets Callum awake or asleep
 * and moves kegs from ground to cart to match "J05_KegsLeft"; each hotspot, item and row handler
 * then picks which dialog rows play. "J05_Callum" is the shared state: while it is "Awake",
 * Callum_Wipe keeps rescheduling itself, and using the flask on the cloth sets it to "Asleep",
 * plays a video and poses Callum asleep. Some handlers defer work with ExecuteOnCurrentRowEnds so
 * it runs after the spoken row.
 */
using UnityEngine;

public class J05 : MonoBehaviour {
	
	public GameObject[] KegsGround;
	public GameObject[] KegsCart;
	public GameObject[] KegsCartVP;
	public Animator CallumAnimController;
	public Animator CallumAnimControllerCartVP;
	public GameObject CallumHP;
	public MAUViewport3D CallumCharacterViewport;
	public Camera CallumSleepingCamera;
	
	#region J05
	/// <summary>
	/// Fades the veil in and frees the cursor first, then restores Callum and the kegs, and finally
	/// starts the ambience and unlocks input again.
	/// </summary>
	public void J05_OnOpen() {
		
		MAUWorld.Instance.Veil.FadeIn(.3f);
		MAUWorld.Instance.LockInput = false;
		MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
		
		if (MAUSL.CheckIncidentState("J05_Callum", "Awake")) {
			// The int overload of Random.Range excludes its maximum, so the first wipe comes after
			// 5 or 6 seconds.
			Invoke("Callum_Wipe", UnityEngine.Random.Range(5, 7));
		}
		else {
			SetCallumSleeps();
		}
	
		try {
			// Kegs from index 5 down to kegsLeft are moved to the cart, so the arrays need at
			// least six entries. Example: "3" gives kegsToRemove 2, so i runs 5, 4, 3. With "6"
			// the loop does not run, and with "0" all six move. Text that is not a number is
			// caught below and leaves every keg where the scene placed it.
			int kegsToRemove = int.Parse(MAUSL.GetCurrentIncidentState("J05_KegsLeft")) - 1;
			
			for (int i = 5; i > kegsToRemove; i--) {
			
				if (KegsGround[i].activeSelf) {
					KegsGround[i].SetActive(false);
				}
				
				if (!KegsCart[i].activeSelf) {
					KegsCart[i].SetActive(true);
				}		
				
				KegsCartVP[i].SetActive(true);
			}
			
		}
		catch (System.FormatException fe) {
			Debug.LogWarning(fe);
			Debug.LogError("J05 FORMAT EXCEPTION: For some reason J05_KegsLeft couldn't be parsed!");
		}
		
		MAUSL.PlaySound(MAUSoundType.Ambience, "Valle", false, 0f);
		MAUSL.UnlockInputAndShowCursor();
	}

	/// <summary>
	/// Shared by the not-awake open path and the end of the flask video, so both leave the same
	/// hitbox, animator flag and viewport camera.
	/// </summary>
	private void SetCallumSleeps() {
		CallumHP.transform.position = new Vector3(-8.8f, 1.65f, 24.88f);
		CallumHP.transform.localScale = new Vector3(4.1f, 3.6f, 1.5f);
		
		CallumAnimController.SetBool("IsSleeping", true);
		CallumCharacterViewport.SetCamera(CallumSleepingCamera);
	}
	
	
	public void J05_OnOpen_OnOpen() {
		MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
	}
	#endregion
	
	#region Callum
	
	/// <summary>
	/// The state is checked again on each call, so the chain stops once Callum is no longer awake.
	/// The next wipe is 15 to 29 seconds later.
	/// </summary>
	private void Callum_Wipe() {
		if (MAUSL.CheckIncidentState("J05_Callum", "Awake")) {
			CallumAnimController.SetTrigger("Wipe");
		
			Invoke("Callum_Wipe", UnityEngine.Random.Range(15, 30));
		}
	}
	
	public void J05_Callum() {
	}
	
	public void J05_Callum_OnOpen() {
		MAUSL.SkipDialogPhrase(new int[] {2} );
	}

	public void J05_Callum_OnOpen_Enable_2() {

	}

	public void J05_Callum_OnOpen_Flask_2() {

	}
	
	public void J05_Callum_OnOpen_CrossbowArrowQuiverHandsaw_2() {

	}
	
	public void J05_Callum_OnOpen_Radish_90() {
		MAUSL.PlayRows("J05", "Cart", "Cloth", "Radish", new int[] {2, 4} );
	}
		
	public void J05_Callum_Nose() {

	}
	
	public void J05_Callum_Nose_Enable_2() {
	}
	
	public void J05_Callum_Chest() {

	}
	
	public void J05_Callum_Chest_Enable_2() {

	}
	#endregion
	
	#region Cart
	public void J05_Cart() {

	}
	
	public void J05_Cart_OnOpen() {
		// The Flask action on the cloth stays enabled only while Callum is awake and the flask has
		// never been used with the cloth.
		MAUSL.HotspotActionEnabled("Flask", "Cart_Cloth", MAUSL.Item_GetUsedTimesWith("Flask", "Cart_Cloth", false) == 0 && MAUSL.CheckIncidentState("J05_Callum", "Awake"), false);
		// The cart viewport's own Callum animator has to mirror the state separately from the
		// scene animator.
		CallumAnimControllerCartVP.SetBool("IsSleeping", !MAUSL.CheckIncidentState("J05_Callum", "Awake"));
	}

	public void J05_Cart_Cloth() {
	}
	
	public void J05_Cart_Cloth_Enable_2() {
		if (MAUSL.CheckIncidentState("J05_Callum", "Awake")) {
			MAUSL.KeepPhrase(new int[] {2});
		}
		else {
			MAUSL.KeepPhrase(new int[] {4});
		}
	}
	
	public void J05_Cart_Cloth_Enable_4() {

	}
	
	/// <summary>
	/// Input stays locked and the dialog paused until the coroutine has played the video.
	/// </summary>
	public void J05_Cart_Cloth_Flask_1() {
				MAUSL.SkipDialogPhrase(new int[] {2} );
		
		MAUSL.LockInputAndHideCursor();
		MAUDialogManager.Instance.Paused = true;
		StartCoroutine(UseFlaskWithCloth());
	}
	
	public void J05_Cart_Cloth_Flask_2() {

	}
	
	/// <summary>
	/// The wipe timer is cancelled and the state set before any wait, so no Wipe trigger fires
	/// during the fade. The dialog is unpaused before the video, and the sleeping pose is applied
	/// only after the video coroutine returns.
	/// </summary>
	private System.Collections.IEnumerator UseFlaskWithCloth() {
		
		CancelInvoke("Callum_Wipe");
		MAUSL.SetIncident("J05_Callum", "Asleep");
		yield return new WaitForSeconds(2f);
		
		MAUSL.CloseAllItemToUseWithWindows();
		MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
		
		yield return new WaitForSeconds(.2f);
		
		MAUSL.CloseAllViewports();
		
		MAUWorld.Instance.Veil.FadeOut(0.5f, 0f);
		yield return new WaitForSeconds(1f);
		
		MAUDialogManager.Instance.Paused = false;
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VJ_ClothFlask", true, string.Empty, string.Empty, string.Empty));
		
		SetCallumSleeps();
		
		MAUSL.SetGOTransform("John_Iglesia", "DummyAfterCallumSleepVideo", true);
		
		//Veil reduced so the action of checking the cart but Callum is not awake doesn't see a flash
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		
		MAUSL.UnlockInputAndShowCursor();
		
		MAUSL.SetProgressIncident("JP_MultipleFlaskCloth");
	}
	
	public void J05_Cart_Cloth_Radish_2() {
		if (MAUSL.CheckIncidentState("J05_Callum", "Awake")) {
			MAUSL.KeepPhrase(new int[] {2});
		}
		else {
			MAUSL.KeepPhrase(new int[] {4});
		}
	}
	
	public void J05_Cart_Cloth_Radish_4() {

	}
	
	public void J05_Cart_Cloth_Arrow_2() {

	}
	
	public void J05_Cart_LeatherStripes() {

	}
	
	public void J05_Cart_LeatherStripes_Enable_2() {
		// Rows 2 and 4 play only while Callum is awake and the stripes are not "Lost". Otherwise
		// row 6 plays, whose handler gives the item.
		if (MAUSL.CheckIncidentState("J05_Callum", "Awake") && !MAUSL.CheckIncidentState("J00_LeatherStripes", "Lost")) {
			MAUSL.KeepPhrase(new int[] {2, 4});
		}
		else {
			MAUSL.KeepPhrase(new int[] {6});
		}
	}
	
	public void J05_Cart_LeatherStripes_Enable_4() {

	}
	
	public void J05_Cart_LeatherStripes_Enable_6() {
		MAUSL.ExecuteOnCurrentRowEnds(TakeLeatherStripesOnRowEnds);
	}
	
	private void TakeLeatherStripesOnRowEnds() {
		MAUSL.GetItem("Cart_LeatherStripes");
		MAUSL.SetProgressIncident("JP_GetItemLeatherStripes");
	}
	
	
	public void J05_Cart_KegsCart() {
	}

	/// <summary>
	/// Both this branch and row 6 grant the info only while it is "NotAvailable", and
	/// GetInfoFreeFergus sets it to "Available", so the info is granted once.
	/// </summary>
	public void J05_Cart_KegsCart_Enable_2() {
		if (MAUSL.CheckIncidentState("J05_Callum", "Awake")) {
			MAUSL.KeepPhrase(new int[] {2});
			if (MAUSL.GetCurrentIncidentState("J00_InfoFreeFergus") == "NotAvailable") {
				MAUSL.ExecuteOnCurrentRowEnds(GetInfoFreeFergus);
			}
		}
		else {
			MAUSL.KeepPhrase(new int[] {4, 6});
		}
	}
	
	private void GetInfoFreeFergus() {
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
		// Input locked above is unlocked by this listener when the inventory item animation ends.
		MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, MAUSL.UnlockInputAndShowCursorOnEvent, true);
		
		MAUSL.SetIncident("J00_InfoFreeFergus", "Available");
		MAUSL.SetProgressIncident("JP_GetInfoBarrel");
	}
	
	public void J05_Cart_KegsCart_Enable_4() {
		
	}
	
	public void J05_Cart_KegsCart_Enable_6() {
		if (MAUSL.GetCurrentIncidentState("J00_InfoFreeFergus") == "NotAvailable") {
			MAUSL.ExecuteOnCurrentRowEnds(GetInfoFreeFergus);
		}
	}
	
	public void J05_Cart_KegsCart_Handsaw_2() {

	}
	
	public void J05_Cart_KegsCart_LeatherStripes_2() {

	}
	#endregion
	
	#region KegsGround
	public void J05_KegsGround() {

	}
	
	public void J05_KegsGround_OnOpen() {
	}
	
	public void J05_KegsGround_OnOpen_Enable_2() {
		// Row 6 wins when one keg is left. Otherwise row 2 plays until the Callum conversation
		// sets "J05_CallumSaidKegsRow" to "Said", and after that row 4 plays.
		if (MAUSL.CheckIncidentState("J05_KegsLeft", "1")) {
			MAUSL.KeepPhrase(new int[] {6});
		}
		else if (MAUSL.CheckIncidentState("J05_CallumSaidKegsRow", "NotSaid")) {
			MAUSL.KeepPhrase(new int[] {2});
		}
		else {
			MAUSL.KeepPhrase(new int[] {4});
		}
	}
	
	public void J05_KegsGround_OnOpen_Enable_4() {
	}
	
	public void J05_KegsGround_OnOpen_Enable_6() {
	}
	
	public void J05_KegsGround_OnOpen_Handsaw_90() {
		MAUSL.PlayRows("J05", "Cart", "KegsCart", "Handsaw", new int[] {2});
	}
	
	public void J05_KegsGround_OnOpen_LeatherStripes_90() {
		MAUSL.PlayRows("J05", "Cart", "KegsCart", "LeatherStripes", new int[] {2});
	}
	#endregion
	
	#region RoseWindow
	public void J05_RoseWindow() {
		
	}
	
	public void J05_RoseWindow_OnOpen() {

	}
	
	public void J05_RoseWindow_OnOpen_Enable_90() {
		MAUSL.PlayRows("J03", "RoseWindow", "OnOpen", "Enable", new int[] {2, 4});
	}
	
	public void J05_RoseWindow_OnOpen_CrossbowArrow_90() {
		MAUSL.PlayRows("J03", "RoseWindow", "OnOpen", "Crossbow|Arrow", new int[] {2});
	}
	#endregion
	
	#region ExitJ04
	public void J05_ExitJ04() {
	
	}
	#endregion
}
