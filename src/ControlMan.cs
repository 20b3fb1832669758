/*
 * Drives the runner: each frame Update reads pause and game flags from MainLogic, raycasts forward
 * for walls and down for road tiles, and counts distance on each new road cell. It also snaps and
 * turns the player at corners, builds movement from forward speed, key or tilt steering, jump
 * velocity and gravity, and passes it to the CharacterController. Input flows from
 * userActionManager to doAction, which turns swipe distances into jump, slip, turnLeft or
 * turnRight; a player turn is stored in uCorrectTurnDirection and carried out by Update once a
 * corner is close. Collisions either kill the player or raise the crack level; dead either calls
 * relive or starts a death sequence that Update completes by stopping time and loading a UI scene.
 * Start must run first, since it caches the components and scene objects every other method uses.
 */
using UnityEngine;
[System.Serializable]
public class ControlMan : MonoBehaviour
{
	/// <summary>
	/// Speed used while MainLogic's UI auto-move flag is set; it replaces the whole computed speed
	/// in Update.
	/// </summary>
	public float fPreNormalSpeed=15;	
	public float fNormalSpeed=5;
	public float fHitBlockReduceSpeed=2;
	public float fJumpSpeed;
	public float fSlipSpeed;
	public float jumpFireSpeed;
	public float fAddSpeed;
	/// <summary>
	/// Forward speed during a turn; it overrides every other speed term while uTurning is nonzero.
	/// </summary>
	public float fTurnCornerSpeed=10;
	public float inAirMultiplier=0.25f;
	public Vector2 rotationSpeed=new Vector2(50, 25);
	public Vector3 movement;
	public float fGravity=1.3f;	
	public Animation animationTarget;	
	/// <summary>
	/// Swipe length in screen pixels that doAction requires before it fires a jump, slip or turn.
	/// </summary>
	public int uEventFireStep=80;
	/// <summary>
	/// Target rotation for the turn in progress, set by turnDirection to the current Euler angles
	/// plus 90 degrees times the direction; Update slerps toward it.
	/// </summary>
	public Quaternion uTurnRotation;	
	public bool bFailed;
	public bool bDead;
	private Transform thisTransform;
	public CharacterController character;
	public Vector3 velocity;
	
