/*
 * Copies the player's SelfCamera pose onto this object every frame, keeping only its heading and
 * setting height to 0, so UI placed from it ignores camera pitch, roll and height.
 */
using UnityEngine;

[System.Serializable]
public class UiCameraPositionAdjust : MonoBehaviour {
	private GameObject player;
	public GameObject selfCamera;

#region standard

	public virtual void Start () {
		selfCamera = GameObject.Find("/Player/SelfCamera");
		var playerCam = selfCamera.transform.position;
		transform.position = playerCam;
		transform.rotation = selfCamera.transform.rotation;
	}
	
	public virtual void Update () {
	}

	public virtual void LateUpdate () {
		var playerCam = selfCamera.transform.position;
		transform.position = playerCam;
		transform.rotation = selfCamera.transform.rotation;
		var rotation = transform.rotation;
		// Zeroing the quaternion's x and z leaves y and w, a turn about the vertical axis only.
		rotation.x = 0;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.z = 0;
		transform.rotation = rotation;
		var position = transform.position;
		position.y = 0;
		transform.position = position;
	}
#endregion
}
