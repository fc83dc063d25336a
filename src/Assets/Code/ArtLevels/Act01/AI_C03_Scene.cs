/*
 * Handles C03 for the same two-player setup as C02, plus two-floor navigation. With player 1 in
 * control, it walks the current player to m_talkwithJohnGoto and opens the JohnPauline hotspot.
 * Closing any other viewport reopens that hotspot; closing the JohnPauline viewport leads to the
 * ExitC01Pauline exit. With player 2 in control, it tracks which floor m_john is on and switches
 * the stair and floor hotspots to match, remembering clicks so the stair coroutines can continue
 * to them.
 */
using UnityEngine;
using System.Collections;

public class AI_C03_Scene : MonoBehaviour {

	public Transform m_john;
	public MAUHotspot m_downstairs, m_upstairs;
	public Transform m_upstairsPoint, m_upstairsGoto,
		             m_downstairsPoint, m_downstairsGoto;
	
	public Transform m_talkwithJohnGoto;
	public Transform m_downstairsGotoEnd;
	public MAUHotspot[] m_upFloor, m_downFloor;
	
	/// <summary>
	/// Holds the most recently clicked floor hotspot. The stair coroutines walk the player to it
	/// after arriving and then clear it.
	/// </summary>
	private MAUHotspot pendingHotspot=null;

	/// <summary>
	/// Holds the floor last applied to the hotspots; Update compares it with GetPlayerFloor to
	/// detect a change.
	/// </summary>
	private Floor currentFloor = Floor.DOWN;

	public void GoToUpFloor(){
		StartCoroutine(GoToUpFloor_Coroutine());
	}

	public void GoToDownFloor(){
		StartCoroutine(GoToDownFloor_Coroutine());
	}
	
	void Start () {

		// Each floor hotspot reports clicks and openings by method name (PendingHotspot and
		// OnCloseHotspot), so those names must stay unchanged.
		for(int i=0; i<m_upFloor.Length; i++) {
			m_upFloor[i].m_callbackOnClick = this;
			m_upFloor[i].m_onClickSendMessage = "PendingHotspot";
			m_upFloor[i].m_callbackOnOpen = this;
			m_upFloor[i].m_onOpenSendMessage = "OnCloseHotspot";

		}

		for (int i=0; i<m_downFloor.Length; i++) {
			m_downFloor[i].m_callbackOnClick = this;
			m_downFloor[i].m_onClickSendMessage = "PendingHotspot";
			m_downFloor[i].m_callbackOnOpen = this;
			m_downFloor[i].m_onOpenSendMessage = "OnCloseHotspot";
		}

		StartCoroutine(Initialization());
	}
	
