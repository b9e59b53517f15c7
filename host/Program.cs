// The start: `dotnet run --project host -- [--prefs FILE] [--ranking-url URL]`.
// Loads the scene, lets ApplicationController start the game, then runs one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "heroordead.prefs", rankingUrl = null;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--ranking-url" && i + 1 < args.Length) rankingUrl = args[++i];
			else { Console.Error.WriteLine("usage: Host [--prefs FILE] [--ranking-url URL]"); return 2; }
		}
		Scene.Load(prefs, rankingUrl);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			string result = Commands.Run(line);
			if (result.Length > 0) Console.WriteLine(result);
		}
		// the player quits: Unity saves PlayerPrefs
		PlayerPrefs.Save();
		return 0;
	}
}
