using System;
using System.IO;
using Dordevel.UI;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, a fresh save folder and the example's placeholders with
/// its first scene, and reads what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly Placeholders game;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		StandIn.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Console.SetOut(output);
		game = new Placeholders();
		game.BuildFirstScene();
		StandIn.Frame(1f / 60f);
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>What the game printed since the last call.</summary>
	protected string Output()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>The level chosen as the level list does.</summary>
	protected LevelController OpenLevel(LevelInfo level)
	{
		ScreenController.Show<LoaderScreen>(new object[] { level });
		StandIn.Frame(1f / 60f);
		return UnityEngine.Object.FindObjectOfType<LevelController>();
	}

	protected static void Near(Vector3 expected, Vector3 actual) => Assert.InRange((expected - actual).magnitude, 0f, 0.01f);

	protected static void Place(LevelController level, RollercoasterNode piece, int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			level.OnNodeCreate(piece);
			StandIn.Frame(1f / 60f);
		}
	}
}
