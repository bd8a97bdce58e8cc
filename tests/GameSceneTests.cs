/*
 * Tests of the cooking level: each test prepares GameData, saves it, loads GameScene through the
 * host, then clicks objects by name or path and runs simulated seconds. Results are read from the
 * scene's GameSceneController, the food buttons' counts, object names and texts, and from the host
 * log of scenes, sounds and ads. Reload reads the save back into GameData, so an assertion after
 * it checks what the game wrote rather than what is in memory.
 */
using System.Linq;
using Xunit;

public class GameSceneTests : GameTest
{
	const string Dlg = "Canvas/CompletePanel/Dlg/";
	const string Phone = "Canvas/GameControllerPanel/TelephoneDlg/";

	/// <summary>
	/// Skipping tutorials is optional so the tutorial tests can mark only the steps they want; the
	/// save is written before the scene loads.
	/// </summary>
	void Play(int level, bool skip)
	{
		GameData.LevelIndex = level;
		if (skip) SkipTutorials();
		Save();
		host.LoadScene("GameScene");
	}
	/// <summary>
	/// Looks the controller up on every call rather than keeping it, so it follows the current
	/// scene after Replay or Retry loads a new one.
	/// </summary>
	GameSceneController Game() { return Find("GameControllerPanel").GetComponent<GameSceneController>(); }
	/// <summary>
	/// Slot is zero-based while button names are one-based: slot 0 is Food_1, slot 7 is Food_8.
	/// </summary>
	int Count(int slot) { return Game().FoodBtn[slot].GetComponent<FoodBtnScript>().FoodCount; }
	/// <summary>
	/// The coin view shows the score as the name of its first child, so the tests compare that name
	/// with m_score as a string.
	/// </summary>
	string CoinShown() { return Find("CoinView").transform.GetChild(0).name; }
	/// <summary>
	/// Last with a predicate throws when no scene line was logged, which fails the test.
	/// </summary>
	string LastScene() { return host.Log.Last(l => l.StartsWith("scene: ")); }
	void Refused(string button)
	{
		// Clearing the log first makes sure the checked sound comes from this click; a refused
		// order plays dao_la_ji and keeps the dialog open.
		host.Log.Clear();
		Click(button);
		Assert.Equal("sound: dao_la_ji", host.Log.Last(l => l.StartsWith("sound: ")));
		Assert.True(Shown("TelephoneDlg"));
	}
	/// <summary>
	/// Counts which of Close_star_1 to Close_star_3 on the complete dialog are shown.
	/// </summary>
	int StarsShown() { return Enumerable.Range(1, 3).Count(i => Shown(Dlg + "Close_star_" + i)); }
	// Plays the level to its end with that many coins.
	void EndWith(int score)
	{
		Game().m_score = score;
		// The run length is m_GiveNow of the current row of KitUpgradeList[6] divided by 10
		// seconds, plus 0.1 s so the end is passed; a value of 600 would give 60.1 s.
		host.Run(GameData.KitUpgradeList[6][GameData.KitchenUpgrade[6]].m_GiveNow / 10f + 0.1f);
		Assert.True(Shown("CompletePanel"));
	}
	void Order(int score, int slot)
	{
		// Sets the coins first, because the phone checks the score when an order is sent; slot 0
		// picks Food_Btn_1.
		Game().m_score = score;
		Click("market_phone");
		Click(Phone + "Dlg/ContentPanel/Food_Btn_" + (slot + 1));
	}

	[Fact]
	public void FoodsGoIntoTheBowlAndTheGuestPaysThem()
	{
		Play(1, true);
		int c0 = Count(0), c1 = Count(1);
		Click("Food_1");
		Click("Food_2");
		Assert.Equal(c0 - 1, Count(0));
		Assert.Equal(c1 - 1, Count(1));
		// The first click on the guest leaves the score at 0 and only the second pays for both
		// foods, which the coin view then shows.
		Click("Guest");
		Assert.Equal(0, Game().m_score);
		Click("Guest");
		int coins = GameData.FoodCost[0].m_Coin + GameData.FoodCost[1].m_Coin;
		Assert.Equal(coins, Game().m_score);
		Assert.Equal(coins.ToString(), CoinShown());
	}

