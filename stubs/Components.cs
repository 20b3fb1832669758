// Stand-in for Unity's built-in components and assets (cameras, clips, sound, GUI, renderers):
// plain data with the behaviour the game's scripts rely on; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum KeyCode { None = 0, Escape = 27, X = 120, Z = 122 }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public void SetTextureOffset(string sProperty, Vector2 offset) { }
		public void SetTextureScale(string sProperty, Vector2 scale) { }
	}
	/// <summary>A blank mesh: only the box it fills, in its object's local space.</summary>
	public class Mesh : Object
	{
		public Vector3 center, size;
	}
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override void OnCopied()
		{
			material = new Material { color = material.color, mainTexture = material.mainTexture, shader = material.shader };
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera[] allCameras { get { return Engine.FindAll<Camera>().Where(c => c.enabled).ToArray(); } }
		/// <summary>A perspective ray: fieldOfView is the vertical angle, the screen's aspect the horizontal.</summary>
		public Ray ScreenPointToRay(Vector3 vScreen)
		{
			float fTan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float fX = (vScreen.x / Screen.width * 2 - 1) * fTan * Screen.width / Screen.height;
			float fY = (vScreen.y / Screen.height * 2 - 1) * fTan;
			return new Ray(transform.position, transform.rotation * new Vector3(fX, fY, 1));
		}
		/// <summary>Screen point of a world point, for the host's `tree`.</summary>
		public Vector3 WorldToScreenPoint(Vector3 vWorld)
		{
			Vector3 v = transform.rotation.Inverse() * (vWorld - transform.position);
			float fTan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3((v.x / v.z / fTan * Screen.height / Screen.width + 1) * Screen.width / 2, (v.y / v.z / fTan + 1) * Screen.height / 2, v.z);
		}
	}

	public class AnimationState
	{
		public float speed = 1, length, time;
		public WrapMode wrapMode;
	}

	/// <summary>Named clips; the playing one advances by deltaTime*speed, and a Once clip stops at its end.</summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode = WrapMode.Once;
		internal Dictionary<string, AnimationState> aStates = new Dictionary<string, AnimationState>();
		internal string sClip;
		bool bPlaying;
		/// <summary>The clip last played, for the host.</summary>
		public string clip { get { return sClip; } }

		public AnimationState this[string sName] { get { return aStates.TryGetValue(sName, out AnimationState s) ? s : null; } }
		public bool isPlaying { get { return bPlaying; } }
		/// <summary>The host gives each clip its length.</summary>
		public void AddClip(string sName, float fLength)
		{
			aStates[sName] = new AnimationState { length = fLength };
			if (sClip == null) sClip = sName;
		}
		public void CrossFade(string sName)
		{
			if (!aStates.ContainsKey(sName)) return;
			if (sName != sClip || !bPlaying) aStates[sName].time = 0;
			sClip = sName;
			bPlaying = true;
		}
		public void Play() { if (sClip != null) CrossFade(sClip); }
		public void Stop() { bPlaying = false; if (sClip != null) aStates[sClip].time = 0; }
		public void Rewind(string sName) { if (aStates.ContainsKey(sName)) aStates[sName].time = 0; }
		internal void Advance(float fDelta)
		{
			if (!bPlaying || !enabled) return;
			AnimationState s = aStates[sClip];
			s.time += fDelta * s.speed;
			WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
			if ((mode == WrapMode.Once || mode == WrapMode.Default) && s.time >= s.length)
			{
				s.time = 0;
				bPlaying = false;
			}
		}
		internal override void OnCopied()
		{
			Dictionary<string, AnimationState> aOld = aStates;
			aStates = new Dictionary<string, AnimationState>();
			foreach (var kv in aOld) aStates[kv.Key] = new AnimationState { speed = kv.Value.speed, length = kv.Value.length, wrapMode = kv.Value.wrapMode };
			bPlaying = false;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Play and Stop only flag it; no particles are simulated.</summary>
	public class ParticleSystem : Component
	{
		internal bool bPlaying;
		/// <summary>Whether Play was the last call, for the host and tests.</summary>
		public bool isPlaying { get { return bPlaying; } }
		public int particleCount { get { return 0; } }
		public void Play() { bPlaying = true; }
		public void Stop() { bPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		/// <summary>pixelInset moved by the position times the screen size.</summary>
		public Rect screenRect
		{
			get
			{
				Vector3 v = transform.position;
				return new Rect(pixelInset.x + v.x * Screen.width, pixelInset.y + v.y * Screen.height, pixelInset.width, pixelInset.height);
			}
		}
		public bool HitTest(Vector3 vScreen) { return screenRect.Contains(vScreen.x, vScreen.y); }
	}
}
