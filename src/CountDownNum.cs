/*
 * Runs a countdown before play resumes. Start creates the digit sprite from DistanceNum. Once
 * other code sets fCountDownCount, Update subtracts frame time and shows the matching frame. At
 * one second or less it removes itself, clears MainLogic's pause flag, resumes the runner's jump,
 * slip or run animation from ControlMan's flags, and pushes the pause button off screen.
 */
using UnityEngine;

public class CountDownNum : MonoBehaviour
{
	public GameObject DistanceNum;
	private GameObject sNum;
	private Quaternion rotate;
	private MainLogic MainLogicScript;
	/// <summary>
	/// -1 means idle. Any other value, in seconds, starts the countdown in Update.
	/// </summary>
	public float fCountDownCount = -1;
	private int uDevelopWidth = 480 ;
	private int uDevelopHeight = 854 ;
	private UISprite2D numScript;				
	private ControlMan ControlManScript;
	
    void Start(){
		GameObject sControlObj = GameObject.Find("/MainLogic");
		MainLogicScript = sControlObj.GetComponent("MainLogic") as MainLogic;	
		GameObject p = GameObject.Find("/Player");
		ControlManScript = p.GetComponent("ControlMan") as ControlMan;
		
		int _uOffsetX = Screen.width - uDevelopWidth ;
		int _uOffsetY = Screen.height - uDevelopHeight ;
		
		sNum = Instantiate(DistanceNum,new Vector3(0,0,0),rotate) as GameObject;
		sNum.transform.position = new Vector3(0.5f,0.5f,1);
		sNum.transform.localScale = new Vector3(0,0,0);
		sNum.guiTexture.pixelInset = new Rect( 0-45,_uOffsetY+0,103,125);
		numScript= sNum.GetComponent("UISprite2D") as UISprite2D;
	}
	void Update() {		
		if(fCountDownCount != -1){
			fCountDownCount -= Time.deltaTime; 			
			// Whole seconds left pick the sprite frame, e.g. 3.7 left gives frame 3.
			int frameId = (int)(fCountDownCount%10);
			numScript.setFrame( frameId );
			
			if(fCountDownCount <= 1){							
				destroy();
				MainLogicScript.bPause = false;
				
				GameObject p = GameObject.Find("/Player/runner");
				if( ControlManScript.bJump ) p.animation.CrossFade("jump");
				else	if( ControlManScript.bSlip ) p.animation.CrossFade("slip");
				else	p.animation.CrossFade("run");
				
					// Taking 10000 off the inset's y moves the pause button far below the visible
					// screen.
					float _fAddOffset = MainLogicScript.pPauseBtn.guiTexture.pixelInset.y-10000;
					Rect _pPos = MainLogicScript.pPauseBtn.guiTexture.pixelInset; 
					_pPos.y = _fAddOffset;
					MainLogicScript.pPauseBtn.guiTexture.pixelInset = _pPos; 
			}			
		}
	 
		
 } 	
 
 	
	public void destroy(){
		fCountDownCount = -1;
		Object.DestroyObject(sNum);
		Object.DestroyObject(this.gameObject);	
	}
}
