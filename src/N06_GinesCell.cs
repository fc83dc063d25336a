/*
 * Handlers for the Gines cell conversation. Opening the conversation unlocks input. Row 2 of
 * either Lv3 choice records N03_JohnForgivesGines and registers a listener that locks input and
 * exits the conversation when the dialog ends. Row 14 of Ch1 swaps the Gines viewport for the
 * wine-box viewport until that row ends, then swaps back.
 */
using UnityEngine;

public class N06_GinesCell : MonoBehaviour
{
    /// <summary>
    /// Removes the dialog-end listener, so a conversation destroyed before its dialog ends leaves
    /// no callback on this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.DialogEnds, new MAUMessaging.Callback(CloseConversationOnDialogEnds));
    }

    public void Conv_N06_GinesCell()
    {

    }

    /// <summary>
    /// Releases the input lock that GoToGinesConversation took before loading this conversation.
    /// </summary>
    public void Conv_N06_GinesCell_OnOpen()
    {
        MAUSL.UnlockInputAndShowCursor();
    }

    public void Conv_N06_GinesCell_Lv1()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch1_1()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch1_2()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch1_4()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch1_6()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch2_1()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch2_2()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch2_4()
    {
    }
    public void Conv_N06_GinesCell_Lv1_Ch2_6()
    {
    }

    public void Conv_N06_GinesCell_Lv2()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Enable_2()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch1_1()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch1_2()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch1_4()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch1_6()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch2_1()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch2_2()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch2_4()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch2_6()
    {
    }
    public void Conv_N06_GinesCell_Lv2_Ch2_8()
    {
    }

    public void Conv_N06_GinesCell_Lv3()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Enable_2()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Enable_4()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Enable_6()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Enable_8()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Enable_10()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Enable_12()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Enable_14()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch1_1()
    {
    }
    /// <summary>
    /// Ch1 records No for N03_JohnForgivesGines and Ch2 records Yes. Both register the same exit
    /// for when the dialog ends.
    /// </summary>
    public void Conv_N06_GinesCell_Lv3_Ch1_2()
    {
        MAUMessaging.AddListener(GameEvent.DialogEnds, new MAUMessaging.Callback(CloseConversationOnDialogEnds), true);
        MAUSL.SetIncident("N03_JohnForgivesGines", "No", false);

    }
    public void Conv_N06_GinesCell_Lv3_Ch1_4()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch1_6()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch1_8()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch1_10()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch1_12()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch1_14()
    {
        // The wine-box viewport opens before the Gines viewport closes. CloseWineBoxVP keeps the
        // same open-then-close order when the current row ends.
        MAUSL.OpenSecondaryViewportInConversation("Conv_WineBox_VP", false);
        MAUSL.CloseViewport("Gines", false);
        MAUSL.ExecuteOnCurrentRowEnds(CloseWineBoxVP);
    }
    private void CloseWineBoxVP() 
    {
        MAUSL.OpenSecondaryViewportInConversation("Gines", false);
        MAUSL.CloseViewport("Conv_WineBox_VP", false);
    }

    public void Conv_N06_GinesCell_Lv3_Ch1_16()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch1_18()
    {
    }

    public void Conv_N06_GinesCell_Lv3_Ch2_1()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch2_2()
    {
        MAUMessaging.AddListener(GameEvent.DialogEnds, new MAUMessaging.Callback(CloseConversationOnDialogEnds), true);
        MAUSL.SetIncident("N03_JohnForgivesGines", "Yes", false);
    }
    public void Conv_N06_GinesCell_Lv3_Ch2_4()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch2_6()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch2_8()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch2_10()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch2_12()
    {
    }
    public void Conv_N06_GinesCell_Lv3_Ch2_14()
    {
    }

    /// <summary>
    /// Input is locked before the exit. Returning false drops the listener after this call, just as
    /// OnConversationEnds does in N06.
    /// </summary>
    private bool CloseConversationOnDialogEnds(GameEvent gameEvent, object[] param)
    {
        MAUSL.LockInputAndHideCursor();
        MAUSL.Conv_Exit();
        return false;
    }
}
