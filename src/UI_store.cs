/*
 * Runs the upgrade store screen. Start gives the existing buttons touch handling, then spawns star
 * and digit objects under /UI_store/Group, lighting the stars from the saved item levels.
 * LateUpdate polls button releases through onUIEvent, fills the coin and price digits once, and
 * refreshes the coin display when a purchase result arrives. Tapping an item calls updateStar,
 * which checks the saved coin total, lights the next star, deducts the price and writes the new
 * level and total back to PlayerPrefs. The back button destroys the store and loads a 2D screen
 * additively.
 */
using UnityEngine;

[System.Serializable]
public class UI_store : MonoBehaviour {
	private MainLogic MainLogicScript;
	private GameObject player;
	public bool bStartUiAnimation;
	/// <summary>
	/// One digit object for each place of the eight-digit coin total, most significant first;
	/// aWaterNumScript holds their Number3D components at the same indices, and only its first
	/// eight slots are filled.
	/// </summary>
	private GameObject[] asWaterNum = new GameObject[8];		// 金币數量結果
	private Number3D[] aWaterNumScript = new Number3D[10];
	public GameObject FiveStar;
	/// <summary>
	/// Rows are the seven items, in the index order onUIEvent passes to updateStar; columns are the
	/// five level stars.
	/// </summary>
	public GameObject[,] aStar = new GameObject[7,5];			// 道具等級
	public GameObject[,] aPriceNum = new GameObject[7, 4];
	private Number3D[,] aPriceNumScript = new Number3D[7, 4];
	/// <summary>
	/// Cost of the next level, indexed by the current level 0–4, for items 0–4; items 5 and 6 cost
	/// a flat 2500 instead.
	/// </summary>
	private int[] auPrice = {1000, 2500, 5000, 7500, 9999};
	/// <summary>
	/// Purchased level per item, 0–5, loaded in Start from the PlayerPrefs keys itemlevel0 to
	/// itemlevel6.
	/// </summary>
	public int[] auItemLevel = new int[7];
	/// <summary>
	/// Set after the first digit fill in LateUpdate, so that fill runs only once.
	/// </summary>
	private bool bSetted = false;
	private GameObject sConfimWindow;
	public GameObject num_prefab;
	private GameData gameDataScript;

#region standard

	public virtual void Start() {

		GameObject MainObject = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)MainObject.GetComponent(typeof(MainLogic));

		var dataObj = GameObject.Find("/GameData(Clone)");
		gameDataScript = (GameData)dataObj.GetComponent(typeof(GameData));

		player = GameObject.Find("/Player");

