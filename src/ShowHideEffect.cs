/*
 * Blinks this object's renderer while bFire is set, toggling it every 0.3 seconds.
 */
using System;
[System.Serializable()]
public class ShowHideEffect
	: UnityEngine.MonoBehaviour
{

	public bool bFire;
	float uTimeCount;
	int uFlashTime;
	ControlMan playerScript;


	public virtual void  Start ()
	{
		UnityEngine.GameObject playerGo = UnityEngine.GameObject.Find ("/Player");
		this.playerScript = (ControlMan) playerGo.GetComponent ( typeof(ControlMan));
	}


	public virtual void  Update ()
	{
		if ( bFire)
		{
			this.uTimeCount += UnityEngine.Time.deltaTime;
			if ( this.uTimeCount>=  0.3f)
			{
				this.gameObject.renderer.enabled = (! this.gameObject.renderer.enabled);
				this.uTimeCount = 0;
				this.uFlashTime ++;

				// Checked only at each toggle; once the player's bFlash is clear, the object
				// deactivates with its renderer left in whatever state the last toggle set.
				if ( ! this.playerScript.bFlash)
				{
					this.uFlashTime = 0;
					this.bFire = false;
					this.gameObject.active = false;
				}
			}
		}
	}

	public new virtual void  Main ()
	{
	}

}
