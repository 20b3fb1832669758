/*
 * Runs the settings screen. Start loads the stored sensitivity into GameData and sets up the back,
 * music, sound, sensitivity and invert buttons with button3D scripts and colliders. It also places
 * the sensitivity knob from the stored value, finds the camera named UICamera and may request an
 * ad. The first LateUpdate turns on each switch whose stored preference is 1. On each left mouse
 * release, onUIEvent checks every button: toggles flip a 0/1 field on GameData and save it, and
 * the two sensitivity buttons move the knob and keep fSensitive between 1 and 8.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_setting : MonoBehaviour
{
    private MainLogic MainLogicScript;
    private GameObject player;

    public GameObject FiveStar;
    public bool bStartUiAnimation = false;

    private Number3D[] aDistanceNumScript = new Number3D[10];

    public GameObject[,] aStar = new GameObject[7, 5];
    private bool bSetted = false;
    private GameObject sConfimWindow = null;

    private GameData gameDataScript;
    private button3D pMusicScript;
    private button3D pSfxScript;
    private button3D pVibrateScript;
    private button3D pInvertXScript;
    private button3D pInvertYScript;

    /// <summary>
    /// Holds the slider knob. The high and low buttons move it along x in steps of 0.03.
    /// </summary>
    private GameObject sSensitiveBtn = null;
    private GameObject sSensitiveBar = null;
    private bool bHoldingSensitiveBtn = false;
    /// <summary>
    /// Set in Start to the first camera named UICamera; it stays null if there is none.
    /// </summary>
    public Camera uiCamera = null;

    public void Start()
    {

        GameObject obj = GameObject.Find("/GameData(Clone)");
        gameDataScript = (GameData)obj.GetComponent(typeof(GameData));
        // The stored sensitivity is a zero-based index and fSensitive is that index plus one, so a
        // missing key (0) gives 1.
        gameDataScript.fSensitive = PlayerPrefs.GetInt("sensitive", 0) + 1;

        obj = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)obj.GetComponent(typeof(MainLogic));

        player = GameObject.Find("/Player");
        GameObject btn = GameObject.Find("/UI_setting/Group/UI_setting_back");
        btn.AddComponent("button3D");
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_setting/Group/UI_setting_music_btn");
        btn.AddComponent("button3D");
        pMusicScript = (button3D)btn.GetComponent(typeof(button3D));
        // Only the music, sound and invert buttons are marked as switches; back, high and low are
        // plain buttons.
        pMusicScript.bSwitch = true;
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_setting/Group/UI_setting_sound_btn");
        btn.AddComponent("button3D");
        pSfxScript = (button3D)btn.GetComponent(typeof(button3D));
        pSfxScript.bSwitch = true;
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_setting/Group/UI_setting_high_press");
        btn.AddComponent("button3D");
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_setting/Group/UI_setting_low_press");
        btn.AddComponent("button3D");
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        sSensitiveBtn = GameObject.Find("/UI_setting/Group/UI_setting_loading_bar/loading_bar_control");
        Vector3 btnPosition = sSensitiveBtn.transform.localPosition;
        // The knob's x is derived from the same index: 0 gives -0.04, and 7, the highest the
        // buttons allow, gives 0.17.
        btnPosition.x = -0.04f + PlayerPrefs.GetInt("sensitive", 0) * 0.03f;
        sSensitiveBtn.transform.localPosition = btnPosition;

        sSensitiveBar = GameObject.Find("/UI_setting/Group/UI_setting_loading_bar/loading_bar");
        // The bar gets a collider directly, with no button3D script.
        sSensitiveBar.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_setting/Group/UI_setting_invert_x_btn");
        btn.AddComponent("button3D");
        pInvertXScript = (button3D)btn.GetComponent(typeof(button3D));
        pInvertXScript.bSwitch = true;
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_setting/Group/UI_setting_invert_y_btn");
        btn.AddComponent("button3D");
        pInvertYScript = (button3D)btn.GetComponent(typeof(button3D));
        pInvertYScript.bSwitch = true;
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        int i=0;
        Camera[] Cameras = Camera.allCameras;
        // Linear search through the active cameras that stops at the first one with a matching
        // name.
        while (i < Cameras.Length)
        {
            if (Cameras[i].name == "UICamera")
            {
                uiCamera = Cameras[i];
                break;
            }
            i++;
        }

        // The ad is requested only when the stored int under "killad" is 0, which includes a
        // missing key.
        if (PlayerPrefs.GetInt("killad", 0) == 0)
        {
            AndroidJavaClass jc = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
            jc.CallStatic("showAd");
        }
    }

    public void LateUpdate()
    {
        onUIEvent();

        if (bSetted == false)
        {
            // Only switches whose stored value is 1 are turned on. A missing key reads as 0 and
            // the switch is left as it starts.
            bSetted = true;

            if (PlayerPrefs.GetInt("music", 0) == 1)
                pMusicScript.setIsOn(true);
            if (PlayerPrefs.GetInt("sfx", 0) == 1)
                pSfxScript.setIsOn(true);
            if (PlayerPrefs.GetInt("invert x", 0) == 1)
                pInvertXScript.setIsOn(true);
            if (PlayerPrefs.GetInt("invert y", 0) == 1)
                pInvertYScript.setIsOn(true);
        }
    }

    public void onUIEvent()
    {
        if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            GameObject btn = null;
            button3D btnScript = null;

            btn = GameObject.Find("/UI_setting/Group/UI_setting_back");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {

                Time.timeScale = 1;
                // Destroy is deferred to the end of the frame, so the later button checks in this
                // method still run. The additive load keeps the current scene's other objects.
                Destroy(this.gameObject);
                Application.LoadLevelAdditive("UI_start_2D");
            }

            btn = GameObject.Find("/UI_setting/Group/UI_setting_music_btn");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                // 1 - value flips between 0 and 1. The music is then stopped or played to match
                // before the new value is saved.
                gameDataScript.bMusic = 1 - gameDataScript.bMusic;

                if (gameDataScript.bMusic == 0)
                    MainLogicScript.bgmusic.audio.Stop();
                else
                    MainLogicScript.bgmusic.audio.Play();

                PlayerPrefs.SetInt("music", gameDataScript.bMusic );
            }

            btn = GameObject.Find("/UI_setting/Group/UI_setting_sound_btn");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                // The sound toggle only flips and saves the flag; nothing is played or stopped
                // here.
                gameDataScript.bSfx = 1 - gameDataScript.bSfx;

                PlayerPrefs.SetInt("sfx", gameDataScript.bSfx);
            }

            btn = GameObject.Find("/UI_setting/Group/UI_setting_high_press");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                // The limit of 8 keeps the saved index at 7 or below. For example, fSensitive 3
                // becomes 4 and is saved as 3.
                if (gameDataScript.fSensitive < 8)
                {
                    Vector3 btnPosition = sSensitiveBtn.transform.localPosition;
                    // The knob moves from its current position rather than being recomputed from
                    // the index. It stays in step with the saved value only while nothing else
                    // moves it.
                    btnPosition.x = sSensitiveBtn.transform.localPosition.x + 0.03f;
                    sSensitiveBtn.transform.localPosition = btnPosition;
                    gameDataScript.fSensitive += 1;
                    PlayerPrefs.SetInt("sensitive", (int)(gameDataScript.fSensitive - 1));
                }
            }

            btn = GameObject.Find("/UI_setting/Group/UI_setting_low_press");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                // The low button stops when fSensitive reaches 1, so the stored index can go no
                // lower than 0.
                if (gameDataScript.fSensitive > 1)
                {
                    Vector3 btnPosition = sSensitiveBtn.transform.localPosition;
                    btnPosition.x = sSensitiveBtn.transform.localPosition.x - 0.03f;
                    sSensitiveBtn.transform.localPosition = btnPosition;
                    gameDataScript.fSensitive -= 1;
                    PlayerPrefs.SetInt("sensitive", (int)(gameDataScript.fSensitive - 1));
                }
            }

            btn = GameObject.Find("/UI_setting/Group/UI_setting_invert_x_btn");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                // The same 0/1 flip as the sound toggle, saved under "invert x"; the Y toggle
                // below uses "invert y".
                gameDataScript.bInvertX = 1 - gameDataScript.bInvertX;

                PlayerPrefs.SetInt("invert x", gameDataScript.bInvertX);
            }

            btn = GameObject.Find("/UI_setting/Group/UI_setting_invert_y_btn");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                gameDataScript.bInvertY = 1 - gameDataScript.bInvertY;

                PlayerPrefs.SetInt("invert y", gameDataScript.bInvertY);
            }
        }
    }
}
