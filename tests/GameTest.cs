using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, empty saved preferences and the game's statics cleared.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.Path = System.IO.Path.GetTempFileName();
		foreach (var type in typeof(GUIManager).Assembly.GetTypes().Where(t => !t.Name.Contains('<')))
			foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				field.SetValue(null, null);
		Levels.Register();
	}

	protected static void Load(int level)
	{
		Engine.Load(level);
		Engine.Frame();
	}

	protected static GameObject Go(string name) => GameObject.Find(name);
	protected static bool Shown(string name) => Go(name) != null;
	protected static void Tap(string name) => Engine.Tap(Go(name));
	protected static T Get<T>(string name) where T : Component => Go(name).GetComponent<T>();
	protected static AudioSource Music(string name) => Get<AudioSource>(name);
	protected static PlayerController Player => Get<PlayerController>("player");
	protected static string LastSound => EffectMusicController.Instance.GetComponent<AudioSource>().played.Last().name;

	/// <summary>Level 1 from the title to a running player.</summary>
	protected static void StartRun()
	{
		Load(1);
		Tap("newGame");
		Tap("StartBG");
	}

	/// <summary>A wall of the tag's kind lands on the player, and 0.6 s pass.</summary>
	protected static void Hit(string tag)
	{
		var walls = GameController.Instance;
		new[] { walls.mainWallL, walls.upWallL, walls.downWallL }.First(w => w.tag == tag).Spawn(Player.transform.position);
		Engine.Wait(0.6f);
	}
}
