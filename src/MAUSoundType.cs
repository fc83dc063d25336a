// Tipo de canal de sonido; su nombre es también el del grupo del mezclador
public enum MAUSoundType
{
	/// <summary>
	/// Renaming a member also changes which mixer group it maps to.
	/// </summary>
	Generic,
	Music,
	Ambience,
	FX,
	Voice,
	Interface
}
