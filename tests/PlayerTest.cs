using System;
using System.IO;
using UnityEngine;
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

	// Starts the player (again): a second start sees the first one's saved progress.
	protected void Start()
	{
		Scene.Build(Path.Combine(dir, "PlayerPrefs.txt"), 1, false);
	}

	protected string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands)
			Commands.Execute(c);
		return output.ToString().Substring(from);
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
