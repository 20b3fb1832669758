/*
 * Slides a GUITexture at a fixed rate in whichever direction flag is set, and can snap it back to
 * the position recorded at start.
 */
using UnityEngine;

public class GuideGuiMove : MonoBehaviour {
    public bool bMoveLeft;
    public bool bMoveRight;
    public bool bMoveUp;
    public bool bMoveDown;

    private int uDevelopWidth = 480;
    private int uDevelopHeight = 854;

    public bool bFitCenter;

    /// <summary>
    /// Start records this position after any centring, and reset restores it.
    /// </summary>
    private Vector2 orignalPos;

  public void  Start (){
        // With bFitCenter set, centres the image vertically against the 854-pixel layout before
        // its start position is saved, so reset goes back to the centred place.
        int moveY = Screen.height - uDevelopHeight;

        if(bFitCenter) {
            Rect inset = guiTexture.pixelInset;
            inset.y = inset.y + moveY/2;
            guiTexture.pixelInset = inset;
        }

        orignalPos.x = guiTexture.pixelInset.x;
        orignalPos.y = guiTexture.pixelInset.y;
    }
  public void  Update (){
        // 300 pixels per second, about 5 pixels per frame at 60 fps.
        float fStep = 300 * Time.deltaTime;

        // The flags are checked in the order left, right, up, down, so only the first one set
        // takes effect.
        if(bMoveLeft) {
            Rect inset = guiTexture.pixelInset;
            inset.x = inset.x - fStep;
            guiTexture.pixelInset = inset;
        } else if(bMoveRight) {
            Rect inset = guiTexture.pixelInset;
            inset.x = inset.x + fStep;
            guiTexture.pixelInset = inset;
        } else if(bMoveUp) {
            Rect inset = guiTexture.pixelInset;
            inset.y = inset.y + fStep;
            guiTexture.pixelInset = inset;
        } else if(bMoveDown) {
            Rect inset = guiTexture.pixelInset;
            inset.y = inset.y - fStep;
            guiTexture.pixelInset = inset;
        }
    }
  /// <summary>
  /// The move flags are not cleared here, so a flag still set moves the image again on the next
  /// frame.
  /// </summary>
  public void  reset (){
        Rect insetX = guiTexture.pixelInset;
        insetX.x = orignalPos.x;
        guiTexture.pixelInset = insetX;

        Rect insetY = guiTexture.pixelInset;
        insetY.y = orignalPos.y;
        guiTexture.pixelInset = insetY;
    }
}
