/*
 * Runs a step-by-step tutorial overlay of speech bubbles, a pointing arrow and a cut-out mask over
 * the game UI. Other code sets TutName, and optionally the button scripts or the guide target,
 * then calls InitTutorialPanel. That call lays out the guide character, bubble, mask and arrow,
 * shows a localized line, and usually records the step in GameData.TutorialText and saves. The
 * resulting _TutIndex decides what a tap on the overlay does: it advances a chained step, is
 * ignored, or hides the panel. When a tap is ignored, the step can only be left through a
 * click-catcher that AddMaskChild builds inside the mask; that catcher routes through
 * OnTutBtnMethod to the action the player was shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//一些氣泡框當對話的教學流程...

public class TutorialController : MonoBehaviour , IPointerClickHandler 
{

    /// <summary>
    /// UI element carrying a Mask. Each step moves it, resizes it to its sprite and rebuilds its
    /// children. Its parent is switched on or off to show or hide the whole cut-out.
    /// </summary>
    public GameObject MaskImage ;
    /// <summary>
    /// Guide character. InitTutorialPanel expects the bubble's Text at child 1, then child 0, under
    /// this object.
    /// </summary>
    public GameObject Guide_girl ;
    /// <summary>
    /// Arrow image. DIRECTION swaps its sprite and GuideArrowMoveAnimation bobs it around the
    /// position each step gives it.
    /// </summary>
    public GameObject Guide_Arrow ;
    /// <summary>
    /// Bubble frame. Each step resizes and moves it to fit that step's text box.
    /// </summary>
    public GameObject GuideBox ;

    /// <summary>
    /// Looked up at the start of every InitTutorialPanel call, so it is null until the first call.
    /// </summary>
    private Text Guide_text ;

    /// <summary>
    /// Arrow mode: 0 hides the arrow; 1, 2, 3 and 4 pick the left, top, right and down sprites.
    /// GuideArrowMoveAnimation also reads it to choose the bobbing axis.
    /// </summary>
    private int _direction ;

    /// <summary>
    /// Selects which branch of InitTutorialPanel runs. Some branches rewrite it to the next step
    /// name or clear it. AddMaskChild and OnTutBtnMethod also read it, so its value at the time of
    /// those calls matters.
    /// </summary>
    public string TutName = string.Empty ;
    /// <summary>
    /// Overlay click mode read by OnPointerClick. 0 rebuilds the panel for the current TutName, 9
    /// ignores taps, 99 hides the panel, and 4 is only bumped to 5.
    /// </summary>
    private int _TutIndex ;

    /// <summary>
    /// Receiver of the forwarded click. It is copied from whichever button script was assigned
    /// last.
    /// </summary>
    private GameObject M_Parent ;
    /// <summary>
    /// Method name that OnTutBtnMethod sends to M_Parent, with the matching source script as the
    /// argument.
    /// </summary>
    private string M_Function ;

    /// <summary>
    /// Source script when the highlighted control is a plain button. When it is set and
    /// M_FoodScript is null, AddMaskChild gives the catcher LevelIndex 2.
    /// </summary>
    private ButtonScript M_btnScript ;
    /// <summary>
    /// Source script when the highlighted control is a food button. When it is set and M_btnScript
    /// is null, AddMaskChild gives the catcher LevelIndex 1.
    /// </summary>
    private FoodBtnScript M_FoodScript ;

    /// <summary>
    /// UI object being highlighted. It is cloned into the mask as the click-catcher, and for
    /// LevelIndex 0 it receives a synthetic click that is passed to its GuestController.
    /// </summary>
    private GameObject m_tutBtn ;

    /// <summary>
    /// Write-only. The setter also refreshes the arrow sprite and visibility.
    /// </summary>
    public int DIRECTION
    {
        // Assigning a direction swaps the arrow sprite immediately. It must be set before
        // GuideArrowMoveAnimation, which reads _direction for its axis.
        set
        {
            _direction = value ;
            changeArrowImage() ;
        }
    }

    /// <summary>
    /// Write-only. It lets outside code put the overlay into a click mode, for example 4, which
    /// OnPointerClick turns into 5.
    /// </summary>
    public int TUTINDEX
    {
        set
        {
            _TutIndex = value ;
        }
    }

    /// <summary>
    /// Must be assigned before any step that clones it. That covers Achievement, NewItem1, and
    /// every AddMaskChild call outside the GetCoin, CompleteFood and SendGuestDrink steps.
    /// </summary>
    public GameObject TUTBUTTON
    {
        set
        {
            m_tutBtn = value ;
        }
    }

    /// <summary>
    /// Assigning null only stores null. M_FoodScript, M_Parent and M_Function keep their previous
    /// values in that case.
    /// </summary>
    public ButtonScript METHODBTNSCRIPT
    {
        set
        {
            M_btnScript = value ;
            if ( value != null )
            {
                // Clearing the food script makes AddMaskChild's either-or test pick LevelIndex 2
                // for this button.
                M_FoodScript = null ;
                M_Parent = value.Parent ;
                M_Function = value.FunctionName ;
            }
        }
    }

    public FoodBtnScript METHODFOODSCRIPT
    {
        set
        {
            // This setter clears M_btnScript even when value is null, unlike the button setter.
            // Assigning null here therefore leaves both scripts null, and AddMaskChild falls back
            // to LevelIndex 0.
            M_FoodScript = value ;
            M_btnScript = null ;
            if ( value != null )
            {
                M_Parent = value._Parent ;
                M_Function = value._FunctionName ;
            }
        }
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Handles taps on the full-screen overlay itself, not on the click-catcher inside the mask.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if ( _TutIndex == 0 )
        {
            // Mode 0 is left by the Welcome and FirstDrink steps after they set TutName to the
            // next step. A tap here draws that next step, for example Welcome then FirstBtn, or
            // FirstDrink then ClickDrink.
            InitTutorialPanel () ;
        }
        else if ( _TutIndex == 9 )
        {
            // Mode 9 means the step waits for the catcher in the mask, so taps elsewhere do
            // nothing.
            return ;
        }
        else if ( _TutIndex == 99 )
        {
            // Mode 99 is set only by the FirstPerson step; any tap closes it.
            this.gameObject.SetActive ( false ) ;
        }
        // This test also runs after the mode-0 branch has drawn a new step. InitTutorialPanel
        // never assigns 4, so it only matters when outside code has set TUTINDEX to 4.
        if ( _TutIndex == 4 )
        {
            TUTINDEX = 5 ;
        }
    }

    void changeArrowImage()
    {
        // The arrow is activated first, so an arrow hidden by direction 0 reappears when a later
        // step picks 1 to 4. A value outside 0 to 4 keeps the previous sprite but still shows the
        // arrow.
        Guide_Arrow.SetActive(true);
        if ( _direction == 0 )
            Guide_Arrow.SetActive(false);
        else if ( _direction == 1 )
            Guide_Arrow.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "arrows_left");
        else if ( _direction == 2 )
            Guide_Arrow.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "arrows_top");
        else if ( _direction == 3 )
            Guide_Arrow.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "arrows_right");
        else if ( _direction == 4 )
            Guide_Arrow.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "arrows_down");

        // The image is resized to the chosen sprite's pixel size, because the left/right and
        // top/down sprites need not share dimensions. This also runs when direction 0 has just
        // hidden the arrow.
        Guide_Arrow.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// One branch per step name; a name that matches no branch only refreshes the text reference
    /// and font size. Most steps follow one pattern: set the overlay tint, place the character,
    /// bubble and text, place the mask with a sprite, set the arrow mode and click mode, then build
    /// the catcher and set a RESYINDAO line for the current GameData.LanguageIndex.
    /// </summary>
    public void InitTutorialPanel()
    {
        // The text reference is refetched on every call, and every branch then writes through it.
        Guide_text = Guide_girl.transform.GetChild ( 1 ).GetChild ( 0 ).GetComponent<Text> () ;
        Guide_text.fontSize = 22 ;

        // Welcome, FirstBtn and LevelStartBtn are the only branches that consult
        // GameData.TutorialFlag. If the flag is already set, these three do nothing beyond the
        // text setup above.
        if ( TutName == "Welcome" )
        {
            if ( !GameData.TutorialFlag (TutName) )
            {
                GameData.TutorialText.Add("Welcome");
                // The step name is added before saving, so the save includes the record of this
                // step.
                GameSave();
                GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0.6f );
                Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3 ( -128f , 140f , 0f ) ;
                // Hiding the mask's parent removes the cut-out entirely, so this step has no
                // highlighted target.
                MaskImage.transform.parent.gameObject.SetActive ( false ) ;

                DIRECTION = 0 ;
                // Mode 0 with TutName set to FirstBtn below means the next overlay tap calls
                // InitTutorialPanel again and draws FirstBtn.
                _TutIndex = 0 ;

                GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(110, -155, 0);
                GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(408, 177);
                Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(408f, 177f);
                Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 0 ] ;

                TutName = "FirstBtn" ;
            }
        }
        else if ( TutName == "FirstBtn" )
        {
            // This runs either straight from outside code or from the tap after Welcome.
            if ( !GameData.TutorialFlag (TutName) )
            {
                GameData.TutorialText.Add("FirstBtn");
                Debug.Log("This is First level select line");
                GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f ) ;
                MaskImage.transform.parent.gameObject.SetActive ( true ) ;
                Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3 ( -150f , 86f , 0f ) ;
                MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-99, -300, 0);
                MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_checked");
                MaskImage.GetComponent<Image>().SetNativeSize();
                // The mask sprite is drawn at 40% opacity here instead of being hidden, so the
                // highlighted area stays faintly visible.
                MaskImage.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.4f);

                // DIRECTION is set before GuideArrowMoveAnimation, which reads _direction to
                // choose the vertical bobbing axis for arrow code 4.
                DIRECTION = 4 ;
                _TutIndex = 9 ;
                GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(330f, 125f);
                GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(75 ,  -130 , 0);
                Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(330f, 125f);
                Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-105 , -175 , 0);
                // The tween is centred on the arrow position set on the line above, so the arrow
                // must be positioned first.
                GuideArrowMoveAnimation();
                Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 1 ] ;
                GameSave();
                // TutName is cleared before AddMaskChild, so the catcher is built as a clone of
                // m_tutBtn rather than the transparent rectangle reserved for the three special
                // names.
                TutName = string.Empty ;
                AddMaskChild();
                // AddMaskChild has just made its clone the only child of the mask, so child 0 is
                // that clone. Here it is made fully opaque.
                MaskImage.transform.GetChild ( 0 ).GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 1f );
                int childCount = MaskImage.transform.GetChild ( 0 ).childCount ;
                // AddMaskChild hides the clone's children. Turning them back on makes the cloned
                // button appear complete inside the cut-out.
                for ( int i = 0 ; i < childCount ; i++ )
                {
                    MaskImage.transform.GetChild(0).GetChild ( i ).gameObject.SetActive ( true ) ;
                }
            }
        }
        else if ( TutName == "FirstDrink" )
        {
            // This branch runs whenever TutName is FirstDrink. It does not check or record a
            // tutorial flag.
            GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0f ) ;
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-177, 395, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 95);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(35, -100, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240F, 90F);
            MaskImage.transform.parent.gameObject.SetActive ( false ) ;
            DIRECTION = 0 ;
            _TutIndex = 0 ;
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 12 ] ;
            // Chains to ClickDrink; the overlay tap handled in mode 0 draws it.
            TutName = "ClickDrink" ;
        }
        else if ( TutName == "ClickDrink" )
        {
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-190f, 295f, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 95);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(35, -100, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240F, 90F);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-74, 20, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Image>().SetNativeSize();
            // With the mask graphic hidden, the mask still clips its children but draws no sprite
            // of its own.
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            DIRECTION = 4;
            _TutIndex = 9;
            AddMaskChild();
            // The catcher is made fully transparent, so the real control underneath shows through.
            // The clone still sits over it to take the tap.
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-74, 89, 0);
            GuideArrowMoveAnimation();
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 13 ] ;
            // TutName is cleared only after AddMaskChild. Its value at that call was ClickDrink,
            // which still selects the clone branch.
            TutName = string.Empty;
        }
        else if ( TutName == "LevelStartBtn" )
        {
            if ( !GameData.TutorialFlag (TutName) )
            {
                // The tutorial flag is recorded only further down, after the layout is built, and
                // only if it was not already set.
                GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0.3f ) ;
                MaskImage.transform.parent.gameObject.SetActive ( true ) ;
                Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3 ( -50f , 195f , 0 ) ;
                GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2 ( 250f , 80f ) ;
                GuideBox.GetComponent<RectTransform>().localPosition = new Vector3 ( 45f , -115f , 0 ) ;
                Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2 ( 250f , 80f ) ;
                MaskImage.GetComponent<RectTransform>().localPosition = new Vector3 ( 0 , -90 , 0) ;
                MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex ( GameData.S_guide , "mask_play" ) ;
                MaskImage.GetComponent<Mask>().showMaskGraphic = true ;
                MaskImage.GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 1f ) ;
                MaskImage.GetComponent<Image>().SetNativeSize () ;
                DIRECTION = 4 ;
                _TutIndex = 9 ;
                Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3 ( 0 , -5 , 0 ) ;
                GuideArrowMoveAnimation() ;
                Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 2 ] ;
                GameData.TutorialText.Add("LevelStartBtn");
                GameSave();
                AddMaskChild();
                // As in FirstBtn, the clone is shown fully opaque with its children re-enabled, so
                // the button appears inside the cut-out.
                MaskImage.transform.GetChild ( 0 ).GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 1f ) ;
                int childCount = MaskImage.transform.GetChild(0).childCount ;
                for ( int i = 0 ; i < childCount ; i++ )
                {
                    MaskImage.transform.GetChild ( 0 ).GetChild ( i ).gameObject.SetActive ( true ) ;
                }
            }
        }
        else if ( TutName == "FirstPerson" )
        {
            // From here on, each branch records its own name and saves without checking
            // GameData.TutorialFlag. A branch therefore records itself again each time it is
            // reached.
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            // There is no cut-out and the arrow is hidden (DIRECTION 0), so this step is only a
            // message.
            MaskImage.transform.parent.gameObject.SetActive ( false ) ;
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-210f, 322f, 0f );
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(328f, 115f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(70f, -120f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(285f, 115f);
            DIRECTION = 0 ;
            // Mode 99 makes the next overlay tap hide the panel. TutName stays FirstPerson.
            _TutIndex = 99 ;
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 3 ] ;
        }
        else if ( TutName == "FirstRamenView" )
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-222f, 414f, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 95f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -100f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 90f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(80f , 288f, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            // Arrow code 1 selects the left sprite and a horizontal bob. The arrow is placed at x
            // = -18, right of the mask at x = 80.
            DIRECTION = 1 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-18f , 305f , 0);
            GuideArrowMoveAnimation() ;
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 4 ] ;
        }
        else if ( TutName == "FirstFood" )
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-232f, 267, 0f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-201f, 0 , 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            // The arrow is placed 80 units above the mask centre (y 80 against 0). Code 4 gives
            // the down-pointing sprite and a vertical bob.
            DIRECTION = 4 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-209 , 80 , 0);
            GuideArrowMoveAnimation() ;
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 5 ] ;
        }
        else if ( TutName == "SecondFood" )
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-166f, 175, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 95f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -100f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 90f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-163f, -87, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            DIRECTION = 4 ;
            // Mode 9 means only the transparent clone inside the mask, routed through
            // OnTutBtnMethod, can close this step.
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-155, -10, 0);
            GuideArrowMoveAnimation() ;
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 6 ] ;
        }
        else if ( TutName == "SoupFood" )
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            // This step sets the text size before the bubble size; the order does not matter
            // because the two are independent RectTransforms.
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(144f, 153, 0f);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240F, 80F);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45F, -100, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(224f, -115, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            DIRECTION = 4 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(229, -25, 0);
            GuideArrowMoveAnimation() ;
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 7 ] ;
        }
        else if ( TutName == "CompleteFood" )
        {
            // TutName is still CompleteFood when AddMaskChild runs below. The catcher is therefore
            // the transparent mask-sized rectangle with LevelIndex 0, whose tap becomes a
            // synthetic click passed to m_tutBtn's GuestController.
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-197f, 275, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -100f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 80f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(77f, 165, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            // This step needs no child alpha change because the rectangle AddMaskChild builds for
            // this name is already transparent.
            AddMaskChild();
            DIRECTION = 1 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(10 , 145 , 0);
            GuideArrowMoveAnimation() ;
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 8 ] ;
        }
        else if ( TutName == "GetCoin" )
        {
            // Same catcher route as CompleteFood: AddMaskChild treats GetCoin as one of its three
            // special names.
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-197f, 260, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -100f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 80f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(77f, 115, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            AddMaskChild();
            DIRECTION = 1 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(10 , 130 , 0);
            GuideArrowMoveAnimation() ;
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 9 ] ;
        }
        else if ( TutName == "SendGuestDrink" )
        {
            // Third special name for AddMaskChild. It differs from GetCoin only in layout, arrow
            // height and text line.
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-197f, 270, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(35f, -100f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 80f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(77f, 115, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            AddMaskChild();
            DIRECTION = 1 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(10 , 155 , 0);
            GuideArrowMoveAnimation() ;
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 14 ] ;
        }
        else if ( TutName == "Achievement" )
        {
            // This step builds its own catcher instead of calling AddMaskChild. The clone keeps
            // its original components, children and visibility, and gets no ButtonScript pointing
            // at OnTutBtnMethod.
            GameData.TutorialText.Add(TutName);
            GameSave();
            // Dark 40% tint; the mask's own graphic is hidden below.
            GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0.4f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(80f, -78, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(345f, 135f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(56f, -134f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(340f, 135f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-167, -221, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            DIRECTION = 3 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-70 , -215 , 0);
            GuideArrowMoveAnimation() ;
            // The loop always removes child 0. DestroyImmediate takes it out of the hierarchy at
            // once, so the next child moves to index 0 and the count taken beforehand stays valid.
            int _c = MaskImage.transform.childCount;
            for ( int i = 0 ; i < _c ; i++ )
            {
                DestroyImmediate ( MaskImage.transform.GetChild ( 0 ).gameObject ) ;
            }
            // Needs TUTBUTTON set beforehand.
            GameObject tempButton = Instantiate(m_tutBtn) ;
            // The original's rect size is copied because the clone's sizeDelta alone may differ
            // from its visible size, depending on its anchors.
            Rect tempRect = m_tutBtn.GetComponent<RectTransform>().rect ;
            Vector3 offsetPoint = MaskImage.GetComponent<RectTransform>().localPosition;

            // SetParent keeps world position by default, so scale and position are reset in local
            // space below.
            tempButton.transform.SetParent(MaskImage.transform);
            tempButton.GetComponent<RectTransform>().sizeDelta = new Vector2(tempRect.width, tempRect.height);
            tempButton.transform.localScale = new Vector3(1f, 1f, 1f);
            // The clone is placed at the mask parent's origin, expressed in mask-local space. For
            // example, with the mask at (-167, -221), the clone lands at (167, 221) inside the
            // mask.
            tempButton.transform.localPosition = -offsetPoint;

            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 10 ] ;
        }
        else if ( TutName == "AchieveClaim" )
        {
            // AchieveClaim also saves a second time at the end of the branch.
            GameData.TutorialText.Add("AchieveClaim");
            GameSave();
            GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0.4f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-100f, 60, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(380f, 105f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(70f, -120f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(370f, 105f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(170f, 85 , 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_award");

            // Unlike most steps, the mask sprite is drawn, but with a light tint at only 5%
            // opacity.
            MaskImage.GetComponent<Mask>().showMaskGraphic = true ;
            MaskImage.GetComponent<Image>().SetNativeSize () ;

            MaskImage.GetComponent<Image>().color = new Color(0.9137255f, 0.79607844f, 0.49411765f, 0.05f);

            DIRECTION = 2 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(128, 15, 0);
            GuideArrowMoveAnimation() ;
            // TutName is AchieveClaim here, so this takes AddMaskChild's clone branch.
            AddMaskChild () ;

            // The clone's children were hidden by AddMaskChild and are switched back on so its
            // contents show in the cut-out. Its own image colour is left as cloned.
            GameObject childObj = MaskImage.transform.GetChild ( 0 ).gameObject ;
            int _c = childObj.transform.childCount ;
            for ( int i = 0 ; i < _c ; i++ )
            {
                childObj.transform.GetChild ( i ).gameObject.SetActive ( true ) ;
            }

            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 11 ] ;
            GameSave() ;
        }
        else if ( TutName == "UnlikeRamen" )
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            // Transparent overlay: the player sees the game directly, with only the character,
            // arrow and bubble added.
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-223, -135 , 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -110f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 80f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-173f, -378 , 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            DIRECTION = 4 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-174 , -325 , 0);
            GuideArrowMoveAnimation() ;
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 16 ] ;
        }
        else if ( TutName == "UsedUp" )
        {
            // This branch never sets the overlay colour, so it keeps whatever tint the previous
            // step left. OnTutBtnMethod also checks for this name; TutName is not cleared here, so
            // that check can match.
            GameData.TutorialText.Add(TutName);
            GameSave();
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-151f, -280, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(303f, 100f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(60f, -110f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(295f, 100f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(223f, -340, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            AddMaskChild();
            // The transparent catcher is built before the arrow is set up; the order does not
            // affect the layout.
            MaskImage.transform.GetChild ( 0 ).GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f ) ;
            DIRECTION = 1 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(110 , -395 , 0);
            GuideArrowMoveAnimation() ;
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 15 ] ;
        }
        else if ( TutName == "NewItem1" )
        {
            // This step builds a catcher from m_tutBtn the same way as the Achievement step, so it
            // too needs TUTBUTTON assigned.
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 0f , 0f , 0f , 0.4f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-185f, -250, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -110f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 80f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-24f, -218, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_checked");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            DIRECTION = 2 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-23 , -315 , 0);
            GuideArrowMoveAnimation() ;
            // The mask is emptied child by child; immediate destruction keeps index 0 pointing at
            // the next remaining child.
            int _c = MaskImage.transform.childCount;
            for ( int i = 0 ; i < _c ; i++ )
            {
                DestroyImmediate ( MaskImage.transform.GetChild ( 0 ).gameObject ) ;
            }
            GameObject tempButton = Instantiate(m_tutBtn) ;
            Rect tempRect = m_tutBtn.GetComponent<RectTransform>().rect ;
            Vector3 offsetPoint = MaskImage.GetComponent<RectTransform>().localPosition;

            tempButton.transform.SetParent(MaskImage.transform);
            tempButton.GetComponent<RectTransform>().sizeDelta = new Vector2(tempRect.width, tempRect.height);
            tempButton.transform.localScale = new Vector3(1f, 1f, 1f);
            // Mask at (-24, -218) gives the clone a local position of (24, 218).
            tempButton.transform.localPosition = -offsetPoint;
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 18 ] ;
        }
        else if ( TutName == "NewItem2" )
        {
            // A normal AddMaskChild step: the catcher is a hidden clone, and DIRECTION 2 means the
            // top sprite with a vertical bob.
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-50 , 350 , 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -110f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 80f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-239f, 315f , 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            DIRECTION = 2 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-240 , 215 , 0);
            GuideArrowMoveAnimation() ;
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 19 ] ;
        }
        else if ( TutName == "UseSnack" )
        {
            // The arrow sits left of the mask (x 120 against 182) and uses code 1, the left
            // sprite.
            GameData.TutorialText.Add(TutName);
            GameSave();
            GetComponent<Image>().color = new Color ( 1f , 1f , 1f , 0f );
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-120f, 115, 0f);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 85f);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45f, -110f, 0);
            Guide_text.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 80f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(182f, -15f, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize () ;
            DIRECTION = 1 ;
            _TutIndex = 9 ;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(120 , -18 , 0);
            GuideArrowMoveAnimation() ;
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            Guide_text.text = GameData.LanguageYindao [ GameData.LanguageIndex ] [ (int)ResIndex.ResYindao ].RESYINDAO [ 17 ] ;
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Replaces every child of MaskImage with a single click-catcher centred in the mask. The three
    /// names GetCoin, CompleteFood and SendGuestDrink get an empty transparent rectangle with
    /// LevelIndex 0. Every other name gets a clone of m_tutBtn with its children hidden. The
    /// clone's LevelIndex is 1 or 2, depending on which one of M_FoodScript or M_btnScript is set,
    /// and 0 if both or neither are set.
    /// </summary>
    void AddMaskChild()
    {
        int childCount = MaskImage.transform.childCount ;
        for ( int i = 0 ; i < childCount ; i++ )
        {
            // Immediate destruction is needed: the callers read GetChild(0) right after this
            // method and expect the new catcher. Deferred Destroy would leave the old child at
            // index 0 until the end of the frame.
            DestroyImmediate ( MaskImage.transform.GetChild ( 0 ).gameObject ) ;
        }
        int _Ind = 0 ;
        // The test uses TutName at the time of the call, so callers that change TutName must do so
        // after this call if they want these names to apply.
        if (TutName == "GetCoin" || TutName == "CompleteFood" || TutName == "SendGuestDrink")
        {
            GameObject tempMask = new GameObject();
            tempMask.AddComponent<RectTransform>();
            // The rectangle covers the mask's sizeDelta. InitTutorialPanel has set the mask to its
            // sprite's native size just before calling here.
            tempMask.GetComponent<RectTransform>().sizeDelta = MaskImage.GetComponent<RectTransform>().sizeDelta;
            _Ind = 0;
            tempMask.transform.SetParent(MaskImage.transform);
            tempMask.transform.localScale = new Vector3(1f, 1f, 1f);
            // Centre anchors make sizeDelta the actual size and localPosition zero the mask's
            // centre.
            tempMask.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            tempMask.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            tempMask.transform.localPosition = Vector3.zero;
            tempMask.AddComponent<Image>();
            tempMask.GetComponent<Image>().sprite = null;
            // The image is invisible but is still added, so the rectangle has a graphic to receive
            // the tap.
            tempMask.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            tempMask.AddComponent<ButtonScript>();
            tempMask.GetComponent<ButtonScript>().Parent = this.gameObject;
            // ButtonScript receives this object and a method name, and OnTutBtnMethod reads
            // LevelIndex back from it to choose the route.
            tempMask.GetComponent<ButtonScript>().FunctionName = "OnTutBtnMethod";
            // LevelIndex 0 makes OnTutBtnMethod send a synthetic click to m_tutBtn's
            // GuestController.
            tempMask.GetComponent<ButtonScript>().LevelIndex = _Ind;
        }
        else
        {
            //生成遮板實大小的按鈕並加入按鈕事件
            GameObject tempButton = Instantiate(m_tutBtn);
            // The original's rendered rect size is taken so the clone keeps the same footprint
            // after its anchors are collapsed below.
            Rect tempRect = m_tutBtn.GetComponent<RectTransform>().rect;
            Vector3 offsetPoint = MaskImage.GetComponent<RectTransform>().localPosition;

            // The default SetParent keeps world transform, hence the explicit local scale, anchor
            // and position resets that follow.
            tempButton.transform.SetParent(MaskImage.transform);

            childCount = tempButton.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                // Only the clone's own image remains active; callers that want its icons visible
                // re-enable these children.
                tempButton.transform.GetChild(i).gameObject.SetActive(false);
            }

            tempButton.GetComponent<RectTransform>().sizeDelta = new Vector2(tempRect.width, tempRect.height);
            tempButton.transform.localScale = new Vector3(1f, 1f, 1f);
            tempButton.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            tempButton.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            tempButton.transform.localPosition = Vector3.zero;
            // Only one of the two source scripts may be set for a forwarded call. The clone's copy
            // of the matching original handler is removed, so a tap goes only through
            // OnTutBtnMethod.
            if (M_btnScript == null && M_FoodScript != null)
            {
                _Ind = 1;
                DestroyImmediate(tempButton.GetComponent<FoodBtnScript>());
            }
            else if (M_btnScript != null && M_FoodScript == null)
            {
                // The cloned ButtonScript is destroyed before the new one is added, so the
                // GetComponent calls below find the new one. In the food case, a ButtonScript that
                // came with the clone would still be present.
                DestroyImmediate(tempButton.GetComponent<ButtonScript>());
                _Ind = 2;
            }
            // The new ButtonScript points back at this panel's OnTutBtnMethod with the LevelIndex
            // chosen above.
            tempButton.AddComponent<ButtonScript>();
            tempButton.GetComponent<ButtonScript>().Parent = this.gameObject;
            tempButton.GetComponent<ButtonScript>().FunctionName = "OnTutBtnMethod";
            tempButton.GetComponent<ButtonScript>().LevelIndex = _Ind;
        }
    }

    /// <summary>
    /// Called through the catcher built by AddMaskChild. It closes the overlay, then replays the
    /// tap on the real target. Index 0 replays it as a GuestController click, 2 sends M_Function
    /// with the button script, and 1 sends it with the food script.
    /// </summary>
    public void OnTutBtnMethod( ButtonScript _script )
    {
        // Only the UsedUp step sets StartFlag on the GameSceneController found by object name.
        // Find throws if no object has that name.
        if ( TutName == "UsedUp" )
        {
            GameObject.Find ( "GameControllerPanel" ).GetComponent<GameSceneController>() .StartFlag = true ;
        }
        // The panel is deactivated before forwarding, so a handler that reactivates it for a next
        // step leaves it active.
        this.gameObject.SetActive(false);
        int _index = _script.LevelIndex ;
        if ( _index == 0 )
        {
            // A fresh event is built on the scene's EventSystem, found by the object name
            // EventSystem, so that GuestController.OnPointerClick runs as if the player tapped it.
            PointerEventData data = new PointerEventData(GameObject.Find("EventSystem").GetComponent<EventSystem>());
            m_tutBtn.GetComponent<GuestController>().OnPointerClick(data);
        }
        else if ( _index == 2 )
        {
            // DontRequireReceiver makes a missing method on M_Parent a silent no-op. M_Parent
            // itself must be non-null, which the button setter only ensures when it was given a
            // non-null script.
            M_Parent.SendMessage ( M_Function , M_btnScript , SendMessageOptions.DontRequireReceiver ) ;
        }
        else if ( _index == 1 )
        {
            // Same forwarding, but with the food script as the argument.
            M_Parent.SendMessage ( M_Function , M_FoodScript , SendMessageOptions.DontRequireReceiver ) ;
        }

    }

    /// <summary>
    /// Makes the arrow bob 20 units along its pointing axis, centred on its current local position.
    /// Direction 0 gives zero travel, so the tween plays in place.
    /// </summary>
    void GuideArrowMoveAnimation()
    {
        // The centre is read from the arrow's current position, so callers set localPosition
        // first.
        Vector3 _vec = Guide_Arrow.transform.localPosition;
        float _posX = 0f;
        float _posY = 0f;
        // Codes 1 and 3 (left, right) bob horizontally; codes 2 and 4 (top, down) bob vertically.
        if ( _direction == 1 || _direction == 3 )
        {
            _posX = 20f;
        }
        else if ( _direction == 2 || _direction == 4 )
        {
            _posY = 20f;
        }

        // The tween component is added once and reused, so later steps only overwrite its
        // endpoints.
        if ( Guide_Arrow.GetComponent<TweenPosition>() == null )
        {
            Guide_Arrow.AddComponent<TweenPosition>();
        }
        // Half the travel on each side. With the arrow at (-105, -175) and code 4, it moves
        // between y -185 and y -165.
        Guide_Arrow.GetComponent<TweenPosition>().from = new Vector3 ( _vec.x - _posX / 2 , _vec.y - _posY / 2 , _vec.z );
        Guide_Arrow.GetComponent<TweenPosition>().to = new Vector3 ( _vec.x + _posX / 2 , _vec.y + _posY / 2 , _vec.z );
        Guide_Arrow.GetComponent<TweenPosition>().duration = 0.5f;
        // PingPong runs the tween forward and back repeatedly, and PlayForward starts it again
        // with the new endpoints.
        Guide_Arrow.GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
        Guide_Arrow.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Writes the game data through GameSaveController.GameDataSave. Every branch calls it after
    /// adding its name to TutorialText, so the step record is included in the save.
    /// </summary>
    void GameSave()
    {
        GameSaveController saveCon = new GameSaveController();
        saveCon.GameDataSave();
    }
}
