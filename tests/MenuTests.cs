/*
 * Drives the Menu scene from given saved progress. It checks the map strip, the difficulty
 * buttons, map and bonus choice, the gift and quit boards, sharing, inviting, the store icon,
 * interstitials and the input-blocking hack warning. Tiles are found by their map number used as
 * the object name. Boards are checked by comparing their position with the PosShow and PosHide
 * markers after waiting for them to move. Printed() is called before a step whose output matters
 * so that earlier lines do not count.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static GameObject FaceOn(string tile)
	{
		// A tile's children are its star, its marker, then any faces.
		Transform t = Obj(tile).transform;
		// Null when the tile has only its star and marker; otherwise the first child of its third
		// child.
		return t.childCount > 2 ? t.GetChild(2).GetChild(0).gameObject : null;
	}

	[Fact]
	public void StripIsBuiltFromSavedProgress()
	{
		Do("pref MapMax1 12", "pref Star1_3 2", "scene Menu");
		// With MapMax1 12, every map from 1 to 11 counts as finished and shows its marker.
		for (int map = 1; map <= 11; map++)
		{
			Assert.Equal("TileFinishNormal", SpriteOf(map.ToString()));
			Assert.True(Obj(map.ToString()).transform.GetChild(1).gameObject.activeSelf);
		}
		Assert.Equal("Star2", SpriteOf(Obj("3").transform.GetChild(0).gameObject));
		Assert.Equal("TileTarget", SpriteOf("12"));
		Assert.True(Pos("Target") == Pos("12"));
		Assert.Equal(Pos("PosDisplayTarget").x, Pos("12").x);
		Assert.Equal("TileLocked", SpriteOf("13"));
		// A locked tile's collider is off, so Physics.Raycast skips it and taps miss it.
		Assert.False(Script<BoxCollider>("13").enabled);
		// Max map 12 falls in the 12-15 band of the bonus slots.
		Assert.True(Pos("MapBonus") == Pos("Slot15"));
		Assert.False(Shown("MapsHard"));
	}

	[Fact]
	public void DifficultyChangeRebuildsTheMenuOnTheNewStrip()
	{
		// The first tap only selects the difficulty and leaves levelGcoin at 1; a second tap on it
		// reloads the Menu.
		Do("pref MapMax1 11", "scene Menu", "tap BtnHard");
		Assert.Equal("BtnChooseHard", SpriteOf("BtnHard"));
		Assert.Equal(1, GameData.levelGcoin);
		// Clears the log so the next Contains sees only the second tap's lines.
		Printed();
		Do("tap BtnHard", "wait 0.1");
		Assert.Contains("Scene loaded: Menu", Printed());
		Assert.Equal(2, PlayerPrefs.GetInt("LevelMap"));
		Assert.True(Shown("MapsHard"));
		Assert.False(Shown("MapsNormal"));
		Assert.Equal("TileTarget", SpriteOf("1"));
		Assert.True(Script<SetAnimationNextScene>("SelectMap").isSelectMap);
		Assert.False(GameData.isSetSelectLevelMap);
	}

	[Fact]
	public void HarderLevelsOpenOnlyPastMapTenOfTheEasierOne()
	{
		// MapMax1 10 keeps Hard locked and 11 opens it; VeryHard likewise needs MapMax2 above 10.
		Do("pref MapMax1 10", "scene Menu", "tap BtnHard", "tap BtnHard", "wait 0.1");
		Assert.Equal("BtnLock", SpriteOf("BtnHard"));
		Assert.Equal(1, GameData.levelGcoin);
		Do("pref MapMax1 11", "pref MapMax2 10", "scene Menu");
		Assert.Equal("BtnHard", SpriteOf("BtnHard"));
		Assert.False(Script<BoxCollider>("BtnVeryHard").enabled);
		Do("pref MapMax2 11", "scene Menu");
		Assert.Equal("BtnVeryHard", SpriteOf("BtnVeryHard"));
		// Two taps on the difficulty already chosen close nothing.
		Printed();
		Do("tap BtnNormal", "tap BtnNormal", "wait 0.1");
		Assert.DoesNotContain("Scene loaded", Printed());
		Assert.False(GameData.isSetSelectLevelMap);
	}

	[Fact]
	public void ChosenMapStartsTheGameOnIt()
	{
		// A tile tap alone does not leave the Menu. After ButtonPlay, a tile above MapMax1 does
		// not start, while tile 3 does.
		Do("pref MapMax1 5", "scene Menu", "tap 3", "wait 0.1");
		Assert.Equal("Menu", Scene());
		Do("tap ButtonPlay", "tap 6", "wait 0.1");
		Assert.Equal("Menu", Scene());
		Do("tap 3", "wait 0.1");
		Assert.Equal(3, PlayerPrefs.GetInt("Map"));
		Assert.Equal("GamePlay", Scene());
		Assert.Equal(3, GameController.instan.mapIndex);
	}

	[Fact]
	public void BonusMapReplaysTheLastFinishedMapForDoubleCoins()
	{
		Do("pref MapMax1 12", "scene Menu", "tap MapBonus", "wait 0.1");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal(11, GameController.instan.mapIndex);
		Assert.Equal(2, GameData.xGcoin);
		// GameTest sets isBonus true, and after one use the bonus slot hides.
		Do("scene Menu");
		Assert.False(Shown("MapBonus"));
	}

	[Fact]
	public void GiftBoardClaimsWhenReadyAndAVideoCutsTheWait()
	{
		Do("pref MapMax1 4", "scene Menu", "tap btnGift", "wait 0.5");
		Assert.True(Pos("BoardGift") == Pos("PosShow"));
		Assert.True(Shown("TextGift"));
		Assert.False(Shown("TextDegreaseTime"));
		Do("tap btnGiftYes", "wait 0.1");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal(4, PlayerPrefs.GetInt("Map"));
		Do("scene Menu", "tap btnGift", "wait 0.5");
		Assert.True(Shown("TextDegreaseTime"));
		Assert.False(Shown("TextGift"));
		// The wait starts just under three hours, and a watched video cuts it by 30 minutes, from
		// 02:59 to 02:29.
		Assert.StartsWith("02:59:", Script<TextMesh>("Gift").text);
		Do("tap btnGiftYes", "wait 0.5");
		Assert.StartsWith("02:29:", Script<TextMesh>("Gift").text);
		Assert.True(Pos("BoardGift") == Pos("PosHide"));
		Do("tap btnGift", "wait 0.5", "tap btnGiftNo", "wait 0.5");
		Assert.True(Pos("BoardGift") == Pos("PosHide"));
	}

	[Fact]
	public void EscapeOpensTheQuitPopup()
	{
		Do("scene Menu", "key Escape", "wait 0.5");
		Assert.True(Pos("PobupQuit") == Pos("PosShow"));
		Do("tap Moregame");
		Assert.Contains("Open URL: https://play.google.com/store/apps/dev?id=", Printed());
		Do("tap Yes");
		Assert.Contains("Application quit", Printed());
		Do("tap ButtonPlay", "wait 0.5");
		Assert.True(Pos("PobupQuit") == Pos("PosHide"));
		Assert.False(Script<SetAnimationNextScene>("SelectMap").isSelectMap);
	}

	[Fact]
	public void QuitPopupAndGiftBoardNeverOpenTogether()
	{
		// Each board blocks the other from opening: Escape does nothing while the gift board is
		// up, and a gift tap does nothing while the quit popup is up.
		Do("scene Menu", "tap btnGift", "wait 0.5", "key Escape", "wait 0.5");
		Assert.True(Pos("PobupQuit") == Pos("PosHide"));
		Do("tap btnGiftNo", "wait 0.5", "key Escape", "wait 0.5", "tap btnGift", "wait 0.5");
		Assert.True(Pos("BoardGift") == Pos("PosHide"));
	}

	[Fact]
	public void ShareFlashesTheScreenThenOpensTheShareSheet()
	{
		Do("scene Menu", "tap btnScreenShot");
		Assert.True(Shown("Flash"));
		Do("wait 0.2");
		Assert.False(Shown("Flash"));
		Assert.Contains("Share sheet", Printed());
	}

	[Fact]
	public void InviteSignsInThenShowsFacesAfterFourSeconds()
	{
		Do("friend f1 Ann 5", "pref MapMax1 8", "scene Menu", "tap btnInvite");
		// Singleline lets .* span lines, so sign-in must be printed before the invite.
		Assert.Matches(new Regex("signed in.*invited", RegexOptions.Singleline), Printed());
		// Faces appear between 3.9 and 4.1 s after the tap.
		Do("wait 3.9");
		Assert.Null(FaceOn("8"));
		Do("wait 0.2");
		Assert.Equal("PlayerFace", SpriteOf(FaceOn("8")));
		// Signed in, the next menu shows the friends' faces too.
		Do("scene Menu", "wait 4.1");
		Assert.Equal("AnnFace", SpriteOf(FaceOn("5")));
		Do("net off", "tap btnInvite");
		Assert.True(Shown("PobupInternet"));
		Do("wait 2.1");
		Assert.False(Shown("PobupInternet"));
	}

	[Fact]
	public void StoreIconAppearsPastMapEighteen()
	{
		Do("pref MapMax1 18", "scene Menu");
		Assert.False(Shown("IconStore"));
		Do("pref MapMax1 19", "scene Menu", "tap IconStore");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Printed());
	}

	[Fact]
	public void InterstitialAfterTwentyEightIdleSecondsAndOnResume()
	{
		// The tap at (100, 700) gives the first press, and the interstitial comes between 27 and
		// 28.5 s later.
		Do("scene Menu", "tap 100 700", "wait 27");
		Assert.DoesNotContain("interstitial", Printed());
		Do("wait 1.5");
		Assert.Contains("AdMob: interstitial shown", Printed());
		Do("pause", "resume");
		Assert.Contains("AdMob: interstitial shown", Printed());
	}

	[Fact]
	public void NoInterstitialBeforeTheFirstPressNorOnReturnFromSharing()
	{
		// Without a press, neither 61 idle seconds nor a resume gives an interstitial, and after
		// sharing a resume gives none either.
		Do("scene Menu", "wait 61", "pause", "resume");
		Assert.DoesNotContain("interstitial", Printed());
		Do("tap btnScreenShot", "wait 0.5", "pause", "resume");
		Assert.DoesNotContain("interstitial", Printed());
	}

	[Fact]
	public void HackWarningTakesAllInputUntilDismissed()
	{
		Do("scene Menu", "send Hack SetActive true", "tap ButtonPlay");
		Assert.False(Script<SetAnimationNextScene>("SelectMap").isSelectMap);
		Do("tap BtnOffWarning");
		Assert.False(Shown("Hack"));
		Do("tap ButtonPlay");
		Assert.True(Script<SetAnimationNextScene>("SelectMap").isSelectMap);
	}

	[Fact]
	public void TapOnNothingFlickersTheMissionText()
	{
		// The text is hidden 0.2 s after a tap on empty space and is back by 1.2 s.
		Do("scene Menu", "tap 100 700", "wait 0.2");
		Assert.False(Shown("TextMission"));
		Do("wait 1");
		Assert.True(Shown("TextMission"));
	}
}
