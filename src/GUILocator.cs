/*
 * Draws a scrollable list of landmark names with hover highlighting and click selection, plus two
 * buttons that act on the selected row: one moves the player to a FastTravel point, the other
 * passes the selection to GUIManager. The first instance persists across scene loads, and its
 * Awake starts initComponents, which waits for XMLParser, then reads the landmark count from
 * SettingsConfig and sizes the scroll content. displayLocatorContent uses GUI and Event.current,
 * so it must run inside an OnGUI pass. Row rectangles are cached in Rects while drawing and reused
 * for hit testing, and _currentLandmark carries the clicked row to the buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUILocator : MonoBehaviour {

    public List<string> landmarks = new List<string>();
    /// <summary>
    /// Row rectangles in scroll-content coordinates, appended during drawing until there are
    /// landmarkLength of them; index i matches landmarks[i].
    /// </summary>
    public List<Rect> Rects = new List<Rect>();
    public int landmarkLength;
    public int loadLocatorImagesCounter;
    public bool loadLandmarkNames;
    public bool loadLocatorImages;
    public Texture2D[] images;
    /// <summary>
    /// Index of the clicked row; teleport uses it as a TravelPoints index, and it returns to 0
    /// after either button is pressed.
    /// </summary>
    public int _currentLandmark;

    public Vector2 scrollViewVector = Vector2.zero;
    public float height;

    public GUIStyle gui;
    public GUIStyle scrollbar;
    public Texture2D tmpImg;
    public Texture2D tmpImg2;

    public Texture2D locatorTextureNormal;
    public Texture2D locatorTextureHover;

    [SerializeField]
    private GameObject player;

    private static GUILocator _instance;
    public int _locatorCurrentIndex;

    public static GUILocator instance {
        get {
            // Falls back to finding the scene's GUILocator when Awake has not set one yet; a scene
            // without one makes the gameObject access throw.
            if (_instance == null) {
                _instance = FindObjectOfType<GUILocator>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        // The first instance becomes the singleton; any later copy destroys its own GameObject.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
            {
                Destroy(gameObject);
            }
        }
        height = 0f;
        StartCoroutine(initComponents());
    }

    void Update()
    {

        // Both values are set to 0 in initComponents, so this holds from the first Update after
        // that reset.
        if (loadLocatorImagesCounter == landmarkLength){
            loadLocatorImages = true;
        }

    }


    public IEnumerator initComponents()
    {
        landmarkLength = 0;
        loadLocatorImagesCounter = 0;
        loadLandmarkNames = false;
        loadLocatorImages = false;
        _locatorCurrentIndex = 0;
        _currentLandmark = 0;
        // Checks once per frame; LandmarkCount is read only after XMLParser reports loadXML.
        while (!(XMLParser.instance.loadXML))
        {
            yield return null;
        }
        landmarkLength = SettingsConfig.instance.LandmarkCount;
        loadLandmarkNames = true;

        // Adds 32 per landmark to match rowSpacing below, so 10 landmarks give 320 pixels of
        // scrollable content.
        for (int i = 0; i < landmarkLength; ++i)
        {
            height += 32f;

        }
    }

    public void displayLocatorContent()
    {
        // For a 1600-wide screen: sixteenth is 100 and eighth is 200, so the view is 1480 wide and
        // 800 - 200 - 150 = 450 high.
        float width = Screen.width;
        float halfWidth = width / 2;
        float quarterWidth = halfWidth / 2;

        float eighthWidth = quarterWidth / 2;
        float sixteenthWidth = eighthWidth / 2;
        float rowHeight = 30f;

        float rowSpacing = 32;

        scrollViewVector = GUI.BeginScrollView(new Rect(50, 190, width - sixteenthWidth - 20, halfWidth - eighthWidth - 150), scrollViewVector, new Rect(0, 0, 0, height));
        int count = 0;
        // The first pass draws each row normally at y = 32 * count, leaving a 2-pixel gap under
        // each 30-high row.
        foreach (string landmark in landmarks)
        {

            Rect rect = new Rect(0, rowSpacing * count, 330, rowHeight);
            GUI.DrawTexture(rect, locatorTextureNormal);
            GUIManager.instance.printText(rect, landmark, gui);
            if (instance.Rects.Count < landmarkLength)
            {
                Rects.Add(rect);
            }

            ++count;

        }
        // The second pass hit-tests the mouse against the cached Rects in scroll coordinates and
        // overdraws the hovered row with the hover texture. A left click selects that row;
        // landmarks must not outnumber Rects, or the index goes out of range.
        int count2 = 0;
        foreach (string landmark in landmarks)
        {
            if (Rects[count2].Contains(Event.current.mousePosition))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    GUIManager.instance.indexLocatorImg = count2;
                    _currentLandmark = count2;
                }
                GUI.DrawTexture(Rects[count2], locatorTextureHover);
                GUIManager.instance.printText(Rects[count2], landmark, gui);
            }

            ++count2;


        }
        // Ending the scroll view first places the buttons in screen coordinates rather than scroll
        // coordinates.
        GUI.EndScrollView();
        displayLocatorButtons();
    }

    private void displayLocatorButtons()
    {
        // Fixed pixel positions that do not scale with the screen; each hover rect equals its
        // button rect.
        Rect btnFastTravel = new Rect(435, 460, 54, 54);
        Rect lblFastTravel = new Rect(500, 464, 100, 45);
        Rect btnFastTravelHover = new Rect(435, 460, 54, 54);

        Rect btnShowLandmark = new Rect(715, 460, 54, 54);
        Rect lblShowLandmark = new Rect(780, 464, 100, 45);
        Rect btnShowLandmarkHover = new Rect(715, 460, 54, 54);

        GUI.DrawTexture(btnFastTravel, GUIManager.instance.btnSettingsExit);
        GUI.DrawTexture(btnShowLandmark, GUIManager.instance.btnSettingsExit);

        GUIManager.instance.printText(lblFastTravel, "Fast Travel", GUIManager.instance.settingsBtnAllDescStyle);
        GUIManager.instance.printText(lblShowLandmark, "Show in Minimap", GUIManager.instance.settingsBtnAllDescStyle);

        // The label area counts as part of the button; a press acts once, while plain hovering
        // only draws the hover texture.
        if (btnFastTravel.Contains(Event.current.mousePosition) || lblFastTravel.Contains(Event.current.mousePosition))
        {
            if (Event.current.type == EventType.MouseDown)
            {
                teleport();
                GUIManager.instance.goBackfunctions();
                instance.scrollViewVector = Vector2.zero;
                _currentLandmark = 0;
            }
            else
            {
                GUI.DrawTexture(btnFastTravelHover, GUIManager.instance.btnExitHover);
            }
            GUIManager.instance.enableBottomDescription(false);
            if (!GUIManager.instance.isBottomDescription)
            {
                GUIManager.instance.changeBottomDescription("teleport to landmark fast!!!!.", GUIManager.instance.bottomDescriptionStyle);
            }
        }

        if (btnShowLandmark.Contains(Event.current.mousePosition) || lblShowLandmark.Contains(Event.current.mousePosition))
        {
            if (Event.current.type == EventType.MouseDown)
            {
                // GUIManager receives the selection plus one, so row 0 is sent as 1.
                GUIManager.instance._locatorCurrentIndex = _currentLandmark + 1;
                GUIManager.instance.goBackfunctions();
                instance.scrollViewVector = Vector2.zero;
                _currentLandmark = 0;
            }
            else
            {
                GUI.DrawTexture(btnShowLandmarkHover, GUIManager.instance.btnExitHover);
            }
            GUIManager.instance.enableBottomDescription(false);
            if (!GUIManager.instance.isBottomDescription)
            {
                GUIManager.instance.changeBottomDescription("show landmark in the minimap.", GUIManager.instance.bottomDescriptionStyle);
            }
        }
    }

    private void teleport()
    {
        // TravelPoints must be in the same order as landmarks, since both are indexed by
        // _currentLandmark.
        player.transform.position = FastTravel.instance.TravelPoints[_currentLandmark].transform.position;
    }

}
