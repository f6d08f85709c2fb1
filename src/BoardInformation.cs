using UnityEngine;

/// <summary>
/// The information board; it starts hidden, and the camera holds still while it is shown.
/// </summary>
public class BoardInformation : MonoBehaviour
{
    public static BoardInformation instan;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
        gameObject.SetActive(false);
    }
}
