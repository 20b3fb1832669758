/*
 * Runs the pause screen. Start sets up the three pause buttons for hit testing and builds three
 * rows of eight digit objects under the pause group. Unless a stored flag is set, it also asks the
 * Android side to show an ad. On the first LateUpdate the rows are filled from MainLogic's run
 * distance and score and from GameData's coin count, each split into eight decimal digits. Every
 * LateUpdate first checks for a left mouse release over the resume, main menu or new game button,
 * and each of these sets Time.timeScale back to 1 before leaving the pause state.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_pause : MonoBehaviour
{
    /// <summary>
    /// Found on the root MainLogic object in Start; it supplies the distance, the score, the
    /// background music, the countdown slot and the package name used for the Java class.
    /// </summary>
    private MainLogic MainLogicScript;
    private GameObject player;
    public GameObject CountDownNumPrefer;
    public bool bStartUiAnimation = false;
    private GameObject[] asDistanceNum = null;
    private GameObject[] asScoreNum = null;
    private GameObject[] asWaterNum = null;
    /// <summary>
    /// Has ten slots, but Start fills only indices 0 to 7 and the setters read only those.
    /// </summary>
    private Number3D[] aDistanceNumScript = new Number3D[10];
    private Number3D[] aScoreNumScript = new Number3D[10];
    private Number3D[] aWaterNumScript = new Number3D[10];
    /// <summary>
    /// Stays false until the first LateUpdate has written the three numbers, so the digits are set
    /// once rather than every frame.
    /// </summary>
    private bool bSetted = false;
    /// <summary>
    /// Used for the score and distance rows; num_glod_prefab is used for the coin row. Both prefabs
    /// need a Number3D component, because Start reads it from every copy.
    /// </summary>
    public GameObject num_prefab;
    public GameObject num_glod_prefab;
    private GameData gameDataScript;

    // Use this for initialization
    public void Start()
    {
        // A leading slash makes Find match only root objects; if the object is missing, obj is
        // null and the next line throws.
        GameObject obj = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)obj.GetComponent(typeof(MainLogic));

        // The shared GameData object is an instantiated copy, so it carries Unity's "(Clone)"
        // suffix and must be looked up under that name.
        obj = GameObject.Find("/GameData(Clone)");
        gameDataScript = (GameData)obj.GetComponent(typeof(GameData));

        player = GameObject.Find("/Player");

        GameObject btn = GameObject.Find("/UI_pause/Group/UI_Pause_2D_main_menu_btn");
        // Adds the button3D script by name, and the loop gives each child a MeshCollider so the
        // button has collider geometry.
        btn.AddComponent("button3D");
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_pause/Group/UI_Pause_2D_new_game_btn");
        btn.AddComponent("button3D");
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        btn = GameObject.Find("/UI_pause/Group/UI_Pause_2D_resume_btn");
        btn.AddComponent("button3D");
        foreach (Transform child in btn.transform)
            child.gameObject.AddComponent("MeshCollider");

        asDistanceNum = new GameObject[8];
        asScoreNum = new GameObject[8];
        asWaterNum = new GameObject[8];

        GameObject group = GameObject.Find("/UI_pause/Group");
        // Each pass builds one digit of each row, with i = 0 as the leftmost and most significant
        // digit.
        for (int i=0; (i<8); i++)
        {
            Quaternion quaRotation = new Quaternion();
            // The world position passed to Instantiate lasts only until the object is parented;
            // the localPosition writes below replace it.
            asScoreNum[i] = (GameObject)GameObject.Instantiate(num_prefab, new Vector3(i * 0.1f, 0, -0.03f), quaRotation);
            asScoreNum[i].transform.parent = group.transform;
            Vector3 position = asScoreNum[i].transform.localPosition;
            // Score and distance digits step 0.017 from x = -0.06, so i = 7 lands at 0.059. The
            // score row sits at y 0.185 and the distance row at y 0.09.
            position.x = -0.06f + i * 0.017f;
            asScoreNum[i].transform.localPosition = position;
            position = asScoreNum[i].transform.localPosition;
            position.y = 0.185f;
            asScoreNum[i].transform.localPosition = position;
            position = asScoreNum[i].transform.localPosition;
            position.z = -0.025f;
            asScoreNum[i].transform.localPosition = position;
            asScoreNum[i].transform.localEulerAngles = new Vector3(0, 0, 0);
            aScoreNumScript[i] = (Number3D)asScoreNum[i].GetComponent(typeof(Number3D));


            asDistanceNum[i] = (GameObject)GameObject.Instantiate(num_prefab, new Vector3(i * 0.1f, 0, -0.03f), quaRotation);
            asDistanceNum[i].transform.parent = group.transform;
            position = asDistanceNum[i].transform.localPosition;
            position.x = -0.06f + i * 0.017f;
            asDistanceNum[i].transform.localPosition = position;
            position = asDistanceNum[i].transform.localPosition;
            position.y = 0.09f;
            asDistanceNum[i].transform.localPosition = position;
            position = asDistanceNum[i].transform.localPosition;
            position.z = -0.025f;
            asDistanceNum[i].transform.localPosition = position;
            asDistanceNum[i].transform.localEulerAngles = new Vector3(0, 0, 0);
            aDistanceNumScript[i] = (Number3D)asDistanceNum[i].GetComponent(typeof(Number3D));

            asWaterNum[i] = (GameObject)GameObject.Instantiate(num_glod_prefab, new Vector3(i * 0.1f, 0, -0.03f), quaRotation);
            asWaterNum[i].transform.parent = group.transform;
            position = asWaterNum[i].transform.localPosition;
            // Coin digits are spaced wider, at 0.02 from x = -0.07, so i = 7 lands at 0.07, on a
            // row at y -0.01.
            position.x = -0.07f + i * 0.02f;
            asWaterNum[i].transform.localPosition = position;
            position = asWaterNum[i].transform.localPosition;
            position.y = -0.01f;
            asWaterNum[i].transform.localPosition = position;
            position = asWaterNum[i].transform.localPosition;
            position.z = -0.025f;
            asWaterNum[i].transform.localPosition = position;
            asWaterNum[i].transform.localEulerAngles = new Vector3(0, 0, 0);
            aWaterNumScript[i] = (Number3D)asWaterNum[i].GetComponent(typeof(Number3D));
        }

        // The ad is requested only when the stored int under "killad" is 0, which includes a
        // missing key. The static Java call needs the Android runtime.
        if (PlayerPrefs.GetInt("killad", 0) == 0)
        {
            AndroidJavaClass jc = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
            jc.CallStatic("showAd");
        }
    }

    public void LateUpdate()
    {
        // Input is handled before the digits are set. Destroy from the resume button takes effect
        // at the end of the frame, so the rest of this method still runs.
        onUIEvent();

        if (bSetted == false)
        {

            setDistanceNum(MainLogicScript.uRunDistance);
            setScoreNum((int)MainLogicScript.uGameScore);
            setWaterNum(gameDataScript.uGetCoinNum);
            bSetted = true;
        }
    }

    public void onUIEvent()
    {
        // Runs only on the frame the left button is released. All three buttons are tested in turn
        // against the same release position.
        if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            GameObject btn = null;
            button3D btnScript = null;

            btn = GameObject.Find("UI_pause/Group/UI_Pause_2D_resume_btn");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            // btn is tested for null only after GetComponent has already used it, so a missing
            // button throws before this check.
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                RenderSettings.ambientLight = Color.white;
                // Resuming spawns a countdown object at the origin, stores it on MainLogic and
                // starts its count at 4.
                MainLogicScript.sCountDownNum = (GameObject)GameObject.Instantiate(CountDownNumPrefer, new Vector3(0, 0, 0), new Quaternion());
                CountDownNum script = (CountDownNum)MainLogicScript.sCountDownNum.GetComponent(typeof(CountDownNum));
                script.fCountDownCount = 4;


                // Setting the time scale back to 1 undoes the pause before this screen is removed.
                Time.timeScale = 1;
                Destroy(this.gameObject);

                // Background music restarts only when the stored music setting is on.
                if (gameDataScript.bMusic == 1)
                    MainLogicScript.bgmusic.audio.Play();

                AndroidJavaClass jc = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
                jc.CallStatic("hideAd");
            }

            btn = GameObject.Find("UI_pause/Group/UI_Pause_2D_main_menu_btn");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                Time.timeScale = 1;

                GameObject obj = GameObject.Find("/GameData(Clone)");
                GameData dataScript = (GameData)obj.GetComponent(typeof(GameData));
                // Going to the main menu leaves state 0 and a restart request on GameData before
                // the loading scene is opened.
                dataScript.uGameState = 0;
                dataScript.bRestartGame = true;

                Application.LoadLevel("UI_loading");
            }

            btn = GameObject.Find("UI_pause/Group/UI_Pause_2D_new_game_btn");
            btnScript = (button3D)btn.GetComponent(typeof(button3D));
            if (btn != null && btnScript.release(UnityEngine.Input.mousePosition))
            {
                Time.timeScale = 1;

                GameObject obj = GameObject.Find("/GameData(Clone)");
                GameData dataScript = (GameData)obj.GetComponent(typeof(GameData));
                // A new game sets state 1 and does not set bRestartGame.
                dataScript.uGameState = 1;

                Application.LoadLevel("UI_loading");

                AndroidJavaClass jc = new AndroidJavaClass(MainLogicScript.sPackageName + ".Escape2012Activity");
                jc.CallStatic("hideAd");
            }
        }
    }

    /// <summary>
    /// Splits uNum into eight decimal digits, most significant first, by dividing by falling powers
    /// of ten. For example, 1234567 gives 0,1,2,3,4,5,6,7. A value above 99,999,999 leaves more
    /// than one digit in slot 0, so 123456789 puts 12 there. Negative input gives negative digits,
    /// because C# division truncates toward zero.
    /// </summary>
    public void setDistanceNum(int uNum)
    {

        int[] array = new int[8];

        array[0] = uNum / 10000000;
        array[1] = (uNum % 10000000) / 1000000;
        array[2] = (uNum % 1000000) / 100000;
        array[3] = (uNum % 100000) / 10000;
        array[4] = (uNum % 10000) / 1000;
        array[5] = (uNum %1000) / 100;
        array[6] = (uNum %100) / 10;
        array[7] = (uNum % 10) / 1;

        for (int i = 0; i < 8; i++)
        {
            // Slot i goes to the object at index i, so slot 0 is shown leftmost.
            aDistanceNumScript[i].setFrame(array[i]);
        }
    }

    /// <summary>
    /// Uses the same eight-digit split as setDistanceNum.
    /// </summary>
    public void setScoreNum(int uNum)
    {
        int[] array = new int[8];

        array[0] = uNum / 10000000;
        array[1] = (uNum % 10000000) / 1000000;
        array[2] = (uNum % 1000000) / 100000;
        array[3] = (uNum % 100000) / 10000;
        array[4] = (uNum % 10000) / 1000;
        array[5] = (uNum % 1000) / 100;
        array[6] = (uNum % 100) / 10;
        array[7] = (uNum % 10) / 1;

        for (int i = 0; i < 8; i++)
        {
            aScoreNumScript[i].setFrame(array[i]);
        }
    }

    /// <summary>
    /// Uses the same eight-digit split as setDistanceNum and feeds the coin row.
    /// </summary>
    public void setWaterNum(int uNum)
    {
        int[] array = new int[8];

        array[0] = uNum / 10000000;
        array[1] = (uNum % 10000000) / 1000000;
        array[2] = (uNum % 1000000) / 100000;
        array[3] = (uNum % 100000) / 10000;
        array[4] = (uNum % 10000) / 1000;
        array[5] = (uNum % 1000) / 100;
        array[6] = (uNum % 100) / 10;
        array[7] = (uNum % 10) / 1;

        for (int i = 0; i < 8; i++)
        {
            aWaterNumScript[i].setFrame(array[i]);
        }
    }
}
