using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clamps the content's local y every frame to the range from -minY to maxY. minY is given as a
/// positive distance below zero.
/// </summary>
public class NewScrollView : MonoBehaviour {
    public int minY;//最小的Y值
    public  int maxY;//最大的Y值

    private int speed = 10;//移动速度
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        Vector3 pos = GetComponent<RectTransform>().localPosition;
        if (pos.y < -minY)
        {
            pos.y = -minY;
        }
        if (pos.y > maxY)
        {
            pos.y = maxY;
        }

        GetComponent<RectTransform>().localPosition = pos;
	}

}
