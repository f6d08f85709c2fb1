/*
 * Drives the GamePlay scene through the host's commands and checks the camera's start zoom, its
 * pinch and drag limits, the conditions that freeze it, the heart video offer, the night fade, the
 * button layout and an interstitial. Each test sets any saved values it needs before loading the
 * scene. It waits frames wherever the game acts over time. It reads results from scene objects,
 * static instances or printed lines.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
	static Camera MainCamera() { return Script<Camera>("MainCamera"); }

	// The corner child at (12, 8) gives a 24 x 16 rectangle.
	static void AssertInsideRectangle(Camera camera)
	{
		// On the 1280 x 720 screen the half width is 16/9 of orthographicSize. At size 3 it is
		// 5.33, so the centre's x may lie at most about 6.67 from zero, and the extra 0.01 allows
		// for float error.
		Vector3 p = camera.transform.position;
		float halfHeight = camera.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
		Assert.InRange(Mathf.Abs(p.x) + halfWidth, 0f, 12.01f);
		Assert.InRange(Mathf.Abs(p.y) + halfHeight, 0f, 8.01f);
	}

	[Fact]
	public void StartZoomShowsTheHandOnMapOneAndTheWholeMapLater()
	{
		Do("scene GamePlay", "wait 15");
		Assert.InRange(MainCamera().orthographicSize, 3.2f, 3.23f);
		Assert.Equal(0.16f, MainCamera().transform.localPosition.y);
		Assert.True(Shown("Hand"));
		Assert.True(Pos("Hand") == Pos("ButtonFire"));
		Do("pref Map 2", "scene GamePlay", "wait 15");
		// Map 2 starts at the same 6.75 that SetDefaultCamera gives, within a small margin.
		Assert.InRange(MainCamera().orthographicSize, 6.73f, 6.76f);
		Assert.False(Shown("Hand"));
	}

	[Fact]
	public void PinchZoomsInAndDragPansInsideTheCornerRectangle()
	{
		Do("pref Map 2", "scene GamePlay", "wait 15", "pinch 640 360 100 400", "wait 2");
		Camera camera = MainCamera();
		Assert.InRange(camera.orthographicSize, 1f, 2f);
		Vector3 before = camera.transform.position;
		Do("drag 640 360 300 200");
		Assert.True(camera.transform.position.x > before.x && camera.transform.position.y > before.y);
		// Six drags toward the top right corner are each checked, which shows the clamp holds
		// after every move and not only at the end.
		for (int i = 0; i < 6; i++)
		{
			Do("drag 1200 700 100 100");
			AssertInsideRectangle(camera);
		}
		Do("pinch 640 360 400 100", "wait 2");
		Assert.True(camera.orthographicSize > 2f);
		AssertInsideRectangle(camera);
	}

	[Fact]
	public void CameraHoldsStillForSettingsBoardToBuyShakeAndTutorial()
	{
		Do("pref Map 2", "scene GamePlay", "wait 15", "pinch 640 360 100 400", "wait 2");
		Camera camera = MainCamera();
		Vector3 start = camera.transform.position;
		// Each of the first three conditions is set alone and cleared before the next, so the
		// final equality shows that none of them let the drag move the camera.
		ButtonGame.instan.isSetting = true;
		Do("drag 640 360 300 200");
		ButtonGame.instan.isSetting = false;
		Do("send BoardInformation SetActive true", "drag 640 360 300 200", "send BoardInformation SetActive false");
		Obj("ShopController").tag = "ToBuy";
		Do("drag 640 360 300 200");
		Obj("ShopController").tag = "Untagged";
		Script<VibrateCamera>("CameraRig").isVibrate = true;
		Do("drag 640 360 300 200");
		Assert.True(camera.transform.position == start);
		// On map 1 the tutorial keeps the camera centred once an item is chosen.
		Do("pref Map 1", "scene GamePlay");
		// The fields are set after the load and before the wait so that the next frames' updates
		// see them.
		Tutorial.instan.isTutorial = true;
		Tutorial.instan.choseItemIndex = 1;
		Do("wait 2");
		Assert.True(MainCamera().transform.localPosition == new Vector3(0, 0, -10));
	}

	[Fact]
	public void SetDefaultCameraShowsTheWholeMapCentred()
	{
		Do("pref Map 2", "scene GamePlay", "wait 0.2", "drag 640 360 300 200");
		Assert.False(MainCamera().transform.localPosition == new Vector3(0, 0, -10));
		Do("send CameraRig SetDefaultCamera");
		Assert.True(MainCamera().transform.localPosition == new Vector3(0, 0, -10));
		// The serialized 9 over the 16:9 screen's ratio of 4:3.
		Assert.Equal(6.75f, MainCamera().orthographicSize, 0.001f);
	}

	[Fact]
	public void WatchedVideoAddsThreeHearts()
	{
		Do("pref Map 2", "scene GamePlay");
		Assert.True(Shown("ButtonPlus"));
		Do("tap VideoToGetHeart");
		Assert.True(Shown("PobupVideoHeart"));
		// The open popup stops game time, and either answer brings it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Do("tap NoWatchVideoToAddHeart");
		Assert.False(Shown("PobupVideoHeart"));
		Assert.Equal(1f, Time.timeScale);
		Do("tap VideoToGetHeart", "tap WatchVideoToAddHeart");
		Assert.Equal(18, GameController.instan.GetHeart());
		Assert.False(Shown("VideoToGetHeart"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HeartPopupIsIgnoredWhileSettingsOrShopAreOpen()
	{
		Do("pref Map 2", "scene GamePlay");
		ButtonGame.instan.isSetting = true;
		Do("tap VideoToGetHeart");
		Assert.False(Shown("PobupVideoHeart"));
		ButtonGame.instan.isSetting = false;
		ShopController.instan.isShopOn = true;
		Do("tap VideoToGetHeart");
		Assert.False(Shown("PobupVideoHeart"));
	}

	[Fact]
	public void WithoutAVideoTheVideoOffersHide()
	{
		Do("net off", "scene GamePlay");
		Assert.False(Shown("IconVideo"));
		Assert.False(Shown("ButtonPlus"));
	}

	[Fact]
	public void DarkNightFadesToDayAndBack()
	{
		Do("scene GamePlay", "wait 0.25");
		SpriteRenderer night = Script<SpriteRenderer>("DarkNight");
		// At 0.25 s the fade is partway; a second later it is done.
		Assert.InRange(night.color.a, 0.1f, 0.9f);
		Do("wait 1");
		Assert.Equal(0f, night.color.a);
		Do("send DarkNight DarkNight true", "wait 1");
		Assert.Equal(1f, night.color.a);
	}

	[Fact]
	public void FixPosButtonMovesItsButtonsInFront()
	{
		Do("scene GamePlay");
		Assert.Equal(-1f, Pos("ButtonFire").z);
		// The z of -1 at load becomes -20 only after the wait, once ButtonFire has been moved
		// under FixPosButton.
		Do("wait 0.3");
		Assert.True(Pos("ButtonFire") == new Vector3(-10, -5.5f, -20));
		Assert.Same(Obj("FixPosButton").transform, Obj("ButtonFire").transform.parent);
	}

	[Fact]
	public void CloseShowIntertitialShowsAnInterstitial()
	{
		Do("scene GamePlay", "send CloseShowIntertitial ShowIntertitial");
		Assert.Contains("AdMob: interstitial shown", Printed());
	}
}
