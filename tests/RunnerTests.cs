/*
 * End-to-end tests of the runner (levels 0 and 1), driven through Load, Tap, Wait, Frame and Drag
 * on the simulated engine. They assert on which named objects are found, on sprite and text
 * contents, on audio sources, on PlayerPrefs and on the text recorded in EasySDK.asked. Timings
 * are given in engine seconds, so every expected value follows from the waits that come before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerTests : GameTest
{
	[Fact]
	public void LogoLoadsTheRunnerAfterTwoSeconds()
	{
		Load(0);
		// The logo is still found at 2.1 s and is gone by 2.3 s, so the switch to the runner falls
		// between the two.
		Engine.Wait(2.1f);
		Assert.True(Shown("logo"));
		Engine.Wait(0.2f);
		Assert.False(Shown("logo"));
		Assert.True(Shown("GameStart"));
	}

	[Fact]
	public void TitleReadsTheSavedMusicFlag()
	{
		// A saved music value of 1 means muted. Muting works through volume, so startMusic still
		// reports isPlaying.
		PlayerPrefs.SetInt("music", 1);
		Load(1);
		Assert.Equal("title_icon_speaker_off", Get<tk2dSlicedSprite>("musicButton").spriteName);
		Assert.Equal(0, Music("gameMusic").volume);
		Assert.True(Music("startMusic").isPlaying);
	}

	[Fact]
	public void MusicButtonFlipsMusicAndSoundEffects()
	{
		Load(1);
		// The first tap saves 1 and zeroes both the music and the effects source. The second tap
		// saves 0 and restores 0.8 for music and 0.5 for effects.
		Tap("musicButton");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal("title_icon_speaker_off", Get<tk2dSlicedSprite>("musicButton").spriteName);
		Assert.Equal(0, Music("startMusic").volume);
		Assert.Equal(0, Music("AudioController").volume);
		Tap("musicButton");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(0.8f, Music("overMusic").volume);
		Assert.Equal(0.5f, Music("AudioController").volume);
	}

	[Fact]
	public void HelpOpensAndCloses()
	{
		Load(1);
		Tap("help");
		Assert.True(Shown("helpBG"));
		Assert.False(Shown("startGUI"));
		Tap("helpBG");
		Assert.False(Shown("helpBG"));
		Assert.True(Shown("startGUI"));
	}

	[Fact]
	public void ShareSendsTheBestScoreAndFeedbackCallsTheSdk()
	{
		// The share text must carry the saved best score, 42.
		PlayerPrefs.SetInt("bestscore", 42);
		Load(1);
		Tap("ShareButton");
		Assert.StartsWith("CallShare: ", EasySDK.asked);
		Assert.Contains("42", EasySDK.asked);
		Tap("fankui");
		Assert.Equal("CallFeedBack", EasySDK.asked);
	}

	[Fact]
	public void NewGameShowsTheBlinkingTapScreen()
	{
		Load(1);
		Tap("newGame");
		Assert.False(Shown("GameStart") || Shown("startGUI") || Shown("player"));
		Assert.True(Shown("StartBG"));
		Assert.False(Music("startMusic").isPlaying);
		Assert.True(Music("gameMusic").isPlaying);
		Assert.Equal("0m", Get<tk2dTextMesh>("Score").text);
		// After 0.3 s, the alpha of tapColor sits between 0.5 and 0.9, which shows the blink has
		// started fading.
		Engine.Wait(0.3f);
		Assert.InRange(Get<tk2dSprite>("tapColor").color.a, 0.5f, 0.9f);
	}

	[Fact]
	public void TapStartsTheRunAndTheDistance()
	{
		StartRun();
		Assert.True(Shown("player"));
		Assert.False(Shown("StartBG"));
		// One second of running reads "5m", a rate of 5 metres per second at the start.
		Engine.Wait(1);
		Assert.Equal("5m", Get<tk2dTextMesh>("Score").text);
		Tap("PauseOnClik");
		Assert.True(Shown("pauseBG"));
	}

	/// <summary>
	/// Recycled walls are inactive, so only walls that are live on screen are counted.
	/// </summary>
	static List<WallMove> Walls() => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<WallMove>()).Where(w => w != null).ToList();

	[Fact]
	public void WallRowsComeDownAndAreRecycled()
	{
		StartRun();
		// The player is disabled so no wall can end the run.
		Go("player").SetActive(false);
		// The first row appears at 1.5 s with 5 walls.
		Engine.Wait(1.52f);
		Assert.Equal(5, Walls().Count);
		Engine.Wait(2.9f);
		// Each row holds 3 mainwalls and 2 special walls. At 4.42 s one row has been recycled,
		// putting 3 in the pool, and the row due at 4.5 s takes all 3. That is why only 6
		// mainWallL clones (two rows' worth) ever exist.
		Assert.Equal(3, ObjectPoolExtensions.Count(GameController.Instance.mainWallL));
		Engine.Wait(0.1f);
		Assert.Equal(0, ObjectPoolExtensions.Count(GameController.Instance.mainWallL));
		Assert.Equal(6, Engine.Objects.Count(o => o.name == "mainWallL(Clone)"));
		Tap("PauseOnClik");
		Tap("PauseToStart");
		Assert.Empty(Walls());
	}

	/// <summary>
	/// Each case gives a distance band and the expected lane count, lane width, row interval and
	/// fall speed. Note that 300 keeps 7 lanes but falls faster.
	/// </summary>
	[Theory]
	[InlineData(0, 5, 176, 1.5f, 500)]
	[InlineData(150, 6, 146, 1.2f, 600)]
	[InlineData(250, 7, 117, 1.2f, 700)]
	[InlineData(300, 7, 117, 1.2f, 900)]
	public void RowsFollowTheDistanceBands(float distance, int lanes, float width, float interval, float speed)
	{
		StartRun();
		Go("player").SetActive(false);
		// Setting scoreNum directly places the run inside the band.
		GUIManager.scoreNum = distance;
		var rows = new List<float>();
		for (int frame = 0; frame < 1000; frame++) {
			Engine.Frame();
			// A row is detected on the frame its walls sit at y = 700.
			var row = Walls().Where(w => w.transform.position.y == 700).ToList();
			if (row.Count == 0)
				continue;
			rows.Add(Time.time);
			// Lanes are centred on x = 0. With 5 lanes of width 176, x = -352 gives (-352 + 352) /
			// 176 = 0, and x = 352 gives 4.
			Func<WallMove, float> lane = w => (w.transform.position.x + width * (lanes - 1) / 2) / width;
			Assert.Equal(Enumerable.Range(0, lanes).Select(i => (float)i), row.Select(lane).OrderBy(i => i));
			// Each row has exactly two non-mainwall walls, in different lanes, and never in the
			// outer lanes 0 or the last one.
			var special = row.Where(w => w.tag != "mainwall").Select(lane).ToList();
			Assert.Equal(2, special.Distinct().Count());
			Assert.All(special, i => Assert.InRange(i, 1, 3));
		}
		// The interval is measured between the second and third rows seen, to 2 decimals.
		Assert.Equal(interval, rows[2] - rows[1], 2);
		var wall = Walls().First(w => w.transform.position.y < 650);
		float y = wall.transform.position.y;
		Engine.Frame();
		// One frame moves a wall by speed × Engine.Step; at 500 that is 500 times the step.
		Assert.Equal(speed * Engine.Step, y - wall.transform.position.y, 2);
	}

	[Fact]
	public void BackgroundScrollsAndTheCloudWraps()
	{
		StartRun();
		Engine.Wait(1);
		Assert.InRange(Go("background").transform.position.y, -210, -200);
		// One frame takes the cloud from 549.8 to -349.8, so it wraps to the left side.
		Go("cloud").transform.position = new Vector3(549.8f, 0, 0);
		Engine.Frame();
		Assert.Equal(-349.8f, Go("cloud").transform.position.x, 1);
	}

	[Fact]
	public void DragSteersWithinTheBordersAndReleaseJumpsPastOneMetre()
	{
		StartRun();
		// Drags made in the first 0.1 s are ignored. After 0.2 s (one metre at 5 m/s) a drag moves
		// the player, and its release starts a jump that scales the sprite up and plays "jump".
		Program.Drag(Go("player"), 50);
		Engine.Wait(0.1f);
		Assert.Equal(0, Player.transform.position.x);
		Assert.Equal(STATUS.run, Player.Status);
		Engine.Wait(0.1f);
		Program.Drag(Go("player"), 100);
		Assert.Equal(100, Player.transform.position.x);
		Engine.Wait(0.1f);
		Assert.Equal(STATUS.jump, Player.Status);
		Assert.InRange(Player.transform.localScale.x, 1.1f, 1.4f);
		Assert.Equal("jump", LastSound);
		Engine.Wait(0.4f);
		// Dragging far to the left stops at the border, x = -420.
		Program.Drag(Go("player"), -2000);
		Assert.Equal(-420, Player.transform.position.x);
	}

	/// <summary>
	/// A mainwall always kills. A wall1 kills only during a jump, with sound "dowm", and otherwise
	/// passes with "enter". A wall2 kills on the ground and is cleared by a jump.
	/// </summary>
	[Theory]
	[InlineData("mainwall", false, "wall", true)]
	[InlineData("wall1", false, "enter", false)]
	[InlineData("wall1", true, "dowm", true)]
	[InlineData("wall2", false, "dowm", true)]
	[InlineData("wall2", true, "jump", false)]
	public void WallHitsByTagAndJump(string tag, bool jumping, string sound, bool dies)
	{
		StartRun();
		// The 0.2 s wait takes the run past one metre, so the drag in the jumping case takes
		// effect.
		Engine.Wait(0.2f);
		if (jumping) {
			Program.Drag(Go("player"), 0);
			Engine.Frame();
		}
		Hit(tag);
		Assert.Equal(sound, LastSound);
		Assert.Equal(dies, Shown("OverBG"));
		Assert.Equal(dies, Player.Status == STATUS.die);
	}

	[Fact]
	public void AJumpRightAfterAStumbleClearsADownWall()
	{
		StartRun();
		Engine.Wait(0.3f);
		// A jump begun one frame after an upWallL lands on the player must still clear a downWallL
		// spawned 0.22 s later.
		GameController.Instance.upWallL.Spawn(Player.transform.position);
		Engine.Frame();
		Program.Drag(Go("player"), 0);
		Engine.Wait(0.22f);
		GameController.Instance.downWallL.Spawn(Player.transform.position);
		Engine.Wait(0.6f);
		Assert.False(Shown("OverBG"));
	}

	[Fact]
	public void GameOverSavesOnlyAStrictlyGreaterBest()
	{
		PlayerPrefs.SetInt("bestscore", 10);
		StartRun();
		// A score of 10.5 shows as "10m" and does not beat the saved 10. A score of 11.5 saves 11
		// and shows the record animation.
		GUIManager.scoreNum = 10.5f;
		Hit("mainwall");
		Assert.Equal("main_player_die", Get<tk2dSprite>("player").spriteName);
		Assert.Equal("10m", Get<tk2dTextMesh>("score").text);
		Assert.False(Shown("newRecord"));
		Assert.True(Music("overMusic").isPlaying);
		Assert.False(Music("gameMusic").isPlaying);
		Tap("ReStartOnClik");
		Tap("StartBG");
		GUIManager.scoreNum = 11.5f;
		Hit("mainwall");
		Assert.True(Shown("newRecord"));
		Assert.Equal("score", Get<tk2dSpriteAnimator>("Record").clipName);
		Assert.Equal(11, PlayerPrefs.GetInt("bestscore"));
		Assert.Equal("11m", Get<tk2dTextMesh>("bestScore2").text);
	}

	[Fact]
	public void PauseStopsDistanceAndWallsOnlyDuringARun()
	{
		Load(1);
		// Pausing on the title does nothing. During a run, pausing freezes both wall positions and
		// scoreNum until PauseContinue.
		Tap("PauseOnClik");
		Assert.False(Shown("pauseBG"));
		Tap("newGame");
		Tap("StartBG");
		Engine.Wait(1.6f);
		Tap("PauseOnClik");
		var wall = Walls().First().transform;
		float y = wall.position.y, distance = GUIManager.scoreNum;
		Engine.Wait(1);
		Assert.Equal(y, wall.position.y);
		Assert.Equal(distance, GUIManager.scoreNum);
		Tap("PauseContinue");
		Assert.False(Shown("pauseBG"));
		Assert.True(wall.position.y < y);
		Assert.True(GUIManager.scoreNum > distance);
	}

	[Fact]
	public void RestartShowsTheTapScreenWithGameMusic()
	{
		StartRun();
		Hit("mainwall");
		Tap("ReStartOnClik");
		Assert.False(Shown("OverBG") || Shown("player"));
		Assert.True(Shown("StartBG"));
		Assert.True(Music("gameMusic").isPlaying);
		Assert.False(Music("overMusic").isPlaying);
	}

	[Fact]
	public void BackToTheTitleFromGameOverAndFromPause()
	{
		StartRun();
		Hit("mainwall");
		Tap("returnStartBG");
		Assert.True(Shown("GameStart") && Shown("newGame"));
		Assert.True(Music("startMusic").isPlaying);
		Tap("newGame");
		Tap("StartBG");
		Tap("PauseOnClik");
		Tap("PauseToStart");
		Assert.True(Shown("GameStart") && Shown("newGame"));
		Assert.False(Shown("pauseBG"));
		// Leaving the game through pause must leave timeScale at 1.
		Assert.Equal(1, Time.timeScale);
		Assert.True(Music("startMusic").isPlaying);
		Assert.False(Music("gameMusic").isPlaying);
	}

	[Fact]
	public void QuitDialogButtons()
	{
		Load(1);
		// The dialog starts inactive, and GameObject.Find skips inactive objects, so it is looked
		// up through Engine.Objects instead.
		var dialog = Engine.Objects.First(o => o.name == "QiutBG");
		Assert.False(dialog.activeSelf);
		dialog.SetActive(true);
		Tap("noButton");
		Assert.False(dialog.activeSelf);
		dialog.SetActive(true);
		Tap("quitButton");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void BackKeyAsksTheSdkToExit()
	{
		Load(1);
		Engine.Key(KeyCode.Escape);
		Assert.Equal("CallExit", EasySDK.asked);
	}
}
