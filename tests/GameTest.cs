using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install: no saved values, signed out, online. It drives the game
/// through the example's commands and reads what the engine and the stand-ins print.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		GameData.levelGcoin = 1;
		GameData.isBonus = true;
		GameData.isSetSelectLevelMap = false;
		GameData.xGcoin = 1;
		typeof(ButtonSceneBegin).GetField("isStartGame", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		typeof(ControllerSeneBegin).GetField("targetOld", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
		FB.IsLoggedIn = false;
		FBManager.instan.loginCallBack = FBManager.instan.buttonInviteCallBack = null;
		FBLoginAndGetFriend.userFriend = null;
		FBLoginAndGetFriend.friends.Clear();
		AdMobClass.instan.isInternet = true;
		AdColonyControllerB.instan.addDele = null;
		GameState.SetLisObjFriend(new List<ObjFriend>());
		GameState.SetUser("", "", null);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Time.timeScale = 1;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Do(command);
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string s = log.ToString();
		log.GetStringBuilder().Clear();
		return s;
	}

	protected static string Scene() { return SceneManager.GetActiveScene().name; }
	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }
	protected static Vector3 Pos(string name) { return Obj(name).transform.position; }
	protected static T Script<T>(string name) { return Obj(name).GetComponent<T>(); }

	protected static string SpriteOf(GameObject go)
	{
		Sprite s = go.GetComponent<SpriteRenderer>().sprite;
		return s == null ? null : s.name;
	}

	protected static string SpriteOf(string name) { return SpriteOf(Obj(name)); }
}
