// The host's part on the engine stand-in: reads commands, drives frames and input, prints what the screen
// shows. Usage: dotnet run --project example -- [scene], with commands on standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args) => Run(Console.In, args.Length > 0 ? int.Parse(args[0]) : 0);

	/// <summary>Starts the scene, then carries out the commands, one a line, until the input ends or the game quits.</summary>
	public static void Run(TextReader input, int scene)
	{
		Scenes.Register();
		Engine.Start(scene);
		for (string line = input.ReadLine(); line != null && !Engine.quit; line = input.ReadLine())
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			string[] numbers = rest.Split(' ');
			float Number(int i) => float.Parse(numbers[i], CultureInfo.InvariantCulture);
			switch (words[0])
			{
				case "wait": Engine.Run(Number(0)); break;
				case "tap": Engine.Tap(new Vector2(Number(0), Number(1))); break;
				case "type": Engine.Type(rest); break;
				case "touch": Engine.Touch(0, new Vector2(Number(0), Number(1))); break;
				case "lift": Engine.Lift(0); break;
				case "keys": Engine.Axis("Horizontal", Number(0)); Engine.Axis("Vertical", Number(1)); break;
				case "screen":
					foreach (Drawn d in Engine.drawn)
					{
						Engine.Out.WriteLine(d);
					}
					foreach (GameObject o in Engine.Scene())
					{
						Text text = o.GetComponent<Text>();
						if (text != null)
						{
							Engine.Out.WriteLine("text \"" + text.text.Replace("\n", "\\n") + "\"");
						}
					}
					break;
				case "objects":
					foreach (GameObject o in Engine.Scene())
					{
						Engine.Out.WriteLine(o.name + " [" + o.tag + "] " + o.transform.position);
					}
					break;
				default: Engine.Out.WriteLine("unknown command: " + line); break;
			}
		}
	}
}
