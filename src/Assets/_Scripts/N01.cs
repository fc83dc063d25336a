/*
 * Runs the opening of scene N01. OnOpen hands control to player 2 and locks the UI buttons and the
 * inventory, then cycles PaulineTablet openings, and finally walks Pauline to a dummy point and
 * loads the intercom conversation. The incident N01_PaulineEntersToInterphone links the passes:
 * while it is "False", OnOpen row 3 opens the tablet hotspot. The fifth tablet activation sets it
 * to "True" and reopens OnOpen, whose row 90 starts the walk. The activation count of
 * PaulineTablet_OnOpen picks the animation, the inserted rows and the viewport position for each
 * tablet pass.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// PAULINE entra en pantalla y llama al interfon.
/// </summary>

public class N01 : MonoBehaviour
{
	/// <summary>
	/// Target transform the current player walks to in PaulineEntersInScreenCoroutine before the
	/// call animation.
	/// </summary>
	public GameObject m_DummyIntroPauline;	
	/// <summary>
	/// Viewport moved by IntroN01_Parte1_Coroutine; its Width also sets the horizontal step in
	/// N01_PaulineTablet_OnOpen_Enable_4.
	/// </summary>
	public MAUViewport3D m_Pauline_VP;	
    #region EVENTS
    //--------------------------
    public void N01_OnOpen()
    {
        MAUSL.PlaySound(MAUSoundType.Ambience, "Paris", false);

        //PREPARA TUTORIAL DE CAMBIO DE PERSONAJE
		MAUSL.SetProgressIncident("NP_BeginN01");

        //PAULINE 
        MAUWorld.Instance.ChangePlayerControl(2);
		MAUWorld.Instance.UIController.UIButtonsLocked = true;
		MAUInventoryManager.Instance.Lock = true;

        MAUWorld.Instance.Veil.FadeIn(1f);
        MAUWorld.Instance.LockInput = false;
	}
	
	// Evento en OnOpen
	public void N01_OnOpen_OnOpen()
	{

	}
	
	/// <summary>
	/// Before OpenOnOpenHotspot sets the incident to "True" the first branch runs; the reopening
	/// after the fifth tablet activation takes the second.
	/// </summary>
	public void N01_OnOpen_OnOpen_Enable_2()
	{
        //TUTORIAL POCIONES / RATA VECINA
		if (MAUSL.CheckIncidentState("N01_PaulineEntersToInterphone", "False"))
		    MAUSL.SkipDialogPhrase(4,90);
		else
			MAUSL.SkipDialogPhrase(2, 3);
    }

	// Modifier
	public void N01_OnOpen_OnOpen_Enable_3()
	{
		// Input is locked before the coroutine, which waits 0.1 s, places the viewport at 320,160
		// and opens the tablet hotspot without closing viewports on this first pass.
		MAUWorld.Instance.LockInput = true;
		StartCoroutine(IntroN01_Parte1_Coroutine(fTimeToWait: 0.1f, iX: 320, iY: 160, bCloseVP: false));
	}
	
		/// <summary>
	/// Corrutina para Parte 1 de IntroN01: Mirando cartel
	/// </summary>
	/// <returns></returns>
	/// 
	IEnumerator IntroN01_Parte1_Coroutine(float fTimeToWait, int iX, int iY, bool bCloseVP)
	{
		if (bCloseVP)
			yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		yield return new WaitForSeconds(fTimeToWait);
        m_Pauline_VP.SetScreenPosition(iX, iY);
		MAUSL.OpenHotspot("PaulineTablet", true);
	}
	public void N01_OnOpen_OnOpen_Enable_4()
	{
	}
	
		public void N01_OnOpen_OnOpen_Enable_90()
	{
		StartCoroutine(PaulineEntersInScreenCoroutine());
	}
	


		IEnumerator PaulineEntersInScreenCoroutine()
	{
		MAUSL.LockInputAndHideCursor();		
		
		// Each step waits for the one before: walk, call animation, intercom sound, then the
		// conversation load; input stays locked until the conversation's OnOpen in N01_Intercom
		// unlocks it.
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(MAUWorld.Instance.CurrentPlayer, m_DummyIntroPauline.transform));
		yield return new WaitForSeconds(0.5f);
		MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "Call");
		yield return new WaitForSeconds(0.75f);
		MAUSL.PlaySoundOnce(MAUSoundType.FX, "D_TELEFONILLO_CALLE", false, 0f, -1f, false);
		yield return new WaitForSeconds(1f);
		
		MAUSL.Conv_Load("Conv_N01_Intercom");
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;

    }
		public void N01_PaulineTablet_OnOpen()
	{
		// Gestión animaciones: Idle cuando llega nota
		MAUSL.SetAnimState("Pauline_N01", "Idle");
    }
	
		/// <summary>
		/// Activation counts 1 to 5 each pick one animation trigger and one set of rows to insert;
		/// any other count changes nothing.
		/// </summary>
		public void N01_PaulineTablet_OnOpen_Enable_2()
	{
		// Gestión animaciones: función de numero de veces en que se ha activado teléfono
		if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 1)
		{
			MAUSL.SetAnimTrigger("Pauline_N01", "Asco");
			MAUSL.InsertRowsTextOnly("Video", "VN_IntroN03", "OnOpen", "Enable", 22);
		}
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 2)
		{
			MAUSL.SetAnimTrigger("Pauline_N01", "Rolleye");
			MAUSL.InsertRowsTextOnly("Conv", "N03_Baxter", "Lv1", "Ch3", 4);
		}
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 3)
		{
			MAUSL.SetAnimTrigger("Pauline_N01", "Aja");
			MAUSL.InsertRowsTextOnly("Conv", "N03_Baxter", "Lv2", "Enable", 6);
		}
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 4)
		{
			MAUSL.SetAnimTrigger("Pauline_N01", "Creido");
			MAUSL.InsertRowsTextOnly("Video", "VN_BacktoN03", "OnOpen", "Enable", 8);
		}
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 5)
		{
			MAUSL.SetAnimTrigger("Pauline_N01", "Flipar");
			MAUSL.InsertRowsTextOnly("Conv", "N03_Treason", "Lv1", "Enable", 10, 18);
		}
	}
	
		public void N01_PaulineTablet_OnOpen_Enable_4()
	{
        // Integer division splits the span from Width up to 1760 into five steps; with Width 560,
        // iInc is 240, so passes 1 to 4 place the viewport at x 400, 640, 880 and 1120.
        int iInc = (1760 - m_Pauline_VP.Width) / 5;

		if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 1)
		{
			StartCoroutine(IntroN01_Parte1_Coroutine(fTimeToWait: 1f, iX: 160 + iInc, iY: 180, bCloseVP: true));
		}
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 2)
		{
			StartCoroutine(IntroN01_Parte1_Coroutine(fTimeToWait: 2f, iX: 160 + iInc * 2, iY: 180, bCloseVP: true));
        }
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 3)
		{
			StartCoroutine(IntroN01_Parte1_Coroutine(fTimeToWait: 1.5f, iX: 160 + iInc * 3, iY: 180, bCloseVP: true));
		}
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 4)
		{
			StartCoroutine(IntroN01_Parte1_Coroutine(fTimeToWait: 1f, iX: 160 + iInc * 4, iY: 180, bCloseVP: true));
		}
		else if (MAUSL.GetActivatedTimes("PaulineTablet_OnOpen") == 5)
		{
			// The fifth pass ends the tablet loop; OpenOnOpenHotspot is invoked by name after 1 s,
			// so renaming it breaks this call.
			MAUSL.CloseAllViewports();
			MAUSL.LockInputAndHideCursor();
			Invoke("OpenOnOpenHotspot", 1f);
		}
	}



	public void OpenOnOpenHotspot()
	{
		MAUSL.SetIncident("N01_PaulineEntersToInterphone", "True", false);
		MAUSL.OpenHotspot("OnOpen", true);
	}
    #endregion
		
}
