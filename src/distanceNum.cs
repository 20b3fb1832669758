/*
 * Shows MainLogic.uGameScore as a row of eight digit sprites. Start clones DistanceNum eight
 * times, lays the clones out left to right under "/GameUI/asDistanceNum" and caches their
 * UISprite2D components. Each frame, Update splits the current score into decimal digits, most
 * significant first, and sets each sprite's frame to its digit.
 */
using UnityEngine;

[System.Serializable]
public class distanceNum : MonoBehaviour {
	
	private int uDevelopWidth = 480;
	private int uDevelopHeight = 854;
    public GameObject DistanceNum;
	private GameObject[] asNum = new GameObject[8];
	private Quaternion rotate;

    private MainLogic MainLogicScript;
    private UISprite2D[] aNumScript = new UISprite2D[8];

    private void Start () {

        GameObject mainLogic = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
		
		
	    // The layout is written for 480x854. Adding the size difference keeps the row at a fixed
	    // distance from the right and top edges, e.g. at 720x1280 the first digit sits at x 550, y
	    // 1235.
	    int iScreenOffsetx = Screen.width - uDevelopWidth;
		int iScreenOffsety = Screen.height - uDevelopHeight;
		
		GameObject asDistanceNum = GameObject.Find("/GameUI/asDistanceNum");

		for(int i = 0 ; i < 8 ; i++) {
             asNum[i] = (GameObject)Instantiate(DistanceNum ,new Vector3(0,0,0) , rotate);
		      asNum[i].transform.position = Vector3.zero;
		      //添加缩放值，设置为0不是大小为0，而是使用编辑器中设置的大小
		      asNum[i].transform.localScale = new Vector3 (0,0,0);  
		   	  // Digits are 20x33 pixels and sit 18 pixels apart.
		   	  asNum[i].guiTexture.pixelInset = new Rect(310+i*18+iScreenOffsetx,809+iScreenOffsety,20,33); 
		   	  asNum[i].transform.parent = asDistanceNum.transform;
		   	  aNumScript[i] = (UISprite2D)asNum[i].GetComponent(typeof(UISprite2D));
		 }

	}

    
	private void Update () {
        float iGetScore = MainLogicScript.uGameScore;
		int[] resultArray = new int[8];
		// A score of 1234 gives 0,0,0,0,1,2,3,4. Leading zeros are drawn rather than hidden.
		resultArray[0] = (int)(iGetScore / 10000000);
		resultArray[1] = (int)(iGetScore % 10000000 / 1000000);
		resultArray[2] = (int)(iGetScore % 1000000 / 100000);
		resultArray[3] = (int)(iGetScore % 100000 / 10000);
		resultArray[4] = (int)(iGetScore % 10000 / 1000);
		resultArray[5] = (int)(iGetScore % 1000 / 100);
		resultArray[6] = (int)(iGetScore % 100 / 10);
		resultArray[7] = (int)(iGetScore % 10 / 1);
		// Each digit value is used directly as the sprite frame index.
		for(int i = 0 ; i < 8; i++)
            aNumScript[i].setFrame(resultArray[i]);
		
	}
	
	void Main () 
	{
		
	}
}
