using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's game fresh for a test, in memory, and plays it as a user would.</summary>
public class Play
{
	public List<string> aPrinted = new List<string>();

	public Play(params string[] aPrefs)
	{
		Engine.Print = aPrinted.Add;
		Program.Start(null, 1);
		foreach (string s in aPrefs)
		{
			string[] a = s.Split('=');
			PlayerPrefs.SetInt(a[0], int.Parse(a[1]));
		}
	}
	public Play Frames(int uCount) { Program.Frames(uCount); return this; }
	public void Do(string sCommand) { Program.Command(sCommand); }
	public static T Get<T>(string sPath) where T : Component { return (T)Engine.Lookup(sPath, false).GetComponent(typeof(T)); }
	public static GameObject Obj(string sPath) { return Engine.Lookup(sPath, false); }
	public bool Printed(string sText) { return aPrinted.Exists(s => s.Contains(sText)); }

	/// <summary>Taps where the UICamera sees the box of the object at sPath.</summary>
	public void TapAt(string sPath)
	{
		Collider c = Get<Collider>(sPath);
		c.GetBounds(out Vector3 v);
		Vector3 p = Get<Camera>("/UICamera").WorldToScreenPoint(v);
		Do("tap " + p.x + " " + p.y);
	}
	/// <summary>Taps the middle of the GUITexture at sPath.</summary>
	public void TapGui(string sPath)
	{
		Rect r = Get<GUITexture>(sPath).screenRect;
		Do("tap " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
	}
	/// <summary>A saved game past the tutorial (later prefs override), booted and started.</summary>
	public static Play NewRun(params string[] aPrefs)
	{
		List<string> aAll = new List<string> { "save file exit=1", "isguide=0", "music=1", "sfx=1", "sensitive=2" };
		aAll.AddRange(aPrefs);
		return new Play(aAll.ToArray()).StartRun();
	}
	/// <summary>Boots to the start menu and taps its start button.</summary>
	public Play StartRun() { return Open("start_btn", 0); }
	/// <summary>Plays frames with no input until bDone, at most uMax.</summary>
	public bool Until(Func<bool> bDone, int uMax)
	{
		for (int i = 0; i < uMax && !bDone(); i++) Frames(1);
		return bDone();
	}
	public void Swipe(float fDx, float fDy) { Do("swipe 240 400 " + (240 + fDx) + " " + (400 + fDy)); }
	public void SwipeTurn(int nDirection) { Swipe(nDirection * 150, 0); }

	/// <summary>
	/// Plays frames until bDone or uMax frames: turns at each corner (right at a right corner, else
	/// left) and jumps every "hole", "block" and "block_s" ahead, but the one named sLetHit.
	/// </summary>
	public bool Run(Func<bool> bDone, int uMax, string sLetHit = null)
	{
		for (int i = 0; i < uMax; i++)
		{
			if (bDone()) return true;
			ControlMan man = Man;
			string sAhead = HazardAhead(5);
			bool bNearCorner = man.currentCorner != null && Vector3.Distance(man.currentCorner.position, Player.position) <= 9;
			if (!man.bFailed && bNearCorner && !man.bAlreadyTurn && man.uTurning == 0 && man.bTouchNewRoad && man.uCorrectTurnDirection == 0)
				SwipeTurn(man.uCurrentCornerType == 1 ? 1 : -1);
			else if (!man.bFailed && sAhead != null && !man.bJump && sAhead != sLetHit)
				Swipe(0, 150);
			else
				Frames(1);
		}
		return bDone();
	}
	/// <summary>The children named sName of every road piece in the scene.</summary>
	public static IEnumerable<Transform> PieceChildren(string sName)
	{
		foreach (GameObject road in Engine.Roots())
			foreach (Transform piece in road.transform)
				foreach (Transform child in piece)
					if (child.name == sName) yield return child;
	}
	/// <summary>"hole", "block" or "block_s" for the nearest such piece ahead of the runner within fRange.</summary>
	public static string HazardAhead(float fRange)
	{
		Transform p = Player;
		foreach (GameObject road in Engine.Roots())
		{
			if (road.name != "Road(Clone)") continue;
			foreach (Transform piece in road.transform)
			{
				if (!piece.name.StartsWith("holeway") && !piece.name.StartsWith("blockway")) continue;
				Vector3 d = piece.position - p.position;
				float fAhead = d.x * p.forward.x + d.z * p.forward.z;
				float fSide = d.x * p.forward.z - d.z * p.forward.x;
				if (fAhead > 0 && fAhead <= fRange && Math.Abs(fSide) < 1.6f)
				{
					foreach (Transform child in piece)
						if (child.name == "block" || child.name == "block_s") return child.name;
					if (piece.name.StartsWith("holeway")) return "hole";
				}
			}
		}
		return null;
	}
	/// <summary>The digits that the Number3D objects named sName under sParent show, in order.</summary>
	public static string Digits(string sParent, string sName)
	{
		string s = "";
		foreach (Transform t in Obj(sParent).transform)
			if (t.name == sName)
				foreach (Transform cell in t) if (cell.gameObject.active) s += cell.name;
		return s;
	}
	public static bool Shown(string sPath) { return Obj(sPath) != null && Obj(sPath).active; }
	/// <summary>Boots to the start menu, taps one of its buttons and lets the screen open for uFrames.</summary>
	public Play Open(string sButton, int uFrames = 2)
	{
		Frames(32);
		TapAt("/UI_start/Group/UI_start_2D_" + sButton + "/normal");
		return Frames(uFrames);
	}
	public static MainLogic Logic { get { return Get<MainLogic>("/MainLogic"); } }
	public static ControlMan Man { get { return Get<ControlMan>("/Player"); } }
	public static Transform Player { get { return Obj("/Player").transform; } }
}
