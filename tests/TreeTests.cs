/*
 * Tests the tree-growing level 2: its menu panels, watering by tapping Maingame, saving of the
 * stage and bar, the stage-15 end screen, help pages and the album. The bar is read as the clip
 * width of growp and the water as the clip height of water, both running from 0 to 1. The stage is
 * read from the tree's animation clip, "tree1" to "tree15".
 */
using UnityEngine;
using Xunit;

public class TreeTests : GameTest
{
	static float Bar => Get<tk2dClippedSprite>("growp").ClipRect.width;
	static float Water => Get<tk2dClippedSprite>("water").ClipRect.height;
	static string Tree => Get<tk2dSpriteAnimator>("tree").clipName;

	static void Pour(int taps)
	{
		for (int i = 0; i < taps; i++)
			Tap("Maingame");
	}

	[Fact]
	public void TreeMenuOpensItsPanelsAndTheGame()
	{
		Load(2);
		Tap("help");
		Assert.True(Shown("helpBG"));
		Tap("book");
		Assert.True(Shown("bookBG"));
		Tap("retrunStart");
		Assert.False(Shown("menu"));
		Assert.True(Shown("gameStart") && Music("startMusic").isPlaying);
		Load(2);
		Tap("newGame");
		Assert.False(Shown("menu") || Shown("gameStart"));
		Assert.True(Shown("Maingame") && Music("gameMusic").isPlaying);
	}

	[Fact]
	public void WateringFillsTheBarWhichIsReadBackAndAFullBarRaisesTheStage()
	{
		Load(2);
		Tap("newGame");
		Assert.Equal("tree1", Tree);
		// Two taps from an empty bar give 0.3 and leave the water at 0.8.
		Pour(2);
		Assert.True(Shown("Kettle"));
		Assert.Equal(0.3f, Bar, 3);
		Assert.Equal(0.8f, Water, 3);
		// Reloading keeps the bar at 0.3. Five more taps push it past 1, which raises the tree to
		// stage 2, empties the bar and saves a treeLV of 2.
		Load(2);
		Tap("newGame");
		Assert.Equal(0.3f, Bar, 3);
		Assert.Equal("tree1", Tree);
		Pour(5);
		Assert.Equal("tree2", Tree);
		Assert.True(Shown("Bomb"));
		Assert.Equal(0, Bar);
		Assert.Equal(2, PlayerPrefs.GetInt("treeLV"));
		// The Kettle and Bomb effects are gone after 1.1 s.
		Engine.Wait(1.1f);
		Assert.False(Shown("Kettle") || Shown("Bomb"));
	}

	[Fact]
	public void NoWaterNoGrowth()
	{
		PlayerPrefs.SetInt("treeLV", 14);
		Load(2);
		Tap("newGame");
		// Eleven taps use up the water, so the twelfth tap leaves the bar unchanged.
		Pour(11);
		float bar = Bar;
		Pour(1);
		Assert.Equal(bar, Bar);
		Assert.True(Water < 0.01f);
	}

	[Fact]
	public void StageFifteenShowsTheEndScreenAndNewTreeStartsOver()
	{
		PlayerPrefs.SetInt("treeLV", 14);
		// At stage 14 with the bar at 0.99, a single tap reaches stage 15 and the end screen. The
		// end screen comes back after a reload.
		PlayerPrefs.SetFloat("growpNum", 0.99f);
		Load(2);
		Tap("newGame");
		Assert.False(Shown("endBG"));
		Pour(1);
		Assert.True(Shown("endBG"));
		Load(2);
		Tap("newGame");
		Assert.True(Shown("endBG"));
		Assert.Equal("tree15", Tree);
		Pour(1);
		// newTree resets the stage, the bar, the water and both saved keys.
		Tap("newTree");
		Assert.False(Shown("endBG"));
		Assert.Equal("tree1", Tree);
		Assert.Equal(1, Water);
		Assert.Equal(0, Bar);
		Assert.Equal(1, PlayerPrefs.GetInt("treeLV"));
		Assert.Equal(0, PlayerPrefs.GetFloat("growpNum"));
	}

	[Fact]
	public void HelpPagesTurnAndTheFourthTapCloses()
	{
		Load(2);
		Tap("help");
		// The taps on helpBG show pages 1, 2 and 3, and the fourth tap closes it. Reopening starts
		// again at page 1.
		Tap("helpBG");
		Assert.Equal("other_help_1", Get<tk2dSprite>("helpPage").spriteName);
		Tap("helpBG");
		Tap("helpBG");
		Assert.Equal("other_help_3", Get<tk2dSprite>("helpPage").spriteName);
		Tap("helpBG");
		Assert.False(Shown("helpBG"));
		Tap("help");
		Tap("helpBG");
		Assert.Equal("other_help_1", Get<tk2dSprite>("helpPage").spriteName);
	}

	[Fact]
	public void AlbumTurnsBetweenItsEnds()
	{
		Load(2);
		Tap("book");
		Assert.Equal("tree1", Get<tk2dSpriteAnimator>("bookTree").clipName);
		Assert.False(Shown("beforeButton"));
		// Fourteen taps go from tree1 to tree15. Each end of the album hides the button that would
		// move past it.
		for (int i = 0; i < 14; i++)
			Tap("nextButton");
		Assert.Equal("tree15", Get<tk2dSpriteAnimator>("bookTree").clipName);
		Assert.False(Shown("nextButton"));
		Tap("beforeButton");
		Assert.Equal("tree14", Get<tk2dSpriteAnimator>("bookTree").clipName);
		Tap("colse");
		Assert.False(Shown("bookBG"));
	}
}
