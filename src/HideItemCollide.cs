/*
 * Handles a pickup within 3 units of the player. It gives the runner model the power texture with
 * a transparent shader, sets MainLogic's hide flag, and calls both way toggles with false. It then
 * counts the item, plays the pickup particles and destroys itself.
 */
using UnityEngine;

public class HideItemCollide : MonoBehaviour {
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
            // The shader is looked up by name at pickup, and the player's own runner mesh is found
            // by its full scene path.
            Shader s = Shader.Find("Transparent/Diffuse");
            GameObject runnerGO = GameObject.Find("/Player/runner/runner");
            runnerGO.renderer.material.mainTexture = ControlManScript.powerMaterial;
            runnerGO.renderer.material.shader = s;
            MainLogicScript.bHide = true;

            // Both calls run after bHide is set, in the same frame as the pickup.
            MainLogicScript.enableHoleWay(false);
            MainLogicScript.enableBlockWay(false);


            MainLogicScript.uGetItemsNum ++;
            ControlManScript.sEatItemParticle.Play();
            Object.DestroyObject(this.gameObject);
        }
    }
}