		// Each clickable element gets a button3D and a MeshCollider on every child, because
		// button3D only reacts to a raycast hit whose parent is the button itself.
		GameObject back_btn = GameObject.Find("/UI_store/Group/UI_store_2D_btn_back");
		back_btn.AddComponent("button3D");
		foreach (Transform child in back_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject pay_icon = GameObject.Find("/UI_store/Group/UI_store_2D_pay_icon");
		pay_icon.AddComponent("button3D");
		foreach (Transform child in pay_icon.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject no_btn = GameObject.Find("/UI_store/Group/UI_store_2D_btn_no");
		no_btn.AddComponent("button3D");
		foreach (Transform child in no_btn.transform)
			child.gameObject.AddComponent("MeshCollider");
		// The yes and no buttons and the confirm window start hidden.
		no_btn.SetActiveRecursively(false);

		GameObject yes_btn = GameObject.Find("/UI_store/Group/UI_store_2D_btn_yes");
		yes_btn.AddComponent("button3D");
		foreach (Transform child in yes_btn.transform)
			child.gameObject.AddComponent("MeshCollider");
		yes_btn.SetActiveRecursively(false);

		sConfimWindow = GameObject.Find("/UI_store/Group/UI_store_2D_confirm_window");
		sConfimWindow.SetActiveRecursively(false);

		// 道具按鈕
		GameObject wateroff_btn = GameObject.Find("/UI_store/Group/UI_store_2D_water_btn");
		wateroff_btn.AddComponent("button3D");
		foreach (Transform child in wateroff_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject magnetize_btn = GameObject.Find("/UI_store/Group/UI_store_2D_magnet_btn");
		magnetize_btn.AddComponent("button3D");
		foreach (Transform child in magnetize_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject ghost_btn = GameObject.Find("/UI_store/Group/UI_store_2D_invisible_btn");
		ghost_btn.AddComponent("button3D");
		foreach (Transform child in ghost_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject accelerate_btn = GameObject.Find("/UI_store/Group/UI_store_2D_accele_btn");
		accelerate_btn.AddComponent("button3D");
		foreach (Transform child in accelerate_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject cleanse_btn = GameObject.Find("/UI_store/Group/UI_store_2D_water_cance_btn");
		cleanse_btn.AddComponent("button3D");
		foreach (Transform child in cleanse_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject nextLife_btn = GameObject.Find("/UI_store/Group/UI_store_2D_2nd_life");
		nextLife_btn.AddComponent("button3D");
		foreach (Transform child in nextLife_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject preMove_btn = GameObject.Find("/UI_store/Group/UI_store_2D_boost_ahead");
		preMove_btn.AddComponent("button3D");
		foreach (Transform child in preMove_btn.transform)
			child.gameObject.AddComponent("MeshCollider");

		GameObject parent = GameObject.Find("/UI_store/Group");
		Quaternion quaterIdentity = new Quaternion();

		// 按鈕上的道具星星等級
		for (var i = 0; i < 7; i++) {
			// A missing key reads as level 0, so with no saved data every star starts unlit.
			auItemLevel[i] = PlayerPrefs.GetInt("itemlevel" + i, 0);
			for (var j = 0; j < 5; j++) {
				// Stars step 0.03 right per level and 0.079 down per item row, so row 2, star 3
				// sits at (0.09, -0.198).
				var position = new Vector3(j * 0.03f, (-i * 0.079f) - 0.04f, -0.01f);
				aStar[i, j] = (GameObject)Instantiate(FiveStar, position, quaterIdentity);
				aStar[i, j].transform.parent = parent.transform;
				foreach (Transform child in aStar[i, j].transform) {
					// Stars below the saved level show their press child and the rest show their
					// normal child; at level 2, stars 0 and 1 are lit and stars 2–4 are not.
					if (j < PlayerPrefs.GetInt("itemlevel" + i)) {
						if (child.name == "press") {
						 	child.gameObject.SetActiveRecursively( true );
						}
						if (child.name == "normal") {
						 	child.gameObject.SetActiveRecursively( false );
						}
					}
					else {
						if (child.name == "press") {
						 	child.gameObject.SetActiveRecursively( false );
						}
						if (child.name == "normal") {
						 	child.gameObject.SetActiveRecursively( true );
						}
					}
				}
			}

			// 道具價錢
			for (var k = 0; k < 4; k++) {
				// Price digits sit 0.017 apart starting at x 0.07, one row per item, each row
				// 0.081 below the last, starting at y 0.21.
				var position = new Vector3(0.07f + k * 0.017f, -i * 0.081f + 0.21f, -0.01f);
				aPriceNum[i, k] = (GameObject)Instantiate(num_prefab, position, quaterIdentity);
				aPriceNum[i, k].transform.parent = parent.transform;
				aPriceNum[i, k].transform.localScale = new Vector3(0.05f, 0.05f, 1);
				aPriceNumScript[i, k] = (Number3D)aPriceNum[i, k].GetComponent(typeof(Number3D));
			}
		}

		// 擁有金幣數量
		for (var i = 0; i < 8; i++) {
			asWaterNum[i] = (GameObject)Instantiate(num_prefab, new Vector3(i * 0.1f, 0, -0.03f), quaterIdentity);
			asWaterNum[i].transform.parent = parent.transform;
			var localPos = asWaterNum[i].transform.localPosition;
			// Once the digit is parented, its local position replaces the spawn position: x starts
			// at -0.09 in 0.02 steps, y is 0.28 and z is -0.05.
			localPos.x = -0.09f + (i * 0.02f);
			asWaterNum[i].transform.localPosition = localPos;
			localPos = asWaterNum[i].transform.localPosition;
			localPos.y = 0.28f;
			asWaterNum[i].transform.localPosition = localPos;
			localPos = asWaterNum[i].transform.localPosition;
			localPos.z = -0.05f;
			asWaterNum[i].transform.localPosition = localPos;
			asWaterNum[i].transform.localEulerAngles = new Vector3(0, 0, 0);
			aWaterNumScript[i] = (Number3D)asWaterNum[i].GetComponent(typeof(Number3D));
		}

		// 開商店隱藏廣告
		var jniAndroid = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
		jniAndroid.CallStatic( "hideAd");
	}

	public virtual void LateUpdate() {

		// Running in LateUpdate means every button3D Update, which records presses, has already
		// run this frame.
		onUIEvent();

		// 更新數字
		if (!bSetted)
		{
			// Fills the coin digits from the saved total and each item's next price. An item at
			// level 5 shows auPrice[4], and items 5 and 6 show 2500 whatever is passed, because
			// updatePriceNum overrides the value.
			setCoinNum(PlayerPrefs.GetInt("total water", 0));
			for (var i = 0; i < 7; i++)
			{
				if (auItemLevel[i] < 5)
					updatePriceNum(i, auPrice[auItemLevel[i]]);
				else
					updatePriceNum(i, auPrice[4]);
			}
			bSetted = true;
		}

		// Buy icon 回來設定金幣
		if (SampleInApp.nPurchaseResult != -1)
		{
			// A value of -1 means no result is pending. A value of 0 refreshes the coins from the
			// saved total. Every result is reset to -1, so each is handled only once.
			if (SampleInApp.nPurchaseResult == 0)
				setCoinNum(PlayerPrefs.GetInt("total water", 0));
			SampleInApp.nPurchaseResult = -1;
		}
	}

    /// <summary>
    /// On left mouse or touch release, asks each button's button3D whether it was clicked; release
    /// also clears the pressed state, so every button is polled on each release.
    /// </summary>
    public virtual void onUIEvent() { 
		if (Input.GetMouseButtonUp(0)) {
			GameObject obj = null;
			button3D btnScript = null;

			// 回上一頁
			obj = GameObject.Find("UI_store/Group/UI_store_2D_btn_back");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			// Destroying the store object removes this component, and the additive load brings
			// back the screen the store was opened from.
			if (obj != null && btnScript.release(Input.mousePosition)) {
				Destroy(gameObject);
				// bUIAutoMove is false once a run has started, so the store goes back to the death
				// screen it was opened from; at the start menu it is true.
				if (!MainLogicScript.bUIAutoMove)
					Application.LoadLevelAdditive("UI_dead_2D");
				else {
					// At the start menu, time is restarted before the start screen is loaded.
					Time.timeScale = 1;
					Application.LoadLevelAdditive("UI_start_2D");
				}
			}

			// 貨幣符號點按觸發購買
			obj = GameObject.Find("UI_store/Group/UI_store_2D_pay_icon");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				// Starts buying product 2012_01; the outcome comes back through
				// SampleInApp.nPurchaseResult, which LateUpdate reads.
				RRInappBillingPluginKit.BuyProduct("2012_01");
			}

			// 倍率道具
			obj = GameObject.Find("/UI_store/Group/UI_store_2D_water_btn");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				// The item buttons map, in this order, to indexes 0–6 of auItemLevel, aStar and
				// aPriceNum.
				updateStar(0);
			}

			// 磁力道具
			obj = GameObject.Find("/UI_store/Group/UI_store_2D_magnet_btn");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				updateStar(1);
			}

			// 無敵道具
			obj = GameObject.Find("/UI_store/Group/UI_store_2D_invisible_btn");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				updateStar(2);
			}

			// 加速道具
			obj = GameObject.Find("/UI_store/Group/UI_store_2D_accele_btn");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				updateStar(3);
			}

			// 淨化道具
			obj = GameObject.Find("/UI_store/Group/UI_store_2D_water_cance_btn");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				updateStar(4);
			}

			// 復活道具
			obj = GameObject.Find("/UI_store/Group/UI_store_2D_2nd_life");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				updateStar(5);
			}

			// 前進道具
			obj = GameObject.Find("/UI_store/Group/UI_store_2D_boost_ahead");
			btnScript = (button3D)obj.GetComponent(typeof(button3D));
			if (obj != null && btnScript.release(Input.mousePosition)) {
				updateStar(6);
			}
		}
	}

#endregion


#region new method

