// Stand-in for the phone's share sheet, which cannot be had here: a share is a line on the console.
using UnityEngine;

public class GeneralSharing
{
	public static GeneralSharing instance = new GeneralSharing ();

	public void OnShareTextWithImage ()
	{
		Debug.Log ("Share sheet: text with a screenshot");
	}
}
