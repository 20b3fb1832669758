/*
 * Drives the camera rig each frame. Update zooms it in or out while uMoveDirection is nonzero.
 * LateUpdate keeps its local x on the player's sideways offset from the current road, rolls it
 * with that offset and optionally applies a four-step x shake. It reads the player's ControlMan
 * and MainLogic's current road, so /Player and /MainLogic must both exist when Start runs.
 */
using System;
[System.Serializable()]
public class SelfCameraControl
	: UnityEngine.MonoBehaviour
{

	UnityEngine.GameObject player; // player



	// ControlMan
	ControlMan ControlManScript; // player ControlMan Script

	bool bMoveingCamera = true;
	public bool bVibrateCamera = true;
	public float fDeadVibrateCount;
	public bool bReadyToStopVibrate;
	int nVibrateDirection = 1;

	int uVibrateCount;
	float fShakeStep = 0.04f;
	float nMoveStep;
	public int uMoveDirection;
	public int uVibrateTime; 
	public MainLogic MainLogicScript;
	public float fMoveInterval;

	public SelfCameraControl()
	{
		nMoveStep = fShakeStep;
	}

	public virtual void  Start ()
	{
		this.player = UnityEngine.GameObject.Find ( "/Player");

		this.ControlManScript = (ControlMan)player.GetComponent ( typeof(ControlMan));
		UnityEngine.GameObject mainLogicGo = UnityEngine.GameObject.Find ("/MainLogic");
		this.MainLogicScript = (MainLogic) mainLogicGo.GetComponent ( typeof(MainLogic));


	}


	public virtual void  Update ()
	{
		if ( uMoveDirection!= 0)
		{
			this.move ();
		}

	}


	public virtual void  move ()
	{
		// Direction -1 widens the view by 2 degrees and raises the camera 0.05 per frame, and
		// direction 1 narrows and lowers it; from 60 the view reaches 86 on the 13th frame and is
		// clamped to 85.
		this.camera.fieldOfView += (uMoveDirection * -2);
		UnityEngine.Vector3 cameraPos = this.camera.transform.position;
		cameraPos.y += ( uMoveDirection * -0.05f);
		this.camera.transform.position = cameraPos;
		if ( uMoveDirection== -1)
		{
			if ( this.camera.fieldOfView>=  85)
			{
				this.camera.fieldOfView = 85;
				// Only the field-of-view limit ends the zoom; the height clamps below just hold y
				// while the zoom continues.
				uMoveDirection = 0;
			}


			
			if ( this.camera.transform.localPosition.y >= 3.8f)
			{
				UnityEngine.Vector3 cameraLocalPos = this.camera.transform.localPosition;
				cameraLocalPos.y = 3.8f;
				this.camera.transform.localPosition = cameraLocalPos;
			}
		}
		if ( uMoveDirection== 1)
		{
			if ( this.camera.fieldOfView<=  60)
			{this.camera.fieldOfView = 60; uMoveDirection = 0;}
			if ( this.camera.transform.localPosition.y <= 2.2f)
			{
				UnityEngine.Vector3 cameraLocalPos = this.camera.transform.localPosition;
				cameraLocalPos.y = 2.2f;
				this.camera.transform.localPosition = cameraLocalPos;
			}
		}
	}


	public virtual void  LateUpdate ()
	{
		// compute the move interval
		if ( UnityEngine.Mathf.Abs(MainLogicScript.currentRunRoad.transform.localEulerAngles.y - 0)<=  5)
		{
			// 90~0
			this.fMoveInterval = MainLogicScript.currentRunRoad.transform.position.x - player.transform.position.x;

		}
		else
		if ( UnityEngine.Mathf.Abs(MainLogicScript.currentRunRoad.transform.localEulerAngles.y - 180)<=  5)
		{
			this.fMoveInterval = player.transform.position.x - MainLogicScript.currentRunRoad.transform.position.x;
		}
		
		else
		if ( UnityEngine.Mathf.Abs(MainLogicScript.currentRunRoad.transform.localEulerAngles.y - 90)<=  5)
		{
			// 0~90
			this.fMoveInterval = player.transform.position.z - MainLogicScript.currentRunRoad.transform.position.z;
		}
		else
		{
			this.fMoveInterval = MainLogicScript.currentRunRoad.transform.position.z - player.transform.position.z;
		}
		if ( this.ControlManScript.bTouchNewRoad&&
			( this.ControlManScript.uTurning== 0))
		{
			if ( (! this.ControlManScript.bFailed)&&
				( UnityEngine.Mathf.Abs(this.fMoveInterval)>=  1.5f))
			{
				// The return skips both the follow and the shake for this frame; once bFailed is
				// set, the camera keeps following beyond 1.5.
				UnityEngine.Debug.Log ( "out of road to dead! =" + this.fMoveInterval);
				return;
			}
			UnityEngine.Vector3 localPos = this.transform.localPosition;
			localPos.x = this.fMoveInterval;
			this.transform.localPosition = localPos;
			UnityEngine.Vector3 crackPos = this.ControlManScript.sCrackParticle.transform.localPosition;
			crackPos.x =  fMoveInterval;
			this.ControlManScript.sCrackParticle.transform.localPosition = crackPos;
			// 设置倾斜角度
			UnityEngine.Vector3 localAngles = this.transform.localEulerAngles;
			// An offset of 0.5 gives local x 0.5 and a 1.5 degree roll.
			localAngles.z = fMoveInterval * 3;
			this.transform.localEulerAngles = localAngles;
		} // end if

		// 抖动
		if ( bVibrateCamera)
		{
			// The phases add +s, -s, -s, +s, so a full cycle nets zero; s is 0.04 plus
			// fDeadVibrateCount. When the follow block has just set x, each offset is measured
			// from fMoveInterval instead of accumulating.
			float fVibrateStep =  this.fDeadVibrateCount + nMoveStep;
			if ( uVibrateCount== 0)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += fVibrateStep;
				this.transform.localPosition = shakePos;

			}
			else
			if ( uVibrateCount== 1)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += -fVibrateStep;
				this.transform.localPosition = shakePos;
			}
			else
			if ( uVibrateCount== 2)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += -fVibrateStep;
				this.transform.localPosition = shakePos;
			}
			else
			if ( uVibrateCount== 3)
			{
				UnityEngine.Vector3 shakePos = this.transform.localPosition;
				shakePos.x += fVibrateStep;
				this.transform.localPosition = shakePos;
				uVibrateCount = -1;

				// Counts completed cycles; the shake stops at the end of a cycle once six or more
				// have run and bReadyToStopVibrate is set.
				this.uVibrateTime = this.uVibrateTime + 1;  
				if ( (this.uVibrateTime>= 6)&& this.bReadyToStopVibrate)
				{
					this.uVibrateTime = 0;
					this.bReadyToStopVibrate = false;
					this.bVibrateCamera = false;
				} // end if 
			} // end if
			uVibrateCount ++;
		} // end if




	} // end method LateUpdate

	public new virtual void  Main ()
	{
	}

}
