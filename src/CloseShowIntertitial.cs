using UnityEngine;

public class CloseShowIntertitial : MonoBehaviour
{
    public static CloseShowIntertitial instan;
    // Start is called before the first frame update
    void Start()
    {
       if(instan==null)
        {
            instan = this;
        }
    }

    void ShowIntertitial()
    {
        // Any exception from showing the ad is discarded, so the caller carries on.
        try
        {
            AdMobClass.instan.ShowFullBanner();
        }
        catch { }
    }
}
