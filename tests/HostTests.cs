/*
 * A goal saved in one host run must show as the top score once the game starts again.
 */
using Xunit;

public class HostTests : GameTest
{
	[Fact]
	public void ASecondRunKeepsWhatTheFirstSaved()
	{
		Run("wait 500\nclick OnButtonStart\nwait 2000\nclick OnButtonPlay\nwait 6000\nflick 240 60 240 200 100\nwait 6000\nclick OnButtonPause\nclick OnButtonBack\nwait 1500\n");
		g_.bInitialize = false;		// a new start of the program
		Assert.Contains("Canvas/txtTop: TOP : 10", Run("wait 500\n"));
	}
}
