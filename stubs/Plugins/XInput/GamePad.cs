// Stands in for XInputDotNetPure (GamePad.SetVibration): there is no pad to vibrate here, so it does nothing.
namespace XInputDotNetPure
{
	public enum PlayerIndex
	{
		One,
		Two,
		Three,
		Four
	}

	public static class GamePad
	{
		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
		}
	}
}