	[Fact]
	public void FoodBarLocksDrinksAndSnackUntilBought()
	{
		Play(1, true);
		Assert.Equal("gameLock", SpriteOf("Food_8"));
		Assert.Equal("gameLock", SpriteOf("Food_16"));
		// Food_8 and Food_16 stay locked for a new player; with KitchenUpgrade[0] at 2 the first
		// drink opens with m_GiveNow of that row as its count, while the next drink, Food_9, stays
		// locked.
		GameData.KitchenUpgrade[0] = 2;
		Play(1, true);
		Assert.Equal("drink_2012", SpriteOf("Food_8"));
		Assert.Equal(GameData.KitUpgradeList[0][2].m_GiveNow, Count(7));
		Assert.Equal("gameLock", SpriteOf("Food_9"));
	}

	[Fact]
	public void PauseStopsTheClockAndContinueRestartsIt()
	{
		Play(1, true);
		Click("PauseBtn");
		Assert.False(Game().StartFlag);
		Assert.True(Shown("PausePanel"));
		// 61 seconds while paused do not end the level, so the clock is stopped.
		host.Run(61);
		Assert.False(Shown("CompletePanel"));
		Click("continueBtn");
		Assert.True(Game().StartFlag);
		Assert.False(Shown("PausePanel"));
		Game().m_score = 100;
		// With the clock running again, another 61 seconds end the level.
		host.Run(61);
		Assert.True(Shown("CompletePanel"));
		Click("PauseBtn");
		Click("continueBtn");
		host.Run(1);
		// Pausing and continuing over the complete panel must not undo the result: after Reload
		// CoinCount holds the 100 coins of the run.
		Reload();
		Assert.Equal(100, GameData.CoinCount);
	}

	[Theory]
	[InlineData(7, "GameScene", 4)]
	[InlineData(2, "LevelScene", 2)]
	public void RetryTakesThreeStamina(int power, string scene, int saved)
	{
		// Retry costs 3 stamina only when there is enough: 7 becomes 4 and the level restarts,
		// while 2 is kept and the player goes back to the map.
		GameData.PowerCount = power;
		Play(1, true);
		Click("PauseBtn");
		Click("RetryBtn");
		Assert.Equal("scene: " + scene, LastScene());
		Reload();
		Assert.Equal(saved, GameData.PowerCount);
	}

	[Fact]
	public void PauseSoundMusicAndMenu()
	{
		Play(1, true);
		Click("PauseBtn");
		Click("soundBtn");
		Click("MusicBtn");
		// Reload reads the flags back, so they were saved when toggled.
		Reload();
		Assert.False(GameData.SoundFlag);
		Assert.False(GameData.MusicFlag);
		Click("Canvas/GameControllerPanel/PausePanel/Image/MenuBtn");
		Assert.Equal("scene: LevelScene", LastScene());
	}

	[Fact]
	public void TelephoneCarryLimitAndDeselect()
	{
		Play(1, true);
		Click("market_phone");
		Assert.True(Shown("TelephoneDlg"));
		Assert.Equal("0/1", TextOf("Get_CountText"));
		Click(Phone + "Dlg/ContentPanel/Food_Btn_1");
		// The phone starts with room for one food: a second pick is refused and stays unchecked
		// until the first is deselected.
		Click(Phone + "Dlg/ContentPanel/Food_Btn_2");
		Assert.Equal("1/1", TextOf("Get_CountText"));
		Assert.False(Shown(Phone + "Dlg/ContentPanel/Food_Btn_2/Check_mark"));
		Click(Phone + "Dlg/ContentPanel/Food_Btn_1");
		Assert.Equal("0/1", TextOf("Get_CountText"));
		Click(Phone + "Dlg/ContentPanel/Food_Btn_2");
		Assert.Equal("1/1", TextOf("Get_CountText"));
		Assert.True(Shown(Phone + "Dlg/ContentPanel/Food_Btn_2/Check_mark"));
	}

	[Fact]
	public void NormalOrderIsPaidAfterTwoSecondsAndDeliveredOnTheLevelClock()
	{
		Play(1, true);
		int c = Count(0);
		Order(100, 0);
		Click("FreeBtn");
		Assert.False(Shown("TelephoneDlg"));
		// After 1.5 s neither the price nor the food has moved.
		host.Run(1.5f);
		Assert.Equal(100, Game().m_score);
		Assert.Equal(c, Count(0));
		Click("PauseBtn");
		// The payment comes while paused (2.5 s since ordering, 1 of them paused), so it runs on
		// its own clock; the food still waits.
		host.Run(1);
		Assert.Equal(100 - GameData.FoodCost[0].m_Supply, Game().m_score);
		Assert.Equal(c, Count(0));
		Click("continueBtn");
		// 0.6 s more of running play, 2.1 s on the level clock, brings the delivery of 5, and the
		// coin view follows the charged score.
		host.Run(0.6f);
		Assert.Equal(c + 5, Count(0));
		Assert.Equal(Game().m_score.ToString(), CoinShown());
	}

