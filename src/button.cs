/*
 * Turns a GUITexture into a button that swaps between its starting texture and pressedTexture and,
 * on release, sends "ComponentsCallBack" with its own game object to sender. The mouse handlers
 * share the uState counter: entering and pressing each add one, so a value of 2 means pressed
 * while over the button. Update handles touch input, overriding the mouse state each frame, and
 * fires the same callback when the last touch lifts. Each press also asks MainLogic to play sound
 * effect 0.
 */
using UnityEngine;

[System.Serializable]
public class button : MonoBehaviour {
	public Vector2 defaultScreenResolution = new Vector2(480, 854);
	private Texture normalTexture;
	public Texture pressedTexture;
	public GameObject sender;
	private int uState;
	private GUITexture myGUITexture;
	

	private bool bPressed;

    public MainLogic MainLogicScript;
	
	void OnMouseEnter () {
		uState++;
		if(bPressed)
			myGUITexture.texture = pressedTexture;
            
	}
	
	void OnMouseDown () {
	    MainLogicScript.playSfx(0);
        bPressed = true;
		uState++;
		// The count reaches 2 only after an enter, e.g. enter gives 1 and then press gives 2.
		if(uState == 2)
			myGUITexture.texture = pressedTexture;
	}
	
	void OnMouseUp () {
		bPressed = false;
		// A release at 2 counts as a click, and the count drops back to 1 because the pointer is
		// still over the button.
		if (uState == 2) {
			uState--;
			if (sender)
				sender.SendMessage("ComponentsCallBack", gameObject);
		} else {
			uState--;
			// Clamped so a release with no matching enter cannot leave the count negative.
			if (uState < 0)
				uState = 0;
		}
		myGUITexture.texture = normalTexture;
	}
	
	void OnMouseExit () {
		if (uState > 0)
			uState--;
		myGUITexture.texture = normalTexture;
	}
	
	void Start () {
		normalTexture = myGUITexture.texture;

	    GameObject mainLogic = GameObject.Find("/MainLogic");
	    MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));

	}
	
	void Update () {

        int iTouchCount = Input.touchCount;
		if(bPressed && iTouchCount == 0) {
			// In the editors the early return leaves release handling to the mouse handlers. On
			// devices, lifting the last touch while pressed fires the callback once, since
			// bPressed is cleared.
			if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
			    myGUITexture.texture = normalTexture;
				if (sender)
					sender.SendMessage("ComponentsCallBack", gameObject);
				bPressed = false;
			}
			return;
		}
			
		
		// While touched, the texture and press flag follow the pointer every frame, overriding
		// what the mouse events set.
		if (iTouchCount > 0 && myGUITexture.HitTest(Input.mousePosition)) {
		    myGUITexture.texture = pressedTexture;
			bPressed = true;
		} else {
		    myGUITexture.texture = normalTexture;
			bPressed = false;
		}
	}

	void Main () {
        myGUITexture = (GUITexture)GetComponent(typeof(GUITexture));

    }
	
}
