// The play scene as the title's Start builds it (host: Run), then its rules read and driven on the live Play.
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlaySceneTests : GameTest
{
	const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// These names must match Play's private members; a renamed one makes GetField or GetMethod
	/// give null and the test fail at run time.
	/// </summary>
	static T Field<T>(Play play, string name) => (T)typeof(Play).GetField(name, PRIVATE).GetValue(play);
	static void Set(Play play, string name, object value) => typeof(Play).GetField(name, PRIVATE).SetValue(play, value);
	static object Call(Play play, string name, params object[] args) => typeof(Play).GetMethod(name, PRIVATE).Invoke(play, args);

	// The title's Start on a saved stage, as the player reaches it; returns the live play scene.
	static Play StartStage(int score)
	{
		ZDatabase.WriteEnc("nTopRondoScore", score);
		PlayerPrefs.SetInt("nLastRondoScore", score);
		g_.bInitialize = false;
		Assert.Contains("scene: scenePlay2", Run("wait 500\nclick OnButtonStart\nwait 2000\n"));
		return (Play)Object.FindObjectOfType(typeof(Play));
	}

	/// <summary>
	/// The tolerance of ±0.01 absorbs float rounding in the products below.
	/// </summary>
	static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.01f, expected + 0.01f);

	[Fact]
	public void TheScoreChoosesTheStageFieldPlayersFormationAndKits()
	{
		Play play = StartStage(0);	// stage 1-1: one against one
		Assert.Equal(35f, g_ct.width);	// stadium 1
		Assert.Equal(52f, g_ct.height);
		Assert.Equal(new[] { 6, 6 }, Field<int[]>(play, "m_nPlayerCount_"));
		Assert.Equal(new[] { 1, 1 }, Field<int[]>(play, "m_nPlayerCount2_"));
		// The warm-up area here is 20.125 × 20.8, and the player positions below are fractions of
		// it.
		Near(35f * 0.575f, Field<float>(play, "m_widthWarmup"));
		Near(52f * 0.4f, Field<float>(play, "m_heightWarmup"));
		PLAYER[,] player = Field<PLAYER[,]>(play, "m_player_");
		Assert.True(player[0, 1].bStateSub_[11] && player[1, 1].bStateSub_[11] && !player[1, 0].bStateSub_[11]);
		// An area point (u, v) lands at x = (0.5 - u) × width and y = -26 + (1 - v) × height, so
		// (0.3, 0.9) gives (4.025, -23.92).
		Near(-26f + 0.7f * 20.8f, player[0, 0].pos.y);	// the kicker at (0.5, 0.3) of the area
		Near(0.2f * 20.125f, player[1, 0].pos.x);		// the defender at (0.3, 0.9)
		Near(-26f + 0.1f * 20.8f, player[1, 0].pos.y);
		Assert.Equal(0, g_.nTeam_[1]);
		TEAM[] team = Field<TEAM[]>(play, "m_team_");
		Assert.True(team[0].param.bHome);
		Assert.False(team[1].param.bHome);	// Algeria's white clashes with England's: away kit

		play = StartStage(30);	// stage 1-2: two against one, another team
		Assert.Equal(new[] { 2, 1 }, Field<int[]>(play, "m_nPlayerCount2_"));
		Near(52f * 0.5f, Field<float>(play, "m_heightWarmup"));
		player = Field<PLAYER[,]>(play, "m_player_");
		Near(0.25f * 20.125f, player[0, 0].pos.x);	// (0.25, 0.075) and (0.75, 0.15)
		Near(-26f + 0.925f * 26f, player[0, 0].pos.y);
		Near(-0.25f * 20.125f, player[0, 1].pos.x);
		Near(-26f + 0.2f * 26f, player[1, 0].pos.y);
		Assert.Equal(1, g_.nTeam_[1]);
		Assert.True(Field<TEAM[]>(play, "m_team_")[1].param.bHome);
		Assert.Equal(0.125f, Field<GameObject[,]>(play, "m_meshPlayer2_")[1, 0].renderer.material.mainTextureOffset.y);	// team 1's skin row
	}

	[Fact]
	public void AKickedBallSlowsBouncesLowerEachTimeAndStops()
	{
		Play play = StartStage(0);
		BALL ball = Field<BALL>(play, "m_ball");
		// The frame cap turns a ball that never stops into a failure rather than a hang.
		ball.speed = 0.02f;
		ball.jump = 0.008f;
		float speed = ball.speed, lastRebound = 1f;
		int bounces = 0, frames = 0;
		while (ball.speed > 0f && frames++ < 3000)
		{
			float jump = ball.jump;
			Call(play, "CalcBall", ball, 16, false);
			Assert.True(ball.speed <= speed);
			speed = ball.speed;
			// A bounce is the jump turning from falling to rising; each rebound must be lower than
			// the fall that caused it and than the rebound before.
			if (jump < 0f && ball.jump > 0f)
			{
				Assert.True(ball.jump < -jump && ball.jump < lastRebound);
				lastRebound = ball.jump;
				bounces++;
			}
		}
		Assert.True(bounces >= 2);
		Assert.True(frames < 3000);
		// Once stopped, another step leaves it in place, resting at half its size above the
		// ground.
		Vector3 pos = ball.pos;
		Call(play, "CalcBall", ball, 16, false);
		Assert.Equal((Vector2)pos, (Vector2)ball.pos);
		Near(g_base.fBallSize / 2f, ball.pos.z);
	}

	// The user's shot at goal 1 (y = -26): the ball moves from y0 to y1 along x at height z.
	static BALL Shoot(Play play, float x, float y0, float y1, float z)
	{
		BALL ball = new BALL { pos = new Vector3(x, y1, z), vec = new Vector2(0f, -1f), speed = 0.02f, nKick = 1 };
		Set(play, "m_nBallCollide", 0);
		Call(play, "CollideGoal", ball, 1, new Vector3(x, y0, z));
		return ball;
	}

	[Fact]
	public void CollideGoalTellsAGoalFromAPostOrBarHitAndAMiss()
	{
		Play play = StartStage(0);
		BALL ball = Shoot(play, 0f, -25.9f, -26.2f, 1f);
		Assert.Equal(1, ball.nInGoal_[1]);
		Assert.Equal(0, Field<int>(play, "m_nBallCollide"));
		Assert.Equal(0.02f, ball.speed);

		// x = 3.72 meets the post and z = 2.5 the bar. A hit halves the speed, 0.02 to 0.01, and
		// clears the kick.
		foreach (BALL hit in new[] { Shoot(play, 3.72f, -25.6f, -25.96f, 1f), Shoot(play, 0f, -25.6f, -25.96f, 2.5f) })
		{
			Assert.Equal(4, Field<int>(play, "m_nBallCollide"));	// post, then bar
			Assert.Equal(0, hit.nInGoal_[1]);
			Assert.Equal(0.01f, hit.speed);
			Assert.Equal(0, hit.nKick);
			Assert.True(hit.vec.y > 0f && hit.pos.y > -26f);	// back into the field
		}
		Assert.Equal(4, Field<int>(play, "m_nBallCollide"));

		// x = 5 is wide of the goal and z = 3 is over it.
		foreach (BALL miss in new[] { Shoot(play, 5f, -25.9f, -26.2f, 1f), Shoot(play, 0f, -25.9f, -26.2f, 3f) })
		{
			Assert.Equal(0, miss.nInGoal_[1]);	// wide, then over
			Assert.Equal(0, Field<int>(play, "m_nBallCollide"));
		}
	}

	[Fact]
	public void TheOffsideLineIsTheFurthestFieldPlayerOrTheBall()
	{
		Play play = StartStage(0);
		// This makes all six players on each side count.
		Set(play, "m_nPlayerCount2_", new[] { 6, 6 });
		PLAYER[,] player = Field<PLAYER[,]>(play, "m_player_");
		BALL ball = Field<BALL>(play, "m_ball");
		float[] y = { -10f, 5f, 12f, 3f, -2f, 20f };	// the last one is the keeper
		for (int i = 0; i < 6; i++)
		{
			player[0, i].pos = new Vector3(0f, y[i], 0.88f);
			player[1, i].pos = new Vector3(0f, -y[i], 0.88f);
		}
		ball.pos = new Vector3(0f, 0f, 0.13f);
		// The line is the highest y among team 0's field players (12), with the keeper's 20 left
		// out; team 1's line is mirrored.
		Assert.Equal(12f, (float)Call(play, "GetOffsideLine", 0, -1));
		Assert.Equal(-12f, (float)Call(play, "GetOffsideLine", 1, -1));
		Assert.Equal(5f, (float)Call(play, "GetOffsideLine", 0, 2));	// without the player asked about
		ball.pos = new Vector3(0f, 15f, 0.13f);
		Assert.Equal(15f, (float)Call(play, "GetOffsideLine", 0, -1));
		for (int i = 0; i < 6; i++)
			player[0, i].pos = new Vector3(0f, -5f, 0.88f);	// all in their own half
		ball.pos = new Vector3(0f, -1f, 0.13f);
		// The line does not go below halfway (0), even with the ball at -1.
		Assert.Equal(0f, (float)Call(play, "GetOffsideLine", 0, -1));
	}

	[Fact]
	public void TheComputerWaitsForTheKickThenChasesOrReadsTheBall()
	{
		Play play = StartStage(30);	// two against one: the one defender is the computer's choice
		INPUTDATA input = Field<INPUTDATA[]>(play, "m_input_")[1];
		TEAM[] team = Field<TEAM[]>(play, "m_team_");
		PLAYER user = Field<PLAYER[,]>(play, "m_player_")[0, team[0].nSel];
		BALL ball = Field<BALL>(play, "m_ball");
		int time = Field<int>(play, "m_time");
		Set(play, "m_nMode", 0);
		Set(play, "m_nLastBallTouch", 0);
		input.nState = -1;

		user.nState = 32;	// the user is kicking: the computer reacts after its delay
		user.timeAnimKick = time + 100;
		Call(play, "MakeComInputData", input, 1);
		// For example, a speed of 2 gives 3, times 3 is 9, so the computer plays at time + 100 +
		// 10 × 50 = time + 600.
		int nDelay = Mathf.Max(0, 5 - g_.player_[1, team[1].nSel].nSpeed);
		nDelay *= nDelay >= 4 ? 4 : nDelay >= 3 ? 3 : nDelay >= 1 ? 2 : 1;
		Assert.Equal(time + 100 + (nDelay + 1) * 50, Field<int>(play, "m_timeComPlay"));
		Assert.Equal(-1, input.nState);

		user.nState = 27;	// the user holds the ball: the defender goes for it
		Set(play, "m_timeComPlay", 0);
		Call(play, "MakeComInputData", input, 1);
		Assert.Equal(1, input.nState);
		Assert.Equal(0, input.nPlayer);
		Assert.Equal(1, team[1].nComPlay);
		// The next decision comes 400 after this one.
		Assert.Equal(time + 400, Field<int>(play, "m_timeComPlay"));

		ball.nKick = 1;	// a shot: not before the next decision time, then read over several frames
		ball.speed = 0.02f;
		ball.vec = new Vector2(0f, -1f);
		user.posMoveTo = new Vector2(-10f, 0f);	// the user's player is not going after it
		Call(play, "MakeComInputData", input, 1);
		// The decision time set above has not passed yet, so the reading has not begun.
		Assert.Equal(0, Field<int>(play, "m_nAiCalc"));
		Set(play, "m_timeComPlay", 0);
		Call(play, "MakeComInputData", input, 1);
		Assert.Equal(7, Field<int>(play, "m_nAiCalc"));
		input.nState = -1;
		// The reading is spread over frames; the player count plus 2 calls let it finish.
		for (int i = 0; i < Field<int[]>(play, "m_nPlayerCount2_")[1] + 2; i++)
			Call(play, "MakeComInputData", input, 1);
		Assert.True(Field<int>(play, "m_nAiCalc") <= 0);
		Near(ball.pos.x, Field<AI>(play, "m_ai").pos.x);	// he meets it on its line, before the goal
		Assert.InRange(Field<AI>(play, "m_ai").pos.y, -26f, -20f);
		Assert.Equal(1, input.nState);
		Assert.Equal(0, input.nPlayer);
		Assert.True(input.nX > 0);

		team[1].nComPlay = 2;	// the computer's player is kicking with a kick planned ahead: he decides again
		Field<PLAYER[,]>(play, "m_player_")[1, team[1].nSel].nState = 32;
		Set(play, "m_nLastBallTouch", 1);
		Set(play, "m_timeComPlay", 0);
		Field<AI>(play, "m_ai").timeKick = Field<int>(play, "m_time");
		Call(play, "MakeComInputData", input, 1);
		Assert.Equal(0, team[1].nComPlay);
	}

	[Fact]
	public void ADribbleFromADashReceiveGoesTheBallsWaySlowsTheDribblerByItsSpeedAndOnlyTheInputsAheadShowMarkers()
	{
		Play play = StartStage(0);
		TEAM team = Field<TEAM[]>(play, "m_team_")[0];
		PLAYER player = Field<PLAYER[,]>(play, "m_player_")[0, team.nSel];
		Set(play, "m_nLastBallTouch", 0);
		team.nNext = 0;
		player.nState = 35;	// dash receive, the ball coming to where he runs
		player.posMoveTo = (Vector2)player.pos + new Vector2(3f, 3f);
		team.ball.pos = new Vector3(player.posMoveTo.x, player.posMoveTo.y, player.pos.z);
		team.ball.speed = 0.02f;
		Call(play, "CalcPlayerStay", new INPUTDATA(), team, player, 16);
		Assert.Equal(30, player.nState);
		// 32 steps per eighth of a turn means 256 steps to a full turn.
		Assert.Equal(32, team.inputNext_[0].nDribbleAngle);	// a quarter of pi, the ball's way
		Near(Mathf.PI / 4, Mathf.Atan2(team.ballNext_[0].vec.y, team.ballNext_[0].vec.x));
		// 0.004375 / 0.5 × 2 = 0.0175.
		Near(0.004375f / 0.5f * 2f, (float)Call(play, "GetPlayerDSpeed", 0.004375f, 0f));	// a dribble touch on a ball at rest

		GameObject[] marker = Field<GameObject[]>(play, "m_planeCursorDribbleRv_");
		// With nNext at 3 the first two markers show, and with 1 none: one fewer than nNext.
		team.nNext = 3;
		Call(play, "DrawCursorDribble2", 0);
		Assert.True(marker[0].renderer.enabled && marker[1].renderer.enabled && !marker[2].renderer.enabled);
		team.nNext = 1;
		Call(play, "DrawCursorDribble2", 0);
		Assert.All(marker, m => Assert.False(m.renderer.enabled));
	}
}
