/*
 * Sets up the C01 scene each time it opens and starts the two Boris conversations from item use.
 * On open, if C00_EndOfChapter is True, it hands off to the C00 component's end-of-chapter
 * routine. Otherwise it fades the veil in, sets which back-room entry string the m_ExitC03Pauline
 * hotspot will open, and leaves only the avatar object matching the current player control active.
 * A second open callback repeats the end-of-chapter test and either flushes the dialog queue or
 * autosaves. The cartridge and hammer handlers set a flag on the C01_BorisJohn or C01_BorisPauline
 * component, then run a coroutine that loads that conversation, whose open handler reads the flag.
 */
using UnityEngine;
using System.Collections;

public class C01 : MonoBehaviour
{
    /// <summary>
    /// Must be assigned and carry a MAUActionOpenScene component, because C01_OnOpen rewrites its
    /// m_OpenScene on every open that is not the end of chapter.
    /// </summary>
    public MAUHotspot                       m_ExitC03Pauline;

    public void C01_OnOpen()
    {
        // The end-of-chapter test comes first, so none of the setup below (veil, exit target,
        // avatars) runs once C00_EndOfChapter is True.
        if(MAUSL.CheckIncidentState("C00_EndOfChapter", "True"))
        {
            // Needs a C00 component on the same GameObject as this script.
            GetComponent<C00>().RunEndOfChapter();
        }
        else
        {
            // Placed after the end-of-chapter test, so the veil is faded in only on a normal open.
            MAUWorld.Instance.Veil.FadeIn(0.3f);

            // Control exit to back room
            if(MAUSL.CheckIncidentState("C03_Screen", "NotEntered"))
            {
                m_ExitC03Pauline.GetComponent<MAUActionOpenScene>().m_OpenScene = "C03_BackRoom|7|4";
            }
            else
            {
                m_ExitC03Pauline.GetComponent<MAUActionOpenScene>().m_OpenScene = "C03_BackRoom|7|6";
            }

            // Control special avatar object positions
            if(MAUWorld.Instance.CurrentPlayerControl == 1)
            {
                // Move John away
                MAUSL.DisableGameObject( "John_Antiquarian_Shirt_Prefab_Principal", false );
                MAUSL.EnableGameObject( "Pauline_Principal" );
            }
            else
            {
                // Move Pauline away
                MAUSL.DisableGameObject( "Pauline_Principal", false );
                MAUSL.EnableGameObject( "John_Antiquarian_Shirt_Prefab_Principal" );
            }
        }
    }

	/// <summary>
	/// Runs the same incident test as C01_OnOpen. When the chapter has ended, queued dialog is
	/// flushed and no autosave is made, so an autosave happens only on an ordinary scene change.
	/// </summary>
	public void C01_OnOpen_OnOpen()
	{
        if(MAUSL.CheckIncidentState("C00_EndOfChapter", "True"))
        {
            MAUDialogManager.Instance.FlushQueue();
        }
        else
        {
            MAUSavedGamesManager.Instance.AutoSaveSceneChanged();            
        }
	}

	public void C01_OnOpen_OnOpen_Enable_90()
	{

	}

	public void C01_JohnAntique()
	{
		
	}

	public void C01_JohnAntique_OnOpen()
	{
		
	}

	public void C01_JohnAntique_Hair()
	{
		
	}

	public void C01_JohnAntique_Hair_Enable_2()
	{
		
	}

	public void C01_JohnAntique_Hair_Enable_4()
	{
		
	}

	public void C01_JohnAntique_Eyes()
	{
		
	}

	public void C01_JohnAntique_Eyes_Enable_2()
	{
		
	}

	public void C01_JohnAntique_Eyes_Enable_4()
	{
		
	}

	public void C01_JohnAntique_Hand()
	{
		
	}

	public void C01_JohnAntique_Hand_Enable_2()
	{
		
	}

	public void C01_JohnAntique_Shoes()
	{
		
	}

	public void C01_JohnAntique_Shoes_Enable_2()
	{
		
	}

	public void C01_JohnAntique_Shoes_Enable_4()
	{
		
	}

