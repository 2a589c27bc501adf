using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTests
{
	[Fact]
	public void ScoreEntryInsertsTheScoreTakesTheTypedNameAndLoadsScene5()
	{
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json"));
		StringWriter output = new StringWriter();
		Engine.Out = output;
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("rrHighScore0score", 50);
		PlayerPrefs.SetInt("rrHsCurrentScore", 80);
		PlayerPrefs.SetInt("rrHsCurrentGameID", 3);
		Engine.RegisterScene(4, () => new GameObject("Scores").AddComponent<New_Score_Input>().guiElements = new Texture[5]);
		Engine.RegisterScene(5, () => { });
		Engine.Start(4);
		Engine.Run(1);
		Engine.Type("Ann");
		Engine.Run(1);
		Assert.Equal(80, PlayerPrefs.GetInt("rrHighScore0score"));
		Assert.Equal(50, PlayerPrefs.GetInt("rrHighScore1score"));
		Assert.Equal("Ann", PlayerPrefs.GetString("rrHighScore0name"));
		Engine.Run(4.9f);
		Assert.Equal(4, Engine.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(5, Engine.loadedLevel);
	}
}