	// 更新金幣數量, uNum是金幣
	public virtual void setCoinNum(int uNum)
	{
		// Splits uNum into eight decimal digits, most significant first, and shows each as one
		// Number3D frame; 12345 becomes 0,0,0,1,2,3,4,5.
		var arrayCoinNum = new int[8];
		arrayCoinNum[0] = uNum / 10000000;
		arrayCoinNum[1] = (uNum % 10000000) / 1000000;
		arrayCoinNum[2] = (uNum % 1000000) / 100000;
		arrayCoinNum[3] = (uNum % 100000) / 10000;
		arrayCoinNum[4] = (uNum % 10000) / 1000;
		arrayCoinNum[5] = (uNum % 1000) / 100;
		arrayCoinNum[6] = (uNum % 100) / 10;
		arrayCoinNum[7] = uNum % 10;

		for (var uNumLoop = 0; uNumLoop < 8; ++uNumLoop)
		{
			aWaterNumScript[uNumLoop].setFrame(arrayCoinNum[uNumLoop]);
		}
	}

	// store item update offset 下一等級金幣數
	public virtual void updatePriceNum(int uIndex, int uNum)
	{
		// Items 5 and 6 have a flat price, so their display always shows 2500 whatever uNum is.
		if (uIndex >= 5)
			uNum = 2500;

		var arrayCoinNum = new int[8];
		arrayCoinNum[0] = uNum / 10000000;
		arrayCoinNum[1] = (uNum % 10000000) / 1000000;
		arrayCoinNum[2] = (uNum % 1000000) / 100000;
		arrayCoinNum[3] = (uNum % 100000) / 10000;
		arrayCoinNum[4] = (uNum % 10000) / 1000;
		arrayCoinNum[5] = (uNum % 1000) / 100;
		arrayCoinNum[6] = (uNum % 100) / 10;
		arrayCoinNum[7] = uNum % 10;

		// Only digits 4–7, the lowest four, are shown; 7500 gives 7,5,0,0 and 9999 gives 9,9,9,9.
		for (var uNumLoop = 0; uNumLoop < 4; ++uNumLoop)
		{
			aPriceNumScript[uIndex, uNumLoop].setFrame(arrayCoinNum[uNumLoop+4]);
		}

	}

