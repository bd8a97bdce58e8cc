/*
 * Builds and runs an achievement dialog with three tabs (ramen, drinks, guests). Each tab lists
 * one row per GameData entry and lets the player claim each unlocked reward once. Start wires the
 * tab and close buttons through ButtonScript, whose clicks arrive here by SendMessage as
 * OnTabBtnClick and ClaimBtnClick, then calls InitDlg to fill tab 0. InitDlg clears and rebuilds
 * the rows from the selected tab's lists, flag arrays and sprites, so m_TabIndex must be set
 * before it runs. ClaimBtnClick writes the shared GameData flags and currency totals, saves them
 * and refreshes the main panel, and a delayed tutorial step may point at the first ramen claim
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDlgController : MonoBehaviour
{
    /// <summary>
    /// Selected tab, 0 to 2; it picks the lists and flags in InitDlg and ClaimBtnClick, and indexes
    /// minY and maxY.
    /// </summary>
    int m_TabIndex;
    GameObject m_Title;
    /// <summary>
    /// Filled in Start from children 2, 3 and 4 of this object, in tab order.
    /// </summary>
    GameObject[] m_TabBtn = new GameObject[3];
    GameObject m_TabContent;
    GameObject m_ContentObject;
    GameObject closeBtn;

    /// <summary>
    /// Claim button of ramen row 0 when that row is unlocked and unclaimed; read by tutorial.
    /// </summary>
    GameObject TutBtnObject;
    public GameObject TutorialPanel;

    /// <summary>
    /// Scroll bounds per tab, copied into nscrollView on a tab change, so each array needs at least
    /// three entries.
    /// </summary>
    public int[] minY;
    public int[] maxY;

    public NewScrollView nscrollView;

    void Awake()
    {
        // Row prefab, cloned once per entry by InitDlg.
        m_ContentObject = (GameObject)Resources.Load("Prefabs/Ach_Object");
    }

	void Start ()
    {
        m_Title = transform.FindChild("A_title").gameObject;
        closeBtn = transform.FindChild("CloseBtn").gameObject;
        string TitleName = "achievements_" + GameData.LangFileName;

        m_Title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_collection, TitleName);

        for (int i = 0; i < 3; i++)
        {
            // Each tab button carries its tab number in LevelIndex, which OnTabBtnClick reads
            // back.
            m_TabBtn[i] = transform.GetChild(2 + i).gameObject;
            if (m_TabBtn[i].GetComponent<ButtonScript>() == null)
            {
                m_TabBtn[i].AddComponent<ButtonScript>();
            }
            ButtonScript mBtnScript = m_TabBtn[i].GetComponent<ButtonScript>();
            mBtnScript.FunctionName = "OnTabBtnClick";
            mBtnScript.Parent = this.gameObject;
            mBtnScript.LevelIndex = i;
            m_TabBtn[i].transform.GetChild(0).GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasks].RESTASKS[i];
        }

        m_TabContent = transform.FindChild("A_content").GetChild(0).gameObject;
        // Removes any rows left in the scene layout before the first build.
        ChildClear(m_TabContent);

        m_TabIndex = 0;

        if (closeBtn.GetComponent<ButtonScript>() == null)
        {
            closeBtn.AddComponent<ButtonScript>();
        }

        // The close click is sent to the parent object, not this dialog, so OnCloseBtn must be
        // handled there; ButtonName tells it which dialog asked.
        closeBtn.GetComponent<ButtonScript>().Parent = transform.parent.gameObject;
        closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
        closeBtn.GetComponent<ButtonScript>().ButtonName = "Achievement";

        InitDlg();

        // Runs one second later, after InitDlg has built tab 0 and possibly set TutBtnObject.
        Invoke("tutorial", 1f);
    }

    void tutorial()
    { 
        // TutBtnObject is set only when the first dish is unlocked and unclaimed; otherwise it
        // stays null here and the step waits for a button to point at.
        if (TutBtnObject != null && GameData.TutorialFlag("LevelStartBtn") && !GameData.TutorialFlag("AchieveClaim"))
        { 
            TutorialPanel.SetActive(true);
            TutorialPanel.GetComponent<TutorialController>().TutName = "AchieveClaim";
            TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = TutBtnObject;
            TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = TutBtnObject.GetComponent<ButtonScript>();
            TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
        }
    }

    /// <summary>
    /// Destroys every child of _Parent. The count is read first and child 0 is removed on each
    /// pass, because DestroyImmediate detaches it at once and the next child moves to index 0; with
    /// three children, index 0 is removed three times.
    /// </summary>
    void ChildClear(GameObject _Parent)
    {
        int cCount = _Parent.transform.childCount;
        for (int i = 0; i < cCount; i++)
        {
			DestroyImmediate(_Parent.transform.GetChild(0).gameObject);
        }
    }

    void InitDlg()
    {
        for (int i = 0; i < 3; i++)
        {
            // Marks all three tab buttons as unselected, then marks the current one as selected.
            m_TabBtn[i].GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_collection, "collectionBtn_2");
        }
        m_TabBtn[m_TabIndex].GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_collection, "collectionBtn_1");

        ChildClear(m_TabContent);
        // These placeholders are replaced in every case of the switch; an index outside 0 to 2
        // would leave objCount at 0 and build no rows.
        bool[] TabUpgradeFlag = new bool[82];
        bool[] TabClaimFlag = new bool[82];
        Sprite[] TabSprite = new Sprite[0];

        int objCount = 0;
        switch (m_TabIndex)
        {
            case 0:
                objCount = GameData.RamenList.Count;
                // The flags are read from the shared arrays, which must be at least objCount long.
                TabUpgradeFlag = GameData.UpgradeRamenFlag;
                TabClaimFlag = GameData.ClaimRamenFlag;
                TabSprite = GameData.S_publicramen;
                break;
            case 1:
                objCount = GameData.DrinkList.Count;
                TabUpgradeFlag = GameData.UpgradeDrinkFlag;
                TabClaimFlag = GameData.ClaimDrinkFlag;
                TabSprite = GameData.S_publicdrink;
                break;
            case 2:
                objCount = GameData.GuestList.Count;
                TabClaimFlag = GameData.ClaimCustomerFlag;
                TabUpgradeFlag = GameData.UpgradeCustomerFlag;
                // The guest tab uses its own eight sprites, two from each of four sheets, which
                // are later searched by name.
                TabSprite = new Sprite[8];
                TabSprite[0] = GameData.SpriteIndex(GameData.S_publicguest1, "guest_01_01");
                TabSprite[1] = GameData.SpriteIndex(GameData.S_publicguest1, "guest_02_01");
                TabSprite[2] = GameData.SpriteIndex(GameData.S_publicguest2, "guest_03_01");
                TabSprite[3] = GameData.SpriteIndex(GameData.S_publicguest2, "guest_04_01");
                TabSprite[4] = GameData.SpriteIndex(GameData.S_publicguest3, "guest_05_01");
                TabSprite[5] = GameData.SpriteIndex(GameData.S_publicguest3, "guest_06_01");
                TabSprite[6] = GameData.SpriteIndex(GameData.S_publicguest4, "guest_07_01");
                TabSprite[7] = GameData.SpriteIndex(GameData.S_publicguest4, "guest_08_01");
                break;
        }

        // Content height is 150 per row plus 100, and its y offset follows the row count; with 10
        // rows the height is 1600 and y is -750 + 250 = -500.
        m_TabContent.GetComponent<RectTransform>().sizeDelta = new Vector2(566, 150 * objCount + 100);
        m_TabContent.GetComponent<RectTransform>().localPosition = new Vector3(0, -150 * objCount / 2f + 250, 0);

        for (int i = 0; i < objCount; i++)
        {
            GameObject NewContentObj = Instantiate(m_ContentObject);
            NewContentObj.transform.SetParent(m_TabContent.transform);
            // SetParent keeps the world transform by default, which can alter localScale, so the
            // scale is reset to 1.
            NewContentObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // A row whose upgrade flag is false is still locked: it shows the tab label, an
            // unknown image, xxx amounts and no checkmark, and the first child of Lock is hidden.
            if (!TabUpgradeFlag[i])
            {
                string UnknownImageName = string.Empty;

                if (m_TabIndex == 0)
                    UnknownImageName = "unknownNoodles";
                else if (m_TabIndex == 1)
                    UnknownImageName = "unknownDrinks";
                else if (m_TabIndex == 2)  
                    UnknownImageName = "unknownCustomers";
                

                NewContentObj.transform.FindChild("Title").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasks].RESTASKS[m_TabIndex];

                NewContentObj.transform.FindChild("Image").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_collection, UnknownImageName);

                NewContentObj.transform.FindChild("Cash_T").GetComponent<Text>().text = "xxx";
                NewContentObj.transform.FindChild("Point_T").GetComponent<Text>().text = "xxx";

                NewContentObj.transform.FindChild("checkmark").gameObject.SetActive(false);
                NewContentObj.transform.FindChild("Lock").GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                string ImageName = string.Empty;

                if (m_TabIndex == 0)
                {
                    // Ramen sprites load from Resources by a path built from the one-based index i
                    // + 1.
                    ImageName = "Image/Addresources/public_ramen/rslm" + GameData.RamenIMGNum(i + 1).ToString() + "_10" + GameData.NumberToString(i + 1);
                    NewContentObj.transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(ImageName);

                    // Name tables are read with i + 1, one past the row index.
                    NewContentObj.transform.FindChild("Title").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME[i + 1];

                    NewContentObj.transform.FindChild("Cash_T").GetComponent<Text>().text = GameData.RamenList[i].RamenCash.ToString();
                    NewContentObj.transform.FindChild("Point_T").GetComponent<Text>().text = GameData.RamenList[i].RamenPoint.ToString();
                }
                else if (m_TabIndex == 1)
                {
                    // Drink sprites are named by an id starting at 2011, so row 0 uses drink_2011
                    // and row 3 uses drink_2014.
                    ImageName = "drink_" + (2011 + i).ToString();
                    NewContentObj.transform.FindChild("Image").GetComponent<Image>().sprite = GameData.SpriteIndex(TabSprite, ImageName);

                    NewContentObj.transform.FindChild("Title").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasksDrinks].RESTASKSDRINKNAME[i + 1];

                    NewContentObj.transform.FindChild("Cash_T").GetComponent<Text>().text = GameData.DrinkList[i].m_Cash.ToString();
                    NewContentObj.transform.FindChild("Point_T").GetComponent<Text>().text = GameData.DrinkList[i].m_Coin.ToString();
                }
                else if (m_TabIndex == 2)
                {
                    // Row 0 gives guest_01_01, matching the names loaded into TabSprite above.
                    ImageName = "guest_0" + (i + 1).ToString() + "_01";
                    NewContentObj.transform.FindChild("Image").GetComponent<Image>().sprite = GameData.SpriteIndex(TabSprite, ImageName);

                    NewContentObj.transform.FindChild("Title").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasksCustomers].RESTASKSCUSTOMERNAME[i + 1];

                    NewContentObj.transform.FindChild("Cash_T").GetComponent<Text>().text = GameData.GuestList[i].Cash.ToString();
                    NewContentObj.transform.FindChild("Point_T").GetComponent<Text>().text = GameData.GuestList[i].Point.ToString();
                }
                // Claimed rows show the checkmark and hide the Lock button entirely.
                if (TabClaimFlag[i])
                {
                    NewContentObj.transform.FindChild("checkmark").gameObject.SetActive(true);
                    NewContentObj.transform.FindChild("Lock").gameObject.SetActive(false);
                }
                else
                {
                    NewContentObj.transform.FindChild("checkmark").gameObject.SetActive(false);
                    // Otherwise Lock becomes the claim button; its LevelIndex carries the row
                    // index to ClaimBtnClick, which takes the tab from m_TabIndex.
                    GameObject ClaimBtn = NewContentObj.transform.FindChild("Lock").gameObject;
                    ClaimBtn.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_collection, "collectionBtn");
                    ClaimBtn.transform.GetChild(0).gameObject.SetActive(true);

                    // The component is added only when missing, so a prefab that already has
                    // ButtonScript keeps a single instance.
                    if (ClaimBtn.GetComponent<ButtonScript>() == null)
                    {
                        ClaimBtn.AddComponent<ButtonScript>();
                    }
                    ClaimBtn.GetComponent<ButtonScript>().Parent = this.gameObject;
                    ClaimBtn.GetComponent<ButtonScript>().FunctionName = "ClaimBtnClick";
                    ClaimBtn.GetComponent<ButtonScript>().LevelIndex = i;

                    if (i == 0 && m_TabIndex==0)
                    {
                        TutBtnObject = ClaimBtn;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the row's item as upgraded and claimed, then adds its cash and point reward to the
    /// totals; claiming ramen row 2 with RamenCash 50 and RamenPoint 5 adds 50 to CashCount and 5
    /// to CoinCount.
    /// </summary>
    void ClaimBtnClick(ButtonScript _Script)
    {
        int index = _Script.LevelIndex;
        switch (m_TabIndex)
        {
            case 0:
                GameData.UpgradeRamenFlag[index] = true;
                GameData.ClaimRamenFlag[index] = true;
                GameData.CashCount += GameData.RamenList[index].RamenCash;
                GameData.CoinCount += GameData.RamenList[index].RamenPoint;
                break;
            case 1:
                GameData.UpgradeDrinkFlag[index] = true;
                GameData.ClaimDrinkFlag[index] = true;
                GameData.CashCount += GameData.DrinkList[index].m_Cash;
                GameData.CoinCount += GameData.DrinkList[index].m_Coin;
                break;
            case 2:
                GameData.UpgradeCustomerFlag[index] = true;
                GameData.ClaimCustomerFlag[index] = true;
                GameData.CashCount += GameData.GuestList[index].Cash;
                GameData.CoinCount += GameData.GuestList[index].Point;
                break;
        }
        // The button is a child of its row, so its parent holds the checkmark; hiding the button
        // prevents a second claim from this row.
        _Script.transform.parent.FindChild("checkmark").gameObject.SetActive(true);
        _Script.gameObject.SetActive(false);

        // The pending achievement count drops by one and is held at zero instead of going
        // negative.
        GameData.AchievementCount--;
        if (GameData.AchievementCount <= 0)
        {
            GameData.AchievementCount = 0;
        }
        // Saves after every claim so the flags and totals persist.
        GameSaveController mGameSave = new GameSaveController();
        mGameSave.GameDataSave();

        // Refreshes the main scene's currency display and upgrade status to match the new totals.
        GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewCoinData();
        GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewUpgradeStatus();
    }

    void Update()
    {
    }

    /// <summary>
    /// Called through ButtonScript with the tab button's LevelIndex; the scroll limits are set
    /// before the rebuild.
    /// </summary>
    void OnTabBtnClick(ButtonScript _script)
    {
        m_TabIndex = _script.LevelIndex;

        nscrollView.minY = minY[m_TabIndex];
        nscrollView.maxY = maxY[m_TabIndex];


        InitDlg();
    }

}
