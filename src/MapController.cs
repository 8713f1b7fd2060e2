/*
 * Runs a map-selection screen. The arrow keys move a current index through maps and wrap at both
 * ends, Enter presses the play button, and SelectMap shows that map's image, localized name and
 * figures. A map is open once Stats.Level reaches its needLevel minus one. For an open map the
 * play button loads its scene and TrainSpawnManager.currentSpawner is set; for a locked map the
 * button shows the required level and has no listener. ChangeSelected then redraws the row of
 * marker buttons, which must match maps index for index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapController : MonoBehaviour
{
    public Map[] maps;
    public MapSelectedBtn[] selectedBtn;
    public Button playBtn;

    public Color activeColor;
    public Color lockedColor;

    public Text name;
    public Text distance;
    public Text station;
    public Text passangers;

    /// <summary>
    /// This index is kept across disables, so reopening the screen shows the last map again.
    /// </summary>
    int curentMap = 0;

    void OnEnable()
    {
        SelectMap(curentMap);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            NextMap();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PreviosMap();
        }

        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            CurentSelectClick();
        }
    }

    public void CurentSelectClick()
    {
        // Enter reuses whatever listener SelectMap last put on the play button, so for a locked
        // map nothing happens.
        playBtn.onClick.Invoke();
    }


    public void NextMap()
    {
        // Moves forward with wrap-around: with 3 maps, index 2 goes to 0.
        if(curentMap < maps.Length - 1 )
        {
            curentMap++;
        }
        else
        {
            curentMap = 0;
        }
        SelectMap(curentMap);
    }

    public void PreviosMap()
    {
        // Moves backward with wrap-around: from 0 it goes to the last index, which is 2 with 3
        // maps.
        if(curentMap == 0)
        {
            curentMap = maps.Length -1;
        }
        else
        {
            curentMap--;
        }
        SelectMap(curentMap);
    }

    public void SelectMap(int mapNum)
    {
        // Hides every map image first, so only the chosen one stays visible.
        foreach(Map map in maps)
        {
            map.img.SetActive(false);
        }

        maps[mapNum].img.SetActive(true);

        // The key is wrapped in square brackets before lookup, the same form used for
        // "[select_sr]" and "[block]" below.
        name.text = Localizator.Localize("[" + maps[mapNum].nameKey + "]");
        distance.text = maps[mapNum].distance.ToString();
        station.text = maps[mapNum].station.ToString();
        passangers.text = maps[mapNum].passangers.ToString();


        if (CheckOpened(mapNum))
        {
            playBtn.image.color = activeColor;
            playBtn.GetComponentInChildren<Text>().text = Localizator.Localize("[select_sr]");
            playBtn.GetComponentInChildren<Text>().color = Color.black;
            // Listeners are cleared before one is added, so selecting a map again does not stack
            // several scene loads on one click.
            playBtn.onClick.RemoveAllListeners();
            // The lambda captures mapNum, so the click loads the scene of the map that was shown
            // when the listener was added.
            playBtn.onClick.AddListener(() => CustomLevelLoader.LoadLevel(maps[mapNum].sceneName));
            TrainSpawnManager.currentSpawner = mapNum;
        }
        else
        {
            playBtn.image.color = lockedColor;
            // The localized "[block]" text serves as a format string with needLevel in {0}, and
            // the result goes through Localize again.
            playBtn.GetComponentInChildren<Text>().text = Localizator.Localize(string.Format(Localizator.Localize("[block]"), maps[mapNum].needLevel));
            playBtn.GetComponentInChildren<Text>().color = Color.white;
            playBtn.onClick.RemoveAllListeners();
        }

        ChangeSelected(mapNum);

    }

    void ChangeSelected(int mapNum)
    {
        // The first pass gives each marker its open or closed look from its own unlock state.
        for(int i = 0; i < selectedBtn.Length; i++)
        {
            if(CheckOpened(i))
            {
                selectedBtn[i].closedImg.enabled = false;
                selectedBtn[i].selectedImg.enabled = false;
                selectedBtn[i].openImg.enabled = true;
            }
            else
            {
                selectedBtn[i].closedImg.enabled = true;
                selectedBtn[i].selectedImg.enabled = false;
                selectedBtn[i].closedImg.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // The second pass clears every selection mark and closed-image scale, so only the current
        // map is highlighted next.
        foreach(MapSelectedBtn bn in selectedBtn)
        {
            bn.selectedImg.enabled = false;
            bn.closedImg.transform.localScale = new Vector3(1, 1, 1);
        }


        // An open current map shows its selection image; a locked current map instead has its
        // closed image enlarged to 1.3.
        if (CheckOpened(mapNum))
        {
            selectedBtn[mapNum].selectedImg.enabled = true;
        }
        else
        {
            selectedBtn[mapNum].closedImg.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        }
    }

    bool CheckOpened (int mapNum)
    {
        // A map is open when Stats.Level >= needLevel - 1. For example, needLevel 3 opens at level
        // 2, and needLevel 0 or 1 is open from level 0.
        if(Stats.Level >= maps[mapNum].needLevel - 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    [System.Serializable]
    public class Map
    {
        /// <summary>
        /// Inspector data for one map: its preview object, name key, the figures shown, its unlock
        /// level and the scene to load.
        /// </summary>
        public GameObject img;

        public string nameKey;
        public int distance;
        public int station;
        public int passangers;

        public int needLevel;

        public string sceneName;
    }

    [System.Serializable]
    public class MapSelectedBtn
    {
        /// <summary>
        /// One marker per map index, holding the images for its open, closed and selected looks.
        /// </summary>
        public Image openImg;
        public Image closedImg;
        public Image selectedImg;
    }
}
