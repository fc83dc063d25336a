/*
 * Declares only empty handlers for conversation E01_Ursus, so calling any of them changes nothing.
 */
using UnityEngine;

public class E01_Ursus : MonoBehaviour {
	public void Conv_E01_Ursus() {}

	public void Conv_E01_Ursus_OnOpen() {}

	public void Conv_E01_Ursus_Lv1() {}

	public void Conv_E01_Ursus_Lv1_Enable_2() {}

	public void Conv_E01_Ursus_Lv1_Enable_4() {}
}
