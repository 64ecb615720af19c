/*
 * Runs the mode state machine of the Play component. Update_mode asks CheckRestart for a next mode
 * while none is pending, picks a restart team, spot and delay, and stores them. Once the delay has
 * passed and the game is not paused, it commits the mode and resets the ball, selections,
 * formations, cursor, inputs and player states. CheckRestart reads ball position, goal entry,
 * keeper catches, advantage timers and time spent in the current mode, and returns a mode number
 * or -1. m_nModeNext is the shared pending flag: -1 means nothing is queued.
 */
using UnityEngine;
using System;

public partial class Play : MonoBehaviour {
	/// <summary>
	/// Works in two phases each frame. It queues a next mode with its restart data, then commits it
	/// in a later frame. CheckFoul runs only while the committed mode is PLAYON.
	/// </summary>
	void Update_mode() {
	Vector2 vec;
		// CheckRestart is asked only while nothing is queued, so a queued mode and its
		// m_timeRestart are not overwritten on later frames.
		if (m_nModeNext == -1) {
			m_nModeNext = CheckRestart();
			// A restart found while g_play.nTime is 2 is replaced by RONDO3 with a 2000 delay,
			// unless it is FR_R0 or FR_L1 or m_nPoint is 11. This uses up one of g_.nTry and sets
			// nTime to 9.
			if (m_nModeNext != -1 && g_play.nTime == 2 && m_nModeNext != (int)MODE.FR_R0 && m_nModeNext != (int)MODE.FR_L1 && m_nPoint != 11) {
				m_timeRestart = m_time + 2000;
				m_nModeNext = (int)MODE.RONDO3;
				if (g_play.nTime != 9) {
					g_.nTry--;
				}
				g_play.nTime = 9;
			}
			if (m_nModeNext != -1) {
				// Delay and spot are only set when leaving one of these modes. When leaving any
				// other mode, m_timeRestart and m_posRestart keep whatever values they already
				// hold.
				if (m_nMode == (int)MODE.PLAYON
				|| m_nMode == (int)MODE.GOAL_ 
				|| m_nMode == (int)MODE.GOAL2 
				|| m_nMode == (int)MODE.RONDO 
				|| m_nMode == (int)MODE.RONDO2 
				|| m_nMode == (int)MODE.RONDO3 
				|| m_nMode == (int)MODE.HALFTIME
				|| m_nMode == (int)MODE.HALFTIME2 
				|| m_nMode == (int)MODE.HALFTIME3) { 
					m_timeRestart = m_time;
					// Leaving a RONDO mode adds no delay. Leaving the others adds 1500, e.g.
					// m_time 10000 gives a commit once m_time passes 11500.
					if (m_nMode != (int)MODE.RONDO && m_nMode != (int)MODE.RONDO2 && m_nMode != (int)MODE.RONDO3) {
						m_timeRestart += 1500;
					}
					// m_nRestart is the team index that takes the restart. R modes, KI_C0, GOAL_,
					// HALFTIME and HALFTIME2 give team 0. L modes, KI_C1, GOAL2 and HALFTIME3 give
					// team 1.
					switch (m_nModeNext) {
					case (int)MODE.KO_R0:
						m_nRestart = 0;
						// KO spots sit on the x edge at ±g_ct.width/2 and keep the ball's current
						// y.
						m_posRestart = new Vector2(-g_ct.width / 2, m_ball.pos.y);
						break;
					case (int)MODE.KO_R1:
						m_nRestart = 0;
						m_posRestart = new Vector2(g_ct.width / 2, m_ball.pos.y);
						break;
					case (int)MODE.KO_L1:
						m_nRestart = 1;
						m_posRestart = new Vector2(g_ct.width / 2, m_ball.pos.y);
						break;
					case (int)MODE.KO_L0:
						m_nRestart = 1;
						m_posRestart = new Vector2(-g_ct.width / 2, m_ball.pos.y);
						break;
					case (int)MODE.GK_R0:
						m_nRestart = 0;
						// GK spots are the goal-area corners at x ±widthGoalArea/2. Team 0 uses
						// the +y end and team 1 mirrors it at -y.
						m_posRestart = new Vector2(-g_ct.widthGoalArea / 2, g_ct.height / 2 - g_ct.heightGoalArea);
						break;
					case (int)MODE.GK_R1:
						m_nRestart = 0;
						m_posRestart = new Vector2(g_ct.widthGoalArea / 2, g_ct.height / 2 - g_ct.heightGoalArea);
						break;
					case (int)MODE.GK_L1:
						m_nRestart = 1;
						m_posRestart = new Vector2(g_ct.widthGoalArea / 2, -(g_ct.height / 2 - g_ct.heightGoalArea));
						break;
					case (int)MODE.GK_L0:
						m_nRestart = 1;
						m_posRestart = new Vector2(-g_ct.widthGoalArea / 2, -(g_ct.height / 2 - g_ct.heightGoalArea));
						break;
					case (int)MODE.KI_R0:
						m_nRestart = 0;
						// KI spots are field corners moved 0.75 inward on both axes. Team 0 uses
						// the -y corners and team 1 the +y corners.
						m_posRestart = new Vector2(-g_ct.width / 2 + 0.75f, -g_ct.height / 2 + 0.75f);
						break;
					case (int)MODE.KI_R1:
						m_nRestart = 0;
						m_posRestart = new Vector2(g_ct.width / 2 - 0.75f, -g_ct.height / 2 + 0.75f);
						break;
					case (int)MODE.KI_L1:
						m_nRestart = 1;
						m_posRestart = new Vector2(g_ct.width / 2 - 0.75f, g_ct.height / 2 - 0.75f);
						break;
					case (int)MODE.KI_L0:
						m_nRestart = 1;
						m_posRestart = new Vector2(-g_ct.width / 2 + 0.75f, g_ct.height / 2 - 0.75f);
						break;
					case (int)MODE.KI_C0:
					case (int)MODE.GOAL_:
					case (int)MODE.HALFTIME:
					case (int)MODE.HALFTIME2:
						m_nRestart = 0;
						m_posRestart = new Vector2(0, 0);
						break;
					case (int)MODE.KI_C1:
					case (int)MODE.GOAL2:
					case (int)MODE.HALFTIME3:
						m_nRestart = 1;
						m_posRestart = new Vector2(0, 0);
						break;
					case (int)MODE.PK_R0:
						m_nRestart = 0;
						// PK spots lie on x = 0, lengthPenaltySpot in from the end line. Team 0's
						// spot is at -y and team 1's at +y.
						m_posRestart = new Vector2(0, -(g_ct.height / 2 - g_ct.lengthPenaltySpot));
						break;
					case (int)MODE.PK_L1:
						m_nRestart = 1;
						m_posRestart = new Vector2(0, g_ct.height / 2 - g_ct.lengthPenaltySpot);
						break;
					case (int)MODE.FR_R0:
						m_nRestart = 0;
						// Moves 4 units from the ball along the unit vector of GetAngle between
						// team 0's goal position and the ball. It then clamps the point into the
						// +y penalty area. For example, with height 100 and heightPenaltyArea 16,
						// y is forced into [34, 50].
						vec = GetUnitVector(GetAngle(GetGoalPos(0), (Vector2)m_ball.pos));
						m_posRestart = (Vector2)m_ball.pos + vec * 4;
						m_posRestart = new Vector2(Max(-g_ct.widthPenaltyArea / 2, Min(g_ct.widthPenaltyArea / 2, m_posRestart.x)), Min(g_ct.height / 2, Max(g_ct.height / 2 - g_ct.heightPenaltyArea, m_posRestart.y)));
						// Overrides the +1500 so the FR restart commits as soon as m_time moves
						// past the current value.
						m_timeRestart = m_time;
						break;
					case (int)MODE.FR_L1:
						m_nRestart = 1;
						vec = GetUnitVector(GetAngle(GetGoalPos(1), (Vector2)m_ball.pos));
						m_posRestart = (Vector2)m_ball.pos + vec * 4;
						// Same clamp mirrored for team 1: y is held between -height/2 and
						// -(height/2 - heightPenaltyArea).
						m_posRestart = new Vector2(Max(-g_ct.widthPenaltyArea / 2, Min(g_ct.widthPenaltyArea / 2, m_posRestart.x)), Max(-g_ct.height / 2, Min(-(g_ct.height / 2 - g_ct.heightPenaltyArea), m_posRestart.y)));
						m_timeRestart = m_time;
						break;
					}
				}
			}
		}
		// Commit phase. It needs a pending mode, a strictly passed restart time and g_.nPause at
		// 0; until then the queued mode waits.
		if (m_nModeNext != -1 && m_timeRestart < m_time && g_.nPause == 0) {
			m_nLastBallTouch = m_nRestart;
			// Switches on the outgoing mode. Leaving a HALFTIME mode while nTime is 1, 3 or 5
			// zeroes the play clock, added time and displayed time.
			switch (m_nMode) {
			case (int)MODE.KI_C0:
			case (int)MODE.KI_C1:
			case (int)MODE.FK_R0:
			case (int)MODE.FK_L1:
			case (int)MODE.GOAL_:
			case (int)MODE.GOAL2:
			case (int)MODE.RONDO:
			case (int)MODE.RONDO2:
				break;
			case (int)MODE.HALFTIME:
			case (int)MODE.HALFTIME2:
			case (int)MODE.HALFTIME3:
				switch (g_play.nTime) {
				case 1:
				case 3:
				case 5:
					m_timePlay = 0;
					m_timeAdditional = 0;
					m_nDispTime = 0;
					break;
				}
				break;
			}
			// m_nMode still holds the outgoing mode here, so this detects a real entry into
			// PLAYON.
			if (m_nMode != (int)MODE.PLAYON && m_nModeNext == (int)MODE.PLAYON) {
				ChangeCamera(m_nLook, g_.nLookAngle, 1500);
			}
			// m_timeChangeMode is the base for the timed transitions in CheckRestart, e.g. GOAL_
			// waits until m_timeChangeMode + 2000.
			m_nAdvantage = -1;
			m_nMode = m_nModeNext;
			m_nModeNext = -1;
			m_timeChangeMode = m_time;
			if (m_ball.nKick == -1) {
				m_ball.nKick = 0;
			}
			m_team_[0].nNext = 0;
			m_team_[1].nNext = 0;
			// Forces a full collection at each mode change. The second Collect reclaims objects
			// released by the finalizers that ran in between.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			// Switches on the new mode for score display, sound and score bookkeeping. HALFTIME
			// modes call DrawScore(2) at nTime 1, nothing at 3, and DrawScore(1) otherwise.
			switch (m_nMode) {
			case (int)MODE.GOAL_:
			case (int)MODE.GOAL2:
				break;
			case (int)MODE.HALFTIME:
			case (int)MODE.HALFTIME2:
			case (int)MODE.HALFTIME3:
				if (g_play.nTime == 1) {
					DrawScore(2);
				}
				else if (g_play.nTime == 3) {
				}
				else {
					DrawScore(1);
				}
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("13001015566", 0.15f);
				break;
			case (int)MODE.KI_C0:
			case (int)MODE.KI_C1:
				DrawScore(0);
				break;
			case (int)MODE.FK_R0:
			case (int)MODE.FK_L1:
				break;
			case (int)MODE.RONDO:
				// At nTime 4, nEndTime becomes 45 plus the displayed time capped at 45, e.g.
				// m_nDispTime 30 gives 75 and 50 gives 90.
				switch (g_play.nTime) {
				case 2:
					g_play.nTime = 3;
					break;
				case 4:
					g_play.nEndTime = 45 + Min(45, m_nDispTime);
					g_play.nTime = 9;
					break;
				}
				break;
			case (int)MODE.RONDO3:
			case (int)MODE.RONDO2:
				// While tries remain, it sets nTime 7 and picks music track nRondoScore/10 % 6 + 1
				// (score 70 gives 7 % 6 + 1 = 2). It reloads the stadium scene and returns,
				// skipping every reset below.
				if (g_.nTry > 0) {
					g_play.nTime = 7;
					SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("BoxyKu Future City Loop " + (g_.nRondoScore / 10 % 6  + 1), 1000, 1f);
					SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("scenePlay" + (g_.nStadium + 1), 0.5f, -1);
					return;
				}
				// With no tries left, a new best score is reported to Social with the callback
				// ignored. The score is then saved, best and last scores are updated, the music
				// fades, and the final score and popup are shown.
				if (g_.nTopRondoScore < g_.nRondoScore) {
					Social.ReportScore(g_.nRondoScore, "YOUR_LEADERBOARD_ID", success => {
					});
				}
				SetTodayRondoScore(g_.nRondoScore);
				SingletonMonoBehaviour<GameManager>.Instance.WriteRondoScore();
				g_.nTopRondoScore = Max(g_.nTopRondoScore, g_.nRondoScore);
				g_.nLastRondoScore = g_.nRondoScore;
				SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(4000);
				DrawScore(4);
				StartCoroutine("coSetPopUpMsg", false);
				break;
			}
			m_ballDummy.Clone(ref m_ball);
			// nCoach is the restarting team. Inv(nCoach) is used below for the team on the other
			// side of the restart.
			int nCoach = m_nRestart;
			int i;
			switch (m_nMode) {
			case (int)MODE.KO_R0:
			case (int)MODE.KO_L0:
				m_ball = new BALL();
				// Ball height comes from the player selected before the reselection on the next
				// line. Other restarts rest the ball at half its size.
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, m_player_[m_nRestart, m_team_[m_nRestart].nSel].param.height * 1.1f);
				m_team_[nCoach].nSel = GetNearPlayer(ref m_team_[nCoach], ref m_player_, m_posRestart, 9999);
				m_team_[nCoach].nFormation = 1;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(8, g_.nLookAngle, 1250);
				break;
			case (int)MODE.KO_R1:
			case (int)MODE.KO_L1:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, m_player_[m_nRestart, m_team_[m_nRestart].nSel].param.height * 1.1f);
				m_team_[nCoach].nSel = GetNearPlayer(ref m_team_[nCoach], ref m_player_, m_posRestart, 9999);
				m_team_[nCoach].nFormation = 1;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(9, g_.nLookAngle, 1250);
				break;
			case (int)MODE.GK_R0:
			case (int)MODE.GK_L0:
			case (int)MODE.FR_R0:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				m_team_[nCoach].nSel = m_nPlayerGk_[nCoach];
				m_team_[nCoach].nFormation = 1;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(10, g_.nLookAngle, 1250);
				break;
			case (int)MODE.GK_R1:
			case (int)MODE.GK_L1:
			case (int)MODE.FR_L1:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				m_team_[nCoach].nSel = m_nPlayerGk_[nCoach];
				m_team_[nCoach].nFormation = 1;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(11, g_.nLookAngle, 1250);
				break;
			case (int)MODE.KI_R0:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				// The corner kicker is index Min(count - 1, 3), e.g. 3 players gives index 2 and 6
				// gives index 3. KI_R0 and KI_L0 use formation 2, while R1 and L1 use 3.
				m_team_[nCoach].nSel = Min(m_nPlayerCount2_[nCoach] - 1, 3);
				m_team_[nCoach].nFormation = 2;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(12, g_.nLookAngle, 1250);
				break;
			case (int)MODE.KI_R1:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				m_team_[nCoach].nSel = Min(m_nPlayerCount2_[nCoach] - 1, 3);
				m_team_[nCoach].nFormation = 3;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(13, g_.nLookAngle, 1250);
				break;
			case (int)MODE.KI_L0:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				m_team_[nCoach].nSel = Min(m_nPlayerCount2_[nCoach] - 1, 3);
				m_team_[nCoach].nFormation = 2;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(12, g_.nLookAngle, 1250);
				break;
			case (int)MODE.KI_L1:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				m_team_[nCoach].nSel = Min(m_nPlayerCount2_[nCoach] - 1, 3);
				m_team_[nCoach].nFormation = 3;
				m_team_[Inv(nCoach)].nFormation = 0;
				ChangeCamera(13, g_.nLookAngle, 1250);
				break;
			case (int)MODE.GOAL_:
				// The goal counter credited is that of Inv(nCoach), not of the restarting team.
				g_play.nGoal_[Inv(nCoach)]++;
				DrawScore(0);
				ChangeCamera(22, g_.nLookAngle, 2500);
				break;
			case (int)MODE.HALFTIME:
			case (int)MODE.HALFTIME2:
				if (m_nMode == (int)MODE.HALFTIME2) {
					m_ball = new BALL();
					m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				}
				m_team_[0].nSel = 0;
				m_team_[1].nSel = 0;
				m_team_[0].nFormation = 1;
				// The opponent's formation depends on the stadium: 0 for stadium index 0 or below,
				// 1 otherwise.
				if (g_.nStadium <= 0) {
					m_team_[1].nFormation = 0;
				}
				else {
					m_team_[1].nFormation = 1;
				}
				ChangeCamera(14, g_.nLookAngle, 1250);
				break;
			case (int)MODE.GOAL2:
				g_play.nGoal_[Inv(nCoach)]++;
				DrawScore(0);
				ChangeCamera(23, g_.nLookAngle, 2500);
				break;
			case (int)MODE.HALFTIME3:
				if (m_nMode == (int)MODE.HALFTIME3) {
					m_ball = new BALL();
					m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				}
				m_team_[0].nSel = 0;
				m_team_[1].nSel = 0;
				if (g_.nStadium <= 0) {
					m_team_[0].nFormation = 0;
				}
				else {
					m_team_[0].nFormation = 1;
				}
				m_team_[1].nFormation = 1;
				ChangeCamera(15, g_.nLookAngle, 1250);
				break;
			case (int)MODE.KI_C0:
				m_team_[0].nFormation = 1;
				if (g_.nStadium <= 0) {
					m_team_[1].nFormation = 0;
				}
				else {
					m_team_[1].nFormation = 1;
				}
				ChangeCamera(14, g_.nLookAngle, 1250);
				break;
			case (int)MODE.KI_C1:
				if (g_.nStadium <= 0) {
					m_team_[0].nFormation = 0;
				}
				else {
					m_team_[0].nFormation = 1;
				}
				m_team_[1].nFormation = 1;
				ChangeCamera(15, g_.nLookAngle, 1250);
				break;
			case (int)MODE.FK_R0:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				// The free kicker is nKickerPlayer as it stood before this mode. The foul count is
				// raised only for m_nFoul 0, not for offside restarts.
				m_team_[0].nSel = m_team_[0].nKickerPlayer;
				m_team_[0].nFormation = 0;
				m_team_[1].nFormation = 0;
				ChangeCamera(16, g_.nLookAngle, 1250);
				if (m_nFoul == 0) {
					g_play.nFoul_[1]++;
				}
				break;
			case (int)MODE.PK_R0:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				m_team_[0].nSel = 0;
				m_team_[0].nFormation = 0;
				m_team_[1].nSel = m_nPlayerGk_[1];
				m_team_[1].nFormation = 0;
				ChangeCamera(18, g_.nLookAngle, 1250);
				if (m_nFoul == 0) {
					g_play.nFoul_[1]++;
				}
				break;
			case (int)MODE.FK_L1:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				// On the +y half with more than 5 players, team 1 uses its index Min(count - 1,
				// 3). Otherwise it uses the player nearest the spot.
				if (m_posRestart.y > 0 && m_nPlayerCount2_[1] > 5) {
					m_team_[1].nSel = Min(m_nPlayerCount2_[1] - 1, 3);
				}
				else {
					m_team_[1].nSel = GetNearPlayer(ref m_team_[1], ref m_player_, m_posRestart, 9999);
				}
				m_team_[0].nFormation = 0;
				m_team_[1].nFormation = 0;
				ChangeCamera(17, g_.nLookAngle, 1250);
				if (m_nFoul == 0) {
					g_play.nFoul_[0]++;
				}
				break;
			case (int)MODE.PK_L1:
				m_ball = new BALL();
				m_ball.pos = new Vector3(m_posRestart.x, m_posRestart.y, g_base.fBallSize / 2);
				m_team_[0].nSel = m_nPlayerGk_[0];
				m_team_[0].nFormation = 0;
				m_team_[1].nSel = 0;
				m_team_[1].nFormation = 0;
				ChangeCamera(19, g_.nLookAngle, 1250);
				if (m_nFoul == 0) {
					g_play.nFoul_[0]++;
				}
				break;
			case (int)MODE.RONDO2:
			case (int)MODE.RONDO3:
				m_ball = new BALL();
				m_ball.pos = new Vector3(0, 0, g_base.fBallSize / 2);
				// Under WIPE operation the cursor is left where it is, as in the cursor update
				// further down.
				if (g_.nOperation != (int)OPERATION.WIPE) {
					m_posCursor = (Vector2)m_ball.pos;
				}
				ChangeCamera(27, g_.nLookAngle, 4000);
				break;
			case (int)MODE.RONDO:
				break;
			}
			// KO and FR restarts mark the restarting team as holding the ball and stop it. Every
			// other mode clears both teams' holding flags.
			switch (m_nMode) {
			case (int)MODE.KO_R0:
			case (int)MODE.KO_R1:
			case (int)MODE.KO_L1:
			case (int)MODE.KO_L0:
			case (int)MODE.FR_R0:
			case (int)MODE.FR_L1:
				m_team_[nCoach].bCatching = true;
				m_ball.speed = 0;
				break;
			default:
				m_team_[0].bCatching = false;
				m_team_[1].bCatching = false;
				break;
			}
			// Sets the cursor target per restart. KI goes two thirds of the way from the spot
			// toward Inv(nCoach)'s goal position. FK goes one third of their sum inside IsArea and
			// halfway otherwise. PK goes 1.1 times that goal position.
			vec = new Vector2();
			switch (m_nMode) {
			case (int)MODE.KI_R1:
			case (int)MODE.KI_L1:
			case (int)MODE.KI_R0:
			case (int)MODE.KI_L0:
				vec = (m_posRestart + GetGoalPos(Inv(nCoach)) * 2) / 3;
				break;
			case (int)MODE.GK_R0:
			case (int)MODE.GK_R1:
			case (int)MODE.GK_L1:
			case (int)MODE.GK_L0:
			case (int)MODE.FR_R0:
			case (int)MODE.FR_L1:
				vec = GetGoalPos(nCoach) * 0.2f;
				break;
			case (int)MODE.KO_R0:
			case (int)MODE.KO_L0:
				vec = new Vector2(-5, m_ball.pos.y);
				break;
			case (int)MODE.KO_R1:
			case (int)MODE.KO_L1:
				vec = new Vector2(5, m_ball.pos.y);
				break;
			case (int)MODE.KI_C0:
			case (int)MODE.KI_C1:
				vec = GetGoalPos(Inv(nCoach)) * 0.2f;
				break;
			case (int)MODE.FK_R0:
			case (int)MODE.FK_L1:
				if (IsArea(nCoach, m_posRestart)) {
					vec = (m_posRestart + GetGoalPos(Inv(nCoach))) / 3;
				}
				else {
					vec = (m_posRestart + GetGoalPos(Inv(nCoach))) / 2;
				}
				break;
			case (int)MODE.PK_R0:
			case (int)MODE.PK_L1:
				vec = GetGoalPos(Inv(nCoach)) * 1.1f;
				break;
			}
			// A zero vector means no target, so modes without a case leave the cursor unchanged.
			// Casting to int truncates toward zero, e.g. 12.7 gives 12 and -3.6 gives -3.
			if (vec != default(Vector2)) {
				if (nCoach != 0 || g_.nOperation != (int)OPERATION.WIPE) {
					m_posCursor.x = (int)vec.x;
					m_posCursor.y = (int)vec.y;
					m_posLookCursor = m_posCursor;
					ChangeCamera(m_nLook, g_.nLookAngle, 1500);
				}
			}
			m_nLastBallTouch = nCoach;
			m_timeLastBallTouch = m_time;
			m_nLastBallTouchPlayer = m_team_[nCoach].nSel;
			if (m_nLastBallTouch == 0) {
				// The four saved last-touch slots are cleared only when team 0 takes the restart.
				for (i = 0; i < 4; i++) {
					m_nLastBallTouchPlayerSv_[i] = 0;
				}
			}
			m_nFoul = -1;
			for (i = 0; i < m_nPlayerCount2_[0]; i++) {
				// A team 0 player in SET_POINT keeps that state while m_nClicking is nonzero.
				// Every player loses sub-state 1, which CheckOffside sets, and returns to
				// animation motion 0.
				if (m_player_[0, i].nState != (int)ACTION.SET_POINT || m_nClicking == 0) {
					m_player_[0, i].nState = 0;
				}
				m_player_[0, i].bStateSub_[1] = false;
				m_player_[0, i].timeAnimBegin = 0;
				m_player_[0, i].nAnimMotion = 0;
				SetAnimTrack(0, i, m_player_[0, i].nAnimMotion);
			}
			// Inputs restart from the new cursor so the first input after the restart begins at
			// the target just set.
			m_input_[0].nState = 0;
			m_input_[0].nMSpeed = 0;
			m_input_[0].nX = (int)m_posCursor.x;
			m_input_[0].nY = (int)m_posCursor.y;
			m_team_[0].bDribbleAuto = false;
			for (i = 0; i < m_nPlayerCount2_[1]; i++) {
				m_player_[1, i].nState = 0;
				m_player_[1, i].bStateSub_[1] = false;
				m_player_[1, i].timeAnimBegin = 0;
				m_player_[1, i].nAnimMotion = 0;
				SetAnimTrack(1, i, m_player_[1, i].nAnimMotion);
			}
			m_input_[1].nState = 0;
			m_input_[1].nMSpeed = 0;
			m_input_[1].nX = (int)m_posCursor.x;
			m_input_[1].nY = (int)m_posCursor.y;
			m_team_[1].bDribbleAuto = false;
			m_team_[nCoach].nKickerPlayer = m_team_[nCoach].nSel;
			m_team_[Inv(nCoach)].nKickerPlayer = -1;
			// m_bQuick is only ever set here, never cleared. It is set for set pieces whose
			// selected player stands more than 20 from the ball.
			if (GetLength(m_ball.pos, m_player_[nCoach, m_team_[nCoach].nSel].pos) > 20) {
				switch (m_nMode) {
				case (int)MODE.KI_R0:
				case (int)MODE.KI_R1:
				case (int)MODE.KI_L1:
				case (int)MODE.KI_L0:
				case (int)MODE.KO_R0:
				case (int)MODE.KO_R1:
				case (int)MODE.KO_L1:
				case (int)MODE.KO_L0:
				case (int)MODE.FK_R0:
				case (int)MODE.FK_L1:
				case (int)MODE.GK_R0:
				case (int)MODE.GK_R1:
				case (int)MODE.GK_L1:
				case (int)MODE.GK_L0:
				case (int)MODE.PK_R0:
				case (int)MODE.PK_L1:
					m_bQuick = true;
					break;
				}
			}
			// RONDO modes put every player not in GIVEUP into state 25 and give neither team a
			// kicker.
			if (m_nMode == (int)MODE.RONDO || m_nMode == (int)MODE.RONDO2 || m_nMode == (int)MODE.RONDO3) {
				for (i = 0; i < m_nPlayerCount2_[0]; i++) {
					if (m_player_[0, i].nState != (int)ACTION.GIVEUP) {
						m_player_[0, i].nState = 25;
					}
					m_team_[0].nKickerPlayer = -1;
				}
				for (i = 0; i < m_nPlayerCount2_[1]; i++) {
					if (m_player_[1, i].nState != (int)ACTION.GIVEUP) {
						m_player_[1, i].nState = 25;
					}
					m_team_[1].nKickerPlayer = -1;
				}
			}
			else if (m_nMode == (int)MODE.KI_C0) {
				// Clears the 16 saved cursor slots, setting the second set to (0, 16).
				for (i = 0; i < 16; i++) {
					m_posCursorSv_[i] = new Vector2();
					m_posCursorSv2_[i] = new Vector2(0, 16);
				}
			}
			else if (m_nMode == (int)MODE.KI_C1) {
				for (i = 0; i < 16; i++) {
					m_posCursorSv_[i] = new Vector2();
					m_posCursorSv2_[i] = new Vector2(0, 16);
				}
			}
			// Committing FR_L1 at once queues RONDO3 to follow 3000 later. A try is used only if
			// nTime is not already 9.
			if (m_nMode == (int)MODE.FR_L1) {
				m_timeRestart = m_time + 3000;
				m_nModeNext = (int)MODE.RONDO3;
				if (g_play.nTime != 9) {
					g_.nTry--;
				}
				g_play.nTime = 9;
			}
		}
		if (m_nMode == (int)MODE.PLAYON) {
			CheckFoul();
		}
	}
	/// <summary>
	/// Flags each player of team n who stands on the same side of y = 0 as the opponents'
	/// fOffsideLine but farther out, and records their position. For example, with line -30, y -35
	/// is flagged and y -25 is not. A line of 0 flags nobody. Returns whether any player was
	/// flagged.
	/// </summary>
	bool CheckOffside(int n) {
	int i;
	bool bFlag = false;
		for (i = 0; i < m_nPlayerCount2_[n]; i++) {
			if ((m_team_[Inv(n)].fOffsideLine < 0 && m_player_[n, i].pos.y < 0) || m_team_[Inv(n)].fOffsideLine > 0 && m_player_[n, i].pos.y > 0) {
				if (Mathf.Abs(m_team_[Inv(n)].fOffsideLine) < Mathf.Abs(m_player_[n, i].pos.y)) {
					m_player_[n, i].bStateSub_[1] = true;
					m_posOffside_[n, i] = (Vector2)m_player_[n, i].pos;
					bFlag = true;
					continue;
				}
			}
			m_player_[n, i].bStateSub_[1] = false;
		}
		return bFlag;
	}
	/// <summary>
	/// Checks each team's selected player in SLIDE or SCORCH, on motion 20 or 35 and more than 250
	/// after timeAnimKick. It takes the nearest opponent within 0.75 of a point half the player's
	/// vec ahead. If that opponent has no lean yet, it gets half its jump1, a lean direction from
	/// the difference in movement, and a lean rate of 0.1875 degrees in radians.
	/// </summary>
	void CheckFoul() {
	int i, kicker;
		for (i = 0; i < 2; i++) {
			kicker = m_team_[i].nSel;
			if (m_player_[i, kicker].nState == (int)ACTION.SLIDE || m_player_[i, kicker].nState == (int)ACTION.SCORCH) {
				if (m_player_[i, kicker].nAnimMotion == 20 || m_player_[i, kicker].nAnimMotion == 35) {
					if (m_player_[i, kicker].timeAnimKick + 250 < m_time) {
						int nReceiver = GetNearPlayer(ref m_team_[Inv(i)], ref m_player_, (Vector2)m_player_[i, kicker].pos + m_player_[i, kicker].vec * 0.5f, 0.75f);
						if (nReceiver != -1) {
							if (m_player_[Inv(i), nReceiver].angleLean == 0) {
								m_player_[Inv(i), nReceiver].jump = m_player_[Inv(i), nReceiver].param.jump1 / 2;
								m_player_[Inv(i), nReceiver].timeSliding = 0;
								m_player_[Inv(i), nReceiver].vecLean = GetUnitVector(GetAngle(m_player_[Inv(i), nReceiver].move - m_player_[i, kicker].move));
								m_player_[Inv(i), nReceiver].angleLeanMove = 0.1875f / 180 * Mathf.PI;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns the mode to queue, or -1. Within the PLAYON block, later checks overwrite earlier
	/// ones, so a keeper catch overrides a ball leaving, and the advantage logic overrides both.
	/// </summary>
	int CheckRestart() {
		// restart
	int i, nFlagR = -1;
	bool[] bFoul_ = new bool[2];
		nFlagR = -1;
		if (m_nMode == (int)MODE.PLAYON) {
			// m_nPoint 11 marks that a point was scored. The ball checks stay off until it
			// changes.
			if (m_nPoint != 11) {
				// Exit through the x bounds counts only while the ball is moving outward past
				// m_widthWarmup/2 plus half a ball.
				if (m_ball.vec.x < 0 && m_ball.pos.x < -m_widthWarmup / 2 - g_base.fBallSize / 2) {
					nFlagR = (int)MODE.RONDO3;
				}
				else if (m_ball.vec.x > 0 && m_ball.pos.x > m_widthWarmup / 2 + g_base.fBallSize / 2) {
					nFlagR = (int)MODE.RONDO3;
				}
				if (m_ball.nInGoal_[1] == 1) {
					g_.nRondoScore += 10;
					g_play.nTime = 3;
					DrawScore(0);
					m_timeSuccess = m_time;
					// Adds 1500 to the success time on multiples of 120 and 1000 on other
					// multiples of 30. Every multiple of 30 then adds 1500 more and queues GOAL2:
					// score 30 waits 2500, 120 waits 3000, and 40 waits nothing and stays in play.
					if (g_.nRondoScore % 120 == 0) {
						m_timeSuccess += 1500;
					}
					else if (g_.nRondoScore % 30 == 0) {
						m_timeSuccess += 1000;
					}
					m_nPoint = 11;
					m_nPointPlayer = m_team_[0].nSel;
					m_timePoint = m_time;
					if (!m_player_[1, m_nPlayerGk_[1]].bStateSub_[11]) {
						m_player_[1, m_nPlayerGk_[1]].nState = (int)ACTION.MISS;
					}
					StartCoroutine("coShowClearText");
					if (g_.nRondoScore % 30 == 0) {
						nFlagR = (int)MODE.GOAL2;
						m_timeSuccess += 1500;
					}
				}
				else if (m_ball.pos.y < -g_ct.height / 2 - g_base.fBallSize / 2) {
					nFlagR = (int)MODE.RONDO3;
				}
				else if (m_ball.pos.y > -g_ct.height / 2 + m_heightWarmup + g_base.fBallSize / 2) {
					nFlagR = (int)MODE.RONDO3;
				}
				// Team 1's keeper catching inside its own penalty area queues FR_L1, unless team 1
				// touched the ball last.
				if (m_player_[1, m_nPlayerGk_[1]].nState == (int)ACTION.CATCH || m_player_[1, m_nPlayerGk_[1]].nState == (int)ACTION.FINISH_CATCH) {
					if (IsPenaltyArea(1, (Vector2)m_ball.pos, 0) && m_nLastBallTouch != 1) {
						m_team_[1].bCatching = true;
						m_ball.speed = 0;
						if (m_nMode == (int)MODE.PLAYON) {
							nFlagR = (int)MODE.FR_L1; 
						}
					}
				}
			}
			if (m_nAdvantage != -1) {
				int j = m_nAdvantage;
				int kicker = m_team_[j].nSel;
				// Advantage ends early when the favoured team's selected player gains possession
				// without sub-state 2.
				if (!m_player_[j, kicker].bStateSub_[2]) {
					if (m_player_[j, kicker].nState == (int)ACTION.CATCH || 
					    m_player_[j, kicker].nState == (int)ACTION.FINISH_CATCH || 
					    m_player_[j, kicker].nState == (int)ACTION.CLEAR || 
					    m_player_[j, kicker].nState == (int)ACTION.SUCCESS_KEEP) {
						m_nAdvantage = -1;
					}
				}
			}
			if (m_nAdvantage != -1) {
				// With m_nFoul 0, a restart won by team 0 (R modes, GOAL2, FR_R0) or by team 1 (L
				// modes, GOAL_, FR_L1) is noted against that team.
				if (nFlagR != -1 && m_nFoul == 0) {
					switch (nFlagR) {
					case (int)MODE.KI_R0:
					case (int)MODE.KI_R1:
					case (int)MODE.KO_R0:
					case (int)MODE.KO_R1:
					case (int)MODE.GK_R0:
					case (int)MODE.GK_R1:
					case (int)MODE.GOAL2:
					case (int)MODE.FR_R0:
						bFoul_[0] = true;
						break;
					case (int)MODE.KI_L0:
					case (int)MODE.KI_L1:
					case (int)MODE.KO_L0:
					case (int)MODE.KO_L1:
					case (int)MODE.GK_L0:
					case (int)MODE.GK_L1:
					case (int)MODE.GOAL_:
					case (int)MODE.FR_L1:
						bFoul_[1] = true;
						break;
					}
				}
				// i is the team opposite m_nAdvantage. Its possession or a noted restart ends
				// advantage. With m_nFoul 0 it becomes a PK if m_posRestart is in i's penalty
				// area, else a FK; team 0 gives the L1 modes and team 1 the R0 modes.
				i = Inv(m_nAdvantage);
				int kicker = m_team_[i].nSel;
				if (m_player_[i, kicker].nState == (int)ACTION.CATCH || 
				    m_player_[i, kicker].nState == (int)ACTION.FINISH_CATCH || 
				    m_player_[i, kicker].nState == (int)ACTION.CLEAR || 
				    m_player_[i, kicker].nState == (int)ACTION.SUCCESS_KEEP || bFoul_[i]) {
					if (m_nFoul == 0) {
						m_timeRestart = m_time + 500;
						if (IsPenaltyArea(i, m_posRestart, 0)) {
							if (i == 0) {
								nFlagR = (int)MODE.PK_L1;
								m_posRestart = new Vector2(0, g_ct.height / 2 - g_ct.lengthPenaltySpot);
							}
							else {
								nFlagR = (int)MODE.PK_R0;
								m_posRestart = new Vector2(0, -(g_ct.height / 2 - g_ct.lengthPenaltySpot));
							}
						}
						else {
							if (i == 0) {
								nFlagR = (int)MODE.FK_L1;
							}
							else {
								nFlagR = (int)MODE.FK_R0;
							}
						}
						m_nAdvantage = -1;
					}
					else if (m_nFoul == 1 && m_player_[i, kicker].bStateSub_[1]) {
						m_timeRestart = m_time + 500;
						m_posRestart = m_posOffside_[i, kicker];
						if (i == 0) {
							nFlagR = (int)MODE.FK_L1;
						}
						else {
							nFlagR = (int)MODE.FK_R0;
						}
						m_nAdvantage = -1;
					}
				}
				// When advantage time runs out, the same foul restart is chosen if m_nFoul is 0,
				// and advantage is cleared in either case.
				if (m_timeAdvantage < m_time) {
					if (m_nFoul == 0) {
						m_timeRestart = m_time + 500;
						if (IsPenaltyArea(i, m_posRestart, 0)) {
							if (i == 0) {
								nFlagR = (int)MODE.PK_L1;
								m_posRestart = new Vector2(0, g_ct.height / 2 - g_ct.lengthPenaltySpot);
							}
							else {
								nFlagR = (int)MODE.PK_R0;
								m_posRestart = new Vector2(0, -(g_ct.height / 2 - g_ct.lengthPenaltySpot));
							}
						}
						else {
							if (i == 0) {
								nFlagR = (int)MODE.FK_L1;
							}
							else {
								nFlagR = (int)MODE.FK_R0;
							}
						}
					}
					m_nAdvantage = -1;
				}
			}
		}
			// This switch runs for every mode, not only PLAYON. It handles transitions driven by
			// time spent in the current mode.
			switch (m_nMode) {
			case (int)MODE.GOAL_:
				if (m_timeChangeMode + 2000 < m_time) {
					// Team 1 ending the round needs more than 1 goal before round 5 and more than
					// 2 from then on.
					if (g_play.nGoal_[1] > (g_.nRound < 5 ? 1 : 2)) {
						nFlagR = (int)MODE.RONDO3;
						if (g_play.nTime >= 4) {
							g_play.nEndTime = 45 + Min(45, m_nDispTime);
						}
						else {
							g_play.nEndTime = Min(45, m_nDispTime);
						}
						g_play.nTime = 9;
					}
					else {
						nFlagR = (int)MODE.HALFTIME2;
						// bgm is 1, 3 or 5, and the track alternates with the parity of total
						// goals plus next. For example, nScore 40 gives bgm 3, and 1 goal with
						// nTime 3 gives (1 + 1) % 2 = 0, so track 3.
						int bgm = g_.nScore / 10 % 3 * 2 + 1;
						int index = g_play.nGoal_[0] + g_play.nGoal_[1];
						int next = g_play.nTime == 3 || g_play.nTime == 4 ? 1 : 0;
						SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("BoxyKu Future City Loop " + (bgm + (index + next) % 2), 2000, 0.75f);
					}
				}
				break;
			case (int)MODE.GOAL2:
				
				break;
			case (int)MODE.HALFTIME:
				// HALFTIME moves on as soon as m_time passes the change time, normally on the next
				// frame.
				if (m_timeChangeMode < m_time) {
					nFlagR = (int)MODE.HALFTIME2;
				}
				break;
			case (int)MODE.HALFTIME2:
				// HALFTIME2 waits 500 and HALFTIME3 waits 2000, both also needing CheckKickoff.
				if (CheckKickoff() && m_timeChangeMode + 500 < m_time) {
					nFlagR = (int)MODE.KI_C0;
				}
				break;
			case (int)MODE.HALFTIME3:
				if (CheckKickoff() && m_timeChangeMode + 2000 < m_time) {
					nFlagR = (int)MODE.KI_C1;
				}
				break;
			case (int)MODE.RONDO:
			case (int)MODE.RONDO2:
				// RONDO with nTime 3 advances to RONDO2 after 4000. With nTime 9, either RONDO
				// mode ends in RONDO3 after 4000.
				if (m_nMode == (int)MODE.RONDO && g_play.nTime == 3 && m_timeChangeMode + 4000 < m_time) {
					nFlagR = (int)MODE.RONDO2;
				}
				if (g_play.nTime == 9) {
					if (m_timeChangeMode + 4000 < m_time) {
						nFlagR = (int)MODE.RONDO3;
					}
				}
				else {
					// m_bClosing keeps the config write and scene load from repeating on the
					// frames before the scene changes.
					if (IsZonePos() && !m_bClosing) {
						SingletonMonoBehaviour<GameManager>.Instance.WriteConfig();
						g_play.nTime = 3;
						SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("scenePlay" + (g_.nStadium + 1), 0.5f, 0);
						m_bClosing = true;
					}
				}
				break;
		}
		return nFlagR;
	}
	void LateUpdate_mode() {
	}
	/// <summary>
	/// Kickoff readiness is the same test as IsZonePos.
	/// </summary>
	bool CheckKickoff() {
		return IsZonePos();
	}
	/// <summary>
	/// Enters PLAYON directly without going through m_nModeNext, m_timeRestart or the resets in
	/// Update_mode. Camera views above 3 are swapped for the configured L or V view over 2500.
	/// </summary>
	void SetModePlayon(int n) {
		if (m_nMode == (int)MODE.PLAYON) {
			return;
		}
		m_nMode = (int)MODE.PLAYON;
		m_timeChangeMode = m_time;
		if (m_nLook > 3) {
			if (g_.nLookAngle == 1) {
				ChangeCamera(g_.nLookL, g_.nLookAngle, 2500);
			}else {
				ChangeCamera(g_.nLookV, g_.nLookAngle, 2500);
			}
		}
	}
}
