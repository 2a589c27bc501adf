using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
	[Fact]
	public void ScoreEntryInsertsTheScoreTakesTheTypedNameAndLoadsScene5()
	{
		PlayerPrefs.SetInt("rrHighScore0score", 50);
		PlayerPrefs.SetInt("rrHsCurrentScore", 80);
		PlayerPrefs.SetInt("rrHsCurrentGameID", 3);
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
