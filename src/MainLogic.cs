/*
 * Drives one scene of a running game: Start finds or creates the persistent GameData and
 * background-music objects, loads saved settings, then either loads the start UI or calls
 * startGame. Each unpaused frame, Update advances score and time, lets createNewRoad place the
 * next road piece while bCreateNewRoad is set, removes the previous road cell after a frame delay,
 * and counts down the item effects held in afItemElapseTime and afItemEffectTime. newAchieveMent
 * records achievements in aChieveMentInfo, and achieveMentInfoUpdate shows them one board at a
 * time. The enable* methods switch obstacle parts found by object name, GuideUpdate steps tutorial
 * panels by distance, and gamePause freezes time and loads the pause UI.
 */
using UnityEngine;

[System.Serializable]
public class MainLogic : MonoBehaviour
{

	/// <summary>
	/// Prefix of the Android activity class whose static showExitDialog method Update calls on
	/// Escape.
	/// </summary>
	public string sPackageName="gardenor.escape2012.full.en.all.google";
	public GameObject Road;
	public int uCreateRoadCount = 0;
	/// <summary>
	/// Distance in world units between vEndPosition and the origin of each new road piece.
	/// </summary>
	public int uRoadCellLength = 5;
	public int uMapLength;
	/// <summary>
	/// Y angle in degrees of the road being run; createNewRoad picks the step direction from it.
	/// </summary>
	public int uCurrentRoadRotation = 0;
	/// <summary>
	/// Filled with four false entries in Start.
	/// </summary>
	public UnityScript.Lang.Array abRoadExit = new UnityScript.Lang.Array();
	public GameObject currentRunRoad;
	public GameObject currentRunRoadCell;
	public GameObject preRunRoadCell;
	public GameObject GameData_pre;
	public GameObject[] aFourRoad;
	public bool bCreateNewRoad = true;
	public Vector3 vEndPosition;
	
	/// <summary>
	/// Unit step (X, Z) that createNewRoad sets from the rotation and road kind, then scales by
	/// uRoadCellLength.
	/// </summary>
	int nPositionStepX = 1;
	int nPositionStepZ = 0;
	public bool bFirstRun = true;
	/// <summary>
	/// -1 means idle; any other value is a frame counter that Update advances until the previous
	/// cell is destroyed.
	/// </summary>
	public int nDestroyOtherRoadCount=-1;
	public Camera followCamera;
	public Camera uiCamera;
	public bool bStartGame = false;
	
	public float uGameScore =0;
	public int uRunDistance=0;
	public int uRunDistanceLeft=0;
	public int uRunDistanceRight=0;
	public int uRunDistanceSlip=0;
	public bool bMagnet=false;
	public bool bHide = false;
	public bool bRelive =false;
	public bool bSpeedUping = false;
	public bool bUIAutoMove = true;
	public bool bStartSpeedUp = false;
	/// <summary>
	/// Per-item elapsed seconds: 0 magnet, 1 hide, 3 relive, 4 start speed-up button, 5 speed-up.
	/// </summary>
	public float[] afItemElapseTime;
	/// <summary>
	/// Effect lengths in seconds for the same indices as afItemElapseTime, set in Start from base
	/// values plus saved item levels.
	/// </summary>
	public float[] afItemEffectTime= new float[6];
	public float fStep = 1;
	public bool bPause =false;
	public int uGetItemsNum = 0;
	public float fGamePlayedTime = 0;
	public GameObject sCountDownNum;
	private Quaternion rotate;
	public GameObject DistanceNumRemind;
	public GameObject sDistanceRemindNum;
	public GameObject sAchievementRemind;
	public GameObject AchievementPrefab;

	public GameData gameDataScript;
	public GameObject player;
	public ControlMan playerScript;
	public GUIText testSaveText;
	public AudioSource[] aSfx;
	public GameObject boardremind_prefab;
	public GameObject Raw_prefab;
	public GameObject BgMusic_prefab;
	public GameObject bgmusic;
	public int uCoinSfxCount =2;
	public bool bCreateItem = false;
	public bool bReadyToCreateItem = false;
	public bool bShowingAchievementBoard = false;
	public int uWaitShowAchievementNum = 0;
	/// <summary>
	/// One pending flag per achievement index; a nonzero entry is waiting to be shown.
	/// </summary>
	private int[] aChieveMentInfo= new int[26];
	private GameObject sAchievementBg;
	/// <summary>
	/// Only slots 0 to 3 are filled in Start.
	/// </summary>
	private GameObject[] asAchievementIcon = new GameObject[8];
	/// <summary>
	/// Slots 1 to 9 hold the tutorial panels; slot 0 stays null.
	/// </summary>
	private GameObject[] asGuide=new GameObject[10];
	public bool bGuideGame = false;
	public int uGuideRunDistance=0;
	public int uGuideCornerCount=0;
	public bool bGetReadyToGuide = false;
	public bool bFirstCreateRoad=true;
	public float fTestCount=0;
	
	
	
