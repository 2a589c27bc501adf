using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with empty saved prefs in a file of its own, on the example's scenes, and reads what the game printed.</summary>
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Engine.Out = output;
		Scenes.Register();
	}

	public void Dispose() => File.Delete(prefsFile);

	protected string Printed => output.ToString();

	protected static T Find<T>() where T : Component => Engine.Scene().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	protected static GameObject[] Named(string name) => Engine.Scene().Where(o => o.name == name).ToArray();

	/// <summary>A tap on the next frame, then a frame that draws what it changed.</summary>
	protected static void Tap(float x, float y)
	{
		Engine.Tap(new Vector2(x, y));
		Engine.Frame();
		Engine.Frame();
	}

	protected static bool Shown(string textOrTexture) => Engine.drawn.Exists(d => d.text == textOrTexture || d.texture == textOrTexture);

	protected static object Get(object target, string field) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

	protected static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

	/// <summary>The saved top ten: scores from 100 down by 10, names N0 to N9, game ids 100 to 109.</summary>
	protected static void SaveTable()
	{
		for (int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetString("rrHighScore" + i + "name", "N" + i);
			PlayerPrefs.SetInt("rrHighScore" + i + "score", 100 - 10 * i);
			PlayerPrefs.SetInt("rrHighScore" + i + "gameid", 100 + i);
		}
	}

	protected static void LastGame(int score, int gameID)
	{
		PlayerPrefs.SetInt("rrHsCurrentScore", score);
		PlayerPrefs.SetInt("rrHsCurrentGameID", gameID);
	}
}
