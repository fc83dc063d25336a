// Jugador al que pertenece un objeto de escena; su valor es el número de jugador (Any y Both: cualquiera)
public enum MAUSceneObjectOwner
{
	Any,
	PlayerOne,
	PlayerTwo,
	Both = Any
}