	[Fact]
	public void ExpressOrderCostsTwentyFiveMoreAndRefillsAtOnce()
	{
		Play(1, true);
		int c = Count(1);
		Order(100, 1);
		Click("ExpressBtn");
		// Express charges m_Supply plus 25 at once, and the 5 foods come without waiting.
		Assert.Equal(100 - GameData.FoodCost[1].m_Supply - 25, Game().m_score);
		Assert.Equal(c + 5, Count(1));
		Assert.False(Shown("TelephoneDlg"));
	}

	[Fact]
	public void TelephoneRefusesEmptyOrdersAndShortCoins()
	{
		Play(1, true);
		int c = Count(0), supply = GameData.FoodCost[0].m_Supply;
		Click("market_phone");
		// With nothing picked the free order is refused; then one coin short of m_Supply refuses
		// it again, and m_Supply + 24 refuses the express order, which needs 25 more.
		Refused("FreeBtn");
		Order(supply - 1, 0);
		Refused("FreeBtn");
		Game().m_score = supply + 24;
		Refused("ExpressBtn");
		// Three seconds later the refused orders have charged and delivered nothing.
		host.Run(3);
		Assert.Equal(supply + 24, Game().m_score);
		Assert.Equal(c, Count(0));
	}

	[Fact]
	public void ThreeStarsRewardUnlockAndSave()
	{
		GameData.LastLevelIndex = 6;
		GameData.PowerCount = 23;
		GameData.CoinCount = 10;
		Play(6, true);
		// LevelScoreNumber is indexed from zero, so level 6 reads entry 5; reaching it gives three
		// stars.
		EndWith(GameData.LevelScoreNumber[5]);
		Assert.Equal(3, StarsShown());
		Reload();
		// After Reload the save holds the rewards: 3 stars for the level and both star totals, 2
		// cash, one stamina (23 to 24), the score in coins, the dish of LevelNoodleviewList[5][0]
		// (one-based, hence the - 1), customers 1 to 3 and level 7 opened.
		Assert.Equal(3, GameData.LevelStars[5]);
		Assert.Equal(3, GameData.TotalStarCount);
		Assert.Equal(3, GameData.HaveStar);
		Assert.Equal(2, GameData.CashCount);
		Assert.Equal(24, GameData.PowerCount);
		Assert.Equal(10 + GameData.LevelScoreNumber[5], GameData.CoinCount);
		Assert.True(GameData.UpgradeRamenFlag[GameData.LevelNoodleviewList[5][0] - 1]);
		Assert.Equal(new[] { 1, 2, 3 }, GameData.UpgradeCustomer.OrderBy(x => x));
		Assert.Equal(7, GameData.LastLevelIndex);
	}

	[Fact]
	public void ReplayKeepsTheBetterResultOnly()
	{
		Play(1, true);
		EndWith(66);
		Click(Dlg + "ReplayBtn");
		EndWith(100);
		Click(Dlg + "ReplayBtn");
		EndWith(33);
		// The last run's 33 coins show one star, but the saved result stays the best of 66, 100
		// and 33, and the totals count its 3 stars once.
		Assert.Equal(1, StarsShown());
		Reload();
		Assert.Equal(3, GameData.LevelStars[0]);
		Assert.Equal(3, GameData.TotalStarCount);
		Assert.Equal(3, GameData.HaveStar);
	}

	[Theory]
	[InlineData(32, 0)]
	[InlineData(33, 1)]
	[InlineData(66, 2)]
	[InlineData(100, 3)]
	public void StarRule(int score, int stars)
	{
		Play(1, true);
		EndWith(score);
		// On level 1 the rule reads 33 coins for one star, 66 for two and 100 for three; 32 gives
		// none and does not open level 2.
		Assert.Equal(stars, StarsShown());
		Assert.Equal(stars, GameData.LevelStars[0]);
		Assert.Equal(stars > 0 ? 2 : 1, GameData.LastLevelIndex);
	}

	[Theory]
	[InlineData(30, 56, 30)]
	[InlineData(30, 57, 31)]
	[InlineData(165, 300, 166)]
	public void NextLevelIsHeldAtACloud(int level, int total, int last)
	{
		GameData.LastLevelIndex = level;
		GameData.TotalStarCount = total;
		Play(level, true);
		// From level 30 the next level opens only with enough stars: a total of 56 before the run
		// holds it at 30, 57 lets it go to 31; at level 165 a total of 300 moves on to 166.
		EndWith(GameData.LevelScoreNumber[level - 1]);
		Reload();
		Assert.Equal(last, GameData.LastLevelIndex);
	}

