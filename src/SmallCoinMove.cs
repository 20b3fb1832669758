/*
 * Animates a coin GUI texture that drifts left and up while growing, then raises the coin bar and
 * destroys itself. Each coin adds 5 pixels to the bar. When the bar reaches 350 it resets to 1,
 * plays a sound and credits 100 coins to GameData, so 70 coins refill it.
 */
using System;
[System.Serializable()]
public class SmallCoinMove
	: UnityEngine.MonoBehaviour
{

	int uStepX;
	int uStepY;
	/// <summary>
	/// Range with ints excludes the upper bound, so each coin moves 5 to 17 pixels left and 7 to 16
	/// up per frame.
	/// </summary>
	int uAddStepX = 5 + UnityEngine.Random.Range ( 0, 13);
	int uAddStepY = 7 + UnityEngine.Random.Range ( 0, 10);
	float uSizeStep = 0.2f;
	UnityEngine.Vector2 uInitPos;
	UnityEngine.GameObject sCoinValue_bar;
	MainLogic MainLogicScript;
	ControlMan ControlManScript;
	GameData gameDataScript;
	UnityEngine.GameObject sCoinValue_bar_top;
	public virtual void  Start ()
	{
		UnityEngine.GameObject playerGo = UnityEngine.GameObject.Find ("/Player");
		this.ControlManScript = (ControlMan) playerGo.GetComponent ( typeof(ControlMan));
		// Places the coin from the camera's sideways offset: an offset of 0.4 starts it at x 150.
		this.uInitPos.x = 210 - (this.ControlManScript.Camera_Self.transform.localPosition.x * 150);
		this.uInitPos.y = 350;
		this.guiTexture.pixelInset = new UnityEngine.Rect(
			this.uInitPos.x,
			this.uInitPos.y,
			10 * uSizeStep,
			26 * uSizeStep);

		this.sCoinValue_bar = UnityEngine.GameObject.Find ("/GameUI/coinvalue_bar");
		this.sCoinValue_bar_top = UnityEngine.GameObject.Find ("/GameUI/coinvalue_bar_top");

		UnityEngine.GameObject mainLogicGo = UnityEngine.GameObject.Find ("/MainLogic");
		this.MainLogicScript = (MainLogic) mainLogicGo.GetComponent ( typeof(MainLogic));

		// 获取游戏数据对象
		UnityEngine.GameObject gameDataGo = UnityEngine.GameObject.Find ("/GameData(Clone)");
		this.gameDataScript = (GameData) gameDataGo.GetComponent ( typeof(GameData));

	} // end func Start


	public virtual void  Update ()
	{
		this.guiTexture.pixelInset = new UnityEngine.Rect(
			this.uInitPos.x + this.uStepX,
			this.uInitPos.y + uStepY,
			26 * uSizeStep,
			41 * uSizeStep);
		this.uStepX -= this.uAddStepX;
		this.uStepY += this.uAddStepY;
		// From 0.2, growing 0.03 per frame, the size reaches 1 after 27 frames, which is when the
		// coin lands on the bar.
		this.uSizeStep += 0.03f;

		if ( this.uInitPos.y + this.uStepY>=  500)
		{
			// Above y 500 the coin sinks 3 pixels per frame for the rest of its flight.
			this.uAddStepY = -3;
		}
		if ( ( uSizeStep>= 1)&&
			( sCoinValue_bar!= null))
		{
			UnityEngine.Rect barInset = this.sCoinValue_bar.guiTexture.pixelInset;
			barInset.height += 5;
			this.sCoinValue_bar.guiTexture.pixelInset = barInset;
			UnityEngine.Rect barTopInset = this.sCoinValue_bar_top.guiTexture.pixelInset;
			barTopInset.y += 5;
			this.sCoinValue_bar_top.guiTexture.pixelInset = barTopInset;
			if ( this.sCoinValue_bar.guiTexture.pixelInset.height>=  350)
			{
				this.MainLogicScript.playSfx ( 13);
				barInset = this.sCoinValue_bar.guiTexture.pixelInset;
				barInset.height = 1;
				this.sCoinValue_bar.guiTexture.pixelInset = barInset;
				barTopInset = this.sCoinValue_bar_top.guiTexture.pixelInset;
				barTopInset.y = 490;
				this.sCoinValue_bar_top.guiTexture.pixelInset = barTopInset;

				// Shifts the bar top by the screen's difference from 854 pixels; on a 960-high
				// screen it lands at 596.
				int uHeigth =  UnityEngine.Screen.height - 854;
				barTopInset = this.sCoinValue_bar_top.guiTexture.pixelInset;
				barTopInset.y += uHeigth;
				this.sCoinValue_bar_top.guiTexture.pixelInset = barTopInset;
				// 添加金币
				this.gameDataScript.uGetCoinNum += 100;
			} // end if
			UnityEngine.Object.DestroyObject ( this.gameObject);
		}

	} // end func Update


	public new virtual void  Main ()
	{
	}

}
