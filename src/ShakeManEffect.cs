/*
 * Component with no behaviour; its only method, Main, is empty.
 */
using System;
[System.Serializable()]
public class ShakeManEffect
	: UnityEngine.MonoBehaviour
{

	public new virtual void  Main ()
	{
	}

}
