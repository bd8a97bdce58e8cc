/*
 * A Unity dialog that lets the player pick unlocked foods, up to a carry limit, from the main
 * game's sixteen food buttons and pay coins to order them. Start caches child objects and hands
 * each button's ButtonScript this object and a handler name. InitTelephoneDlg runs Start first if
 * needed, then redraws the coin count and the food slots. The click handlers share the picks
 * through FoodClickFlag and m_carrycount. A free order pays after a two-second Invoke of BuyFood;
 * an express order adds 25 coins and pays at once.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TelephoneDlgController : MonoBehaviour {
	GameObject T_title;
	GameObject _FreeBtn;
	GameObject _ExpressBtn;
	GameObject _CloseBtn;
	public GameSceneController GameController;
	GameObject HaveCoin;
	GameObject[] FoodBtn = new GameObject[16];
	Text CarryText;
	bool[] FoodClickFlag = new bool[16];
	
	int m_totalcost;
	int m_carrycount;
	int _CarryLimit;
	// Use this for initialization
	void Start () {
		// The carry limit comes from the telephone kitchen upgrade level, and level 0 is raised to
		// 1 so at least one food can always be picked.
		_CarryLimit = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Telephone];
		if (_CarryLimit == 0)
		{
			_CarryLimit++;
		}
		GameController = GameObject.Find("GameControllerPanel").GetComponent<GameSceneController>();
		T_title = transform.FindChild("Title_").gameObject;
		T_title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "supplies_"+GameData.LangFileName);
		
		_CloseBtn = transform.FindChild("CloseBtn").gameObject;
		// The ButtonScript is added only if missing, so running Start again does not stack a
		// second copy; the FunctionName string matches this class's handler method name.
		if (_CloseBtn.GetComponent<ButtonScript>() == null)
		{
			_CloseBtn.AddComponent<ButtonScript>();
		}
		_CloseBtn.GetComponent<ButtonScript>().Parent = gameObject;
		_CloseBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtnClick";
		
		_FreeBtn = transform.FindChild("FreeBtn").gameObject;
		if (_FreeBtn.GetComponent<ButtonScript>() == null)
		{
			_FreeBtn.AddComponent<ButtonScript>();
		}
		_FreeBtn.GetComponent<ButtonScript>().Parent = gameObject;
		_FreeBtn.GetComponent<ButtonScript>().FunctionName = "OnFreeBtnClick";

		_FreeBtn.transform.FindChild("Normal_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "normal_" + GameData.LangFileName);
		_FreeBtn.transform.FindChild("Free_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "phone_free_" + GameData.LangFileName);
		
		_ExpressBtn = transform.FindChild("ExpressBtn").gameObject;
		if (_ExpressBtn.GetComponent<ButtonScript>() == null)
		{
			_ExpressBtn.AddComponent<ButtonScript>();
		}
		_ExpressBtn.GetComponent<ButtonScript>().Parent = gameObject;
		_ExpressBtn.GetComponent<ButtonScript>().FunctionName = "OnExpressBtnClick";
		
		_ExpressBtn.transform.FindChild("Express_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "express_" + GameData.LangFileName);

		Transform t_dlg = transform.FindChild("Dlg");
		CarryText = t_dlg.FindChild("Get_CountText").GetComponent<Text>();
		CarryText.text = "0/"+_CarryLimit;
		m_carrycount = 0;

		HaveCoin = t_dlg.FindChild("Coin_count").gameObject;
		// Children Food_Btn_1 to Food_Btn_16 fill indexes 0 to 15, lining up with
		// GameController.FoodBtn and GameData.FoodCost by index.
		for (int i = 0; i < 16; i++)
		{
			FoodBtn[i] = t_dlg.FindChild("ContentPanel").FindChild("Food_Btn_" + (i + 1)).gameObject;
		}
	}

	public void InitTelephoneDlg()
	{
		// A null T_title means Start has not run yet, as when the dialog is set up before its
		// first frame, so Start is called here to cache the references used below.
		if (T_title == null)
		{
			Start();
		}
		for (int i = 0; i < HaveCoin.transform.childCount; i++)
		{
			DestroyImmediate(HaveCoin.transform.GetChild(0).gameObject);
		}
	  

		// The player's coins (m_score) are drawn as number sprites under Coin_count, with position
		// and scale reset so the digits sit on the anchor at unit size.
		GameObject t_scoreobject = GameData.NumberSprite(GameData.S_N_price_num, GameController.m_score.ToString());
		t_scoreobject.transform.SetParent(HaveCoin.transform);

		

		t_scoreobject.GetComponent<RectTransform>().localPosition = Vector3.zero;

		t_scoreobject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		ViewFoodBtn();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Redraws every slot and clears its pick flag; a slot whose main-game sprite is null or named
	/// gameLock counts as locked and loses its children, and any other slot is wired to
	/// OnFoodBtnClick with LevelIndex set to its index.
	/// </summary>
	void ViewFoodBtn()
	{
		for (int i =0; i < 16; i++)
		{
			FoodClickFlag[i] = false;
			Sprite _sprite = GameController.FoodBtn[i].GetComponent<Image>().sprite;
			if (_sprite == null||_sprite.name == "gameLock")
			{
			
				// n is read once before deleting, because each DestroyImmediate removes child 0 at
				// once and shifts the rest down, so deleting index 0 n times empties the slot.
				int n  = FoodBtn[i].transform.childCount;
				for (int j = 0; j < n; j++)
				{
					
					DestroyImmediate(FoodBtn[i].transform.GetChild(0).gameObject);
				}
				
			}
			else
			{
				if ( FoodBtn[i].GetComponent<ButtonScript>() == null)
				{
					FoodBtn[i].AddComponent<ButtonScript>();
				}
				FoodBtn[i].GetComponent<ButtonScript>().Parent = gameObject;
				FoodBtn[i].GetComponent<ButtonScript>().FunctionName = "OnFoodBtnClick";
				FoodBtn[i].GetComponent<ButtonScript>().LevelIndex = i;

				if (i == 7 || i == 8 || i == 9)
				{
					// Slots 7 to 9 use drink art named from the text after the first underscore of
					// the main sprite's name, so a sprite named a_b loads drink_b.
					string t_name = _sprite.name.Split(new char[1] {'_'})[1];
					FoodBtn[i].transform.FindChild("Food_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_publicdrink,"drink_"+t_name);
				}
				else
				{
					FoodBtn[i].transform.FindChild("Food_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_publicfoodbtn,GameController.FoodBtn[i].GetComponent<Image>().sprite.name);
				}
				FoodBtn[i].transform.FindChild("Food_Img").GetComponent<Image>().SetNativeSize();
				FoodBtnScript t_script = GameController.FoodBtn[i].GetComponent<FoodBtnScript>();

				
				FoodBtn[i].transform.FindChild("count_Img").GetChild(0).GetComponent<Text>().text = t_script.FoodCount.ToString();

				int _coin = GameData.FoodCost[i].m_Supply;

				// The price digits are built only while Coin_Num is empty, so reopening the dialog
				// does not add a second copy.
				if (FoodBtn[i].transform.FindChild("Coin_Num").childCount == 0)
				{
					GameObject t_object = GameData.NumberSprite(GameData.S_N_num, _coin.ToString());
					t_object.transform.SetParent(FoodBtn[i].transform.FindChild("Coin_Num"));
					t_object.GetComponent<RectTransform>().localPosition = Vector3.zero;
					t_object.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				}
				FoodBtn[i].transform.FindChild("Check_mark").gameObject.SetActive(false);
			}
		}
	}
	void OnFoodBtnClick(ButtonScript _Script)
	{
		int _level = _Script.LevelIndex;

		// A click on a picked slot unpicks it; a new pick is refused once the count reaches the
		// limit, so the count stays between 0 and _CarryLimit.
		if (FoodClickFlag[_level])
		{
			FoodClickFlag[_level] = false;
			m_carrycount--;
			if (m_carrycount < 0)
			{
				m_carrycount = 0;
			}
			FoodBtn[_level].transform.FindChild("Check_mark").gameObject.SetActive(false);
		}
		else
		{
			if (m_carrycount >= _CarryLimit)
			{
				return;
			}

			FoodClickFlag[_level] = true;
			m_carrycount++;
			if (m_carrycount > _CarryLimit)
			{
				m_carrycount = _CarryLimit;
			}
			FoodBtn[_level].transform.FindChild("Check_mark").gameObject.SetActive(true);
		}
		CarryText.text = m_carrycount+"/"+_CarryLimit;
	}
	void OnCloseBtnClick()
	{
		// The picks are dropped, but the check marks stay visible until ViewFoodBtn hides them on
		// the next open.
		m_carrycount = 0;
		for (int i = 0; i < 16; i++)
		{
			FoodClickFlag[i] = false;
		}
		CarryText.text = m_carrycount+"/"+_CarryLimit;
		gameObject.SetActive(false);
	}
	void OnFreeBtnClick(ButtonScript _script)
	{
		// With nothing picked, an error sound plays on the pressed button's AudioSource and
		// nothing else changes.
		if (m_carrycount == 0)
		{
			_script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
			_script.GetComponent<AudioSource>().Play();
			return;
		}

		// The total is the sum of m_Supply over picked slots, so picks costing 10 and 15 give 25;
		// if it is more than m_score the order is refused with the error sound.
		m_totalcost = 0;
		for (int i = 0; i < 16; i++)
		{
			if (!FoodClickFlag[i])
			{
				continue;
			}
		   m_totalcost += GameData.FoodCost[i].m_Supply;
		}

		if (m_totalcost > GameController.m_score)
		{
			_script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
			_script.GetComponent<AudioSource>().Play();
			
			return;
		}
		
		for (int i = 0; i < 16; i++)
		{
			if (!FoodClickFlag[i])
			{
				continue;
			}
			GameController.AddTelePhoneProgress(i);
		}
		// The coins are taken two seconds later by BuyFood, which subtracts m_totalcost, so that
		// field must not change in between; the pick flags also stay set until then.
		Invoke("BuyFood",2f);
		m_carrycount = 0;
		if (GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		AudioSource t_as = gameObject.GetComponent<AudioSource>();
		// Custom rolloff, full 360 spread and a 3600 max distance; the source is enabled only when
		// GameData.SoundFlag is on.
		t_as.rolloffMode = AudioRolloffMode.Custom;
		t_as.spread = 360f;
		t_as.maxDistance = 6 * 600;
		GetComponent<AudioSource>().enabled = GameData.SoundFlag;
		GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/phone_end");
		GetComponent<AudioSource>().Play();
		gameObject.SetActive(false);
	}
	//Take priority
	void OnExpressBtnClick(ButtonScript _script)
	{
		if (m_carrycount == 0)
		{
			_script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
			_script.GetComponent<AudioSource>().Play();
			return;
		}

		m_totalcost = 0;
		for (int i = 0; i < 16; i++)
		{
			if (!FoodClickFlag[i])
			{
				continue;
			}
			m_totalcost += GameData.FoodCost[i].m_Supply;
		}
		
		// The express order adds a flat 25 coins, so picks costing 10 and 15 cost 50.
		m_totalcost += 25;

		if (m_totalcost > GameController.m_score)
		{
			_script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
			_script.GetComponent<AudioSource>().Play();
			return;
		}

		for (int i = 0; i < 16; i++)
		{
			if (!FoodClickFlag[i])
			{
				continue;
			}
			GameController.AddTelePhoneBuyNumber(i);
		}
	   
		// Unlike the free order, payment happens at once.
		BuyFood();

		if (GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		AudioSource t_as = gameObject.GetComponent<AudioSource>();
		t_as.rolloffMode = AudioRolloffMode.Custom;
		t_as.spread = 360f;
		t_as.maxDistance = 6 * 600;
		GetComponent<AudioSource>().enabled = GameData.SoundFlag;
		GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/phone_end");
		GetComponent<AudioSource>().Play();
		gameObject.SetActive(false);
  
	}
	/// <summary>
	/// Settles an order by clearing the picks, subtracting m_totalcost from m_score, resetting the
	/// carry counter text and calling ViewCoinExp on the game controller.
	/// </summary>
	void BuyFood()
	{

		if (GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
		}

		for (int i = 0; i < 16; i++)
		{
			if (!FoodClickFlag[i])
			{
				continue;
			}
			FoodClickFlag[i] = false;
		}

		GameController.m_score -= m_totalcost;

		m_carrycount = 0;
		CarryText.text = m_carrycount+"/"+_CarryLimit;

		GameController.ViewCoinExp();
	}


}
