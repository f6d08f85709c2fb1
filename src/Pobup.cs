using UnityEngine;
using System.Collections;

/// <summary>
/// The menu's small notices: the no-internet popup and the blinking mission text.
/// </summary>
public class Pobup : MonoBehaviour {
	public static Pobup instan;

	[SerializeField] private GameObject pobupInternet;
	[SerializeField] private GameObject textMission;
	private Coroutine corFlicker;

	void Awake () {
		if (instan == null) {
			instan = this;
		}
	}

	public void DisplayPobupInternet () {
		pobupInternet.SetActive (true);
		CancelInvoke ("HidePobupInternet");
		Invoke ("HidePobupInternet", 2f);
	}

	void HidePobupInternet () {
		pobupInternet.SetActive (false);
	}

	public void FlickerTextMission () {
		if (corFlicker != null) {
			StopCoroutine (corFlicker);
		}
		textMission.SetActive (true);
		corFlicker = StartCoroutine (Flicker ());
	}

	// Six toggles leave the text shown, as it was.
	IEnumerator Flicker () {
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds (0.15f);
			textMission.SetActive (!textMission.activeSelf);
		}
	}
}
