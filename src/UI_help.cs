/*
 * Runs the help screen's single back button. Start finds it by path and adds button3D to it and a
 * MeshCollider to each child. Every LateUpdate checks, on mouse-up, whether the release was over
 * the button, then restores normal time, destroys this screen and additively loads UI_start_2D.
 */
using UnityEngine;

[System.Serializable]
public class UI_help : MonoBehaviour
{
	private MainLogic MainLogicScript;
	private GameObject player;
	public GameObject CountDownNumPrefer;
	public bool bStartUiAnimation = false;
	
	//距离，score，water的数字的每一位
	private GameObject[] asDistanceNum;
	private GameObject[] asScoreNum;
	private GameObject[] asWaterNum;
	private Number3D[] aDistanceNumScript = new Number3D[10];
	private Number3D[] aScoreNumScript = new Number3D[10];
	private Number3D[] aWaterNumScript = new Number3D[10];
	private bool bSetted = false;
	//数字的前缀
	public GameObject 	num_prefab;
	public GameObject 	num_glod_prefab;
	
	public virtual void  Start (){
		//获得mainlogic的类
		GameObject go_mainlogic = GameObject.Find("/MainLogic"); 
		MainLogicScript = (MainLogic)go_mainlogic.GetComponent(typeof(MainLogic));
		
		player = GameObject.Find("/Player");
		
		GameObject go_back = GameObject.Find("/UI_help/Group/UI_help_2D_btn_back");
		// The button3D added here is what onUIEvent fetches and calls release on, so it must exist
		// before the first click is handled.
		go_back.AddComponent("button3D");
		foreach (Transform tChild in go_back.transform){
			tChild.gameObject.AddComponent("MeshCollider");
		}
	}
	public virtual void  LateUpdate (){
		onUIEvent();

	}
	public virtual void  onUIEvent (){
	
		if (Input.GetMouseButtonUp(0)){
			GameObject go_back = null;
			button3D button_back = null;
			go_back = GameObject.Find("UI_help/Group/UI_help_2D_btn_back");
			button_back = (button3D)go_back.GetComponent(typeof(button3D));
			if ( go_back!=null && button_back.release(Input.mousePosition)){
				Time.timeScale =  1.0f ;
				Destroy(this.gameObject);
				Application.LoadLevelAdditive("UI_start_2D");
			}
		}
	}

}
