// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour (Unity 3.x rules):
// only the members the game's scripts call, plus the few the host needs to build levels.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool bDestroyed;
		string sName;
		/// <summary>
		/// Assigning name on a Component here stores a value that this getter never reads, so the
		/// reported name stays the same. In Unity the same assignment renames the GameObject.
		/// </summary>
		public string name { get { return this is Component c ? c.gameObject.name : sName; } set { sName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.bDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && bDestroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object o) { if (!IsNull(o)) Engine.aDestroyQueue.Add(o); }
		public static void DestroyObject(Object o) { Destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.bKeep = true;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Here a null original fails with a NullReferenceException, and an Object that is
			// neither a GameObject nor a Component fails with an InvalidCastException. Unity
			// throws an ArgumentException for null and can copy other kinds of Object.
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.Copy(go, position, rotation);
			return original is Component ? copy.GetComponent(original.GetType()) : copy;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> aFound = new List<Object>();
			foreach (GameObject go in Engine.Live())
			{
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) aFound.Add(go);
				foreach (Component c in go.aComponents) if (type.IsInstanceOfType(c)) aFound.Add(c);
			}
			Array aTyped = Array.CreateInstance(type, aFound.Count);
			for (int i = 0; i < aFound.Count; i++) aTyped.SetValue(aFound[i], i);
			return (Object[])aTyped;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> aComponents = new List<Component>();
		internal bool bActive = true, bKeep, bTemplate;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			aComponents.Add(transform);
			Engine.aObjects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool active
		{
			get { return bActive; }
			set
			{
				bool bWaking = value && !bActive && !bTemplate && Engine.uBuildDepth == 0;
				bActive = value;
				if (bWaking) foreach (Component c in aComponents.ToArray()) Engine.Create(c);
			}
		}
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }

		public static GameObject Find(string sPath) { return Engine.Lookup(sPath, true); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in aComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string sType) { return GetComponent(Engine.TypeNamed(sType)); }
		public Component AddComponent(string sType) { return AddComponent(Engine.TypeNamed(sType)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			aComponents.Add(c);
			if (!bTemplate && Engine.uBuildDepth == 0) Engine.Create(c);
			return c;
		}
		public void SetActiveRecursively(bool bState)
		{
			active = bState;
			foreach (Transform t in transform) t.gameObject.SetActiveRecursively(bState);
		}
		public void SendMessage(string sMessage, object value)
		{
			foreach (Component c in aComponents.ToArray())
				if (c is MonoBehaviour mb) Engine.Call(mb, sMessage, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public Animation animation { get { return gameObject.animation; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string sType) { return gameObject.GetComponent(sType); }
		/// <summary>Deep-copies what a copy must not share, after a memberwise clone.</summary>
		internal virtual void OnCopied() { }
		internal Component CloneFor(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			c.OnCopied();
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bStarted, bAwoken;
		public static void print(object message) { Debug.Log(message); }
	}
}
