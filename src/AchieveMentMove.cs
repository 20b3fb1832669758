/*
 * Slides the achievement board into view, holds it for three seconds, slides it back out, and then
 * tells MainLogic the board is no longer showing. The public uMoveDirection drives the motion: 1
 * moves the inset down toward the target found in Start, 0 stops, and -1 moves it up until y
 * reaches 480. Reaching the target sets bDelay, Update counts the hold time and then sets the
 * direction to -1.
 */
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
		GameObject mainLogic = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
		// A taller screen pushes the target up by half the difference, using integer division.
		int uOffsetY = Screen.height - uDevelopHeight;
		Rect inset = guiTexture.pixelInset;
		inset.y = guiTexture.pixelInset.y + uOffsetY / 2;
		guiTexture.pixelInset = inset;
		uMoveToPositionY = (int)guiTexture.pixelInset.y;
		inset = guiTexture.pixelInset;
		// Start puts the board 100 pixels above its target, so at 200 pixels per second the
		// slide-in takes about half a second.
		inset.y = guiTexture.pixelInset.y + 100;
		guiTexture.pixelInset = inset;
		sBg = GameObject.Find("/achievement/achievementboard_bar");
	}

	public virtual void Update()
	{
		if (bDelay)
		{
			// Hold time is measured in seconds with deltaTime, so it does not depend on frame
			// rate.
			uTimeCount += Time.deltaTime;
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
		Rect inset;
		if (uMoveDirection != 0)
		{
			inset = guiTexture.pixelInset;
			// Direction 1 lowers y by 200 pixels per second and direction -1 raises it at the same
			// rate.
			inset.y = guiTexture.pixelInset.y + -200 * uMoveDirection * Time.deltaTime;
			guiTexture.pixelInset = inset;
			if (uMoveDirection > 0 && guiTexture.pixelInset.y <= uMoveToPositionY)
			{
				inset = guiTexture.pixelInset;
				// Snapping to the target removes any overshoot left by the last frame's step.
				inset.y = uMoveToPositionY;
				guiTexture.pixelInset = inset;
				uMoveDirection = 0;
				bDelay = true;
			}
			else if (uMoveDirection < 0 && guiTexture.pixelInset.y >= 480f)
			{
				inset = guiTexture.pixelInset;
				inset.y = 480f;
				guiTexture.pixelInset = inset;
				uMoveDirection = 0;
				// The flag is only cleared once the slide-out finishes.
				MainLogicScript.bShowingAchievementBoard = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
