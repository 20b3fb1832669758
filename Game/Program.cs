// The host: plays Unity's part for the game's scripts. It loads UI_loading, then runs frames fed by
// typed commands (see README.md), printing what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Setting both culture defaults makes every number the host parses or prints use a dot,
		// including values joined into strings without Format.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int uAt = Array.IndexOf(args, "--prefs");
		// With --prefs as the last argument no path follows, so playerprefs.txt is used. The tick
		// count seeds Random, so runs differ unless a caller passes Start a fixed seed.
		Start(uAt >= 0 && uAt + 1 < args.Length ? args[uAt + 1] : "playerprefs.txt", Environment.TickCount);
		string sLine;
		// Reading stops when the game quits, when input ends, or when a command returns false.
		while (!Application.bQuit && (sLine = Console.ReadLine()) != null)
			if (!Command(sLine.Trim())) break;
	}

	/// <summary>A fresh engine with the game's levels, prefs from sPrefs (null: in memory), and UI_loading loaded.</summary>
	public static void Start(string sPrefs, int uSeed)
	{
		Engine.Reset(uSeed);
		Application.bQuit = false;
		PlayerPrefs.Use(sPrefs);
		// Engine.Reset keeps registered levels, so a second Start only overwrites the same names.
		Levels.Register();
		Engine.LoadNow("UI_loading", false);
	}

	public static void Frames(int uCount)
	{
		// Stops early once the game quits, so fewer than uCount frames may run.
		for (int i = 0; i < uCount && !Application.bQuit; i++) Engine.Frame();
	}

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Command(string sLine)
	{
		string[] a = sLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		// A missing or unreadable argument throws out of Command, and Main does not catch it.
		float F(int i) { return float.Parse(a[i], CultureInfo.InvariantCulture); }
		switch (a[0])
		{
			case "frames":
				Frames(int.Parse(a[1]));
				Engine.Print(Status());
				break;
			case "tap":
				// Press and release fall in separate frames, so Engine's mouse pass sees the
				// button go down in one frame and up in the next.
				Input.Press(F(1), F(2)); Frames(1);
				Input.Release(); Frames(1);
				break;
			case "swipe":
				Input.Press(F(1), F(2)); Frames(1);
				// The second press moves the held pointer to the end point a frame later, so a
				// swipe takes three frames.
				Input.Press(F(3), F(4)); Frames(1);
				Input.Release(); Frames(1);
				break;
			case "key":
				// Only "1" means held, and a key name that is not in KeyCode throws.
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), a[2] == "1");
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(1), F(2), 0);
				break;
			case "tree":
				Camera ui = Engine.FindAll<Camera>().FirstOrDefault(c => c.name == "UICamera");
				// With a name, Lookup finds the object whether it is active or not, and no match
				// prints nothing. Without a name, every scene root is printed.
				foreach (GameObject go in a.Length > 1 ? new[] { Engine.Lookup(a[1], false) }.Where(g => g != null) : Engine.Roots())
					Tree(go, 0, ui);
				break;
			case "prefs":
				foreach (string s in PlayerPrefs.Lines()) Engine.Print(s);
				break;
			case "quit":
				return false;
			default:
				Engine.Print("unknown command: " + a[0]);
				break;
		}
		return true;
	}

	/// <summary>
	/// At most two decimals: -2.0116 prints as -2.01 and 3 prints as 3.
	/// </summary>
	static string Format(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

	/// <summary>The status line: frame, levels, time scale and the run's values where the level has them.</summary>
	public static string Status()
	{
		string s = "frame=" + Engine.uFrame + " levels=[" + string.Join(",", Engine.aLoadedLevels) + "] timeScale=" + Format(Time.timeScale);
		GameObject go = Engine.Lookup("/MainLogic", false);
		MainLogic logic = go == null ? null : (MainLogic)go.GetComponent(typeof(MainLogic));
		// Of the levels built here only GameScene has a root MainLogic, so other levels print just
		// the frame, levels and time scale.
		if (logic == null) return s;
		GameObject data = Engine.Lookup("/GameData(Clone)", false);
		s += " score=" + Format(logic.uGameScore) + " distance=" + logic.uRunDistance;
		if (data != null) s += " coins=" + ((GameData)data.GetComponent(typeof(GameData))).uGetCoinNum;
		GameObject player = Engine.Lookup("/Player", false);
		ControlMan man = player == null ? null : (ControlMan)player.GetComponent(typeof(ControlMan));
		if (man != null)
		{
			Vector3 v = player.transform.position;
			s += " pos=(" + Format(v.x) + "," + Format(v.y) + "," + Format(v.z) + ") yaw=" + Format(player.transform.eulerAngles.y)
				+ " clip=" + (man.animationTarget.isPlaying ? man.animationTarget.clip : "none");
		}
		s += " started=" + logic.bStartGame + " paused=" + logic.bPause;
		if (man != null) s += " failed=" + man.bFailed;
		return s;
	}

	/// <summary>Prints an object and its children, two spaces a level, with what a player would see of it through the UICamera ui.</summary>
	static void Tree(GameObject go, int uDepth, Camera ui)
	{
		List<string> a = new List<string> { new string(' ', uDepth * 2) + go.name };
		if (!go.active) a.Add("(inactive)");
		Collider col = (Collider)go.GetComponent(typeof(Collider));
		// A screen position is printed only for a Collider on the UI layer whose bounds it can
		// get, and only when a UICamera exists.
		if (col != null && go.layer == Levels.uUiLayer && ui != null && col.GetBounds(out Vector3 vCentre))
		{
			Vector3 v = ui.WorldToScreenPoint(vCentre);
			a.Add("screen=(" + Math.Round(v.x) + "," + Math.Round(v.y) + ")");
		}
		GUITexture gui = go.guiTexture;
		if (gui != null)
		{
			Rect r = gui.screenRect;
			a.Add("gui=(" + Format(r.x) + "," + Format(r.y) + "," + Format(r.width) + "," + Format(r.height) + ")");
			if (gui.texture != null) a.Add("tex=" + gui.texture.name);
		}
		GUIText text = (GUIText)go.GetComponent(typeof(GUIText));
		if (text != null) a.Add("text=\"" + text.text + "\"");
		Renderer r2 = go.renderer;
		if (r2 != null)
		{
			if (r2.material.mainTexture != null) a.Add("tex=" + r2.material.mainTexture.name);
			if (!r2.enabled) a.Add("hidden");
		}
		AudioSource audio = go.audio;
		if (audio != null && audio.isPlaying) a.Add("playing");
		Animation anim = go.animation;
		if (anim != null && anim.clip != null) a.Add("clip=" + anim.clip);
		Engine.Print(string.Join(" ", a));
		// Inactive children are still walked and marked (inactive), so hidden UI shows up too.
		foreach (Transform t in go.transform) Tree(t.gameObject, uDepth + 1, ui);
	}
}
