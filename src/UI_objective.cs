/*
 * Shows the achievements screen as pages of four cells, with cells 1 to 24 spread over pages 0 to
 * 5. In each cell, the child named lock or unlock is hidden according to the PlayerPrefs key
 * achievement plus the cell number: 0 keeps lock visible and 1 keeps unlock visible. Start
 * prepares the back and arrow buttons and shows page 0. LateUpdate polls the buttons, and the
 * arrows call updateAchievementCell to swap pages.
 */
using UnityEngine;

[System.Serializable]
public class UI_objective : MonoBehaviour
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

	/// <summary>
	/// Indexed by cell number 1 to 24; slot 0 is not used.
	/// </summary>
	private GameObject[] asAchievementCell = new GameObject[25];
	/// <summary>
	/// Current page, 0 at start; page p shows cells p*4+1 to p*4+4, e.g. page 2 shows cells 9 to
	/// 12.
	/// </summary>
	private int uPageNum;
	private GameObject sLeftBtn;
	private GameObject sRightBtn;
	public virtual void  Start (){
		//获得mainlogic的类
		GameObject go_mainlogic = GameObject.Find("/MainLogic"); 
		MainLogicScript = (MainLogic)go_mainlogic.GetComponent(typeof(MainLogic));
		
		player = GameObject.Find("/Player");
		
		GameObject go_back = GameObject.Find("/UI_objective/Group/UI_objective_2D_btn_back");
		go_back.AddComponent("button3D");
		foreach (Transform tChild in go_back.transform){
			tChild.gameObject.AddComponent("MeshCollider");
		}
		
		//左右箭头
		sLeftBtn = GameObject.Find("/UI_objective/Group/UI_objective_2D_left_arrow");
		sLeftBtn.AddComponent("button3D");
		foreach (Transform tChild in sLeftBtn.transform){
			tChild.gameObject.AddComponent("MeshCollider");
		}
		// The screen starts on page 0, so the left arrow begins hidden.
		sLeftBtn.SetActiveRecursively(false);
		sRightBtn = GameObject.Find("/UI_objective/Group/UI_objective_2D_right_arrow");
		sRightBtn.AddComponent("button3D");
		foreach (Transform tChild in sRightBtn.transform){
			tChild.gameObject.AddComponent("MeshCollider");
		}
		
		//奖励cell
		for (var i = 1; i<=24; i++){
			asAchievementCell[i] = GameObject.Find("/UI_objective/Group/UI_objective_2D_"+i);
			foreach (Transform tChild in asAchievementCell[i].transform){
				if (PlayerPrefs.GetInt("achievement"+i,0)==0&&tChild.gameObject.name=="unlock"){
					tChild.gameObject.SetActiveRecursively(false);
				}
				else if (PlayerPrefs.GetInt("achievement"+i,0)==1&&tChild.gameObject.name=="lock"){
					tChild.gameObject.SetActiveRecursively(false);
				}
				
			}
			// Only the first four cells stay visible; the rest are hidden whole until their page
			// is shown.
			if (i>4)
				asAchievementCell[i].SetActiveRecursively(false);
		}
	}
	public virtual void  LateUpdate (){
		onUIEvent();

	}
	public virtual void  onUIEvent (){

		
		if (Input.GetMouseButtonUp(0)){
			//去上一页
			
			GameObject go_back = null;
			button3D btnScript = null;
			go_back = GameObject.Find("UI_objective/Group/UI_objective_2D_btn_back");
			btnScript = (button3D)go_back.GetComponent(typeof(button3D));
			if ( go_back!=null && btnScript.release(Input.mousePosition)){
				Time.timeScale = 1.0f;
				Destroy(this.gameObject);
				Application.LoadLevelAdditive("UI_start_2D");
			}
			// Hidden arrows are skipped, and the page checks keep uPageNum within 0 to 5, so cell
			// indexes stay within 1 to 24.
			if (sLeftBtn.active){
				btnScript = (button3D)sLeftBtn.GetComponent(typeof(button3D));
				if ( sLeftBtn!=null && btnScript.release(Input.mousePosition)){
					if (uPageNum>0)
						updateAchievementCell(-1);
				}
				}
			if (sRightBtn.active){
				btnScript = (button3D)sRightBtn.GetComponent(typeof(button3D));
				if ( sRightBtn!=null && btnScript.release(Input.mousePosition)){
					if (uPageNum<5)
						updateAchievementCell(+1);
				}
			}
		}
	}

	public virtual void  updateAchievementCell (int  nDirection ){
		//取消显示上一页
		for (var i = uPageNum*4+1;i<=uPageNum*4+4;i++)
			asAchievementCell[i].SetActiveRecursively(false);
		//反映页数
		uPageNum+=nDirection;
		//显示本页
		for (var i = uPageNum*4+1;i<=uPageNum*4+4;i++){
			asAchievementCell[i].SetActiveRecursively(true);
			// Activating the cell recursively turns its lock and unlock children back on, so the
			// locked state is applied again here.
			foreach (Transform tChild in asAchievementCell[i].transform){
				if (PlayerPrefs.GetInt("achievement"+i,0)==0 && tChild.gameObject.name=="unlock"){
					tChild.gameObject.SetActiveRecursively(false);
				}
				else if (PlayerPrefs.GetInt("achievement"+i,0)==1 && tChild.gameObject.name=="lock"){
					tChild.gameObject.SetActiveRecursively(false);
				}
				
			}

		}
		//让左右箭头处于未被按下的状态
		sRightBtn.SetActiveRecursively(true);
		sLeftBtn.SetActiveRecursively(true);
		// The recursive activation above also re-enables each arrow's press child, which is hidden
		// again so the arrow looks unpressed.
		foreach (Transform tChild in sRightBtn.transform){
			if (tChild.name=="press"){
				tChild.gameObject.SetActiveRecursively(false);
			}
		}
		foreach (Transform tChild in sLeftBtn.transform){
			if (tChild.name=="press"){
				tChild.gameObject.SetActiveRecursively(false);
			}
		}
		//如果当前已经是最后一页了，右箭头去除，如果仅仅是第一页取消左箭头
		if (uPageNum==5)
			sRightBtn.SetActiveRecursively(false);
		else if (uPageNum==0)
			sLeftBtn.SetActiveRecursively(false);
			
	}
	
}
