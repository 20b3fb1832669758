/*
 * Collects a magnet pickup within 3 units. It turns on MainLogic's magnet flag, which CoinCollide
 * reads to pull nearby coins. It also counts the item, destroys itself and plays both the pickup
 * and magnet particles.
 */
using UnityEngine;

public class MagnetItemCollide : MonoBehaviour {
    private GameObject player;
    private ControlMan ControlManScript;
    private GameObject mainLogic;
    private MainLogic MainLogicScript;

    public void Start () {
        player = GameObject.Find("/Player");
        ControlManScript = (ControlMan)player.GetComponent(typeof(ControlMan));

        mainLogic = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
    }
  public void  Update (){
  
        float distance = Vector3.Distance(player.transform.position,this.transform.position);
        if(distance <= 3 ) {
            MainLogicScript.playSfx(11);
            // Nothing in this file clears the flag.
            MainLogicScript.bMagnet = true;
            Object.DestroyObject(this.gameObject);
            MainLogicScript.uGetItemsNum ++; 
            ControlManScript.sEatItemParticle.Play();

            ControlManScript.sMagnetParticle.Play();
        }
    }
}
