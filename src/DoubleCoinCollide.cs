/*
 * Collects a double-coin pickup when the player is within 3 units. It plays sound 11, counts an
 * item, adds coins scaled by a saved level, destroys itself and plays the player's pickup
 * particles.
 */
using UnityEngine;

public class DoubleCoinCollide : MonoBehaviour {
    private GameObject player;
    private ControlMan ControlManScript;
    private GameObject mainLogic;
    private MainLogic MainLogicScript;

    private GameData gameDataScript;

    public void Start () {
        player = GameObject.Find("/Player");
        ControlManScript = (ControlMan)player.GetComponent(typeof(ControlMan));

        mainLogic = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));


        GameObject gameData = GameObject.Find("/GameData(Clone)");
        gameDataScript = (GameData)gameData.GetComponent(typeof(GameData));
    }
  public void  Update (){
  
        float distance = Vector3.Distance(player.transform.position,this.transform.position);
        if(distance <= 3 ) {
            MainLogicScript.playSfx(11);
            MainLogicScript.uGetItemsNum ++; 
            // The key is read on every pickup. A saved itemlevel4 of 2 gives 10+20=30 coins, and a
            // missing key gives 10.
            gameDataScript.uGetCoinNum += 10 + 10*PlayerPrefs.GetInt("itemlevel" + 4);
            Object.DestroyObject(this.gameObject);
            ControlManScript.sEatItemParticle.Play();
        }
    }
}
