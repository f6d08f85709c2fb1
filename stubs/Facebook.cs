// Stand-in for the Facebook SDK (sign-in, invites and the social graph), a sign-in service that
// cannot be had here: the local account signs in at once, and the friends list is what the host
// or a test puts in it.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn;
	}
}

public class FBManager
{
	public static FBManager instan = new FBManager ();

	public delegate void VoidDelegetate ();
	public VoidDelegetate loginCallBack;
	public VoidDelegetate buttonInviteCallBack;

	public void FBLogin ()
	{
		Facebook.Unity.FB.IsLoggedIn = true;
		Debug.Log ("Facebook: signed in as " + FBLoginAndGetFriend.userName);
		if (loginCallBack != null) loginCallBack ();
	}

	public void OnInviteFriendClicked ()
	{
		Debug.Log ("Facebook: friends invited");
		if (buttonInviteCallBack != null) buttonInviteCallBack ();
	}
}

public class FBLoginAndGetFriend
{
	public delegate void useDelegate ();
	public static useDelegate userFriend;

	public static string userID = "local";
	public static string userName = "Player";
	public static Sprite userSprite = new Sprite ("PlayerFace");
	public static List<ObjFriend> friends = new List<ObjFriend> ();

	public static void GetInfomationUser1 ()
	{
		GameState.SetUser (userID, userName, userSprite);
	}

	public static void GetScores ()
	{
		GameState.SetLisObjFriend (new List<ObjFriend> (friends));
		if (userFriend != null) userFriend ();
	}
}
