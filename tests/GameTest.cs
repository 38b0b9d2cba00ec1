using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using InAppBilling;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Each test starts the game from empty prefs, as the example starts it, in English. </summary>
public abstract class GameTest
{
	protected Session game;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
		ObscuredPrefs.DeleteAll();
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Store.Answer = product => false;
		Advertisement.SkipNextVideo = false;
		game = new Session();
	}

	/// <summary> Runs the commands and returns what the last one printed; no script may throw. </summary>
	protected string Run(params string[] commands)
	{
		string output = string.Empty;
		foreach (var command in commands)
		{
			output = game.Run(command);
			Assert.DoesNotContain("Exception", output);
		}
		return output;
	}

	/// <summary> Quits and starts the game again with the prefs as they are. </summary>
	protected void Restart()
	{
		game = new Session();
		Run("frames 1");
	}

	/// <summary> Clicks a point of the screen (GUI coordinates) and returns what the next frame shows. </summary>
	protected string ClickAt(float x, float y)
	{
		Engine.Click(new Vector2(x, y));
		return Run("frames 2");
	}

	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	protected static T Field<T>(object target, string name)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
			if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is FieldInfo f)
				return (T)f.GetValue(target);
		throw new MissingFieldException(name);
	}
}
