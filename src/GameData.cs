/*
 * Holds the game's shared state in static fields. Its static constructor builds the fixed tables
 * once, before the class is first used: screen positions, target scores and noodle lists for 180
 * levels; text resources for three languages, each split from one '|'-joined string; and the
 * ramen, drink, guest, kitchen-item and food-bar tables, whose names come from the first language.
 * The sprite atlases are loaded from Resources while the class initializes. The player fields
 * start with a new player's values until GameSaveController.GameDataRead overwrites them. The
 * helpers find sprites by name, build number images from a digit font and start one-shot scale or
 * move tweens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's shared state: player progress (saved by GameSaveController; the initial values are a
/// new player's), run-time switches, the fixed tables, the sprite atlases and small helpers.
/// </summary>
public class GameData
{
	public static bool SoundFlag = true, MusicFlag = true;
	public static int LanguageIndex;
	public static int CashCount, CoinCount, PowerCount = 24;
	public static DateTime PowerTime = DateTime.Now;
	public static int HaveStar, TotalStarCount;
	/// <summary>
	/// Per-level arrays use the level number minus one as index, as GameSceneController does with
	/// LevelStars[last - 1] and LevelScoreNumber[LevelIndex - 1].
	/// </summary>
	public static int[] LevelStars = new int[180];
	public static int LastLevelIndex = 1, LevelIndex;
	public static int AchievementCount, UpgradeMatCount;
	public static bool AchievementPanelFlag, MaterialPanelFlag, LockClickFlag;
	public static List<string> TutorialText = new List<string>();
	public static List<string> UpgradeRamen = new List<string>();
	/// <summary>
	/// The sizes match the tables built below: 82 ramen, 15 drinks, 8 guests, 7 kitchen items in
	/// KITCHENUPGRADE order and 40 ingredients.
	/// </summary>
	public static bool[] UpgradeRamenFlag = new bool[82], ClaimRamenFlag = new bool[82];
	public static string[] UpgradeDrink = new string[15];
	public static bool[] UpgradeDrinkFlag = new bool[15], ClaimDrinkFlag = new bool[15];
	public static List<int> UpgradeCustomer = new List<int>();
	public static bool[] UpgradeCustomerFlag = new bool[8], ClaimCustomerFlag = new bool[8];
	public static int[] KitchenUpgrade = new int[7];
	public static int[] MaterialUpgradeList = new int[40];

	public static bool TestMode = false;
	public static Vector2 Can_Size = new Vector2(640, 1136);
	/// <summary>
	/// The language index as text, e.g. 2 gives "2".
	/// </summary>
	public static string LangFileName { get { return LanguageIndex.ToString(); } }

	/// <summary>Star totals that lift each cloud of the level map (LevelSceneController.LockPanView).</summary>
	public static int[] unlockPoint = { 60, 90, 140, 190, 220, 255, 290, 330, 365, 405 };
	public static Vector2[] LevelBtnPos = new Vector2[180];
	public static int[] LevelScoreNumber = new int[180];
	public static int[][] LevelNoodleviewList = new int[180][];
	public static List<_RAMEN> RamenList = new List<_RAMEN>();
	public static List<Drinks> DrinkList = new List<Drinks>();
	public static List<_Guest> GuestList = new List<_Guest>();
	public static KitUpgrade[][] KitUpgradeList = new KitUpgrade[7][];
	public static FoodCost[] FoodCost = new FoodCost[16];
	public static LanguageRes[][] LanguageYindao = new LanguageRes[3][];

	public static Sprite[] S_levelui = I("levelui"), S_levelbtn = I("levelbtn"), S_checked = I("checked"),
		S_public1 = I("public1"), S_lock = I("lock"), S_lockpoup = I("lockpoup"), S_guide = I("guide"),
		S_collection = I("collection"), S_publicramen = I("publicramen"), S_publicdrink = I("publicdrink"),
		S_publicguest1 = I("publicguest1"), S_publicguest2 = I("publicguest2"), S_publicguest3 = I("publicguest3"),
		S_publicguest4 = I("publicguest4"), S_gamefood = I("gamefood"), S_closing = I("closing"),
		S_upgradekitchen = I("upgradekitchen"), S_upgradefood = I("upgradefood"), S_phone = I("phone"),
		S_publicfoodbtn = I("publicfoodbtn"), S_pause = I("pause"), S_moregame = I("moregame"),
		S_reward = I("reward"), S_setting = I("setting");
	public static Sprite[] S_N_num = N("num"), S_N_count_down = N("count_down"), S_N_level_num = N("level_num_0"),
		S_N_closing_Score = N("closing_score"), S_N_closing_rewards = N("closing_rewards"), S_N_price_num = N("price_num");

	static Sprite[] I(string folder) { return Resources.LoadAll<Sprite>("Image/" + folder); }
	static Sprite[] N(string folder) { return Resources.LoadAll<Sprite>("numFont/" + folder); }

	// Per language, '|'-separated: 0-19 tutorial bubbles, 20 start panel target, 21 ingredient panel
	// title, 22 ingredient word, 23 ingredient explain, 24-30 kitchen items (24-26 also name the
	// drinks), 31-37 their intros, 38-40 achievement tabs, 41 ramen word, 42-49 guests, 50-51
	// closing, 52 cloud lifted, 53 cloud hint ({0} = stars), 54-56 more games.
	static readonly string[] Words = {
		"Welcome to your ramen shop! Tap level 1 to begin.|Tap the level to open it.|Tap Play to start cooking.|Here comes your first guest!|The bubble shows the ramen the guest wants.|Tap the noodles to put them in the bowl.|Now add the topping.|Pour in the soup.|The ramen is ready. Tap the guest to serve it.|Tap the guest to collect the coins.|You unlocked something new! Open the achievements.|Tap here to claim your reward.|Drinks are ready on the bar.|Tap the drink to pick it up.|Tap the guest to give the drink.|This food is used up. Call for supplies.|The guest does not like this ramen.|Tap the snack, then the guest, to serve it.|New kitchen items are ready.|Try the new item here." +
		"|Target score|Spend 5 stars to raise an ingredient one level.|Ingredient|Guests pay more for it at each level." +
		"|Cream Drink|Juice|Porka Drink|Fortune Cat|Snack|Telephone|Kitchen|Guests can order cream drinks.|Guests can order juice.|Guests can order porka drinks.|Brings extra coins.|More snacks at the start.|Carry more supplies in one call.|More time for each level." +
		"|Ramen|Drinks|Guests|Ramen|Boy|Girl|Old Man|Old Lady|Uncle|Japanese Girl|Samurai|Special Guest|Try again, you can do better!|Excellent! Three stars!|The cloud is gone! New levels are open.|Collect {0} stars to clear this cloud." +
		"|Cook noodles for hungry guests.|Roll sushi for your guests.|Make Japanese sweets.",
		"欢迎来到你的拉面店！点击第1关开始。|点击关卡打开它。|点击开始，开始做面。|第一位客人来了！|气泡里是客人想要的拉面。|点击面条，放进碗里。|再加上配料。|倒入汤。|拉面做好了，点击客人上菜。|点击客人收取金币。|解锁了新内容！打开成就看看。|点击这里领取奖励。|饮料已经准备好了。|点击饮料拿起它。|点击客人送上饮料。|这种食材用完了，打电话订货吧。|客人不喜欢这碗拉面。|点击小吃，再点击客人送上。|新的厨房物品准备好了。|在这里试试新物品。" +
		"|目标分数|用5颗星把一种食材提升一级。|食材|每升一级，客人付得更多。" +
		"|奶油饮料|果汁|波卡饮料|招财猫|小吃|电话|厨房|客人可以点奶油饮料。|客人可以点果汁。|客人可以点波卡饮料。|带来额外的金币。|开局时有更多小吃。|一次电话能订更多货。|每关有更多时间。" +
		"|拉面|饮料|客人|拉面|男孩|女孩|老爷爷|老奶奶|大叔|日本女孩|武士|特别客人|再试一次，你可以做得更好！|太棒了！三颗星！|云散开了！新关卡已开放。|收集{0}颗星来驱散这片云。" +
		"|为饥饿的客人煮面。|为客人卷寿司。|做日式点心。",
		"مرحبا بك في مطعم الرامن! اضغط على المرحلة 1 للبدء.|اضغط على المرحلة لفتحها.|اضغط على ابدأ لتبدأ الطبخ.|ها هو ضيفك الأول!|الفقاعة تعرض الرامن الذي يريده الضيف.|اضغط على النودلز لوضعها في الوعاء.|أضف الآن الإضافات.|اسكب الحساء.|الرامن جاهز. اضغط على الضيف لتقديمه.|اضغط على الضيف لجمع العملات.|فتحت شيئا جديدا! افتح الإنجازات.|اضغط هنا لأخذ مكافأتك.|المشروبات جاهزة.|اضغط على المشروب لأخذه.|اضغط على الضيف لتقديم المشروب.|نفد هذا الطعام. اتصل لطلب المؤن.|الضيف لا يحب هذا الرامن.|اضغط على الوجبة الخفيفة ثم على الضيف لتقديمها.|أدوات مطبخ جديدة جاهزة.|جرب الأداة الجديدة هنا." +
		"|النتيجة المطلوبة|استخدم 5 نجوم لرفع مكون مستوى واحدا.|مكون|يدفع الضيوف أكثر في كل مستوى." +
		"|مشروب الكريمة|عصير|مشروب بوركا|قطة الحظ|وجبة خفيفة|هاتف|مطبخ|يمكن للضيوف طلب مشروب الكريمة.|يمكن للضيوف طلب العصير.|يمكن للضيوف طلب مشروب بوركا.|تجلب عملات إضافية.|وجبات خفيفة أكثر في البداية.|مؤن أكثر في كل اتصال.|وقت أطول لكل مرحلة." +
		"|رامن|مشروبات|ضيوف|رامن|ولد|بنت|رجل عجوز|سيدة عجوز|عم|فتاة يابانية|ساموراي|ضيف خاص|حاول مرة أخرى، يمكنك أفضل!|ممتاز! ثلاث نجوم!|اختفت الغيمة! المراحل الجديدة مفتوحة.|اجمع {0} نجمة لإزالة هذه الغيمة." +
		"|اطبخ النودلز للضيوف الجائعين.|لف السوشي لضيوفك.|اصنع حلويات يابانية.",
	};

	/// <summary>
	/// Field initializers such as Words and unlockPoint run before this body, so the text tables
	/// below can already read them. The language loop must come before the ramen, drink and guest
	/// loops, because those take their names from LanguageYindao[0].
	/// </summary>
	static GameData()
	{
		for (int i = 0; i < 180; i++)
		{
			// x swings up to 150 either side of 320 and y climbs 100 per level: level 1 sits at
			// (320, 100) and level 2 at about (404.7, 200), since sin 0.6 is about 0.565.
			LevelBtnPos[i] = new Vector2(320 + 150 * (float)Math.Sin(i * 0.6), 100 + 100 * i);
			// Level 1 needs 100 and level 180 needs 100 + 20 * 179 = 3680; LevelEnd gives three
			// stars at this score.
			LevelScoreNumber[i] = 100 + 20 * i;
			// Lists have 3, 4 or 5 entries in turn. The first entry is a ramen number that cycles
			// through 1 to 82; the others fall in 0 to 82. For i = 1 the list is [2, 16, 27, 38].
			int[] r = new int[3 + i % 3];
			r[0] = i % 82 + 1;
			for (int j = 1; j < r.Length; j++) r[j] = (i * 5 + j * 11) % 83;
			LevelNoodleviewList[i] = r;
		}

		for (int l = 0; l < 3; l++)
		{
			// Each language string splits into the parts numbered in the comment on Words. The
			// ranges below end exclusive, so w[0..20] takes parts 0 to 19.
			string[] w = Words[l].Split('|');
			LanguageRes[] r = new LanguageRes[16];
			// Every one of the 16 slots gets a new LanguageRes first, so a slot that no line below
			// fills is still not null.
			for (int k = 0; k < 16; k++) r[k] = new LanguageRes();
			r[(int)ResIndex.ResYindao].RESYINDAO = w[0..20];
			r[(int)ResIndex.ResChecked].RESCHECK = w[20];
			r[(int)ResIndex.ResUpgrade].RESUPGRADETITLE = w[21];
			// One title per ingredient, numbered from 1: index 2 reads "Ingredient 3" in English.
			r[(int)ResIndex.ResUpgrade].RESUPGRADEINTRO = Texts(40, i => w[22] + " " + (i + 1));
			r[(int)ResIndex.ResUpgrade].RESUPGRADEEXPLAIN = Texts(40, i => w[23]);
			r[(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADENAME = w[24..31];
			r[(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADEEXPLAIN = w[31..38];
			r[(int)ResIndex.ResTasks].RESTASKS = w[38..41];
			// 83 entries, so ramen number i (1 to 82) indexes its own name; entry 0 is only
			// filler.
			r[(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME = Texts(83, i => i == 0 ? "" : w[41] + " " + i);
			// Drink i takes its kitchen item's name w[24 + (i - 1) / 5] and level (i - 1) % 5 + 1.
			// For example, i = 7 gives w[25] and level 2, "Juice 2" in English.
			r[(int)ResIndex.ResTasksDrinks].RESTASKSDRINKNAME = Texts(16, i => i == 0 ? "" : w[24 + (i - 1) / 5] + " " + ((i - 1) % 5 + 1));
			r[(int)ResIndex.ResTasksCustomers].RESTASKSCUSTOMERNAME = Texts(9, i => i == 0 ? "" : w[41 + i]);
			r[(int)ResIndex.ResClosing].RESCLOSING = w[50..52];
			// Entry 0 is the cloud-lifted text. Entries 1 to 10 fill the hint with each cloud's
			// star total, e.g. entry 1 asks for 60 stars.
			r[(int)ResIndex.ResLock].RESLOCKNAME = Texts(11, i => i == 0 ? w[52] : string.Format(w[53], unlockPoint[i - 1]));
			r[(int)ResIndex.ResMoreGame].RESMOREGAMENAME = w[54..57];
			LanguageYindao[l] = r;
		}

		// RamenType groups ramen numbers through RamenIMGNum: ramen 1 to 12 are type 1 and 13 to
		// 26 are type 2.
		for (int i = 0; i < 82; i++)
			RamenList.Add(new _RAMEN { RamenType = RamenIMGNum(i + 1), Name = LanguageYindao[0][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME[i + 1], RamenCash = 1 + i % 3, RamenPoint = 20 + 10 * (i % 5), DrinkType = i % 3 });
		// File names run drink_2011 to drink_2025, five levels per kitchen drink. This is the same
		// numbering as GameSceneController's 2011 + 5 * item + level - 1. m_Cash rises by one for
		// each group of five.
		for (int i = 0; i < 15; i++)
			DrinkList.Add(new Drinks { m_cost = 5 + i, m_Name = LanguageYindao[0][(int)ResIndex.ResTasksDrinks].RESTASKSDRINKNAME[i + 1], m_FileName = "drink_" + (2011 + i), m_Cash = 1 + i / 5, m_Coin = 30 + 10 * (i % 5) });
		// The level at which each guest type, 1 to 8, first appears.
		int[] appear = { 0, 2, 5, 10, 20, 30, 45, 60 };
		for (int i = 0; i < 8; i++)
			GuestList.Add(new _Guest { Type = i + 1, Name = LanguageYindao[0][(int)ResIndex.ResTasksCustomers].RESTASKSCUSTOMERNAME[i + 1], Cash = 2 + i / 2, Point = 50 + 25 * i, AppearLevel = appear[i] });

		// Kitchen items in KITCHENUPGRADE order: top level, price per level (cash, coin; 0 = not
		// asked), level needed (base + step per level), and the item's value at each level.
		int[] top = { 5, 5, 5, 3, 3, 4, 4 }, cash = { 0, 2, 3, 0, 2, 1, 3 }, coin = { 100, 150, 0, 200, 0, 50, 0 };
		int[] needBase = { 3, 10, 20, 1, 5, 0, 2 }, needStep = { 0, 0, 0, 5, 5, 3, 4 };
		// Gives an item's value at level k. For items 0 to 2 it is 0 at level 0, then 3 + k. Item
		// 3 gives 5k. Item 4 gives 0, then 1 + 2k. Item 5 gives k. Item 6 gives 600 + 50k, which
		// GameSceneController divides by 10, so level 0 gives 60 seconds.
		Func<int, int, int> give = (i, k) => i < 3 ? (k == 0 ? 0 : 3 + k) : i == 3 ? 5 * k : i == 4 ? (k == 0 ? 0 : 1 + 2 * k) : i == 5 ? k : 600 + 50 * k;
		for (int i = 0; i < 7; i++)
		{
			KitUpgradeList[i] = new KitUpgrade[top[i] + 1];
			for (int k = 0; k <= top[i]; k++)
			{
				// The top level costs nothing, and its GiveAfter repeats GiveNow. Otherwise the
				// price of leaving level k is the base price times k + 1. For item 3 (top 3, 200
				// coins, need 1 plus 5 per level): level 0 costs 200 and needs level 1, level 1
				// costs 400 and needs 6, level 2 costs 600 and needs 11, and level 3 is free,
				// needs 11 and gives 15.
				bool last = k == top[i];
				KitUpgradeList[i][k] = new KitUpgrade
				{
					m_Cash = last ? 0 : cash[i] * (k + 1),
					m_Coin = last ? 0 : coin[i] * (k + 1),
					m_needLevel = needBase[i] + needStep[i] * Math.Min(k, top[i] - 1),
					m_GiveNow = give(i, k),
					m_GiveAfter = give(i, last ? k : k + 1),
				};
			}
		}

		// Food bar slots: 6 soup, 7-9 the kitchen drinks, 15 the snack, the rest food.
		string[] names = "Noodles,Pork,Egg,Seaweed,Scallion,Bamboo,Soup,Cream Drink,Juice,Porka Drink,Corn,Fish Cake,Sprouts,Mushroom,Chili,Dumplings".Split(',');
		// m_Type is 0 for food, 1 for soup, 2 for drinks and 3 for the snack;
		// GameSceneController.Tutorial finds the soup slot by type 1. Coins cycle 5, 10, 15, 20
		// every four slots and supply cycles 5, 10, 15 every three, so slot 5 costs 10 and
		// supplies 15.
		for (int i = 0; i < 16; i++)
			FoodCost[i] = new FoodCost { m_Type = i == 6 ? 1 : i >= 7 && i <= 9 ? 2 : i == 15 ? 3 : 0, m_Name = names[i], m_FileName = "food_" + (101 + i), m_Coin = 5 + i % 4 * 5, m_Supply = 5 + i % 3 * 5 };
	}

	/// <summary>
	/// Builds an array of n entries by calling f on each index from 0 to n - 1.
	/// </summary>
	static string[] Texts(int n, Func<int, string> f)
	{
		string[] a = new string[n];
		for (int i = 0; i < n; i++) a[i] = f(i);
		return a;
	}

	/// <summary>
	/// A linear search where the first sprite with the name wins. A null atlas, or no match, gives
	/// null.
	/// </summary>
	public static Sprite SpriteIndex(Sprite[] sprites, string name)
	{
		if (sprites != null)
			foreach (Sprite s in sprites)
				if (s != null && s.name == name) return s;
		return null;
	}

	/// <summary>A new object named after the text, one Image child per character, left to right and centred.</summary>
	public static GameObject NumberSprite(Sprite[] font, string text)
	{
		GameObject root = new GameObject();
		root.name = text;
		RectTransform rootRect = root.AddComponent<RectTransform>();
		List<RectTransform> glyphs = new List<RectTransform>();
		float width = 0, height = 0;
		foreach (char c in text)
		{
			GameObject g = new GameObject();
			g.name = c.ToString();
			RectTransform rt = g.AddComponent<RectTransform>();
			Image image = g.AddComponent<Image>();
			// A ':' uses the sprite named colon. A character with no sprite gets a 20 by 20 empty
			// box, so the spacing still holds.
			image.sprite = SpriteIndex(font, c == ':' ? "colon" : c.ToString());
			if (image.sprite != null) image.SetNativeSize();
			else rt.sizeDelta = new Vector2(20, 20);
			g.transform.SetParent(root.transform);
			// SetParent keeps world placement by default, which can change local scale, so the
			// scale is reset after it.
			rt.localScale = Vector3.one;
			glyphs.Add(rt);
			width += rt.sizeDelta.x;
			height = Math.Max(height, rt.sizeDelta.y);
		}
		// Centres the row on the root. With glyph widths 30 and 20 the total is 50, x starts at
		// -25, and the glyphs sit at -10 and 15. Empty text leaves a zero-size root with no
		// children. The root has no parent, so callers such as ViewCoinExp parent and place it.
		float x = -width / 2;
		foreach (RectTransform rt in glyphs)
		{
			rt.localPosition = new Vector3(x + rt.sizeDelta.x / 2, 0, 0);
			x += rt.sizeDelta.x;
		}
		rootRect.sizeDelta = new Vector2(width, height);
		return root;
	}

	public static string NumberToString(int number)
	{
		// Pads to at least two digits: 7 gives "07" and 123 stays "123".
		return number.ToString("00");
	}

	/// <summary>
	/// Band 1 covers 12 numbers and each later band 14: 1 to 12 give 1, 13 to 26 give 2, and 69 to
	/// 82 give 6. Numbers above 82 give 0, and 0 or below gives 1.
	/// </summary>
	public static int RamenIMGNum(int number){
		List<int> _limitedNum = new List<int>();
		_limitedNum.Add (12);_limitedNum.Add (26);_limitedNum.Add (40);_limitedNum.Add (54);_limitedNum.Add (68);_limitedNum.Add (82);
		for(int i = 0 ; i < _limitedNum.Count ; i ++){
			if(number <= _limitedNum[i]){
				return i + 1;
			}
		}
		return 0;
	}

	public static bool NewNoodleView(string name) { return UpgradeRamen.Contains(name); }
	/// <summary>
	/// UpgradeDrink slots can be null after GameDataRead, so a null name would match an empty slot;
	/// the guard answers false instead.
	/// </summary>
	public static bool NewDrinkView(string name) { return name != null && Array.IndexOf(UpgradeDrink, name) >= 0; }
	public static bool TutorialFlag(string name) { return TutorialText.Contains(name); }

	public static void ScaleAnimation(GameObject go, float from, float time, float to)
	{
		// The start scale is set at once, so the tween grows or shrinks from it rather than from
		// the current scale.
		go.transform.localScale = new Vector3(from, from, from);
		TweenScale.Begin(go, time, new Vector3(to, to, to)).style = UITweener.Style.Once;
	}

	public static void MoveAnimation(GameObject go, float time, Vector3 from, Vector3 to)
	{
		go.transform.localPosition = from;
		TweenPosition.Begin(go, time, to).style = UITweener.Style.Once;
	}
}
