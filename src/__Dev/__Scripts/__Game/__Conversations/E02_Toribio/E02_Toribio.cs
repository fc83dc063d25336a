/*
 * Holds hooks for the E02_Toribio conversation on a Unity MonoBehaviour, with one public method
 * for each named node across five levels. Nearly every method is empty, and only two do any work.
 * The Lv1 Enable_2 hook asks MAUSL how often the conversation has run and how often level 1 was
 * chosen, and skips dialog phrase 2 on any repeat visit. The Lv2 Ch4_14 hook asks MAUSL to show
 * the UI. The class keeps no fields, so each decision reads MAUSL's counters at the moment it is
 * called, and no call order between the hooks is needed.
 */
using UnityEngine;

public class E02_Toribio : MonoBehaviour {

    public void Conv_E02_Toribio () {}

    public void Conv_E02_Toribio_OnOpen () {}
    public void Conv_E02_Toribio_Lv1 () {}
    /// <summary>
    /// The counters are read on every call rather than cached, so the skip reflects how many times
    /// the conversation has been activated and level 1 chosen at that moment.
    /// </summary>
    public void Conv_E02_Toribio_Lv1_Enable_2 () {

        // Either test alone is enough to skip. Example: activated 2 times with level 1 never
        // chosen skips through the first test. Activated once with level 1 chosen once skips
        // through the second. Activated once with level 1 never chosen keeps phrase 2. An
        // activation count of exactly 1 never triggers the skip on its own. The array holds one
        // phrase index, and skipping further phrases means adding more indices to it.
        if (MAUSL.Conv_GetActivatedTimes ("E02_Toribio") > 1 ||
            MAUSL.Conv_Level_GetChosenTimes ("E02_Toribio", 1) > 0) {

            // Skip first lines if this is the second time
            MAUSL.SkipDialogPhrase (new int[] {2});
        }
    }
    /// <summary>
    /// The level 1 choices Ch1 to Ch7 each have steps 1, 2, 4 and 6. Ch3 adds steps 10 and 14, Ch4
    /// adds 10, and Ch6 adds 8. Every one of these methods is empty.
    /// </summary>
    public void Conv_E02_Toribio_Lv1_Ch1_1 () {}
    public void Conv_E02_Toribio_Lv1_Ch1_2 () {}
    public void Conv_E02_Toribio_Lv1_Ch1_4 () {}
    public void Conv_E02_Toribio_Lv1_Ch1_6 () {}
    public void Conv_E02_Toribio_Lv1_Ch2_1 () {}
    public void Conv_E02_Toribio_Lv1_Ch2_2 () {}
    public void Conv_E02_Toribio_Lv1_Ch2_4 () {}
    public void Conv_E02_Toribio_Lv1_Ch2_6 () {}
    public void Conv_E02_Toribio_Lv1_Ch3_1 () {}
    public void Conv_E02_Toribio_Lv1_Ch3_2 () {}
    public void Conv_E02_Toribio_Lv1_Ch3_4 () {}
    public void Conv_E02_Toribio_Lv1_Ch3_6 () {}
    public void Conv_E02_Toribio_Lv1_Ch3_10 () {}
    public void Conv_E02_Toribio_Lv1_Ch3_14 () {}
    public void Conv_E02_Toribio_Lv1_Ch4_1 () {}
    public void Conv_E02_Toribio_Lv1_Ch4_2 () {}
    public void Conv_E02_Toribio_Lv1_Ch4_4 () {}
    public void Conv_E02_Toribio_Lv1_Ch4_6 () {}
    public void Conv_E02_Toribio_Lv1_Ch4_10 () {}
    public void Conv_E02_Toribio_Lv1_Ch5_1 () {}
    public void Conv_E02_Toribio_Lv1_Ch5_2 () {}
    public void Conv_E02_Toribio_Lv1_Ch5_4 () {}
    public void Conv_E02_Toribio_Lv1_Ch5_6 () {}
    public void Conv_E02_Toribio_Lv1_Ch6_1 () {}
    public void Conv_E02_Toribio_Lv1_Ch6_2 () {}
    public void Conv_E02_Toribio_Lv1_Ch6_4 () {}
    public void Conv_E02_Toribio_Lv1_Ch6_6 () {}
    public void Conv_E02_Toribio_Lv1_Ch6_8 () {}
    public void Conv_E02_Toribio_Lv1_Ch7_1 () {}
    public void Conv_E02_Toribio_Lv1_Ch7_2 () {}
    public void Conv_E02_Toribio_Lv1_Ch7_4 () {}
    public void Conv_E02_Toribio_Lv1_Ch7_6 () {}
    
