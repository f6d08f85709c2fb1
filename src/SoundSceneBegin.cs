using UnityEngine;

/// <summary>
/// Plays the menu's sound effects on its AudioSource.
/// </summary>
public class SoundSceneBegin : MonoBehaviour {
	public static SoundSceneBegin instan;

	private AudioSource audioSource;

	void Awake () {
		if (instan == null) {
			instan = this;
		}
		audioSource = GetComponent<AudioSource> ();
	}

	public void PlaySingle (AudioClip clip) {
		audioSource.PlayOneShot (clip);
	}
}
