// The start: loads the scene, keeps PlayerPrefs in game.prefs, and plays the commands read from
// standard input until its end or Application.Quit.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		PlayerPrefs.UseFile("game.prefs");
		Scene.Load();
		Player.Frame();
		string line;
		while ((line = Console.ReadLine()) != null && Player.Do(line)) { }
		if (EngineHost.quit) Console.WriteLine("quit");
	}
}
