// The play scene's buttons, menus and messages, each through the host as a player uses them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayButtonsTests : GameTest
{
	/// <summary>
	/// Ends on the play scene's stage select, the point that Play, Next, Prev and Pause below start
	/// from.
	/// </summary>
	const string START = "wait 500\nclick OnButtonStart\nwait 2000\n";
	const string SHOOT = "flick 240 60 240 200 100\n";    // from the ball at stage 1-1 into the goal
	const string GOAL = START + "click OnButtonPlay\nwait 6000\n" + SHOOT + "wait 6000\n";	// a goal, and round 2 loaded

	// Runs the host on script lines with actions between them: state that rounds of play would have reached
	// (gameplay is not these tests' job), or a look at the scene in the middle of the run.
	static string Run(params object[] steps)
	{
		StringWriter output = new StringWriter();
		// Host.Run takes its script as a TextReader, so Steps can feed lines and slip actions in
		// between them.
		Host.Run(new Steps(steps), output);
		return output.ToString();
	}

	/// <summary>
	/// The host pulls lines through ReadLine, so an action queued between two lines runs only once
	/// the host has finished the line before it and asks for the next one; only ReadLine yields
	/// steps, and the base class's other reads see nothing.
	/// </summary>
	sealed class Steps : TextReader
	{
		readonly Queue<object> m_steps = new Queue<object>();

		public Steps(object[] steps)
		{
			// A string is split at each '\n', so a script ending in '\n' also queues an empty
			// line; any other step, an Action, is queued whole.
			foreach (object step in steps)
				foreach (object o in step is string s ? s.Split('\n') : new[] { step })
					m_steps.Enqueue(o);
		}

		public override string ReadLine()
		{
			// Runs every action at the head of the queue before handing out a line; actions queued
			// after the last line still run on the final call.
			while (m_steps.Count > 0 && m_steps.Peek() is Action)
				((Action)m_steps.Dequeue())();
			// Null tells the host that the input has ended.
			return m_steps.Count > 0 ? (string)m_steps.Dequeue() : null;
		}
	}

	/// <summary>
	/// Reads a private instance field of the live Play found in the scene; a wrong name makes
	/// GetField return null, and the call then throws.
	/// </summary>
	static object Field(string name) =>
		typeof(Play).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UnityEngine.Object.FindObjectOfType(typeof(Play)));

	// What the host printed after the n-th command that starts with `command` (the command's own output and status).
	static string After(string output, string command, int n = 0) =>
		output.Split("\n> ").Where(c => c.StartsWith(command)).ElementAt(n);

	/// <summary>
	/// The last line starting with "score " in a command's output is its status line; Last throws
	/// if there is none.
	/// </summary>
	static string Status(string printed) => printed.Split('\n').Last(l => l.StartsWith("score "));

	/// <summary>
	/// Takes the status line from "camera" onward, so two outputs can be compared by camera
	/// position alone.
	/// </summary>
	static string CameraAt(string printed) => Status(printed).Substring(Status(printed).IndexOf("camera"));

	// Saved scores as a fresh start of the game reads them.
	static void Saved(int top, int last)
	{
		// With bInitialize cleared, the next Run starts the game anew and reads the prefs written
		// here.
		g_.bInitialize = false;
		// Clears everything, including what an earlier Run in the same test saved, so only these
		// two values exist.
		PlayerPrefs.DeleteAll();
		// The top score is stored through ZDatabase, which the game reads back with ReadEncInt,
		// while the last score is a plain int.
		ZDatabase.WriteEnc("nTopRondoScore", top);
		PlayerPrefs.SetInt("nLastRondoScore", last);
	}

	[Fact]
	public void PrevAndNextGoWorldByWorldUpToTheTopScoreAndALockedSubStageIsRefused()
	{
		// The expected scores step by 30 per sub-stage, four per world: 3-1 is 8 × 30 = 240, 3-2
		// is 270 and 2-4 is 7 × 30 = 210, so a top of 250 reaches world 3 but not 3-2.
		Saved(250, 0);
		string output = Run(START + "click OnButtonNext\nclick OnButtonNext\nclick OnButtonNext\nclick OnButtonWarmup1_2\n" +
			"click OnButtonWarmup1_1\nclick OnButtonPrev\nclick OnButtonWarmup1_4\n");
		Assert.Contains("cvsWarmup_2/btn_1/Text: 2-1", After(output, "click OnButtonNext", 0));
		string third = After(output, "click OnButtonNext", 1);
		Assert.Contains("cvsWarmup_2/btn_1/Text: 3-1", third);
		Assert.Contains("image cvsWarmup_2/btn_2/imgLock: shown", third);     // 270 > 250
		Assert.Contains("image cvsWarmup_2/btnNext: hidden", third);
		Assert.StartsWith("click OnButtonNext\nscore 0 ", After(output, "click OnButtonNext", 2));    // past the top: nothing
		// A locked sub-stage prints nothing before the status line: the click is refused.
		Assert.StartsWith("click OnButtonWarmup1_2\nscore 0 ", After(output, "click OnButtonWarmup1_2"));
		Assert.Contains("cvsWarmup_2/btnPlay/txtScore: 240", After(output, "click OnButtonWarmup1_1"));
		Assert.Contains("cvsWarmup_2/btn_1/Text: 2-1", After(output, "click OnButtonPrev"));
		Assert.Contains("image cvsWarmup_2/btn_2/imgLock: hidden", After(output, "click OnButtonPrev"));
		Assert.Contains("cvsWarmup_2/btnPlay/txtScore: 210", After(output, "click OnButtonWarmup1_4"));
		// Choosing a sub-stage sets the current score to that stage's start score.
		Assert.Equal(210, g_.nRondoScore);
	}

	[Fact]
	public void PlayStartsTheRoundWithTheStageTextAndTheFingerTutorialOrRestartsAtTheChosenStage()
	{
		string output = Run(START + "click OnButtonPlay\nwait 6000\n");
		Assert.Contains("canvas cvsWarmup_2: hidden", output);
		Assert.Contains("cvsWarmup/txtStage: 1-1", output);
		Assert.Contains("image cvsPoint/imgFinger: shown", After(output, "wait 6000"));
		// From START, Play starts round 1-1 in the scene already loaded, so the scene line appears
		// only once.
		Assert.Single(output.Split('\n').Where(l => l == "scene: scenePlay2"));

		Saved(120, 0);
		// Next then Warmup1_1 picks stage 2-1, whose start score is 120, instead of the stage
		// START loaded.
		output = Run(START + "click OnButtonNext\nclick OnButtonWarmup1_1\nclick OnButtonPlay\nwait 3000\n");
		Assert.Contains("scene: scenePlay2", After(output, "wait 3000"));      // the stage's field is set up anew
		Assert.Contains("cvsWarmup/txtStage: 2-1", After(output, "wait 3000"));
		Assert.DoesNotContain("imgFinger: shown", output);
		Assert.Equal(120, g_.nStartRondoScore);
	}

	[Fact]
	public void PauseStopsTheClockAndTheShotUntilResumeOrResumesTheStageSelect()
	{
		int time = 0;
		// The first action runs right after the pause click and the second after the following
		// wait, so m_timePlay must not move while paused.
		string output = Run(START + "click OnButtonPlay\nwait 6000\n" + SHOOT + "wait 400\nclick OnButtonPause",
			(Action)(() => time = (int)Field("m_timePlay")), "wait 3000", (Action)(() => Assert.Equal(time, (int)Field("m_timePlay"))),
			"click OnButtonResume\nwait 3000\n");
		string pause = After(output, "click OnButtonPause");
		Assert.Contains("canvas cvsScore_4: shown", pause);
		// No goal has been scored yet, so the pause menu shows a result of 0.
		Assert.Contains("cvsScore_4/txtResult: 0", pause);
		Assert.Equal(Status(pause), Status(After(output, "wait 3000", 0)));   // the ball waits in the air
		Assert.Contains("canvas cvsScore_4: hidden", After(output, "click OnButtonResume"));
		// After Resume the shot that was in the air when paused goes on into the goal.
		Assert.Contains("cvsPoint/txtPointClear_: GOAL!", After(output, "wait 3000", 1));

		output = Run(START + "click OnButtonPause\nclick OnButtonResume\n");     // paused from the stage select: back to it
		Assert.Contains("canvas cvsWarmup_2: shown", After(output, "click OnButtonResume"));
		Assert.Equal(1, g_.nPause);
	}

	[Fact]
	public void BackSavesTheScoreReportsANewTopAndTheMenuGoesBackToTheTitle()
	{
		string output = Run(GOAL + "click OnButtonPause\nclick OnButtonBack\nwait 1500\n");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: score 10 not reported (not signed in)", After(output, "click OnButtonBack"));
		Assert.Contains("scene: sceneShot", After(output, "wait 1500"));
		Assert.Contains("Canvas/txtTop: TOP : 10", After(output, "wait 1500"));
		Assert.Equal(10, ZDatabase.ReadEncInt("nTopRondoScore", 0));
		Assert.Equal(10, PlayerPrefs.GetInt("nLastRondoScore"));
		// The round's 10 points land in the first slot of today's scores.
		Assert.Equal(new[] { 10, 0, 0 }, g_.nTodayRondoScore_);
	}

	[Fact]
	public void EscapeGoesToTheMenuFromTheStageSelectAndAbortsFromThePause()
	{
		string output = Run(START + "key Escape\nwait 1500\n");
		Assert.Contains("scene: sceneShot", After(output, "wait 1500"));
		// Leaving from the stage select, before any round, sends no score at all.
		Assert.DoesNotContain("leaderboard", output);

		// From the pause menu Escape acts like Abort: the score is saved and reported before the
		// title loads.
		output = Run(GOAL + "click OnButtonPause\nkey Escape\nwait 1500\n");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: score 10", After(output, "key Escape"));
		Assert.Contains("scene: sceneShot", After(output, "wait 1500"));
		Assert.Equal(10, ZDatabase.ReadEncInt("nTopRondoScore", 0));
		Assert.Equal(10, g_.nLastRondoScore);
	}

	[Fact]
	public void MenuLeavesWithoutSavingTheScore()
	{
		string output = Run(GOAL + "click OnButtonPause\nclick OnButtonMenu\nwait 1500\n");
		Assert.Contains("scene: sceneShot", After(output, "wait 1500"));
		// The title still shows a top of 0, so Menu dropped the goal's 10 points.
		Assert.Contains("Canvas/txtTop: TOP : 0", After(output, "wait 1500"));
		Assert.Equal(0, ZDatabase.ReadEncInt("nTopRondoScore", 0));
	}

	[Fact]
	public void MusicTraceRecAndRecPlayOnThePauseMenu()
	{
		bool mark = false;
		// The action reads the mark after the first Music click has stopped the music, before the
		// second click turns it back on.
		string output = Run(START + "click OnButtonPlay\nwait 3000\nclick OnButtonPause\nclick OnButtonMusic\nwait 1500",
			(Action)(() => mark = GameObject.Find("cvsScore_4/btnMusic/txtMark").GetComponent<Text>().enabled),
			"click OnButtonMusic\nclick OnButtonTrace\nclick OnButtonTrace\nclick OnButtonRec\nclick OnButtonRecPlay\n");
		Assert.True(mark);
		// Turning the music off stops the looping track, and the second click below plays it
		// again.
		Assert.Contains("sound stopped: BoxyKu Future City Loop 1", After(output, "wait 1500"));
		Assert.Contains("sound: BoxyKu Future City Loop 1", After(output, "click OnButtonMusic", 1));
		Assert.Equal(2, g_.nSound);
		Assert.False(GameObject.Find("cvsScore_4/btnMusic/txtMark").GetComponent<Text>().enabled);
		Assert.Contains("canvas cvsTrace: shown", After(output, "click OnButtonTrace", 0));
		Assert.Contains("canvas cvsTrace: hidden", After(output, "click OnButtonTrace", 1));
		// Two Trace clicks show, then hide the trace canvas, leaving nTrace off.
		Assert.Equal(0, g_.nTrace);
		// The trailing newline in the prefix keeps the match off "click OnButtonRecPlay".
		Assert.StartsWith("click OnButtonRec\nscore 0 ", After(output, "click OnButtonRec\n"));     // only the click state
		Assert.StartsWith("click OnButtonRecPlay\nscore 0 ", After(output, "click OnButtonRecPlay"));
	}

	[Fact]
	public void LookLAndLookVTurnTheViewOneToFourAndTheCameraMovesToIt()
	{
		string script = START + "click OnButtonPlay\nwait 3000\n";
		for (int n = 0; n < 5; n++)
			script += "click OnButtonLookL\nwait 1500\n";
		string output = Run(script + "click OnButtonLookV\nwait 1500\nclick OnButtonLookV\nwait 1500\n");
		string[] views = output.Split('\n').Where(l => l.StartsWith("cvsRT/btnLookL/txtLook: ")).ToArray();
		// Substring(24) cuts off "cvsRT/btnLookL/txtLook: ", leaving the view number.
		Assert.Equal(new[] { "1", "2", "3", "4", "1" }, views.Select(l => l.Substring(24)));
		Assert.Contains("cvsRT/btnLookV/txtLook: 2", After(output, "click OnButtonLookV", 1));
		Assert.Equal((0, 0, 1), (g_.nLookAngle, g_.nLookL, g_.nLookV));
		// "click OnButtonLook" matches both LookL and LookV, seven clicks in all, and the n-th
		// "wait 1500" is the wait after the n-th of them, since START's waits are 500 and 2000 ms.
		for (int n = 0; n < 7; n++)     // each view: the camera moves to it over the wait after the click
			Assert.NotEqual(CameraAt(After(output, "click OnButtonLook", n)), CameraAt(After(output, "wait 1500", n)));
	}

	[Theory]
	[InlineData(MNDialogResult.RATED, 1)]
	[InlineData(MNDialogResult.REMIND, 0)]
	[InlineData(MNDialogResult.DECLINED, 1)]
	public void AbortAtANewWorldAsksForARatingThenGoesBack(MNDialogResult answer, int review)
	{
		// Saved top and last at 330 put the player in world 3, and 360 is where the next world
		// begins.
		Saved(330, 330);
		string output = Run(START + "click OnButtonPlay", (Action)(() => g_.nRondoScore = 360),     // three goals scored
			"click OnButtonPause\nclick OnButtonAbort\nanswer " + answer + "\nwait 1500\n");
		Assert.Contains("dialog: Rate us\nEnjoying the game? Please rate it.\n[RATED: Rate] [REMIND: Later] [DECLINED: No, thanks]", After(output, "click OnButtonAbort"));
		// Only RATED opens the store page.
		Assert.Equal(answer == MNDialogResult.RATED, After(output, "answer").Contains("URL: https://play.google.com/store/apps/details?id=com.example.app"));
		Assert.Contains("scene: sceneShot", After(output, "wait 1500"));
		// REMIND leaves nReview at 0, so the game may ask again, while RATED and DECLINED both set
		// it to 1.
		Assert.Equal(review, g_.nReview);
		// The aborted round's 360 points become the new saved top.
		Assert.Equal(360, ZDatabase.ReadEncInt("nTopRondoScore", 0));
	}

	[Fact]
	public void AbortAfterClearingWorldOneTellsWhatItUnlocked()
	{
		// 120 is the start of world 2, so going from 90 to 120 clears world 1.
		Saved(90, 90);
		string output = Run(START + "click OnButtonPlay", (Action)(() => g_.nRondoScore = 120),     // three goals scored
			"click OnButtonPause\nclick OnButtonAbort\nanswer YES\nwait 1500\n");
		Assert.Contains("dialog: Stage 1 clear!\nYou unlocked [Run to Space] on the title screen.\n[OK]", After(output, "click OnButtonAbort"));
		Assert.Equal((1, 1), (g_.nItemRunToSpace, g_.nRunToSpace));
		Assert.Contains("scene: sceneShot", After(output, "wait 1500"));
		// Back on the title, the newly unlocked Run to Space button is shown.
		Assert.Contains("cvsMode1/btnRunToSpace/Text_/English: Run to Space", After(output, "wait 1500"));
	}

	[Fact]
	public void AnAdIsAskedForBetweenRoundsAndNoneIsShown()
	{
		string output = Run(START + "click OnButtonPlay\nwait 6000\n" + SHOOT + "wait 1000",
			(Action)(() => { g_.nRondoScore = 130; g_.secStartInput -= g_.nAd1; }),     // rounds played for two minutes
			"wait 5000\n");
		Assert.Contains("ad: no AppLovin interstitial loaded", After(output, "wait 5000"));
		Assert.Contains("ad: no Unity ad ready", After(output, "wait 5000"));
		// With no ad shown, the music is never stopped for one.
		Assert.DoesNotContain("sound stopped", output);
	}
}
