/*
 * Keeps one achievement-board element pinned to the board bar found at
 * "/achievement/achievementboard_bar". Start shifts the element's inset by half the extra screen
 * height, raises it 100 pixels and caches the bar. LateUpdate then copies the bar's inset position
 * every frame, so the element follows wherever the bar has been moved. The four objects named
 * achievementboard_0 to achievementboard_3 sit exactly on the bar, and every other element sits at
 * a fixed offset from it.
 */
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
		GameObject mainLogic = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
		// Integer division halves the extra height, so a 1024-pixel screen gives 170 and adds 85,
		// while an 855-pixel screen adds 0.
		int uOffsetY = Screen.height - uDevelopHeight;
		Rect inset = guiTexture.pixelInset;
		inset.y = guiTexture.pixelInset.y + uOffsetY / 2;
		guiTexture.pixelInset = inset;
		uMoveToPositionY = (int)guiTexture.pixelInset.y;
		inset = guiTexture.pixelInset;
		inset.y = guiTexture.pixelInset.y + 100;
		guiTexture.pixelInset = inset;
		sBg = GameObject.Find("/achievement/achievementboard_bar");
		// Only these exact names count as icons, and any other name gets the offset placement
		// below.
		if (this.gameObject.name == "achievementboard_0" || this.gameObject.name == "achievementboard_1" || this.gameObject.name == "achievementboard_2" || this.gameObject.name == "achievementboard_3")
		{
			bIcon = true;
		}
	}

	/// <summary>
	/// Runs after every Update of the frame, so it reads the bar's inset after any movement made to
	/// the bar in that frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		Rect inset;
		if (bIcon)
		{
			inset = guiTexture.pixelInset;
			inset.x = sBg.guiTexture.pixelInset.x;
			guiTexture.pixelInset = inset;
			inset = guiTexture.pixelInset;
			inset.y = sBg.guiTexture.pixelInset.y;
			guiTexture.pixelInset = inset;
		}
		else
		{
			inset = guiTexture.pixelInset;
			// Non-icon elements are placed 63.3 pixels right of and 12.7 pixels above the bar's
			// corner.
			inset.x = sBg.guiTexture.pixelInset.x + 63.3f;
			guiTexture.pixelInset = inset;
			inset = guiTexture.pixelInset;
			inset.y = sBg.guiTexture.pixelInset.y + 12.7f;
			guiTexture.pixelInset = inset;
		}
	}

	public virtual void Main()
	{
	}
}
