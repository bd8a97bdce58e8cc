/*
 * Shows the end-of-level result dialog and applies its rewards. Start, or the first
 * InitCompleteDlg call, finds the children under "Dlg", sets up an AudioSource and wires four
 * buttons to handlers named by string through ButtonScript. InitCompleteDlg records the star
 * result and rewards into static GameData and counts new unlocks. It then builds number sprites
 * for the level, the rewards and an animated score, adds the score to GameData.CoinCount and
 * saves. Each button handler adjusts GameData, loads a scene and requests an interstitial ad;
 * InitCompleteDlg reads GameData.LevelIndex and LevelStars before changing them, so that index
 * must already point at the finished level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Oblius.Assets.AllInOneAdnetworks;

public class CompletePanelController : MonoBehaviour {

	/// <summary>
	/// Holds three star objects found as Close_star_1 to Close_star_3. Start hides them and
	/// InitCompleteDlg shows the first starcount of them, so starcount must stay between 0 and 3.
	/// </summary>
	private GameObject[] _StarIMG = new GameObject[3];
	/// <summary>
	/// The *NUM objects are empty containers whose children are number sprites; these are cleared
	/// and rebuilt on every InitCompleteDlg call.
	/// </summary>
	private GameObject _LevelIMG, _LevelNUM, _CompleteLost, B_Achieve, B_Menu, B_Replay, B_Next, _ScoreIMG, _ScoreNUM, _YougetIMG, _CashNUM, _PowerNUM;
	private Text Dlg_Text;
	/// <summary>
	/// Set by SetCompleteDlg or InitCompleteDlg; InitCompleteDlg overwrites both before it uses
	/// them.
	/// </summary>
	private int GetStar, TotalScore;

	public GameObject TutorialPan;

	void Start(){
		// InitCompleteDlg may already have run Start; running it again would hide the stars it showed.
		if(_LevelIMG != null){
			return;
		}

		// The same AudioSource later plays the star and lose clips. Custom rolloff, a spread of
		// 360 and a maxDistance of 3600 are set here, and it is enabled only when
		// GameData.SoundFlag is on.
		if(this.GetComponent<AudioSource>() == null){
			this.gameObject.AddComponent<AudioSource>();
		}
		AudioSource temp = this.gameObject.GetComponent<AudioSource>();
		temp.rolloffMode = AudioRolloffMode.Custom;
		temp.spread = 360;
		temp.maxDistance = 60*60;
		this.GetComponent<AudioSource>().enabled = GameData.SoundFlag;

		// Each lookup below dereferences its result at once, so every named child must exist under
		// Dlg or Start throws.
		Transform _Dlg = this.transform.FindChild("Dlg");

		_LevelIMG = _Dlg.FindChild("Level_").gameObject;
		_LevelNUM = _Dlg.FindChild("Level_Num").gameObject;

		_CompleteLost = _Dlg.FindChild("Complete_Lost").gameObject;
		Dlg_Text = _Dlg.FindChild("dlg_text").GetComponent<Text>();

		B_Achieve = _Dlg.FindChild("achievementBtn").gameObject;
		if(B_Achieve.GetComponent<ButtonScript>() == null){
			B_Achieve.AddComponent<ButtonScript>();
		}
		// Parent plus FunctionName name the handler on this object as a string that matches the
		// private methods below; renaming either side breaks the button.
		B_Achieve.GetComponent<ButtonScript>().Parent = this.gameObject;
		B_Achieve.GetComponent<ButtonScript>().FunctionName = "OnAchievementBtnClick";
			
		B_Menu = _Dlg.FindChild("MenuBtn").gameObject;
		if(B_Menu.GetComponent<ButtonScript>() == null){
			B_Menu.AddComponent<ButtonScript>();
		}
		B_Menu.GetComponent<ButtonScript>().Parent = this.gameObject;
		B_Menu.GetComponent<ButtonScript>().FunctionName = "OnMenuBtnClick";

		B_Replay = _Dlg.FindChild("ReplayBtn").gameObject;
		if(B_Replay.GetComponent<ButtonScript>() == null){
			B_Replay.AddComponent<ButtonScript>();
		}
		B_Replay.GetComponent<ButtonScript>().Parent = this.gameObject;
		B_Replay.GetComponent<ButtonScript>().FunctionName = "OnReplayBtnClick";
			
		B_Next = _Dlg.FindChild("NextLevelBtn").gameObject;
		if(B_Next.GetComponent<ButtonScript>() == null){
			B_Next.AddComponent<ButtonScript>();
		}
		B_Next.GetComponent<ButtonScript>().Parent = this.gameObject;
		B_Next.GetComponent<ButtonScript>().FunctionName = "OnNextLevelBtnClick";

		_ScoreIMG = _Dlg.FindChild("ScoreIMG").gameObject;
		_ScoreNUM = _Dlg.FindChild("ScoreIMG_num").gameObject;

		_YougetIMG = _Dlg.FindChild("YouGetIMG").gameObject;
		_CashNUM = _Dlg.FindChild("YouGetIMG_num").FindChild("Cash_IMG_num").gameObject;
		_PowerNUM = _Dlg.FindChild("YouGetIMG_num").FindChild("Power_IMG_num").gameObject;
			
		for(int i = 0 ; i < 3 ; i ++){
			_StarIMG[i] = _Dlg.FindChild("Close_star_"+(i+1).ToString()).gameObject;
			_StarIMG[i].SetActive(false);
		}
	}

	void Update () {
	
	}

	/// <summary>
	/// Only stores the values; nothing is drawn and GameData is left unchanged.
	/// </summary>
	public void SetCompleteDlg(int starcount, int score){
		GetStar = starcount;
		TotalScore = score;
	}

	//清空Panel
	private void ClearChildObject(GameObject _parent){
		// The count is read first and index 0 is destroyed each time, because DestroyImmediate
		// removes the child at once and shifts the rest down. For example, three children are
		// removed by three destroys at index 0.
		int ChildCount = _parent.transform.childCount;
		for(int i = 0 ; i < ChildCount ; i++){
			DestroyImmediate(_parent.transform.GetChild(0).gameObject);
		}
	}

	//總分動畫
	IEnumerator TotalScoreAnim(int num){
		// One coroutine is started for each value from 1 to TotalScore, and each waits num × 0.005
		// s before replacing the display with num, so the score counts up. For example, a score of
		// 200 finishes at 1.0 s showing 200.
		yield return new WaitForSeconds(num * 0.005f);
		ClearChildObject(_ScoreNUM);
		GameObject _Score = GameData.NumberSprite(GameData.S_N_closing_Score, num.ToString());
		_Score.transform.SetParent(_ScoreNUM.transform);
		_Score.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		_Score.GetComponent<RectTransform>().localPosition = Vector3.zero;
	}

	public void InitCompleteDlg(int starcount, int score){
		if(_LevelIMG == null){
			Start();
		}
		GetStar = starcount;


		// LevelIndex is 1-based and LevelStars is 0-based. Only an improvement is counted: going
		// from 1 star to 3 adds 2 to HaveStar and TotalStarCount and stores 3, while a worse
		// result changes nothing.
		if(GetStar > GameData.LevelStars[GameData.LevelIndex - 1]){
			GameData.HaveStar = GameData.HaveStar + (GetStar - GameData.LevelStars[GameData.LevelIndex-1]);
			GameData.TotalStarCount = GameData.TotalStarCount + (GetStar - GameData.LevelStars[GameData.LevelIndex-1]);
			GameData.LevelStars[GameData.LevelIndex - 1] = GetStar;
		}

		// Clearing first keeps repeated calls from stacking number sprites in the same container.
		ClearChildObject(_CashNUM);
		ClearChildObject(_LevelNUM);
		ClearChildObject(_PowerNUM);
		ClearChildObject(_ScoreNUM);

		// Both badges start hidden and are shown again near the end only when their counts are
		// above zero.
		B_Achieve.transform.GetChild(0).gameObject.SetActive(false);
		B_Menu.transform.GetChild(0).gameObject.SetActive(false);

		// The int cast floors the result, so 12 stars give 2.
		GameData.UpgradeMatCount = (int)(GameData.HaveStar / 5f);

		TotalScore = score;
		this.gameObject.SetActive(true);
		_LevelIMG.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_closing, "closing_level_" + GameData.LangFileName);
		
		GameObject _level = GameData.NumberSprite(GameData.S_N_level_num, GameData.LevelIndex.ToString());
		_level.transform.SetParent(_LevelNUM.transform);
		_level.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		_level.GetComponent<RectTransform>().localPosition = Vector3.zero;

		if(starcount > 0){
			this.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
			this.GetComponent<Animator>().enabled = true;

			// Each star gets a sound delayed by 0.3 s times its index, so 3 stars play at 0, 0.3
			// and 0.6 s.
			for(int i = 0; i < starcount ; i ++){
				StartCoroutine("StarSound", i);
			}
				
			_CompleteLost.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_closing, "complete_" + GameData.LangFileName);
			int haveCash, havePower;
			// Cash and power are equal: 3 stars give 2 each, 2 stars give 1 each, and 1 star gives
			// 0.
			if(starcount == 3){
				haveCash = havePower = 2;
			}else if(starcount == 2){
				haveCash = havePower = 1;
			}else{
				haveCash = havePower = 0;
			}
			GetComponent<Animator>().Play("Star_"+starcount.ToString());

			GameObject _Power = GameData.NumberSprite(GameData.S_N_closing_rewards, havePower.ToString());
			_Power.transform.SetParent(_PowerNUM.transform);
			_Power.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			_Power.GetComponent<RectTransform>().localPosition = Vector3.zero;

			GameObject _Cash = GameData.NumberSprite(GameData.S_N_closing_rewards, haveCash.ToString());
			_Cash.transform.SetParent(_CashNUM.transform);
			_Cash.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			_Cash.GetComponent<RectTransform>().localPosition = Vector3.zero;

			GameData.CashCount += haveCash;
			GameData.PowerCount += havePower;

			// Power is capped at 24 after the reward is added.
			if(GameData.PowerCount > 24){
				GameData.PowerCount = 24;
			}
			// AchievementCount runs before the badge check below and before Tutorial one second
			// later, so both see the updated GameData.AchievementCount.
			AchievementCount();
			Invoke("Tutorial", 1.0f);
		}else{
			// A loss plays the failure clip and shows zero rewards. It changes no cash, power or
			// achievement data, and the star loop below runs zero times.
			this.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
			GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/shi_bai");
			GetComponent<AudioSource>().Play();
			_CompleteLost.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_closing, "you_lost_" + GameData.LangFileName);
			
			GameObject _Cash = GameData.NumberSprite(GameData.S_N_closing_rewards, "0");
			_Cash.transform.SetParent(_CashNUM.transform);
			_Cash.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			_Cash.GetComponent<RectTransform>().localPosition = Vector3.zero;

			GameObject _Power = GameData.NumberSprite(GameData.S_N_closing_rewards, "0");
			_Power.transform.SetParent(_PowerNUM.transform);
			_Power.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			_Power.GetComponent<RectTransform>().localPosition = Vector3.zero;
		}
		for(int i = 0 ; i < starcount ; i ++){
			_StarIMG[i].SetActive(true);
		}

		if(starcount < 3){
			// Text entry 0 is shown for fewer than 3 stars and entry 1 for 3 stars.
			Dlg_Text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResClosing].RESCLOSING[0];

		}else if(starcount >= 3){
			Dlg_Text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResClosing].RESCLOSING[1];
		}

		_ScoreIMG.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_closing, "score_" + GameData.LangFileName);
		_YougetIMG.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_closing, "reward_" + GameData.LangFileName);

		if(GameData.AchievementCount > 0){
			B_Achieve.transform.GetChild(0).gameObject.SetActive(true);
			B_Achieve.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = GameData.AchievementCount.ToString();
		}

		if(GameData.UpgradeMatCount > 0){
			B_Menu.transform.GetChild(0).gameObject.SetActive(true);
			B_Menu.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = GameData.UpgradeMatCount.ToString();
		}
			
		GameData.ScaleAnimation(transform.GetChild(0).gameObject, 0.5f, 0.6f, 1.0f);

		// The score is added to CoinCount on a loss as well as a win. GameSave comes last so every
		// GameData change above is written.
		for(int i = 1 ; i <= TotalScore ; i ++){
			StartCoroutine("TotalScoreAnim",i);
		}
		GameData.CoinCount += TotalScore;
		GameSave();

	}

	void Tutorial(){
		// The two checks are independent. If both pass, the second call reconfigures the same
		// panel for "NewItem1".
		if(GameData.TutorialFlag("Achievement")==false && GameData.AchievementCount > 0){
			TutorialPan.SetActive(true);
			TutorialPan.GetComponent<TutorialController>().TutName = "Achievement";
			TutorialPan.GetComponent<TutorialController>().TUTBUTTON = this.gameObject;
			TutorialPan.GetComponent<TutorialController>().METHODBTNSCRIPT = null;
			TutorialPan.GetComponent<TutorialController>().InitTutorialPanel();
		}
		if(GameData.LastLevelIndex >= 16 && GameData.TutorialFlag("NewItem1")==false){
			TutorialPan.SetActive(true);
			TutorialPan.GetComponent<TutorialController>().TutName = "NewItem1";
			TutorialPan.GetComponent<TutorialController>().TUTBUTTON = this.gameObject;
			TutorialPan.GetComponent<TutorialController>().METHODBTNSCRIPT = null;
			TutorialPan.GetComponent<TutorialController>().InitTutorialPanel();
		}
		
	}

	IEnumerator StarSound(int index){
		// Every call reloads the same clip on the single AudioSource. Play restarts it, so the
		// later stars cut off the earlier sound.
		yield return new WaitForSeconds(0.3f*index);
		this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/jin_bi_gun_dong");
		this.GetComponent<AudioSource>().Play();
	}

	private void AchievementCount(){
		//就在當前關卡解鎖一碗拉麵(計算幾個解鎖1)
		// Only the first entry of the level's list is checked.
		int NOODLEview = GameData.LevelNoodleviewList[GameData.LevelIndex-1][0];
		if(GameData.NewNoodleView(GameData.LanguageYindao[0][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME[NOODLEview]) == false){
			GameData.UpgradeRamen.Add(GameData.LanguageYindao[0][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME[NOODLEview]);
			GameData.AchievementCount ++;
			GameData.UpgradeRamenFlag[NOODLEview-1] = true;
		}
		//就在當前關卡解鎖至少一個客人(計算幾個解鎖1)
		GameData.AchievementCount += GuestViewInGame();
		//就在當前關卡解鎖至少一個飲品(計算幾個解鎖1)
		GameData.AchievementCount += DrinkViewInGame();
	}

	//飲品服務判斷
	private int DrinkViewInGame(){
		int count = 0;
		// Each drink upgrade level maps into one block of DrinkList: Cream at offset 0, Juice at 5
		// and Porka at 10, at index offset + level - 1. For example, Juice at level 2 gives index
		// 6. Cream is gated on LastLevelIndex >= 3 and the others on their upgrade's m_needLevel.
		// The method returns how many drinks were newly recorded.
		int waiter = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.DrinkPorka];
		int boss = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.DrinkJuice];
		int assistant = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.DrinkCream];
		if(assistant > 0 && GameData.LastLevelIndex >= 3 ){
			bool _Bool = GameData.NewDrinkView(GameData.DrinkList[assistant-1].m_Name);
			if(_Bool == false){
				GameData.UpgradeDrink[assistant-1] = GameData.DrinkList[assistant-1].m_Name;
				GameData.UpgradeDrinkFlag[assistant-1] = true;
				count ++;
			}

		}
		if(boss > 0 && GameData.LastLevelIndex >= GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkJuice][boss].m_needLevel ){
			bool _Bool = GameData.NewDrinkView(GameData.DrinkList[5+boss-1].m_Name);
			if(_Bool == false){
				GameData.UpgradeDrink[5+boss-1] = GameData.DrinkList[5+boss-1].m_Name;
				GameData.UpgradeDrinkFlag[5+boss-1] = true;
				count ++;
			}

		}
		if(waiter > 0 && GameData.LastLevelIndex >= GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkPorka][waiter].m_needLevel ){
			bool _Bool = GameData.NewDrinkView(GameData.DrinkList[10+waiter-1].m_Name);
			if(_Bool == false){
				GameData.UpgradeDrink[10+waiter-1] = GameData.DrinkList[10+waiter-1].m_Name;
				GameData.UpgradeDrinkFlag[10+waiter-1] = true;
				count ++;
			}

		}
		return count;
	}

	//客人服務判斷
	private int GuestViewInGame(){
		int count = 0;
		int _GuestNum = GameData.GuestList.Count;
		// Every guest with AppearLevel below LastLevelIndex gets its flag set again. Its 1-based
		// id is added to UpgradeCustomer only if it is not already there, and only those additions
		// are counted; for example, guest t=0 adds id 1 once.
		for(int t = 0 ; t < _GuestNum ; t ++){
			if(GameData.GuestList[t].AppearLevel < GameData.LastLevelIndex){
				//開啟客人服務
				GameData.UpgradeCustomerFlag[t] = true;
				//客人升級info
				int infoCount = GameData.UpgradeCustomer.Count;
				bool _tempBool = true;
				for(int i = 0 ; i < infoCount ; i ++){
					if(GameData.UpgradeCustomer[i] == t+1){
						_tempBool = false;
						break;
					}
				}
				if(_tempBool){
					GameData.UpgradeCustomer.Add(t+1);
					count++;
				}

			}else{
				continue;
			}
		}
		return count;
	}

	private void OnAchievementBtnClick(){
		// The panel flags are set before GameSave so LevelScene loads with them saved. The ad
		// callback only logs.
		GameData.AchievementPanelFlag = true;
		GameData.MaterialPanelFlag = false;
		GameSave();

		Application.LoadLevel("LevelScene");
		AdNetworksManager.instance.ShowInterstitial(()=>
			{
				Debug.Log("Interstitial Closed");
			}
		);
	}
	private void OnMenuBtnClick(){
		GameData.MaterialPanelFlag = true;
		GameData.AchievementPanelFlag = false;
		GameSave();
		Application.LoadLevel("LevelScene");
		AdNetworksManager.instance.ShowInterstitial(()=>
			{
				Debug.Log("Interstitial Closed");
			}
		);
	}
	private void OnReplayBtnClick(){
		GameSave();
		Application.LoadLevel("GameScene");
		AdNetworksManager.instance.ShowInterstitial(()=>
			{
				Debug.Log("Interstitial Closed");
			}
		);
	}
	private void OnNextLevelBtnClick(){
		// Advances GameData.LevelIndex by one before LevelScene loads; no GameSave call is made in
		// this handler.
		GameData.LevelIndex ++;
		Application.LoadLevel("LevelScene");
		AdNetworksManager.instance.ShowInterstitial(()=>
			{
				Debug.Log("Interstitial Closed");
			}
		);
	}

	private void GameSave(){
		// A new GameSaveController is created for each save.
		GameSaveController _Save = new GameSaveController();
		_Save.GameDataSave();
	}
}