	public bool bJump;
	public bool bSlip;
	public bool bSlowDown;
	private Vector2 FirstTouchPoint;
	private bool bActioned;
	/// <summary>
	/// Turn in progress: 0 when not turning, -1 or 1 while rotating toward uTurnRotation. The wall
	/// check, dead, moveLeftRight and turnDirection all do nothing while it is nonzero.
	/// </summary>
	public int uTurning;
	/// <summary>
	/// Accumulated yaw in degrees, changed by ±90 per turn and written straight into eulerAngles.y
	/// when a turn finishes, so slerp rounding does not add up over many turns.
	/// </summary>
	private int uGoalRotation;
	private bool bFirstTurnCorner=true;
	private Vector3 vCurrentPosition;
	/// <summary>
	/// Cleared at the start of each Update and set only while a corner is within 10 units.
	/// </summary>
	private bool bTurnAble;
	public Transform currentCorner;
	public int  uCurrentCornerType;
	private GameObject followCamera;
	public CameraControl followCameraScript;
	/// <summary>
	/// Score per extra unit of speed: with 200, a score of 450 gives (int)(450 / 200) = 2.
	/// </summary>
	public int fAddSpeedWithDistanceRatio=200;		
	public bool bAlreadyTurn;
	public GameObject mainLogic;
	public MainLogic MainLogicScript;
	public Camera Camera_Follow;
	public Camera Camera_Self;
	public SelfCameraControl Camera_SelfControlScript;
	public Texture2D reliveMaterial;
	public Texture2D powerMaterial;
	public Texture2D playerOrignalMaterial;
	public float fPlayerCurrentSpeed;	
	private GameObject sHitedBlock;
	private GameObject sCrackEffect;	
	private float fDeadTimeCount;
	public GameObject sPlayerBody;
	public bool bFlash;
	public float uFlashTimeDelay;
	private float fFlashTimeCount;
	public GameObject sDownSmoke;
	private bool bSensorAble;
	/// <summary>
	/// Turn direction chosen by the player near a corner; turnLeft and turnRight store it, and
	/// Update uses and clears it once the corner is within 3 units.
	/// </summary>
	public int uCorrectTurnDirection;
	/// <summary>
	/// One-frame sideways push after a turn input at the wrong time; Update adds right * 100 * this
	/// to movement, then resets it to 0.
	/// </summary>
	private int uIncorrectAction;
	private float fSelfCameraRotateAdjust;
	public bool bStartProtect=false;
	public float cornerDistance;
	public bool bTouchNewRoad=true;
	public ParticleSystem sFallDownParticle;
	public ParticleSystem sCrackParticle;
	public ParticleSystem sEatItemParticle;
	public ParticleSystem sMagnetParticle;
	public ParticleSystem sDeadParticle;
	/// <summary>
	/// Count of unhealed slowdown hits. Each new road cell adds 3 to fCrackEffectTimeCount, and
	/// each 180 lowers the level by one, so one level heals after 60 cells.
	/// </summary>
	private int uCrackLevel;
	private float fCrackEffectTimeCount;
	private GameObject playerMaterial;	
	private Shader shaderNormal;
	private Shader shaderTransparent;
	private ShakeEffect selfCameraShakeEffect;
	public Vector3 vMoveCenter;	
	/// <summary>
	/// Set by turnDirection so that Update records the next road root it stands on as the current
	/// road, once.
	/// </summary>
	private bool bBeginListenNewRunRoad;
	public GameObject sShadow;
	/// <summary>
	/// Seconds since bDead was set; the death sequence completes only after at least one second.
	/// </summary>
	private float uDeadDelayTimeCount;	
	/// <summary>
	/// Caches components and scene objects by absolute path, sets animation speeds and wrap modes,
	/// stops four particle systems while starting the crack one, and adds RunnerMove to the runner
	/// object before deactivating it.
	/// </summary>
	public virtual void Start()
	{
		Input.multiTouchEnabled = false;
		thisTransform = ((Transform)(this.GetComponent(typeof(Transform))));
		character = ((CharacterController)(this.GetComponent(typeof(CharacterController))));
		sPlayerBody = GameObject.Find("/Player/runner/runner");
		animationTarget.CrossFade("run");
		animationTarget["run"].speed = 1.3f;
		animationTarget["run"].wrapMode = WrapMode.Loop;
		// ClampForever holds the jump pose until the landing code in Update crossfades back to
		// run.
		animationTarget["jump"].wrapMode = WrapMode.ClampForever;
		animationTarget["slip"].wrapMode = WrapMode.Once;
		animationTarget["slowdown"].wrapMode = WrapMode.Once;
		animationTarget["slowdown"].speed = 0.6f;
		followCamera = GameObject.Find("/FollowCamera");
		followCameraScript = (CameraControl)(followCamera.GetComponent(typeof(CameraControl)));
		Camera_SelfControlScript = (SelfCameraControl)(Camera_Self.GetComponent(typeof(SelfCameraControl)));
		selfCameraShakeEffect = (ShakeEffect)(Camera_Self.GetComponent(typeof(ShakeEffect)));
		mainLogic = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)(mainLogic.GetComponent(typeof(MainLogic)));
		sCrackEffect = GameObject.Find("/CrackEffect");
		sFallDownParticle.Stop();
		sEatItemParticle.Stop();
		sMagnetParticle.Stop();
		sDeadParticle.Stop();
		sCrackParticle.Play();
		playerMaterial = GameObject.Find("/Player/runner/runner");
		shaderNormal = Shader.Find("Diffuse");
		shaderTransparent = Shader.Find("Transparent/Diffuse");
		GameObject runner = GameObject.Find("/Player/runner");
		// Update and relive later fetch this RunnerMove component through GetComponent.
		runner.AddComponent("RunnerMove");
		runner.SetActiveRecursively(false);
	}
	
	public virtual void OnEndGame()
	{
	}
	
	public virtual void Update()
	{
		// Returning here freezes timers, movement, turning and input for the whole pause.
		if (MainLogicScript.bPause)
		{
			return ;
		}
		if (MainLogicScript.bStartGame && !MainLogicScript.bHide && !MainLogicScript.bSpeedUping)
		{
			// Reset to 0 whenever a new road cell is entered, so it measures time spent on the
			// current cell.
			fDeadTimeCount += Time.deltaTime;
		}
		float uHeight = 0.5f;
		bTurnAble = false;
		Debug.DrawLine(this.transform.position + Vector3.up * uHeight, this.transform.position + Vector3.up * uHeight + this.transform.forward * 0.4f);
		Ray rayFore = new Ray(this.transform.position + Vector3.up * uHeight, this.transform.forward);
		RaycastHit hitBlockWay = new RaycastHit();
		// Wall check: a ray 0.6 units forward from half a unit up; it runs only while the game is
		// on, not turning, not speeding up and not failed.
		if (uTurning == 0 && (!MainLogicScript.bSpeedUping && MainLogicScript.bStartGame && !bFailed && Physics.Raycast(rayFore, out hitBlockWay, 0.6f) && hitBlockWay.collider.gameObject.name == "wall"))
		{
			Debug.Log("hit wall to dead!");
			dead();
		}
		// The downward ray starts one unit ahead and one unit up, reaches 9 units, and uses layer
		// mask 1, the default layer only.
		Ray ray = new Ray(this.transform.position + this.transform.forward + Vector3.up, -Vector3.up);
		Debug.DrawLine(this.transform.position + this.transform.forward + Vector3.up, this.transform.position + this.transform.forward - Vector3.up);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit, 9, 1))
		{
			int nRoadType = 0;
			GameObject currentRoadCell = null;
			// A collider whose parent is Road(Clone) is itself the cell; a collider one level
			// deeper gives its parent as the cell.
			if (hit.collider.gameObject.transform != this.gameObject.transform && hit.collider.gameObject.transform.parent != null && hit.collider.gameObject.transform.parent.name == "Road(Clone)")
			{
				nRoadType = 1;
				currentRoadCell = hit.collider.gameObject;
			}
			else
			{
				if (hit.collider.gameObject.transform != this.gameObject.transform && hit.collider.gameObject.transform.parent != null && hit.collider.gameObject.transform.parent.parent != null && hit.collider.gameObject.transform.parent.parent.name == "Road(Clone)")
				{
					nRoadType = 2;
					currentRoadCell = hit.collider.gameObject.transform.parent.gameObject;
				}
			}
			// Runs once per cell change: each cell adds 3 to the distance, and showDistance fires
			// at multiples of 300, that is every 100 cells.
			if (nRoadType != 0 && MainLogicScript.currentRunRoadCell != currentRoadCell)
			{
				if (!MainLogicScript.bUIAutoMove)
				{
					MainLogicScript.uRunDistance += 3;
					if (MainLogicScript.uRunDistance % 300 == 0)
					{
						MainLogicScript.showDistance(MainLogicScript.uRunDistance);
					}
					if (MainLogicScript.bGuideGame)
					{
						MainLogicScript.uGuideRunDistance += 3;
					}
					// Distance is split by the sign of the self camera's local x; an x of exactly
					// 0 counts toward neither side.
					if (Camera_Self.transform.localPosition.x < 0)
					{
						MainLogicScript.uRunDistanceLeft += 3;
					}
					else
					{
						if (Camera_Self.transform.localPosition.x > 0)
						{
							MainLogicScript.uRunDistanceRight += 3;
						}
					}
					if (bSlip)
					{
						MainLogicScript.uRunDistanceSlip += 3;
					}
				}
				MainLogicScript.newAchieveMent(1);
				MainLogicScript.newAchieveMent(2);
				if (uCrackLevel != 0)
				{
					fCrackEffectTimeCount += 3;
					if (fCrackEffectTimeCount >= 180)
					{
						uCrackLevel--;
						fCrackEffectTimeCount = 0;
						// At level 1 the crack particle moves to z 0.013; at level 0 it stops and
						// the camera stops vibrating.
						if (uCrackLevel == 1)
						{
							Vector3 crackPosition = sCrackParticle.transform.localPosition;
							crackPosition.z = 0.013f;
							sCrackParticle.transform.localPosition = crackPosition;
						}
						else if (uCrackLevel == 0)
						{
							sCrackParticle.Stop();
							Camera_SelfControlScript.bVibrateCamera = false;
							Camera_SelfControlScript.uMoveDirection = -1;
						}
					}
				}
				fDeadTimeCount = 0;
				MainLogicScript.currentRunRoadCell = currentRoadCell;
			}
			// Second pass finds the road root rather than the cell: the parent for a direct child,
			// the grandparent for a deeper collider.
			nRoadType = 0;
			GameObject firstRoadCell = null;
			if (hit.collider.gameObject.transform != this.gameObject.transform && hit.collider.gameObject.transform.parent != null && hit.collider.gameObject.transform.parent.name == "Road(Clone)")
			{
				nRoadType = 1;
				firstRoadCell = hit.collider.gameObject.transform.parent.gameObject;
			}
			else
			{
				if (hit.collider.gameObject.transform != this.gameObject.transform && hit.collider.gameObject.transform.parent != null && hit.collider.gameObject.transform.parent.parent != null && hit.collider.gameObject.transform.parent.parent.name == "Road(Clone)")
				{
					nRoadType = 2;
					firstRoadCell = hit.collider.gameObject.transform.parent.parent.gameObject;
				}
			}
			// Only the first new road reached after a turn is recorded, because the flag is
			// cleared here.
			if (bBeginListenNewRunRoad && nRoadType != 0 && MainLogicScript.currentRunRoad != firstRoadCell)
			{
				MainLogicScript.preRunRoadCell = MainLogicScript.currentRunRoad;
				MainLogicScript.currentRunRoad = firstRoadCell;
				bBeginListenNewRunRoad = false;
				vMoveCenter = MainLogicScript.currentRunRoad.transform.position;
				MainLogicScript.nDestroyOtherRoadCount = 0;
				bTouchNewRoad = true;
			}
			if (currentCorner != null)
			{
				cornerDistance = Vector3.Distance(currentCorner.transform.position, this.transform.position);
				if (cornerDistance <= 10)
				{
					bTurnAble = true;
				}
				// Snaps within 3 units when protected, when a player turn is queued or during
				// auto-move, and within 4 units during speed-up. Setting x and z to the corner's
				// centers the player before the turn.
				if (((bStartProtect && cornerDistance <= 3) || (uCorrectTurnDirection != 0 && cornerDistance <= 3)) || MainLogicScript.bUIAutoMove && cornerDistance <= 3 || MainLogicScript.bSpeedUping && cornerDistance <= 4)
				{
					Vector3 snappedPosition = this.transform.position;
					snappedPosition.x = currentCorner.transform.position.x;
					this.transform.position = snappedPosition;
					snappedPosition = this.transform.position;
					snappedPosition.z = currentCorner.transform.position.z;
					this.transform.position = snappedPosition;
					// With no queued turn the corner type decides: 0 turns left, 1 right, 2 picks
					// at random (Random.Range(0, 2) gives 0 or 1), and 3 only requests three new
					// roads without turning.
					if (uCorrectTurnDirection == 0)
					{
						if (uCurrentCornerType == 0)
						{
							turnDirection(-1);
						}
						if (uCurrentCornerType == 1)
						{
							turnDirection(1);
						}
						if (uCurrentCornerType == 2)
						{
							int randomTurnDirection = Random.Range(0, 2);
							if (randomTurnDirection == 0)
							{
								turnDirection(1);
							}
							else
							{
								turnDirection(-1);
							}
						}
						if (uCurrentCornerType == 3)
						{
							MainLogicScript.uCreateRoadCount = 3;
							MainLogicScript.bCreateNewRoad = true;
						}
					}
					else
					{
						// The queued turn runs and is cleared, so it fires only once.
						MainLogicScript.nDestroyOtherRoadCount = 0;
						turnDirection(uCorrectTurnDirection);
						uCorrectTurnDirection = 0;
					}
				}
			}
		}
		// When the slip clip stops, the standing collider height and center are restored and the
		// follow camera moves back up.
		if (bSlip && !animationTarget.isPlaying)
		{
			followCameraScript.nMoveDirection = 1;
			animationTarget.CrossFade("run");
			character.height = 2.19f;
			Vector3 standCenter = character.center;
			standCenter.y = 1.106575f;
			character.center = standCenter;
		}
		// When the slowdown clip ends with the crack level at 2, the runner object's RunnerMove
		// starts moving.
		if (bSlowDown && !animationTarget.isPlaying)
		{
			animationTarget.CrossFade("run");
			bSlowDown = false;
			if (uCrackLevel == 2)
			{
				GameObject runner = GameObject.Find("/Player/runner");
				RunnerMove script = (RunnerMove)(runner.GetComponent(typeof(RunnerMove)));
				script.bMove = true;
			}
		}
		if (bDead)
		{
			uDeadDelayTimeCount += Time.deltaTime;
			// The death screen waits until at least one second has passed and every death particle
			// is gone; timeScale 0 then freezes gameplay under the additive UI scene.
			if (uDeadDelayTimeCount >= 1 && sDeadParticle.particleCount == 0)
			{
				Time.timeScale = 0;
				MainLogicScript.bStartGame = false;
				GameObject gameUI = GameObject.Find("/GameUI");
				foreach (Transform iter in gameUI.transform)
				{
					iter.gameObject.SetActiveRecursively(false);
				}
				Application.LoadLevelAdditive("UI_dead_2D");
				bDead = false;
			}
		}
		movement.x = 0;
		movement.y = 0;
		movement.z = 0;
		movement.Normalize();
		// Base speed plus one bonus by priority: slip, then jump, then speed-up (skipped while
		// flashing). Then the score term is added. For example, base 5, jumping with fJumpSpeed 2
		// and score 450 give 5 + 2 + 2 = 9. Auto-move and turning replace the total.
		float nowSpeed = fNormalSpeed;
		if (bSlip)
		{
			nowSpeed += fSlipSpeed;
		}
		else
		{
			if (bJump)
			{
				nowSpeed += fJumpSpeed;
			}
			else
			{
				if (MainLogicScript.bSpeedUping && !bFlash)
				{
					nowSpeed += fAddSpeed;
				}
			}
		}
		int addSpeedWithDistance = (int)(MainLogicScript.uGameScore / fAddSpeedWithDistanceRatio);
		nowSpeed = nowSpeed + addSpeedWithDistance;
		if (MainLogicScript.bUIAutoMove)
		{
			nowSpeed = fPreNormalSpeed;
		}
		if (uTurning != 0)
		{
			nowSpeed = fTurnCornerSpeed;
		}
		fPlayerCurrentSpeed = nowSpeed;
		if (!bFailed)
		{
			movement += this.gameObject.transform.forward * nowSpeed;
		}
		// Grounded at or below y -1.8 counts as standing on the road; a jump ends only once
		// velocity.y has been reset to 0, which switches back to the self camera.
		if (character.isGrounded && this.transform.position.y <= -1.8f)
		{
			bSensorAble = true;
			if (bJump && !bFailed && !bDead && velocity.y == 0)
			{
				animationTarget.CrossFade("run");
				bJump = false;
				Camera_Follow.enabled = false;
				Camera_Self.enabled = true;
				sFallDownParticle.gameObject.active = true;
				sFallDownParticle.Play();
				MainLogicScript.playSfx(14);
			}
		}
		else
		{
			// While airborne the vertical velocity gathers gravity scaled by fGravity each frame.
			velocity.y = velocity.y + Physics.gravity.y * Time.deltaTime * fGravity;
		}
		if (MainLogicScript.bStartGame)
		{
			// Steering needs a score of at least 40; Z steers left and X steers right.
			if (MainLogicScript.uGameScore >= 40 && !MainLogicScript.bUIAutoMove && !bFailed && Input.GetKey(KeyCode.Z))
			{
				moveLeftRight(-1);
			}
			if (MainLogicScript.uGameScore >= 40 && !MainLogicScript.bUIAutoMove && !bFailed && Input.GetKey(KeyCode.X))
			{
				moveLeftRight(1);
			}
			if (MainLogicScript.uGameScore >= 40 && !MainLogicScript.bUIAutoMove && !bFailed)
			{
				// Game data picks the tilt axis and sign; a dead zone of ±0.05 ignores small
				// tilts, and negative roll steers right.
				float roll = Input.acceleration.y;
				if (MainLogicScript.gameDataScript.bInvertY != 0)
				{
					roll = Input.acceleration.x;
				}
				if (MainLogicScript.gameDataScript.bInvertX != 0)
				{
					roll = -roll;
				}
				if (roll < -0.05f)
				{
					moveLeftRight(1);
				}
				else
				{
					if (roll > 0.05f)
					{
						moveLeftRight(-1);
					}
				}
			}
			// Every term so far is in units per second, so the sum is scaled by deltaTime just
			// before Move.
			movement += this.gameObject.transform.right * 100 * uIncorrectAction;
			uIncorrectAction = 0;
			movement += velocity;
			movement += Physics.gravity * fGravity;
			movement *= Time.deltaTime;
			character.Move(movement);
			// Clearing the quaternion's x and z components leaves only yaw, so collisions cannot
			// tip the player over.
			Quaternion uprightRotation = character.transform.rotation;
			uprightRotation.x = 0;
			character.transform.rotation = uprightRotation;
			uprightRotation = character.transform.rotation;
			uprightRotation.z = 0;
			character.transform.rotation = uprightRotation;
		}
		if (character.isGrounded)
		{
			// Landing clears velocity, including what is left of a jump.
			velocity = Vector3.zero;
		}
		if (uTurning != 0)
		{
			// The slerp factor is 20 or 25 times deltaTime per frame, which sets how fast the
			// player turns.
			int divRotaionSpeed = 20;
			if (MainLogicScript.bUIAutoMove || MainLogicScript.bSpeedUping)
			{
				divRotaionSpeed = 25;
			}
			this.gameObject.transform.rotation = Quaternion.Slerp(this.transform.rotation, uTurnRotation, divRotaionSpeed * Time.deltaTime);
			// The turn ends when the absolute y components differ by less than 0.01; the yaw is
			// then set exactly to uGoalRotation.
			if (Mathf.Abs(Mathf.Abs(this.transform.rotation.y) - Mathf.Abs(uTurnRotation.y)) < 0.01f)
			{
				uTurning = 0;
				Vector3 goalAngles = this.gameObject.transform.eulerAngles;
				goalAngles.y = uGoalRotation;
				this.gameObject.transform.eulerAngles = goalAngles;
			}
			if (Camera_Self.transform.localPosition.x > 0)
			{
				Vector3 cameraPosition = Camera_Self.transform.localPosition;
				cameraPosition.x = Camera_Self.transform.localPosition.x - 0.1f;
				Camera_Self.transform.localPosition = cameraPosition;
			}
			else
			{
				if (Camera_Self.transform.localPosition.x < 0)
				{
					Vector3 cameraPosition = Camera_Self.transform.localPosition;
					cameraPosition.x = Camera_Self.transform.localPosition.x + 0.1f;
					Camera_Self.transform.localPosition = cameraPosition;
				}
			}
			// During a turn the self camera's local x ends each frame at 0.
			Vector3 centeredCameraPosition = Camera_Self.transform.localPosition;
			centeredCameraPosition.x = 0;
			Camera_Self.transform.localPosition = centeredCameraPosition;
		}
		// Below y -2.1 the player is falling, so the jump clip plays at triple speed.
		if (thisTransform.transform.position.y <= -2.1f)
		{
			animationTarget.CrossFade("jump");
			animationTarget["jump"].speed = 3;
		}
		if (!bFailed)
		{
			// Falling below y -5 kills the player unless a failure is already in progress.
			if (thisTransform.transform.position.y <= -5)
			{
				Debug.Log("fall down to dead!!!");
				dead();
			}
		}
		if (bFlash)
		{
			flash();
		}
		// Input runs last, so any swipe action from this frame affects movement from the next
		// Update.
		userActionManager();
	}
	
	/// <summary>
	/// Sets the upward jump velocity, switches to the follow camera placed at the self camera's
	/// height (or a fixed height with no cracks), cancels a slip and restores the standing
	/// collider. Update switches cameras back on landing.
	/// </summary>
	public virtual void jump()
	{
		MainLogicScript.playSfx(15);
		velocity.y = jumpFireSpeed;
		Vector3 followPosition = Camera_Follow.transform.position;
		followPosition.y = Camera_Self.transform.position.y;
		Camera_Follow.transform.position = followPosition;
		if (uCrackLevel == 0)
		{
			followPosition = Camera_Follow.transform.position;
			followPosition.y = 1.210873f;
			Camera_Follow.transform.position = followPosition;
		}
		Camera_Follow.enabled = true;
		Camera_Self.enabled = false;
		animationTarget.CrossFade("jump");
		animationTarget.Rewind("jump");
		followCameraScript.nMoveDirection = 0;
		bJump = true;
		bSlip = false;
		sFallDownParticle.Stop();
		sFallDownParticle.gameObject.active = false;
		character.height = 2.19f;
		Vector3 standCenter = character.center;
		standCenter.y = 1.106575f;
		character.center = standCenter;
	}
	
	/// <summary>
	/// Shrinks the collider to 0.35 height with a lower center so the player fits under obstacles,
	/// and moves the follow camera downward from the self camera's height. Update restores the
	/// collider when the clip ends.
	/// </summary>
	public virtual void slip()
	{
		MainLogicScript.playSfx(16);
		animationTarget.CrossFade("slip");
		bSlip = true;
		character.height = 0.35f;
		Vector3 slipCenter = character.center;
		slipCenter.y = 0.64f;
		character.center = slipCenter;
		Vector3 followPosition = Camera_Follow.transform.position;
		followPosition.y = Camera_Self.transform.position.y;
		Camera_Follow.transform.position = followPosition;
		followCameraScript.nPrePositionY = Camera_Self.transform.position.y;
		followCameraScript.nMoveDirection = -1;
		Camera_Follow.enabled = true;
		Camera_Self.enabled = false;
		sFallDownParticle.gameObject.active = true;
		sFallDownParticle.Play();
	}
	
	/// <summary>
	/// Adds sideways movement scaled by sensitivity times 0.75, only when not turning. Right is
	/// blocked once the self camera's fMoveInterval reaches -1.208 or less, left once it reaches
	/// 1.208 or more. It only takes effect when called from Update before Move.
	/// </summary>
	public virtual void moveLeftRight(int nDirection)
	{
		if (uTurning == 0)
		{
			if (nDirection > 0 && !(Camera_SelfControlScript.fMoveInterval <= -1.208f))
			{
				movement += nDirection * this.gameObject.transform.right * MainLogicScript.gameDataScript.fSensitive * 0.75f;
			}
			else
			{
				if (nDirection < 0 && !(Camera_SelfControlScript.fMoveInterval >= 1.208f))
				{
					movement += nDirection * this.gameObject.transform.right * MainLogicScript.gameDataScript.fSensitive * 0.75f;
				}
			}
		}
	}
	
	/// <summary>
	/// Starts a turn: it is rejected while turning or once bAlreadyTurn is set. It asks MainLogic
	/// for a new road in the same direction, sets the target rotation and goal yaw, and arms the
	/// new-road check in Update.
	/// </summary>
	public virtual void turnDirection(int nDirection)
	{
		if (uTurning != 0 || bAlreadyTurn)
		{
			return;
		}
		MainLogicScript.uCreateRoadCount = nDirection;
		MainLogicScript.bCreateNewRoad = true;
		bTouchNewRoad = false;
		uTurning = nDirection;
		uTurnRotation = Quaternion.Euler(this.gameObject.transform.eulerAngles + Vector3.up * 90 * uTurning);
		uGoalRotation += nDirection * 90;
		bAlreadyTurn = true;
		bStartProtect = false;
		MainLogicScript.bFirstRun = false;
		bBeginListenNewRunRoad = true;
		// The guide flag turns on only for player-driven play when the saved isguide preference is
		// 1.
		if (!MainLogicScript.bUIAutoMove && PlayerPrefs.GetInt("isguide", 0) == 1)
		{
			MainLogicScript.bGuideGame = true;
		}
	}
	
	/// <summary>
	/// A block kills, and a block_s slows the player and adds a crack level. sHitedBlock keeps one
	/// object from triggering again on every frame of contact. crackcollide1 freezes time and loads
	/// a UI scene at once.
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit theCollision)
	{
		if (MainLogicScript.bStartGame && !bFailed && theCollision.gameObject.name == "block" && sHitedBlock != theCollision.gameObject)
		{
			sHitedBlock = theCollision.gameObject;
			Debug.Log("hit block to dead");
			dead();
		}
		if (MainLogicScript.bStartGame && !bFailed && theCollision.gameObject.name == "block_s" && sHitedBlock != theCollision.gameObject)
		{
			sHitedBlock = theCollision.gameObject;
			Debug.Log("hit block_s to slowdown");
			Camera_SelfControlScript.uMoveDirection = 1;
			animationTarget.CrossFade("slowdown");
			selfCameraShakeEffect.bVibrate = true;
			bSlowDown = true;
			sCrackParticle.Play();
			uCrackLevel++;
		}
		if (MainLogicScript.bStartGame && !bFailed && theCollision.gameObject.name == "crackcollide1")
		{
			Time.timeScale = 0;
			MainLogicScript.bStartGame = false;
			GameObject gameUI = GameObject.Find("/GameUI");
			foreach (Transform iter in gameUI.transform)
			{
				iter.gameObject.SetActiveRecursively(false);
			}
			Application.LoadLevelAdditive("Death interface");
		}
	}
	
	/// <summary>
	/// Lifts the player to a fixed height, resets the runner, uses up the relive, and starts a
	/// speed-up with the power texture and transparent shader while hole and block ways are
	/// disabled.
	/// </summary>
	public virtual void relive()
	{
		Vector3 relivePosition = thisTransform.transform.position;
		relivePosition.y = -1.047551f;
		thisTransform.transform.position = relivePosition;
		GameObject runner = GameObject.Find("/Player/runner");
		RunnerMove script = (RunnerMove)(runner.GetComponent(typeof(RunnerMove)));
		script.reset();
		MainLogicScript.bRelive = false;
		MainLogicScript.afItemElapseTime[3] = 0;
		MainLogicScript.bSpeedUping = true;
		playerMaterial.renderer.material.mainTexture = powerMaterial;
		playerMaterial.renderer.material.shader = shaderTransparent;
		MainLogicScript.enableHoleWay(false);
		MainLogicScript.enableBlockWay(false);
		animationTarget["jump"].speed = 1;
		animationTarget.CrossFade("run");
	}
	
	/// <summary>
	/// Ignored while turning or in auto-move. Otherwise it removes the speed-up and relive buttons,
	/// then either revives or starts the death sequence that Update completes.
	/// </summary>
	public virtual void dead()
	{
		if (uTurning != 0 || MainLogicScript.bUIAutoMove)
		{
			return;
		}
		GameObject speedUpBtn = GameObject.Find("/ItemUI/startSpeedUp_btn");
		UnityEngine.Object.DestroyObject(speedUpBtn);
		GameObject reliveBtn = GameObject.Find("/ItemUI/relive_btn");
		UnityEngine.Object.DestroyObject(reliveBtn);
		if (MainLogicScript.bRelive)
		{
			relive();
		}
		else
		{
			sDeadParticle.Play();
			sMagnetParticle.Stop();
			MainLogicScript.playSfx(1);
			bFailed = true;
			bDead = true;
			MainLogicScript.bStartGame = false;
			bSlip = false;
			animationTarget.CrossFade("dead");
			sPlayerBody.gameObject.renderer.gameObject.active = false;
			sShadow.SetActiveRecursively(false);
			Camera_SelfControlScript.bVibrateCamera = true;
			Camera_SelfControlScript.bReadyToStopVibrate = false;
			Camera_SelfControlScript.fDeadVibrateCount = 0;
			MainLogicScript.gameDataScript.bCountedScore = false;
		}
	}
	
	/// <summary>
	/// Near a corner, with no auto-move, no failure, and no speed-up unless flashing, it only
	/// queues a left turn for Update. Away from a corner it applies a penalty: a sideways push, a
	/// slowdown, one more crack level and camera shake. Near a corner when the other conditions
	/// fail, nothing happens.
	/// </summary>
	public virtual void turnLeft()
	{
		if (!MainLogicScript.bUIAutoMove && (!MainLogicScript.bSpeedUping || bFlash) && !bFailed && bTurnAble)
		{
			uCorrectTurnDirection = -1;
			return;
		}
		if (!bTurnAble)
		{
			uIncorrectAction = -1;
			Camera_SelfControlScript.uMoveDirection = 1;
			animationTarget.CrossFade("slowdown");
			selfCameraShakeEffect.bVibrate = true;
			bSlowDown = true;
			sCrackParticle.Play();
			uCrackLevel++;
			Camera_SelfControlScript.bVibrateCamera = true;
			Camera_SelfControlScript.bReadyToStopVibrate = true;
			MainLogicScript.playSfx(17);
		}
	}
	
	/// <summary>
	/// Same rules as turnLeft for the right side; the penalty also sets the camera's
	/// fDeadVibrateCount to 0.1.
	/// </summary>
	public virtual void turnRight()
	{
		if (!MainLogicScript.bUIAutoMove && (!MainLogicScript.bSpeedUping || bFlash) && !bFailed && bTurnAble)
		{
			uCorrectTurnDirection = 1;
			return;
		}
		if (!bTurnAble)
		{
			uIncorrectAction = 1;
			Camera_SelfControlScript.uMoveDirection = 1;
			animationTarget.CrossFade("slowdown");
			selfCameraShakeEffect.bVibrate = true;
			bSlowDown = true;
			sCrackParticle.Play();
			uCrackLevel++;
			Camera_SelfControlScript.bVibrateCamera = true;
			Camera_SelfControlScript.bReadyToStopVibrate = true;
			Camera_SelfControlScript.fDeadVibrateCount = 0.1f;
			MainLogicScript.playSfx(17);
		}
	}
	
	/// <summary>
	/// Swaps the texture and shader every 0.3 seconds, using uFlashTimeDelay as the timer. After 5
	/// seconds it ends the flash and the speed-up, restores the original look, clears item timers 5
	/// and 1, and re-enables block ways.
	/// </summary>
	public virtual void flash()
	{
		uFlashTimeDelay += Time.deltaTime;
		if (uFlashTimeDelay >= 0.3f)
		{
			uFlashTimeDelay = 0;
			if (playerMaterial.renderer.material.mainTexture == playerOrignalMaterial)
			{
				playerMaterial.renderer.material.mainTexture = powerMaterial;
				playerMaterial.renderer.material.shader = shaderTransparent;
			}
			else
			{
				playerMaterial.renderer.material.mainTexture = playerOrignalMaterial;
				playerMaterial.renderer.material.shader = shaderNormal;
			}
		}
		fFlashTimeCount += Time.deltaTime;
		if (fFlashTimeCount >= 5)
		{
			fFlashTimeCount = 0;
			bFlash = false;
			playerMaterial.renderer.material.mainTexture = playerOrignalMaterial;
			playerMaterial.renderer.material.shader = shaderNormal;
			sPlayerBody.renderer.enabled = true;
			MainLogicScript.bSpeedUping = false;
			MainLogicScript.afItemElapseTime[5] = 0;
			MainLogicScript.afItemElapseTime[1] = 0;
			animationTarget["run"].speed = 1.3f;
			MainLogicScript.enableBlockWay(true);
			MainLogicScript.bHide = false;
		}
	}
	
	/// <summary>
	/// Turns one drag into at most one action, using the press point stored by userActionManager. A
	/// vertical swipe needs horizontal drift under 180 and fires past uEventFireStep with drift
	/// under 35: from (100,100) to (110,190), dy 90 &gt; 80 and dx 10 give a jump. A downward swipe
	/// gives a slip unless already jumping or sliding.
	/// </summary>
	public virtual void doAction(Vector3 p)
	{
		vCurrentPosition = p;
		if (!bActioned && !MainLogicScript.bPause && character.isGrounded && !MainLogicScript.bUIAutoMove && (!MainLogicScript.bHide || bFlash) && (!MainLogicScript.bSpeedUping || bFlash) && !bFailed && !(Mathf.Abs(vCurrentPosition.x - FirstTouchPoint.x) >= 180))
		{
			if (vCurrentPosition.y - FirstTouchPoint.y > uEventFireStep && !(Mathf.Abs(vCurrentPosition.x - FirstTouchPoint.x) >= 35))
			{
				bActioned = true;
				jump();
			}
			else
			{
				if (!bJump && !bSlip && !(FirstTouchPoint.y - vCurrentPosition.y <= uEventFireStep) && !(Mathf.Abs(vCurrentPosition.x - FirstTouchPoint.x) >= 35))
				{
					bActioned = true;
					slip();
				}
			}
		}
		// A horizontal swipe past uEventFireStep turns left or right only while bTouchNewRoad is
		// set, with vertical drift under 180 and no turn already taken.
		if (!MainLogicScript.bUIAutoMove && !bFailed && !bActioned && !bAlreadyTurn && !MainLogicScript.bSpeedUping && !MainLogicScript.bPause && !bActioned && !(Mathf.Abs(vCurrentPosition.y - FirstTouchPoint.y) >= 180))
		{
			if (bTouchNewRoad && !(FirstTouchPoint.x - vCurrentPosition.x <= uEventFireStep))
			{
				bActioned = true;
				turnLeft();
			}
			else
			{
				if (bTouchNewRoad && !(vCurrentPosition.x - FirstTouchPoint.x <= uEventFireStep))
				{
					bActioned = true;
					turnRight();
				}
			}
		}
	}
	
	/// <summary>
	/// Records where mouse button 0 was pressed, checks the drag on every held frame, and clears
	/// bActioned on release so the next press can fire a new action.
	/// </summary>
	public virtual void userActionManager()
	{
		if (!MainLogicScript.bUIAutoMove && Input.GetMouseButtonDown(0))
		{
			FirstTouchPoint.x = Input.mousePosition.x;
			FirstTouchPoint.y = Input.mousePosition.y;
		}
		if (!MainLogicScript.bUIAutoMove && Input.GetMouseButton(0))
		{
			doAction(Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0))
		{
			bActioned = false;
		}
	}
	
}
