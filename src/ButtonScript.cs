/*
 * Forwards a pointer click on its object to the method named FunctionName on Parent through
 * SendMessage, passing itself so the receiver can read LevelIndex, ButtonName and other fields,
 * after playing a click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScript : MonoBehaviour, IPointerClickHandler
{
    public string FunctionName; 
    public GameObject Parent;
    public int ButtonType;
    public int m_Cash, m_Pointer;
    public int LevelIndex;
    public string ButtonName;

    void Start()
    {
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
        AudioSource mAudioSource = gameObject.GetComponent<AudioSource>();
        mAudioSource.rolloffMode = AudioRolloffMode.Custom;
        mAudioSource.spread = 360;
        mAudioSource.maxDistance = 3600;
        // Sound follows GameData.SoundFlag, and the click handler reads it again so a later change
        // takes effect.
        mAudioSource.enabled = GameData.SoundFlag;
        mAudioSource.clip = Resources.Load<AudioClip>("sound/buttondown");
    }
    public void OnPointerClick(PointerEventData eventdata)
    {
        GetComponent<AudioSource>().enabled = GameData.SoundFlag;
        GetComponent<AudioSource>().Play();

        if ((FunctionName.Length < 1) && (!GameData.TestMode))
            return;

        Parent.SendMessage(FunctionName, this, SendMessageOptions.DontRequireReceiver);
    }
	void Update () {
	}
}
