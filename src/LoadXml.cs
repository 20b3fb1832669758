/*
 * Chooses a road layout file and a random line from it, based on how far MainLogic reports the run
 * has gone. It then stores that line, split on '$', in mapInfo. Flags on MainLogic can override
 * the choice: item creation, autorun or first run, and the guide. Load returns the file name it
 * used.
 */
using UnityEngine;
using System.IO;

public class LoadXml : MonoBehaviour {
    private string _FileLocation = null;
    /// <summary>
    /// Line counts per layout file: index 0 for "1", 1 for "2", 2 for "short" and 3 for "item".
    /// Random.Range with int bounds excludes the upper bound, so a row is picked from 0 to count-1.
    /// </summary>
    private int[] aMapNum = {17,16,14,6};
    public string[] cellInfo;
    public string[] mapInfo = null;

    public GameObject mainLogic;
    public MainLogic MainLogicScript;

    /// <summary>
    /// Next guide file number, from 1 to 13.
    /// </summary>
    private int uGuideCount = 1;

    public void Start () {
        mainLogic = GameObject.Find("/MainLogic");
        MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));

        _FileLocation = Application.dataPath;
    }

    public void Update () {
    }

    public string Load()
    {
        int uDistanceScale = 1;
        string loadWay = string.Empty;


        int blockR = UnityEngine.Random.Range(0,2);

        int iR = 0;

        // Distance bands of 1000 pick the file. For example, 3500 gives "2" with iR from 0 to 15.
        if(MainLogicScript.uRunDistance < 1000*uDistanceScale) {
            iR = UnityEngine.Random.Range(0,aMapNum[0]);
            loadWay = "1"; 
        } else if(MainLogicScript.uRunDistance < 2000*uDistanceScale) {
            iR = UnityEngine.Random.Range(0,aMapNum[1]);
            loadWay = "2"; 
        } else if(MainLogicScript.uRunDistance < 3000*uDistanceScale) {
            iR = UnityEngine.Random.Range(0,aMapNum[2]);
            loadWay = "short"; 
        } else if(MainLogicScript.uRunDistance < 4000*uDistanceScale) {

            iR = UnityEngine.Random.Range(0,aMapNum[1]);
            loadWay = "2"; 
        } else if(MainLogicScript.uRunDistance < 5000*uDistanceScale) {

            iR = UnityEngine.Random.Range(0,aMapNum[0]);
            loadWay = "1";
        } else if(MainLogicScript.uRunDistance < 6000*uDistanceScale) {
            iR = UnityEngine.Random.Range(0,aMapNum[2]);
            loadWay = "short"; 
        } else if(MainLogicScript.uRunDistance < 7000*uDistanceScale) {
            // From 6000 to 6999, "1" and "2" are each chosen half the time.
            int random = UnityEngine.Random.Range(0,2);
            if(random == 0) {
                iR = UnityEngine.Random.Range(0,aMapNum[0]);
                loadWay = "1";
            } else {
                iR = UnityEngine.Random.Range(0,aMapNum[1]);
                loadWay = "2";
            }
        } else if(MainLogicScript.uRunDistance < 10000*uDistanceScale) {
            // From 7000 to 9999, the three files each have a one-in-three chance. From 10000 on,
            // only "short" is used.
            int random = UnityEngine.Random.Range(0,3);
            if(random == 0) {
                iR = UnityEngine.Random.Range(0,aMapNum[0]);
                loadWay = "1";
            } else if( random == 1){
                iR = UnityEngine.Random.Range(0,aMapNum[1]);
                loadWay = "2";
            }else{
                iR = UnityEngine.Random.Range(0,aMapNum[2]);
                loadWay = "short";
            }
        } else {
            iR = UnityEngine.Random.Range(0,aMapNum[2]);
            loadWay = "short"; 
        }


        // The item request is consumed here even if an autorun or guide override below replaces
        // the file.
        if(MainLogicScript.bCreateItem) {
            MainLogicScript.bCreateItem = false;
            MainLogicScript.bReadyToCreateItem = true;
            loadWay = "item";
            iR = UnityEngine.Random.Range(0,aMapNum[3]);
        }

        if(MainLogicScript.bUIAutoMove || MainLogicScript.bFirstRun) {
            loadWay = "autorun";
            iR = 0;
        }

        // The guide wins over all other choices and loads "guide/1" to "guide/13" in turn. After
        // the 13th, the count reaches 14 and bGuideGame is cleared.
        if(MainLogicScript.bGuideGame) {
            loadWay = "guide/"+uGuideCount;
            iR = 0;
            uGuideCount ++;

            if(uGuideCount > 13) {
                MainLogicScript.bGuideGame = false;
            }
        }

        TextAsset t = (TextAsset)Resources.Load("RoadData/"+loadWay, typeof(TextAsset));
        if(t == null) Debug.Log("load resource failed!");
        StringReader sr = new StringReader(t.text);
        string sLine = null;
        // Only the first 20 lines are read. If iR is 20 or more, mapInfo keeps the previous
        // layout.
        for (int i = 0; i < 20 ; i++) {
            sLine = sr.ReadLine();
            if(i == iR) {
                mapInfo = sLine.Split('$');
                break;
            }
        }
        sr.Close();
        
        return loadWay;
    }
}
