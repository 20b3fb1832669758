using System;
[System.Serializable()]
public class RunnerMove
	: UnityEngine.MonoBehaviour
{

	public bool bMove; // 是否移动


	public virtual void  Start ()
	{
	} // end func Start


	public virtual void  Update ()
	{
		// 可移动
		if ( bMove)   
		{
			// 移动
			UnityEngine.Vector3 localPos = this.transform.localPosition;
			// Moves 0.2 units per frame, not per second, so speed follows frame rate.
			localPos.z -= 0.2f;
			this.transform.localPosition = localPos;

			// 检测是否超出范围
			if ( this.transform.localPosition.z<=  -3f)
			{
				/// 超出则死亡
				UnityEngine.GameObject playerGo = UnityEngine.GameObject.Find ("/Player");
				ControlMan playerScript = (ControlMan) playerGo.GetComponent ( typeof(ControlMan) );
				playerScript.dead ();
				bMove = false;

			} // end if

		} // end if
	} // end func Update

	public virtual void  reset ()
	{
		UnityEngine.Vector3 localPos = this.transform.localPosition;
		// reset only restores z and leaves bMove as it is.
		localPos.z = -0.3224705f;
		this.transform.localPosition = localPos;
	} // end func reset

	public new virtual void  Main ()
	{
	}

}
