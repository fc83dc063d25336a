// Stands in for Steamworks.NET (namespace Steamworks): no Steam client here, so nothing is ever initialized or dispatched.
namespace Steamworks
{
	public struct CGameID
	{
		ulong m_GameID;

		public static explicit operator ulong(CGameID id) { return id.m_GameID; }
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		DispatchDelegate m_Func;

		public static Callback<T> Create(DispatchDelegate func) { return new Callback<T> { m_Func = func }; }
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() { return string.Empty; }
	}

	public static class SteamUserStats
	{
		/// <summary>
		/// Always false here; Steamworks.NET returns true when a running Steam client accepts the
		/// achievement.
		/// </summary>
		public static bool SetAchievement(string pchName) { return false; }
		public static bool StoreStats() { return false; }
	}
}
