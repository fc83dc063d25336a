// The start: stand-in for the Unity player (see README). Usage: Player [persistentDataPath] < commands
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string persistent = args.Length > 0 ? args[0]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "YesterdayOrigins");
		Host.Boot(persistent);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string reply = Commands.Run(line);
			if (reply != null) Console.WriteLine(reply);
		}
		return 0;
	}
}
