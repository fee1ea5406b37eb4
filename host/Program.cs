// dotnet run --project host [-- [-v] [--scene <name>]]: starts the game and reads commands, one a line, until quit or the end of input.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// The game's log goes to stderr with -v, else nowhere; warnings and errors always go to stderr.
			Player.Out = Console.Out;
			Console.SetOut(Array.IndexOf(args, "-v") >= 0 ? Console.Error : TextWriter.Null);
			int scene = Array.IndexOf(args, "--scene");
			if (scene >= 0 && scene + 1 < args.Length)
				Player.Load(args[scene + 1]);
			else
				Player.Start();
			Player.Out.WriteLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " is up. Commands: show, tap <name or path>, drag <name> <dx> <dy>, hold <key, axis or button> <seconds>, wait <seconds>, quit.");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (Console.IsInputRedirected && line.Trim() != "")
					Player.Out.WriteLine("> " + line.Trim());
				if (!Player.Do(line))
					return 0;
			}
			Player.Quit();
			return 0;
		}
	}
}
