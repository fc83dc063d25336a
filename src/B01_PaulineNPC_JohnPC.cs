/*
 * Defines a Unity component built like B01_JohnNPC_PaulinePC: public void methods that take no
 * parameters and have empty bodies, with no fields. Any call, in any order, leaves all state
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// None of these methods is named after a Unity message such as Start or Update, so Unity runs
/// nothing here on its own. Each method runs only when something calls it.
/// </summary>
public class B01_PaulineNPC_JohnPC : MonoBehaviour
{

	public void Conv_B01_PaulineNPC_JohnPC()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_OnOpen()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch1_1()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch1_2()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch1_4()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch1_6()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch1_8()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch1_10()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch2_1()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch2_2()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch2_4()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch2_6()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch2_8()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch2_10()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch3_1()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch3_2()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch3_4()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch3_6()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch3_8()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch4_1()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch4_2()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch4_4()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch4_6()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch4_8()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch4_10()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch5_1()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch5_2()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch5_4()
	{
	}

	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch5_6()
	{
	}

	/// <summary>
	/// Like the rest, the last method returns at once. A caller that looks methods up by name, such
	/// as SendMessage or a UnityEvent, depends on its name, not its body.
	/// </summary>
	public void Conv_B01_PaulineNPC_JohnPC_Lv1_Ch5_8()
	{
	}

}
