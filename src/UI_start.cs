/*
 * Runs the start menu. Start looks up MainLogic and Player, gives six menu buttons a button3D
 * component plus child MeshColliders, and shows an ad through an Android Java class unless
 * PlayerPrefs 'killad' is nonzero. Every frame, Update calls onUIEvent. On a left-button release
 * it asks each button's button3D whether the release hit it. Start hides the ad, starts the game
 * through MainLogic and destroys the menu; four buttons swap the menu for another scene loaded
 * additively; help opens a web page and grants an achievement. startUIAnimation moves the menu and
 * switches the player, game UI, item buttons and camera into play.
 */
using UnityEngine;

[System.Serializable]
public class UI_start : MonoBehaviour {
	//指向MainLogicScript的指针
	private MainLogic MainLogicScript;
	//指向Player对象的指针
	private GameObject player;
		
	//欢迎界面 圆盘运动
	public bool bStartUiAnimation = false;
		
	//-------------------------------------------------------------
	// Use this for initialization
	//-------------------------------------------------------------
	 public virtual void Start(){
		// MainLogic and Player are found once by absolute path and cached in fields, so the other
		// methods use them without searching again.
		GameObject pBuilderObj = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)pBuilderObj.GetComponent(typeof(MainLogic));
		player = GameObject.Find("/Player");
		GameObject startBtn = GameObject.Find("/UI_start/Group/UI_start_2D_start_btn");
		// All six buttons get the same setup: a button3D component that onUIEvent later queries,
		// and a MeshCollider on each direct child only, with grandchildren left without one.
		startBtn.AddComponent("button3D");
		foreach(Transform child in startBtn.transform) 
		{
			child.gameObject.AddComponent("MeshCollider"); 
		}
		
		GameObject helpBtn = GameObject.Find("/UI_start/Group/UI_start_2D_help_btn");
		helpBtn.AddComponent("button3D");
		foreach(Transform child in helpBtn.transform) 
		{
			child.gameObject.AddComponent("MeshCollider"); 
		}
		GameObject high_scoreBtn = GameObject.Find("/UI_start/Group/UI_start_2D_high_score_btn");
		high_scoreBtn.AddComponent("button3D");
		foreach(Transform child in high_scoreBtn.transform) 
		{
			child.gameObject.AddComponent("MeshCollider"); 
		}
		
		GameObject settingBtn = GameObject.Find("/UI_start/Group/UI_start_2D_setting_btn");
		settingBtn.AddComponent("button3D");
		foreach(Transform child in settingBtn.transform) 
		{
			child.gameObject.AddComponent("MeshCollider"); 
		}
		
		GameObject storeBtn = GameObject.Find("/UI_start/Group/UI_start_2D_store_btn");
		storeBtn.AddComponent("button3D");
		foreach(Transform child in storeBtn.transform) 
		{
			child.gameObject.AddComponent("MeshCollider"); 
		}
		
		GameObject successBtn = GameObject.Find("/UI_start/Group/UI_start_2D_success_btn");
		successBtn.AddComponent("button3D");
		foreach(Transform child in successBtn.transform) 
		{
			child.gameObject.AddComponent("MeshCollider"); 
		}
		
