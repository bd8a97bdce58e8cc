using UnityEngine;
/// <summary>
/// Loading screen between the title and the level map: it goes straight on to the map.
/// </summary>
public class LoadingSceneController : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevel("LevelScene");
    }
}
