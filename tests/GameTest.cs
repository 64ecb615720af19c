// The tests' base: game state is static, so tests run one at a time, each from a fresh engine, fresh saved
// prefs in a file of its own, and the outside services' stand-ins as a new install has them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test instance gets its own file, so nothing saved leaks between tests.
	/// </summary>
	protected readonly string m_sPrefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected GameTest()
	{
		// This is set before Reset, whose PlayerPrefs.Reload then reads this test's file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", m_sPrefs);
		StubHost.Reset();
		UnityEngine.Random.InitState(1);
		// g_ is static, so this makes the game's first-start set-up run again.
		g_.bInitialize = false;
		GoogleIAB.ResetForTest();
		NativeDialogs.Pending = null;
	}

	public void Dispose() => File.Delete(m_sPrefs);

	// Runs the game from the title on a host script; returns what the host printed.
	protected static string Run(string script)
	{
		StringWriter output = new StringWriter();
		Host.Run(new StringReader(script), output);
		return output.ToString();
	}
}
