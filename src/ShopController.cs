using UnityEngine;

public class ShopController : MonoBehaviour
{
    public static ShopController instan;
    public bool isShopOn;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }
}
