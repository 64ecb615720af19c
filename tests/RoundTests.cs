// The shooting round as a player plays it from the host: a goal, a miss, game over after five misses,
// the first seconds of stage 1-1, when InputMain takes no touch, stage 1-1's rounds 2 and 3 (a drag, then a tap, dribbles the ball
// before the shot), a run to space (a swipe from a teammate), a keeper's save.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	/// <summary>
	/// Clicks Start on the title, waits for the play scene to load, then presses Play; every round
	/// script below begins from this point.
	/// </summary>
	const string PLAY = "wait 500\nclick OnButtonStart\nwait 2000\nclick OnButtonPlay\n";
	const string GOAL = "wait 5500\nflick 240 60 240 200 100\nwait 6000\n";		// stage 1-1: from the ball straight at the goal
	const string WIDE = "wait 5500\nflick 240 109 150 230 100\nwait 4000\n";	// stage 1-1: from the ball past the right post
	const string DRIBBLE = "wait 5500\ndrag 243 108 310 125 500\nwait 1500\nflick 280 120 255 250 100\nwait 10000\n"	// round 2: drag the ball toward the middle, shoot (wide from where it was)
		+ "touch 310 125\nwait 1500\nflick 280 120 255 250 100\nwait 8000\n";	// round 3: tap where the drag ended, the same shot
	const string MISS = "wait 5000\ndrag 243 108 243 150 600\nwait 1000\nflick 243 108 243 230 100\nwait 3500\n";	// round 2: dribble (its first touch), then wide

	/// <summary>
	/// Takes the last status line, so a check reads the state as the script ended. Last throws if
	/// no line starts with "score ".
	/// </summary>
	static string Status(string output) => output.Split('\n').Last(l => l.StartsWith("score "));

	[Fact]
	public void AStraightFlickFromTheBallScoresAndRound2Starts()
	{
		string output = Run(PLAY + GOAL);
		Assert.Contains("cvsPoint/txtPointClear_: GOAL!", output);
		Assert.StartsWith("score 10  tries 5", Status(output));
		// Start loads scenePlay2 once and the next round loads it again, so two such lines mean
		// round 2 began.
		Assert.Equal(2, output.Split('\n').Count(l => l == "scene: scenePlay2"));
	}

	[Fact]
	public void ADragThenATapDribbleTheBallToGoalsInRounds2And3AndStage1_2Starts()
	{
		string output = Run(PLAY + GOAL + DRIBBLE);
		Assert.Contains("cvsPoint/txtPointClear2_: Nice shot!", output);
		Assert.Contains("cvsWarmup/txtScore: 20", output);
		Assert.Contains("cvsPoint/txtPointClear3_: Great goal!", output);
		Assert.Contains("cvsWarmup/txtStage: 1-2", output);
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
		// The goal comes first so that game over saves a top score of 10 rather than 0. Each MISS
		// then uses up one of the five tries.
		string output = Run(PLAY + GOAL + string.Concat(Enumerable.Repeat(MISS, 5)));
		Assert.Equal(5, output.Split('\n').Count(l => l == "cvsPoint/txtPointMiss_: Miss"));
		Assert.Contains("cvsScore_4/txtResult: 10", output);
		Assert.StartsWith("score 10  tries 0  top 10", Status(output));
		// Reloads before reading, so the checks see what the game saved and not only what it set.
		PlayerPrefs.Reload();
		Assert.Equal(10, ZDatabase.ReadEncInt("nTopRondoScore", 0));
		Assert.Equal(10, PlayerPrefs.GetInt("nLastRondoScore", 0));
	}

	[Fact]
	public void AFlickInTheFirstSecondsOfStage1_1MovesNothing()
	{
		string output = Run(PLAY + "wait 1000\nflick 240 60 240 200 100\nwait 5000\n");
		// Five tries left and the ball unmoved show that the flick made one second in was not
		// taken.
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
		// m_player_ is private, so it is read by reflection. [0, 1] is the teammate the flick
		// starts on.
		PLAYER runner = ((PLAYER[,])typeof(Play).GetField("m_player_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play))[0, 1];
		Assert.Equal((int)STATE.STRETCH, runner.nState);
		Assert.True(runner.pos.y < -12f, "the runner stayed at " + runner.pos);
	}

	// Hands the host a script and runs an action on each line "# ..." (a comment to the host) as the host reads it.
	sealed class Hooked : StringReader
	{
		readonly System.Action<string> m_hook;
		public Hooked(string script, System.Action<string> hook) : base(script) { m_hook = hook; }
		/// <summary>
		/// The hook runs before the line is returned, so its change is in place when the host acts
		/// on the line. Null marks the end of the script and is passed through.
		/// </summary>
		public override string ReadLine() { string line = base.ReadLine(); if (line != null && line.StartsWith("# ")) m_hook(line); return line; }
	}

	[Fact]
	public void AShotTheKeeperTakesInHisBoxHeHoldsAndATryIsLost()
	{
		// The keeper (Awake: the last player; the formation's nPosition 3) plays only in six-defender rounds, 5-4's third (590)
		// the first; Start begins a stage at its first round, so "# 590" sets it as the scene loads. There the keeper starts
		// wide and a defender reaches every shot first, so "# keeper" has him meet the shot in his box (touch: kickable_to).
		ZDatabase.WriteEnc("nTopRondoScore", 590);
		PlayerPrefs.SetInt("nLastRondoScore", 590);
		StringWriter output = new StringWriter();
		Host.Run(new Hooked("wait 500\nclick OnButtonStart\n# 590\nwait 2000\nclick OnButtonPlay\nwait 5500\nflick 240 76 240 200 100\nwait 700\n# keeper\nwait 1000\n", line =>
		{
			// The script holds only two hook lines, so any line other than "# 590" is "# keeper".
			if (line == "# 590") { g_.nRondoScore = 590; return; }
			Play play = (Play)Object.FindObjectOfType(typeof(Play));
			PLAYER keeper = ((PLAYER[,])typeof(Play).GetField("m_player_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play))[1, 5];
			BALL ball = (BALL)typeof(Play).GetField("m_ball", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play);
			// Puts the ball half a unit from the keeper, so he meets the shot before any defender
			// does.
			keeper.pos = new Vector3(-2f, -20f, keeper.pos.z);
			ball.pos = new Vector3(-2f, -20.5f, ball.pos.z);
			keeper.nState = 5;	// kickable_to
		}), output);
		Assert.Contains("cvsPoint/txtPointMiss_: Miss", output.ToString());
		Assert.StartsWith("score 590  tries 4", Status(output.ToString()));	// held (CheckRestart: FR_L1), not played on
	}
}
