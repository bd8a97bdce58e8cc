/*
 * Builds and runs the material upgrade dialog. Start finds the child widgets, binds buttons to
 * handlers by function name through ButtonScript, clears the scroll content and creates 40 rows
 * from the Material_Object prefab. Each row shows a material's sprite, localized title and text,
 * and a level from 0 to 3 kept in GameData.MaterialUpgradeList. Upgrading spends 5 stars for one
 * level, redraws that row, refreshes the LevelSceneController on MainPanel and saves. Resetting
 * spends 20 cash, refunds 5 stars per level, saves, and after 0.1 s re-reads the save and rebuilds
 * the dialog by calling Start again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MaterialUpgradeController : MonoBehaviour
{
    GameObject m_Title;
    Text title_explain;
    Text HaveStar;
    /// <summary>
    /// Rows by material index, kept so that OnUpgradeBtnClick can redraw one row without rebuilding
    /// the list.
    /// </summary>
    GameObject[] MatObject = new GameObject[40];
    GameObject m_ContentObject;
    GameObject closeBtn;
    GameObject _Content;
    GameObject ResetBtn;
    GameObject OkBtn;


    void Awake()
    {
        // The prefab is loaded in Awake so it is ready before Start creates the rows.
        m_ContentObject = Resources.Load("Prefabs/Material_Object") as GameObject;
    }
    // Use this for initialization
    void Start()
    {
        m_Title = transform.FindChild("A_title").gameObject;
        closeBtn = transform.FindChild("CloseBtn").gameObject;
        title_explain = transform.FindChild("title_explain").GetComponent<Text>();
        HaveStar = transform.FindChild("havingStar").GetComponent<Text>();
        ResetBtn = transform.FindChild("ResetBtn").gameObject;
        OkBtn = transform.FindChild("OkBtn").gameObject;
        InitDlgcontent();
    }

    void InitDlgcontent()
    {
        // ButtonScript is added only when missing because Start runs again after a reset, and a
        // second component would not be wanted.
        if (ResetBtn.GetComponent<ButtonScript>() == null)
        {
            ResetBtn.AddComponent<ButtonScript>();
        }
        ButtonScript dlg_script = ResetBtn.GetComponent<ButtonScript>();
        dlg_script.Parent = gameObject;
        dlg_script.FunctionName = "ResetBtnClick";

        if (OkBtn.GetComponent<ButtonScript>() == null)
        {
            OkBtn.AddComponent<ButtonScript>();
        }
        dlg_script = OkBtn.GetComponent<ButtonScript>();
        // OK and Close call OnCloseBtn on the parent object, while Reset calls this dialog's own
        // ResetBtnClick.
        dlg_script.Parent = transform.parent.gameObject;
        dlg_script.FunctionName = "OnCloseBtn";

        string title_name = "materiai_upgrade_" + GameData.LangFileName;
        _Content = transform.FindChild("A_content").GetChild(0).gameObject;
        // The child count is read once and index 0 is destroyed on each pass. DestroyImmediate
        // removes the child at once, so the next child moves to index 0. This clears the rows left
        // by an earlier build.
        int childCount = _Content.transform.childCount;
        for (int i=0;i<childCount;i++)
        {
            DestroyImmediate(_Content.transform.GetChild(0).gameObject);
        }
        m_Title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradefood, title_name);
        title_explain.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResUpgrade].RESUPGRADETITLE;
        HaveStar.text = GameData.HaveStar.ToString();

        int len = GameData.MaterialUpgradeList.Length;
        // Content height is 130 per row plus 20, so 40 materials give 5220. The local y of
        // -130*len/2 + 280 gives -2320 for 40.
        _Content.GetComponent<RectTransform>().sizeDelta = new Vector2(564, 130 * len + 20);
        _Content.GetComponent<RectTransform>().localPosition = new Vector3(0, -130 * len / 2.0f + 280, 0);
        for (int i = 0; i < 40; i++)
        {
            GameObject upgradeObj = Instantiate(m_ContentObject);
            upgradeObj.transform.SetParent(_Content.transform);
            upgradeObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            GameObject upgradeBtn = upgradeObj.transform.FindChild("upgradeBtn").gameObject;
            if(upgradeBtn.GetComponent<Button>() == null)
            {
                upgradeBtn.AddComponent<Button>();
            }
            if(upgradeBtn.GetComponent<ButtonScript>() == null)
            {
                upgradeBtn.AddComponent<ButtonScript>();
            }
            ButtonScript script = upgradeBtn.GetComponent<ButtonScript>();
            script.FunctionName = "OnUpgradeBtnClick";
            script.Parent = gameObject;
            script.ButtonName = "upgradebtn";
            // LevelIndex carries the row index, which OnUpgradeBtnClick reads back from the
            // ButtonScript it receives.
            script.LevelIndex = i;

            InitContentObject(upgradeObj, i);
            MatObject[i] = upgradeObj;
        }

        if (closeBtn.GetComponent<ButtonScript>() == null)
        {
            closeBtn.AddComponent<ButtonScript>();
        }
        closeBtn.GetComponent<ButtonScript>().Parent = transform.parent.gameObject;
        closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
        closeBtn.GetComponent<ButtonScript>().ButtonName = "Material";
    }

    void InitContentObject(GameObject instance, int index)
    {
        // Sprite names are offset by 102, so row 0 uses food_on_bowl_102 and row 39 uses
        // food_on_bowl_141.
        string food_name = "food_on_bowl_" + (102 + index).ToString();
        instance.transform.FindChild("Image").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_gamefood, food_name);
        string Title_Name = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResUpgrade].RESUPGRADEINTRO[index];
        instance.transform.FindChild("Title").GetComponent<Text>().text = Title_Name;
        instance.transform.FindChild("explain").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResUpgrade].RESUPGRADEEXPLAIN[index];
        int dt = GameData.MaterialUpgradeList[index];
        // Level 3 is the cap: the row shows Max and hides its upgrade button. Lower levels show
        // text such as Lv:1/3.
        if(dt==3)
        {
            instance.transform.FindChild("LevelText").GetComponent<Text>().text = "Max";
            instance.transform.FindChild("upgradeBtn").gameObject.SetActive(false);
        }
        else
            instance.transform.FindChild("LevelText").GetComponent<Text>().text = "Lv:" + dt.ToString() + "/3";

        GameObject[] star = new GameObject[3];
        GameObject[] icon = new GameObject[3];
        // All three stars and icons are hidden first, so a row redrawn after a change shows
        // nothing left over from its old level.
        for(int i=0;i<3;i++)
        {
            star[i] = instance.transform.FindChild("upgradeStar").GetChild(i).gameObject;
            star[i].SetActive(false);
            icon[i] = instance.transform.FindChild("UpgradeIMG").GetChild(i).gameObject;
            icon[i].SetActive(false);
        }
        // Shows as many stars and icons as the level, so level 0 shows none.
        switch(dt)
        {
            case 0:
                break;
            case 1:
                star[0].SetActive(true);
                icon[0].SetActive(true);
                break;
            case 2:
                star[0].SetActive(true);
                star[1].SetActive(true);
                icon[0].SetActive(true);
                icon[1].SetActive(true);
                break;
            case 3:
                star[0].SetActive(true);
                star[1].SetActive(true);
                star[2].SetActive(true);
                icon[0].SetActive(true);
                icon[1].SetActive(true);
                icon[2].SetActive(true);
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnUpgradeBtnClick(ButtonScript _script)
    {
        int index = _script.LevelIndex;
        // An upgrade costs 5 stars, and with fewer nothing changes.
        if (GameData.HaveStar < 5)
        {
            return;
        }
        GameData.HaveStar -= 5;
        GameData.UpgradeMatCount--;
        
        HaveStar.text = GameData.HaveStar.ToString();
        GameData.MaterialUpgradeList[index] += 1;
        // The level is clamped so that it never goes past 3.
        if (GameData.MaterialUpgradeList[index] >= 3)
        {
            GameData.MaterialUpgradeList[index] = 3;
        }
        InitContentObject(MatObject[index], index);

        // Needs a scene object named MainPanel that has a LevelSceneController, so that screen
        // reflects the new level.
        GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewUpgradeStatus();
        GameDataSave();
    }

    void ResetBtnClick()
    {
        Debug.Log("dafdf");
        // A reset costs 20 cash, and with less nothing happens.
        if (GameData.CashCount < 20)
        {
            return;
        }

        GameData.CashCount -= 20;
        UpgradePanelController DlgScript =transform.parent.GetComponent<UpgradePanelController>();
        DlgScript.UpdateMoneyData();

        int add_star = 0;
        for (int i = 0; i < 40; i++)
        {
            
            // The refund is 5 stars per level, so levels 2 and 3 on two materials return 25 stars.
            add_star += GameData.MaterialUpgradeList[i] * 5;
            GameData.MaterialUpgradeList[i] = 0;
        }

        GameData.HaveStar += add_star;
        HaveStar.text = GameData.HaveStar.ToString();
        GameDataSave();
        // Data is saved first and then read back after 0.1 s. Start then runs again, which clears
        // and recreates every row.
        StartCoroutine(GameDataLoad(0.1f));

    }

    void GameDataSave()
    {
        GameSaveController script_save = new GameSaveController();
        script_save.GameDataSave();
    }

    /// <summary>
    /// Waits dt seconds, reloads the saved data into GameData and calls Start to rebuild the dialog
    /// from it.
    /// </summary>
    IEnumerator GameDataLoad(float dt)
    {
        yield return new WaitForSeconds(dt);
        GameSaveController script_save = new GameSaveController();
        script_save.GameDataRead();
        Start();
    }
}