	[Theory]
	[InlineData("NextLevelBtn", "LevelScene", 2, null)]
	[InlineData("achievementBtn", "LevelScene", 1, "MainPanel/UpgradePanel/AchievementPan")]
	[InlineData("MenuBtn", "LevelScene", 1, "MainPanel/UpgradePanel/MaterialUpgradePan")]
	[InlineData("ReplayBtn", "GameScene", 1, null)]
	public void CompleteButtonsLeadWhereTheySay(string button, string scene, int level, string panel)
	{
		Play(1, true);
		EndWith(100);
		// Every button logs an interstitial ad; Next raises LevelIndex to 2, while the achievement
		// and menu buttons open their panel on the map.
		Click(Dlg + button);
		Assert.Equal("scene: " + scene, LastScene());
		Assert.Contains("ad: interstitial", host.Log);
		Assert.Equal(level, GameData.LevelIndex);
		if (panel != null) Assert.True(Shown(panel));
	}

	[Fact]
	public void TutorialChainServesTheGuestAndUsedUpOpensThePhone()
	{
		// Only the map steps are marked, so the level starts at FirstPerson and each click moves
		// the chain on.
		GameData.TutorialText.AddRange(new[] { "Welcome", "FirstBtn", "LevelStartBtn" });
		Play(1, false);
		Assert.True(Shown("TutorialPanel"));
		Assert.True(GameData.TutorialFlag("FirstPerson"));
		Click("TutorialPanel");
		Assert.True(GameData.TutorialFlag("FirstRamenView"));
		// soup is the index of the first food of m_Type 1; its button is named with that index
		// plus 1.
		int soup = GameData.FoodCost.ToList().FindIndex(f => f.m_Type == 1), c0 = Count(0), cs = Count(soup);
		Click("Guest(Clone)");
		Click("Food_1(Clone)");
		Click("Food_2(Clone)");
		Click("Food_" + (soup + 1) + "(Clone)");
		Assert.Equal(c0 - 1, Count(0));
		Assert.Equal(cs - 1, Count(soup));
		Assert.True(GameData.TutorialFlag("CompleteFood"));
		// The two clicks on the object named New Game Object step through CompleteFood and
		// GetCoin; the second pays all three foods and closes the overlay.
		Click("New Game Object");
		Assert.True(GameData.TutorialFlag("GetCoin"));
		Click("New Game Object");
		Assert.Equal(GameData.FoodCost[0].m_Coin + GameData.FoodCost[1].m_Coin + GameData.FoodCost[soup].m_Coin, Game().m_score);
		Assert.False(Shown("TutorialPanel"));
		// Emptying slot 2 and tapping Food_3 brings the UsedUp step, which stops the clock until
		// the phone opens.
		Game().FoodBtn[2].GetComponent<FoodBtnScript>().FoodCount = 0;
		Click("Food_3");
		Assert.False(Game().StartFlag);
		Assert.True(GameData.TutorialFlag("UsedUp"));
		Click("market_phone(Clone)");
		Assert.True(Shown("TelephoneDlg"));
		Assert.True(Game().StartFlag);
		// Reload shows the steps reached were saved.
		Reload();
		Assert.True(GameData.TutorialFlag("GetCoin"));
	}

	[Fact]
	public void TutorialDrinkAndSnackAreServedAndPaid()
	{
		GameData.TutorialText.AddRange(new[] { "Welcome", "FirstBtn", "LevelStartBtn", "FirstPerson", "FirstRamenView", "FirstFood", "SecondFood", "SoupFood", "CompleteFood", "GetCoin" });
		// KitchenUpgrade[0] and [4] at 1 open the first drink (slot 7) and the snack (slot 15),
		// and the steps up to GetCoin are marked so the chain goes on from there.
		GameData.KitchenUpgrade[0] = GameData.KitchenUpgrade[4] = 1;
		Play(1, false);
		int drink = Count(7);
		Click("TutorialPanel");
		Click("Food_8(Clone)");
		Click("New Game Object");
		Assert.Equal(drink - 1, Count(7));
		Assert.Equal("Tap the snack, then the guest, to serve it.", TextOf("Canvas/GameControllerPanel/TutorialPanel/Guide_girl/Bubble/Text"));
		Click("Food_16(Clone)");
		Click("Guest");
		// Three guest clicks serve the snack; the score then holds the coins of both food 7 and
		// food 15.
		Click("Guest");
		Click("Guest");
		Assert.Equal(GameData.FoodCost[7].m_Coin + GameData.FoodCost[15].m_Coin, Game().m_score);
	}
}
