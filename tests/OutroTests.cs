using UnityEngine;
using Xunit;

public class OutroTests : GameTest
{
	[Fact]
	public void TextScrollsInSlowMotionAndFollowsTheLastSwipe()
	{
		Do("scene Outro");
		Assert.Equal(0.1f, Time.timeScale);
		float y = Pos("TextOutTro").y;
		Do("wait 1");
		Assert.True(Pos("TextOutTro").y > y);
		// After this swipe, the text must scroll the other way, down instead of up.
		Do("drag 640 500 640 300");
		y = Pos("TextOutTro").y;
		Do("wait 1");
		Assert.True(Pos("TextOutTro").y < y);
	}

	[Fact]
	public void SkipReturnsToTheMenuAfterRealSeconds()
	{
		Do("scene Outro", "tap BtnSkipOutTro");
		Assert.True(Shown("WellcomClose"));
		// At the outro's time scale of 0.1, 1.68 s of game time would take 16.8 s.
		Do("wait 1.6");
		Assert.Equal("Outro", Scene());
		// The switch to the menu must land between 1.6 and 1.7 real seconds after the tap.
		Do("wait 0.1");
		Assert.Equal("Menu", Scene());
		Assert.Equal(1f, Time.timeScale);
	}
}
