/*
 * Runs the in-game pause dialog. Start finds the buttons under the Image child and binds each to a
 * handler on this object through ButtonScript. InitPauseDlg shows the panel with the localized
 * title and continue art, and with sound and music buttons that match GameData. Continue resumes
 * play through the parent GameSceneController and restarts the grandparent's music, while retry
 * and menu load other scenes. The sound and music toggles flip their GameData flag, swap the
 * button sprites, save, and apply the flag to the matching AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
public class PausePanelController : MonoBehaviour {
    GameObject DlgPan;
    GameObject m_title;
    GameObject B_continue;
    GameObject B_retry;
    GameObject B_menu;
    GameObject B_Music;
    GameObject B_sound;
	// Use this for initialization
	void Start ()
    {
        // Every button is found by its child name under Image, so renaming a child stops its
        // button from being found.
        DlgPan = transform.FindChild("Image").gameObject;
        m_title = DlgPan.transform.FindChild("title").gameObject;
        B_continue = DlgPan.transform.FindChild("continueBtn").gameObject;
        // The component is added only when missing because InitPauseDlg calls Start again each
        // time the dialog opens.
        if(B_continue.GetComponent<ButtonScript>() == null)
        {
            B_continue.AddComponent<ButtonScript>();
        }
        B_continue.GetComponent<ButtonScript>().Parent = gameObject;
        B_continue.GetComponent<ButtonScript>().FunctionName = "OnContinueBtnClick";

        B_menu = DlgPan.transform.FindChild("MenuBtn").gameObject;
        if (B_menu.GetComponent<ButtonScript>() == null)
        {
            B_menu.AddComponent<ButtonScript>();
        }
        B_menu.GetComponent<ButtonScript>().Parent = gameObject;
        B_menu.GetComponent<ButtonScript>().FunctionName = "OnMenuBtnClick";

        B_Music = DlgPan.transform.FindChild("MusicBtn").gameObject;
        if (B_Music.GetComponent<ButtonScript>() == null)
        {
            B_Music.AddComponent<ButtonScript>();
        }
        B_Music.GetComponent<ButtonScript>().Parent = gameObject;
        B_Music.GetComponent<ButtonScript>().FunctionName = "OnMusicBtnClick";

        B_retry = DlgPan.transform.FindChild("RetryBtn").gameObject;
        if (B_retry.GetComponent<ButtonScript>() == null)
        {
            B_retry.AddComponent<ButtonScript>();
        }
        B_retry.GetComponent<ButtonScript>().Parent = gameObject;
        B_retry.GetComponent<ButtonScript>().FunctionName = "OnRetryBtnClick";

        B_sound = DlgPan.transform.FindChild("soundBtn").gameObject;
        if (B_sound.GetComponent<ButtonScript>() == null)
        {
            B_sound.AddComponent<ButtonScript>();
        }
        B_sound.GetComponent<ButtonScript>().Parent = gameObject;
        B_sound.GetComponent<ButtonScript>().FunctionName = "OnSoundBtnClick";

    }

    public void InitPauseDlg()
    {
        // Start is called here so the fields are set before the sprite calls below use them, even
        // if Unity has not yet run Start on this panel.
        Start();
        gameObject.SetActive(true);
        m_title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause,"pause_" + GameData.LangFileName);
        B_continue.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "continue_" + GameData.LangFileName);
        // The _1 sprites mark the on state and the _2 sprites the off state, for both the circle
        // and the icon.
        if(GameData.SoundFlag)
        {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_1");
        }
        else
        {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_2");
        }
        if(GameData.MusicFlag)
        {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_1");
        }
        else
        {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_2");
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnContinueBtnClick()
    {
        // Setting StartFlag on the parent GameSceneController resumes play. The grandparent's
        // AudioSource is enabled only when MusicFlag is set, then told to play.
        transform.parent.GetComponent<GameSceneController>().StartFlag = true;
        gameObject.SetActive(false);
        transform.parent.parent.GetComponent<AudioSource>().enabled = GameData.MusicFlag;
        transform.parent.parent.GetComponent<AudioSource>().Play();
    }

    void OnRetryBtnClick()
    {
        // A retry costs 3 power. With less than 3 the player goes to the level scene and nothing
        // is taken; otherwise 3 is taken and saved before the level replays.
        if(GameData.PowerCount < 3)
        {
            Application.LoadLevel("LevelScene");
        }
        else
        {
            GameData.PowerCount -= 3;
            GameDataSave();
            Application.LoadLevel("GameScene");
        }
    }
    void OnSoundBtnClick()
    {
        // Temp holds the old value, so !Temp is the new state, and turning sound on shows the _1
        // sprites.
        bool Temp  = GameData.SoundFlag;
        GameData.SoundFlag = !Temp;
        if (!Temp)
        {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_1");
        }
        else
        {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_2");
        }
       
        GameDataSave();
        // Only the AudioSource on the GameSceneController's SoupInBowl object follows the sound
        // flag here.
        transform.parent.GetComponent<GameSceneController>().SoupInBowl.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
    }
    void OnMusicBtnClick()
    {
        bool Temp = GameData.MusicFlag;
        GameData.MusicFlag = !Temp;
        if (!Temp)
        {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_1");
        }
        else
        {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_2");
        }
        GameDataSave();
        // Music is the grandparent's AudioSource, the same one that OnContinueBtnClick plays.
        transform.parent.parent.GetComponent<AudioSource>().enabled = GameData.MusicFlag;
    }

    void OnMenuBtnClick()
    {
        // Both panel flags are cleared before the level scene is loaded.
        GameData.AchievementPanelFlag = false;
        GameData.MaterialPanelFlag = false;
        Application.LoadLevel("LevelScene");
        GameDataSave();
    }

    void GameDataSave()
    {
        GameSaveController script_save = new GameSaveController();
        script_save.GameDataSave();
    }
}
