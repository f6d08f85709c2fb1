using UnityEngine;

/// <summary>
/// The state of the map being played: which map (PlayerPrefs "Map"), the hand hint and the hearts.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instan;
    public static bool isEndGame;
    public int mapIndex;
    public bool isOffHand;
    [SerializeField]
    int heart;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
        mapIndex = PlayerPrefs.GetInt("Map", 1);
    }

    public int GetHeart()
    {
        return heart;
    }

    public void SetHelth(int heartAdd)
    {
        heart += heartAdd;
    }
}