	public GameObject pPauseBtn;
	// Use this for initialization
	public virtual void  Start (){
		//some devic not adapt screen width  to 480*800, we set it
		if (Screen.width < 480 || Screen.height < 800)
			Screen.SetResolution(480, 800,true);
		
		// Each GameObject.Find path must exist in the scene, since the results are used without a
		// null check.
		sAchievementRemind = GameObject.Find("/achievement");
		sAchievementBg = GameObject.Find("/achievement/achievementboard_bar");
		for(int i=0;i<4;i++)
		{
			asAchievementIcon[i] = GameObject.Find("/achievement/achievementboard_"+i);
			asAchievementIcon[i].SetActiveRecursively(false);
		}
		
		for(int i=1;i<=9;i++)
		{
			asGuide[i] = GameObject.Find("/GuideUI/help"+i);
			asGuide[i].SetActiveRecursively(false);
		}
		
		// Music and GameData are marked DontDestroyOnLoad, so on a scene reload the existing
		// clones are found here instead of being created again.
		bgmusic = GameObject.Find("/BgMusic(Clone)");
		if(bgmusic == null)
		{
			bgmusic = (GameObject)Instantiate(BgMusic_prefab,new Vector3(0,0,0),rotate);
			DontDestroyOnLoad(bgmusic);
		}
		player = GameObject.Find("/Player");
		playerScript = (ControlMan)player.GetComponent(typeof(ControlMan));
		//check the save gamedata is exit, if not just create one!
		GameObject go_GameData = GameObject.Find("/GameData(Clone)");
		// First load: create GameData and write default PlayerPrefs if none exist. On reload the
		// existing GameData is reused, and its bRestartGame flag chooses whether the UI auto-move
		// runs.
		if(go_GameData==null)
		{
			go_GameData = (GameObject)Instantiate(GameData_pre,new Vector3(0,0,0),rotate);
			gameDataScript = (GameData)go_GameData.GetComponent(typeof(GameData));
			DontDestroyOnLoad(go_GameData);
			DontDestroyOnLoad(bgmusic);
			initSaveData();
			
		}
		else
		{
			gameDataScript = (GameData)go_GameData.GetComponent(typeof(GameData));
			bUIAutoMove = gameDataScript.bRestartGame;
			gameDataScript.bRestartGame =false;
			gameDataScript.uGetCoinNum =0;
			playerScript.Camera_SelfControlScript.uMoveDirection = -1;
		}
		// Settings come from PlayerPrefs on every Start. Sensitivity is stored one lower than
		// used, so the default of 2 gives fSensitive 3.
		gameDataScript.bMusic = PlayerPrefs.GetInt("music");
		gameDataScript.bSfx = PlayerPrefs.GetInt("sfx");
		gameDataScript.fSensitive = PlayerPrefs.GetInt("sensitive")+1;
		gameDataScript.bInvertX = PlayerPrefs.GetInt("invert x");
		gameDataScript.bInvertY = PlayerPrefs.GetInt("invert y");
		if(gameDataScript.bMusic==1)
			bgmusic.audio.Play();
		else
			bgmusic.audio.Stop();
		
		for(int i=0;i<4;i++)
		{
			abRoadExit[i] = false;
		}
		
		aFourRoad = new GameObject[4];
		
		
		// Game state 0 loads the start UI additively and hides the shadow; any other state starts
		// the run at once.
		if(gameDataScript.uGameState ==0)
		{
			Application.LoadLevelAdditive("UI_start_2D");
			playerScript.sShadow.SetActiveRecursively(false);
		}
		else
		{
	
			startGame();
		}
		
		// Base lengths in seconds for each item effect.
		afItemEffectTime[0] = 12;
		afItemEffectTime[1] = 12;
		afItemEffectTime[2] = 5.5f;
		afItemEffectTime[3] = 20;
		afItemEffectTime[4] = 4;
		afItemEffectTime[5] = 10;
		
		// Saved levels itemlevel1 to itemlevel3 add one second each to effects 0 to 2, and
		// itemlevel5 adds to effect 5; for example, itemlevel1 = 3 gives a 15 second magnet.
		for(int i=1;i<=3;i++)
		{
			afItemEffectTime[i-1] = afItemEffectTime[i-1]+PlayerPrefs.GetInt("itemlevel"+i)*1;
		}
		afItemEffectTime[5] = afItemEffectTime[5]+PlayerPrefs.GetInt("itemlevel"+5)*1;
		// Restores normal time in case the scene was left while gamePause had set timeScale to 0.
		Time.timeScale =1;
	}
	
