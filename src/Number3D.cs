/*
 * Shows one entry of aNumCell at a time: Start hides entries 1 to 11 and shows entry 0, and
 * setFrame hides the shown entry before activating the requested one.
 */
using System;
[System.Serializable()]
public class Number3D
	: UnityEngine.MonoBehaviour
{

	public UnityEngine.GameObject[] aNumCell;
	int uCurrentFrameID;
	int uTestCount;


	public Number3D()
	{
	}


	public virtual void  Start ()
	{
		for ( int a = 1; a <=  11; a ++)
		{
			aNumCell [a].SetActiveRecursively (false);
		}
		setFrame (0);
	}


	public virtual void  Update ()
	{
		
	}


	public virtual void  setFrame (int uFrame)
	{
		aNumCell [uCurrentFrameID].SetActiveRecursively (false);
		uCurrentFrameID = uFrame;
		aNumCell [uCurrentFrameID].SetActiveRecursively (true);
	}


	public new virtual void  Main ()
	{
	}

}
