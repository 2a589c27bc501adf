/*
 * Runs each scene on the Engine, advances time with Run or Frame, and feeds in taps, touches and
 * typed text. It then checks the loaded level, the Printed log, what is drawn and the PlayerPrefs
 * keys. LastGame supplies a score, the entry scenes insert it into the ten rrHighScore rows, and
 * the score screens list and share those rows. Printed keeps its contents across a second
 * Engine.Start within one test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Facebook;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	// Buttons on the 1920 x 1080 screen: the menu's, then the score screens' Play, Share and Exit.
	const float PlayX = 1501, PlayY = 570, ScoresX = 1756, ScoresY = 684, InstructionsX = 1551, InstructionsY = 774;
	const float CreditsX = 1806, CreditsY = 899, QuitX = 1601, QuitY = 979;
	/// <summary>
	/// Scenes 3, 5 and 6 share these Replay, Share and Exit positions, but Replay loads level 2
	/// from scene 5 and level 1 from the other two.
	/// </summary>
	const float ReplayX = 1551, ReplayY = 720, ShareX = 1806, ShareY = 845, ExitX = 1601, ExitY = 925;

	[Fact]
	public void SplashLoadsTheMenuAfterThreeSeconds()
	{
		Engine.Start(0);
		// At 2.9 seconds the splash is still up; by 3.1 seconds the menu has loaded.
		Engine.Run(2.9f);
		Assert.Equal(0, Engine.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(1, Engine.loadedLevel);
	}

	[Fact]
	public void MenuButtonsPlayTheirSoundQuitQuitsAndPlayLoadsTheLevel()
	{
		Engine.Start(1);
		Tap(ScoresX, ScoresY);
		Tap(InstructionsX, InstructionsY);
		Tap(CreditsX, CreditsY);
		Tap(QuitX, QuitY);
		Assert.True(Engine.quit);
		Engine.Start(1);
		Tap(PlayX, PlayY);
		Assert.Equal(2, Engine.loadedLevel);
		// Four taps come before the restart and one after it, so all five buttons play the press
		// sound.
		Assert.Equal(5, Regex.Matches(Printed, "sound buttonPress").Count);
	}

	[Fact]
	public void MenuPanelsAreExclusiveASecondPressHidesAndResetAsksFirst()
	{
		SaveTable();
		Engine.Start(1);
		Tap(ScoresX, ScoresY);
		// The asserts read the saved table as rows 0 to 9 scoring 100 down to 10 in steps of 10,
		// named N0 to N9.
		Assert.True(Shown("guiTextures[7]") && Shown("N0") && Shown("100"));
		Tap(InstructionsX, InstructionsY);
		Assert.True(Shown("guiTextures[6]") && !Shown("guiTextures[7]"));
		Tap(CreditsX, CreditsY);
		Assert.True(Shown("guiTextures[11]") && !Shown("guiTextures[6]"));
		Tap(CreditsX, CreditsY);
		// Pressing Credits again hides its own panel and leaves no other panel open.
		Assert.False(Shown("guiTextures[11]") || Shown("guiTextures[6]") || Shown("guiTextures[7]"));
		Tap(ScoresX, ScoresY);
		Tap(1224, 258);
		Assert.True(Shown("guiTextures[10]") && Shown("Reset") && Shown("Cancel"));
		// Cancel closes the confirmation and leaves the table untouched.
		Tap(1115, 322);
		Assert.False(Shown("guiTextures[10]"));
		Assert.Equal("N0", PlayerPrefs.GetString("rrHighScore0name"));
		LastGame(50, 4);
		Tap(1224, 258);
		// Reset clears the names and the current score and zeroes the scores, so the -1 default is
		// never returned.
		Tap(779, 322);
		Assert.False(Shown("N0") || Shown("100") || PlayerPrefs.HasKey("rrHsCurrentScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("rrHighScore0score", -1));
	}

	[Fact]
	public void ScoreEntryInsertsTheScoreTakesTheTypedNameAndLoadsScene5()
	{
		SaveTable();
		LastGame(75, 7);
		Engine.Start(4);
		Engine.Run(1);
		Engine.Type("Ann");
		Engine.Run(1);
		// 75 falls between row 2's 80 and row 3's 70, so it takes row 3.
		Assert.Equal(75, PlayerPrefs.GetInt("rrHighScore3score"));
		Assert.Equal("Ann", PlayerPrefs.GetString("rrHighScore3name"));
		Assert.Contains(Engine.drawn, d => d.text == "Ann" && d.color.g == 0.35f);
		// After the name is typed and a second has passed, the name is drawn in the entry colour
		// and the saving text is shown.
		Assert.True(Shown("Saving...."));
		Engine.Run(4.9f);
		// Scene 5 loads between 6.9 and 7.1 seconds after the start.
		Assert.Equal(4, Engine.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(5, Engine.loadedLevel);
	}

	[Fact]
	public void TopTenInsertShiftsRowsDownPutsATieBelowAndSkipsAKnownGameOrALowScore()
	{
		SaveTable();
		LastGame(50, 7);
		Engine.Start(4);
		Engine.Frame();
		// A tie goes below the existing 50, so the new row is 6. The old rows 6 to 8 move down
		// one, and the old row 9 score of 10 drops off.
		Assert.Equal(new[] { 50, 50, 40, 30 }, new[] { 5, 6, 7, 8 }.Select(i => PlayerPrefs.GetInt("rrHighScore" + i + "score")));
		Assert.Equal(7, PlayerPrefs.GetInt("rrHighScore6gameid"));
		Assert.Equal("N7", PlayerPrefs.GetString("rrHighScore8name"));
		Assert.Equal(20, PlayerPrefs.GetInt("rrHighScore9score"));
		// Game id 7 is already in the table, so the second run inserts nothing and moves straight
		// to scene 5.
		Engine.Start(4);
		Engine.Frame();
		Assert.Equal(5, Engine.loadedLevel);
		Assert.Equal(40, PlayerPrefs.GetInt("rrHighScore7score"));
		// 10 does not beat row 9's 20, so the table stays the same.
		LastGame(10, 8);
		Engine.Start(4);
		Engine.Frame();
		Assert.Equal(5, Engine.loadedLevel);
		Assert.Equal(20, PlayerPrefs.GetInt("rrHighScore9score"));
	}

	[Fact]
	public void ScoreTableListsTheTopTenReplaysSharesTheLastScoreAndExits()
	{
		SaveTable();
		LastGame(120, 9);
		Engine.Start(5);
		Engine.Frame();
		Assert.True(Shown("N9") && Shown("10"));
		Tap(ShareX, ShareY);
		// Share logs in at once, and the post follows between 1.4 and 1.6 seconds later.
		Assert.Contains("facebook: logged in", Printed);
		Engine.Run(1.4f);
		Assert.DoesNotContain("facebook post", Printed);
		Engine.Run(0.2f);
		Assert.Contains("facebook post: http://apps.facebook.com/RiftRunner/?share | Checkout my new High Score | I just got a new High Score of 120 Can you beat it?", Printed);
		Tap(ExitX, ExitY);
		Assert.Contains("facebook: logged out", Printed);
		// Exit logs out first and quits within the same 1.4 to 1.6 second window.
		Engine.Run(1.4f);
		Assert.False(Engine.quit);
		Engine.Run(0.2f);
		Assert.True(Engine.quit);
		Engine.Start(5);
		Tap(ReplayX, ReplayY);
		Assert.Equal(2, Engine.loadedLevel);
	}

	[Fact]
	public void SdkScoreTableInsertsTakesTheNameSharesOnlyAfterInitAndLogsOutOnExit()
	{
		LastGame(70, 2);
		Engine.Start(3);
		Engine.Tap(new Vector2(ShareX, ShareY));
		Engine.Run(2);
		// The share tap before the SDK is ready produces no output at all, even after two seconds.
		Assert.DoesNotContain("facebook", Printed);
		Engine.Type("Cy");
		Tap(ShareX, ShareY);
		Engine.Run(1.6f);
		Assert.Equal("Cy", PlayerPrefs.GetString("rrHighScore0name"));
		Assert.Equal(70, PlayerPrefs.GetInt("rrHighScore0score"));
		Assert.Contains("I just got a new High Score of 70 Can you beat it? | http://www.studio.example/images/rrFbLogo.png", Printed);
		Tap(ExitX, ExitY);
		Engine.Run(1.6f);
		Assert.Contains("facebook: logged out", Printed);
		Assert.True(Engine.quit);
		Engine.Start(3);
		Tap(ReplayX, ReplayY);
		Assert.Equal(1, Engine.loadedLevel);
	}

	[Fact]
	public void BrowserScoreTableOpensTheFeedDialogAndExitSavesAndQuits()
	{
		LastGame(60, 2);
		Engine.Start(6);
		Engine.Frame();
		Engine.Type("Di");
		Tap(ShareX, ShareY);
		Assert.Contains("open http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&name=Checkout+my+new+high+score"
			+ "&caption=I+just+got+a+new+High+Score+of+60+Can+you+beat+it%3F&picture=http%3A%2F%2Fwww.studio.example%2Fimages%2FrrFbLogo.png"
			+ "&redirect_uri=http%3A%2F%2Fwww.facebook.com", Printed);
		Tap(ExitX, ExitY);
		Engine.Run(1.6f);
		Assert.True(Engine.quit);
		// The browser build writes its PlayerPrefs to the file named by the environment variable,
		// where the string value is stored with an s prefix.
		Assert.Contains("\"rrHighScore0name\":\"sDi\"", System.IO.File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
		Engine.Start(6);
		Tap(ReplayX, ReplayY);
		Assert.Equal(1, Engine.loadedLevel);
	}

	[Fact]
	public void ScoreListWritesTheTenNamesIntoItsTextThatTheScreenShows()
	{
		SaveTable();
		LastGame(95, 3);
		Program.Run(new System.IO.StringReader("wait 0.1\nscreen\ntype Ann\nwait 0.1\nscreen\n"), 7);
		// The ten lines are N0, the coloured placeholder for the new row 1, and N1 to N8; N9 has
		// been pushed off the list.
		Assert.Contains("text \"N0\\n<color=#ff5900ff>-Type your name here-</color>\\nN1\\nN2\\nN3\\nN4\\nN5\\nN6\\nN7\\nN8\\n\"", Printed);
		Assert.Contains("text \"N0\\n<color=#ff5900ff>Ann</color>\\nN1\\nN2\\nN3\\nN4\\nN5\\nN6\\nN7\\nN8\\n\"", Printed);
		Assert.Equal(95, PlayerPrefs.GetInt("rrHighScore1score"));
		Assert.Equal("Ann", PlayerPrefs.GetString("rrHighScore1name"));
	}

	[Fact]
	public void FacebookLoaderHandsOverTheIFacebookThatTheCallsGoThrough()
	{
		Engine.Start(5);
		Engine.Run(0.1f);
		Assert.NotNull(Find<IOSFacebookLoader>());
		Assert.False(FB.IsLoggedIn);
		FB.Login("", null);
		// Logging in through FB also logs in the IOSFacebook instance, so the calls go through it.
		Assert.True(FB.IsLoggedIn && Find<IOSFacebook>().IsLoggedIn);
	}

	[Fact]
	public void TouchIconsArePinnedToTheScreenEdgesAndTheCapFollowsTheLeftStick()
	{
		Engine.Start(2);
		Engine.Touch(0, new Vector2(300, 300));
		Engine.Frame();
		// The second frame moves the left touch 162 pixels to the right, which drives the stick
		// cap.
		Engine.Touch(0, new Vector2(462, 300));
		Engine.Frame();
		// 1920/1080*5 is about 8.889, so the stick icon sits at about -7.389 and the jump icon
		// mirrors it at about 7.389.
		Assert.Equal(-1920f / 1080 * 5 + 1.5f, Named("Stick Icon")[0].transform.position.x, 3);
		Assert.Equal(1920f / 1080 * 5 - 1.5f, Named("Jump Icon")[0].transform.position.x, 3);
		Assert.Equal(1.5f, Named("Stick Cap")[0].transform.localPosition.x, 3);
	}

	[Fact]
	public void JellyfishSwimsForwardAndTurnsAwayFromARock()
	{
		Engine.Start(2);
		Engine.Frame();
		Jellyfish jellyfish = Find<Jellyfish>();
		Vector3 start = jellyfish.transform.position;
		Engine.Run(0.5f);
		Assert.True((jellyfish.transform.position - start).magnitude > 0.4f);
		// In open water the jellyfish turns at a steady 90.
		Assert.Equal(90f, (float)Get(jellyfish, "angularVelocity"));
		GameObject rock = new GameObject("Rock") { layer = 8 };
		// The rock is on layer 8, two units ahead along the jellyfish's up axis.
		rock.transform.position = jellyfish.transform.position + jellyfish.transform.up * 2;
		rock.AddComponent<SphereCollider>().radius = 1;
		Engine.Run(0.2f);
		// Within 0.2 seconds the rock ahead lowers the turn rate by more than 15.
		Assert.True((float)Get(jellyfish, "angularVelocity") < 90f - 15f);
	}
}
