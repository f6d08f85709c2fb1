using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public static Tutorial instan;
    public bool isTutorial;
    /// <summary>The item chosen in the tutorial; 0 while none is.</summary>
    public int choseItemIndex;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }
}
