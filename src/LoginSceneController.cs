/*
 * Reads the saved game data when the login scene starts. It then sets the start button's image for
 * the current language and records the canvas size in GameData. Escape saves and quits, and
 * clicking the start button loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoginSceneController : MonoBehaviour
{
    public GameObject StartBtn;
    GameObject Ramen;
    // Use this for initialization
    void Start()
    {
        GameSaveDataRead();
        // The public StartBtn field is always replaced by the scene object named StartBtn, so a
        // value set in the Inspector is not kept.
        StartBtn = GameObject.Find("StartBtn");
        Sprite[] s = Resources.LoadAll<Sprite>("Image/welcome");
        // The label image is the button's first child, and its sprite name is start_ followed by
        // GameData.LangFileName.
        StartBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(s, "start_" + GameData.LangFileName);
        GameData.Can_Size = GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Data is saved before Application.Quit, so changes made up to this point are written
            // out.
            GameSaveController script_save = new GameSaveController();
            script_save.GameDataSave();

            Application.Quit();
        }
    }

    void GameSaveDataRead()
    {
        GameSaveController script_save = new GameSaveController();
        script_save.GameDataRead();
    }

    public void OnStartBtnClick()
    {
        Application.LoadLevel("LoadingScene");
    }
}
