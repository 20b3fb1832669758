/*
 * Keeps a shadow under the player each LateUpdate: copies the player's x, z and rotation, keeps
 * its own y, and scales its x and z from the player's vertical speed.
 */
using System;
[System.Serializable()]
public class ShadowManager
	: UnityEngine.MonoBehaviour
{

	UnityEngine.GameObject player;
	ControlMan ControlManScript;


	public virtual void  Start ()
	{
		player = UnityEngine.GameObject.Find ( "/Player");

		this.ControlManScript = (ControlMan)player.GetComponent ( typeof(ControlMan));
	}


	public virtual void  LateUpdate ()
	{
		float fScale;
		UnityEngine.Vector3 shadowPos = this.transform.position;
		shadowPos.x = player.transform.position.x;
		this.transform.position = shadowPos;
		shadowPos = this.transform.position;
		shadowPos.z = player.transform.position.z; 
		this.transform.position = shadowPos;
		// Velocity.y 10 gives 0.8 and -10 gives 1.2, so rising shrinks the shadow and falling
		// grows it; sliding overrides the scale with 1.3.
		fScale = 1 - this.ControlManScript.velocity.y / 50.0f;
		if ( this.ControlManScript.bSlip)
		{
			fScale = 1.3f;
		}

		// 1、根据玩家速度缩放
		UnityEngine.Vector3 shadowScale = this.transform.localScale;
		shadowScale.x =fScale;
		this.transform.localScale = shadowScale;
		shadowScale = this.transform.localScale;
		shadowScale.z =fScale;
		this.transform.localScale = shadowScale;


		// 2、根据玩家转向而进行转向

		this.transform.rotation = player.transform.rotation;


	} // end func LateUpdate

	public new virtual void  Main ()
	{
	}

}
