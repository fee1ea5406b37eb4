using System;
using System.IO;
using System.Reflection;
using Xunit;

// A test is a new run of the game: its own save folder (EPOCH_DATA), and the game's statics as a new process has them.
public abstract class GameRun : IDisposable
{
	protected readonly string data = Directory.CreateTempSubdirectory("epoch").FullName;

	protected GameRun()
	{
		Environment.SetEnvironmentVariable("EPOCH_DATA", data);
		NewGameRun();
	}

	public virtual void Dispose()
	{
		Environment.SetEnvironmentVariable("EPOCH_DATA", null);
		Directory.Delete(data, true);
	}

	// A plain singleton outlives the engine stand-in's Reset: a new one makes its callback objects in this world.
	protected static void NewGameRun()
	{
		typeof(Adunion4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	protected static void Do(string lines)
	{
		foreach (string line in lines.Split(';'))
			Assert.True(Host.Player.Do(line));
	}

	protected static string Show()
	{
		return Host.Player.Show();
	}
}
