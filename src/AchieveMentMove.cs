using System;
using UnityEngine;

[Serializable]
public class AchieveMentMove : MonoBehaviour
{
	private float uTimeCount;

	private MainLogic MainLogicScript;

	public int uMoveDirection;

	private int uMoveToPositionY;

	private int uDevelopWidth;

	private int uDevelopHeight;

	private bool bDelay;

	private GameObject sBg;

	public AchieveMentMove()
	{
		uDevelopWidth = 480;
		uDevelopHeight = 854;
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)gameObject.GetComponent(typeof(MainLogic));
		int num = Screen.height - uDevelopHeight;
		Rect pixelInset = guiTexture.pixelInset;
		pixelInset.y = guiTexture.pixelInset.y + num / 2;
		guiTexture.pixelInset = pixelInset;
		uMoveToPositionY = (int)guiTexture.pixelInset.y;
		Rect pixelInset2 = guiTexture.pixelInset;
		pixelInset2.y = guiTexture.pixelInset.y + 100;
		guiTexture.pixelInset = pixelInset2;
		sBg = GameObject.Find("/achievement/achievementboard_bar");
	}

	public virtual void Update()
	{
		if (bDelay)
		{
			uTimeCount += Time.deltaTime;
			// Once the hold ends, direction -1 sends the bar upward on the next move() call.
			if (uTimeCount >= 3f)
			{
				uTimeCount = 0f;
				bDelay = false;
				uMoveDirection = -1;
			}
		}
		move();
	}

	public virtual void move()
	{
		Rect pixelInset;
		Rect pixelInset3;
		Rect pixelInset5;
		if (uMoveDirection != 0)
		{
			pixelInset = guiTexture.pixelInset;
			// Positive direction moves down at 200 pixels per second, negative moves up at the
			// same rate.
			pixelInset.y = guiTexture.pixelInset.y + -200 * uMoveDirection * Time.deltaTime;
			guiTexture.pixelInset = pixelInset;
			// Clamping to the target avoids overshoot from a large frame step and starts the
			// three-second hold.
			if (uMoveDirection > 0 && guiTexture.pixelInset.y <= uMoveToPositionY)
			{
				pixelInset3 = guiTexture.pixelInset;
				pixelInset3.y = uMoveToPositionY;
				guiTexture.pixelInset = pixelInset3;
				uMoveDirection = 0;
				bDelay = true;
			}
			else if (uMoveDirection < 0 && guiTexture.pixelInset.y >= 480f)
			{
				pixelInset5 = guiTexture.pixelInset;
				pixelInset5.y = 480f;
				guiTexture.pixelInset = pixelInset5;
				uMoveDirection = 0;
				MainLogicScript.bShowingAchievementBoard = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
