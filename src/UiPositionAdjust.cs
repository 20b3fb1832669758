/*
 * Places this UI group 0.6589297 units in front of the UICamera, facing the same way, and follows
 * the camera on x and z in every LateUpdate while keeping the local height of 0.8 set in Start.
 * Update turns every child about its vertical axis by device tilt, up to 25 degrees each way.
 */
using UnityEngine;

[System.Serializable]
public class UiPositionAdjust : MonoBehaviour {

	private GameObject player;
	private float fInitY;
	private MainLogic MainLogicScript;

#region standard

	public virtual void Start() {
		var uiCamera = GameObject.Find("/UICamera");
		var uiPosition = uiCamera.transform.position + (uiCamera.transform.forward * 0.6589297f);
		transform.position = uiPosition;
		transform.rotation = uiCamera.transform.rotation;

		fInitY = transform.eulerAngles.y;

		var localPos = transform.localPosition;
		localPos.y = 0.8f;
		transform.localPosition = localPos;

		var MainObject = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)MainObject.GetComponent(typeof(MainLogic));
	}

	public virtual void Update() {
		// An acceleration.y of 0.4 turns the children 10 degrees. A nonzero bInvertY reads the x
		// axis instead, and a nonzero bInvertX reverses the direction.
		var rate = Input.acceleration.y;
		if (MainLogicScript.gameDataScript.bInvertY != 0)
			rate = Input.acceleration.x;

		if (MainLogicScript.gameDataScript.bInvertX != 0)
			rate = -rate;

		foreach (Transform child in transform) {
			var angles = child.localEulerAngles;
			angles.y = rate * 25.0f;
			child.localEulerAngles = angles;
		}
	}

	public virtual void LateUpdate() {
		var uiCamera = GameObject.Find("/UICamera");
		var newPos = uiCamera.transform.position + (uiCamera.transform.forward * 0.6589297f);
		var position = transform.position;
		position.x = newPos.x;
		transform.position = position;
		position = transform.position;
		position.z = newPos.z;
		transform.position = position;
		transform.rotation = uiCamera.transform.rotation;

		fInitY = transform.eulerAngles.y;
	}

#endregion
}
