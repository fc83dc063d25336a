// Stands in for Steamworks.NET's SteamManager script: SteamAPI never initializes here, so Initialized stays false.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	public static bool Initialized { get { return false; } }
}
