/*
 * Builds the game-over screen. Start finds the MainLogic and GameData objects by scene path and
 * makes the store, run-again and main-menu buttons clickable. It also creates eight digit objects
 * each for score, distance and the coin count (uGetCoinNum) under the UI group. Start then merges
 * this run's results into PlayerPrefs records, guarded by a GameData flag, and may call the
 * Android activity for a rate dialog and an ad. Each LateUpdate polls the buttons, and the first
 * one also writes the three numbers into the digit objects, which Start must already have created.
 */
using UnityEngine;

[System.Serializable]
public class UI_dead : MonoBehaviour
{
	private MainLogic MainLogicScript;
	private GameObject player;
	//距离，score，water的数字的每一位
	private GameObject[] asDistanceNum;
	private GameObject[] asScoreNum;
	private GameObject[] asWaterNum;
	/// <summary>
	/// Number3D components of the digit objects, index 0 being the highest digit; Start fills slots
	/// 0 to 7 and the set*Num methods write to them.
	/// </summary>
	private Number3D[] aDistanceNumScript = new Number3D[10];
	private Number3D[] aScoreNumScript = new Number3D[10];
	private Number3D[] aWaterNumScript = new Number3D[10];
	public bool bStartUiAnimation = false;
	//数字的前缀
	public GameObject 	num_prefab;
	public GameObject 	num_glod_prefab;
	
	private GameData	gameDataScript;
	
