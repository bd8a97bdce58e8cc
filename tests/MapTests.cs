/*
 * Tests of the title and level map screens: each prepares GameData, saves it and loads MenuScene
 * or LevelScene through the host, then clicks panels by path and checks texts, sprite names, shown
 * objects and the host log. Map is the usual entry with every tutorial marked, and Row renames
 * list rows so that rows cloned from one prefab can be addressed by path. Reload reads the save
 * back, so values checked after it were written by the game; SetPlayer and Player round-trip every
 * saved field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The title, the level map and its dialogs, the map's tutorial and the save.</summary>
public class MapTests : GameTest
{
    /// <summary>
    /// Paths under MainPanel/UpgradePanel; the tests append child names to them.
    /// </summary>
    const string Up = "MainPanel/UpgradePanel/", Ach = Up + "AchievementPan/", Mat = Up + "MaterialUpgradePan/";
    const string Kit = Up + "KitchenUpgradePan/A_content/View/List", Set = Up + "SettingPan/", More = Up + "MoregamePan/", Free = Up + "FreegamePan";
    /// <summary>
    /// The lock cloud in the scroll view that covers the next group of levels.
    /// </summary>
    const string Lock = "MainPanel/Scrollect/LevelBtnParent/ScrollLockPan/Clouds2/";
    const string Bubble = "MainPanel/TutorialPanel/Guide_girl/Bubble/Text", Start = "MainPanel/StartLevelPanel";

    /// <summary>The level map for the player in GameData (saved), tutorials done.</summary>
    void Map()
    {
        SkipTutorials();
        // The scene reads the player from the save, as the title test shows, so Save must come
        // before LoadScene.
        Save();
        host.LoadScene("LevelScene");
    }

    /// <summary>Names row i of a list uniquely and returns its path.</summary>
    string Row(string list, int i)
    {
        // Rows built from one prefab share a name such as Material_Object(Clone), so renaming
        // gives each a unique path; call it before addressing the row.
        Find(list).transform.GetChild(i).name = "Row" + i;
        return list + "/Row" + i;
    }

    /// <summary>
    /// Matches a whole log line exactly.
    /// </summary>
    bool Logged(string line) { return host.Log.Contains(line); }

    [Fact]
    public void TitleStartsTheMapAndEscapeSavesAndQuits()
    {
        GameData.LanguageIndex = 2;
        Save();
        // Only the saved language can give start_2, since GameData was put back to 0 before the
        // scene loaded.
        GameData.LanguageIndex = 0;
        host.LoadScene("MenuScene");
        Assert.Equal("start_2", SpriteOf("Canvas/StartBtn/Label"));

        SkipTutorials();
        Click("Canvas/StartBtn");
        // The start button goes through LoadingScene before LevelScene.
        int loading = host.Log.IndexOf("scene: LoadingScene");
        Assert.True(loading >= 0 && host.Log.IndexOf("scene: LevelScene") > loading);

        // Escape on the map goes back to the title; Escape on the title quits.
        host.Key(KeyCode.Escape);
        Assert.Equal("scene: MenuScene", host.Log.FindLast(l => l.StartsWith("scene:")));
        GameData.CashCount = 55;
        host.Key(KeyCode.Escape);
        Assert.True(host.Quitted);
        // CashCount is cleared before Reload, so 55 can only come from the save written on quit.
        GameData.CashCount = 0;
        Reload();
        Assert.Equal(55, GameData.CashCount);
    }

    [Fact]
    public void MapNumbersOpenLevelsAndShowStarsAndTotals()
    {
        GameData.LastLevelIndex = 3; GameData.LevelStars[0] = 3; GameData.LevelStars[1] = 1;
        GameData.CashCount = 12; GameData.CoinCount = 345; GameData.PowerCount = 20; GameData.HaveStar = 4;
        Map();

        // An open level button carries a child named with its number; LevelBtn_4, past
        // LastLevelIndex 3, has none.
        Assert.NotNull(Find("LevelBtn_3").transform.FindChild("3"));
        Assert.Equal(0, Find("LevelBtn_4").transform.childCount);
        // The sprite suffix is the stars of the level: 3 for level 1, 1 for level 2, 0 for the
        // closed level 4.
        Assert.Equal("levelBtn_3", SpriteOf("LevelBtn_1"));
        Assert.Equal("levelBtn_1", SpriteOf("LevelBtn_2"));
        Assert.Equal("levelBtn_0", SpriteOf("LevelBtn_4"));
        Assert.Equal("12", TextOf("MainPanel/TopCoinPanel/Cash/Text"));
        Assert.Equal("345", TextOf("MainPanel/TopCoinPanel/Coin/Text"));
        Assert.Equal("20/24", TextOf("MainPanel/TopCoinPanel/Power/Text"));
        Assert.Equal("4", TextOf("MainPanel/TotalStarView/Text"));

        // A closed level does not open the start panel; an open one does and sets LevelIndex.
        Click("LevelBtn_4");
        Assert.False(Shown(Start));
        Click("LevelBtn_3");
        Assert.True(Shown(Start));
        Assert.Equal(3, GameData.LevelIndex);
    }

    [Fact]
    public void StaminaRefillsEveryFiveMinutesAndShowsTheCountDown()
    {
        GameData.PowerCount = 20;
        // PowerTime five minutes and one second ago means one refill is due by the time the map
        // loads: 20 becomes 21.
        GameData.PowerTime = DateTime.Now.AddMinutes(-5).AddSeconds(-1);
        Map();
        Assert.Equal(21, GameData.PowerCount);

        host.Run(1);
        Assert.Equal(21, GameData.PowerCount);
        Transform time = Find("MainPanel/PowerTimePanel/Time_num").transform;
        Assert.True(Shown("MainPanel/PowerTimePanel"));
        Assert.Equal(1, time.childCount);
        // One second later the countdown, shown as the name of its single child, reads 04:5x, so
        // the next refill is under five minutes away.
        Assert.StartsWith("04:5", time.GetChild(0).name);

        GameData.PowerCount = 24;
        // At full stamina the countdown panel is hidden after one frame.
        host.Frame();
        Assert.False(Shown("MainPanel/PowerTimePanel"));
    }

    [Fact]
    public void StartPanelShowsStarsAndTargetAndPlayCostsThreeStamina()
    {
        GameData.LastLevelIndex = 6; GameData.LevelStars[4] = 2; GameData.PowerCount = 2;
        Map();
        Click("LevelBtn_5");
        string panel = Start + "/Panel/";
        Assert.True(Shown(panel + "GetStarIMG_1") && Shown(panel + "GetStarIMG_2"));
        Assert.False(Shown(panel + "GetStarIMG_3"));
        // The shown target is (int)(0.3263 × LevelScoreNumber[4] + 1); a score of 300 would give
        // 97.89 + 1, shown as 98.
        Assert.Equal(((int)(0.3263f * GameData.LevelScoreNumber[4] + 1)).ToString(), TextOf(panel + "Next_target_score"));

        // With 2 stamina, less than the 3 a start costs, nothing is taken and no scene loads.
        Click(panel + "StartBtn");
        host.Run(1);
        Assert.Equal(2, GameData.PowerCount);
        Assert.False(Logged("scene: GameScene"));

        GameData.PowerCount = 24;
        Click(panel + "StartBtn");
        // Two quick clicks cost 3 once: 24 becomes 21, and GameScene is logged after Run(1).
        Click(panel + "StartBtn");
        Assert.Equal(21, GameData.PowerCount);
        host.Run(1);
        Assert.True(Logged("scene: GameScene"));
        Reload();
        Assert.Equal(21, GameData.PowerCount);
    }

    [Fact]
    public void LockCloudShowsItsRangeAndHintAndHoldsTheScroll()
    {
        Map();
        Assert.Equal("31-45", TextOf(Lock + "LockBg/LockImg/Text"));
        Click(Lock + "LockBtn");
        string pan = "MainPanel/LockExplainPan";
        Assert.True(Shown(pan));
        Assert.Equal(GameData.LanguageYindao[0][(int)ResIndex.ResLock].RESLOCKNAME[1], TextOf(pan + "/Dlg/Explain"));
        Click(pan + "/Dlg/OkBtn");
        Assert.False(Shown(pan));

        Transform view = Find("MainPanel/Scrollect").transform;
        float y = view.localPosition.y;
        // A drag far past the cloud does not move the view the whole way, so the cloud stops the
        // scroll.
        host.Drag("MainPanel/Scrollect", -20000);
        Assert.True(view.localPosition.y > y - 20000);
    }

    [Theory]
    [InlineData(30, "31-45")]
    [InlineData(31, "46-60")]
    public void LockCloudCoversTheNextFifteenLevels(int last, string range)
    {
        // LastLevelIndex 30 keeps the cloud on 31-45; at 31 it has moved to 46-60, and the lock
        // button keeps its ButtonScript.
        GameData.LastLevelIndex = last;
        Map();
        Assert.Equal(range, TextOf(Lock + "LockBg/LockImg/Text"));
        Assert.NotNull(Find(Lock + "LockBtn").GetComponent<ButtonScript>());
    }

    [Fact]
    public void NoCloudPastLevel150AndTheScrollIsFree()
    {
        GameData.LastLevelIndex = 160;
        Map();
        // Past level 150 there is no cloud panel and a drag moves the view by exactly its amount.
        Assert.False(Shown("MainPanel/Scrollect/LevelBtnParent/ScrollLockPan"));
        Transform view = Find("MainPanel/Scrollect").transform;
        float y = view.localPosition.y;
        host.Drag("MainPanel/Scrollect", 100);
        Assert.Equal(y + 100, view.localPosition.y);
    }

    [Theory]
    [InlineData(31, 65, "congratulations_0", 0)]
    [InlineData(32, 65, "so_easy_0", 2)]
    public void LiftedCloudIsCongratulatedOnTheFirstLevelPastIt(int last, int total, string title, int line)
    {
        GameData.LastLevelIndex = last; GameData.TotalStarCount = total;
        Map();
        Click(Lock + "LockBtn");
        Assert.Equal(title, SpriteOf("MainPanel/LockExplainPan/Dlg/SoEasy"));
        Assert.Equal(GameData.LanguageYindao[0][(int)ResIndex.ResLock].RESLOCKNAME[line], TextOf("MainPanel/LockExplainPan/Dlg/Explain"));
    }

    [Fact]
    public void AchievementClaimPaysMarksLowersTheBadgeAndSaves()
    {
        GameData.UpgradeRamenFlag[0] = true; GameData.AchievementCount = 1;
        Map();
        // The badge shows the unclaimed count; claiming the first dish pays its RamenCash and
        // RamenPoint, marks it and hides the badge.
        Assert.Equal("1", TextOf("MainPanel/AchievementBtn/Badge/Text"));
        Click("AchievementBtn");
        string row = Row(Ach + "A_content/List", 0);
        Click(row + "/Lock");

        Assert.Equal(GameData.RamenList[0].RamenCash, GameData.CashCount);
        Assert.Equal(GameData.RamenList[0].RamenPoint, GameData.CoinCount);
        Assert.True(GameData.ClaimRamenFlag[0]);
        Assert.True(Shown(row + "/checkmark"));
        Assert.False(Shown("MainPanel/AchievementBtn/Badge"));
        Reload();
        Assert.True(GameData.ClaimRamenFlag[0]);
        Assert.Equal(GameData.RamenList[0].RamenPoint, GameData.CoinCount);
        // Reload proves the claim, the coins and the lowered count were saved.
        Assert.Equal(0, GameData.AchievementCount);

        Click(Ach + "Tab2");
        // Tab2 fills the list with 15 rows.
        Assert.Equal(15, Find(Ach + "A_content/List").transform.childCount);
    }

    [Fact]
    public void AchievementTutorialWaitsForAClaimableDish()
    {
        // Only map steps up to LevelStartBtn are marked, so the achievement tutorial is next, but
        // with no dish to claim it must neither open nor log an error.
        GameData.TutorialText.AddRange(new[] { "Welcome", "FirstBtn", "LevelStartBtn" });
        Save();
        host.LoadScene("LevelScene");
        Click("AchievementBtn");
        host.Run(1.2f);
        Assert.DoesNotContain(host.Log, l => l.StartsWith("error:"));
        Assert.False(Shown("MainPanel/TutorialPanel"));
        Assert.True(Shown(Ach + "A_title"));
    }

    [Fact]
    public void AchievementRowsShowLockedUnclaimedAndClaimedEntries()
    {
        // Dish 0 unlocked, dish 1 unlocked and claimed, dish 2 still locked.
        GameData.UpgradeRamenFlag[0] = GameData.UpgradeRamenFlag[1] = GameData.ClaimRamenFlag[1] = true;
        Map();
        Click("AchievementBtn");
        string list = Ach + "A_content/List";
        string open = Row(list, 0), claimed = Row(list, 1), locked = Row(list, 2);
        Assert.True(Shown(open + "/Lock/Claim"));
        Assert.False(Shown(open + "/checkmark"));
        Assert.True(Shown(claimed + "/checkmark"));
        Assert.False(Shown(claimed + "/Lock"));
        // A locked dish hides its rewards as xxx and offers no claim.
        Assert.Equal("xxx", TextOf(locked + "/Cash_T"));
        Assert.Equal("xxx", TextOf(locked + "/Point_T"));
        Assert.False(Shown(locked + "/Lock/Claim"));

        Click(open + "/Lock");
        // After the claim AchievementCount reads 0.
        Assert.Equal(0, GameData.AchievementCount);
    }

    [Fact]
    public void IngredientUpgradeSpendsFiveStarsAndResetRefundsThem()
    {
        // 12 stars pay for two upgrades at 5 each (12 to 7 to 2); the third click with 2 left
        // changes nothing. Row 1 at 3 is already Max.
        GameData.HaveStar = 12; GameData.MaterialUpgradeList[1] = 3; GameData.CashCount = 19;
        Map();
        Click("MaterialUpgradeBtn");
        string list = Mat + "A_content/List";
        string first = Row(list, 0), top = Row(list, 1);
        Assert.Equal("Max", TextOf(top + "/LevelText"));
        Assert.False(Shown(top + "/upgradeBtn"));

        Click(first + "/upgradeBtn");
        Assert.Equal(1, GameData.MaterialUpgradeList[0]);
        Assert.Equal(7, GameData.HaveStar);
        Click(first + "/upgradeBtn");
        Click(first + "/upgradeBtn");
        Assert.Equal(2, GameData.MaterialUpgradeList[0]);
        Assert.Equal(2, GameData.HaveStar);

        // Reset needs 20 cash: with 19 nothing changes.
        Click(Mat + "ResetBtn");
        Assert.Equal(19, GameData.CashCount);
        Assert.Equal(2, GameData.HaveStar);
        Assert.Equal(3, GameData.MaterialUpgradeList[1]);

        GameData.CashCount = 20;
        Click(Mat + "ResetBtn");
        // With 20 it takes all 20 and refunds 5 stars per level bought: 2 + 5 × (2 + 3) = 27, and
        // every level goes back to 0.
        host.Run(0.2f);
        Assert.Equal(0, GameData.CashCount);
        Assert.Equal(27, GameData.HaveStar);
        Assert.Equal(0, GameData.MaterialUpgradeList[1]);
        Assert.Equal("Lv:0/3", TextOf(list + "/Material_Object(Clone)/LevelText"));
        Reload();
        Assert.Equal(27, GameData.HaveStar);
    }

    [Fact]
    public void KitchenRowsOpenByLevelAndBuyingTakesThePrice()
    {
        // At level 12 (KitUpgradeList): Cream Drink and Porka Drink (needs 20) hidden; Juice buy (2 cash,
        // 150 coins); Fortune Cat top; Snack locked (needs 15); Telephone 2 cash, 100 coins; Kitchen 3 cash.
        GameData.LastLevelIndex = 12; GameData.CashCount = 3; GameData.CoinCount = 99;
        GameData.KitchenUpgrade = new int[] { -1, 0, 0, 3, 2, 1, 0 };
        Map();
        Click("KitchenUpgradeBtn");
        List<string> titles = new List<string>();
        for (int i = 0; i < Find(Kit).transform.childCount; i++)
            titles.Add(TextOf(Row(Kit, i) + "/Title"));
        Assert.Equal(new[] { "Juice", "Fortune Cat", "Snack", "Telephone", "Kitchen" }, titles);
        string juice = Kit + "/Row0", cat = Kit + "/Row1", snack = Kit + "/Row2", phone = Kit + "/Row3", kitchen = Kit + "/Row4";
        Assert.Equal("buy_0", SpriteOf(juice + "/upgradeBtn/Label"));
        Assert.Equal("level_to_unlock_0", SpriteOf(snack + "/upgradeBtn/Label"));
        Assert.Equal("upgrade_0", SpriteOf(phone + "/upgradeBtn/Label"));
        Assert.Equal("buy_0", SpriteOf(kitchen + "/upgradeBtn/Label"));
        Transform plates = Find(cat + "/upgradeStatues").transform;
        // Fortune Cat at level 3 is at its top: the row has one plate fewer than its
        // KitUpgradeList entries and every plate shows upgradeLvB.
        Assert.Equal(GameData.KitUpgradeList[3].Length - 1, plates.childCount);
        for (int i = 0; i < plates.childCount; i++)
            Assert.Equal("upgradeLvB", plates.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite.name);

        // With 99 coins both buys fail and KitchenUpgrade is unchanged; the Kitchen costs only
        // cash, so buying it takes all 3 cash, leaves the coins and turns its label to upgrade.
        Click(juice + "/upgradeBtn");
        Click(phone + "/upgradeBtn");
        Assert.Equal(new[] { -1, 0, 0, 3, 2, 1, 0 }, GameData.KitchenUpgrade);
        Click(kitchen + "/upgradeBtn");
        Assert.Equal(1, GameData.KitchenUpgrade[6]);
        Assert.Equal(0, GameData.CashCount);
        Assert.Equal(99, GameData.CoinCount);
        Assert.Equal("upgrade_0", SpriteOf(kitchen + "/upgradeBtn/Label"));
        Reload();
        Assert.Equal(1, GameData.KitchenUpgrade[6]);
        Assert.Equal(0, GameData.CashCount);
    }

    [Fact]
    public void SettingsFlipSoundAndMusicAndALanguagePickSavesAndQuits()
    {
        Map();
        Click("SettingBtn");
        Click(Set + "Sound");
        Click(Set + "Music");
        // Each click flips its switch to Off, and Reload shows both flags were saved.
        Assert.False(Shown(Set + "Sound/On") || Shown(Set + "Music/On"));
        Assert.True(Shown(Set + "Sound/Off") && Shown(Set + "Music/Off"));
        Reload();
        Assert.False(GameData.SoundFlag || GameData.MusicFlag);

        // Picking a language saves it at once, before the confirm dialog is answered; no keeps the
        // mark and closes, ok quits.
        Click(Set + "China");
        Assert.True(Shown(Up + "LangSelectedPanel"));
        Reload();
        Assert.Equal(1, GameData.LanguageIndex);
        Click(Up + "LangSelectedPanel/noBtn");
        Assert.True(Shown(Set + "China/Mark"));
        Assert.False(Shown(Up + "LangSelectedPanel"));
        Click(Set + "China");
        Click(Up + "LangSelectedPanel/okBtn");
        Assert.True(host.Quitted);
    }

    [Fact]
    public void MoreGamesFollowTheLanguageAndFreeGameShowsTheAd()
    {
        GameData.LanguageIndex = 2;
        Map();
        Click("MoregameBtn");
        // The more-games texts come from the picked language, here index 2.
        string[] names = GameData.LanguageYindao[2][(int)ResIndex.ResMoreGame].RESMOREGAMENAME;
        Assert.Equal(names[0], TextOf(More + "Ramenchef/explain"));
        Assert.Equal(names[2], TextOf(More + "wagashichef/explain"));
        Assert.Equal("more_games_21", SpriteOf(More + "Title"));

        // OK shows the interstitial ad and closes; NO only closes.
        Click("FreeBtn");
        Click(Free + "/OKbtn");
        Assert.True(Logged("ad: interstitial"));
        Assert.False(Shown(Free));
        Click("FreeBtn");
        Assert.True(Shown(Free));
        Click(Free + "/NObtn");
        Assert.False(Shown(Free));
    }

    [Fact]
    public void MapTutorialLeadsFromWelcomeToTheFirstLevel()
    {
        // A new player's map tutorial uses the first RESYINDAO lines in order.
        string[] words = GameData.LanguageYindao[0][0].RESYINDAO;
        host.LoadScene("MenuScene");
        Click("StartBtn");
        Assert.Equal(words[0], TextOf(Bubble));
        Click("TutorialPanel");
        Assert.Equal(words[1], TextOf(Bubble));
        Click("LevelBtn_1(Clone)");
        Assert.True(Shown(Start));
        Assert.Equal(1, GameData.LevelIndex);
        // The third line appears after a 0.6 s wait with the start panel open.
        host.Run(0.6f);
        Assert.Equal(words[2], TextOf(Bubble));
        Click("StartBtn(Clone)");
        // Starting costs 3 of a new player's stamina, leaving 21.
        Assert.Equal(21, GameData.PowerCount);
        host.Run(1);
        Assert.True(Logged("scene: GameScene"));
        Reload();
        // After Reload the save holds the three map steps.
        Assert.Subset(new HashSet<string>(GameData.TutorialText), new HashSet<string> { "Welcome", "FirstBtn", "LevelStartBtn" });
    }

    /// <summary>Sets every saved field from k (k = 1 gives non-default values).</summary>
    static void SetPlayer(int k)
    {
        // Most fields take a value from k, so the k = 2 player set before Reload differs from the
        // saved k = 1 player; entries at fixed indexes such as LevelStars[179] sit beside those at
        // index k.
        GameData.SoundFlag = GameData.MusicFlag = k != 1;
        GameData.LockClickFlag = k == 1;
        GameData.LanguageIndex = k; GameData.CashCount = 10 * k + 1; GameData.CoinCount = 20 * k + 3; GameData.PowerCount = 5 + k;
        GameData.PowerTime = new DateTime(2020, 1, k, 3, 4, 5); GameData.HaveStar = 7 * k; GameData.TotalStarCount = 9 * k;
        GameData.LastLevelIndex = 40 + k; GameData.LevelIndex = 30 + k; GameData.AchievementCount = k + 2; GameData.UpgradeMatCount = k + 4;
        GameData.LevelStars[k] = 3; GameData.LevelStars[179] = k;
        GameData.TutorialText.Add("Step" + k); GameData.UpgradeRamen.Add("Ramen " + k); GameData.UpgradeCustomer.Add(k);
        GameData.UpgradeRamenFlag[k] = GameData.ClaimRamenFlag[81] = true;
        GameData.UpgradeDrink[k] = "Juice " + k;
        GameData.UpgradeDrinkFlag[14] = GameData.ClaimDrinkFlag[k] = true;
        GameData.UpgradeCustomerFlag[7] = GameData.ClaimCustomerFlag[k] = true;
        GameData.KitchenUpgrade[k] = k + 1; GameData.MaterialUpgradeList[39] = k;
    }

    /// <summary>
    /// Joins items with commas so whole arrays and lists compare as one string.
    /// </summary>
    static string J<T>(IEnumerable<T> a) { return string.Join(",", a); }

    static string Player()
    {
        // PowerTime is compared by Ticks for an exact value.
        return J(new object[] { GameData.SoundFlag, GameData.MusicFlag, GameData.LockClickFlag, GameData.LanguageIndex, GameData.CashCount, GameData.CoinCount, GameData.PowerCount,
            GameData.PowerTime.Ticks, GameData.HaveStar, GameData.TotalStarCount, GameData.LastLevelIndex, GameData.LevelIndex,
            GameData.AchievementCount, GameData.UpgradeMatCount, J(GameData.LevelStars), J(GameData.TutorialText), J(GameData.UpgradeRamen),
            J(GameData.UpgradeRamenFlag), J(GameData.ClaimRamenFlag), J(GameData.UpgradeDrink), J(GameData.UpgradeDrinkFlag),
            J(GameData.ClaimDrinkFlag), J(GameData.UpgradeCustomer), J(GameData.UpgradeCustomerFlag), J(GameData.ClaimCustomerFlag),
            J(GameData.KitchenUpgrade), J(GameData.MaterialUpgradeList) });
    }

    [Fact]
    public void SaveIsReadBackWholeInANewRun()
    {
        SetPlayer(1);
        GameData.AchievementPanelFlag = true;
        string saved = Player();
        Save();
        new Host();
        // Reload runs after a new Host and the k = 2 values, so the match must come from the save
        // alone, and list entries added by SetPlayer(2) must not remain.
        SetPlayer(2);
        GameData.AchievementPanelFlag = false;
        Reload();
        Assert.Equal(saved, Player());
        // AchievementPanelFlag is not brought back by the read: it keeps the false set after the
        // save.
        Assert.False(GameData.AchievementPanelFlag);
    }
}
