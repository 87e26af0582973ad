using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh start of the console player, with its PlayerPrefs and the stand-ins' files in a temporary folder.
public abstract class PlayerTest : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter consoleOut = Console.Out;

	protected PlayerTest()
	{
		Directory.CreateDirectory(dir);
		Console.SetOut(output);
		Start();
	}

	// Starts the player (again): a second start sees the first one's saved progress; debug as --debug does.
	protected void Start(bool debug = false)
	{
		Scene.Build(Path.Combine(dir, "PlayerPrefs.txt"), 1, debug);
	}

	// From the start of the player through the store and world selection into a run, one second in; returns what was printed.
	protected string StartRun()
	{
		return Printed(() =>
		{
			Run("seconds 3", "click MainMenuPlayButton", "click ShipStoreStartButton", "click WorldSelectionStartButton");
			Assert.True(Until(() => GameManager.CurrentState == GameManager.GameState.Playing, 10f));
			Run("seconds 1");
		});
	}

	// Runs frames until the condition holds, for at most the given seconds.
	protected static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60f; i++)
		{
			if (done())
				return true;
			PlayerLoop.Frame();
		}
		return done();
	}

	protected string Run(params string[] commands)
	{
		return Printed(() =>
		{
			foreach (string c in commands)
				Commands.Execute(c);
		});
	}

	// What the action printed.
	protected string Printed(Action action)
	{
		int from = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(from);
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public void Dispose()
	{
		Console.SetOut(consoleOut);
		PlayerLoop.Reset();
		try { Directory.Delete(dir, true); } catch (IOException) { }
		// A script's exception is logged by the engine and the frame goes on, as in Unity; in a test it is a fault.
		Assert.DoesNotContain("Exception: ", output.ToString());
	}
}
