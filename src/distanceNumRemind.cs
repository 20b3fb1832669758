/*
 * Shows a short-lived popup of the run distance. Start takes the distance from MainLogic, clones
 * DistanceNum nine times under "/DistanceNumRemind(Clone)" and moves that parent to 0.5 on x and
 * y. The first Update writes the digits. Two seconds later, Update destroys "/boardremind(Clone)",
 * this object and the clones.
 */
using UnityEngine;

[System.Serializable]
public class distanceNumRemind : MonoBehaviour {
	private int uDevelopWidth = 480;
	private int uDevelopHeight = 854;
    public GameObject DistanceNum;
	private GameObject[] asNum = new GameObject[9];
	private Quaternion rotate;
	
	private float fTimeOutCount = 0;
	private bool bSeted = false;

	private int uCurrentGameScore;

    private MainLogic MainLogicScript;
    private UISprite2D[] aNumScript = new UISprite2D[9];

    private void Start () {

        GameObject mainLogic = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
		
		// Read once here, so the popup keeps the distance from the moment it appeared.
		uCurrentGameScore = MainLogicScript.uRunDistance;
	    int iScreenOffsetx = Screen.width - uDevelopWidth;
		int iScreenOffsety = Screen.height - uDevelopHeight;

		GameObject asDistanceNumRemind = GameObject.Find("/DistanceNumRemind(Clone)");
	
		int i;
		for(i = 0 ; i < 9 ; i++) {
             asNum[i] = (GameObject)Instantiate(DistanceNum ,new Vector3(0,0,0) , rotate);
		     asNum[i].transform.position = Vector3.zero;
		      //添加缩放值，设置为0不是大小为0，而是使用编辑器中设置的大小
		     asNum[i].transform.localScale = new Vector3 (0,0,0);  
		   	 // Only half the height difference is added, e.g. a height of 854 gives y 320 and a
		   	 // height of 1280 gives 533. Digits are 14x25 pixels, 15 apart.
		   	 asNum[i].guiTexture.pixelInset = new Rect(-60+i*15,320+(iScreenOffsety / 2),14,25); 
		   	 asNum[i].transform.parent = asDistanceNumRemind.transform;
		   	 aNumScript[i] = (UISprite2D)asNum[i].GetComponent(typeof(UISprite2D));
		 }

		// The clones are parented above, so they move along with this reposition.
		var Targetpos = asDistanceNumRemind.transform.position;
		Targetpos.x = 0.5f;
		asDistanceNumRemind.transform.position = Targetpos;

		var TargetYpos = asDistanceNumRemind.transform.position;
		TargetYpos.y = 0.5f;
		asDistanceNumRemind.transform.position = TargetYpos;
	}
				
	/// <summary>
	/// Fills only sprites 0 to 7, e.g. 507 gives 0,0,0,0,0,5,0,7. Sprite 8 is left to Update.
	/// </summary>
	public virtual void setValue(int uNum) {
		int[] resultArray = new int[8];
		resultArray[0] = uNum / 10000000;
		resultArray[1] = uNum % 10000000 / 1000000;
		resultArray[2] = uNum % 1000000 / 100000;
		resultArray[3] = uNum % 100000 / 10000;
		resultArray[4] = uNum % 10000 / 1000;
		resultArray[5] = uNum % 1000 / 100;
		resultArray[6] = uNum % 100 / 10;
		resultArray[7] = uNum % 10 / 1;
		for(int i = 0 ; i < 8; i++)
		    aNumScript[i].setFrame(resultArray[i]);
	}				
	
	private void Update () {
		if(!bSeted) {
			bSeted = true;
			setValue(uCurrentGameScore);
			// The ninth sprite gets frame 10, outside the 0 to 9 range used for digits.
			aNumScript[8].setFrame(10);
			
		}
		fTimeOutCount += Time.deltaTime;
		// Destroy is deferred to the end of the frame, so the loop still reaches the clones after
		// this object is destroyed.
		if(fTimeOutCount >= 2.0f) {
			GameObject obj = GameObject.Find("/boardremind(Clone)");
			Destroy(obj);
			Destroy(gameObject);
		    for(int i = 0 ; i < 9; i++)
			    Destroy(asNum[i]);
		}
		
	}
	void Main () 
	{
		
	}

}
