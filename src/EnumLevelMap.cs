/// <summary>
/// The difficulties, as the values of GameData.levelGcoin and of GameState.GetMapMax(int).
/// </summary>
public enum EnumLevelMap {
	normal = 1,
	hard = 2,
	veryHard = 3
}
