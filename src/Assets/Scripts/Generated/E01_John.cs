/*
 * Holds handlers for conversation E01_John, of which only the level 1 Enable_2 handler has a body:
 * it passes phrase 2 to MAUSL.SkipDialogPhrase when level 1 of E01_John has a chosen count above
 * zero, and every other method is empty.
 */
using UnityEngine;

public class E01_John : MonoBehaviour {
	public void Conv_E01_John() {}

	public void Conv_E01_John_OnOpen() {}

	public void Conv_E01_John_Lv1() {}

	public void Conv_E01_John_Lv1_Enable_2() {
		// A count of 0 leaves phrase 2 alone, while 1 or more sends it to SkipDialogPhrase.
		if( MAUSL.Conv_Level_GetChosenTimes( "E01_John", 1 ) > 0 ) {
			MAUSL.SkipDialogPhrase( new int[] { 2 } );
		}
	}

	public void Conv_E01_John_Lv1_Ch1_1() {}

	public void Conv_E01_John_Lv1_Ch1_2() {}

	public void Conv_E01_John_Lv1_Ch1_4() {}

	public void Conv_E01_John_Lv1_Ch1_6() {}

	public void Conv_E01_John_Lv1_Ch2_1() {}

	public void Conv_E01_John_Lv1_Ch2_2() {}

	public void Conv_E01_John_Lv1_Ch2_4() {}

	public void Conv_E01_John_Lv1_Ch2_6() {}

	public void Conv_E01_John_Lv1_Ch2_10() {}

	public void Conv_E01_John_Lv1_Ch2_14() {}

	public void Conv_E01_John_Lv1_Ch3_1() {}

	public void Conv_E01_John_Lv1_Ch3_2() {}

	public void Conv_E01_John_Lv1_Ch3_4() {}

	public void Conv_E01_John_Lv1_Ch3_6() {}

	public void Conv_E01_John_Lv1_Ch3_8() {}

	public void Conv_E01_John_Lv1_Ch3_10() {}
}
