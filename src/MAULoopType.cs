// Tipo de bucle del lenguaje de script
public enum MAULoopType
{
	/// <summary>
	/// The only loop kind declared for the script language.
	/// </summary>
	WHILE
}
