// The engine's host part: starts in Preload, runs 60 frames to a second of game time on typed commands,
// and prints what a player would see and hear. See README.md for the commands and options.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		for (int i = 0; i < args.Length; i += 2)
		{
			string value = i + 1 < args.Length ? args[i + 1] : "";
			if (args[i] == "--platform" && Enum.TryParse(value, out Host.Platform)) continue;
			if (args[i] == "--seed") { UnityEngine.Random.seed = int.Parse(value); continue; }
			string[] size = value.Split('x');
			if (args[i] == "--screen" && size.Length == 2 && int.TryParse(size[0], out Host.ScreenWidth) && int.TryParse(size[1], out Host.ScreenHeight)) continue;
			Console.Error.WriteLine("usage: example [--platform WindowsPlayer|OSXPlayer|Android|IPhonePlayer] [--seed N] [--screen WxH]");
			return 2;
		}
		Host.PrefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program", "PlayerPrefs.txt");
		Play.Start();
		string line;
		while (!Host.QuitCalled && (line = Console.ReadLine()) != null) Play.Do(line);
		return 0;
	}
}

// the typed commands, as a player plays
public static class Play
{
	public static void Start()
	{
		Scenes.Register();
		Host.Load("Preload");
	}

	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		bool at = w.Length > 2 && w[0] != "key";
		float x = at ? Number(w[1]) : 0f, y = at ? Number(w[2]) : 0f;
		switch (w[0])
		{
			case "wait":
				Frames(Seconds(w, 1));
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(w[1]);
				Host.Key(key, true);
				Frames(Seconds(w, 2));
				Host.Key(key, false);
				break;
			case "click":
			case "press":
				Host.Mouse(x, y, true);
				Frames(w[0] == "press" ? Seconds(w, 3) : 1);
				Host.Mouse(x, y, false);
				break;
			case "touch":
				Host.Touch(x, y, true);
				Frames(Seconds(w, 3));
				Host.Touch(x, y, false);
				Frames(1);
				break;
			case "show":
				Show();
				break;
			default:
				Host.Print("unknown command: " + line);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// the frames in the seconds that word i gives, or one frame if the line has no such word
	static int Seconds(string[] w, int i) { return w.Length > i ? Math.Max(1, (int)Math.Round(Number(w[i]) / Host.FrameTime)) : 1; }

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Host.QuitCalled; i++) Host.Frame();
	}

	// each visible object in the camera's view, at its screen pixel; then the music that is heard
	public static void Show()
	{
		Camera cam = Camera.main;
		Rect r = cam.pixelRect;
		foreach (GameObject go in Host.Objects)
		{
			Renderer shown = go.GetComponent<Renderer>();
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (!go.activeInHierarchy || !shown || !shown.enabled || p.z <= 0f || p.x < r.x || p.x > r.x + r.width || p.y < r.y || p.y > r.y + r.height) continue;
			string text = go.name + " " + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y);
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh) text += " text \"" + mesh.text.Replace("\n", "\\n") + "\"";
			if (shown.material.mainTexture) text += " texture " + shown.material.mainTexture.name;
			if (shown.material.color.a < 1f) text += " alpha " + shown.material.color.a.ToString("0.##");
			Host.Print(text);
		}
		foreach (GameObject go in Host.Objects)
		{
			AudioSource source = go.GetComponent<AudioSource>();
			if (source && source.isPlaying) Host.Print("hearing " + source.clip.name + " volume " + source.volume.ToString("0.##") + " pitch " + source.pitch.ToString("0.##") + Muffled());
		}
	}

	static string Muffled()
	{
		foreach (GameObject go in Host.Objects)
		{
			AudioLowPassFilter filter = go.GetComponent<AudioLowPassFilter>();
			if (filter && filter.enabled) return " muffled below " + Mathf.RoundToInt(filter.cutoffFrequency) + " Hz";
		}
		return "";
	}
}
