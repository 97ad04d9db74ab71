using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a fresh install and plays it through the host example's commands.</summary>
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.Quit = false;
	}

	protected static void Start(int scene) => Host.Start(scene);

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Host.Run(command);
	}

	/// <summary>What the commands print.</summary>
	protected static string Printed(params string[] commands)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { Do(commands); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	protected static bool Shows(string text) => Engine.Drawn.Any(d => d.Text == text);

	/// <summary>Taps the middle of a button the last frame drew, and runs the frame that takes the tap.</summary>
	protected static void Tap(string text)
	{
		var r = Engine.Drawn.First(d => d.Kind == "Button" && d.Text == text).Rect;
		Do($"click {r.x + r.width / 2} {r.y + r.height / 2}", "frames 1");
	}

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
