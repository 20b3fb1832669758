/*
 * Shifts a GUITexture once at start so it keeps its place against the screen edges when the screen
 * differs from a 480×854 layout.
 */
using UnityEngine;

public class GuiAutoPosition : MonoBehaviour {
    private int uDevelopWidth = 480;
    private int uDevelopHeight = 854;

    public bool bFitRight;
    public bool bFitUp = true;
    public bool bFitCenter;
  public void  Start (){
        int moveX = Screen.width - uDevelopWidth;
        int moveY = Screen.height - uDevelopHeight;

        if(bFitRight) {
            Rect inset = guiTexture.pixelInset;
            inset.x = inset.x + moveX;
            guiTexture.pixelInset = inset;
        }

        // With bFitUp on by default, setting bFitCenter as well adds both shifts: a 960-high
        // screen moves y by 106+53=159.
        if(bFitUp) {
            Rect inset = guiTexture.pixelInset;
            inset.y = inset.y + moveY;
            guiTexture.pixelInset = inset;
        }
        if(bFitCenter) {
            Rect inset = guiTexture.pixelInset;
            inset.y = inset.y + moveY/2;
            guiTexture.pixelInset = inset;
        }
    }
}
