// The tests' way into the game: the example's scenes and commands, as a player plays them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

static class Game
{
	public static readonly List<string> Heard = new List<string>();

	// a fresh start in Preload, with no player's file; a test's prefs file carries over to a next start
	public static void Start(RuntimePlatform platform = RuntimePlatform.WindowsPlayer, int seed = 1, int width = 1280, int height = 800, string prefs = null)
	{
		Host.Reset();
		Host.PrefsFile = prefs;
		Host.Platform = platform;
		Host.ScreenWidth = width;
		Host.ScreenHeight = height;
		Random.seed = seed;
		Heard.Clear();
		Host.Print = Heard.Add;
		Play.Start();
		Do("wait 0.1");
	}

	// from the lobby into a run
	public static void Run(RuntimePlatform platform = RuntimePlatform.WindowsPlayer, int seed = 1)
	{
		Start(platform, seed);
		Tap("Play");
		Do("wait 0.1");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Play.Do(c);
	}

	public static GameObject Find(string name) { return Host.Objects.FirstOrDefault(o => o.name == name); }

	public static Vector3 Screen(string name) { return Camera.main.WorldToScreenPoint(Find(name).transform.position); }

	// a click on desktops, a touch on phones, where the object is shown
	public static void Tap(string name)
	{
		Vector3 p = Screen(name);
		Do((Host.Platform == RuntimePlatform.Android || Host.Platform == RuntimePlatform.IPhonePlayer ? "touch " : "click ") + (int)p.x + " " + (int)p.y);
	}

	public static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	public static string Texture(string name) { return Find(name).GetComponent<Renderer>().material.mainTexture.name; }
}
