/*
 * Holds handlers for conversation E01_Toribio, of which only the level 1 Enable_2 handler has a
 * body: it passes phrase 2 to MAUSL.SkipDialogPhrase when level 1 of E01_Toribio has a chosen
 * count above zero, and every other method is empty.
 */
using UnityEngine;

public class E01_Toribio : MonoBehaviour {
	public void Conv_E01_Toribio() {}

	public void Conv_E01_Toribio_OnOpen() {}

	public void Conv_E01_Toribio_Lv1() {}

	public void Conv_E01_Toribio_Lv1_Enable_2() {
		// A count of 0 leaves phrase 2 alone, while 1 or more sends it to SkipDialogPhrase.
		if( MAUSL.Conv_Level_GetChosenTimes( "E01_Toribio", 1 ) > 0 ) {
			MAUSL.SkipDialogPhrase( new int[] { 2 } );
		}
	}

	public void Conv_E01_Toribio_Lv1_Ch1_1() {}

	public void Conv_E01_Toribio_Lv1_Ch1_2() {}

	public void Conv_E01_Toribio_Lv1_Ch1_4() {}

	public void Conv_E01_Toribio_Lv1_Ch1_6() {}

	public void Conv_E01_Toribio_Lv1_Ch1_8() {}

	public void Conv_E01_Toribio_Lv1_Ch2_1() {}

	public void Conv_E01_Toribio_Lv1_Ch2_2() {}

	public void Conv_E01_Toribio_Lv1_Ch2_4() {}

	public void Conv_E01_Toribio_Lv1_Ch2_6() {}

	public void Conv_E01_Toribio_Lv1_Ch2_8() {}

	public void Conv_E01_Toribio_Lv1_Ch3_1() {}

	public void Conv_E01_Toribio_Lv1_Ch3_2() {}

	public void Conv_E01_Toribio_Lv1_Ch3_4() {}

	public void Conv_E01_Toribio_Lv1_Ch3_6() {}

	public void Conv_E01_Toribio_Lv1_Ch3_8() {}
}
