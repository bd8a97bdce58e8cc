/*
 * Drives one food or drink button that tracks a remaining count. It shows that count as a number
 * sprite child, dims itself at zero unless its type is "Snack", and toggles a selected state on
 * each click. A click is forwarded to _Parent by SendMessage. A non-snack button at zero ignores
 * the click and may open the "UsedUp" tutorial instead, while a Snack button keeps working at
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FoodBtnScript : MonoBehaviour, IPointerClickHandler {

	private bool clickFlag;
	private float m_scale = 1.0f;
	private string Type;
	private int count;

	public GameObject _Parent;
	public string _FunctionName;
	public int FoodName;
	public int _Index;

	/// <summary>
	/// Assigning this also calls ClickFoodBtn, which swaps a drink's sprite to match the new state.
	/// </summary>
	public bool ClickFlag{
		get{
			return clickFlag;
		}
		set{
			clickFlag = value;
			ClickFoodBtn();
		}
	}

	public string FoodType{
		get{
			return Type;
		}
		set{
			Type = value;
		}
	}

	/// <summary>
	/// Assigning this redraws the number sprite at once.
	/// </summary>
	public int FoodCount{
		get{
			return count;
		}
		set{
			count = value;
			ViewCount();
		}
	}

	/// <summary>
	/// Does nothing at zero. A Snack button is never dimmed here and its number is not redrawn.
	/// </summary>
	public void DecreaseCount(){
		if(count <= 0){
			return;
		}
		count --;
		if(count <= 0 && Type != "Snack"){
			this.GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
		}
		if(Type != "Snack"){
			ViewCount();
		}
	}

	void Start () {
		m_scale = GetComponent<RectTransform>().localScale.x;

		if(this.GetComponent<AudioSource>() == null){
			this.gameObject.AddComponent<AudioSource>();
		}
		AudioSource temp = this.gameObject.GetComponent<AudioSource>();
		temp.rolloffMode = AudioRolloffMode.Custom;
		temp.spread = 360;
		temp.maxDistance = 60*60;
		this.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
		this.GetComponent<AudioSource>().clip= Resources.Load<AudioClip>("sound/buttondown");
	}

	private void ClickFoodBtn(){
		if(Type == "Drink"){
			// Takes the sprite name part after the first underscore, so "drink_3" maps to
			// "tickDrink_3". A sprite name without an underscore makes Split index 1 throw.
			string haveName = "drink_"+this.GetComponent<Image>().sprite.name.Split('_')[1];
			string tickName = "tickDrink_"+this.GetComponent<Image>().sprite.name.Split('_')[1];
			if(clickFlag){
				this.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_gamefood, tickName);
				this.GetComponent<Image>().SetNativeSize();
			}else{
				this.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_publicdrink, haveName);
				this.GetComponent<Image>().SetNativeSize();
			}
		}
	}

	public void OnPointerClick(PointerEventData eventdata){
		if(count <= 0){
			if(GameData.TutorialFlag("UsedUp")==false && Type != "Snack"){
				GameObject _GameController = GameObject.Find("GameControllerPanel");
				GameObject _TutorialPanel = _GameController.GetComponent<GameSceneController>().TutorialPanel;
				_GameController.GetComponent<GameSceneController>().StartFlag = false;
				GameObject _BUTTON = GameObject.Find("market_phone");
				_TutorialPanel.SetActive(true);
				_TutorialPanel.GetComponent<TutorialController>().TutName = "UsedUp";
				_TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = _BUTTON;
				_TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = _BUTTON.GetComponent<ButtonScript>();
				_TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
			}
			if(Type != "Snack"){
				return;
			}
		}
		ClickFlag = !clickFlag ;
		if(Type != "Drink"){
			ClickAnim();
		}
		if(_Parent != null){
			// This button itself is the message argument. DontRequireReceiver means a missing
			// method on _Parent raises no error.
			_Parent.SendMessage(_FunctionName,this,SendMessageOptions.DontRequireReceiver);
		}
	}

	private void ViewCount(){
		int ChildCount = this.transform.childCount;
		for(int i = 0 ; i < ChildCount ; i++){
			DestroyImmediate(this.transform.GetChild(0).gameObject);
		}
		GameObject _Count = GameData.NumberSprite(GameData.S_N_num, count.ToString());
		_Count.transform.SetParent(this.transform);
		Vector2 _Size = this.GetComponent<RectTransform>().sizeDelta;
		// Places the number half the button's sizeDelta right of and below its pivot.
		_Count.GetComponent<RectTransform>().localPosition = new Vector3(_Size.x/2, -_Size.y/2, 0);
		_Count.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
	}


	private void ClickAnim(){
	}

	void Update () {
		// Reapplies the alpha every frame, so a count that rises above zero undims the button;
		// this also repeats the dimming done in DecreaseCount.
		if(count <= 0){
			if(Type != "Snack"){
				this.GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
			}
		}else{
			if(Type != "Snack"){
				this.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}
		}
	}
}
