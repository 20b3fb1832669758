/*
 * Shows stored lifetime statistics on a 3D menu. Start wires the back button the way the start
 * menu does, builds a 6 by 8 grid of digit objects from num_glod_prefab under /UI_stats/Group,
 * caches each Number3D, and shows an ad unless 'killad' is set. The first LateUpdate reads six
 * PlayerPrefs values and writes each into its own row through setNum. After that, frames only poll
 * the back button, which destroys this menu and additively loads the start menu scene.
 */
using UnityEngine;

[System.Serializable]
public class UI_stats : MonoBehaviour {
	//指向MainLogicScript的指针
	private MainLogic MainLogicScript;
	//指向Player对象的指针
	private GameObject player;
	//倒计时
	public GameObject CountDownNumPrefer;

	//欢迎界面 圆盘运动
	public bool bStartUiAnimation = false;
	
	//统计信息3d模型节点
	private GameObject[] asDistanceNum ;
	private GameObject[] asScoreNum ;
	private GameObject[] asWaterNum ;
	/// <summary>
	/// Row i holds one statistic and column j one decimal digit, most significant first.
	/// </summary>
	public GameObject[,] asNum = new GameObject[6, 8];
	public Number3D[,] aNumberScript = new Number3D[6, 8];
	/// <summary>
	/// Starts false, so the first LateUpdate fills the digits and later frames skip that work.
	/// </summary>
	private bool bSetted;
	//数字键盘前缀 ＋ 数字
	public GameObject num_prefab;
	public GameObject num_glod_prefab;
	
	//-------------------------------------------------------------
	// Use this for initialization
	//-------------------------------------------------------------
	 public virtual void Start(){
		GameObject pBuilderObj = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)pBuilderObj.GetComponent(typeof(MainLogic));
		player = GameObject.Find("/Player");
		GameObject backBtn = GameObject.Find("/UI_stats/Group/UI_stats_2D_btn_back");
		backBtn.AddComponent("button3D");
		foreach(Transform child in backBtn.transform) 
		{
			child.gameObject.AddComponent("MeshCollider"); 
		}
		//数字数组 －万秒－米－水滴
		asDistanceNum = new GameObject[8];
		asScoreNum = new GameObject[8];
		asWaterNum = new GameObject[8];
		
		//计数模型－初始化
		GameObject pObj = GameObject.Find("/UI_stats/Group");
		for(int i=0 ; i<6 ; i++){
			for(int j=0 ; j<8 ; j++){
				asNum[i,j] = (GameObject)Instantiate(num_glod_prefab, new Vector3(0,0,0), new Quaternion());
				asNum[i,j].transform.parent = pObj.transform;

				  //安排 数字相对UI的　位置
					Vector3 localPos = asNum[i,j].transform.localPosition;
					// Each axis is written back separately because localPosition returns a copy.
					// Columns sit 0.02 apart in local x, from -0.07 at j=0 to 0.07 at j=7. Rows
					// step down 0.077 in local y, from 0.2 at i=0 to 0.2-5*0.077=-0.185 at i=5.
					localPos.x = -0.07f + j*0.02f;   
					asNum[i,j].transform.localPosition = localPos;
					localPos = asNum[i,j].transform.localPosition;
					localPos.y = 0.2f - i*0.077f;  
					asNum[i,j].transform.localPosition = localPos;
					localPos = asNum[i,j].transform.localPosition;
					localPos.z = -0.025f;   
					asNum[i,j].transform.localPosition = localPos;
					asNum[i,j].transform.localEulerAngles = new Vector3(0,0,0);
					//获得UI数字控制模块
					aNumberScript[i,j] = (Number3D)asNum[i,j].GetComponent(typeof(Number3D));
			}
		}
		if( PlayerPrefs.GetInt("killad",0) == 0 ) {
			AndroidJavaClass jclass = new AndroidJavaClass(MainLogicScript.sPackageName+".Escape2012Activity");
			jclass.CallStatic("showAd");
		}
	}
		
	//-------------------------------------------------------------
	// Update is called once per frame
	//-------------------------------------------------------------
	public virtual void LateUpdate(){ 
		onUIEvent();
		//其它UI的 距离 UI数字计数
		if(!bSetted){
			// Row order is highest score, longest run, most water, total game time, total
			// distance, total water; missing keys show as zeros.
			setNum(PlayerPrefs.GetInt("highest Score", 0),0);
			setNum(PlayerPrefs.GetInt("longest run"  , 0),1);
			setNum(PlayerPrefs.GetInt("most water"  , 0),2);
			setNum(PlayerPrefs.GetInt("total game time", 0),      3);
			setNum(PlayerPrefs.GetInt("total distance", 0),      4);
			setNum(PlayerPrefs.GetInt("total water", 0),5);
			bSetted = true;
		}
	}
		
		
	//-------------------------------------------------------------
	// 3d界面 事件响应
	//-------------------------------------------------------------
	public virtual void onUIEvent(){
		//-----------------------------------------
		//处理场景点击触发
		if(Input.GetMouseButtonUp(0)){
			//瞄准
			GameObject findobj = null;
			button3D findscript = null;
			//back按钮
			findobj = GameObject.Find("/UI_stats/Group/UI_stats_2D_btn_back");
			findscript = (button3D)findobj.GetComponent(typeof(button3D));
			if(findobj != null && findscript.release(Input.mousePosition)){
				//销毁2d统计界面
				Destroy(gameObject);
				//载入2d主面板
				Application.LoadLevelAdditive ("UI_start_2D");
				
			}
		}
			
	}
		
		
	//-------------------------------------------------------------
	// UI 数字设置
	//-------------------------------------------------------------
	public virtual void setNum(int uNum,int uIndex) {
		// Splits uNum into eight decimal digits, most significant first, e.g. 12345 gives
		// 0,0,0,1,2,3,4,5. The first entry is not reduced mod 10, so 123456789 puts 12 there, and
		// negative input gives negative digits.
		int[] aNum =new int[8]; 
		aNum[0] = uNum/10000000;
		aNum[1] = (uNum%10000000)/1000000;
		aNum[2] = (uNum%1000000)/100000;
		aNum[3] = (uNum%100000)/10000;
		aNum[4] = (uNum%10000)/1000;
		aNum[5] = (uNum%1000)/100;
		aNum[6] = (uNum%100)/10;
		aNum[7] = (uNum%10)/1;
		// uIndex selects the row, 0 to 5, and each Number3D receives its digit through setFrame.
		for(int i=0; i<8; i++)
		aNumberScript[uIndex,i].setFrame(aNum[i]); 
	}
		
		
	public virtual void Main(){
	}
		
}
