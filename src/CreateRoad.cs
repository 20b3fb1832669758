/*
 * Builds one straight run of road from a loaded map. Start looks up MainLogic and the player, then
 * reads mapInfo through LoadXml. The first half of mapInfo holds road piece codes and the second
 * half holds coin and item codes. Update calls createRoad several times per frame, moving the road
 * index i and the pickup index jj together until half the map is placed. Cell 0 also places the
 * corner at the run's end with a piece on each side and reports that end to MainLogic and the
 * player.
 */
using UnityEngine;

public class CreateRoad : MonoBehaviour {
	
	public GameObject[] aStraightWay;
	public GameObject[] aHoleWay;
	public GameObject[] aBlockWay;
	
	public GameObject LeftCorner;
	public GameObject RightCorner;
	public GameObject TCorner;
	
	public GameObject NoneCorner;
	
	public GameObject Coin;
	public GameObject Item;
	public GameObject[] aItem;
	
	
	public int mapLength;//mapInfo 0는 사용안함. 실제 로드는 1번부터해서, mapLength+1개를 읽는다.	
	public Vector3 vEndPosition;
	private int [] auTestRoadData = {0, 0, 1, 0, 0, 0, 2, 0, 0, 0};//20140813
	/// <summary>
	/// Spacing of cells along z, so cell i sits at z = i * 3.
	/// </summary>
	private float uRoadCellLength = 3.0f;
	
	string []cellInfo;
	string []mapInfo;

	private GameObject endRoad ;
	private MainLogic MainLogicScript;

	public string MapName;
	/// <summary>
	/// Counts frames spent building. -1 marks the run as complete and makes Update return at once.
	/// </summary>
	private int uElapseTimeCount = 0;
	private int i = 0;
	/// <summary>
	/// 0 or 1, drawn once per instance. 1 mirrors every cell on x and flips coin lanes.
	/// </summary>
	private int uMirrorId = Random.Range( 0,2 );
	/// <summary>
	/// Pickup index into the second half of mapInfo. loadXml starts it at mapLength/2 and Update
	/// moves it with i, so jj - mapLength/2 equals i.
	/// </summary>
	public int jj = 0;
	
	public ControlMan  playerScript;
	/// <summary>
	/// Y rotation for the next coin. It grows by 40 degrees per placed cell.
	/// </summary>
	public int uRotationStepY = 0;
	
	//20140822 가이드  처음엔 코너 4개 연속.
	private int [] auGuideCornerType = {1,1,0,0,0,1,0,1,0,1,0,1,0,1};
	private int uGuideCornerCount=0;
	
	
	void Start ()
	{
		// initData must run first, because loadXml writes the map length into the MainLogic that
		// initData looks up.
		initData();
		loadXml();
	}
	
	public void initData() {
		GameObject sControlObj = GameObject.Find("/MainLogic");
		MainLogicScript = sControlObj.GetComponent("MainLogic") as MainLogic;
		
		GameObject p = GameObject.Find("/Player");
		playerScript = p.GetComponent("ControlMan") as ControlMan;
		
		MainLogicScript.uRoadCellLength = (int)uRoadCellLength;
	}
	
	void Update () {
		
		if(uElapseTimeCount == -1) return;
			
		++uElapseTimeCount;
		
		// Cells per frame: 4 normally, 10 while speeding up, and 30 once on the first frame
		// MainLogic flags. The flag is cleared after that frame.
		int maxCreateRoadCount = 4;
		if( MainLogicScript.bSpeedUping ) maxCreateRoadCount = 10;
		if( MainLogicScript.bFirstCreateRoad ){
			MainLogicScript.bFirstCreateRoad = false;
			maxCreateRoadCount = 30;			
		}
		
		for( int j = 0 ; j < maxCreateRoadCount ; ++j ){
			createRoad();
			++i;
			
			++jj;
			
			//맵끝났음.
			if( i >= (mapLength/2) ){
				uElapseTimeCount = -1;
				MainLogicScript.bReadyToCreateItem = false;
				break;
			}
		}
	}
	
