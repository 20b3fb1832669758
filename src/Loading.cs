/*
 * Waits about one second of frame time, then destroys its own object and loads GameScene.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

    float fTimeCount = 0;

  public void  Start () {
  }
  public void  Update (){
  
        fTimeCount += Time.deltaTime;
        if(fTimeCount >= 1)
        {
            Object.DestroyObject(this.gameObject);
            Application.LoadLevel("GameScene");
        }
    }
}
