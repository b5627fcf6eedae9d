/*
 * Exercises three shared services through their public calls on the simulated engine. The first
 * test covers the preferences controller reading and writing PlayerPrefs keys, the second covers
 * the effect-audio singleton across a level load, and the third covers the object pool's spawn and
 * recycle cycle. Each test starts from the fresh engine and cleared statics set up by GameTest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CallsTests : GameTest
{
	[Fact]
	public void SettingsSaveTheirDefaultsReadBackAndChange()
	{
		// The value is saved before Instance is first read, so the controller has to load it
		// rather than overwrite it. Keys that were never set, such as the music and review keys,
		// are expected to be written with their default values.
		PlayerPrefs.SetInt("Game_SoundEffectState", (int)AudioState.turnOff);
		var settings = PlayerPrefsController.Instance;
		Assert.Equal(AudioState.turnOff, settings.soundEffectState);
		Assert.Equal((int)AudioState.turnOn, PlayerPrefs.GetInt("Game_BGMusicState"));
		Assert.Equal((int)ReviewState.Off, PlayerPrefs.GetInt("Game_ReviewState"));
		// Music starts on by default, so one toggle must silence the background source's volume
		// and also save turnOff.
		settings.ChangeBgMusicState();
		Assert.Equal(0, BackgroundMusicController.Instance.GetComponent<AudioSource>().volume);
		Assert.Equal((int)AudioState.turnOff, PlayerPrefs.GetInt("Game_BGMusicState"));
		settings.ChangeReviewState();
		settings.ChangeReviewState();
		Assert.Equal(ReviewState.On, settings.reviewState);
	}

	[Fact]
	public void EffectsAreOneSingletonKeptAcrossLevels()
	{
		Load(1);
		var effects = EffectMusicController.Instance;
		effects.PlayButtonAudio();
		Assert.Equal("button_click", LastSound);
		// After level 2 loads, a second EffectMusicController must not replace Instance, and only
		// one object carrying the component may remain.
		Engine.Load(2);
		new GameObject("another").AddComponent<EffectMusicController>();
		Assert.Same(effects, EffectMusicController.Instance);
		Assert.Single(Engine.Objects, o => o.GetComponent<EffectMusicController>() != null);
	}

	[Fact]
	public void SpawnAfterRecycleReusesTheObject()
	{
		var prefab = new GameObject("wall").AddComponent<WallMove>();
		// The prefab is deactivated and pooled before any Spawn call, so Spawn has something to
		// draw from.
		prefab.gameObject.SetActive(false);
		prefab.CreatePool();
		var first = prefab.Spawn(new Vector3(1, 2, 0), Quaternion.identity);
		Assert.True(first.gameObject.activeSelf);
		first.Recycle();
		Assert.False(first.gameObject.activeSelf);
		// Count reports idle pooled objects: one after Recycle, then zero once Spawn hands the
		// same object back out.
		Assert.Equal(1, ObjectPoolExtensions.Count(prefab));
		var again = prefab.Spawn(new Vector3(5, 6, 0));
		Assert.Same(first, again);
		Assert.Equal(new Vector3(5, 6, 0), again.transform.position);
		Assert.Equal(0, ObjectPoolExtensions.Count(prefab));
		// The pool is empty here, so Spawn has to create a fresh instance.
		Assert.NotSame(first, prefab.Spawn());
	}
}
