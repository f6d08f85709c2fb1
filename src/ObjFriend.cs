using UnityEngine;

/// <summary>
/// A friend from the social login; score is the friend's highest map.
/// </summary>
public class ObjFriend {
	public string id;
	public string name;
	public int score;
	public Sprite sprite;
}
