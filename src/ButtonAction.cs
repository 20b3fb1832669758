/*
 * Handles button clicks by the clicked object's name: quitting, restarting the scene, pausing,
 * resuming, reviving or using a start speed-up item. Start must run before any callback, because
 * it caches the ControlMan and MainLogic components that the callbacks change.
 */
using UnityEngine;

[System.Serializable]
public class ButtonAction : MonoBehaviour {

	private GameObject mcPlayer;
	private ControlMan ControlManScript;
	private MainLogic MainLogicScript;
	private bool bTest;

	public virtual void Start () {
		
		mcPlayer = GameObject.Find("/Player/runner");
		ControlManScript = (ControlMan)GameObject.Find("/Player").GetComponent(typeof(ControlMan));

		GameObject MainLogicGO = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)MainLogicGO.GetComponent(typeof(MainLogic));

	}

public virtual void ComponentsCallBack (GameObject callobject) {	
	
	if(callobject.name == "ExitBtn")//退出游戏
	{
		Application.Quit ();
	}
	else if(callobject.name == "Start again_btn")//重新开始游戏
	{
		// Time.timeScale is set back to 1 before loading, so the reloaded scene runs at normal
		// speed.
		Time.timeScale = 1;// 恒定时间流
		Application.LoadLevel("test01");
	}
	else if(callobject.name == "pause_btn")//暂停功能
	{
		MainLogicScript.gamePause();	
	}
	else if(callobject.name == "Back to the game_btn")//恢复游戏功能
	{
		Object.Destroy( callobject.gameObject.transform.parent.gameObject);
		Time.timeScale = 1;
	}
	else if(callobject.name == "relive_btn")//复活距离
	{
		Object.DestroyObject( gameObject);
		MainLogicScript.bRelive = true ;
		
		// The stored item count, 0 when absent, is written back one lower.
		PlayerPrefs.SetInt("itemlevel5" , PlayerPrefs.GetInt("itemlevel5",0) - 1);
		
	}
	else if( callobject.name == "startSpeedUp_btn" )//开始道具
	{
		PlayerPrefs.SetInt("itemlevel6" , PlayerPrefs.GetInt("itemlevel6",0) - 1);
		Object.DestroyObject( gameObject);
		MainLogicScript.uGameScore  += 500 ;
		
		// Speed-up gives the runner the power texture with a transparent shader and plays "run" at
		// 1.6 times speed, and the hole and block paths are switched off.
		Shader ts = Shader.Find("Transparent/Diffuse");
		GameObject runnerGO = GameObject.Find("/Player/runner/runner");
		runnerGO.renderer.material.mainTexture = ControlManScript.powerMaterial;
		runnerGO.renderer.material.shader = ts;
		ControlManScript.animationTarget["run"].speed = 1.6f;
		
		MainLogicScript.bHide = true ;
		MainLogicScript.bSpeedUping = true ;
		MainLogicScript.enableHoleWay( false );
		MainLogicScript.enableBlockWay( false );
	} 
	
	
} // function ComponentsCallBack
}
