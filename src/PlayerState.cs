// Estado del personaje jugador (IDLE: otra grafía de Idle)
public enum PlayerState
{
	Idle,
	Walking,
	LookingAt,
	LookingAtAfterWalking,
	WaitingForPath1,
	WaitingForPath2,
	TeleportFadeOut,
	TeleportFadeIn,
	/// <summary>
	/// Alias of Idle, so a switch cannot list both as cases.
	/// </summary>
	IDLE = Idle
}