		// The ad shows only while 'killad' is 0, which is also the result when the key is missing.
		// The Java class name is built from MainLogic.sPackageName, so that field must be filled
		// before this runs.
		if( PlayerPrefs.GetInt("killad",0) == 0 ) {
			AndroidJavaClass jclass = new AndroidJavaClass(MainLogicScript.sPackageName+".Escape2012Activity");
			jclass.CallStatic("showAd");
		}
	}
		
	//-------------------------------------------------------------
	// Update is called once per frame
	//-------------------------------------------------------------
	public virtual void Update(){ 
		// Input is polled every frame here rather than received through callbacks.
		onUIEvent();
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
			//start按钮
			findobj = GameObject.Find("UI_start/Group/UI_start_2D_start_btn");
			findscript = (button3D)findobj.GetComponent(typeof(button3D));
			// release gets the mouse's screen position at the moment the left button came up; true
			// means this button was the one pressed.
			if(findobj != null && findscript.release(Input.mousePosition)){
				ControlMan ControlManScript = (ControlMan)player.GetComponent(typeof(ControlMan));
				// Protection is switched on only when cornerDistance is 15 or less, e.g. 12 sets
				// it while 16 leaves the flag as it was.
				if( ControlManScript.cornerDistance <= 15 ) {
					ControlManScript.bStartProtect = true;
				}
				//销毁首頁廣告
				AndroidJavaClass jclass = new AndroidJavaClass(MainLogicScript.sPackageName+".Escape2012Activity");
				// hideAd pairs with the showAd call made in Start.
				jclass.CallStatic("hideAd");
				//自动滑动摄像机
				ControlManScript.Camera_SelfControlScript.uMoveDirection = -1;
				//开始游戏
				MainLogicScript.startGame();
				//UI自动运动
				MainLogicScript.bUIAutoMove = false;
				//销毁2d首页
				Destroy(gameObject);
			}
			
			//success按钮
			findobj = GameObject.Find("UI_start/Group/UI_start_2D_success_btn");
			findscript = (button3D)findobj.GetComponent(typeof(button3D));
			// Destroy takes effect at the end of the frame, so the later button checks in this
			// call still run. Each of these buttons replaces the menu with its own scene loaded
			// additively, leaving MainLogic and Player in place.
			if(findobj != null && findscript.release(Input.mousePosition)){
				//销毁2d首页
				Destroy(gameObject);
				//载入成就2d界面
				Application.LoadLevelAdditive ("UI_objective_2D");
			}
			//store按钮
			findobj = GameObject.Find("UI_start/Group/UI_start_2D_store_btn");
			findscript = (button3D)findobj.GetComponent(typeof(button3D));
			if(findobj != null && findscript.release(Input.mousePosition)){
				//销毁2d首页
				Destroy(gameObject);
				//载入商店2d界面
				Application.LoadLevelAdditive ("UI_store_2D");
			}
			//high_score按钮
			findobj = GameObject.Find("UI_start/Group/UI_start_2D_high_score_btn");
			findscript = (button3D)findobj.GetComponent(typeof(button3D));
			if(findobj != null && findscript.release(Input.mousePosition)){
				//销毁2d首页
				Destroy(gameObject);
				//载入统计2d界面
				Application.LoadLevelAdditive ("UI_stats_2D");
			}
			//setting按钮
			findobj = GameObject.Find("UI_start/Group/UI_start_2D_setting_btn");
			findscript = (button3D)findobj.GetComponent(typeof(button3D));
			if(findobj != null && findscript.release(Input.mousePosition)){
				//销毁2d首页
				Destroy(gameObject);
				//载入设置2d界面
				Application.LoadLevelAdditive ("UI_setting_2D");
			}
			//help按钮
			findobj = GameObject.Find("UI_start/Group/UI_start_2D_help_btn");
			findscript = (button3D)findobj.GetComponent(typeof(button3D));
			// Unlike the other buttons, help keeps this menu alive and loads no scene.
			if(findobj != null && findscript.release(Input.mousePosition)){
				// Tapping help also unlocks achievement 6 through MainLogic, which stores it and
				// queues its pop-up.
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.escape2012");
				//此处给予 救助成就
				MainLogicScript.newAchieveMent(6);
			}
		}
			
	}
		
		
	//-------------------------------------------------------------
	//欢迎界面 圆盘动画
	//-------------------------------------------------------------
	public virtual void startUIAnimation(){
		//圆盘位移向量
		float startDirection = -0.2f;
		// UI_start is found by name here rather than by the absolute path used in Start.
		GameObject pObj = GameObject.Find("UI_start");
		foreach(Transform ui in pObj.transform){  // 遍历子物体ui
			float fMoveY = 0.02f;
			// Children named UI1, UI2 or UI3 rise 0.02 in world y and every other child drops
			// 0.02; each then moves -0.2 in world z.
			if(ui.name=="UI1" || ui.name=="UI2" || ui.name=="UI3"){
				Vector3 upPos = ui.transform.position;
				upPos.y = upPos.y + fMoveY;
				ui.transform.position = upPos;
			}else{
				Vector3 downPos = ui.transform.position;
				downPos.y = downPos.y - fMoveY;
				ui.transform.position = downPos;
			}
			//位移   位移针对全局坐标
			Vector3 movePos = ui.transform.position;
			movePos.z = movePos.z + startDirection;
			ui.transform.position = movePos;
			//子物体旋转
			float uRandRotate = Random.Range(0, 15);
			ui.transform.Rotate(new Vector3(uRandRotate, uRandRotate, 0));
			//奔跑动画
			foreach(Transform tran in player.transform){  // 遍历子物体
				// Only the first direct child named runner is activated, together with all of its
				// descendants.
				if(tran.name=="runner"){
					tran.gameObject.SetActiveRecursively(true);
					break;
				}
			}
			ControlMan ControlManScript = (ControlMan)player.GetComponent(typeof(ControlMan));
			// Running speed is restored from fPreNormalSpeed before the run animation is faded in
			// and the shadow shown.
			ControlManScript.fNormalSpeed = ControlManScript.fPreNormalSpeed;
			ControlManScript.animationTarget.CrossFade("run");
			ControlManScript.sShadow.SetActiveRecursively(true);
			//终止动画
			bStartUiAnimation = false;
			//开始游戏
			MainLogicScript.bStartGame = true;
			//UI自动运动
			MainLogicScript.bUIAutoMove = false;
			//显示游戏界面
			GameObject gameUI = GameObject.Find("/GameUI");
			// Activating every direct child of GameUI also activates pause_btn, which the guide
			// branch below hides again.
			foreach(Transform Objtran in gameUI.transform){  // 遍历子物体
				Objtran.gameObject.SetActiveRecursively(true);
			}
			//显示 使用／购买道具界面
			GameObject itemUI = GameObject.Find("/ItemUI");
			//是否 新手引导
			if( PlayerPrefs.GetInt("isguide",0) == 1 ) {
				ControlManScript.bStartProtect = true;
				// This lookup finds pause_btn only because the GameUI loop has just activated it,
				// since GameObject.Find skips inactive objects.
				MainLogicScript.pPauseBtn = GameObject.Find("/GameUI/pause_btn");
				MainLogicScript.pPauseBtn.SetActiveRecursively(false);
				ControlManScript.fNormalSpeed = 10;
			}else {
				foreach(Transform Objtran in itemUI.transform){  // 遍历子物体
					//显示加速按钮
					if( PlayerPrefs.GetInt("itemlevel6",0)>0 && Objtran.name=="startSpeedUp_btn" ){
						Objtran.gameObject.SetActiveRecursively(true);
						MainLogicScript.bStartSpeedUp = true;
					}
					//显示复活按钮
					if( PlayerPrefs.GetInt("itemlevel5",0)>0 && Objtran.name=="relive_btn" ){
						Objtran.gameObject.SetActiveRecursively(true);
					}
				}
			}
			//处理摄像机
			GameObject go = GameObject.Find("/Player/SelfCamera");
			SelfCameraControl SelfCameraControlScript = (SelfCameraControl)go.GetComponent(typeof(SelfCameraControl));
			SelfCameraControlScript.bVibrateCamera = true;
			//销毁欢迎界面
			Destroy(gameObject);
			// The break ends the foreach after its first child, so the movement and the whole
			// hand-off to play run once per call.
			break;
		}
	}
		
	public virtual void Main(){
	}
}
