/*
 * Shows the collected coin count with eight digit sprites. Start makes each digit from the
 * DistanceNum prefab, parents it under "/GameUI/asCoinNum", places it according to the screen size
 * and caches its UISprite2D. The first four digits are then moved and given zero width and height.
 * Update splits GameData's uGetCoinNum into eight decimal digits each frame and sets each sprite's
 * frame to one digit.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinNum : MonoBehaviour
{
	private int uDevelopWidth;

	private int uDevelopHeight;

	public GameObject DistanceNum;

	private GameObject[] asNum;

	private Quaternion rotate;

	private MainLogic MainLogicScript;

	private GameData gameDataScript;

	private UISprite2D[] aNumScript;

	public CoinNum()
	{
		uDevelopWidth = 480;
		uDevelopHeight = 854;
		asNum = new GameObject[8];
		aNumScript = new UISprite2D[8];
	}

	public virtual void Start()
	{
		GameObject mainLogic = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
		GameObject gameData = GameObject.Find("/GameData(Clone)");
		gameDataScript = (GameData)gameData.GetComponent(typeof(GameData));
		int uOffsetX = Screen.width - uDevelopWidth;
		int uOffsetY = Screen.height - uDevelopHeight;
		GameObject asCoinNum = GameObject.Find("/GameUI/asCoinNum");
		for (int i = 0; i < 8; i++)
		{
			asNum[i] = (GameObject)Instantiate(DistanceNum, new Vector3(0f, 0f, 0f), rotate);
			asNum[i].transform.position = Vector3.zero;
			// With zero scale, the drawn size comes from pixelInset alone.
			asNum[i].transform.localScale = new Vector3(0f, 0f, 0f);
			// On a 480 by 854 screen, digit i starts at x = 330 + 15i and y = 753, and wider or
			// taller screens shift it right or up by the full difference.
			asNum[i].guiTexture.pixelInset = new Rect(330 + i * 15 + uOffsetX, 753 + uOffsetY, 18f, 25f);
			asNum[i].transform.parent = asCoinNum.transform;
			aNumScript[i] = (UISprite2D)asNum[i].GetComponent(typeof(UISprite2D));
		}
		for (int i = 0; i < 4; i++)
		{
			// The four leading digits get zero size, so only the last four digits have a visible
			// area.
			asNum[i].guiTexture.pixelInset = new Rect(350 + i * 12, 745f, 0f, 0f);
		}
	}

	public virtual void Update()
	{
		int uGetCoinNum = gameDataScript.uGetCoinNum;
		int[] array = new int[8];
		// Digits run from most to least significant, so 1234 gives 0,0,0,0,1,2,3,4, and counts of
		// 100,000,000 or more put a value above 9 in the first slot.
		array[0] = uGetCoinNum / 10000000;
		array[1] = uGetCoinNum % 10000000 / 1000000;
		array[2] = uGetCoinNum % 1000000 / 100000;
		array[3] = uGetCoinNum % 100000 / 10000;
		array[4] = uGetCoinNum % 10000 / 1000;
		array[5] = uGetCoinNum % 1000 / 100;
		array[6] = uGetCoinNum % 100 / 10;
		array[7] = uGetCoinNum % 10 / 1;
		for (int i = 0; i < 8; i++)
		{
			aNumScript[i].setFrame(array[i]);
		}
	}

	public virtual void Main()
	{
	}
}
