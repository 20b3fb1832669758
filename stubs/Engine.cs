// Stand-in for the Unity engine's own loop: the loaded scene, messages by name, prefab copies,
// queued destroys and level loads, and the frame order of Unity 3.x. The host drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> aObjects = new List<GameObject>();
		internal static List<Object> aDestroyQueue = new List<Object>();
		static List<KeyValuePair<string, bool>> aLevelQueue = new List<KeyValuePair<string, bool>>();
		static Dictionary<string, Action> aLevels = new Dictionary<string, Action>();
		static HashSet<string> aReported = new HashSet<string>();
		internal static int uBuildDepth;
		static GUITexture pMouseOver;
		public static int uFrame;
		/// <summary>Names of the levels loaded since the last LoadLevel, in order.</summary>
		public static List<string> aLoadedLevels = new List<string>();
		/// <summary>Where printed lines go; the host prints them, tests may read them.</summary>
		public static Action<string> Print = Console.WriteLine;

		internal static IEnumerable<GameObject> Live() { return aObjects.ToArray().Where(go => !go.bDestroyed); }
		/// <summary>"/A/B" walks from a scene root, "A/B" and "name" match anywhere.</summary>
		public static GameObject Lookup(string sPath, bool bActiveOnly)
		{
			string[] aParts = sPath.TrimStart('/').Split('/');
			foreach (GameObject go in Live())
			{
				if ((bActiveOnly && !go.active) || go.name != aParts[aParts.Length - 1]) continue;
				Transform t = go.transform;
				int i = aParts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == aParts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!sPath.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
		public static IEnumerable<GameObject> Roots() { return Live().Where(go => go.transform.parent == null); }

		/// <summary>Clears the scene, the queues, time and input, for a fresh start.</summary>
		public static void Reset(int uSeed)
		{
			aObjects.Clear(); aDestroyQueue.Clear(); aLevelQueue.Clear(); aLoadedLevels.Clear(); aReported.Clear();
			uFrame = 0; pMouseOver = null;
			Time.time = 0; Time.timeScale = 1;
			Input.Reset();
			Screen.width = 480; Screen.height = 854;
			Random.rand = new System.Random(uSeed);
		}
		public static void RegisterLevel(string sName, Action build) { aLevels[sName] = build; }

		/// <summary>Keeps a hierarchy out of the scene as a template for Instantiate.</summary>
		public static GameObject Template(GameObject go)
		{
			go.bTemplate = true;
			aObjects.Remove(go);
			foreach (Transform t in go.transform) Template(t.gameObject);
			return go;
		}

		internal static Type TypeNamed(string sName)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(sName) ?? a.GetType("UnityEngine." + sName);
				if (t != null) return t;
			}
			throw new ArgumentException("no class named " + sName);
		}

		/// <summary>Calls a message by name, public or not; an exception is printed once per script, message and type.</summary>
		internal static void Call(MonoBehaviour mb, string sMessage, params object[] aArgs)
		{
			MethodInfo m = null;
			for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == sMessage && x.GetParameters().Length <= aArgs.Length);
			if (m == null) return;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : aArgs);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				// Unity logs every exception a message throws; here each script, message and
				// exception type is printed only the first time.
				if (aReported.Add(mb.GetType().Name + "." + sMessage + ":" + inner.GetType().Name))
					Print(inner.GetType().Name + " in " + mb.GetType().Name + "." + sMessage + ": " + inner.Message);
			}
		}
		/// <summary>Awake, then UnityScript's Main where the class has one: once, when its object is first active.</summary>
		internal static void Create(Component c)
		{
			if (c is MonoBehaviour mb && mb.gameObject.active && !mb.bAwoken)
			{
				mb.bAwoken = true;
				Call(mb, "Awake");
				Call(mb, "Main");
			}
		}

		/// <summary>Copies an object with its children and components; scripts are made anew and get the public fields.</summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> aMap = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> aScripts = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(original, null, aMap, aScripts);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			// Only public fields declared in script classes carry over to the copy; Unity's
			// Instantiate also copies private fields marked SerializeField.
			foreach (var kv in aScripts)
				foreach (FieldInfo f in kv.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)))
						f.SetValue(kv.Value, Remap(f.GetValue(kv.Key), aMap));
			foreach (var kv in aScripts) Create(kv.Value);
			return copy;
		}
		static GameObject CopyTree(GameObject go, Transform parent, Dictionary<Object, Object> aMap, List<KeyValuePair<Component, Component>> aScripts)
		{
			GameObject copy = new GameObject(go.name) { bActive = go.bActive, layer = go.layer };
			aMap[go] = copy;
			Transform t = copy.transform;
			t.pParent = parent;
			parent?.aChildren.Add(t);
			t.vLocalPosition = go.transform.vLocalPosition;
			t.qLocalRotation = go.transform.qLocalRotation;
			t.vLocalScale = go.transform.vLocalScale;
			aMap[go.transform] = t;
			foreach (Component c in go.aComponents)
			{
				if (c is Transform) continue;
				Component cc = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.CloneFor(copy);
				cc.gameObject = copy;
				if (c is MonoBehaviour mb) ((MonoBehaviour)cc).enabled = mb.enabled;
				copy.aComponents.Add(cc);
				aMap[c] = cc;
				if (c is MonoBehaviour) aScripts.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in go.transform) CopyTree(child.gameObject, t, aMap, aScripts);
			return copy;
		}
		static object Remap(object value, Dictionary<Object, Object> aMap)
		{
			if (value is Object o && aMap.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array a && !(value is string))
			{
				Array aCopy = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) aCopy.SetValue(Remap(a.GetValue(i), aMap), i);
				return aCopy;
			}
			return value;
		}

		/// <summary>Builds a level at once (the host's first load); later loads come through the queue.</summary>
		public static void LoadNow(string sName, bool bAdditive)
		{
			if (!aLevels.TryGetValue(sName, out Action build))
			{
				Print("Level '" + sName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Print((bAdditive ? "LoadLevelAdditive " : "LoadLevel ") + sName);
			if (!bAdditive)
			{
				foreach (GameObject go in Roots()) if (!go.bKeep) DestroyNow(go);
				aLoadedLevels.Clear();
			}
			aLoadedLevels.Add(sName);
			int uFirst = aObjects.Count;
			uBuildDepth++;
			try { build(); }
			finally { uBuildDepth--; }
			foreach (GameObject go in aObjects.Skip(uFirst).ToArray())
				foreach (Component c in go.aComponents.ToArray()) Create(c);
		}
		internal static void QueueLevel(string sName, bool bAdditive) { aLevelQueue.Add(new KeyValuePair<string, bool>(sName, bAdditive)); }

		static void DestroyNow(Object o)
		{
			if (o.bDestroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform) DestroyNow(t.gameObject);
				go.transform.pParent?.aChildren.Remove(go.transform);
				// No OnDisable or OnDestroy message is sent here, unlike Unity, which sends
				// OnDestroy to the scripts of a destroyed object.
				foreach (Component c in go.aComponents) c.bDestroyed = true;
				go.bDestroyed = true;
				aObjects.Remove(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.gameObject.aComponents.Remove(c);
				c.bDestroyed = true;
			}
		}

		static IEnumerable<MonoBehaviour> Scripts() { return FindAll<MonoBehaviour>().Where(mb => mb.enabled && !mb.bDestroyed); }

		/// <summary>One frame: Start, mouse events, Update, LateUpdate, clips, destroys, level loads.</summary>
		public static void Frame()
		{
			// No FixedUpdate or OnGUI step runs in this frame, unlike Unity's loop, which calls
			// both.
			Time.deltaTime = Time.fFrame * Time.timeScale;
			Time.time += Time.deltaTime;
			bool bStarting = true;
			while (bStarting)
			{
				bStarting = false;
				foreach (MonoBehaviour mb in Scripts().ToArray())
					if (!mb.bStarted && mb.enabled && mb.gameObject.active && !mb.bDestroyed)
					{
						mb.bStarted = true;
						bStarting = true;
						Call(mb, "Start");
					}
			}
			MouseEvents();
			foreach (MonoBehaviour mb in Scripts().ToArray()) if (mb.bStarted && mb.enabled && mb.gameObject.active) Call(mb, "Update");
			foreach (MonoBehaviour mb in Scripts().ToArray()) if (mb.bStarted && mb.enabled && mb.gameObject.active) Call(mb, "LateUpdate");
			foreach (Animation clips in FindAll<Animation>()) clips.Advance(Time.deltaTime);
			Object[] aDestroy = aDestroyQueue.ToArray();
			aDestroyQueue.Clear();
			foreach (Object o in aDestroy) DestroyNow(o);
			var aLoads = aLevelQueue.ToArray();
			aLevelQueue.Clear();
			foreach (var kv in aLoads) LoadNow(kv.Key, kv.Value);
			Input.EndFrame();
			uFrame++;
		}

		static void SendMouse(GUITexture g, string sMessage)
		{
			if (g != null && !g.bDestroyed && g.gameObject.active)
				foreach (Component c in g.gameObject.aComponents.ToArray())
					if (c is MonoBehaviour mb && mb.enabled) Call(mb, sMessage);
		}
		static void MouseEvents()
		{
			GUITexture pOver = null;
			// Only GUITextures get mouse messages here; Unity also sends them to objects with
			// colliders.
			foreach (GUITexture g in FindAll<GUITexture>())
				if (g.enabled && g.HitTest(Input.mousePosition)) pOver = g;
			if (pOver != pMouseOver)
			{
				SendMouse(pMouseOver, "OnMouseExit");
				SendMouse(pOver, "OnMouseEnter");
				pMouseOver = pOver;
			}
			if (Input.GetMouseButtonDown(0)) SendMouse(pOver, "OnMouseDown");
			// OnMouseUp goes to the GUITexture under the pointer at release, while Unity sends it
			// to the one that got OnMouseDown, wherever the pointer is.
			if (Input.GetMouseButtonUp(0)) SendMouse(pOver, "OnMouseUp");
		}
		/// <summary>Every component of type T on an active object of the scene.</summary>
		public static IEnumerable<T> FindAll<T>() where T : Component
		{
			foreach (GameObject go in Live())
				if (go.active) foreach (Component c in go.aComponents.ToArray()) if (c is T t) yield return t;
		}
	}
}
