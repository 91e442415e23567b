using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays through the start's own scenes, prefabs and typed commands.
static class Play
{
	// The menu of a first run: no saved best score, the default options.
	public static void Menu()
	{
		File.Delete("playerprefs.txt");
		settings.gameLevel = 1;
		settings.soundOn = true;
		settings.controls = 0;
		settings.platformVersion = 2;
		playercontroller.addDamage = 0;
		menu.showAd = false;
		Program.Start();
	}

	public static void Game(int level = 1)
	{
		Menu();
		settings.gameLevel = level;
		Do("click Play");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Command(c);
	}

	public static GameObject Player { get { return GameObject.Find("player tank"); } }

	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	public static bool Shown(string name) { return GameObject.Find(name).GetComponent<GUIText>().enabled; }

	// A clone of the start's rocket prefab.
	public static void Rocket(Vector3 at, Vector3 velocity, string tag)
	{
		Rigidbody r = UnityEngine.Object.Instantiate(Resources.prefabs["rocket"].GetComponent<Rigidbody>(), at, Quaternion.identity);
		r.velocity = velocity;
		r.tag = tag;
	}

	// Runs frame by frame until done, for 10 s at most.
	public static void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++) Do("wait 0.02");
	}
}
