/*
 * Drives the level-select screen: Start finds its buttons, lays out 180 level buttons from
 * GameData positions and star counts, scrolls to the last open level, places the cloud lock over
 * the next locked group and then runs the tutorial checks. Clicks come back through ButtonScript
 * components whose Parent and FunctionName point at methods here, so the level, close, play,
 * lock-cloud and OK handlers are reached only by those method-name strings. Every frame Update
 * redraws the cash, coin, stamina and star counters and runs the five-minute stamina timer against
 * GameData.PowerTime. Picking a level fills the start panel from GameData tables, and Play spends
 * 3 stamina, saves and loads the game scene a second later. GameData is the shared state
 * throughout, and LevelBtn, filled by ViewLevelButton, must exist before ScrollectView and
 * Tutorial read it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelSceneController : MonoBehaviour,IDragHandler,IEndDragHandler { 

    public GameObject LevelBtnParent;
    public GameObject Scrollect;
    public GameObject UpgradePanel;
    public GameObject TopCoinPanel;
    public GameObject TotalStarView;
    public GameObject StartLevelPanel;
    public GameObject PowerTimePanel;
    public GameObject ScrollLockPan;
    public GameObject LockExplainPan;
    public GameObject TutorialPanel;

    /// <summary>
    /// Count of level buttons built; it must not exceed the 180 slots of LevelBtn, nor the lengths
    /// of GameData.LevelStars and LevelBtnPos that ViewLevelButton indexes.
    /// </summary>
    private int m_Levelindex = 180;
    /// <summary>
    /// Index i holds the button of level i+1; ScrollectView and Tutorial read it, so Start fills it
    /// before calling them.
    /// </summary>
    private GameObject[] LevelBtn = new GameObject[180];
    /// <summary>
    /// Digit sprites for the start panel's level number, loaded once in Start.
    /// </summary>
    private Sprite[] LvNumSprite;
    private GameObject B_Achievement, B_Material;
    private GameObject B_Kitchen, B_Setting, B_Moregame, B_Freegame;
    /// <summary>
    /// Time left until the next stamina point, recomputed every frame in Update.
    /// </summary>
    private System.TimeSpan LeftPowertime;

    /// <summary>
    /// The start panel's Start button, stored by InitStartLevelPanel for the LevelStartBtn tutorial
    /// step.
    /// </summary>
    private GameObject TutBtnObject;

    
    // Use this for initialization
    void Start()
    {
        // Audio is enabled only when GameData.MusicFlag is set; Play is called either way.
        GetComponent<AudioSource>().enabled = GameData.MusicFlag;
        GetComponent<AudioSource>().Play();

        LockExplainPan.SetActive(false);
        ScrollLockPan.SetActive(false);

        LvNumSprite = Resources.LoadAll<Sprite>("numFont/level_num_0");

        // The menu buttons must be found here before InitDlgWithLanguage and SetButtonMethod use
        // them.
        B_Achievement = transform.FindChild("AchievementBtn").gameObject;
        B_Material = transform.FindChild("MaterialUpgradeBtn").gameObject;
        TutorialPanel.SetActive(false);
        B_Setting = transform.FindChild("SettingBtn").gameObject;
        B_Freegame = transform.FindChild("FreeBtn").gameObject;
        B_Kitchen = transform.FindChild("KitchenUpgradeBtn").gameObject;
        B_Moregame = transform.FindChild("MoregameBtn").gameObject;
        
        // Replaces whatever the inspector held with the child of the same name, which ViewCoinData
        // then fills.
        TotalStarView = transform.FindChild("TotalStarView").gameObject;

        UpgradePanel.SetActive(false);
        StartLevelPanel.SetActive(false);
        PowerTimePanel.SetActive(false);

        // The order matters: ViewLevelButton fills LevelBtn, which ScrollectView uses to center
        // the last open level and Tutorial uses for the Welcome step; ViewUpgradeStatus may open
        // the upgrade panel, so it runs after the buttons are wired.
        InitDlgWithLanguage();
        SetButtonMethod();
        ViewLevelButton(LevelBtnParent);
        ViewCoinData();

        ScrollectView();
        // In test mode no cloud lock is placed and OnEndDrag does not clamp scrolling, so every
        // level can be reached.
        if (!GameData.TestMode)
            LockPanView();
        ViewUpgradeStatus(); 
        Tutorial();
    }

    /// <summary>
    /// 드래그 조절..ㅠ.ㅠ.ㅠ.
    /// </summary>
    /// <param name="eventdata"></param>
    public void OnDrag(PointerEventData eventdata)
    {
    }
    /// <summary>
    /// The empty OnDrag above is still needed: the event system picks the drag target by its
    /// IDragHandler, and only that target receives OnEndDrag. After a drag this keeps the content
    /// from being pulled further than a third of a canvas height past the lock pan. Both movepos.y
    /// and lockpos.y add half the content height, so they compare on one scale. Example: content
    /// height 4000, lock pan at y 1000 and canvas height 1200 give lockpos.y = 1000 + 2000 + 400 =
    /// 3400.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (GameData.TestMode)
            return;

        Vector2 size = Scrollect.GetComponent<RectTransform>().sizeDelta;
        
        Vector3 movepos = new Vector3(0, size.y / 2, 0) - Scrollect.GetComponent<RectTransform>().localPosition;
        Vector3 lockpos = ScrollLockPan.GetComponent<RectTransform>().localPosition + new Vector3(0, size.y / 2 + GameData.Can_Size.y / 3, 0);

        if (movepos.y <= lockpos.y)
            return;
        // Snaps the content back so movepos.y equals lockpos.y. With the numbers above, a content
        // y of -1600 gives movepos.y 3600 > 3400 and is reset to 2000 - 3400 = -1400. The x
        // position is reset to 0 too.
        Scrollect.GetComponent<RectTransform>().localPosition = new Vector3(0, size.y / 2, 0) - new Vector3(0, lockpos.y, 0);
    }
    
    /// <summary>
    /// m_Upgrade Item count View;
    /// </summary>
    public void ViewUpgradeStatus()
    {
        // Any open tutorial is hidden before the badges are refreshed.
        TutorialPanel.SetActive(false);
        // Each menu button's child 0 is a count badge, shown only for a positive count, with the
        // number written to its own child 0.
        if (GameData.AchievementCount <= 0)
        {
            B_Achievement.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            B_Achievement.transform.GetChild(0).gameObject.SetActive(true);
            B_Achievement.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = GameData.AchievementCount.ToString();
        }

        if(GameData.UpgradeMatCount<=0)
        {
            B_Material.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            B_Material.transform.GetChild(0).gameObject.SetActive(true);
            B_Material.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = GameData.UpgradeMatCount.ToString();
        }

        if(GameData.AchievementPanelFlag)
        {
            // The flag is cleared before the panel opens, so it is acted on once. A ButtonScript
            // carrying the values SetButtonMethod gives the Achievement button is passed straight
            // to OnButtonClick, the method that button's FunctionName names.
            GameData.AchievementPanelFlag = false;
            ButtonScript ac = new ButtonScript();
            ac.Parent = gameObject;
            ac.FunctionName = "OnButtonClick";
            ac.ButtonType = 6;
            ac.ButtonName = "Achievement";
            OnButtonClick(ac);
       
        }
        // The Material panel is requested the same way, by the level-complete dialog's menu button.
        if(GameData.MaterialPanelFlag)
        {
            GameData.MaterialPanelFlag = false;
            ButtonScript mt = new ButtonScript();
            mt.Parent = gameObject;
            mt.FunctionName = "OnButtonClick";
            mt.ButtonType = 6;
            mt.ButtonName = "Material";
            // If both flags are set, this second call hides every UpgradePanel child again before
            // asking for the Material view.
            OnButtonClick(mt);
        }
    }

    #region --UI View---
    void Update()
    {
        // Counters are redrawn every frame, so GameData changes made anywhere else show without
        // further calls.
        ViewCoinData();

        // Escape leaves for the menu scene; GetKey is true on every frame the key is held.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("MenuScene");
        }


        // Stamina regenerates one point per five minutes up to 24. LeftPowertime is five minutes
        // minus the time since GameData.PowerTime; with PowerTime 3 min 20 s ago it is 1 min 40 s,
        // shown as minutes and seconds joined by a colon.
        if (GameData.PowerCount < 24)
        {
            PowerTimePanel.SetActive(true);
            LeftPowertime = new System.TimeSpan(0, 5, 0) - System.DateTime.Now.Subtract(GameData.PowerTime);

            // More than five minutes left means PowerTime lies in the future, so the timer
            // restarts from now.
            if(LeftPowertime.TotalMinutes >5)
            {
                GameData.PowerTime = System.DateTime.Now;
            }

            if (LeftPowertime <= new System.TimeSpan(0, 0, 0))
            {
                // One point is added per expiry and the timer restarts from now, so time beyond
                // the five minutes is not carried over: after 12 minutes away the count still
                // rises by one.
                GameData.PowerCount++;
                GameData.PowerTime = System.DateTime.Now;
                ViewCoinData();
            }
            else
            {
                string str = GameData.NumberToString(LeftPowertime.Minutes) + ":" + GameData.NumberToString(LeftPowertime.Seconds);
                PowerTimeView(str);
            }
        }
        else if (GameData.PowerCount >= 24)
            PowerTimePanel.SetActive(false);
    }

    private void PowerTimeView(string timestr)
    {
        if(!PowerTimePanel.activeSelf)
            return;
        int child = PowerTimePanel.transform.FindChild("Time_num").childCount;
        // Empties Time_num before the new digits are added, so old digits never pile up.
        for (int i = 0; i < child; i++)
        {
            DestroyImmediate(PowerTimePanel.transform.FindChild("Time_num").GetChild(0).gameObject);
        }
        // SetParent keeps the object's world placement, so scale and position are reset afterwards
        // to sit at Time_num's origin.
        GameObject gameobj = GameData.NumberSprite(GameData.S_N_count_down, timestr);

        gameobj.transform.SetParent(PowerTimePanel.transform.FindChild("Time_num"));
        gameobj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        gameobj.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    public void ViewCoinData()
    {
        // TopCoinPanel's children are read by position: 0 is cash, 1 coins, 2 stamina, each with
        // its Text as child 0.
        Text cash = TopCoinPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        Text coin = TopCoinPanel.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        Text power = TopCoinPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>();
        cash.text = GameData.CashCount.ToString();
        coin.text = GameData.CoinCount.ToString();
        // Stamina is shown against its cap of 24, for example 21/24.
        power.text = GameData.PowerCount.ToString() + "/24";
        TotalStarView.transform.GetChild(0).GetComponent<Text>().text = GameData.HaveStar.ToString();

    }
    #endregion

    public void InitDlgWithLanguage()
    {
        // Picks the language variant of the free-game label from the level UI atlas: free_
        // followed by GameData.LangFileName.
        B_Freegame.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_levelui, "free_" + GameData.LangFileName);
    }

    #region ----- Init Buttons ------
    /// <summary>
    /// Each of the six menu buttons gets a ButtonScript, added only if missing, with this object as
    /// Parent, OnButtonClick as FunctionName and type 6; ButtonName is the only value that differs
    /// between them.
    /// </summary>
    private void SetButtonMethod()
    {
        if (B_Achievement.GetComponent<ButtonScript>() == null)
            B_Achievement.AddComponent<ButtonScript>();
        ButtonScript btnscript = B_Achievement.GetComponent<ButtonScript>();
        btnscript.Parent = gameObject;
        btnscript.FunctionName = "OnButtonClick";
        btnscript.ButtonType = 6;
        btnscript.ButtonName = "Achievement";


        if (B_Material.GetComponent<ButtonScript>() == null)
            B_Material.AddComponent<ButtonScript>();
        btnscript = B_Material.GetComponent<ButtonScript>();
        btnscript.Parent = gameObject;
        btnscript.FunctionName = "OnButtonClick";
        btnscript.ButtonType = 6;
        btnscript.ButtonName = "Material";

        if (B_Kitchen.GetComponent<ButtonScript>() == null)
            B_Kitchen.AddComponent<ButtonScript>();
        btnscript = B_Kitchen.GetComponent<ButtonScript>();
        btnscript.Parent = gameObject;
        btnscript.FunctionName = "OnButtonClick";
        btnscript.ButtonType = 6;
        btnscript.ButtonName = "Kitchen";

        if (B_Freegame.GetComponent<ButtonScript>() == null)
            B_Freegame.AddComponent<ButtonScript>();
        btnscript = B_Freegame.GetComponent<ButtonScript>();
        btnscript.Parent = gameObject;
        btnscript.FunctionName = "OnButtonClick";
        btnscript.ButtonType = 6;
        btnscript.ButtonName = "Freegame";

        if (B_Setting.GetComponent<ButtonScript>() == null)
            B_Setting.AddComponent<ButtonScript>();
        btnscript = B_Setting.GetComponent<ButtonScript>();
        btnscript.Parent = gameObject;
        btnscript.FunctionName = "OnButtonClick";
        btnscript.ButtonType = 6;
        btnscript.ButtonName = "Setting";


        if (B_Moregame.GetComponent<ButtonScript>() == null)
            B_Moregame.AddComponent<ButtonScript>();
        btnscript = B_Moregame.GetComponent<ButtonScript>();
        btnscript.Parent = gameObject;
        btnscript.FunctionName = "OnButtonClick";
        btnscript.ButtonType = 6;
        btnscript.ButtonName = "Moregame";
    }

    /// <summary>
    /// Shows UpgradePanel with all of its children hidden, then hands the script, and with it the
    /// ButtonName, to UpgradePanelController.ViewSelectedPanel.
    /// </summary>
    void OnButtonClick(ButtonScript _Script)
    {
        UpgradePanel.SetActive(true);
        int childnum = UpgradePanel.transform.childCount;
        for (int i = 0; i < childnum; i++)
        {
            UpgradePanel.transform.GetChild(i).gameObject.SetActive(false);
        }
        UpgradePanel.GetComponent<UpgradePanelController>().ViewSelectedPanel(_Script);
    }

    #endregion

    #region --------- LevelView -----------

    private void ViewLevelButton(GameObject m_Parent)
    {
        GameObject Prefab = Resources.Load<GameObject>("Prefabs/LevelButton");
        Rect buttonParentRect = m_Parent.GetComponent<RectTransform>().rect;
        
        // Builds one button per level from the LevelButton prefab; level i+1 uses index i of
        // GameData.LevelStars and LevelBtnPos.
        for (int i = 0; i < m_Levelindex; i++)
        {
            int stars = GameData.LevelStars[i];
            GameObject newView = Instantiate(Prefab);
            newView.transform.SetParent(m_Parent.transform);

            // The sprite name carries the star count, e.g. levelBtn_2 for a level with two stars.
            newView.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_levelbtn, "levelBtn_" + stars.ToString());
            newView.GetComponent<Image>().SetNativeSize(); 
            // Half the parent's width and height are subtracted from LevelBtnPos: in a 720 by 4000
            // parent, (360, 200) becomes (0, -1800).
            newView.GetComponent<RectTransform>().localPosition = new Vector3(GameData.LevelBtnPos[i].x - buttonParentRect.width / 2, GameData.LevelBtnPos[i].y - buttonParentRect.height / 2, 0);
            newView.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);


            newView.name = "LevelBtn_" + (i + 1).ToString();
            newView.GetComponent<Button>().enabled = true;
            newView.GetComponent<ButtonScript>().enabled = true;
            // Test mode wires every button to LevelBtnClick, locked ones included, but those still
            // get no number sprite.
            if (GameData.TestMode)
            {
                newView.GetComponent<Button>().enabled = true;
                newView.GetComponent<ButtonScript>().enabled = true;
                newView.GetComponent<ButtonScript>().Parent = gameObject;
                newView.GetComponent<ButtonScript>().FunctionName = "LevelBtnClick";
                newView.GetComponent<ButtonScript>().LevelIndex = i + 1;

                newView.GetComponent<ButtonScript>().ButtonType = 7;
            }

            // Levels 1 to LastLevelIndex are open: they call LevelBtnClick with their 1-based
            // number as ButtonType 7 and show that number. Locked buttons keep whatever their
            // prefab's ButtonScript holds.
            if (i < GameData.LastLevelIndex)
            {
                newView.GetComponent<Button>().enabled = true;
                newView.GetComponent<ButtonScript>().enabled = true;
                newView.GetComponent<ButtonScript>().Parent = gameObject;
                newView.GetComponent<ButtonScript>().FunctionName = "LevelBtnClick";
                newView.GetComponent<ButtonScript>().LevelIndex = i + 1;

                newView.GetComponent<ButtonScript>().ButtonType = 7;

                GameObject newIndex = GameData.NumberSprite(GameData.S_N_level_num, (i + 1).ToString());
                newIndex.transform.SetParent(newView.transform);
                newIndex.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                newIndex.GetComponent<RectTransform>().localPosition = new Vector3(0, -5, 0);

                // The newest open level, while it still has no stars, gets a pulsing background
                // under it.
                if(stars==0&&(i+1)==GameData.LastLevelIndex)
                {
                    GameObject LevelBtnBg = new GameObject();
                    LevelBtnBg.AddComponent<RectTransform>();
                    LevelBtnBg.AddComponent<Image>();
                    LevelBtnBg.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_levelbtn, "levelBtn_");
                    LevelBtnBg.GetComponent<Image>().SetNativeSize();
                    LevelBtnBg.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    LevelBtnBg.transform.SetParent(m_Parent.transform);
                    // Moves the background ahead of the button in sibling order, so it is drawn
                    // behind the button.
                    LevelBtnBg.transform.SetSiblingIndex(newView.transform.GetSiblingIndex()-1);
                    // Position is set after parenting so it uses the same center-based coordinates
                    // as the button.
                    LevelBtnBg.GetComponent<RectTransform>().localPosition = new Vector3(GameData.LevelBtnPos[i].x - buttonParentRect.width / 2, GameData.LevelBtnPos[i].y - buttonParentRect.height / 2, 0);
                    AddLevelBtnBgAnim(LevelBtnBg);
                }
                
            }

            LevelBtn[i] = newView;
        }
    }
    /// <summary>
    ///  Scrollect init view point.
    /// </summary>
    private void ScrollectView()
    {
        Vector2 ScrollRectSize = Scrollect.GetComponent<RectTransform>().sizeDelta;
        // LastLevelIndex is 1-based, so LastLevelIndex-1 indexes the newest open level's button;
        // it must lie between 1 and 180.
        Vector3 SelectedPos = LevelBtn[GameData.LastLevelIndex-1].GetComponent<RectTransform>().localPosition;
        Scrollect.GetComponent<RectTransform>().localPosition = boundreturnPos(ScrollRectSize, GameData.Can_Size, SelectedPos);
    }
    

    /// <summary>
    /// --------- RectSize Move Position ---------
    /// </summary>
    private Vector3 boundreturnPos(Vector2 Size, Vector2 canSize, Vector3 pos)
    {
        // Moving the content by the negated button position brings that button to the viewport's
        // center; x is pinned to 0 and y is clamped so no space beyond the content shows. Example:
        // content height 4000 and canvas height 1280 give limits of ±1360, so a button at y -1800
        // yields 1800, clamped to 1360.
        Vector3 mpos = -pos;

        float halfminH = canSize.y / 2 - Size.y / 2;
        float halfmaxH = Size.y / 2 - canSize.y / 2;

        mpos.x = 0;
        if (mpos.y > halfmaxH)
            mpos.y = halfmaxH;
        else if (mpos.y < halfminH)
        {
            mpos.y = halfminH;
        }

        return mpos;
    }
    /// <summary>
    /// LevelButton Background Animation
    /// </summary>
    /// <param name="_btn"></param>
    private void AddLevelBtnBgAnim(GameObject _btn)
    {
        // Adds an Animator if missing, loads the LevelBtnBg controller from Resources and plays
        // its LevelBtnBgScale state.
        if (_btn.GetComponent<Animator>() == null)
            _btn.AddComponent<Animator>();
        _btn.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/LevelBtnBg");

        _btn.GetComponent<Animator>().Play("LevelBtnBgScale");
    }
    #endregion

    #region -----------StartLevelPanel-------------
    /// <summary>
    /// Recall btnIndex for touch level Button.
    /// </summary>
    /// <param name="btnScript"></param>
    void LevelBtnClick(ButtonScript btnScript)
    {
        // LevelIndex is stored 1-based in GameData; InitStartLevelPanel subtracts 1 wherever it
        // indexes a table.
        GameData.LevelIndex = btnScript.LevelIndex;

        InitStartLevelPanel();
    }

    /// <summary>
    /// StartLevelPanel InitView
    /// </summary>
    void InitStartLevelPanel()
    {
        // The panel is activated before it is filled; its child 0 holds every element set below.
        GameObject Panel = StartLevelPanel.transform.GetChild(0).gameObject;
        StartLevelPanel.SetActive(true);

        Panel.transform.FindChild("Level_").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_checked, "play_level_" + GameData.LangFileName);


        Panel.transform.FindChild("Next_target").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResChecked].RESCHECK;

        Panel.transform.FindChild("StartBtn").FindChild("start_IMG").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_checked, "play_play_" + GameData.LangFileName);

        // Star image i+1 shows when the level's star count exceeds i, so two stars show images 1
        // and 2.
        for (int i = 0; i < 3; i++)
        {
            GameObject starObj = Panel.transform.FindChild("GetStarIMG_" + (i + 1).ToString()).gameObject;
            starObj.SetActive(false);

            if (i < GameData.LevelStars[GameData.LevelIndex - 1])
            {
                starObj.SetActive(true);
            }
        }

        // The next target is about a third of the level's score entry, plus one, truncated: 1000
        // gives 326.3 + 1, shown as 327.
        int next_scorevalue = (int)(0.3263f * GameData.LevelScoreNumber[GameData.LevelIndex - 1] + 1);
        Panel.transform.FindChild("Next_target_score").GetComponent<Text>().text = next_scorevalue.ToString();


        GameObject LevelNum = GameData.NumberSprite(LvNumSprite, GameData.LevelIndex.ToString());
        // Always destroys child 0 because each DestroyImmediate moves the next child down; the count
        // is read once beforehand because it shrinks.
        for (int i = 0, n = Panel.transform.FindChild("Level_num").childCount; i < n; i++)
            DestroyImmediate(Panel.transform.FindChild("Level_num").GetChild(0).gameObject);

        Panel.transform.FindChild("Level_num").GetComponent<RectTransform>().sizeDelta = LevelNum.GetComponent<RectTransform>().sizeDelta;
        // Level_num is sized to the digits and its own image made fully transparent, so only the
        // digits, scaled 1.5 times, show.
        Panel.transform.FindChild("Level_num").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        LevelNum.transform.SetParent(Panel.transform.FindChild("Level_num"));
        LevelNum.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
        LevelNum.GetComponent<RectTransform>().localPosition = Vector3.zero;

        // Close and Start reach CloseBtnClick and PlayBtnClick only through these names, so
        // renaming a handler means changing these strings too.
        GameObject closebtn = Panel.transform.FindChild("CloseBtn").gameObject;
        if (closebtn.GetComponent<ButtonScript>() == null)
            closebtn.AddComponent<ButtonScript>();
        closebtn.GetComponent<ButtonScript>().Parent = gameObject;
        closebtn.GetComponent<ButtonScript>().FunctionName = "CloseBtnClick";


        GameObject startbtn = Panel.transform.FindChild("StartBtn").gameObject;
        if (startbtn.GetComponent<ButtonScript>() == null)
            startbtn.AddComponent<ButtonScript>();
        startbtn.GetComponent<ButtonScript>().Parent = gameObject;
        startbtn.GetComponent<ButtonScript>().FunctionName = "PlayBtnClick";


        // The ramen list is rebuilt each time: the content's first child is emptied, then resized
        // to 110 units per entry with a minimum of 500, so 3 entries give 500 and 6 give 660.
        Transform noodle_scrollPan = Panel.transform.FindChild("View_RamenPanel").FindChild("Ramen_Content").GetChild(0);
        int childCount = noodle_scrollPan.childCount;
        for (int i = 0; i < childCount; i++)
        {
            DestroyImmediate(noodle_scrollPan.GetChild(0).gameObject);
        }

        childCount = GameData.LevelNoodleviewList[GameData.LevelIndex - 1].Length;
        float scrollsize = 110 * childCount;

        if (scrollsize <= 500)
            scrollsize = 500;

        noodle_scrollPan.GetComponent<RectTransform>().sizeDelta = new Vector2(scrollsize, 130);

        GameObject prebj = Resources.Load("Prefabs/LevelRamen") as GameObject;
        for (int i = 0; i < childCount; i++)
        {
            int ramenIndex = GameData.LevelNoodleviewList[GameData.LevelIndex - 1][i];

            // Index 0 entries get no picture but still count toward the width above.
            if (ramenIndex == 0)
                continue;

            string path = "Image/Addresources/public_ramen/rslm" + GameData.RamenIMGNum(ramenIndex).ToString() + "_10" + GameData.NumberToString(ramenIndex);

            GameObject ramenobj = Instantiate(prebj);
            ramenobj.transform.SetParent(noodle_scrollPan);
            ramenobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
            ramenobj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // The name is always looked up in language table 0, whatever the current language;
            // when NewNoodleView returns true for it, the entry's child 0 is hidden.
            if(GameData.NewNoodleView(GameData.LanguageYindao[0][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME[ramenIndex]))
            {
                ramenobj.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        GameData.ScaleAnimation(StartLevelPanel.transform.GetChild(0).gameObject, 0.3f, 0.6f, 1);

        // The top bar gets a temporary Animator for its move animation; destroying it after one
        // second means the next opening adds one again.
        if (TopCoinPanel.GetComponent<Animator>() == null)
            TopCoinPanel.AddComponent<Animator>();
        TopCoinPanel.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/TopCoinPanel");

        TopCoinPanel.GetComponent<Animator>().Play("TopPanelMoveAnim");
        Destroy(TopCoinPanel.GetComponent<Animator>(), 1);


        // Tutorial runs 0.6 s later and can then point its LevelStartBtn step at this Start
        // button.
        TutBtnObject = startbtn;
        Invoke("Tutorial", 0.6f);
    }

    
    #endregion


    #region ----- Tutorial -----
    /// <summary>
    /// The three checks are independent and share one TutorialPanel, so when more than one matches,
    /// the later one overwrites the panel's settings and calls InitTutorialPanel again.
    /// </summary>
    void Tutorial()
    {
        // Welcome shows only while LastLevelIndex is 1 and points at level 1's button.
        if(GameData.TutorialFlag("Welcome")==false&&GameData.LastLevelIndex==1)
        {
            TutorialPanel.SetActive(true);
            TutorialPanel.GetComponent<TutorialController>().TutName = "Welcome";
            TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = LevelBtn[0];
            TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = LevelBtn[0].GetComponent<ButtonScript>();
            TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
        }

        // This step uses TutBtnObject, which InitStartLevelPanel sets just before it invokes this
        // method.
        if(GameData.LevelIndex ==1 && GameData.TutorialFlag("Welcome")&&!GameData.TutorialFlag("LevelStartBtn"))
        {
            TutorialPanel.SetActive(true);
            TutorialPanel.GetComponent<TutorialController>().TutName = "LevelStartBtn";
            TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = TutBtnObject;
            TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = TutBtnObject.GetComponent<ButtonScript>();
            TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
        }
        // Once NewItem1 is done, the next step points at the kitchen upgrade button.
        if(GameData.TutorialFlag("NewItem1")&&!GameData.TutorialFlag("NewItem2"))
        {
            TutorialPanel.SetActive(true);
            TutorialPanel.GetComponent<TutorialController>().TutName = "NewItem2";
            TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = B_Kitchen;
            TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = B_Kitchen.GetComponent<ButtonScript>();
            TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
        }
    }
    #endregion


    /// <summary>
    /// StartLevel Panel Close btnClick
    /// </summary>
    void CloseBtnClick()
    {
        StartLevelPanel.SetActive(false);
    }

    /// <summary>
    /// Start Level btnClick
    /// </summary>
    void PlayBtnClick()
    {
        // A level costs 3 stamina; with fewer, or while the scene change already waits, the click
        // does nothing.
        if (GameData.PowerCount < 3 || IsInvoking("NextScene"))
            return;

        // At full stamina Update runs no timer, so PowerTime is stale; restarting it here makes
        // the first point after spending arrive five minutes later, e.g. 24 drops to 21 and 22
        // follows five minutes on.
        if (GameData.PowerCount >= 24)
            GameData.PowerTime = System.DateTime.Now;

        GameData.PowerCount -= 3;

        // A stamina icon is created under the start panel and flies from (161, 495) to (37, -95)
        // over 0.6 s, before the scene change a second later.
        GameObject Power = new GameObject();
        Power.AddComponent<RectTransform>();
        Power.AddComponent<Image>();

        Power.name = "PowerObject";
        Power.transform.SetParent(StartLevelPanel.transform);
        Power.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_public1, "closing_sd");
        Power.GetComponent<Image>().SetNativeSize();
        Power.GetComponent<RectTransform>().localPosition = new Vector3(161, 495, 0);
        Power.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);

        GameData.MoveAnimation(Power, 0.6f, new Vector3(161, 495, 0), new Vector3(37, -95, 0));

        ViewCoinData();
        // The spent stamina and restarted timer are saved before the scene loads.
        GameDataSave();

        Invoke("NextScene", 1);
    }

    /// <summary>
    /// 30레벨은 1-30 runStage1
    /// 15레벨은 2-31 runstage 2
    /// unlock_1  , unlock_31 , unlock_46
    /// </summary>
    void LockPanView()
    {
        int CloudIndex = 0, lockedpoint = 0;
        
        int[] unlockPoint = GameData.unlockPoint;
        ScrollLockPan.SetActive(true);
        ScrollLockPan.transform.SetAsLastSibling();
        // Levels 1-30 form the first group and every 15 levels after that another; CloudIndex
        // counts the group holding LastLevelIndex, and lockedpoint is that group's last level.
        // Examples: 30 gives 0 and 30, 31 and 45 give 1 and 45, 46 gives 2 and 60.
        if (GameData.LastLevelIndex <= 30)
            CloudIndex = 0;
        else
            CloudIndex = (GameData.LastLevelIndex - 30 - 1) / 15 + 1;

        lockedpoint = 30 + 15 * CloudIndex;

        // LockClickFlag is only set when the player stands on the first level past the cloud just
        // passed and has reached that cloud's star total; on every other level it is cleared.
        if (CloudIndex > 0 && GameData.LastLevelIndex == lockedpoint - 14)
        {
            // With too few stars the flag keeps its earlier value. At LastLevelIndex 31 the
            // threshold checked is unlockPoint[0].
            if (GameData.TotalStarCount >= unlockPoint[CloudIndex - 1])
                GameData.LockClickFlag = true;
        }
        else
            GameData.LockClickFlag = false;

        GameDataSave();

        // At 165 or more no cloud is placed, so the last group is never covered and the pan is
        // hidden; the flag is still saved above.
        if (lockedpoint >= 165)
        {
            ScrollLockPan.SetActive(false);
            return;
        }

        // The pan is two canvas heights tall and raised one canvas height above the button of
        // level lockedpoint.
        ScrollLockPan.GetComponent<RectTransform>().sizeDelta = new Vector2(GameData.Can_Size.x, GameData.Can_Size.y*2);
        Rect buttonParentRect = LevelBtnParent.GetComponent<RectTransform>().rect;

        Vector3 alphpos = new Vector3(0,GameData.LevelBtnPos[lockedpoint-1].y-buttonParentRect.height / 2+GameData.Can_Size.y,0);
        ScrollLockPan.GetComponent<RectTransform>().localPosition = alphpos;

        // Each of the pan's first two children holds ten clouds, twenty in all, each given its own
        // drifting tween.
        for (int i = 0; i < 2; i++)
        {
            for(int j = 0;j<10;j++)
                AddCloudAnim(ScrollLockPan.transform.GetChild(i).GetChild(j).gameObject);
        }

        GameObject lockbtn = ScrollLockPan.transform.GetChild(1).FindChild("LockBtn").gameObject;
        if (lockbtn.GetComponent<ButtonScript>() == null)
            lockbtn.AddComponent<ButtonScript>();
        lockbtn.GetComponent<ButtonScript>().Parent = gameObject;
        lockbtn.GetComponent<ButtonScript>().FunctionName = "OnLockCloudBtnClick";
        
        // Locked IMGs
        GameObject unlockimg = ScrollLockPan.transform.GetChild(1).FindChild("LockBg").gameObject;
        unlockimg.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_lock, "level_locked_" + GameData.LangFileName);
        unlockimg.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
        // The label names the locked group: lockedpoint 45 gives 46-60.
        unlockimg.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (lockedpoint + 1).ToString() + "-" + (lockedpoint + 15).ToString();
        
        InitLockExplainPan(CloudIndex);
    }

    /// <summary>
    /// Prepares the explanation popup and hides it again; OnLockCloudBtnClick shows it later. With
    /// LockClickFlag set it shows the congratulation text RESLOCKNAME[0], otherwise the hint
    /// RESLOCKNAME[index + 1].
    /// </summary>
    void InitLockExplainPan(int index)
    {
        LockExplainPan.SetActive(true);

        GameObject UnlockText = LockExplainPan.transform.GetChild(0).FindChild("SoEasy").gameObject;
        Text LockExplain = LockExplainPan.transform.GetChild(0).FindChild("Explain").gameObject.GetComponent<Text>();
        GameObject OkOrClosedBtn = LockExplainPan.transform.GetChild(0).FindChild("OkBtn").gameObject;
        
        OkOrClosedBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_lockpoup, "lock_ok_" + GameData.LangFileName);
        
        if(GameData.LockClickFlag)
        {
            UnlockText.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_lockpoup, "congratulations_" + GameData.LangFileName);
            LockExplain.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResLock].RESLOCKNAME[0];
        }
        else
        {
            UnlockText.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_lockpoup, "so_easy_" + GameData.LangFileName);
            LockExplain.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResLock].RESLOCKNAME[index + 1];
        }

        if (OkOrClosedBtn.GetComponent<ButtonScript>() == null)
            OkOrClosedBtn.AddComponent<ButtonScript>();
        OkOrClosedBtn.GetComponent<ButtonScript>().Parent = gameObject;
        OkOrClosedBtn.GetComponent<ButtonScript>().FunctionName = "SoEasyOkBtnClick";
        LockExplainPan.SetActive(false);
    }
    void OnLockCloudBtnClick()
    {
        // Shows the popup prepared by InitLockExplainPan with a scale animation.
        LockExplainPan.SetActive(true);
        GameData.ScaleAnimation(LockExplainPan.transform.GetChild(0).gameObject, 0.4f, 0.6f, 1f);
    }

    void SoEasyOkBtnClick()
    {
        LockExplainPan.SetActive(false);
        // Clearing the flag changes the popup only when LockPanView runs again, and it is not
        // saved here.
        if (GameData.LockClickFlag)
        {
            GameData.LockClickFlag = false;
        }
    }

    void AddCloudAnim(GameObject m_cloud)
    {
        // Each cloud gets a random period of 3-5 s and drifts diagonally, since one offset is
        // added to both x and y. Example: origin (100, 50), MoveRange 5, MoveRange2 12 and period
        // 4 start it at (105, 55) and tween it toward (117, 67) over 2 s.
        Vector3 originpos = m_cloud.transform.localPosition;
        float MoveTerm = Random.Range(3f, 5f);
        float MoveRange = Random.Range(-15f, 15f);
        float MoveRange2 = Random.Range(10f, 20f);

        if(m_cloud.GetComponent<TweenPosition>()==null)
            m_cloud.AddComponent<TweenPosition>();


        m_cloud.transform.localPosition = new Vector3(originpos.x + MoveRange, originpos.y+MoveRange, originpos.z);
        TweenPosition.Begin(m_cloud, MoveTerm / 2, new Vector3(originpos.x+MoveRange+MoveRange2, originpos.y+MoveRange+MoveRange2, originpos.z)).method = UITweener.Method.EaseIn;
        m_cloud.GetComponent<TweenPosition>().PlayForward();
        m_cloud.GetComponent<TweenPosition>().style = UITweener.Style.Loop;

        m_cloud.GetComponent<TweenPosition>().PlayReverse();
        m_cloud.GetComponent<TweenPosition>().style = UITweener.Style.Loop;
    }

    /// <summary>
    /// Next Scene
    /// </summary>
    void NextScene()
    {
        // Reached only through Invoke from PlayBtnClick, whose IsInvoking check uses the same
        // name.
        Application.LoadLevel("GameScene");
    }

    /// <summary>
    /// CoinPowerTime Save;
    /// </summary>
    void GameDataSave()
    {
        // A new GameSaveController is created for each save; PlayBtnClick and LockPanView call
        // this.
        GameSaveController save = new GameSaveController();
        save.GameDataSave();
    }

}
