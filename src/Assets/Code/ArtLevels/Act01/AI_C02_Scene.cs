/*
 * Handles C02 in a two-player setup. With player 2 in control, it watches viewport open and close
 * events. When the PaulineJohn character viewport closes and nothing else is open or loading, John
 * walks to the ExitC01John hotspot; closing any other viewport reopens the PaulineJohn hotspot.
 * Otherwise it waits for ChangePlayer, hands the next level to player 2 and loads C03_BackRoom.
 */
using UnityEngine;
using System.Collections;

public class AI_C02_Scene : MonoBehaviour {

	void Start () {
		StartCoroutine(Initialization());
	}
	
    void OnDestroy()
    {
		// Mirrors the branch in Initialization, so only the listeners that were registered get
		// removed.
		if(MAUWorld.Instance.CurrentPlayerControl == 2)
		{
			MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);
		}
		MAUMessaging.RemoveListener(GameEvent.ChangePlayer, ChangePlayer);
    }
	
	bool OnAllViewportsClosed(GameEvent gameEvent, object[] param)
	{
		StartCoroutine(LockInputAndExit());
		return false;
	}
	
	IEnumerator Initialization() {
		yield return null;
		// Waits frame by frame until the inventory manager exists, because the button mode set
		// next needs it.
		while(MAUInventoryManager.Instance == null)
		{
			yield return null;	
		}
		MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Double);
		if(MAUWorld.Instance.CurrentPlayerControl == 2)
		{
			MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed, false);
			MAUMessaging.AddListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened, false);
		}
		else
		{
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
		// Once the end-of-chapter incident is True, input stays locked and nothing reopens.
		if(MAUSL.CheckIncidentState("C00_EndOfChapter", "True")) return false;
		MAUViewport3D viewport = param[0] as MAUViewport3D;
		if(viewport != null && viewport.name == "Character_PaulineJohnViewport")
		{
			// CheckExitC02 leaves only if, after the 0.2 s delay, no viewport is open and no
			// conversation is loading.
			StartCoroutine(CheckExitC02(0.2f));
		}else{
			if(MAUDialogManager.Instance.IsShowingConversation == false)
				MAUSL.OpenHotspot("PaulineJohn");
		}
        return false;
    }
	
	IEnumerator CheckExitC02(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(MAUViewportManager.Instance.CurrentViewport == null && MAUWorld.Instance.IsLoadingConversation == false) 
		{
			MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds, OnViewportClosed);
			MAUMessaging.RemoveListener(GameEvent.ViewportOpenAnimationEnds, OnViewportOpened);
			StartCoroutine(LockInputAndExit());
		}
		yield return null;
	}
	
	IEnumerator LockInputAndExit()
	{
		MAUHotspot hs = MAUHotspotManager.Instance.GetHotspot("ExitC01John");
		yield return MAUSL.Character_Goto_Coroutine("John_Antiquarian_Shirt_Prefab", hs.PlayerPositionTransform);
		yield return MAUSL.Character_RotateTowards_Coroutine(MAUWorld.Instance.CurrentPlayer, hs.PlayerPositionTransform);
		MAUWorld.Instance.CurrentPlayer.LaunchHotspot(hs);
	}
	
	bool ChangePlayer(GameEvent gameEvent, params object[] param)
	{
		MAUSL.LockInputAndHideCursor();
		MAUViewportManager.Instance.CloseAllViewports();
		MAUWorld.Instance.GiveNextLevelControlToPlayerNumber(2);
		 // Unity's overloaded null check skips the coroutine if this component has already been
		 // destroyed.
		 if(this != null) StartCoroutine(ChangeScene());
		return false;
	}
	
	IEnumerator ChangeScene() 
	{
		MAUWorld.Instance.UIController.Cursor.Hide();	
		yield return new WaitForSeconds(0.3f);
		
		MAUWorld.Instance.Veil.FadeOut(1,0);
		yield return new WaitForSeconds(1);
		// While C03_Screen is NotEntered, the scene string ends in 5. Otherwise Random.Range(0,3)
		// adds 0 to 2, giving 6, 7 or 8.
		if(MAUSL.CheckIncidentState("C03_Screen", "NotEntered"))
			MAUWorld.Instance.OpenScene("C03_BackRoom|4|5",false);
		else
			MAUWorld.Instance.OpenScene("C03_BackRoom|4|"+(6+Random.Range(0,3)),false);
	}
}
