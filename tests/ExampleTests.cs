/*
 * Runs the game from scene 0 on a script of commands: wait past the splash, tap in the menu, then
 * move a left-half touch from x 300 to 500.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class ExampleTests : GameTest
{
	/// <summary>
	/// Reads the x of the first Player line, e.g. "(7.25," gives 7.25.
	/// </summary>
	static float PlayerX(string printed) => float.Parse(Regex.Match(printed, @"Player \[Player\] \(([-\d.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);

	[Fact]
	public void FromTheSplashThroughTheMenuIntoTheLevelWithTheStickHeldRight()
	{
		Program.Run(new StringReader("wait 3.5\ntap 1501 570\nwait 0.1\nobjects\ntouch 300 300\nwait 0.1\ntouch 500 300\nwait 2\nobjects\n"), 0);
		string printed = Printed;
		Assert.Contains("scene 1 loaded", printed);
		int level = printed.IndexOf("scene 2 loaded");
		Assert.True(level > printed.IndexOf("scene 1 loaded"));
		string[] lists = printed.Substring(level).Split("Platform Spawner");
		Assert.True(PlayerX(lists[1]) > PlayerX(lists[0]) + 2);
	}
}
