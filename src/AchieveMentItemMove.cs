using System;
using UnityEngine;

[Serializable]
public class AchieveMentItemMove : MonoBehaviour
{
	private float uTimeCount;

	private MainLogic MainLogicScript;

	public int uMoveDirection;

	private int uMoveToPositionY;

	private int uDevelopWidth;

	private int uDevelopHeight;

	private bool bDelay;

	private GameObject sBg;

	private bool bIcon;

	public AchieveMentItemMove()
	{
		uDevelopWidth = 480;
		uDevelopHeight = 854;
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)gameObject.GetComponent(typeof(MainLogic));
		// Screen height minus the 854-pixel design height, halved, recentres the inset vertically;
		// on a 1280-high screen the entry moves up 213 pixels.
		int num = Screen.height - uDevelopHeight;
		Rect rect = guiTexture.pixelInset;
		rect.y = guiTexture.pixelInset.y + num / 2;
		guiTexture.pixelInset = rect;
		uMoveToPositionY = (int)guiTexture.pixelInset.y;
		// The resting Y is recorded before this 100-pixel lift, so the entry starts above its
		// target and is pulled down to it.
		Rect rect3 = guiTexture.pixelInset;
		rect3.y = guiTexture.pixelInset.y + 100;
		guiTexture.pixelInset = rect3;
		sBg = GameObject.Find("/achievement/achievementboard_bar");
		// Only these four names count as icons, which sit flush with the bar; every other entry
		// gets the text offset below.
		if (this.gameObject.name == "achievementboard_0" || this.gameObject.name == "achievementboard_1" || this.gameObject.name == "achievementboard_2" || this.gameObject.name == "achievementboard_3")
		{
			bIcon = true;
		}
	}

	public virtual void LateUpdate()
	{
		Rect rect;
		Rect rect3;
		if (bIcon)
		{
			rect = guiTexture.pixelInset;
			rect.x = sBg.guiTexture.pixelInset.x;
			guiTexture.pixelInset = rect;
			rect3 = guiTexture.pixelInset;
			rect3.y = sBg.guiTexture.pixelInset.y;
			guiTexture.pixelInset = rect3;
		}
		else
		{
			rect = guiTexture.pixelInset;
			// Applied every LateUpdate, so the offset holds while the bar moves.
			rect.x = sBg.guiTexture.pixelInset.x + 63.3f;
			guiTexture.pixelInset = rect;
			rect3 = guiTexture.pixelInset;
			rect3.y = sBg.guiTexture.pixelInset.y + 12.7f;
			guiTexture.pixelInset = rect3;
		}
	}

	public virtual void Main()
	{
	}
}
