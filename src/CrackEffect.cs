/*
 * Once MainLogic reports the game has started, moves this object forward along its local z each
 * frame at the player's current speed, so it keeps pace with the runner.
 */
using UnityEngine;

public class CrackEffect : MonoBehaviour {	
	
	private ControlMan  playerScript;
	private MainLogic MainLogicScript;
	private GameObject player;
	
	// Use this for initialization
	void Start () {
		GameObject sControlObj = GameObject.Find("/MainLogic");
		MainLogicScript = sControlObj.GetComponent("MainLogic") as MainLogic;		
		
		player = GameObject.Find("/Player");
		playerScript = player.GetComponent("ControlMan") as ControlMan;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(MainLogicScript.bStartGame){
		Vector3 _vTempPos = transform.localPosition;
		_vTempPos.z += playerScript.fPlayerCurrentSpeed*Time.deltaTime;
		transform.localPosition = _vTempPos;
		}
	
	}
}
