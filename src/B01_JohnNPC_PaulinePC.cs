/*
 * Defines a Unity component whose public methods all take no arguments, return nothing and have
 * empty bodies, so calling any of them has no effect. The class has no fields, so the methods
 * share no state and can be called in any order.
 */
using UnityEngine;

/// <summary>
/// As a MonoBehaviour it is attached to a GameObject through AddComponent or the editor rather than
/// created with new.
/// </summary>
public class B01_JohnNPC_PaulinePC : MonoBehaviour
{

	public void Conv_B01_JohnNPC_PaulinePC()
	{
	}

	/// <summary>
	/// Unity's SendMessage and UnityEvent listeners set in the Inspector find parameterless public
	/// methods like this one by name. Renaming a method can therefore break such a binding without
	/// a compile error.
	/// </summary>
	public void Conv_B01_JohnNPC_PaulinePC_OnOpen()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch1_1()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch1_2()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch1_4()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch1_6()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch2_1()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch2_2()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch2_4()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch2_6()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch2_8()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch2_10()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch3_1()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch3_2()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch3_4()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch3_6()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv1_Ch3_8()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch1_1()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch1_2()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch1_4()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch1_6()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch1_8()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch1_10()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch2_1()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch2_2()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch2_4()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch2_6()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch2_8()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch2_10()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch3_1()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch3_2()
	{
	}

	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch3_4()
	{
	}

	/// <summary>
	/// The Lv2 group ends at this Ch3_6 entry, while the Lv1 group ends at Ch3_8, so the two groups
	/// do not use the same set of suffixes.
	/// </summary>
	public void Conv_B01_JohnNPC_PaulinePC_Lv2_Ch3_6()
	{
	}

}