    void OnDestroy()
    {
		if(MAUWorld.Instance.CurrentPlayerControl == 1)
		{
			MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);
		}
		MAUMessaging.RemoveListener(GameEvent.ChangePlayer, ChangePlayer);
    }
	
	void PendingHotspot(MAUHotspot hotspot){
		pendingHotspot = hotspot;
	}
	
	void OnCloseHotspot(MAUHotspot hotspot){
		// Clears the pending target only when it is the hotspot being reported, so a newer click
		// is kept.
		if(pendingHotspot != null && pendingHotspot == hotspot){
			pendingHotspot = null;
		}
	}
	
	IEnumerator Initialization() {
		yield return null;
		while(MAUInventoryManager.Instance == null)
		{
			yield return null;	
		}
		MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Double);
		if(MAUWorld.Instance.CurrentPlayerControl == 1)
		{
			MAUSL.LockInputAndHideCursor();
			MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed, false);
			MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened, false);
			
			// Input stays locked during this walk; OnViewportOpened unlocks it when a viewport
			// finishes opening.
			yield return StartCoroutine(MAUSL.Character_Goto_Coroutine( MAUWorld.Instance.CurrentPlayer, m_talkwithJohnGoto ) );
			
			yield return new WaitForSeconds(0.5f);
			MAUSL.OpenHotspot("JohnPauline");
		}
		else
		{
			currentFloor = GetPlayerFloor();
			if (currentFloor == Floor.DOWN) {
				EnableDisableFloorHotspots(m_upFloor, m_downFloor);
			}else{
				EnableDisableFloorHotspots(m_downFloor, m_upFloor);
			}
			SetOverrideHotspot();
			
			MAUMessaging.AddListener(GameEvent.ChangePlayer, ChangePlayer, true);
		}
	}
	
	bool OnViewportOpened(GameEvent gameEvent, object[] param)
    {
		MAUSL.UnlockInputAndShowCursor();
        return false;
    }
	
	bool OnViewportClosed(GameEvent gameEvent, object[] param)
    {
		MAUSL.LockInputAndHideCursor();
		if(MAUSL.CheckIncidentState("C00_EndOfChapter", "True")) return false;
		MAUViewport3D viewport = param[0] as MAUViewport3D;
		if(viewport != null && viewport.name == "Character_JohnPauilineViewport")
		{
			StartCoroutine(CheckExitC03(0.2f));
		}else{
			if(MAUDialogManager.Instance.IsShowingConversation == false)
				MAUSL.OpenHotspot("JohnPauline");
		}
        return false;
    }
	
	IEnumerator CheckExitC03(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(MAUViewportManager.Instance.CurrentViewport == null && MAUWorld.Instance.IsLoadingConversation == false) 
		{
			MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);
			StartCoroutine(LockInputAndExit());
		}
	}
	
	IEnumerator LockInputAndExit()
	{
		MAUHotspot hs = MAUHotspotManager.Instance.GetHotspot("ExitC01Pauline");
		// The walk is started but not awaited. After 1.5 s the exit hotspot is launched whether or
		// not m_downstairsPoint was reached.
		StartCoroutine(MAUSL.Character_Goto_Coroutine( MAUWorld.Instance.CurrentPlayer, m_downstairsPoint ));
		yield return new WaitForSeconds(1.5f);
		MAUWorld.Instance.CurrentPlayer.LaunchHotspot(hs);
	}

	// Update is called once per frame
	void Update () {
		// Floor tracking runs only while player 2 controls. The floor is checked every frame, but
		// hotspots are updated only when it changes.
		if (MAUWorld.Instance.CurrentPlayerControl == 2 && currentFloor != GetPlayerFloor()) {
			currentFloor = GetPlayerFloor();
			if (currentFloor == Floor.DOWN)
					EnableDisableFloorHotspots(m_upFloor, m_downFloor);
			else
				EnableDisableFloorHotspots(m_downFloor, m_upFloor);
			SetOverrideHotspot();
		}
	}

	private Floor GetPlayerFloor() {
		// An m_john height below 10 counts as the lower floor, so y = 9.5 is DOWN and y = 10 is
		// UP.
		return m_john.position.y < 10 ? Floor.DOWN : Floor.UP;
	}

	private void SetOverrideHotspot() {
		// On each floor, that floor's hotspots act normally, while the other floor's hotspots get
		// the stair hotspot leading there as m_overridedByHotspot. Only that stair hotspot is
		// enabled.
		switch (currentFloor) {
			case Floor.UP:
				MAUSL.EnableHotspot(m_downstairs.name);
				MAUSL.DisableHotspot(m_upstairs.name);
				for(int i=0; i<m_upFloor.Length; i++) 
					m_upFloor[i].m_overridedByHotspot = null;
				for (int i=0; i<m_downFloor.Length; i++) 
					m_downFloor[i].m_overridedByHotspot = m_downstairs;
				break;
			case Floor.DOWN:
				MAUSL.EnableHotspot(m_upstairs.name);
				MAUSL.DisableHotspot(m_downstairs.name);
				for(int i=0; i<m_upFloor.Length; i++) 
					m_upFloor[i].m_overridedByHotspot = m_upstairs;
				for (int i=0; i<m_downFloor.Length; i++) 
					m_downFloor[i].m_overridedByHotspot = null;
				break;
		}
	}

	private void EnableDisableFloorHotspots (MAUHotspot[] toDisable, MAUHotspot[] toEnable) {
		// Hotspots of the other floor are disabled outright only in gamepad mode and only when
		// both arrays exist. In other modes they stay enabled, with only the override from
		// SetOverrideHotspot applied.
		if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad && toDisable != null && toEnable != null) {
			for (int i=0; i<toDisable.Length; i++) 
				MAUSL.DisableHotspot(toDisable[i].name);
			for (int i=0; i<toEnable.Length; i++)
				MAUSL.EnableHotspot(toEnable[i].name);
		}
	}

	bool ChangePlayer(GameEvent gameEvent, params object[] param)
	{
		// Only a ChangePlayer event during player 1's turn does anything here: control passes to
		// player 1 for the next level and C02 is loaded.
		if(MAUWorld.Instance.CurrentPlayerControl == 1)
		{
			MAUSL.LockInputAndHideCursor();
			MAUViewportManager.Instance.CloseAllViewports();
			MAUWorld.Instance.GiveNextLevelControlToPlayerNumber(1);
			if(this != null) StartCoroutine(ChangeScene());
		}
		return false;
	}
	
	IEnumerator ChangeScene() 
	{
		MAUWorld.Instance.UIController.Cursor.Hide();	
		yield return new WaitForSeconds(0.3f);
		
		MAUWorld.Instance.Veil.FadeOut(1,0);
		yield return new WaitForSeconds(1);
		// Random.Range(0,3) adds 0 to 2, so the scene string is C02_Taller|3|1, C02_Taller|4|1 or
		// C02_Taller|5|1.
		MAUWorld.Instance.OpenScene("C02_Taller|"+(3+UnityEngine.Random.Range(0,3))+"|1",false);
	}

	/// <summary>
	/// The climb walks to m_downstairsGoto, faces it, plays the Upstairs state, teleports to
	/// m_upstairsPoint and walks to m_upstairsGoto. Input stays locked throughout and is restored
	/// before any pending hotspot is resumed.
	/// </summary>
	IEnumerator GoToUpFloor_Coroutine () {
		MAUSL.LockInputAndHideCursor();

		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, m_downstairsGoto));
		yield return StartCoroutine(MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, m_downstairsGoto));
		yield return StartCoroutine(MAUSL.SetAnimState_Coroutine(MAUWorld.Instance.CurrentPlayerGameObject, "Upstairs"));

		MAUWorld.Instance.CurrentPlayer.TeleportTo(m_upstairsPoint.position);

		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, m_upstairsGoto));

		MAUSL.UnlockInputAndShowCursor();

		if(pendingHotspot != null) {
			MAUWorld.Instance.CurrentPlayer.GoToHotspot(pendingHotspot);
			pendingHotspot = null;
		}
	}

	/// <summary>
	/// Reverse of the climb: walk to m_upstairsPoint, teleport down to m_downstairsPoint, play
	/// Downstairs, wait 0.1 s and walk to m_downstairsGotoEnd.
	/// </summary>
	IEnumerator GoToDownFloor_Coroutine () {
		MAUSL.LockInputAndHideCursor();

		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, m_upstairsPoint));
		MAUWorld.Instance.CurrentPlayer.TeleportTo(m_downstairsPoint.gameObject);
		yield return StartCoroutine(MAUSL.SetAnimState_Coroutine(MAUWorld.Instance.CurrentPlayerGameObject, "Downstairs"));
		yield return new WaitForSeconds(0.1f);
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, m_downstairsGotoEnd));

		MAUSL.UnlockInputAndShowCursor();

		if(pendingHotspot != null) {
			MAUWorld.Instance.CurrentPlayer.GoToHotspot(pendingHotspot);
			pendingHotspot = null;
		}
	}
	private enum Floor {UP, DOWN}

}
