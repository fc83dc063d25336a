/*
 * Adds conditions to conversation E01_Giuseppe through MAUSL: the level 1 handler calls
 * Conv_RemoveOption for option "4" in some incident states, and Enable_4 passes phrase 4 to
 * SkipDialogPhrase once level 1 has a chosen count above zero; every other handler is empty.
 */
using UnityEngine;

public class E01_Giuseppe : MonoBehaviour {
	public void Conv_E01_Giuseppe() {}

	public void Conv_E01_Giuseppe_OnOpen() {}

	public void Conv_E01_Giuseppe_Lv1() {
		// Option 4 is dropped if the desk thread is in state Enabled or the info thread is not
		// Available, so Enabled with Available still drops it.
		if( MAUSL.CheckIncidentState( "E02_GiuseppesDesk_Thread", "Enabled" ) || !MAUSL.CheckIncidentState( "E00_InfoThreadGiuseppe", "Available" )) {
			MAUSL.Conv_RemoveOption( "4" );
		}
	}

	public void Conv_E01_Giuseppe_Lv1_Enable_4() {
		// A count of 0 leaves phrase 4 alone.
		if( MAUSL.Conv_Level_GetChosenTimes( "E01_Giuseppe", 1 ) > 0 ) {
			MAUSL.SkipDialogPhrase( new int[] { 4 } );
		}
	}

	public void Conv_E01_Giuseppe_Lv1_Ch1_1() {}

	public void Conv_E01_Giuseppe_Lv1_Ch1_2() {}

	public void Conv_E01_Giuseppe_Lv1_Ch1_4() {}

	public void Conv_E01_Giuseppe_Lv1_Ch1_6() {}

	public void Conv_E01_Giuseppe_Lv1_Ch1_10() {}

	public void Conv_E01_Giuseppe_Lv1_Ch2_1() {}

	public void Conv_E01_Giuseppe_Lv1_Ch2_2() {}

	public void Conv_E01_Giuseppe_Lv1_Ch2_4() {}

	public void Conv_E01_Giuseppe_Lv1_Ch2_6() {}

	public void Conv_E01_Giuseppe_Lv1_Ch3_1() {}

	public void Conv_E01_Giuseppe_Lv1_Ch3_2() {}

	public void Conv_E01_Giuseppe_Lv1_Ch3_4() {}

	public void Conv_E01_Giuseppe_Lv1_Ch3_6() {}

	public void Conv_E01_Giuseppe_Lv1_Ch4_1() {}

	public void Conv_E01_Giuseppe_Lv1_Ch4_2() {}

	public void Conv_E01_Giuseppe_Lv1_Ch4_4() {}

	public void Conv_E01_Giuseppe_Lv1_Ch4_6() {}

	public void Conv_E01_Giuseppe_Lv1_Ch4_10() {}
}
