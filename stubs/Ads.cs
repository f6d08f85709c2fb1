// Stand-in for the ad services (AdMob interstitials, AdColony rewarded videos), which cannot be
// had here: an ad shown is a line on the console, and a video is loaded while the phone is online.
using UnityEngine;

public class AdMobClass
{
	public static AdMobClass instan = new AdMobClass ();
	public bool isInternet = true;

	public void CheckInternet ()
	{
		isInternet = Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void ShowFullBanner ()
	{
		Debug.Log ("AdMob: interstitial shown");
	}
}

public class AdColonyControllerB
{
	public static AdColonyControllerB instan = new AdColonyControllerB ();

	public delegate void AddDelegate ();
	public AddDelegate addDele;

	public bool IsLoadVideoAdcolony ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>The video is watched to the end, then addDele is called.</summary>
	public void ShowAdColony (string zone = null)
	{
		if (!IsLoadVideoAdcolony ()) return;
		Debug.Log ("AdColony: rewarded video watched");
		if (addDele != null) addDele ();
	}
}
