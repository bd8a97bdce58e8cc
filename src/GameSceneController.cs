using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The level itself: it fills the food bar, runs the level's clock and the telephone's deliveries,
/// opens the pause, telephone and level-complete dialogs and starts the game scene's tutorial steps.
/// </summary>
public class GameSceneController : MonoBehaviour
{
    public GameObject TutorialPanel;
    public GameObject SoupInBowl;
    public GameObject[] FoodBtn = new GameObject[16];
    public GameObject PausePanel;
    public GameObject TelephoneDlg;
    public GameObject CompletePanel;
    public GameObject PauseBtn;
    public GameObject PhoneBtn;
    public GameObject Guest;
    public GameObject CoinView;

    public bool StartFlag;
    public int m_score;
    // Food-bar slots put into the bowl, in order; the guest takes them.
    public List<int> BowlFoods = new List<int>();

    private const int StartFoodCount = 5;
    private const int DeliveryCount = 5;
    private const float DeliveryDelay = 2f;

    private float m_time;
    private List<int> DeliverySlot = new List<int>();
    private List<float> DeliveryTime = new List<float>();
    private bool DrinkTutorial;
    // The drink or snack that the tutorial's step points at, until its forwarded tap comes.
    private FoodBtnScript TutorialFood;

    void Start()
    {
        transform.parent.GetComponent<AudioSource>().enabled = GameData.MusicFlag;
        transform.parent.GetComponent<AudioSource>().Play();
        SoupInBowl.GetComponent<AudioSource>().enabled = GameData.SoundFlag;

        m_score = 0;
        StartFlag = true;
        m_time = GameData.KitUpgradeList[(int)KITCHENUPGRADE.Kitchen][GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Kitchen]].m_GiveNow / 10f;
        InitFoodBtn();
        SetButtonMethod(PauseBtn, "OnPauseBtnClick");
        SetButtonMethod(PhoneBtn, "OnPhoneBtnClick");

