/*
 * Awards a coin bonus when the player comes within 3 units of this object. Start finds the player,
 * MainLogic and the GameData clone by scene path and raises the bonus once from a saved level.
 * Update checks the distance every frame and, on pickup, plays a sound, adds the bonus to the coin
 * total, counts an item, removes this object and plays the player's pickup particles.
 */
using UnityEngine;

public class BigCoinItemCollide : MonoBehaviour {

    private  GameObject player;
    private ControlMan ControlManScript;

    private GameObject mainLogic;
    private MainLogic MainLogicScript;

    private GameData gameDataScript;


    /// <summary>
    /// Coins granted on pickup. Start adds uBigCoinLevel*10*itemlevel0 once, so uBigCoinLevel 1
    /// with a saved value of 3 gives 50+30=80. A missing key reads as 0, which leaves the base of
    /// 50.
    /// </summary>
    public int  uAddStep = 50;
    public int  uBigCoinLevel;

public void  Start (){
        player = GameObject.Find("/Player");
        ControlManScript = (ControlMan)player.GetComponent(typeof(ControlMan));

        mainLogic = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));


        GameObject gameData = GameObject.Find("/GameData(Clone)");
        gameDataScript = (GameData)gameData.GetComponent(typeof(GameData));

        //levle up 
        uAddStep = uAddStep + uBigCoinLevel*10 * PlayerPrefs.GetInt("itemlevel"+0);
   }
  public void  Update (){
  
        float distance = Vector3.Distance(player.transform.position,this.transform.position);
        if(distance <= 3 ) {
            MainLogicScript.playSfx(11);
            gameDataScript.uGetCoinNum += uAddStep;
            MainLogicScript.uGetItemsNum ++; 
            Object.DestroyObject(this.gameObject);
            ControlManScript.sEatItemParticle.Play();
        }
    }
}
