/*
 * Sets double player buttons for C04. When ChangePlayer arrives while player 1 controls, it closes
 * viewports, hands the next level to player 1, hides the inventory, fades out and loads C02_Taller
 * with a middle value of 3, 4 or 5.
 */
using UnityEngine;
using System.Collections;

public class AI_C04_Scene : MonoBehaviour {

	void Start () {
		StartCoroutine(Initialization());
	}

	
	IEnumerator Initialization() {
		// Waits only a single frame before using the inventory manager directly, so the manager
		// must exist by then.
		yield return null;
		MAUInventoryManager.Instance.SetButtonsMode(PlayerButtonsMode.Double);
		
		MAUMessaging.AddListener(GameEvent.ChangePlayer, ChangePlayer, true);
	}

    void OnDestroy()
    {
		MAUMessaging.RemoveListener(GameEvent.ChangePlayer, ChangePlayer);
    }
	
	bool ChangePlayer(GameEvent gameEvent, params object[] param)
	{
		if(MAUWorld.Instance.CurrentPlayerControl == 1)
		{
			MAUSL.LockInputAndHideCursor();
			MAUViewportManager.Instance.CloseAllViewports();
			MAUWorld.Instance.GiveNextLevelControlToPlayerNumber(1);
			StartCoroutine(ChangeScene());	
		}
		return false;
	}
	
	IEnumerator ChangeScene() 
	{
		MAUWorld.Instance.UIController.Cursor.Hide();	
		yield return new WaitForSeconds(0.3f);
		
		MAUMessaging.Send(GameEvent.ShowInventory, false);
		MAUWorld.Instance.Veil.FadeOut(1,0);
		
		yield return new WaitForSeconds(1);
		MAUWorld.Instance.OpenScene("C02_Taller|"+(3+UnityEngine.Random.Range(0,3))+"|1",false);
	}
}