	public void createRoad(){
		
		GameObject sNormalRoad = null;
		Quaternion rotate = new Quaternion();
		
		// int.Parse throws on a non-numeric entry. Codes 0–4 use straight pieces 0–4, 5–7 use
		// straight pieces 7–9, 8–11 use block pieces and 12–16 use hole pieces. Each code matches
		// at most one branch.
		int uObjIndex = int.Parse( mapInfo[i] );
		if( uObjIndex == 0 ) sNormalRoad = Instantiate(aStraightWay[0],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		if( uObjIndex == 1 ) sNormalRoad = Instantiate(aStraightWay[1],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		if( uObjIndex == 2 ) sNormalRoad = Instantiate(aStraightWay[2],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 3 ) sNormalRoad = Instantiate(aStraightWay[3],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 4 ) sNormalRoad = Instantiate(aStraightWay[4],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 5 ) sNormalRoad = Instantiate(aStraightWay[7],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		if( uObjIndex == 6 ) sNormalRoad = Instantiate(aStraightWay[8],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 7 ) sNormalRoad = Instantiate(aStraightWay[9],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 8 ) sNormalRoad = Instantiate(aBlockWay[0],new Vector3(0,0, i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 9 ) sNormalRoad = Instantiate(aBlockWay[1],new Vector3(0,0, i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 10) sNormalRoad = Instantiate(aBlockWay[2],new Vector3(0,0, i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 11) sNormalRoad = Instantiate(aBlockWay[3],new Vector3(0,0, i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 12) sNormalRoad = Instantiate(aHoleWay[0],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 13) sNormalRoad = Instantiate(aHoleWay[1],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 14) sNormalRoad = Instantiate(aHoleWay[2],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 15) sNormalRoad = Instantiate(aHoleWay[3],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
		else if( uObjIndex == 16) sNormalRoad = Instantiate(aHoleWay[4],new Vector3(0,0,i*uRoadCellLength),rotate) as GameObject;	
				
		// Any other code creates no piece. Returning here also skips the end piece for cell 0, the
		// pickup for this jj and the rotation step.
		if( sNormalRoad == null ) return;
		sNormalRoad.AddComponent("MeshCollider");
		// Every child except "none" gets a collider. Obstacle children lose collision while
		// speeding up or hidden. "wudi" children are active only then, and their effect fires if
		// the player is flashing.
		foreach( Transform ss in sNormalRoad.transform ){
			if( ss.name != "none" ){
				ss.gameObject.AddComponent("MeshCollider");
			}
			if( ss.name == "block" || ss.name == "block_s"|| ss.name == "animation" ){
				if( MainLogicScript.bSpeedUping || MainLogicScript.bHide ){
					MeshCollider meshCollider = ss.GetComponent("MeshCollider") as MeshCollider;
					meshCollider.enabled = false;										
				}
			}
			
			if( ss.name == "wudi" ){
				ss.gameObject.AddComponent("ShowHideEffect");
				
				if( MainLogicScript.bSpeedUping || MainLogicScript.bHide ){
					ss.gameObject.active = true;
					
					if( playerScript.bFlash ){
						ShowHideEffect effect = ss.gameObject.GetComponent("ShowHideEffect") as ShowHideEffect;
						effect.bFire = true;
					}
				}
				else{
					ss.gameObject.active = false;
				}							
			}
		}
		
		sNormalRoad.transform.parent = transform;
		sNormalRoad.transform.localPosition = new Vector3( 0, 0, i*uRoadCellLength);
		Vector3 _vRoadPos = sNormalRoad.transform.localPosition;
		_vRoadPos.y = 0;
		_vRoadPos.z = i*uRoadCellLength;
		sNormalRoad.transform.localPosition = _vRoadPos;
		sNormalRoad.transform.localEulerAngles = new Vector3(0, 0, 0);	
		Vector3 _vRoadScale = sNormalRoad.transform.localScale;
		// A scale of -1 on x mirrors the whole cell. Coin lanes are flipped to match further down.
		if( uMirrorId == 0 ) _vRoadScale.x = 1;
		else _vRoadScale.x =-1;		
		sNormalRoad.transform.localScale = _vRoadScale;
		if(i==0){//처음
			
			// The int overload excludes the maximum: 0–2 here (left, mirrored left, T), and 0–1
			// while speeding up, so no T piece appears then.
			int uEndObjIndex = Random.Range(0,3);
			
			if( MainLogicScript.bSpeedUping ) uEndObjIndex = Random.Range(0,2);
			
			if( MainLogicScript.bGuideGame ){
				// Uses MainLogic's counter, so the table position is kept there. It must stay
				// below the table's 14 entries.
				uEndObjIndex = auGuideCornerType[MainLogicScript.uGuideCornerCount];
				++MainLogicScript.uGuideCornerCount;
			}
			switch(uEndObjIndex){
			case 0 : endRoad = Instantiate(LeftCorner,new Vector3(0,0, mapLength*uRoadCellLength),rotate) as GameObject;break;
			// Mirrored left corner. Its "exit" and "top" children also get x scale -1, which
			// cancels the parent's -1 (net +1), and are moved to a fixed x.
			case 1 : endRoad = Instantiate(LeftCorner,new Vector3(0,0, mapLength*uRoadCellLength),rotate) as GameObject; 
						Vector3 _vEndScale = endRoad.transform.localScale;
						_vEndScale.x = -1;
						endRoad.transform.localScale = _vEndScale;
						foreach( Transform ss in endRoad.transform ){
							if( ss.name == "exit" || ss.name == "top" ){
								Vector3 _vExitScale = ss.transform.localScale;
								_vExitScale.x = -1;
								ss.transform.localScale = _vExitScale;
								Vector3 _vExitPos = ss.transform.localPosition;
								_vExitPos.x = -0.04489219f;//20140822 양반향 검사할때 사용함. 
								ss.transform.localPosition = _vExitPos;
							}
						}
						break;
			case 2 : endRoad = Instantiate(TCorner,new Vector3(0,0, mapLength*uRoadCellLength),rotate) as GameObject;break;
			case 3 : endRoad = Instantiate(aStraightWay[0],new Vector3(0,0,mapLength*uRoadCellLength),rotate) as GameObject; break;
			}
			
			endRoad.AddComponent("MeshCollider");

			foreach( Transform ss in endRoad.transform ){
				
				if( ss.name == "wall"  || ss.name == "top" ){
					ss.gameObject.AddComponent("MeshCollider");
				}
				
			}
			endRoad.transform.parent = transform;
			Vector3 _vEndPos = endRoad.transform.localPosition;
			_vEndPos.x = 0;
			_vEndPos.y = 0;
			// Integer division comes first: mapLength 21 gives 10 * 3 = 30, right after the last
			// cell at z 27.
			_vEndPos.z = mapLength/2*uRoadCellLength;
			endRoad.transform.localPosition = _vEndPos;
			endRoad.transform.localEulerAngles = new Vector3(0,0,0);		
			vEndPosition.x = endRoad.transform.position.x;
	        vEndPosition.z = endRoad.transform.position.z;
			
			//최초 시작시 벽.
			GameObject sLeftRoad = Instantiate(aStraightWay[0],new Vector3(0,0,0),rotate) as GameObject;	
			sLeftRoad.transform.parent = transform;
			sLeftRoad.transform.localPosition = endRoad.transform.localPosition;
			Vector3 _vLeftPos = sLeftRoad.transform.localPosition;
			_vLeftPos.x = _vLeftPos.x - uRoadCellLength;
			_vLeftPos.z = _vLeftPos.z+0.02f;
			sLeftRoad.transform.localPosition = _vLeftPos;
			sLeftRoad.transform.localEulerAngles = new Vector3(0, 90, 0);	
			sLeftRoad.AddComponent("MeshCollider");
			foreach( Transform ss in sLeftRoad.transform ){
				ss.gameObject.AddComponent("MeshCollider");
			}
			
			
			GameObject sRightRoad = Instantiate(aStraightWay[0],new Vector3(0,0,0),rotate) as GameObject;	
			sRightRoad.transform.parent = transform;
			sRightRoad.transform.localPosition = endRoad.transform.localPosition;
			Vector3 _vRightPos = sRightRoad.transform.localPosition;
			_vRightPos.x = _vRightPos.x + uRoadCellLength;
			_vRightPos.z = _vRightPos.z+0.02f;
			sRightRoad.transform.localPosition = _vRightPos;
			sRightRoad.transform.localEulerAngles = new Vector3(0, 90, 0);	
			sRightRoad.AddComponent("MeshCollider");
			foreach( Transform ss in sRightRoad.transform ){
				ss.gameObject.AddComponent("MeshCollider");
			}
			
			MainLogicScript.vEndPosition = vEndPosition;
			playerScript.currentCorner = endRoad.transform;	
			playerScript.uCurrentCornerType = uEndObjIndex;
			
		}
				
		int nLaneX = 0;
		float uposY = -0.9f;
		GameObject sItemCoinRoad = null,sItemCoinRoad2 = null,sItemCreateRoad = null;
		// Codes 17–19 put a coin in lanes -1, 0 and 1, and 20–22 do the same for raised jump
		// coins. Code 23 places one of five random items in the middle lane, but only while item
		// creation is on and all six item timers are zero.
		if( int.Parse( mapInfo[jj] ) == 17 || int.Parse( mapInfo[jj] ) == 20 ) { nLaneX = -1; sItemCoinRoad = Instantiate(Coin,new Vector3(0,0,(i-jj)*uRoadCellLength),rotate) as GameObject;	}
		else if(  int.Parse( mapInfo[jj] ) == 18 || int.Parse( mapInfo[jj] ) ==21 ) { nLaneX = 0; sItemCoinRoad = Instantiate(Coin,new Vector3(0,0,(i-jj)*uRoadCellLength),rotate) as GameObject;	}
		else if(  int.Parse( mapInfo[jj] ) == 19 || int.Parse( mapInfo[jj] ) ==22 ) { nLaneX = 1; sItemCoinRoad = Instantiate(Coin,new Vector3(0,0,(i-jj)*uRoadCellLength),rotate) as GameObject;	}
		else if(  MainLogicScript.bReadyToCreateItem && int.Parse( mapInfo[jj] ) ==23  )	{
			
			bool _bDupleItem = false;
			for( int _tt = 0 ; _tt < 6 ; ++_tt ) if( MainLogicScript.afItemElapseTime[_tt] != 0 ) { _bDupleItem = true; break; }
			
			if(!_bDupleItem ){ 
			int _uRandItemValue = Random.Range(0,5); nLaneX = 0; uposY = 1.35f; //20140813 최고점 1미터 기준으로 생성
			sItemCoinRoad = Instantiate(aItem[_uRandItemValue],new Vector3(1,0, (i-jj)*uRoadCellLength),rotate) as GameObject;
			}
		}
		
		// Keeps lanes in step with a mirrored road, so lane -1 becomes 1.
		if( uMirrorId != 0 ) nLaneX = -nLaneX;
		
		if( int.Parse( mapInfo[jj] ) >= 20 && int.Parse( mapInfo[jj] ) <= 22 ) uposY = 0.2f;//점프노드.
		//코인
		if( sItemCoinRoad != null ){
			sItemCoinRoad.transform.parent = transform;
			Vector3 _vCoinPos = sItemCoinRoad.transform.localPosition;
			_vCoinPos.x = nLaneX;
			_vCoinPos.y = uposY;
			// Since jj - mapLength/2 equals i, the pickup lands on this call's road cell, e.g. i 4
			// gives z 12.
			_vCoinPos.z = (jj-mapLength/2)*uRoadCellLength;
			sItemCoinRoad.transform.localPosition = _vCoinPos;
			// Coins tilt 25 degrees and turn by the running step. For example, the fourth placed
			// cell's coin faces 120 degrees.
			sItemCoinRoad.transform.localEulerAngles = new Vector3(25, uRotationStepY, 0);//20140822			
			if( int.Parse( mapInfo[jj] ) == 23 ) sItemCoinRoad.transform.localEulerAngles = new Vector3(0, 0, 0);//20140822
		}
		
		//코인.
		if( sItemCoinRoad2 != null ){
			sItemCoinRoad2.transform.parent = transform;
			Vector3 _vCoin2Pos = sItemCoinRoad2.transform.localPosition;
			_vCoin2Pos.x = nLaneX;
			_vCoin2Pos.y = uposY;
			_vCoin2Pos.z = (mapLength-jj)*uRoadCellLength-1.0f;
			sItemCoinRoad2.transform.localPosition = _vCoin2Pos;
			sItemCoinRoad2.transform.localEulerAngles = new Vector3(25, uRotationStepY, 0);//20140822
		}
		
		//아이템
		if( sItemCreateRoad != null ){
			sItemCreateRoad.transform.parent = transform;
			Vector3 _vItemPos = sItemCreateRoad.transform.localPosition;
			_vItemPos.x = nLaneX;
			_vItemPos.y = uposY;
			_vItemPos.z = (mapLength-jj)*uRoadCellLength+1.0f;
			sItemCreateRoad.transform.localPosition = _vItemPos;
			sItemCreateRoad.transform.localEulerAngles = new Vector3(25, uRotationStepY, 0);//20140822
		}
		
		uRotationStepY += 40;//20140822
	}
	
	public void loadXml(){
		GameObject sControlObj = GameObject.Find("/LoadXmlObj");
		LoadXml loadXml = sControlObj.GetComponent("LoadXml") as LoadXml;
		MapName = loadXml.Load();	
		cellInfo = loadXml.cellInfo;
		mapInfo = loadXml.mapInfo;
		// Entries minus one, so index mapLength is never read by i or jj.
		mapLength = mapInfo.GetLength(0)-1;
		jj = mapLength/2;
		MainLogicScript.uMapLength = mapLength;
	}
}
