using UnityEngine;

/// <summary>
/// Session state shared by the scenes: the difficulty, the bonus offer and the coin multiplier.
/// </summary>
public class GameData {
	public static bool isSetSelectLevelMap;
	/// <summary>The current difficulty, saved as "LevelMap".</summary>
	public static int levelGcoin = PlayerPrefs.GetInt ("LevelMap", (int)EnumLevelMap.normal);
	/// <summary>The bonus map is offered until the app is left or the bonus is taken.</summary>
	public static bool isBonus = true;
	public static int xGcoin = 1;

	public static EnumLevelMap GetLevelMap () {
		return (EnumLevelMap)levelGcoin;
	}

	public static void SetLevelMap (EnumLevelMap level) {
		levelGcoin = (int)level;
		PlayerPrefs.SetInt ("LevelMap", levelGcoin);
	}

	public static int GetMapGift () {
		return GameState.GetMapMax ();
	}

	/// <summary>The bonus replays the last finished map.</summary>
	public static int GetMapBouseIndex () {
		return GameState.GetMapMax () - 1;
	}
}