	/// <summary>
	/// Set after the first LateUpdate writes the three numbers, so the digits are written once and
	/// not refreshed afterwards.
	/// </summary>
	private bool bSetted = false;
	public virtual void  Start (){
		//将selfcamera停止震动
		GameObject go = GameObject.Find("/Player/SelfCamera");
		SelfCameraControl	cameraScript = (SelfCameraControl)go.GetComponent(typeof(SelfCameraControl));
		cameraScript.bReadyToStopVibrate = true;
		
		GameObject go_mainlogic = GameObject.Find("/MainLogic"); 
		MainLogicScript = (MainLogic)go_mainlogic.GetComponent(typeof(MainLogic));		
		
		GameObject go_gamedata = GameObject.Find("/GameData(Clone)");
		gameDataScript = (GameData)go_gamedata.GetComponent(typeof(GameData));

		player = GameObject.Find("/Player");
		//设置三个按钮的中间地区为按钮区域，之后才能点击
		GameObject go_menu = GameObject.Find("/UI_dead/Group/UI_Dead_2D_main_menu_btn");
		// These setups must happen before onUIEvent runs, because it fetches button3D from these
		// same objects and calls release on it.
		go_menu.AddComponent("button3D");
		foreach (Transform tChild in go_menu.transform){
			tChild.gameObject.AddComponent("MeshCollider");
		}

		GameObject go_run_again = GameObject.Find("/UI_dead/Group/UI_Dead_2D_run_again_btn");
		go_run_again.AddComponent("button3D");
		foreach (Transform tChild in go_run_again.transform){
			tChild.gameObject.AddComponent("MeshCollider");
		}

		GameObject go_store = GameObject.Find("/UI_dead/Group/UI_Dead_2D_store_btn");
		go_store.AddComponent("button3D");
		foreach (Transform tChild in go_store.transform){
			tChild.gameObject.AddComponent("MeshCollider");
		}

		
		//new数组
		asDistanceNum = new GameObject[8];
		asScoreNum 	  = new GameObject[8];
		asWaterNum    = new GameObject[8];
		GameObject group = GameObject.Find("/UI_dead/Group");
		//8位数字，高位在前，低位在后
		for (int i=0;i<8;i++){
			Quaternion quaternion = default(Quaternion);
			
			//初始显示，这句仅仅是用来填充的，随便写的，没有什么实际作用
			asScoreNum[i] = (GameObject)Instantiate(num_prefab,new Vector3(i*0.1f,0,-0.03f),quaternion);
			//score分数的数字是score的父对象的子对象
			asScoreNum[i].transform.parent = group.transform;
			Vector3 scorePos = asScoreNum[i].transform.localPosition;
			// Digits are laid out left to right 0.017 apart in the group's local space: i = 0
			// gives x = -0.06 and i = 7 gives x = 0.059. The position passed to Instantiate is
			// replaced here after parenting.
			scorePos.x = -0.06f+i*0.017f;
			scorePos.y = 0.185f;
			//由于第一行距离与ｗｅｓｔ都是最后算出来的（第一次计算得分的时候），比得分的位置要在下，即米的距离要在分数的下面显示，
			scorePos.z = -0.025f;
			asScoreNum[i].transform.localPosition = scorePos;

			asScoreNum[i].transform.localEulerAngles=new Vector3(0,0,0);
			//给数字的图片附上剧本的Number3D类
			aScoreNumScript[i] = (Number3D)asScoreNum[i].GetComponent(typeof(Number3D));

			//显示出具体的米数到屏幕对应的２Ｄ摄像机视图上
			asDistanceNum[i] = (GameObject)Instantiate(num_prefab,new Vector3(i*0.1f,0,-0.03f),quaternion);
			//同上，distance的数字也是距离的子对象
			asDistanceNum[i].transform.parent = group.transform;
			//与分数的计算方式相同
			Vector3 distancePos = asDistanceNum[i].transform.localPosition;
			distancePos.x = -0.06f+i*0.017f;
			distancePos.y = 0.09f;
			distancePos.z = -0.025f;
			asDistanceNum[i].transform.localPosition = distancePos;
			asDistanceNum[i].transform.localEulerAngles=new Vector3(0,0,0);
			//给数字的图片附上剧本的Number3D类
			aDistanceNumScript[i] = (Number3D)asDistanceNum[i].GetComponent(typeof(Number3D));
			
			//水的数字初始化
			//同上
			asWaterNum[i] = (GameObject)Instantiate(num_glod_prefab,new Vector3(i*0.1f,0,-0.03f),quaternion);
			asWaterNum[i].transform.parent = group.transform;
			Vector3 waterPos = asWaterNum[i].transform.localPosition;
			// Coin digits use the gold prefab and a wider step: i = 0 gives x = -0.07 and i = 7
			// gives x = 0.07.
			waterPos.x = -0.07f+i*0.02f;
			waterPos.y = -0.01f;
			waterPos.z = -0.025f;
			asWaterNum[i].transform.localPosition = waterPos;
			
		asWaterNum[i].transform.localEulerAngles=new Vector3(0,0,0);
		aWaterNumScript[i] = (Number3D)asWaterNum[i].GetComponent(typeof(Number3D));
		}
		
		//累积本次得分到数据库相应字段，对读取读取到的数据进行处理，如果比记录的最高分高，则更新最高分记录，同理其他的字段
		if (!gameDataScript.bCountedScore){
			gameDataScript.bCountedScore = true;
			// Highest score, longest run and most coins are best-of records: each is overwritten
			// only when this run beats the stored value, which defaults to 0.
			if (PlayerPrefs.GetInt("highest Score",0)<MainLogicScript.uGameScore)
				PlayerPrefs.SetInt("highest Score", (int)MainLogicScript.uGameScore);
			if (PlayerPrefs.GetInt("longest run",0)<MainLogicScript.uRunDistance)
				PlayerPrefs.SetInt("longest run", MainLogicScript.uRunDistance);
			if (PlayerPrefs.GetInt("most water",0)<gameDataScript.uGetCoinNum)
				PlayerPrefs.SetInt("most water", gameDataScript.uGetCoinNum);
			// Running totals are capped at 99999999, the largest eight-digit value. For example, a
			// stored distance of 99999500 plus a 700 m run stores 99999999 instead of 100000200.
			// The game-time sum is cast to int, dropping any fraction.
			if (PlayerPrefs.GetInt("total game time")+MainLogicScript.fGamePlayedTime<99999999)
				PlayerPrefs.SetInt("total game time", (int)(PlayerPrefs.GetInt("total game time")+MainLogicScript.fGamePlayedTime));
			else{
				PlayerPrefs.SetInt("total game time", 99999999);
			}
			if (PlayerPrefs.GetInt("total distance",0)+MainLogicScript.uRunDistance<99999999)
				PlayerPrefs.SetInt("total distance", PlayerPrefs.GetInt("total distance",0)+MainLogicScript.uRunDistance);
			else{
				PlayerPrefs.SetInt("total distance", 99999999);
			}
			if (PlayerPrefs.GetInt("total water",0)+gameDataScript.uGetCoinNum<99999999)
				PlayerPrefs.SetInt("total water", PlayerPrefs.GetInt("total water",0)+gameDataScript.uGetCoinNum);
			else{
				PlayerPrefs.SetInt("total water", 99999999);
			}
			
			// The rate prompt is considered only while achievement 6 is 0 and the run reached
			// 1000. uRateCount on GameData counts such runs, and every third one resets it and
			// calls showRateDialog on the activity class named from sPackageName.
			if (PlayerPrefs.GetInt("achievement"+6,0)==0)
				if (MainLogicScript.uRunDistance>=1000){
					gameDataScript.uRateCount++;
					if (gameDataScript.uRateCount>=3){
						gameDataScript.uRateCount = 0;
						AndroidJavaClass ad_object = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
						ad_object.CallStatic("showRateDialog");
					}
				}
		}
		//显示广告
		if (PlayerPrefs.GetInt("killad",0)==0){
			// This sits outside the once-only block, so the ad is requested on every Start unless
			// killad is nonzero.
			AndroidJavaClass ad_object = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
			ad_object.CallStatic("showAd");
		}
	}
	public virtual void  LateUpdate (){
		
		onUIEvent();
		//数字每个货币只设置一次
		//只在准备画此帧之前的一瞬间执行一次，由于Number3D类是用来计算当前用的数字给num角色对象赋予的什么图片，使用awake先初始化，之后再在这里显示，及改变下数字的值
		if (!bSetted){
			setDistanceNum(MainLogicScript.uRunDistance);
			setScoreNum((int)MainLogicScript.uGameScore);
			setWaterNum(gameDataScript.uGetCoinNum);
			bSetted = true;
		}


	}
	public virtual void  onUIEvent (){
		// On a mouse-up, each button's release is tested against the cursor. Destroy is deferred
		// to the end of the frame, so the later button checks still run in the same call after one
		// has fired.
		if (Input.GetMouseButtonUp(0)){
			GameObject go_store = null;
			button3D btnScript = null;
			go_store = GameObject.Find("UI_dead/Group/UI_Dead_2D_store_btn");
			btnScript = (button3D)go_store.GetComponent(typeof(button3D));
			if ( go_store!=null && btnScript.release(Input.mousePosition)){
					Destroy(this.gameObject);
					// The additive load keeps the current scene's objects, and the ad is hidden
					// when leaving for the store.
					Application.LoadLevelAdditive("UI_store_2D");
					
					AndroidJavaClass ad_object = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
					ad_object.CallStatic("hideAd");
			}
			GameObject go_run_again = null;
			btnScript = null;
			go_run_again = GameObject.Find("UI_dead/Group/UI_Dead_2D_run_again_btn");
			btnScript = (button3D)go_run_again.GetComponent(typeof(button3D));
			if ( go_run_again!=null && btnScript.release(Input.mousePosition)){
					// Run again restores white ambient light and normal time, then sets uGameState
					// to 1 on GameData before loading UI_loading. The main-menu path below sets 0
					// and bRestartGame instead, so GameData records which choice was made.
					RenderSettings.ambientLight = Color.white;
					Time.timeScale = 1.0f;
					Destroy(this.gameObject);
					
					GameObject go_gamedata = null;
					GameData gameDataScript;
					go_gamedata = GameObject.Find("/GameData(Clone)");
					gameDataScript = (GameData)go_gamedata.GetComponent(typeof(GameData));
					gameDataScript.uGameState = 1;
					Application.LoadLevel("UI_loading");
					
					AndroidJavaClass ad_object = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
					ad_object.CallStatic("hideAd");
			}
			GameObject go_menu = null;
			btnScript = null;
			go_menu = GameObject.Find("UI_dead/Group/UI_Dead_2D_main_menu_btn");
			btnScript = (button3D)go_menu.GetComponent(typeof(button3D));
			if ( go_menu!=null && btnScript.release(Input.mousePosition)){
				
					Time.timeScale = 1.0f;
					Destroy(this.gameObject);
					
					GameObject go_gamedata = null;
					GameData gameDataScript;
					go_gamedata = GameObject.Find("/GameData(Clone)");
					gameDataScript = (GameData)go_gamedata.GetComponent(typeof(GameData));
					gameDataScript.uGameState = 0;
					
					gameDataScript.bRestartGame = true;
					Application.LoadLevel("UI_loading");
			}
		}
	}
	//数字的设置
	//传入的值分距离和分数
	public virtual void  setDistanceNum (int  uNum ){
		// Digit k is (uNum mod 10^(8-k)) / 10^(7-k), highest first, with leading zeros kept: uNum
		// = 1234 gives 0,0,0,0,1,2,3,4.
		int[] aByte = new int[8]; //初始化数组,8位显示界面最多只能显示99999999米，也就是一亿米
		//分别取除每一位数0-9，赋予到相应的数组对应显示的那位数上去
		aByte[0] = uNum/10000000;
		aByte[1] = (uNum%10000000)/1000000;
		aByte[2] = (uNum%1000000)/100000;
		aByte[3] = (uNum%100000)/10000;
		aByte[4] = (uNum%10000)/1000;
		aByte[5] = (uNum%1000)/100;
		aByte[6] = (uNum%100)/10;
		aByte[7] = (uNum%10)/1;
		//８位数显示，然后赋给相应的对角色0-9赋相应的图片
		for (int i = 0; i<8; i++)
			aDistanceNumScript[i].setFrame(aByte[i]); //传入的值即为你要显示的数字，传入某值后相应的对象的数值就附上了相应的图片。
	}
	/// <summary>
	/// Uses the same split as setDistanceNum but writes to the score digits; LateUpdate passes
	/// uGameScore cast to int.
	/// </summary>
	public virtual void  setScoreNum (int  uNum ){
		//分数
		int[] aByte = new int[8];  //分别取除每一位数0-9，赋予到相应的数组对应显示的那位数上去
		aByte[0] = uNum/10000000;
		aByte[1] = (uNum%10000000)/1000000;
		aByte[2] = (uNum%1000000)/100000;
		aByte[3] = (uNum%100000)/10000;
		aByte[4] = (uNum%10000)/1000;
		aByte[5] = (uNum%1000)/100;
		aByte[6] = (uNum%100)/10;
		aByte[7] = (uNum%10)/1;
		for (int i = 0; i<8; i++)
			aScoreNumScript[i].setFrame(aByte[i]);
	
	}

	//总水滴数
	public virtual void  setWaterNum (int  uNum ){
		// Uses the same split, written to the gold digits with uGetCoinNum from GameData.
		int[] aByte = new int[8];  //分别取除每一位数0-9，赋予到相应的数组对应显示的那位数上去
		aByte[0] = uNum/10000000;
		aByte[1] = (uNum%10000000)/1000000;
		aByte[2] = (uNum%1000000)/100000;
		aByte[3] = (uNum%100000)/10000;
		aByte[4] = (uNum%10000)/1000;
		aByte[5] = (uNum%1000)/100;
		aByte[6] = (uNum%100)/10;
		aByte[7] = (uNum%10)/1;
		for (int i = 0; i<8; i++)
			aWaterNumScript[i].setFrame(aByte[i]);
		}


	
}