        PausePanel.SetActive(false);
        TelephoneDlg.SetActive(false);
        CompletePanel.SetActive(false);
        TutorialPanel.SetActive(false);
        ViewCoinExp();
    }

    void SetButtonMethod(GameObject btn, string function)
    {
        if (btn.GetComponent<ButtonScript>() == null)
            btn.AddComponent<ButtonScript>();
        btn.GetComponent<ButtonScript>().Parent = gameObject;
        btn.GetComponent<ButtonScript>().FunctionName = function;
    }

    /// <summary>
    /// Slots 7 to 9 hold the three kitchen drinks and slot 15 the snack; each stays locked until its
    /// kitchen item is bought, and then holds as many as that item's level gives.
    /// </summary>
    void InitFoodBtn()
    {
        for (int i = 0; i < 16; i++)
        {
            FoodBtnScript script = FoodBtn[i].GetComponent<FoodBtnScript>();
            script._Parent = gameObject;
            script._FunctionName = "OnFoodBtnClick";
            script._Index = i;
            script.FoodName = i;
            script.FoodType = (i >= 7 && i <= 9) ? "Drink" : (i == 15 ? "Snack" : "Food");

            Sprite[] atlas = GameData.S_gamefood;
            string spriteName = GameData.FoodCost[i].m_FileName;
            int count = StartFoodCount;
            int item = (i >= 7 && i <= 9) ? i - 7 : (i == 15 ? (int)KITCHENUPGRADE.Snack : -1);
            if (item >= 0)
            {
                int level = GameData.KitchenUpgrade[item];
                count = GameData.KitUpgradeList[item][level].m_GiveNow;
                // A locked slot takes no taps.
                script.enabled = level > 0;
                if (level <= 0)
                {
                    spriteName = "gameLock";
                }
                else if (i != 15)
                {
                    atlas = GameData.S_publicdrink;
                    spriteName = "drink_" + (2011 + 5 * item + level - 1).ToString();
                }
            }
            FoodBtn[i].GetComponent<Image>().sprite = GameData.SpriteIndex(atlas, spriteName);
            script.FoodCount = count;
        }
    }

    void Update()
    {
        // Once the clock has run out the level is over: LevelEnd runs once a level.
        if (!StartFlag || m_time <= 0)
            return;
        m_time -= Time.deltaTime;
        for (int i = DeliverySlot.Count - 1; i >= 0; i--)
        {
            if (m_time <= DeliveryTime[i])
            {
                AddTelePhoneBuyNumber(DeliverySlot[i]);
                DeliverySlot.RemoveAt(i);
                DeliveryTime.RemoveAt(i);
            }
        }
        if (m_time <= 0)
        {
            LevelEnd();
            return;
        }
        if (!TutorialPanel.activeSelf)
            Tutorial();
    }

    /// <summary>
    /// A food goes into the bowl; drinks and the snack are only ticked, by FoodBtnScript itself, until
    /// the guest takes them. The tutorial forwards its copy's tap without that tick, so the drink or
    /// snack that its step points at is ticked here.
    /// </summary>
    void OnFoodBtnClick(FoodBtnScript _Script)
    {
        if (_Script.FoodType != "Food")
        {
            if (_Script == TutorialFood && !_Script.ClickFlag)
                _Script.ClickFlag = true;
            TutorialFood = null;
            return;
        }
        BowlFoods.Add(_Script._Index);
        _Script.DecreaseCount();
        SoupInBowl.GetComponent<AudioSource>().Play();
    }

    void OnPauseBtnClick()
    {
        StartFlag = false;
        transform.parent.GetComponent<AudioSource>().enabled = false;
        PausePanel.GetComponent<PausePanelController>().InitPauseDlg();
    }

    void OnPhoneBtnClick()
    {
        TelephoneDlg.SetActive(true);
        TelephoneDlg.GetComponent<TelephoneDlgController>().InitTelephoneDlg();
    }

    /// <summary>
    /// A normal delivery: the slot is refilled once the level's clock has run DeliveryDelay further.
    /// </summary>
    public void AddTelePhoneProgress(int slot)
    {
        DeliverySlot.Add(slot);
        DeliveryTime.Add(m_time - DeliveryDelay);
    }

    /// <summary>
    /// An express delivery: the slot is refilled now.
    /// </summary>
    public void AddTelePhoneBuyNumber(int slot)
    {
        FoodBtnScript script = FoodBtn[slot].GetComponent<FoodBtnScript>();
        script.FoodCount = script.FoodCount + DeliveryCount;
    }

    public void ViewCoinExp()
    {
        int childCount = CoinView.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            DestroyImmediate(CoinView.transform.GetChild(0).gameObject);
        }
        GameObject coin = GameData.NumberSprite(GameData.S_N_num, m_score.ToString());
        coin.transform.SetParent(CoinView.transform);
        coin.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        coin.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    /// <summary>
    /// Time is up: one star at the start panel's target, two at twice it, three at the level's full
    /// score; then the next level opens and the game is saved.
    /// </summary>
    void LevelEnd()
    {
        StartFlag = false;
        int score = GameData.LevelScoreNumber[GameData.LevelIndex - 1];
        int target = (int)(0.3263f * score + 1);
        int stars = 0;
        if (m_score >= score)
            stars = 3;
        else if (m_score >= 2 * target)
            stars = 2;
        else if (m_score >= target)
            stars = 1;
        CompletePanel.GetComponent<CompletePanelController>().InitCompleteDlg(stars, m_score);

        int last = GameData.LastLevelIndex;
        // Levels 30, 45, ... 150 end under a cloud (LevelSceneController.LockPanView), which lifts
        // only at its star total.
        bool cloud = last >= 30 && last <= 150 && (last - 30) % 15 == 0 && GameData.TotalStarCount < GameData.unlockPoint[(last - 30) / 15];
        if (last < 180 && GameData.LevelStars[last - 1] > 0 && !cloud)
            GameData.LastLevelIndex = last + 1;

        GameSaveController save = new GameSaveController();
        save.GameDataSave();
    }

    #region ----- Tutorial -----
    /// <summary>
    /// Starts the first game-scene step not yet shown whose moment has come. FirstDrink and
    /// ClickDrink record nothing, so that chain is keyed on SendGuestDrink.
    /// </summary>
    void Tutorial()
    {
        int drink = -1;
        for (int i = 2; i >= 0; i--)
        {
            if (GameData.KitchenUpgrade[i] > 0)
                drink = 7 + i;
        }
        int soup = 0;
        for (int i = 0; i < 16; i++)
        {
            if (GameData.FoodCost[i].m_Type == 1)
                soup = i;
        }

        if (!GameData.TutorialFlag("FirstPerson"))
            ShowTutorial("FirstPerson", null);
        else if (!GameData.TutorialFlag("FirstRamenView"))
            ShowTutorial("FirstRamenView", Guest);
        else if (!GameData.TutorialFlag("FirstFood"))
            ShowTutorial("FirstFood", FoodBtn[0]);
        else if (!GameData.TutorialFlag("SecondFood"))
            ShowTutorial("SecondFood", FoodBtn[1]);
        else if (!GameData.TutorialFlag("SoupFood"))
            ShowTutorial("SoupFood", FoodBtn[soup]);
        else if (!GameData.TutorialFlag("CompleteFood") && BowlFoods.Count > 0)
            ShowTutorial("CompleteFood", Guest);
        else if (!GameData.TutorialFlag("GetCoin") && Guest.GetComponent<GuestController>().m_coin > 0)
            ShowTutorial("GetCoin", Guest);
        else if (!GameData.TutorialFlag("SendGuestDrink") && drink >= 0)
        {
            ShowTutorial(DrinkTutorial ? "SendGuestDrink" : "FirstDrink", DrinkTutorial ? Guest : FoodBtn[drink]);
            DrinkTutorial = true;
        }
        else if (!GameData.TutorialFlag("UseSnack") && GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Snack] > 0)
            ShowTutorial("UseSnack", FoodBtn[15]);
    }

    /// <summary>
    /// A food-bar button's tap is forwarded with its FoodBtnScript; a null script sends the tap to
    /// the guest.
    /// </summary>
    void ShowTutorial(string name, GameObject button)
    {
        TutorialPanel.SetActive(true);
        TutorialPanel.GetComponent<TutorialController>().TutName = name;
        TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = button;
        TutorialFood = button == null ? null : button.GetComponent<FoodBtnScript>();
        TutorialPanel.GetComponent<TutorialController>().METHODFOODSCRIPT = TutorialFood;
        TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
    }
    #endregion
}