	// From button, buying the next item level.
	public virtual void updateStar(int uIndex)
	{
		var total_water = PlayerPrefs.GetInt("total water", 0);

		// Refuses when the item is already at level 5, or when one of items 0–4 cannot afford
		// auPrice at its current level. The next check handles the flat 2500 price for items 5 and
		// 6.
		if (auItemLevel[uIndex] > 4 || (uIndex < 5 && total_water < auPrice[auItemLevel[uIndex]]))
			return;

		if (uIndex >= 5 && total_water < 2500)
			return;

		// The star at the current level index is the first unlit one, and it is lit before the
		// level goes up.
		foreach (Transform child2 in aStar[uIndex, auItemLevel[uIndex]].transform) {
			if (child2.name == "normal") {
				child2.gameObject.SetActiveRecursively( false );
			}
			if (child2.name == "press") {
				child2.gameObject.SetActiveRecursively( true );
			}
		}
		
		// 付款轉換
		if (uIndex >= 5) {
			total_water = total_water - 2500;
		}
		else {
			total_water = total_water - auPrice[auItemLevel[uIndex]];
		}

		// 更新星星數
		auItemLevel[uIndex] = auItemLevel[uIndex] + 1;
		PlayerPrefs.SetInt("itemlevel" + uIndex, auItemLevel[uIndex]);
		setCoinNum(total_water);
		PlayerPrefs.SetInt("total water", total_water);

		// 更新價錢
		if (auItemLevel[uIndex] < 5) {
			updatePriceNum(uIndex, auPrice[auItemLevel[uIndex]]);
		}
	}

#endregion


}
