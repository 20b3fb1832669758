/*
 * Handles a speed-up pickup within 3 units. It plays a sound, gives the runner the power texture
 * with a transparent shader, and runs the run animation at 1.6×. It sets MainLogic's speed flag,
 * calls both way toggles with false, and makes the player camera vibrate. Finally it counts the
 * item and plays the pickup particles.
 */
using UnityEngine;

public class SpeedUpItemCollide : MonoBehaviour {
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

            // Destroy takes effect at the end of the frame, so the steps below still run.
            Object.DestroyObject(this.gameObject);

            Shader s = Shader.Find("Transparent/Diffuse");
            GameObject runnerGO = GameObject.Find("/Player/runner/runner");
            runnerGO.renderer.material.mainTexture = ControlManScript.powerMaterial;
            runnerGO.renderer.material.shader = s;

            // Only the "run" clip speed changes.
            ControlManScript.animationTarget["run"].speed = 1.6f;

            MainLogicScript.bSpeedUping = true;
            MainLogicScript.enableHoleWay(false);
            MainLogicScript.enableBlockWay(false);

            // The camera script is looked up at pickup time by its path under the player.
            GameObject cam = GameObject.Find("/Player/SelfCamera");
            SelfCameraControl selfCameraControlScript = (SelfCameraControl)cam.GetComponent(typeof(SelfCameraControl));
            selfCameraControlScript.bVibrateCamera = true;

            MainLogicScript.uGetItemsNum ++;
            ControlManScript.sEatItemParticle.Play();
        }
    }
}
