// The shooting round as a player plays it from the host: a goal, a miss, game over after five misses,
// the first seconds of stage 1-1, when InputMain takes no touch, and a run to space (a swipe from a teammate).
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	const string PLAY = "wait 500\nclick OnButtonStart\nwait 2000\nclick OnButtonPlay\n";
	const string GOAL = "wait 5500\nflick 240 60 240 200 100\nwait 6000\n";		// stage 1-1: from the ball straight at the goal
	const string WIDE = "wait 5500\nflick 240 109 150 230 100\nwait 4000\n";	// stage 1-1: from the ball past the right post
	const string MISS = "wait 5000\ndrag 243 108 243 150 600\nwait 1000\nflick 243 108 243 230 100\nwait 3500\n";	// round 2: dribble (its first touch), then wide

	static string Status(string output) => output.Split('\n').Last(l => l.StartsWith("score "));

	[Fact]
	public void AStraightFlickFromTheBallScoresAndRound2Starts()
	{
		string output = Run(PLAY + GOAL);
		Assert.Contains("cvsPoint/txtPointClear_: GOAL!", output);
		Assert.StartsWith("score 10  tries 5", Status(output));
		Assert.Equal(2, output.Split('\n').Count(l => l == "scene: scenePlay2"));
	}

	[Fact]
	public void AShotWideOfThePostCostsATry()
	{
		string output = Run(PLAY + WIDE);
		Assert.Contains("cvsPoint/txtPointMiss_: Miss", output);
		Assert.StartsWith("score 0  tries 4", Status(output));
	}

	[Fact]
	public void FiveMissesEndTheGameAndTheTopScoreIsSaved()
	{
		string output = Run(PLAY + GOAL + string.Concat(Enumerable.Repeat(MISS, 5)));
		Assert.Equal(5, output.Split('\n').Count(l => l == "cvsPoint/txtPointMiss_: Miss"));
		Assert.Contains("cvsScore_4/txtResult: 10", output);
		Assert.StartsWith("score 10  tries 0  top 10", Status(output));
		PlayerPrefs.Reload();
		Assert.Equal(10, ZDatabase.ReadEncInt("nTopRondoScore", 0));
		Assert.Equal(10, PlayerPrefs.GetInt("nLastRondoScore", 0));
	}

	[Fact]
	public void AFlickInTheFirstSecondsOfStage1_1MovesNothing()
	{
		string output = Run(PLAY + "wait 1000\nflick 240 60 240 200 100\nwait 5000\n");
		Assert.StartsWith("score 0  tries 5  top 0  ball (-0.00, -12.44, 0.13)", Status(output));
		Assert.Equal(1, g_play.nTime);
	}

	[Fact]
	public void ASwipeFromATeammateSendsHimRunningThatWay()
	{
		ZDatabase.WriteEnc("nTopRondoScore", 180);	// stage 2-3, where run to space comes in
		PlayerPrefs.SetInt("nLastRondoScore", 180);
		Run(PLAY + "wait 5500\nflick 392 83 392 170 150\nwait 2000\n");	// from the left-hand teammate (-6.1, -6.8) up the screen
		Play play = (Play)Object.FindObjectOfType(typeof(Play));
		PLAYER runner = ((PLAYER[,])typeof(Play).GetField("m_player_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play))[0, 1];
		Assert.Equal((int)STATE.STRETCH, runner.nState);
		Assert.True(runner.pos.y < -12f, "the runner stayed at " + runner.pos);
	}
}
