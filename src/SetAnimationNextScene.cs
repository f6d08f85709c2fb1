using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the SelectMap object. Unity runs the strip's animation events; here its Animator's
/// parameters are read each frame instead.
/// </summary>
public class SetAnimationNextScene : MonoBehaviour {
	public static SetAnimationNextScene instan;
	public bool isSelectMap;

	private Animator anim;

	void Awake () {
		if (instan == null) {
			instan = this;
		}
		anim = GetComponent<Animator> ();
	}

	void Update () {
		// A difficulty change rebuilds the menu; a chosen map starts the game.
		if (anim.GetBool ("isClose")) {
			SceneManager.LoadScene (GameData.isSetSelectLevelMap ? "Menu" : "GamePlay");
			return;
		}
		isSelectMap = anim.GetBool ("isSelectMap");
		// Once the strip is open the menu takes input again.
		if (isSelectMap) {
			GameData.isSetSelectLevelMap = false;
		}
	}
}
