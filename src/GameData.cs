/*
 * Holds game settings and counters as public fields on a Unity component, with music, sound
 * effects and vibration set to 1 at construction.
 */
using System;
using UnityEngine;

[Serializable]//可序列化的
public partial class GameData : MonoBehaviour
{
	public int bMusic;
	public int bSfx;
	public int bVibrate;
	public int bInvertX;
	public int bInvertY;
	public float fSensitive;
	public int uGetCoinNum;
	public int uGameState;
	public int uRateCount;
	public bool bRestartGame;
	public bool bCountedScore;

	/// <summary>
	/// The remaining int and float fields keep the default of 0, and the bool fields keep false.
	/// </summary>
	public GameData()
	{
		bMusic = 1;//音乐和音效显示情况
		bSfx = 1;
		bVibrate = 1;//震动
	}
}
