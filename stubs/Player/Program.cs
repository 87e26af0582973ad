// Stand-in for the Unity player: starts the game (loads the scene) and runs the commands read from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner", "PlayerPrefs.txt");
		int seed = Environment.TickCount;
		bool debug = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs")
				prefs = Path.GetFullPath(args[++i]);
			else if (args[i] == "--seed")
				seed = int.Parse(args[++i]);
			else if (args[i] == "--debug")
				debug = true;
			else
			{
				Console.Error.WriteLine("usage: Player [--prefs FILE] [--seed N] [--debug]");
				return 2;
			}
		}
		Directory.CreateDirectory(Path.GetDirectoryName(prefs));
		Scene.Build(prefs, seed, debug);
		string line;
		while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Commands.Execute(line);
		return 0;
	}
}
