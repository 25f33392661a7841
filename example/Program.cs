// The start: plays the Unity player for the game's scripts. It builds the MainGame scene, then reads
// the player's commands from a file (or standard input with "-") and prints what the screen shows.
//   dotnet run --project example -- RUN-FILE|- [--prefs DIR] [--log]
using System;
using System.IO;

static class Program
{
	static int Main(string[] args)
	{
		string input = "-", prefs = Path.Combine(Directory.GetCurrentDirectory(), "prefs");
		bool log = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--log") log = true;
			else input = args[i];
		}
		var host = new Host(prefs, Console.Out, log);
		using (TextReader reader = input == "-" ? Console.In : new StreamReader(input))
			host.Run(reader);
		return 0;
	}
}