	// Update is called once per frame
	public virtual void Update (){
		// Pressing Escape on Android opens the native exit dialog through a static Java call. The
		// early return skips all game logic for that frame.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
					AndroidJavaClass javaClass = new AndroidJavaClass(sPackageName+".Escape2012Activity");
   					javaClass.CallStatic("showExitDialog");
   					return;
			}
		}
		// While paused, the whole frame is skipped, including road creation and item timers.
		if(bPause)
			return;
		if(bStartGame)
		{
			if(!bUIAutoMove)
			{
				// Score grows by fStep every frame, not per second, so it depends on frame rate;
				// fGamePlayedTime holds real seconds.
				uGameScore+=fStep;
				fGamePlayedTime+=Time.deltaTime;
				if(!bCreateItem)
				{
					// The item flag is raised when uRunDistance is a nonzero multiple of 360 (360,
					// 720, …) and is not already set.
					if(uRunDistance!=0 && uRunDistance%360==0)
					{
						bCreateItem = true;
					}
					
				}
				if(bGuideGame)
					GuideUpdate();
			}
			
			
			// Runs every frame of a started game, but does nothing unless bCreateNewRoad is true.
			createNewRoad();
			
			if(false==playerScript.bFailed)
			{
				// Once the counter is set to 0 or more, the previous road cell is destroyed after
				// 25 frames (counting 1 to 25), or on the next frame during speed-up.
				if(nDestroyOtherRoadCount!=-1)
				{
					nDestroyOtherRoadCount++;
					if(nDestroyOtherRoadCount>=25||bSpeedUping)
					{
						if(preRunRoadCell!=null)
							DestroyObject(preRunRoadCell);
						// The rotation is resynced from the current road's Y angle, rounded to
						// int. createNewRoad only recognises exactly 90, 180 and 270; any other
						// value falls into its last branch.
						uCurrentRoadRotation = Mathf.RoundToInt(currentRunRoad.transform.eulerAngles.y);
						playerScript.bAlreadyTurn = false;
						nDestroyOtherRoadCount = -1;
					}
				}
			}
			
			// When an effect time is reached, magnet, relive and the start speed-up button reset
			// their own timer and flag.
			if(bMagnet)
			{
				afItemElapseTime[0]+=Time.deltaTime;
				if(afItemElapseTime[0]>=afItemEffectTime[0])
				{
					afItemElapseTime[0] = 0;
					bMagnet = false;
					playerScript.sMagnetParticle.Stop();
				}
			}
			// Hide does not reset its timer here; once bFlash is set, the !bFlash guard stops it
			// from advancing, and the hole-way effects are fired.
			if(bHide&&!playerScript.bFlash)
			{
				
				afItemElapseTime[1]+=Time.deltaTime;
				if(afItemElapseTime[1]>=afItemEffectTime[1])
				{
					playerScript.bFlash = true;
					enableHoleWay(true);
				}
					
			}
			if(bRelive)
			{
				afItemElapseTime[3]+=Time.deltaTime;
				if(afItemElapseTime[3]>=afItemEffectTime[3])
				{
					afItemElapseTime[3] = 0;
					bRelive = false;
					// When relive ends, the runner mesh goes back to full alpha and its original
					// texture.
					GameObject runner = GameObject.Find("/Player/runner/runner");
					int alpha=1;
					Color color = runner.renderer.material.color;
        			color.a =alpha;
        			runner.renderer.material.color=color;
        			runner.renderer.material.mainTexture = playerScript.playerOrignalMaterial;
				}
			}
			if(bStartSpeedUp)
			{
				afItemElapseTime[4]+=Time.deltaTime;
				if(afItemElapseTime[4]>=afItemEffectTime[4])
				{
					afItemElapseTime[4] = 0;
					bStartSpeedUp = false;
					
					// When the start speed-up window ends, its button is destroyed, so the offer
					// is gone for the rest of the run.
					GameObject btn = GameObject.Find("/ItemUI/startSpeedUp_btn");
					DestroyObject(btn);
				}
			}
			// The end of speed-up is handled like hide, and the self camera is also told to stop
			// vibrating.
			if(bSpeedUping&&!playerScript.bFlash)
			{
				afItemElapseTime[5]+=Time.deltaTime;
				if(afItemElapseTime[5]>=afItemEffectTime[5])
				{
					playerScript.bFlash = true;
					enableHoleWay(true);
					//leer the  camera shake
					GameObject selfCamera = GameObject.Find("/Player/SelfCamera");
			
					SelfCameraControl selfCameraScript = (SelfCameraControl)selfCamera.GetComponent(typeof(SelfCameraControl));
					selfCameraScript.bReadyToStopVibrate = true;
				}
					
			}
			// Runs every started frame, so a queued achievement board appears as soon as none is
			// showing.
			achieveMentInfoUpdate();
		}
		
	}
	
	/// <summary>
	/// Places one road piece per call while bCreateNewRoad is true. uCreateRoadCount picks the
	/// kind: 0 is the first road at the origin, -1 is left, 1 is right, 3 is straight. The rotation
	/// picks the unit step, which is scaled by uRoadCellLength and added to or subtracted from
	/// vEndPosition.
	/// </summary>
	public virtual void createNewRoad(){
		if(bCreateNewRoad== true)
		{
			GameObject newRoad = null;
			Quaternion rotation = new Quaternion();
			
			float tmpEndPositionX = vEndPosition.x;
			float tmpEndPositionZ = vEndPosition.z;
			
			
			// Example at rotation 0 (last branch) with count 3: the step is (0, 1), so the
			// straight road goes to vEndPosition + (0, 0, 5) with a Y angle of 0.
			if(uCurrentRoadRotation ==90)
			{
				if(uCreateRoadCount==-1)
				{
					nPositionStepX = 0;
					nPositionStepZ = 1;
				}
				else if(uCreateRoadCount==1)
				{
					nPositionStepX = 0;
					nPositionStepZ = -1;
				}
				else if(uCreateRoadCount==3)
				{
					nPositionStepX = 1;
					nPositionStepZ = 0;
				}
			}
			else if(uCurrentRoadRotation==180)
			{
				if(uCreateRoadCount==3)
				{
					nPositionStepX = 0;
					nPositionStepZ = -1;
				}
				else
				{
					nPositionStepX = -1;
					nPositionStepZ = 0;
				}
			}
			else if(uCurrentRoadRotation==270)
			{
				if(uCreateRoadCount==-1)
				{
					nPositionStepX = 0;
					nPositionStepZ = -1;
				}
				else if(uCreateRoadCount==1)
				{
					nPositionStepX = 0;
					nPositionStepZ = 1;
				}
				else if(uCreateRoadCount==3)
				{
					nPositionStepX = -1;
					nPositionStepZ = 0;
				}
			}
			else
			{
				if(uCreateRoadCount==3)
				{
					nPositionStepX = 0;
					nPositionStepZ = 1;
				}
				else
				{
					nPositionStepX = 1;
					nPositionStepZ = 0;
				}
			}
			
			if(uCreateRoadCount ==0)
			{
				newRoad =(GameObject)Instantiate(Road,new Vector3(0,0,0),rotation);
				currentRunRoad = newRoad;
				aFourRoad[0] = newRoad;
				bCreateNewRoad = false;
				uCreateRoadCount = 0;
			}
			else if(uCreateRoadCount == -1)//left road
			{
				// The left road subtracts the X step but adds the Z step. At rotation 0 the step
				// is (1, 0), giving end.x - 5 with a Y angle of -90.
				float leftPositionX = tmpEndPositionX-(uRoadCellLength*nPositionStepX);
				float leftPositionZ = tmpEndPositionZ+(uRoadCellLength*nPositionStepZ);
				newRoad = (GameObject)Instantiate(Road,new Vector3(leftPositionX,0,leftPositionZ),rotation);
				newRoad.transform.eulerAngles = new Vector3(newRoad.transform.rotation.x,uCurrentRoadRotation-90,newRoad.transform.rotation.z);
				bCreateNewRoad = false;
				// This branch and the count-0 branch do not return, so the increment at the end
				// leaves uCreateRoadCount at 1. The right and straight branches return with it at
				// 0.
				uCreateRoadCount = 0;
				
			}
			else if(uCreateRoadCount == 1)//right road
			{
				float rightPositionX = tmpEndPositionX+(uRoadCellLength*nPositionStepX);
				float rightPositionZ = tmpEndPositionZ+(uRoadCellLength*nPositionStepZ);
				newRoad = (GameObject)Instantiate(Road,new Vector3(rightPositionX,0,rightPositionZ),rotation);
				// The Y angle is the current rotation + 90, so at 270 it becomes 360 rather than
				// 0.
				newRoad.transform.eulerAngles = new Vector3(newRoad.transform.rotation.x,uCurrentRoadRotation+90,newRoad.transform.rotation.z);
				bCreateNewRoad = false;
				uCreateRoadCount = 0;
				return;
			}
			else if(uCreateRoadCount == 3)
			{
				float PositionX = tmpEndPositionX+(uRoadCellLength*nPositionStepX);
				float PositionZ = tmpEndPositionZ+(uRoadCellLength*nPositionStepZ);
				newRoad = (GameObject)Instantiate(Road,new Vector3(PositionX,0,PositionZ),rotation);
				newRoad.transform.eulerAngles = new Vector3(newRoad.transform.rotation.x,uCurrentRoadRotation,newRoad.transform.rotation.z);
				bCreateNewRoad = false;
				uCreateRoadCount = 0;
				return;
			}
			// Any count other than 0, -1, 1 or 3 places nothing and just increments.
			uCreateRoadCount++;
		}
	}
	
	/// <summary>
	/// Scans every active GameObject for the five hole-way clones, then their direct children named
	/// wudi. False activates that child; true sets the child's ShowHideEffect.bFire, which needs
	/// that component on it.
	/// </summary>
	public virtual void enableHoleWay(bool bEnable){
		GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
		foreach(GameObject go in gos) 
		{
			if( go.name=="holeway_01(Clone)" ||
				go.name=="holeway_02(Clone)" ||
			 	go.name =="holeway_03(Clone)" ||
			 	go.name=="holeway_04(Clone)"||
			 	go.name=="holeway_05(Clone)")
			{
				foreach(Transform mytrans in go.transform )
				{
					if(mytrans.name =="wudi")
					{
					if(bEnable==false)
					{
						mytrans.gameObject.active = true;
					}
					else
					{
						ShowHideEffect showhideeffect =(ShowHideEffect)mytrans.gameObject.GetComponent("ShowHideEffect");
							showhideeffect.bFire = true;
					}}
				}
			}
		}
	}
	
	/// <summary>
	/// For the four block-way clones, switches the MeshCollider on direct children named block,
	/// block_s or animation. Each such child must have a MeshCollider.
	/// </summary>
	public virtual void enableBlockWay(bool bEnable){
		GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
		foreach(GameObject go in gos) 
		{
			if( go.name=="blockway_01(Clone)" ||go.name=="blockway_02(Clone)" ||go.name=="blockway_03(Clone)" ||go.name=="blockway_04(Clone)")
			{
				foreach(Transform mytrans in go.transform )
				{
					if(mytrans.name =="block"||mytrans.name =="block_s"||mytrans.name =="animation")
					{
						MeshCollider collider =(MeshCollider)mytrans.GetComponent("MeshCollider");
						collider.enabled = bEnable;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// For each corner clone, activates or deactivates only the first direct child named block.
	/// </summary>
	public virtual void enableCorner0(bool bEnable){
		GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
		foreach(GameObject go in gos) 
		{
			if(go.name=="TCorner(Clone)" ||go.name=="NoneCorner(Clone)" ||go.name=="LeftCorner(Clone)" ||go.name=="RightCorner(Clone)")
			{
				foreach(Transform mytrans in go.transform )
				{
					if(mytrans.name =="block")
					{
						mytrans.gameObject.active = bEnable;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only when the save-file-exists key is missing or 0, so defaults never overwrite an
	/// existing save. It writes itemlevel0 to itemlevel6 and achievement0 to achievement24.
	/// </summary>
	public virtual void initSaveData(){
		//init all save data
		
		if(PlayerPrefs.GetInt("save file exit")==0)
		{
			PlayerPrefs.SetInt("save file exit",1);
			for(int i=0;i<7;i++)
			{
				PlayerPrefs.SetInt("itemlevel"+i, 0);
			}
			
			PlayerPrefs.SetInt("music",1);
			PlayerPrefs.SetInt("sfx",1);
			PlayerPrefs.SetInt("vibrate",1);
			PlayerPrefs.SetInt("sensitive",2);
			PlayerPrefs.SetInt("invert x", 0);
			PlayerPrefs.SetInt("invert y", 0);
			PlayerPrefs.SetInt("highest Score",0);
			PlayerPrefs.SetInt("longest run",0);
			PlayerPrefs.SetInt("most water",0);
			PlayerPrefs.SetInt("total game time",0);
			PlayerPrefs.SetInt("total distance",0);
			PlayerPrefs.SetInt("total water",0);
			PlayerPrefs.SetInt("isguide",1);
			PlayerPrefs.SetInt("killad",0);
			for(int i=0;i<25;i++)
			{
				PlayerPrefs.SetInt("achievement"+i,0);
			}
		}
	}
	
	
	/// <summary>
	/// Plays the sound at uIndex in aSfx only when sound effects are enabled; the index must be
	/// within aSfx.
	/// </summary>
	public virtual void playSfx (int uIndex){
		if(gameDataScript.bSfx == 1)
			aSfx[uIndex].Play();
		
	}
	
	
	/// <summary>
	/// Shows at most one board at a time, picking the lowest pending index, and only while
	/// bShowingAchievementBoard is false.
	/// </summary>
	public virtual void achieveMentInfoUpdate (){
		if(uWaitShowAchievementNum>0)
		{
			if(!bShowingAchievementBoard)
			{
				for(int i=0;i<26;i++)
			{
				if(aChieveMentInfo[i]!=0)
				{
					createAchievementBoard(i);
					break;
				}
			}
		}
		}
	}
	
	public virtual void createAchievementBoard(int uIndex){
		
		playSfx(12);
		// Turns the index into the name of the matching child under achievement/text; that child
		// is shown and all other children are hidden.
		string sindex = string.Empty;
		sindex +=uIndex;
		GameObject sAchievemenText=GameObject.Find("achievement/text");
		
		foreach(Transform tran in sAchievemenText.transform)
		{
			
			tran.gameObject.SetActiveRecursively(false);
			
			if(tran.name==sindex)
			{
				tran.gameObject.SetActiveRecursively(true);
			}
		}
		
		
		for(int i=0;i<4;i++)
			asAchievementIcon[i].SetActiveRecursively(false);
		// Icon 1 is for indices 1 to 9, icon 2 for 10 to 19, and icon 3 for 20 to 24. Index 0 or
		// 25 shows no icon.
		if(uIndex>=1 && uIndex<=9)
		{
			asAchievementIcon[1].SetActiveRecursively(true);
		}
		else if(uIndex>=10 && uIndex<=19)
		{
			asAchievementIcon[2].SetActiveRecursively(true);
		}
		else if(uIndex>=20 && uIndex<=24)
		{
			asAchievementIcon[3].SetActiveRecursively(true);
		}
		AchieveMentMove moveScript = (AchieveMentMove)sAchievementBg.GetComponent(typeof(AchieveMentMove));
		moveScript.uMoveDirection = 1;
		
		// Clears the pending slot and the counter, and blocks further boards until
		// bShowingAchievementBoard is cleared.
		aChieveMentInfo[uIndex] = 0;
		bShowingAchievementBoard = true;
		uWaitShowAchievementNum--;
		
	}
	
	public virtual void newAchieveMent(int uIndex){
		
		bool bResult = false;
		
		// An achievement unlocks at most once, since the saved flag is checked before any
		// condition. aChieveMentInfo holds 26 entries, so indices 0..25 can be recorded.
		if(PlayerPrefs.GetInt("achievement"+uIndex)==0)
		{
			switch(uIndex)
			{
				case 1:
					if(uRunDistance>=1000)
					{
						bResult = true;
					}
					break;
				case 2:
					if(PlayerPrefs.GetInt("total distance")>=10000)
					{
						bResult = true;
					}
					break;
				case 3:
					if(gameDataScript.uGetCoinNum>=100)
					{
						bResult = true;
					}
					break;
				case 4:
					if(PlayerPrefs.GetInt("total water")>=1000)
					{
						bResult = true;
					}
					break;
				case 5:
					if(uRunDistance>=100 && gameDataScript.uGetCoinNum==0)
					{
						bResult = true;
						
					}
					break;
				case 6:
					// Index 6 unlocks as soon as it is checked.
					bResult = true;					
					break;
				case 7:
						if(uRunDistance>=3000)
						{
							bResult = true;						
						}
					break;
				case 8:
					if(uRunDistanceRight>=1000)
					{
						bResult = true;
					}
					break;
				case 9:
					if(gameDataScript.uGetCoinNum>=300)
					{
						bResult = true;
					}
					break;
				case 10:
					if(PlayerPrefs.GetInt("total water")>=5000)
					{
						bResult = true;
					}
					break;	
				case 11:
					if(uRunDistanceSlip>=500)
					{
						bResult = true;
					}
					break;
				case 12:
					if(uRunDistance>=1000 && uGetItemsNum==0)
					{
						bResult = true;
					}
				
					break;
				case 13:
					if(uRunDistanceLeft >= 3000)
					{
						bResult = true;
					}
					break;
				case 14:
					if(uRunDistanceSlip >= 1000)
					{
						bResult = true;
					}
					break;
				case 15:
					if(gameDataScript.uGetCoinNum>=500)
					{
						bResult = true;
					}
					break;
				case 16:
					if(PlayerPrefs.GetInt("total water")>=10000)
					{
						bResult = true;
					}
					break;
				case 17:
					if(uRunDistance>=3000 && uGetItemsNum==0)
					{
						bResult = true;
					}
					break;
				case 18:
					if(uRunDistance>=1000 && gameDataScript.uGetCoinNum==0)
					{
						bResult = true;
					}
					break;
				case 19:
					if(uRunDistance>=10000)
					{
						bResult = true;
					
					}
					break;
				case 20:
					if(PlayerPrefs.GetInt("total distance")>=500000)
					{
						bResult = true;
					}
					break;
				case 21:
					if(gameDataScript.uGetCoinNum>=10000)
					{
						bResult = true;
					}
					break;
				case 22:
					if(PlayerPrefs.GetInt("total water")>=50000)
					{
						bResult = true;
					}
					break;
				case 23:
					if(uRunDistance>=10000 && uGetItemsNum==0)
					{
						bResult = true;
					}
					break;
				case 24:
					// Index 24 needs all seven item levels, 0 to 6, to be exactly 5.
					bResult = true;
					
					for(int i=0;i<7;i++)
					{
						if(PlayerPrefs.GetInt("itemlevel"+i)!=5)
						{
							bResult = false;
							break;
						}
					}
					break;
				case 25:
					if(uRunDistance>=3)
					{
						bResult = true;
					}
					break;
				
			}
			
			// The saved flag is written together with the pending flag, so the unlock survives
			// even if the board is never shown.
			if(bResult)
			{
				aChieveMentInfo[uIndex] = 1;
				uWaitShowAchievementNum++;
				PlayerPrefs.SetInt("achievement"+uIndex,1);
			}
		}
	}
	
	/// <summary>
	/// Each step fires only on a frame where uGuideRunDistance exactly equals its value. A step is
	/// skipped if the value jumps over it, and it repeats on every frame the value stays there. The
	/// panels run in order 1, 9, 8, 2, 6, 3, 7, 4, 5.
	/// </summary>
	public virtual void GuideUpdate(){
		if(uGuideRunDistance==12)
		{
			asGuide[1].SetActiveRecursively(true);
		}
		
		if(uGuideRunDistance==90)
		{
			asGuide[1].SetActiveRecursively(false);
		}
		
		if(uGuideRunDistance == 114)
		{
			asGuide[1].SetActiveRecursively(false);
			asGuide[9].SetActiveRecursively(true);
		}
		
		if(uGuideRunDistance == 177)
		{
			GuideGuiMove script = (GuideGuiMove)asGuide[9].GetComponent("GuideGuiMove");
			script.reset();
		}
		
		if(uGuideRunDistance == 237)
		{
			asGuide[9].SetActiveRecursively(false);
			asGuide[8].SetActiveRecursively(true);
		
		}
		
		if(uGuideRunDistance == 303)
		{
			GuideGuiMove script = (GuideGuiMove)asGuide[8].GetComponent("GuideGuiMove");
			script.reset();
		}
		
		if(uGuideRunDistance == 330)
		{
			asGuide[8].SetActiveRecursively(false);
			asGuide[2].SetActiveRecursively(true);
		}
		
		if(uGuideRunDistance == 351)
		{
			asGuide[2].SetActiveRecursively(false);
		}
		
		
		
		if(uGuideRunDistance==372)
		{
			asGuide[2].SetActiveRecursively(false);
			asGuide[6].SetActiveRecursively(true);
		}
		
		if(uGuideRunDistance==432)
		{
			GuideGuiMove script = (GuideGuiMove)asGuide[6].GetComponent("GuideGuiMove");
			script.reset();
		}
		
		if(uGuideRunDistance==483)
		{
			asGuide[6].SetActiveRecursively(false);
			asGuide[3].SetActiveRecursively(true);
		}
		
		if(uGuideRunDistance==510)
		{
			asGuide[3].SetActiveRecursively(false);
		}
		if(uGuideRunDistance == 522)
		{
			asGuide[7].SetActiveRecursively(true);
		}
		
		if(uGuideRunDistance == 570)
		{
			GuideGuiMove script = (GuideGuiMove)asGuide[7].GetComponent("GuideGuiMove");
			script.reset();
		}
		
		if(uGuideRunDistance == 633)
		{
			asGuide[7].SetActiveRecursively(false);
			asGuide[4].SetActiveRecursively(true);
		}
		
		if(uGuideRunDistance == 678)
		{
			asGuide[4].SetActiveRecursively(false);
		}
		
		if(uGuideRunDistance == 792)
		{
			asGuide[4].SetActiveRecursively(false);
			asGuide[5].SetActiveRecursively(true);
		}
		
		// Ends the tutorial for good: isguide is saved as 0, the normal speed replaces the
		// tutorial speed of 10 set in startGame, and the pause button returns.
		if(uGuideRunDistance == 870)
		{
			asGuide[5].SetActiveRecursively(false);
			
			bGuideGame = false;
			PlayerPrefs.SetInt("isguide",0);
			playerScript.fNormalSpeed=playerScript.fPreNormalSpeed;
			pPauseBtn.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Takes the same pause path as the in-game pause.
	/// </summary>
	public virtual void OnApplicationPause(){
		gamePause();
	}
	
	public virtual void gamePause (){
		//fix countdown destroyed 
		GameObject countgo = GameObject.Find("/CountDownNum(Clone)");
		if(countgo!=null)
		{
			CountDownNum scountScript = (CountDownNum)countgo.GetComponent(typeof(CountDownNum));
			if(scountScript.fCountDownCount!=-1)
				scountScript.destroy();
		}
		// Pauses only during real play; the timeScale check keeps a second call from pausing
		// again.
		if(bStartGame&&bUIAutoMove == false && Time.timeScale!=0)
		{
			Time.timeScale = 0;
			GameObject selfCamera = GameObject.Find("/Player/SelfCamera");
			SelfCameraControl selfCameraScript = (SelfCameraControl)selfCamera.GetComponent(typeof(SelfCameraControl));
			selfCameraScript.bReadyToStopVibrate = true;
			GameObject runner = GameObject.Find("/Player/runner");
			runner.animation.Stop();
			
			// The pause button is hidden by moving its pixel inset up by 10000 pixels, and only on
			// the first pause.
			if(!bPause)
			{
				float distanceY = pPauseBtn.guiTexture.pixelInset.y+10000;
				Rect pauseInset = pPauseBtn.guiTexture.pixelInset;
				pauseInset.y = distanceY;
				pPauseBtn.guiTexture.pixelInset = pauseInset;
			}
			bPause=true;
			bgmusic.audio.Stop();
			Application.LoadLevelAdditive("UI_pause_2D");
		}
		
	}
	
	
	/// <summary>
	/// Creates the distance reminder, keeping a reference in sDistanceRemindNum, plus a board
	/// prefab at (0.5, 0.5, -0.1); uDistance is not read.
	/// </summary>
	public virtual void showDistance (int uDistance){
		
		sDistanceRemindNum = (GameObject)Instantiate(DistanceNumRemind,new Vector3(0,0,0),rotate);
		Instantiate(boardremind_prefab,new Vector3(0.5f,0.5f,-0.1f),rotate);
	}
	
	/// <summary>
	/// Activates the runner, starts the run animation and speed, and shows every child of GameUI.
	/// Then it takes the tutorial setup or the item-button setup, depending on the saved isguide
	/// flag.
	/// </summary>
	public virtual void startGame (){
		
		foreach(Transform tran in player.transform)
		{
			if(tran.name =="runner")
			{
				tran.gameObject.SetActiveRecursively(true);
			}
		}
		
		playerScript.animationTarget.CrossFade("run");
		playerScript.fNormalSpeed  =playerScript.fPreNormalSpeed;
		playerScript.sPlayerBody = GameObject.Find("/Player/runner/runner");
		// If the start speed-up is already active on entry, the run begins with 500 points and 3
		// more speed.
		if(bStartSpeedUp)
		{
			uGameScore = 500;
			playerScript.fNormalSpeed+=3;
		}
		
		bStartGame = true;
		GameObject gameUI = GameObject.Find("/GameUI");
		foreach(Transform tran in gameUI.transform)
		{
			tran.gameObject.SetActiveRecursively(true);
		}
		
		playerScript.sShadow.SetActiveRecursively(true);
		// Tutorial runs turn on start protection, hide the pause button and fix the speed at 10
		// until GuideUpdate ends the tutorial.
		if(PlayerPrefs.GetInt("isguide")==1)
		{
			playerScript.bStartProtect = true;
			pPauseBtn.SetActiveRecursively(false);
			playerScript.fNormalSpeed = 10;
		}
		else
		{
			GameObject goItemUI = GameObject.Find("/ItemUI");
			foreach(Transform tran in goItemUI.transform)
			{
				// A saved itemlevel6 above 0 shows the start speed-up button and starts its timer
				// in Update; a saved itemlevel5 above 0 shows the relive button.
				if( PlayerPrefs.GetInt("itemlevel6")>0 && tran.name=="startSpeedUp_btn")
				{
					tran.gameObject.SetActiveRecursively(true);
					bStartSpeedUp = true;
				}
				else if(PlayerPrefs.GetInt("itemlevel5")>0 && tran.name=="relive_btn")
				{
					tran.gameObject.SetActiveRecursively(true);
				}
			}
		}
		playerScript.sCrackParticle.Stop();
			
	}
}
