// Stand-in for Unity's static services: Time, Input, Screen, Application, PlayerPrefs, Resources,
// Debug and RenderSettings. The host sets input and the prefs file; everything printed goes to Engine.Print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal const float fFrame = 1f / 30;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		static bool bDown, bHeld, bUp;
		static HashSet<KeyCode> aKeys = new HashSet<KeyCode>(), aKeysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration;
		public static bool multiTouchEnabled;
		public static int touchCount { get { return bHeld ? 1 : 0; } }
		public static bool GetMouseButtonDown(int uButton) { return uButton == 0 && bDown; }
		public static bool GetMouseButton(int uButton) { return uButton == 0 && bHeld; }
		public static bool GetMouseButtonUp(int uButton) { return uButton == 0 && bUp; }
		public static bool GetKey(KeyCode key) { return aKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return aKeysDown.Contains(key); }

		/// <summary>Pointer down at (or held and moved to) a screen point; up keeps the last point.</summary>
		public static void Press(float fX, float fY)
		{
			bDown = !bHeld;
			bHeld = true;
			mousePosition = new Vector3(fX, fY, 0);
		}
		public static void Release() { bUp = bHeld; bHeld = false; }
		public static void SetKey(KeyCode key, bool bHold) { if (!bHold) aKeys.Remove(key); else if (aKeys.Add(key)) aKeysDown.Add(key); }
		internal static void EndFrame() { bDown = bUp = false; aKeysDown.Clear(); }
		internal static void Reset() { bDown = bHeld = bUp = false; aKeys.Clear(); aKeysDown.Clear(); acceleration = Vector3.zero; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 480, height = 854;
		public static void SetResolution(int uWidth, int uHeight, bool bFullScreen) { width = uWidth; height = uHeight; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>Set by Quit; the host ends when it sees it.</summary>
		public static bool bQuit;
		public static void LoadLevel(string sName) { Engine.QueueLevel(sName, false); }
		public static void LoadLevelAdditive(string sName) { Engine.QueueLevel(sName, true); }
		public static void Quit() { bQuit = true; Engine.Print("Application.Quit"); }
		public static void OpenURL(string sUrl) { Engine.Print("OpenURL " + sUrl); }
	}

	/// <summary>Ints by key, kept in memory; with a file set, loaded from it and written on each SetInt.</summary>
	public static class PlayerPrefs
	{
		static SortedDictionary<string, int> aValues = new SortedDictionary<string, int>(StringComparer.Ordinal);
		static string sFile;

		public static int GetInt(string sKey) { return GetInt(sKey, 0); }
		public static int GetInt(string sKey, int uDefault) { return aValues.TryGetValue(sKey, out int u) ? u : uDefault; }
		public static void SetInt(string sKey, int uValue)
		{
			aValues[sKey] = uValue;
			if (sFile != null) File.WriteAllLines(sFile, Lines());
		}
		public static IEnumerable<string> Lines() { return aValues.Select(kv => kv.Key + "=" + kv.Value); }
		public static void Use(string sPath)
		{
			aValues.Clear();
			sFile = sPath;
			if (sPath == null || !File.Exists(sPath)) return;
			foreach (string sLine in File.ReadAllLines(sPath))
			{
				int uAt = sLine.LastIndexOf('=');
				if (uAt > 0 && int.TryParse(sLine.Substring(uAt + 1), out int u)) aValues[sLine.Substring(0, uAt)] = u;
			}
		}
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.txt beside the program; null when missing.</summary>
		public static Object Load(string sPath, Type type)
		{
			string sFile = Path.Combine(AppContext.BaseDirectory, "Resources", sPath + ".txt");
			return File.Exists(sFile) ? new TextAsset { name = Path.GetFileName(sPath), text = File.ReadAllText(sFile) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	/// <summary>Stand-in for the Android bridge: prints the class and the method; ads and dialogs are not rebuilt.</summary>
	public class AndroidJavaClass
	{
		string sClass;
		public AndroidJavaClass(string sClassName) { sClass = sClassName; }
		public void CallStatic(string sMethod) { Engine.Print("AndroidJavaClass " + sClass + "." + sMethod); }
	}
}
