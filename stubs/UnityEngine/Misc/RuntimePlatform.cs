// Stand-in for Unity: UnityEngine.RuntimePlatform (the platforms src/ compares with).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		/// <summary>
		/// Values from here on differ from Unity's enum numbers.
		/// </summary>
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
		PSM,
		PS4,
		XboxOne
	}
}