	public void C01_BorisJohn()
	{
		
	}

	public void C01_BorisJohn_OnOpen()
	{
		
	}

	public void C01_BorisJohn_OnOpen_Enable_2()
	{
		
	}

	public void C01_BorisJohn_OnOpen_Enable_4()
	{
		
	}

	public void C01_BorisJohn_OnOpen_Enable_6()
	{
		
	}

	public void C01_BorisJohn_BorisJohn_AntiqueCard_2()
	{
		
	}

	public void C01_BorisJohn_BorisJohn_AntiqueCard_4()
	{
		
	}

	public void C01_BorisJohn_BorisJohn_AntiqueCard_6()
	{
		
	}

	public void C01_BorisJohn_BorisJohn_BarringtonBJohn_2()
	{
		
	}

	public void C01_BorisJohn_BorisJohn_TokenC_2()
	{
		
	}

	public void C01_BorisJohn_BorisJohn_TokenC_4()
	{
		// Passes the close method as a delegate, so the item-use windows close only when the
		// current dialog row has finished, not straight away.
		MAUSL.ExecuteOnCurrentRowEnds(MAUSL.CloseAllItemToUseWithWindows);
	}

	public void C01_BorisJohn_BorisJohn_InfoCartridge_2()
	{
        // Must be set before the coroutine loads the conversation, because
        // Conv_C01_BorisJohn_OnOpen_Enable_2 reads it on open to skip the option menu and play the
        // cartridge rows.
        GetComponent<C01_BorisJohn>().enterForCartridge = true;
        
        StartCoroutine(EnterToConversationForCartridge());
	}

    IEnumerator EnterToConversationForCartridge()
    {
        // Input stays locked through the 1.5 s wait and the load, until the conversation's
        // OnOpen_Enable_2 handler unlocks it.
        MAUSL.LockInputAndHideCursor();

        yield return new WaitForSeconds(1.5f);

        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

        // Waiting on the nested coroutine keeps this routine alive until the conversation has
        // loaded.
        yield return StartCoroutine(MAUWorld.Instance.LoadConversation("Conv_C01_BorisJohn"));        
    }

	public void C01_BorisJohn_Kerchief()
	{
		
	}

	public void C01_BorisJohn_Kerchief_Enable_2()
	{
		
	}

	public void C01_BorisJohn_Kerchief_Enable_4()
	{
		
	}

	public void C01_BorisJohn_CCCP()
	{
		
	}

	public void C01_BorisJohn_CCCP_Enable_2()
	{
		
	}

	public void C01_BorisJohn_CCCP_Enable_4()
	{
		
	}

	public void C01_BorisJohn_Sleeves()
	{
		
	}

	public void C01_BorisJohn_Sleeves_Enable_2()
	{
		
	}

	public void C01_VanJohn()
	{
		
	}

	public void C01_VanJohn_OnOpen()
	{
		
	}

	public void C01_VanJohn_OnOpen_Enable_2()
	{
		
	}

	public void C01_VanJohn_OnOpen_Enable_4()
	{
		
	}

	public void C01_VanJohn_OnOpen_PipeJohnCertificateJohnCBoxC_2()
	{
		
	}

	public void C01_StairsJohn()
	{
		
	}

	public void C01_StairsJohn_OnOpen()
	{
		
	}

	public void C01_StairsJohn_OnOpen_Enable_2()
	{
		
	}

	public void C01_StreetSignJohn()
	{
		
	}

	public void C01_StreetSignJohn_OnOpen()
	{
		
	}

	public void C01_StreetSignJohn_OnOpen_Enable_2()
	{
		
	}

	public void C01_StreetSignJohn_OnOpen_Enable_4()
	{
		
	}

	public void C01_PaulineAntique()
	{
		
	}

	public void C01_PaulineAntique_OnOpen()
	{
		
	}

	public void C01_PaulineAntique_Eyes()
	{
		
	}

	public void C01_PaulineAntique_Eyes_Enable_2()
	{
		
	}

	public void C01_PaulineAntique_Eyes_Enable_4()
	{
		
	}

	public void C01_PaulineAntique_Mouth()
	{
		
	}

