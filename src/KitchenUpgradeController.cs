/*
 * Builds the kitchen upgrade panel and handles purchases of upgrade tiers. Start decides which of
 * the seven upgrade slots to show from GameData.KitchenUpgrade and GameData.LastLevelIndex, makes
 * one row for each shown slot, and has InitContentObject fill that row from the slot's current
 * tier record in GameData.KitUpgradeList. A buy button set up by AddButtonScript carries the slot
 * index back to OnBuyBtnClick. That method charges the current tier's cost, raises the slot's
 * level, saves, and redraws only that row through InitContentObject. m_content holds the row
 * object of each shown slot and is shared by all of these steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class KitchenUpgradeController : MonoBehaviour {
	private GameObject m_Title;
	/// <summary>
	/// First points at the scrolling list that rows are parented to; after sizing, Start repoints
	/// it at that list's parent.
	/// </summary>
	private GameObject _Content;
	private GameObject closeBtn;

	private GameObject Prefabs;
	/// <summary>
	/// Holds one row per upgrade slot, indexed by slot, and stays null for slots Start skips.
	/// InitContentObject and OnBuyBtnClick dereference the entry, so they must only be given shown
	/// slots.
	/// </summary>
	private GameObject[] m_content = new GameObject[7];

	// Use this for initialization 
	void Start () {
		m_Title = transform.FindChild("A_title").gameObject;
		closeBtn = transform.FindChild("CloseBtn").gameObject;
		// The row prefab is loaded once here and cloned for each shown slot.
		Prefabs = Resources.Load ("Prefabs/kitch_Object") as GameObject;

		// The title sprite name carries the language suffix, so each language gets its own title
		// artwork from the S_upgradekitchen sprite set.
		string LanguageFileName = "kitchen_upgrade_" + GameData.LangFileName;
        
        _Content = transform.FindChild("A_content").GetChild(0).GetChild(0).gameObject;
        m_Title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, LanguageFileName);
		
		// Content starts at 600 by 700 and is resized once the rows are counted. The parent's
		// height is read before the loop and serves as the minimum content height.
		_Content.GetComponent<RectTransform>().sizeDelta = new Vector2(600,700);
		_Content.GetComponent<RectTransform>().localPosition = Vector3.zero;
		float _Parent_H = _Content.transform.parent.GetComponent<RectTransform>().sizeDelta.y;

		//初始化
		int N_Upgrade = 0;
		// A slot is skipped when its level is negative, or when it is still at level 0 and the
		// last level reached is below its first tier's needLevel. Slots 0 to 2 are also skipped
		// whenever the last level is below that needLevel, whatever their own level. For example,
		// a level 0 slot with needLevel 5 appears once LastLevelIndex reaches 5.
		for(int i=0; i<7; i++){
			if(GameData.KitchenUpgrade[i] < 0){
				continue;
			}
			if(GameData.KitchenUpgrade[i] == 0 && GameData.LastLevelIndex < GameData.KitUpgradeList[i][0].m_needLevel){
				continue;
			}
			if(i <= 2 && GameData.LastLevelIndex < GameData.KitUpgradeList[i][0].m_needLevel){
				continue;
			}

			N_Upgrade++;
			m_content[i] = Instantiate(Prefabs);
			m_content[i].transform.SetParent(_Content.transform);
			m_content[i].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			// Scale and position are reset because SetParent keeps the prefab's world transform by
			// default.
			m_content[i].GetComponent<RectTransform>().localPosition = Vector3.zero;
			InitContentObject(i);
			
		}
		// Content height is 175 per shown row but never less than the parent's height. With 5 rows
		// the height is 875, which replaces a parent height of 700, while 3 rows (525) keep 700.
		if(175*N_Upgrade <= _Parent_H){
			_Content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, _Parent_H);
		}else{
			_Content.GetComponent<RectTransform>().sizeDelta = new Vector2(600,175*N_Upgrade);
		}

		//改动父对象指针；
		_Content = transform.FindChild ("A_content").GetChild (0).gameObject;

		//关闭按钮；

		if(closeBtn.GetComponent<ButtonScript>() == null){
			closeBtn.AddComponent<ButtonScript>();
		}
		closeBtn.GetComponent<ButtonScript>().Parent = transform.parent.gameObject;
		closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
		closeBtn.GetComponent<ButtonScript>().ButtonName = "Achievement";

	}

	#region InitContentObject
	/// <summary>
	/// Fills or refreshes one row from _upgrade_, the slot's current tier record. Start calls it
	/// once per shown slot and OnBuyBtnClick calls it again after every purchase, so each step
	/// resets state that an earlier call may have changed.
	/// </summary>
	private void InitContentObject(int index){
		KitUpgrade _upgrade_ = GameData.KitUpgradeList [index] [GameData.KitchenUpgrade [index]];

	//标题
		m_content[index].transform.FindChild("Title").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADENAME[index];
		
		
	//说明文字
		m_content[index].transform.FindChild("explain").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADEEXPLAIN[index];

	//加点图片
		if(index == (int)KITCHENUPGRADE.Snack){
			m_content[index].transform.FindChild("upgrade").FindChild("point_upgrade").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_public1,"upgrade_heart");
		}else if(index == (int)KITCHENUPGRADE.Kitchen){
			m_content[index].transform.FindChild("upgrade").FindChild("point_upgrade").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"upgrade_time");
		}else if(index == (int)KITCHENUPGRADE.Telephone){
			m_content[index].transform.FindChild("upgrade").FindChild("point_upgrade").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"upgrade_phone");
		}
		m_content[index].transform.FindChild("upgrade").FindChild("point_upgrade").GetComponent<Image>().SetNativeSize();
	//图片
		string _ImageName = "Image/Addresources/public_upgrade_img/upgrade_"+(index+1).ToString()+"_";
		if(GameData.KitchenUpgrade[index] != 0){
			m_content[index].transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(_ImageName + GameData.KitchenUpgrade[index].ToString());
		}else if(GameData.KitchenUpgrade[index] == 0){
			m_content[index].transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(_ImageName + (GameData.KitchenUpgrade[index]+1).ToString());
		}

		m_content[index].transform.FindChild("Image").GetComponent<Image>().SetNativeSize();

	//升级按钮状态，和数据；
		GameObject _buy_ = m_content[index].transform.FindChild("upgradeBtn").gameObject;

	//******价格数据显示；***************
		m_content [index].transform.FindChild ("Cash_T").gameObject.SetActive (true);
		m_content [index].transform.FindChild ("cash").gameObject.SetActive (true);
		m_content [index].transform.FindChild ("Point_T").gameObject.SetActive (true);
		m_content [index].transform.FindChild ("point").gameObject.SetActive (true);
		

		// A level above 0 hides the first child of Image and shows the picture at full color. At
		// level 0 that child is shown and the picture is dimmed to 0.6 in color and alpha.
		if(GameData.KitchenUpgrade[index] > 0){
			m_content[index].transform.FindChild("Image").GetChild(0).gameObject.SetActive(false);
			m_content[index].transform.FindChild("Image").GetComponent<Image>().color = new Color(1,1,1,1);
			// A tier can be bought only when LastLevelIndex is strictly above its needLevel. An
			// equal level takes the locked branch, which shows the required level.
			if(GameData.LastLevelIndex > GameData.KitUpgradeList[index][GameData.KitchenUpgrade[index]].m_needLevel){
				m_content[index].transform.FindChild("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"kitchenUpgradeBtn_1");
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"upgrade_"+GameData.LangFileName);
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();


				AddButtonScript(index,_buy_);
			}else{
				m_content[index].transform.FindChild("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"kitchenUpgradeBtn_2");
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"level_to_unlock_"+GameData.LangFileName);
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();
				
				// The required level is drawn as a number sprite under the button label.
				// OnBuyBtnClick deletes these children before redrawing, so they do not pile up.
				GameObject _child = GameData.NumberSprite(GameData.S_N_price_num,_upgrade_.m_needLevel.ToString());
				_child.transform.SetParent(m_content[index].transform.FindChild("upgradeBtn").GetChild(0));
				_child.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
				_child.GetComponent<RectTransform>().localPosition = new Vector3(40,10,0);
				//button脚本；
				if(_buy_.GetComponent<ButtonScript>() != null){
					Destroy(_buy_.GetComponent<ButtonScript>());
				}
				// Removing ButtonScript and Button leaves the locked button unclickable. Destroy
				// takes effect at the end of the frame, and AddButtonScript adds both components
				// back if the row unlocks later.
				Destroy(_buy_.GetComponent<Button>());
			}
		}else{
			m_content[index].transform.FindChild("Image").GetChild(0).gameObject.SetActive(true);
			m_content[index].transform.FindChild("Image").GetComponent<Image>().color = new Color(0.6f,0.6f,0.6f,0.6f);
			if(GameData.LastLevelIndex > GameData.KitUpgradeList[index][GameData.KitchenUpgrade[index]].m_needLevel){
				m_content[index].transform.FindChild("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"kitchenUpgradeBtn_1");
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"buy_"+GameData.LangFileName);
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();
				
				AddButtonScript(index,_buy_);
			}else{
				m_content[index].transform.FindChild("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"kitchenUpgradeBtn_2");
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"level_to_unlock_"+GameData.LangFileName);
				m_content[index].transform.FindChild("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();
				

				GameObject _child = GameData.NumberSprite(GameData.S_N_price_num,_upgrade_.m_needLevel.ToString());
				_child.transform.SetParent(m_content[index].transform.FindChild("upgradeBtn").GetChild(0));
				_child.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
				_child.GetComponent<RectTransform>().localPosition = new Vector3(40,10,0);
				//button脚本；
				if(_buy_.GetComponent<ButtonScript>() != null){
					Destroy(_buy_.GetComponent<ButtonScript>());
				}

				Destroy(_buy_.GetComponent<Button>());
			}
		}


		// A zero cash cost hides both the cash amount and its icon; a zero coin cost does the same
		// for Point_T and point below.
		if (_upgrade_.m_Cash != 0) {
			m_content[index].transform.FindChild("Cash_T").GetComponent<Text>().text = _upgrade_.m_Cash.ToString ();
		} else {
			if(m_content[index].transform.FindChild("Cash_T") != null){
				m_content[index].transform.FindChild("Cash_T").GetComponent<Text>().text = _upgrade_.m_Cash.ToString ();

				m_content[index].transform.FindChild("Cash_T").gameObject.SetActive(false);
				m_content[index].transform.FindChild("cash").gameObject.SetActive(false);
			}
		}
		if (_upgrade_.m_Coin != 0) {
			m_content[index].transform.FindChild("Point_T").GetComponent<Text>().text = _upgrade_.m_Cash.ToString ();
		} else {
			if(m_content[index].transform.FindChild("Point_T") != null){
				m_content[index].transform.FindChild("Point_T").gameObject.SetActive(false);
				m_content[index].transform.FindChild("point").gameObject.SetActive(false);
			}
		}		
		// Point_T ends up showing m_Coin in every case, even when it was just hidden.
		m_content[index].transform.FindChild("Point_T").GetComponent<Text>().text = _upgrade_.m_Coin.ToString ();


	//升级状态铭牌；
		int length_1 = GameData.KitUpgradeList[index].Length -1;
		int length_hv = m_content[index].transform.FindChild("upgradeStatues").childCount;
		//减子对象；
		if(length_1 < length_hv){
			for(int j = length_1; j < length_hv ; j++){
				DestroyImmediate(m_content[index].transform.FindChild("upgradeStatues").GetChild(length_1).gameObject);
			}
		}
		for(int j=0; j<GameData.KitchenUpgrade[index]; j++){

			m_content[index].transform.FindChild("upgradeStatues").GetChild(j).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen,"upgradeLvB");
		}

	//升级下的数值投影；
		Transform _change_ = m_content[index].transform.FindChild("upgrade");
		// Kitchen values are divided by ten and shown in seconds, so an m_GiveNow of 35 displays
		// as 3.5s.
		if(index == (int)KITCHENUPGRADE.Kitchen){
			_change_.transform.FindChild("upgrade_now").GetComponent<Text>().text = (_upgrade_.m_GiveNow/10f).ToString()+"s";
			_change_.transform.FindChild("upgrade_late").GetComponent<Text>().text = (_upgrade_.m_GiveAfter/10f).ToString()+"s";
		}else{
			_change_.transform.FindChild("upgrade_late").GetComponent<Text>().text = _upgrade_.m_GiveAfter.ToString();
			_change_.transform.FindChild("upgrade_now").GetComponent<Text>().text = _upgrade_.m_GiveNow.ToString();
		}
	}

	#endregion
	/// <summary>
	/// Adds back the Button and ButtonScript that a locked state may have destroyed, and tags the
	/// button with the slot so OnBuyBtnClick can read it back from LevelIndex.
	/// </summary>
	private void AddButtonScript(int index, GameObject BtnObject){
		if(BtnObject.GetComponent<Button>() == null){
			BtnObject.AddComponent<Button>();
		}
		if(BtnObject.GetComponent<ButtonScript>() == null){
			BtnObject.AddComponent<ButtonScript>();
		}
		ButtonScript _script = BtnObject.GetComponent<ButtonScript>();
		_script.FunctionName = "OnBuyBtnClick";
		_script.Parent = this.gameObject;
		_script.ButtonName = "buybtn";
		_script.LevelIndex = index;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTabBtnClick(ButtonScript _script){

	}

	/// <summary>
	/// Charges the cost of the current tier, not the next one, and returns with nothing changed if
	/// either currency is short. The money display on MainPanel is refreshed before the level goes
	/// up.
	/// </summary>
	void OnBuyBtnClick(ButtonScript _script){
		//升级本地数据；
		int _index = _script.LevelIndex;
		int upgrade_coin = GameData.KitUpgradeList [_index] [GameData.KitchenUpgrade [_index]].m_Coin;
		int upgrade_cash = GameData.KitUpgradeList [_index] [GameData.KitchenUpgrade [_index]].m_Cash;

		if (GameData.CashCount < upgrade_cash) {
			return;
		} else if (GameData.CoinCount < upgrade_coin) {
			return;
		} 

		//钞票参数改动；**********重中之重
		GameData.CashCount -= upgrade_cash;
		GameData.CoinCount -= upgrade_coin;
		GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewCoinData();

		// The level goes up by one and is capped at the last tier index; with 4 tiers it stops at
		// 3.
		GameData.KitchenUpgrade[_index] ++;
		int _upgrade_1 = GameData.KitUpgradeList [_index].Length - 1;
		if(GameData.KitchenUpgrade[_index] >= _upgrade_1 ){
			GameData.KitchenUpgrade[_index] = _upgrade_1;
		}
		//销毁铭牌图片；
		int length = m_content[_index].transform.FindChild("upgradeBtn").GetChild(0).childCount;
		for(int k=0; k<length; k++){
			DestroyImmediate(m_content[_index].transform.FindChild("upgradeBtn").GetChild(0).GetChild(0).gameObject);
		}

		// The save runs after all GameData changes, and then only this row is redrawn with the new
		// tier.
		GameSave ();
		InitContentObject (_index);
	}

	void GameSave(){
		GameSaveController _game_ = new GameSaveController ();
		_game_.GameDataSave ();
	}
}
