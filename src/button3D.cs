/*
 * Turns a 3D object into a button by switching between its children named normal and press. On
 * mouse-down, Update casts a ray from the UICamera against layer 8. If the ray hits one of this
 * object's children, it plays sound 0 and either shows the pressed look or, when bSwitch is set,
 * flips the look. On mouse-up a caller asks release whether the press counts as a click.
 */
using UnityEngine;

[System.Serializable]
public class button3D : MonoBehaviour {
	private GameObject sNormal;
	private GameObject sPressed;
	private GameObject sCurrentTouchObject;
	private bool bPressed = false;
	public Camera uiCamera;
	public MainLogic MainLogicScript;
	public bool bSwitch = false;
	private bool bUpdate = false;

#region standard

	public virtual void Start () {
		foreach (Transform child in transform) {
			if (child.name == "normal") {
				sNormal = child.gameObject;
			}
			if (child.name == "press") {
				sPressed = child.gameObject;
				sPressed.SetActiveRecursively( false );
			}
		}
		
		foreach (Camera cam in Camera.allCameras)
			if (cam.name == "UICamera") {
				uiCamera = cam;
				break;
			}
		
		var MainObject = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)MainObject.GetComponent(typeof(MainLogic));
	}

	public virtual void Update () {
		if (Input.GetMouseButtonDown(0)) {
			var ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			int mask = (1 << 8);

			// The collider that is hit must be a direct child of this object, since the colliders
			// sit on the children.
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask) && hit.transform.parent.transform == gameObject.transform) {
				MainLogicScript.playSfx(0);

				if (bSwitch) {
					sNormal.SetActiveRecursively( !sNormal.active );
					sPressed.SetActiveRecursively( !sPressed.active );
					bUpdate = true;
				}
				else {
					bPressed = true;
					sNormal.SetActiveRecursively( false );
					sPressed.SetActiveRecursively( true );
					sCurrentTouchObject = sPressed;
				}
			}
		}

		touchesMoved();
	}

	public virtual void touchesMoved() {
		if (bPressed && !bSwitch) {
			var ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			int mask = (1 << 8);
		
			// While the button is held it stays pressed only while the pointer is over the press
			// child; dragging off shows normal, and moving back over it presses it again.
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask) && hit.transform == sCurrentTouchObject.transform) {
				sNormal.SetActiveRecursively( false );
				sPressed.SetActiveRecursively( true );
				sCurrentTouchObject = sPressed;
			}
			else {
				sNormal.SetActiveRecursively( true );
				sPressed.SetActiveRecursively( false );
				sCurrentTouchObject = sNormal;
			}
		}
	}
#endregion

#region new method

	/// <summary>
	/// In switch mode, returns true once per toggle. Otherwise it returns true only if the pressed
	/// look is still showing, so letting go after dragging off is not a click.
	/// </summary>
	public virtual bool release(Vector3 mousePos) {
		if (bSwitch && bUpdate) {
			bUpdate = false;
			return true;
		}
		// button click
		else if (sPressed.active && !bSwitch) {
			bPressed = false;
			sNormal.SetActiveRecursively( true );
			sPressed.SetActiveRecursively( false );
			return true;
		}
		else {
			bPressed = false;
			return false;
		}
	}

	public virtual void setIsOn(bool bOn) {
		if (bOn) {
			sNormal.SetActiveRecursively( false );
			sPressed.SetActiveRecursively( true );
		}
		else {
			sNormal.SetActiveRecursively( true );
			sPressed.SetActiveRecursively( false );
		}
	}
#endregion
}