	public void C01_PaulineAntique_Mouth_Enable_2()
	{
		
	}

	public void C01_PaulineAntique_Mouth_Enable_4()
	{
		
	}

	public void C01_PaulineAntique_Sub3()
	{
		
	}

	public void C01_PaulineAntique_Sub3_Enable_2()
	{
		
	}

	public void C01_PaulineAntique_Belly()
	{
		
	}

	public void C01_PaulineAntique_Belly_Enable_2()
	{
		
	}

	public void C01_BorisPauline()
	{
		
	}

	public void C01_BorisPauline_OnOpen()
	{
		
	}

	public void C01_BorisPauline_OnOpen_Enable_2()
	{
		
	}

	public void C01_BorisPauline_BorisPauline_CertificatePauline_2()
	{
		
	}

	public void C01_BorisPauline_BorisPauline_Brush_2()
	{
		
	}

	public void C01_BorisPauline_BorisPauline_PipePauline_2()
	{
		
	}

	public void C01_BorisPauline_BorisPauline_AntiqueCard_2()
	{
		
	}

	public void C01_BorisPauline_BorisPauline_AntiqueCard_4()
	{
		
	}

	public void C01_BorisPauline_BorisPauline_InfoHammer_2()
	{
        // Same hand-off as the cartridge handler: the flag must be set before the conversation
        // loads so its open handler takes the forced hammer path.
        GetComponent<C01_BorisPauline>().enterForHammer = true; 
        
        StartCoroutine(EnterToConversationForHammer());
    }

    IEnumerator EnterToConversationForHammer()
    {
        MAUSL.LockInputAndHideCursor();

        // C00_InfoHammer is marked NotAvailable here, before the conversation even loads, so
        // Conv_C01_BorisPauline_Lv1 drops option 4 whenever it runs afterwards.
        MAUSL.SetIncident( "C00_InfoHammer", "NotAvailable", false );

        yield return new WaitForSeconds(1.5f);

        MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();

        // Loads the conversation only after the item windows are closed, 1.5 s after input was
        // locked.
        yield return StartCoroutine(MAUWorld.Instance.LoadConversation("Conv_C01_BorisPauline"));
    }

	public void C01_BorisPauline_Kerchief()
	{
		
	}

	public void C01_BorisPauline_Kerchief_Enable_2()
	{
		
	}

	public void C01_BorisPauline_Kerchief_Enable_4()
	{
		
	}

	public void C01_BorisPauline_CCCP()
	{
		
	}

	public void C01_BorisPauline_CCCP_Enable_2()
	{
		
	}

	public void C01_BorisPauline_Trousers()
	{
		
	}

	public void C01_BorisPauline_Trousers_Enable_2()
	{
		
	}

	public void C01_VanPauline()
	{
		
	}

	public void C01_VanPauline_OnOpen()
	{
		
	}

	public void C01_VanPauline_OnOpen_Enable_2()
	{
		
	}

	public void C01_VanPauline_OnOpen_CertificatePauline_2()
	{
		
	}

	public void C01_VanPauline_OnOpen_PipePauline_2()
	{
		
	}

	public void C01_VanPauline_OnOpen_PipePauline_4()
	{
		
	}

	public void C01_VanPauline_OnOpen_SDCardPauline_2()
	{
		
	}

	public void C01_VanPauline_OnOpen_SDCardPauline_4()
	{
		
	}

	public void C01_StairsPauline()
	{
		
	}

	public void C01_StairsPauline_OnOpen()
	{
		
	}

	public void C01_StairsPauline_OnOpen_Enable_2()
	{
		
	}

	public void C01_StreetSignPauline()
	{

	}

	public void C01_StreetSignPauline_OnOpen()
	{
		
	}

	public void C01_StreetSignPauline_OnOpen_Enable_2()
	{
		
	}

	public void C01_StreetSignPauline_OnOpen_Enable_4()
	{
		
	}

	public void C01_ExitC02John()
	{

	}

	public void C01_ExitC02Pauline()
	{
		
	}

	public void C01_ExitC03John()
	{
		
	}

	public void C01_ExitC03Pauline()
	{
		
	}
}
