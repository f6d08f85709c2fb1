using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved progress per difficulty, and the signed-in account with its friends.
/// </summary>
public class GameState {
	static List<ObjFriend> lisObjFriend = new List<ObjFriend> ();
	static string userID = "";
	static string userName = "";
	static Sprite userSprite;

	public static int GetMapMax () {
		return GetMapMax (GameData.levelGcoin);
	}

	/// <summary>The highest map open on that difficulty, saved as "MapMax" + level.</summary>
	public static int GetMapMax (int level) {
		return PlayerPrefs.GetInt ("MapMax" + level, 1);
	}

	/// <summary>
	/// The map to aim at is the highest open one. The caller passes its own PosTarget for when the
	/// target moves; nothing in this program moves it, so it is not called back.
	/// </summary>
	public static int GetMapTarget (System.Action onTargetMoved) {
		return GetMapMax ();
	}

	public static int GetStar (int map) {
		return PlayerPrefs.GetInt ("Star" + GameData.levelGcoin + "_" + map, 0);
	}

	public static List<ObjFriend> GetLisObjFriend () {
		return lisObjFriend;
	}

	public static void SetLisObjFriend (List<ObjFriend> lis) {
		lisObjFriend = lis;
	}

	public static string GetUserID () {
		return userID;
	}

	public static string GetUserName () {
		return userName;
	}

	public static Sprite GetUserSprite () {
		return userSprite;
	}

	public static void SetUser (string id, string name, Sprite sprite) {
		userID = id;
		userName = name;
		userSprite = sprite;
	}
}
