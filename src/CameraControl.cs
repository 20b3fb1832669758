/*
 * Moves this camera with selfCamera on x, z and rotation while sliding its own height on demand.
 * nMoveDirection -1 lowers it to -1, and nMoveDirection 1 raises it back to nPrePositionY. When
 * the rise ends, the code switches the player's follow camera off and its self camera on,
 * crossfades to "run", sets the character height to 2.19 and clears bSlip. Start places the camera
 * behind the player at a fixed height and depth.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraControl : MonoBehaviour
{
	private GameObject player;

	private ControlMan playerScript;

	public Camera selfCamera;

	private bool bMoveingCamera;

	public int nMoveDirection;

	public float nPrePositionY;

	public CameraControl()
	{
		bMoveingCamera = true;
	}

	public virtual void Start()
	{
		player = GameObject.Find("/Player");
		playerScript = (ControlMan)player.GetComponent(typeof(ControlMan));
		Vector3 position = transform.position;
		// Only the x of a point 2.5 units behind the player along its forward vector is used, and
		// y and z get fixed values below.
		position.x = (player.transform.position - player.transform.forward * 2.5f).x;
		transform.position = position;
		position = transform.position;
		position.y = 1f;
		transform.position = position;
		position = transform.position;
		position.z = -4f;
		transform.position = position;
	}

	public virtual void Update()
	{
		// The step is applied per frame without deltaTime, so the slide speed depends on frame
		// rate.
		float fStep = 0.18f;
		Vector3 position = transform.position;
		position.x = selfCamera.transform.position.x;
		transform.position = position;
		position = transform.position;
		position.z = selfCamera.transform.position.z;
		transform.position = position;
		transform.rotation = selfCamera.transform.rotation;
		if (nMoveDirection != 0)
		{
			if (nMoveDirection == -1)
			{
				position = transform.position;
				position.y = transform.position.y + fStep * nMoveDirection;
				transform.position = position;
				// The camera is clamped at -1 so the descent stops exactly there and the direction
				// resets to 0.
				if (transform.position.y <= -1f)
				{
					position = transform.position;
					position.y = -1f;
					transform.position = position;
					nMoveDirection = 0;
				}
			}
			else if (nMoveDirection == 1)
			{
				position = transform.position;
				// Rising uses three times the step, 0.54 per frame, so going from -1 to a stored
				// height of 1 takes about four frames.
				position.y = transform.position.y + fStep * nMoveDirection * 3f;
				transform.position = position;
				if (transform.position.y >= nPrePositionY)
				{
					position = transform.position;
					position.y = nPrePositionY;
					transform.position = position;
					nMoveDirection = 0;
					// These changes to the player happen only once, when the rise reaches the
					// stored height.
					playerScript.Camera_Follow.enabled = false;
					playerScript.Camera_Self.enabled = true;
					playerScript.animationTarget.CrossFade("run");
					playerScript.character.height = 2.19f;
					playerScript.bSlip = false;
				}
			}
		}
	}

	/// <summary>
	/// The x and z copy is repeated here, after every Update, so this camera matches selfCamera's
	/// latest position, and the field of view is copied too.
	/// </summary>
	public virtual void LateUpdate()
	{
		Vector3 position = transform.position;
		position.x = selfCamera.transform.position.x;
		transform.position = position;
		position = transform.position;
		position.z = selfCamera.transform.position.z;
		transform.position = position;
		camera.fieldOfView = selfCamera.camera.fieldOfView;
	}

	public virtual void Main()
	{
	}
}
