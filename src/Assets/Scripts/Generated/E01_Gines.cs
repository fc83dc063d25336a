/*
 * Holds only empty public methods named after conversation E01_Gines and its level 1 entries, so
 * calling any of them changes nothing.
 */
using UnityEngine;

public class E01_Gines : MonoBehaviour {
	public void Conv_E01_Gines() {}

	public void Conv_E01_Gines_OnOpen() {}

	public void Conv_E01_Gines_Lv1() {}

	/// <summary>
	/// Unlike Giuseppe's Enable_4 handler, this one makes no chosen-times check and never calls
	/// SkipDialogPhrase.
	/// </summary>
	public void Conv_E01_Gines_Lv1_Enable_4() {}

	/// <summary>
	/// The Ch1 numbers run 1, 2, 4, 6, 8, 10, 12, and numbers in the gaps have no handler.
	/// </summary>
	public void Conv_E01_Gines_Lv1_Ch1_1() {}

	public void Conv_E01_Gines_Lv1_Ch1_2() {}

	public void Conv_E01_Gines_Lv1_Ch1_4() {}

	public void Conv_E01_Gines_Lv1_Ch1_6() {}

	public void Conv_E01_Gines_Lv1_Ch1_8() {}

	public void Conv_E01_Gines_Lv1_Ch1_10() {}

	public void Conv_E01_Gines_Lv1_Ch1_12() {}

	public void Conv_E01_Gines_Lv1_Ch2_1() {}

	public void Conv_E01_Gines_Lv1_Ch2_2() {}

	public void Conv_E01_Gines_Lv1_Ch2_4() {}

	public void Conv_E01_Gines_Lv1_Ch2_6() {}

	public void Conv_E01_Gines_Lv1_Ch3_1() {}

	public void Conv_E01_Gines_Lv1_Ch3_2() {}

	public void Conv_E01_Gines_Lv1_Ch3_4() {}

	public void Conv_E01_Gines_Lv1_Ch3_8() {}

	public void Conv_E01_Gines_Lv1_Ch3_10() {}

	public void Conv_E01_Gines_Lv1_Ch3_14() {}
}
