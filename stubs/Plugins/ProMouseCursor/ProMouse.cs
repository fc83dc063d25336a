// Stands in for the ProMouseCursor asset: ProMouse moves the stand-in Input's mouse position; it is never busy.
using UnityEngine;

public class ProMouse
{
	static ProMouse s_Instance;

	public static ProMouse Instance { get { return s_Instance ?? (s_Instance = new ProMouse()); } }

	public bool MouseBusy;

	public void SetCursorPosition(int x, int y)
	{
		PlayerHost.MousePosition = new Vector3(x, y, 0f);
	}
}

namespace ProMouseCursor
{
	// D03.cs has `using ProMouseCursor;` while the callers reach ProMouse without it.
	internal static class ProMouseCursorNamespace
	{
	}
}
