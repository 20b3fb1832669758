/*
 * Shakes this object along local x while bVibrate is set, pausing whenever time scale is zero or
 * MainLogic reports a pause. Each four-frame cycle moves +step, -step, -step, +step, netting zero.
 * After two seconds of shaking, the effect ends at the close of the next cycle.
 */
using System;
[System.Serializable()]
public class ShakeEffect
	: UnityEngine.MonoBehaviour
{

	bool bMoveingCamera = true;
	public bool bVibrate;

	public bool bReadyToStopVibrate;
	int nVibrateDirection = 1;

	int uVibrateCount;
	public float fShakeStep = 0.06f;
	float nMoveStep;
	public float nElapseTime;
	public MainLogic MainLogicScript;

	public ShakeEffect()
	{
		// Copied again in Start, once Inspector values are set.
		nMoveStep = fShakeStep;
	}

	public virtual void  Start ()
	{
		// Changes to fShakeStep after Start have no effect, since Update only reads nMoveStep.
		nMoveStep = fShakeStep;
		UnityEngine.GameObject mainLogicGo = UnityEngine.GameObject.Find ("/MainLogic");
		this.MainLogicScript = (MainLogic) mainLogicGo.GetComponent ( typeof(MainLogic));
	}


	public virtual void  Update ()
	{
		if ( bVibrate&&
			( UnityEngine.Time.timeScale!= 0)&&
			( ! this.MainLogicScript.bPause))
		{
			// An nElapseTime of -1 stops the timer, so the shake runs until bReadyToStopVibrate is
			// set from outside.
			if ( nElapseTime!= -1)
			{
				this.nElapseTime = nElapseTime + UnityEngine.Time.deltaTime;
			}
			if ( uVibrateCount== 0)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += nMoveStep;
				this.transform.localPosition = shakePos;

			}
			else
			if ( uVibrateCount== 1)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += -nMoveStep;
				this.transform.localPosition = shakePos;
			}
			else
			if ( uVibrateCount== 2)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += -nMoveStep;
				this.transform.localPosition = shakePos;
			}
			else
			if ( uVibrateCount== 3)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += nMoveStep;
				this.transform.localPosition = shakePos;
				uVibrateCount = -1;
				if ( this.bReadyToStopVibrate)
				{
					this.bReadyToStopVibrate = false;
					this.bVibrate = false;
					// Resetting to 0 lets the next activation time two seconds afresh; a -1 timer
					// is overwritten here too.
					this.nElapseTime = 0;
				} // end if
			} // end if
			uVibrateCount ++;
			if ( nElapseTime>= 2)
			{
				this.bReadyToStopVibrate = true;
			}
		} // end if

	} // end Update func

	public new virtual void  Main ()
	{
	}

}
