/*
 * Drives a menu of pop-up panels: ViewSelectedPanel opens the panel named by the pressed button,
 * records it in ActiveDlg, animates it in and slides the coin bar, and OnCloseBtn later hides that
 * panel together with this object. Each Init method looks up named children, gives each button a
 * ButtonScript that points back at this object with a handler name string, and picks sprites or
 * text by GameData.LanguageIndex. The settings handlers flip the GameData sound, music and
 * language values and save them at once through GameSaveController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Oblius.Assets.AllInOneAdnetworks;
enum BTNTYPE{
	STARTBTN,		//开始游戏
	RAMENBTN,		//一般面食
	DRINKBTN,		//饮品
	CUSTOMERBTN,	//顾客
	NORMALBTN,		//一般按钮
	BUYBTN,			//购买按钮
	UPGRADEBTN,		//升级按钮
	LEVELBTN,		//关卡按钮
}
/// <summary>
/// Members are cast to int and used as the second index into GameData.LanguageYindao; ResMoreGame
/// is 15, so adding or moving a member before it changes which entry the more-games panel reads.
/// </summary>
public enum ResIndex{
	ResYindao,
	ResChecked,
	ResUpgrade,
	ResMarketUpgrades,
	ResHints,
	ResAim,
	ResRefill,
	ResTasks,
	ResTasksRamen,
	ResTasksDrinks,
	ResTasksCustomers,
	ResClosing,
	ResStore,
	ResStoreIntroduce,
	ResLock,
	ResMoreGame,
};

public struct _RAMEN{
	public int RamenType;
	public string Name;
	public int RamenCash;
	public int RamenPoint;
	public int DrinkType;
}
//顾客结构体
public struct _Guest{
	public int Type;
	public string Name;
	public int Cash;
	public int Point;
	public int AppearLevel;
}
//饮料结构体
public struct Drinks{
	public int m_cost;
	public string m_Name;
	public string m_FileName;
	public int m_Cash;
	public int m_Coin;
}

public class UpgradePanelController : MonoBehaviour {

	/// <summary>
	/// Panel opened by the latest ViewSelectedPanel call and hidden by OnCloseBtn; it stays null
	/// until a known button name has been handled, so OnCloseBtn must not run before that.
	/// </summary>
	private GameObject ActiveDlg;//被激活的对话框   
	/// <summary>
	/// 对话框集合
	/// </summary>
	public GameObject AchievementPan;//成就

	public GameObject KitchenUpgradePan;

	public GameObject MaterialUpgradePan;
	public GameObject SettingPan;
	public GameObject FreegamePan;
	public GameObject MoregamePan;
	public GameObject LangSelectedPanel;

	public GameObject TopCoinPanel;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the panel that matches _Script.ButtonName; an unmatched name opens nothing and leaves
	/// ActiveDlg as it was, but the coin bar animation below still plays.
	/// </summary>
	public void ViewSelectedPanel (ButtonScript _Script) {
		switch (_Script.ButtonName) {
		case "Achievement":
			AchievementPan.SetActive (true);
			ActiveDlg = AchievementPan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
		case	"Material":
			MaterialUpgradePan.SetActive (true);
			ActiveDlg = MaterialUpgradePan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
		case	"Kitchen":
			KitchenUpgradePan.SetActive (true);
			ActiveDlg = KitchenUpgradePan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
		case	"Freegame":
			FreegamePan.SetActive (true);
			InitFreeGamePanel ();
			ActiveDlg = FreegamePan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
		case	"Setting":
			SettingPan.SetActive (true);
			InitSettingPanel ();
			ActiveDlg = SettingPan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
		case	"Moregame":
			MoregamePan.SetActive (true);
			InitMoreGamePanel ();
			ActiveDlg = MoregamePan;
			//添加动画
			Vector2 size = MoregamePan.GetComponent<RectTransform> ().sizeDelta;
			float ypos = -(1136f - size.y) / 2;
			float xpos = (640 - size.x) / 2;
			GameData.MoveAnimation(ActiveDlg, 0.3f, new Vector3(500f, ypos, 0f), new Vector3(xpos, ypos, 0f));
			break;
		}

		// The Animator is added if absent, given the controller loaded from Resources at
		// Anim/TopCoinPanel, played, and then destroyed one second later, so the bar does not keep
		// the component between openings.
		if (TopCoinPanel.GetComponent<Animator>() == null)
		{
			TopCoinPanel.AddComponent<Animator>();
		}
		TopCoinPanel.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Anim/TopCoinPanel") as RuntimeAnimatorController;
		TopCoinPanel.GetComponent<Animator> ().Play ("TopPanelMoveAnim");
		Destroy (TopCoinPanel.GetComponent<Animator> (), 1f);	
	}

	/// <summary>
	/// Hides the active panel and then this controller's own object; ActiveDlg is not cleared, so
	/// it keeps pointing at the hidden panel.
	/// </summary>
	public void OnCloseBtn () {
		ActiveDlg.SetActive (false);
		this.gameObject.SetActive (false);
	}

	public void UpdateMoneyData () {

	}

	/// <summary>
	/// Wires the close, sound and music buttons and sets their icons from the stored flags; the
	/// sound and music buttons share OnSoundBtnClick and are told apart only by ButtonName.
	/// </summary>
	void InitSettingPanel () {
		GameObject btn_close = SettingPan.transform.FindChild ("CloseBtn").gameObject;
		// Adding ButtonScript only when it is missing keeps repeated openings from stacking extra
		// components on the same button; the same check recurs for every button in this class.
		if (btn_close.GetComponent<ButtonScript> () == null) {
			btn_close.AddComponent<ButtonScript> ();
		}
		btn_close.GetComponent<ButtonScript> ().Parent = this.gameObject;
		// FunctionName is a plain string naming OnCloseBtn, so the compiler does not catch it if
		// that method is renamed; the same holds for every handler name set in this class.
		btn_close.GetComponent<ButtonScript> ().FunctionName = "OnCloseBtn";

		GameObject btn_sound = SettingPan.transform.FindChild ("Sound").gameObject;
		if (btn_sound.GetComponent<ButtonScript> () == null) {
			btn_sound.AddComponent<ButtonScript> ();
		}
		btn_sound.GetComponent<ButtonScript> ().Parent = this.gameObject;
		btn_sound.GetComponent<ButtonScript> ().FunctionName = "OnSoundBtnClick";
		// OnSoundBtnClick compares against this value, and it later finds the child named Sound
		// again to redraw the icon.
		btn_sound.GetComponent<ButtonScript> ().ButtonName = "soundBtn";
		ChangeSoundImage (btn_sound, GameData.SoundFlag);

		GameObject btn_music = SettingPan.transform.FindChild ("Music").gameObject;
		if (btn_music.GetComponent<ButtonScript> () == null) {
			btn_music.AddComponent<ButtonScript> ();
		}
		btn_music.GetComponent<ButtonScript> ().Parent = this.gameObject;
		btn_music.GetComponent<ButtonScript> ().FunctionName = "OnSoundBtnClick";
		btn_music.GetComponent<ButtonScript> ().ButtonName = "musicBtn";
		ChangeSoundImage (btn_music, GameData.MusicFlag);

		InitLanguageBtn ();
	}

	/// <summary>
	/// Sets up the close button and the three download entries; entry i gets its text from
	/// RESMOREGAMENAME[i] and its button gets LevelIndex i, in the order of the FindChild calls.
	/// The language branches differ only in the first LanguageYindao index and the sprite suffix,
	/// and an index other than 0, 1 or 2 leaves the titles, texts and download buttons as they
	/// were.
	/// </summary>
	void InitMoreGamePanel () {
		GameObject btn_close = MoregamePan.transform.FindChild ("CloseBtn").gameObject;
		if (btn_close.GetComponent<ButtonScript> () == null) {
			btn_close.AddComponent<ButtonScript> ();
		}
		btn_close.GetComponent<ButtonScript> ().Parent = this.gameObject;
		btn_close.GetComponent<ButtonScript> ().FunctionName = "OnCloseBtn";

		GameObject[] btn_downloadBtn = new GameObject[3];
		btn_downloadBtn [0] = MoregamePan.transform.FindChild ("Ramenchef").gameObject;
		btn_downloadBtn [1] = MoregamePan.transform.FindChild ("sushichef").gameObject;
		btn_downloadBtn [2] = MoregamePan.transform.FindChild ("wagashichef").gameObject;
		if (GameData.LanguageIndex == 0) {
			MoregamePan.transform.FindChild ("Title").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_moregame, "more_games_0");
			for (int i = 0; i < 3; i++) {
				btn_downloadBtn [i].transform.FindChild ("explain").GetComponent<Text> ().text = GameData.LanguageYindao [0] [(int)ResIndex.ResMoreGame].RESMOREGAMENAME [i];
				GameObject downloadbtn = btn_downloadBtn [i].transform.FindChild ("downloadBtn").gameObject;
				if (downloadbtn.GetComponent<ButtonScript> () == null) {
					downloadbtn.AddComponent<ButtonScript> ();
				}
				downloadbtn.GetComponent<ButtonScript> ().Parent = this.gameObject;
				downloadbtn.GetComponent<ButtonScript> ().FunctionName = "MoreGameDownloadBtnClick";
				downloadbtn.GetComponent<ButtonScript> ().LevelIndex = i;
				downloadbtn.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_moregame, "download_0");
			}
		} else if (GameData.LanguageIndex == 1) {
			MoregamePan.transform.FindChild ("Title").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_moregame, "more_games_1");
			for (int i = 0; i < 3; i++) {
				btn_downloadBtn [i].transform.FindChild ("explain").GetComponent<Text> ().text = GameData.LanguageYindao [1] [(int)ResIndex.ResMoreGame].RESMOREGAMENAME [i];
				GameObject downloadbtn = btn_downloadBtn [i].transform.FindChild ("downloadBtn").gameObject;
				if (downloadbtn.GetComponent<ButtonScript> () == null) {
					downloadbtn.AddComponent<ButtonScript> ();
				}
				downloadbtn.GetComponent<ButtonScript> ().Parent = this.gameObject;
				downloadbtn.GetComponent<ButtonScript> ().FunctionName = "MoreGameDownloadBtnClick";
				downloadbtn.GetComponent<ButtonScript> ().LevelIndex = i;
				downloadbtn.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_moregame, "download_1");
			}
		} else if (GameData.LanguageIndex == 2) {
			MoregamePan.transform.FindChild ("Title").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_moregame, "more_games_21");
			for (int i = 0; i < 3; i++) {
				btn_downloadBtn [i].transform.FindChild ("explain").GetComponent<Text> ().text = GameData.LanguageYindao [2] [(int)ResIndex.ResMoreGame].RESMOREGAMENAME [i];
				GameObject downloadbtn = btn_downloadBtn [i].transform.FindChild ("downloadBtn").gameObject;
				if (downloadbtn.GetComponent<ButtonScript> () == null) {
					downloadbtn.AddComponent<ButtonScript> ();
				}
				downloadbtn.GetComponent<ButtonScript> ().Parent = this.gameObject;
				downloadbtn.GetComponent<ButtonScript> ().FunctionName = "MoreGameDownloadBtnClick";
				downloadbtn.GetComponent<ButtonScript> ().LevelIndex = i;
				downloadbtn.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_moregame, "download_21");
			}
		}
	
	}
	/// <summary>
	/// Reads the position stored at setup; for the second entry this logs MoreGame_1.
	/// </summary>
	void MoreGameDownloadBtnClick (ButtonScript _Script) {
		int i = _Script.LevelIndex;
		Debug.Log ("MoreGame_" + i);
	}

	/// <summary>
	/// Wires the OK and NO buttons and picks their sprites and the content image by LanguageIndex;
	/// an index outside 0 to 2 keeps the previous sprites.
	/// </summary>
	void InitFreeGamePanel () {
		GameObject btn_ok = FreegamePan.transform.FindChild ("OKbtn").gameObject;
		if (btn_ok.GetComponent<ButtonScript> () == null) {
			btn_ok.AddComponent<ButtonScript> ();
		}
		btn_ok.GetComponent<ButtonScript> ().Parent = this.gameObject;
		btn_ok.GetComponent<ButtonScript> ().FunctionName = "OnFreeOkBtnClick";
		GameObject btn_no = FreegamePan.transform.FindChild ("NObtn").gameObject;
		if (btn_no.GetComponent<ButtonScript> () == null) {
			btn_no.AddComponent<ButtonScript> ();
		}
		btn_no.GetComponent<ButtonScript> ().Parent = this.gameObject;
		btn_no.GetComponent<ButtonScript> ().FunctionName = "OnFreeNoBtnClick";

		if (GameData.LanguageIndex == 0) {
			FreegamePan.transform.FindChild ("content").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djggts_0");
			btn_ok.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djgg_ok_0");
			btn_no.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djgg_no_0");
		} else if (GameData.LanguageIndex == 1) {
			FreegamePan.transform.FindChild ("content").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djggts_1");
			btn_ok.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djgg_ok_1");
			btn_no.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djgg_no_1");
		}else if (GameData.LanguageIndex == 2) {
			FreegamePan.transform.FindChild ("content").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djggts_22");
			btn_ok.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djgg_ok_22");
			btn_no.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_reward, "djgg_no_22");
		}

	}

	/// <summary>
	/// The close callback only logs; OnCloseBtn is called after ShowInterstitial returns, not from
	/// inside the callback.
	/// </summary>
	void OnFreeOkBtnClick () {
		AdNetworksManager.instance.ShowInterstitial(()=>
			{
				Debug.Log("Interstitial Closed");
			}
		);
		OnCloseBtn ();
	}

	void OnFreeNoBtnClick () {
		OnCloseBtn ();
	}

	/// <summary>
	/// Array positions 0, 1 and 2 of the child names become each button's LevelIndex, which is the
	/// LanguageIndex that button sets. Every button's first child is hidden and then only the
	/// current language's is shown; LanguageIndex must be 0 to 2, or the final lookup throws
	/// IndexOutOfRangeException.
	/// </summary>
	void InitLanguageBtn () {
		GameObject[] LanguageObject = new GameObject[3];
		string[] LanguageName = new string[] {"English", "China", "Arab"};
		for (int i = 0; i < LanguageObject.Length; i++) {
			LanguageObject [i] = SettingPan.transform.FindChild (LanguageName [i]).gameObject;
			if (LanguageObject [i].GetComponent<ButtonScript> () == null) {
				LanguageObject [i].AddComponent<ButtonScript> ();
			}
			LanguageObject [i].GetComponent<ButtonScript> ().Parent = this.gameObject;
			LanguageObject [i].GetComponent<ButtonScript> ().FunctionName = "OnLanguageBtnClick";
			LanguageObject [i].GetComponent<ButtonScript> ().LevelIndex = i;
			LanguageObject [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		LanguageObject [GameData.LanguageIndex].transform.GetChild (0).gameObject.SetActive (true);
	}

	/// <summary>
	/// Order matters: the index is stored and the marks are redrawn first, and GameSave writes the
	/// new language before the confirmation panel opens, so the choice is already saved if OK quits
	/// the application.
	/// </summary>
	void OnLanguageBtnClick (ButtonScript _Script) {
		int index = _Script.LevelIndex;
		GameData.LanguageIndex = index;
		InitLanguageBtn ();
		SettingPan.SetActive (false);
		GameSave ();
		InitLanguageSelectedPanel ();
	}

	/// <summary>
	/// Sprites are chosen by appending GameData.LangFileName to the base names, and SetNativeSize
	/// resizes each image to its new sprite; both buttons call ResetLanguageClick and are told
	/// apart by LevelIndex, 1 for OK and 2 for NO.
	/// </summary>
	void InitLanguageSelectedPanel () {
		LangSelectedPanel.SetActive (true);
		LangSelectedPanel.transform.FindChild ("Explain").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_setting, "yyszcqts_" + GameData.LangFileName);
		LangSelectedPanel.transform.FindChild ("Explain").GetComponent<Image> ().SetNativeSize ();


		GameObject btn_ok = LangSelectedPanel.transform.FindChild ("okBtn").gameObject;
		btn_ok.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_setting, "setting_ok_" + GameData.LangFileName);
		btn_ok.transform.GetChild (0).GetComponent<Image> ().SetNativeSize ();
		if (btn_ok.GetComponent<ButtonScript> () == null) {
			btn_ok.AddComponent<ButtonScript> ();
		}
		btn_ok.GetComponent<ButtonScript> ().Parent = this.gameObject;
		btn_ok.GetComponent<ButtonScript> ().FunctionName = "ResetLanguageClick";
		btn_ok.GetComponent<ButtonScript> ().LevelIndex = 1;
		GameObject btn_no = LangSelectedPanel.transform.FindChild ("noBtn").gameObject;
		btn_no.transform.GetChild (0).GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_setting, "setting_no_" + GameData.LangFileName);
		btn_no.transform.GetChild (0).GetComponent<Image> ().SetNativeSize ();
		if (btn_no.GetComponent<ButtonScript> () == null) {
			btn_no.AddComponent<ButtonScript> ();
		}
		btn_no.GetComponent<ButtonScript> ().Parent = this.gameObject;
		btn_no.GetComponent<ButtonScript> ().FunctionName = "ResetLanguageClick";
		btn_no.GetComponent<ButtonScript> ().LevelIndex = 2;
	}

	/// <summary>
	/// LevelIndex 1 quits the application, 2 hides the confirmation and reopens settings without
	/// changing the saved language, and any other value does nothing.
	/// </summary>
	void ResetLanguageClick (ButtonScript _script) {
		switch (_script.LevelIndex) {
		case 1:
			Application.Quit ();
			break;
		case 2:
			LangSelectedPanel.SetActive (false);
			SettingPan.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Shows child 0 when flag is true and child 1 when it is false, so each sound button needs at
	/// least two children in that order.
	/// </summary>
	void ChangeSoundImage (GameObject _Button, bool flag) {
		if (flag == false) {
			_Button.transform.GetChild (0).gameObject.SetActive (false);
			_Button.transform.GetChild (1).gameObject.SetActive (true);
		} else {
			_Button.transform.GetChild (0).gameObject.SetActive (true);
			_Button.transform.GetChild (1).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// tmpFlag keeps the value from before the toggle, so !tmpFlag is the new one. Example: with
	/// MusicFlag true, it becomes false, the MainPanel AudioSource is disabled, the change is
	/// saved, and the Music button shows child 1.
	/// </summary>
	void OnSoundBtnClick (ButtonScript _Script) {
		string _btnFileName = string.Empty;
		bool tmpFlag = true;
		if (_Script.ButtonName == "musicBtn") {
			_btnFileName = "Music";
			tmpFlag = GameData.MusicFlag;
			GameData.MusicFlag = !tmpFlag;
			GameObject.Find("MainPanel").GetComponent<AudioSource>().enabled=GameData.MusicFlag;
			GameObject.Find("MainPanel").GetComponent<AudioSource>().Play();

		} else if (_Script.ButtonName == "soundBtn") {
			_btnFileName = "Sound";
		    tmpFlag = GameData.SoundFlag;
			GameData.SoundFlag = !tmpFlag;
		}
		GameSave ();
		GameObject _btn = SettingPan.transform.FindChild (_btnFileName).gameObject;
		ChangeSoundImage (_btn, !tmpFlag);
		
	}
	/// <summary>
	/// Called after each sound, music or language change; a new GameSaveController is created for
	/// every save.
	/// </summary>
	void GameSave()
	{
		
		GameSaveController c=new GameSaveController();
		
		c.GameDataSave();
		
		
	}
}