    /// <summary>
    /// Of the level 2 hooks, only Ch4_14 has a body. The other choices, including the steps
    /// numbered 14 in Ch2 and Ch5, make no MAUSL call.
    /// </summary>
    public void Conv_E02_Toribio_Lv2 () {}
    public void Conv_E02_Toribio_Lv2_Ch1_1 () {}
    public void Conv_E02_Toribio_Lv2_Ch1_2 () {}
    public void Conv_E02_Toribio_Lv2_Ch1_4 () {}
    public void Conv_E02_Toribio_Lv2_Ch1_6 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_1 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_2 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_4 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_6 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_8 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_10 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_12 () {}
    public void Conv_E02_Toribio_Lv2_Ch2_14 () {}
    public void Conv_E02_Toribio_Lv2_Ch3_1 () {}
    public void Conv_E02_Toribio_Lv2_Ch3_2 () {}
    public void Conv_E02_Toribio_Lv2_Ch3_4 () {}
    public void Conv_E02_Toribio_Lv2_Ch3_6 () {}
    public void Conv_E02_Toribio_Lv2_Ch3_8 () {}
    public void Conv_E02_Toribio_Lv2_Ch3_10 () {}
    public void Conv_E02_Toribio_Lv2_Ch4_1 () {}
    public void Conv_E02_Toribio_Lv2_Ch4_2 () {}
    public void Conv_E02_Toribio_Lv2_Ch4_4 () {}
    public void Conv_E02_Toribio_Lv2_Ch4_6 () {}
    public void Conv_E02_Toribio_Lv2_Ch4_8 () {}
    public void Conv_E02_Toribio_Lv2_Ch4_10 () {}
    public void Conv_E02_Toribio_Lv2_Ch4_12 () {}
    /// <summary>
    /// Among the level 2 choices, only this ending calls ShowUI, so the UI request is made on
    /// choice 4's path alone.
    /// </summary>
    public void Conv_E02_Toribio_Lv2_Ch4_14 () {
    
        // Show UI
        MAUSL.ShowUI();
    }
    public void Conv_E02_Toribio_Lv2_Ch5_1 () {}
    public void Conv_E02_Toribio_Lv2_Ch5_2 () {}
    public void Conv_E02_Toribio_Lv2_Ch5_4 () {}
    public void Conv_E02_Toribio_Lv2_Ch5_6 () {}
    public void Conv_E02_Toribio_Lv2_Ch5_8 () {}
    public void Conv_E02_Toribio_Lv2_Ch5_10 () {}
    public void Conv_E02_Toribio_Lv2_Ch5_12 () {}
    public void Conv_E02_Toribio_Lv2_Ch5_14 () {}

    /// <summary>
    /// Levels 3 to 5 contain only empty hooks, and nothing in them reads or changes MAUSL state.
    /// </summary>
    public void Conv_E02_Toribio_Lv3 () {}
    public void Conv_E02_Toribio_Lv3_Ch1_1 () {}
    public void Conv_E02_Toribio_Lv3_Ch1_2 () {}
    public void Conv_E02_Toribio_Lv3_Ch1_4 () {}
    public void Conv_E02_Toribio_Lv3_Ch1_6 () {}
    public void Conv_E02_Toribio_Lv3_Ch1_10 () {}
    public void Conv_E02_Toribio_Lv3_Ch2_1 () {}
    public void Conv_E02_Toribio_Lv3_Ch2_2 () {}
    public void Conv_E02_Toribio_Lv3_Ch2_4 () {}
    public void Conv_E02_Toribio_Lv3_Ch2_6 () {}
    public void Conv_E02_Toribio_Lv3_Ch2_10 () {}
    public void Conv_E02_Toribio_Lv4 () {}
    public void Conv_E02_Toribio_Lv4_Ch1_1 () {}
    public void Conv_E02_Toribio_Lv4_Ch1_2 () {}
    public void Conv_E02_Toribio_Lv4_Ch1_4 () {}
    public void Conv_E02_Toribio_Lv4_Ch1_6 () {}
    public void Conv_E02_Toribio_Lv4_Ch2_1 () {}
    public void Conv_E02_Toribio_Lv4_Ch2_2 () {}
    public void Conv_E02_Toribio_Lv4_Ch2_4 () {}
    public void Conv_E02_Toribio_Lv4_Ch2_8 () {}
    public void Conv_E02_Toribio_Lv4_Ch2_10 () {}
    public void Conv_E02_Toribio_Lv5 () {}
    public void Conv_E02_Toribio_Lv5_Ch1_1 () {}
    public void Conv_E02_Toribio_Lv5_Ch1_2 () {}
    public void Conv_E02_Toribio_Lv5_Ch1_4 () {}
    public void Conv_E02_Toribio_Lv5_Ch1_6 () {}
    public void Conv_E02_Toribio_Lv5_Ch1_8 () {}
    public void Conv_E02_Toribio_Lv5_Ch2_1 () {}
    public void Conv_E02_Toribio_Lv5_Ch2_2 () {}
    public void Conv_E02_Toribio_Lv5_Ch2_4 () {}
    public void Conv_E02_Toribio_Lv5_Ch2_6 () {}

}
