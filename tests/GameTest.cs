// Shared setup: every test starts from a fresh engine (no objects, empty preferences), with the host's
// scenes and prefabs registered and the game's static state as it was when the program started.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	static List<KeyValuePair<FieldInfo, object>> initial;

	protected GameTest()
	{
		EngineHost.Reset();
		EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "football-tests-" + Environment.ProcessId + ".txt");
		EngineHost.Errors.Clear();
		RestoreStatics();
		Advertisement.Shown.Clear();
		Advertisement.Banner.Hide();
		Localization.language = "English";
		UnityEngine.Random.InitState(7);
		Time.timeScale = 1;
		MenuScenes.Register();
		MatchScenes.Register();
	}

	// A test fails when game code threw during it, even where the engine carried on as Unity does.
	public void Dispose()
	{
		Assert.Empty(EngineHost.Errors);
		EngineHost.Reset();
	}

	// The game keeps its state in statics; put back every static field of its classes as first seen.
	static void RestoreStatics()
	{
		if (initial == null)
		{
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GameConstants).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(Statics))
					if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition)
						initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
		foreach (var pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
	}

	static object Copy(object value)
	{
		if (value is Array a) return a.Clone();
		if (value is IList list && !(value is Array))
		{
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copy.Add(item);
			return copy;
		}
		return value;
	}

	protected static void Run(float seconds) { EngineHost.Run(seconds, 0.02f); }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	// Loads a scene and runs half a second, so every object has started.
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Run(0.5f);
	}

	// Loads MainMenuScene, presses a button of the main menu or the header (a call of the handler the
	// button calls) and returns the menu that opened half a second later.
	protected static T Open<T>(Action<MainMenuListener, HeaderMenuListener> press) where T : UnityEngine.Object
	{
		Load("MainMenuScene");
		press(Find<MainMenuListener>(), Find<HeaderMenuListener>());
		Run(0.5f);
		return Find<T>();
	}
}
