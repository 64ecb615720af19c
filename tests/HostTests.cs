using System.Linq;
using Xunit;

public class HostTests : GameTest
{
	[Fact]
	public void TheScenesLoadInTheOrderThatTheGameAsks()
	{
		string output = Run("wait 500\nclick OnButtonStart\nwait 2000\nclick OnButtonPlay\nwait 6000\nflick 240 60 240 200 100\nwait 6000\n");
		string[] scenes = output.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "scene: sceneShot", "scene: scenePlay2", "scene: scenePlay2" }, scenes);
		Assert.Contains("Canvas/txtTop: TOP : 0", output);
		Assert.Contains("cvsPoint/txtPointClear_: GOAL!", output);
	}

	[Fact]
	public void ABadLineIsReportedAndSkipped()
	{
		string output = Run("jump 3\nwait x\nclick OnButtonStart\nwait 2000\n");
		Assert.Contains("bad line: jump 3", output);
		Assert.Contains("bad line: wait x", output);
		Assert.Contains("scene: scenePlay2", output);
	}

	[Fact]
	public void ASecondRunKeepsWhatTheFirstSaved()
	{
		Run("wait 500\nclick OnButtonStart\nwait 2000\nclick OnButtonPlay\nwait 6000\nflick 240 60 240 200 100\nwait 6000\nclick OnButtonPause\nclick OnButtonBack\nwait 1500\n");
		g_.bInitialize = false;		// a new start of the program
		Assert.Contains("Canvas/txtTop: TOP : 10", Run("wait 500\n"));
	}
}
