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
	}
}
