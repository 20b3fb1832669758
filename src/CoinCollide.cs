/*
 * Spins a coin every frame and collects it when the player is within 1.2 units. Collecting plays a
 * rotating sound, adds one coin to GameData, destroys the coin and spawns a SmallCoin. While
 * MainLogic's magnet flag is on, a coin within 16 units is pulled toward the player in its own
 * local axes. Those axes are remapped from the player's heading.
 */
using UnityEngine;

public class CoinCollide : MonoBehaviour {
    private GameObject player;
    public  GameObject mainLogic;
    public  MainLogic MainLogicScript;
    public  bool bMoveToBar = false;

    public GameObject SmallCoin;

    private GameData gameDataScript;

    /// <summary>
    /// Degrees added to the local y angle each frame, so the spin rate follows the frame rate.
    /// </summary>
    private  int uRotateSpeed = 4;

    public void  Start (){
        player = GameObject.Find("/Player");

        mainLogic = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));


        GameObject gameData = GameObject.Find("/GameData(Clone)");
        gameDataScript = (GameData)gameData.GetComponent(typeof(GameData));
}
public void  Update (){

    Vector3 angles = transform.localEulerAngles;
    angles.y = angles.y + uRotateSpeed;
    transform.localEulerAngles = angles;

        float distance = Vector3.Distance(player.transform.position,this.transform.position);
        if(distance <= 1.2f) {
            // The sound index climbs by one per coin and wraps from 11 back to 2, so picks play 2,
            // 3, …, 10, 2, and so on.
            MainLogicScript.playSfx(MainLogicScript.uCoinSfxCount);
            MainLogicScript.uCoinSfxCount++;
            if(MainLogicScript.uCoinSfxCount > 10)
                MainLogicScript.uCoinSfxCount = 2;
            gameDataScript.uGetCoinNum ++;

            bMoveToBar = true;
            Object.DestroyObject(this.gameObject);


            Instantiate(SmallCoin,new Vector3(0,0,0),new Quaternion());
        }

        if(MainLogicScript.bMagnet) {
            if(distance <= 16) {
                // Matching the parent's rotation lets the heading-based remap below treat the
                // coin's local axes as the parent's.
                transform.rotation = transform.parent.rotation;

                  float fSpeed = 5;
                  // The pull is five times the world offset per second, so it slows as the coin
                  // nears: 4 units away moves at 20 units per second.
                  float fX = (player.transform.position.x - transform.position.x)*fSpeed;
                  float fY = (player.transform.position.y - transform.position.y)*fSpeed;
                  float fZ = (player.transform.position.z - transform.position.z)*fSpeed;

                  float newX = 0;
                  float newZ = 0;

                // The player's y angle must be within 2 degrees of 0 (or 360), 90, 180 or 270; at any
                // other heading newX and newZ stay 0 and only the vertical pull applies.
                if(Mathf.Abs(player.transform.localEulerAngles.y - 0) < 2 || Mathf.Abs(player.transform.localEulerAngles.y - 360) < 2) {
                     newX = fX;
                    newZ = fZ;
                } else if(Mathf.Abs(player.transform.localEulerAngles.y - 90) < 2) {
                     newX = -fZ;
                     newZ = fX;
                }else if(Mathf.Abs(player.transform.localEulerAngles.y - 180) < 2) {
                     newX = -fX;
                    newZ = -fZ; 
                }else if(Mathf.Abs(player.transform.localEulerAngles.y - 270) < 2) {
                     newX = fZ;
                    newZ = -fX;
                }



                // Translating relative to this transform applies the remapped offset in the coin's
                // local space, scaled by frame time.
                transform.Translate( new Vector3(newX,fY,newZ) * Time.deltaTime, transform);
            }
        }

}
}
