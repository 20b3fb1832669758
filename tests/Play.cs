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
	/// <summary>Boots to the start menu and taps its start button.</summary>
	public Play StartRun()
	{
		Frames(32);
		TapAt("/UI_start/Group/UI_start_2D_start_btn/normal");
		return this;
	}
	public static MainLogic Logic { get { return Get<MainLogic>("/MainLogic"); } }
	public static ControlMan Man { get { return Get<ControlMan>("/Player"); } }
	public static Transform Player { get { return Obj("/Player").transform; } }
}
