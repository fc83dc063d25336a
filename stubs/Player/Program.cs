// The start: stand-in for the Unity player (see README).
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
