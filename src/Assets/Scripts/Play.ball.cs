/*
 * Runs the computer side's choices around a moving ball, the scores used to rate shots, passes and
 * dribbles, and the per-frame ball physics with its wall and marker collisions. Choosing who
 * answers a kicked ball takes three calls in order. GetAiValueKickedBegin resets m_ai,
 * GetAiValueKicked runs once per player and keeps the lowest required running speed, and
 * GetAiValueKickedEnd turns that pick into an INPUTDATA command. Ball flight time
 * (GetIndexBallMove) feeds the intercept and pass estimates. Update_ball steps m_ball through
 * CalcBall, whose collision routines set m_nBallCollide. It then saves the result in m_ballSv,
 * which the marker checks read on the next frame as the previous position.
 */
using UnityEngine;

public partial class Play : MonoBehaviour {
	/// <summary>
	/// Lower fSuccess is better, so 9999 lets the first player rated by GetAiValueKicked replace
	/// it.
	/// </summary>
	private void GetAiValueKickedBegin(int n) {
		m_ai.fSuccess = 9999.0f;
	}
	private void GetAiValueKicked(int n, int i) {
		Vector2 pos;
		if (m_player_[n, i].bStateSub_[11] == true) {
			return;
		}
		if (m_player_[n, i].bStateSub_[8] == true) {
			return;
		}
		int sec; float success; float length, length1, speed;
		// GetInterceptPosAndIndex
		GetInterceptPosAndIndex(out sec, out pos, ref m_ball, n, m_player_[n, i].pos, g_base.speedRun2, m_player_[n, i].move, 0);
		// length1 is the ball's distance to where the opponent's selected player is heading, and
		// length is how far that opponent still has to go.
		length1 = GetLength(m_ball.pos, m_player_[Inv(n), m_team_[Inv(n)].nSel].posMoveTo);
		length = GetLength(m_player_[Inv(n), m_team_[Inv(n)].nSel].pos, m_player_[Inv(n), m_team_[Inv(n)].nSel].posMoveTo);
		// The player is dropped when the opponent's target is more than 2 units nearer the ball
		// than our meet point and the opponent needs less than speedRun to get there in the ball's
		// travel time. This is skipped when nKick is 2.
		if (length1 + 2.0f < GetLength(m_ball.pos, pos) && length / Max(0.001f, GetIndexBallMove(length1, m_ball.speed, 0)) < g_base.speedRun && m_ball.nKick != 2) {
			return;
		}
		length = GetLength(m_player_[n, i].pos, pos);
		// Speed needed after a 0.75 reach allowance, per tick left until the meet: 5.75 away with
		// sec 10 ticks past m_time gives 0.5.
		speed = Max(0, length - 0.75f) / (sec - m_time);
		// Position 3 players count as twice as quick when nKick is 2 and half as quick otherwise.
		if (m_ball.nKick == 2 && m_player_[n, i].nPosition == 3) {
			speed /= 2;
		}
		if (m_ball.nKick != 2 && m_player_[n, i].nPosition == 3) {
			speed *= 2;
		}
		success = speed;
		// Strict comparison, so on a tie the player rated first keeps the pick.
		if (m_ai.fSuccess > success) {
			m_ai.fSuccess = success;
			m_ai.nPlayer = i;
			m_ai.nVAngle = 0;
			m_ai.pos = pos;
		}
	}
	/// <summary>
	/// Returns -1 when no command is issued and 0 otherwise; input is written only when bKick stays
	/// true.
	/// </summary>
	private int GetAiValueKickedEnd(ref INPUTDATA input, int n) {
		Vector2 pos; float angle, angle2, length;
		int nPlayer; int sec;
		bool bKick;
		pos = GetBallStopPos(ref m_ball);
		// If the ball will stop within 7.5 of GetGoalPos(n), the player nearest that point takes
		// over whenever the pick needs more than a quarter of speedRun, with its own meet point.
		// Elsewhere, a pick needing over twice speedRun issues nothing.
		if (GetLength(GetGoalPos(n), pos) < 7.5f) {
			nPlayer = GetNearPlayer(ref m_team_[n], ref m_player_, GetGoalPos(n), 9999.0f);
			if (m_ai.nPlayer != nPlayer && m_ai.fSuccess > g_base.speedRun / 4.0f) {
				Vector2 pos1;
				GetInterceptPosAndIndex(out sec, out pos1, ref m_ball, n, m_player_[n, nPlayer].pos, g_base.speedRun2, m_player_[n, nPlayer].move, 0);
				m_ai.nPlayer = nPlayer;
				m_ai.nVAngle = 0;
				m_ai.pos = pos1;
			}
		} else if (m_ai.fSuccess > g_base.speedRun * 2f) {
			return -1;
		}
		bKick = true;
		// For nKick 2, pos and length come from GetLength on the goalkeeper and the ball's path to
		// its stop point. No command follows if length is under 0.5 or the cursor direction is
		// more than 90 degrees from pos.
		if (m_ball.nKick == 2) {
			length = GetLength(out pos, m_player_[n, m_nPlayerGk_[n]].pos, m_ball.pos, GetBallStopPos(ref m_ball), false);
			angle = GetAngle(m_player_[n, m_nPlayerGk_[n]].pos, pos);
			angle2 = GetAngle(m_player_[n, m_nPlayerGk_[n]].pos, m_posCursor);
			if (length < 0.5f || Mathf.Abs(GetCalcAngle(angle - angle2)) > Mathf.PI / 2f) {
				bKick = false;
			}
		}
		if (bKick == true) {
			// The target lies 10 units from the player toward m_ai.pos, so only the direction
			// carries the meet point.
			pos = (Vector2) m_player_[n, m_ai.nPlayer].pos + GetUnitVector(GetAngle(m_player_[n, m_ai.nPlayer].pos, m_ai.pos)) * 10f;
			input.nX = (int) pos.x;
			input.nY = (int) pos.y;
			input.nState = 1;
			input.nDribbleAngle = (int) (GetAngle(m_player_[n, m_ai.nPlayer].pos, pos) * 40.743664f);
			input.nVAngle = 0;
			// With the target about 10 away, 10 / 2.5 gives a speed step of about 4, inside the
			// 1..15 clamp.
			input.nSpeed = Max(1, Min(15, (int) (GetLength(m_player_[n, m_ai.nPlayer].pos, pos) / 2.5f)));
			input.nPlayer = m_ai.nPlayer;
			// Clears automatic catch and dribble so the issued command stands, and marks the team
			// with nComPlay 1.
			m_team_[n].nCatchAuto = - 1;
			m_team_[n].bDribbleAuto = false;
			m_team_[n].nComPlay = 1;
		}
		return 0;
	}
	/// <summary>
	/// Random.Range with ints excludes 4, so 3 calls in 4 return -1 at once. Otherwise the method
	/// may send one teammate on a RUN and return 0.
	/// </summary>
	private int GetAiValueRunEnd(ref INPUTDATA input, int n) {
		if (Random.Range(0, 4) != 0) {
			return -1;
		}
		int i, nPlayer, nPlayer0, nPlayer1;
		Vector2 pos0, pos1;
		bool bRun = false;
		pos0 = new Vector2();
		pos1 = new Vector2();
		nPlayer1 = -1;
		// Ball right of 12*height/104 and below the y threshold: probe the right touchline at the
		// selected player's y plus 10, 15, 20 and 25.
		if (m_ball.pos.x > 12f * g_ct.height / 104f && m_ball.pos.y < Max(0f, g_ct.height / 2f - 35f * g_ct.height / 104f)) {
			for (i = 10; i < 30; i += 5) {
				pos0 = new Vector2(g_ct.width / 2f, m_player_[n, m_team_[n].nSel].pos.y + i);
				nPlayer = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
				nPlayer0 = GetNearPlayer(ref m_team_[Inv(n)], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
				nPlayer1 = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 9999.0f);
				pos1 = m_player_[n, nPlayer1].pos;
				// A probe qualifies when no teammate and no opponent is within 7.5*height/104 of
				// it, and the nearest teammate at any range is not the selected player and lies
				// behind the probe, so the run goes forward.
				if (nPlayer == -1 && nPlayer0 == -1 && nPlayer1 != m_team_[n].nSel && pos0.y > pos1.y) {
					bRun = true;
					break;
				}
			}
		} else if (m_ball.pos.x < -12f * g_ct.height / 104f && m_ball.pos.y < Max(0f, g_ct.height / 2f - 35f * g_ct.height / 104f)) {
			for (i = 10; i < 30; i += 5) {
				pos0 = new Vector2(-g_ct.width / 2f, m_player_[n, m_team_[n].nSel].pos.y + i);
				nPlayer = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
				nPlayer0 = GetNearPlayer(ref m_team_[Inv(n)], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
				nPlayer1 = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 9999.0f);
				pos1 = m_player_[n, nPlayer1].pos;
				if (nPlayer == -1 && nPlayer0 == -1 && nPlayer1 != m_team_[n].nSel && pos0.y > pos1.y) {
					bRun = true;
					break;
				}
			}
		} else if (- 12f * g_ct.height / 104f < m_ball.pos.x && m_ball.pos.x < 12f * g_ct.height / 104f && m_ball.pos.y < Max(0f, g_ct.height / 2f - 35f * g_ct.height / 104f)) {
			if (m_player_[n, m_team_[n].nSel].pos.x < m_ball.pos.x) {
				for (i = - 10; i < 10; i += 5) {
					pos0 = new Vector2(g_ct.width / 2f, m_player_[n, m_team_[n].nSel].pos.y + i);
					nPlayer = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
					nPlayer0 = GetNearPlayer(ref m_team_[Inv(n)], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
					nPlayer1 = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 9999.0f);
					pos1 = m_player_[n, nPlayer1].pos;
					if (nPlayer == -1 && nPlayer0 == -1 && nPlayer1 != m_team_[n].nSel && pos0.y > pos1.y) {
						bRun = true;
						break;
					}
				}
			} else {
				for (i = - 10; i < 10; i += 5) {
					pos0 = new Vector2(- g_ct.width / 2f, m_player_[n, m_team_[n].nSel].pos.y + i);
					nPlayer = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
					nPlayer0 = GetNearPlayer(ref m_team_[Inv(n)], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
					nPlayer1 = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 9999.0f);
					pos1 = m_player_[n, nPlayer1].pos;
					if (nPlayer == -1 && nPlayer0 == -1 && nPlayer1 != m_team_[n].nSel && pos0.y > pos1.y) {
						bRun = true;
						break;
					}
				}
			}
		} else if (m_ball.pos.y > m_team_[Inv(n)].fOffsideLine - 20f * g_ct.height / 104f) {
			for (i = 5; i <= 20; i += 5) {
				pos0 = new Vector2(i, m_team_[Inv(n)].fOffsideLine + 5f * g_ct.height / 104f);
				pos1 = new Vector2(i, m_team_[Inv(n)].fOffsideLine - 5f * g_ct.height / 104f);
				nPlayer = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
				nPlayer0 = GetNearPlayer(ref m_team_[n], ref m_player_, pos1, 15f * g_ct.height / 104f);
				nPlayer1 = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 9999.0f);
				// pos1 is reused for the candidate runner's position, which the RUN direction is
				// taken from.
				pos1 = m_player_[n, nPlayer1].pos;
				// The spot beyond the line must be free of team n within 7.5. The teammate nearest
				// it must also be the nearest within 15 of the spot short of the line, must not be
				// selected or in STRETCH, and must still be onside.
				if (nPlayer == -1 && nPlayer0 == nPlayer1 && nPlayer1 != m_team_[n].nSel && m_player_[n, nPlayer1].nState!=(int)STATE.STRETCH && pos1.y < m_team_[Inv(n)].fOffsideLine) {
					bRun = true;
					break;
				}
				pos0 = new Vector2(- i, m_team_[Inv(n)].fOffsideLine + 5f * g_ct.height / 104f);
				pos1 = new Vector2(- i, m_team_[Inv(n)].fOffsideLine - 5f * g_ct.height / 104f);
				nPlayer = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 7.5f * g_ct.height / 104f);
				nPlayer0 = GetNearPlayer(ref m_team_[n], ref m_player_, pos1, 15f * g_ct.height / 104f);
				nPlayer1 = GetNearPlayer(ref m_team_[n], ref m_player_, pos0, 9999.0f);
				pos1 = m_player_[n, nPlayer1].pos;
				if (nPlayer == -1 && nPlayer0 == nPlayer1 && nPlayer1 != m_team_[n].nSel && m_player_[n, nPlayer1].nState!=(int)STATE.STRETCH && pos1.y < m_team_[Inv(n)].fOffsideLine) {
					bRun = true;
					break;
				}
			}
		}
		// Final gate: the runner is not position 3, is more than 10*height/104 from the ball and
		// is at least 2.5 short of the offside line.
		if (bRun == true && m_player_[n, nPlayer1].nPosition != 3 && GetLength(m_player_[n, nPlayer1].pos, m_ball.pos) > 10f * g_ct.height / 104f && m_team_[Inv(n)].fOffsideLine - 2.5f > m_player_[n, nPlayer1].pos.y) {
			input.nX = (int) pos0.x;
			input.nY = (int) pos0.y;
			input.nPlayer = nPlayer1;
			input.nState = (int) STATE.RUN;
			input.nDribbleAngle = (int) (GetAngle(pos1, pos0) * 40.743664f);
			return 0;
		}
		return -1;
	}
	/// <summary>
	/// The four other terms are fixed at 1, so the score is 6*success0 + 7. A shot at exactly
	/// speedPlayer gives success0 = 1/1.75 ≈ 0.571 and a score of about 10.43.
	/// </summary>
	private float GetShotSuccess(float speed, float speedPlayer) {
		float success0, success1, success2, success3, success4;
		success0 = Min(1f, speed / speedPlayer / 1.75f);
		if (m_ball.speed > 0) {
			float angle;
			angle = Mathf.Abs(GetCalcAngle(GetAngle(m_ball.vec) - GetAngle(m_ai.posKick, GetGoalPos(0))));
			// Gains 0.25 if the moving ball is within 60 degrees of the kick-to-goal direction for
			// nKick 0, or more than 22.5 degrees off it for other kicks.
			if ((m_ball.nKick == 0 && angle < Mathf.PI / 3) || (m_ball.nKick != 0 && angle > Mathf.PI / 8)) {
				success0 += 0.25f;
			}
		}
		success1 = 1f;
		success2 = 1f;
		success3 = 1f;
		success4 = 1f;
		return success0 * 6.0f + success1 * 3.5f + success2 * 2.0f + success3 * 0.5f + success4 * 1.0f;
	}
	/// <summary>
	/// Weighted score for a pass from posKick to pos + vec. It returns 0 from inside team 0's
	/// penalty area, widened by 5*height/104, and for passes too slow for their target.
	/// </summary>
	private float GetPassSuccess(float speed, float speed2, float angle2, float angle3, bool bOffsideLine, Vector2 posKick, Vector2 pos, Vector2 vec, Vector2 posGoal, int n, ref Vector2[,] posPlayer_, float speedPlayer, bool bLob = false) {
		float success0, success1, success2, success3, success4;
		float angle, length1, length2;
		Vector2 pos1, vec1;
		int nPlayer, sec;
		if (IsPenaltyArea(0, posKick, - 5f * g_ct.height / 104f) == true) {
			return 0.0f;
		}
		// A pass slower than speedRun2 is only allowed past height/2 - 35 and must still beat
		// speedRun*(0.65 - y/(8*height)). For example, y 30 with height 104 gives about
		// 0.614*speedRun.
		if (g_base.speedRun2 > speed) {
			if (((pos + vec).y > Max(0f, g_ct.height / 2f - 35f))) {
				float length = ((pos + vec).y / g_ct.height / 2f) / 4f;
				if (g_base.speedRun * (0.65f - length) > speed) {
					return 0.0f;
				}
			} else {
				return 0.0f;
			}
		}
		success0 = Min(1f, speed / speedPlayer / 1.5f);
		GetLength(out pos1, pos + vec, posKick, posGoal, false);
		// The signed distance from posKick to pos1 (positive forward) is divided by height and
		// clamped to ±1, then mapped into 0..1. 26 forward with height 104 gives 0.625.
		success1 = 0.5f + Max(- 1.0f, Min(1.0f, GetLength(posKick, pos1) * ((posKick.y < pos1.y) ? 1.0f : - 1.0f) / g_ct.height / 2f * 2f)) / 2f;
		if ((pos + vec).y > Max(0f, g_ct.height / 2f - 35f)) {
			success2 = Min(1f, speed2 / speedPlayer);
		} else {
			success2 = 0.0f;
		}
		nPlayer = GetNearPlayer(n, ref posPlayer_, pos + vec, 9999.0f);
		// Flight ticks for the pass, at least 1 so the divisions below never divide by zero.
		sec = Max(1, GetIndexBallMove(GetLength(posKick, pos + vec), 0.0f, 0.0f));
		// Distance from the team-n player nearest the target, per flight tick, relative to
		// speedPlayer; the bOffsideLine flag forces this term to 1.
		length1 = GetLength(posPlayer_[n, nPlayer], pos + vec) / sec;
		success3 = Min(1f, length1 / speedPlayer);
		if (bOffsideLine) {
			success3 = 1f;
		}
		angle = GetAngle(pos + vec, posGoal);
		// vec1 is vec rotated by minus the target-to-goal angle, so vec1.x measures vec along that
		// direction for success4.
		vec1.x = vec.x * Mathf.Cos(- angle) - vec.y * Mathf.Sin(- angle);
		vec1.y = vec.x * Mathf.Sin(- angle) + vec.y * Mathf.Cos(- angle);
		length2 = vec1.x / sec;
		success4 = Min(1f, length2 / speedPlayer);
		// From behind the threshold line the three target terms are dropped and speed and
		// forwardness weigh 1.5 times more.
		if (posKick.y < Max(0f, g_ct.height / 2f - 35f)) {
			success2 = 0.0f;
			success3 = 0.0f;
			success4 = 0.0f;
			success0 *= 1.5f;
			success1 *= 1.5f;
		}
		// After long dribbling, m_timeComPlayDribble over 6000, or over 3000 with the selected
		// player ahead of a kick in its own half, a speed-heavy weighting is returned and the
		// bonuses are skipped.
		if (m_timeComPlayDribble > 6000 || (m_timeComPlayDribble > 3000 && m_player_[n, m_team_[n].nSel].pos.y > posKick.y && posKick.y < 0f)) {
			return success0 * 6.0f + success1 * 0.5f + success2 * 1.5f + success3 * 1.5f + success4 * 1.5f;
		}
		if (m_ball.nKick == 0 && m_ball.speed > 0 && Mathf.Abs(GetCalcAngle(GetAngle(m_ball.vec) - angle2)) < Mathf.PI / 2) {
			success0 += 0.25f;
		}
		if ((pos + vec).y > 0f) {
			// Targets in the y > 0 half add y/(4*height) to success0.
			success0 += (pos + vec).y / g_ct.height / 2f / 2f;
		}
		// Lobs keep 70 percent of the score when m_nMode is 0.
		return (success0 * 3.0f + success1 * 3.5f + success2 * 1.5f + success3 * 1.0f + success4 * 1.0f) * ((bLob == true && m_nMode == 0) ? 0.7f : 1.0f);
	}
	/// <summary>
	/// Four terms are capped at 1 (length 5 gives success1 = 0.5). The weight set depends on the
	/// ball: the defending third favours length, IsArea is balanced, and elsewhere speed dominates.
	/// </summary>
	private float GetDribbleSuccess(float speed, float speed2, float length, bool bOffsideLine, float speedPlayer) {
		float success0, success1, success2, success3;
		success0 = Min(1f, speed / speedPlayer / 1f);
		success1 = Min(1f, length / 10f);
		success2 = Min(1f, speed2 / speedPlayer / 4f);
		success3 = bOffsideLine ? 1f : 0f;
		if (m_ball.pos.y > 0f) {
			success0 += m_ball.pos.y / g_ct.height / 2f / 20f;
		}
		if (IsDefendingThird(0, m_ball.pos)) {
			return success0 * 0.75f + success1 * 1.4f + success2 * 0.5f + success3 * 0.5f;
		}
		if (IsArea(0, m_ball.pos)) {
			return success0 * 1.0f + success1 * 1.2f + success2 * 0.5f + success3 * 0.5f;
		}
		return success0 * 1.25f + success1 * 0.8f + success2 * 0.5f + success3 * 0.5f;
	}
	/// <summary>
	/// Ticks for the ball to cover length, starting at speed s0 and slowing by sd per tick. Zero
	/// arguments fall back to the kick speed for that distance and a mixed air and grass drag.
	/// </summary>
	private int GetIndexBallMove(float length, float s0 = 0f, float sd = 0f) {
		if (s0 == 0.0f) {
			s0 = GetKickSpeed((int) Min(15f, length / 2.51f), 0.0f, 0);
		}
		if (sd == 0.0f) {
			sd = g_base.speedBallDownAir / 4000f + g_base.speedBallDownGrass / 2f / 2f;
		}
		float length1 = GetLengthBallMove(s0, sd);
		if (length1 < length) {
			// Target beyond length1, the distance the ball covers, returns sqrt(2*length/sd).
			return (int) Mathf.Sqrt(length * 2f / sd);
		}
		// With length1 = s0²/(2*sd) this is the smaller root of s0*t - sd*t²/2 = length. For s0 2,
		// sd 0.1 and length 15: 20 - sqrt(100) = 10 ticks.
		return (int) (s0 / sd - Mathf.Sqrt((length1 - length) * 2f / sd));
	}
	private void GetComInputDataSetplayed(ref INPUTDATA input, int n) {
	}
	/// <summary>
	/// Running speed a player at pos0 needs to meet a ball kicked from pos1 toward pos2; 9999 means
	/// no meet. With nVAngle below 0 the ball is dribbled and pos2 becomes where it would roll.
	/// Above 0 a lofted flight is also tested.
	/// </summary>
	private float GetInterceptSpeed(Vector2 pos0, Vector2 pos1, Vector2 pos2, float speedShot, int nVAngle = 0) {
		Vector2 pos, vec, vec2, vec4;
		float speed0, jumpSpeed, jumpTime;
		float speed, speed1;
		int sec, sec3;
		if (nVAngle < 0) {
			sec3 = Max(1, Min(15, (int) (GetLength(pos1, pos2) / 2.51f)));
			if (m_ball.nKick != 0) {
				sec3 = Max(2, sec3);
			}
			speed0 = GetDribbleSpeed(sec3, ref m_ai.player);
			pos2 = pos1 + GetUnitVector(GetAngle(pos1, pos2)) * GetLengthBallMove(1501, speed0, 0f);
		} else {
			sec3 = (int) Min(15f, GetLength(pos1, pos2) / 2.5f);
			speed0 = GetKickSpeed(sec3, speedShot, 1);
		}
		speed1 = 9999.0f;
		if (nVAngle > 0) {
			jumpSpeed = GetBallJumpSpeed(sec3, nVAngle);
			jumpTime = jumpSpeed * jumpSpeed / g_base.speedBallFall / 2;
			// When jumpTime (jumpSpeed²/(2*speedBallFall)) exceeds 1.75, pos2 becomes where the
			// ball rises past 1.75 and vec2 where it drops back. The stretch between them is not
			// tested, and vec4 is the farther of the old target and vec2.
			if (jumpTime > 1.75f) {
				vec4 = pos2;
				vec = GetUnitVector(GetAngle(pos1, pos2));
				sec3 = GetIndexBallMove(1.75f, jumpSpeed, g_base.speedBallFall);
				pos2 = pos1 + vec * GetLengthBallMove(sec3, speed0, g_base.speedBallDownAir / 4000f);
				sec3 = (int) (jumpSpeed / g_base.speedBallFall) + (int) Mathf.Sqrt((jumpTime - 1.75f) * 2f / g_base.speedBallFall);
				vec2 = pos1 + vec * GetLengthBallMove(sec3, speed0, g_base.speedBallDownAir / 4000f);
				if (GetLength(pos1, vec4) < GetLength(pos1, vec2)) {
					vec4 = vec2;
				}
				sec3 = GetIndexBallMove(GetLength(pos1, vec2), speed0, 0);
				speed = GetLength(pos0, vec4, vec2);
				// Distances under 1 are cut to a tenth, so a point almost on the path yields a
				// very low speed.
				if (speed < 1) {
					speed /= 10;
				}
				speed1 = Min(speed1, speed / sec3);
				sec3 = GetIndexBallMove(GetLength(pos1, vec4), speed0, 0);
				speed = GetLength(pos0, vec2, vec4);
				if (speed < 1) {
					speed /= 10;
				}
				speed1 = Min(speed1, speed / sec3);
			}
		}
		// pos is the meet point GetLength reports on the kick line. Speed is the distance minus 1
		// over the ball's ticks to it, and a meet at the kick point itself gives 9999.
		speed = GetLength(out pos, pos0, pos1, pos2, true);
		sec = GetIndexBallMove(GetLength(pos1, pos), speed0, 0);
		speed1 = Min(speed1, Max(0f, GetLength(pos0, pos) - 1f) / Max(0.001f, (float) sec));
		if (pos == pos1) {
			speed1 = 9999.0f;
		}
		// For a meet strictly inside the line, the result is also capped by the ball's average
		// speed over the whole kick.
		if (pos != pos1 && pos != pos2) {
			sec = GetIndexBallMove(GetLength(pos1, pos2), speed0, 0);
			speed1 = Min(speed1, GetLength(pos1, pos2) / Max(0.001f, (float) sec));
		}
		return speed1;
	}
	/// <summary>
	/// The same estimate, also returning the meet point in pos. For a high lofted ball, the ground
	/// part up to pos2 and the part from vec2 to vec4 are rated separately and the lower wins,
	/// unless the first meet falls at the kick point.
	/// </summary>
	private float GetInterceptSpeed(out Vector2 pos, Vector2 pos0, Vector2 pos1, Vector2 pos2, float speedShot = 0f, int nVAngle = 0) {
		float speed;
		if (nVAngle > 0) {
			float speed0, jumpSpeed, jumpTime;
			Vector2 vec;
			int sec;
			int sec3 = (int) Min(15f, GetLength(pos1, pos2) / 2.5f);
			speed0 = GetKickSpeed(sec3, speedShot, 1);
			jumpSpeed = GetBallJumpSpeed(sec3, nVAngle);
			jumpTime = jumpSpeed * jumpSpeed / g_base.speedBallFall / 2;
			if (jumpTime > 1.75f) {
				Vector2 vec2, vec4;
				vec4 = pos2;
				vec = GetUnitVector(GetAngle(pos1, pos2));
				sec = GetIndexBallMove(1.75f, jumpSpeed, g_base.speedBallFall);
				pos2 = pos1 + vec * GetLengthBallMove(sec, speed0, 0f);
				sec = (int) (jumpSpeed / g_base.speedBallFall) + (int) Mathf.Sqrt((jumpTime - 1.75f) * 2f / g_base.speedBallFall);
				vec2 = pos1 + vec * GetLengthBallMove(sec, speed0, 0f);
				if (GetLength(pos1, vec4) < GetLength(pos1, vec2)) {
					vec4 = vec2;
				}
				speed = GetInterceptSpeedLow(out pos, pos0, pos1, pos2, speedShot);
				if (pos == pos1) {
					return speed;
				}
				speed = Min(speed, GetInterceptSpeedLow(out pos, pos0, vec2, vec4, speedShot));
				return speed;
			}
		}
		speed = GetInterceptSpeedLow(out pos, pos0, pos1, pos2, speedShot);
		return speed;
	}
	/// <summary>
	/// The ground-only case: the kick speed comes from the distance in 2.5 steps capped at 15, so
	/// 20 apart gives step 8.
	/// </summary>
	private float GetInterceptSpeedLow(out Vector2 pos, Vector2 pos0, Vector2 pos1, Vector2 pos2, float speedShot) {
		float speed, speed1;
		int sec;
		int sec3 = (int) Min(15f, GetLength(pos1, pos2) / 2.5f);
		speed1 = GetKickSpeed(sec3, speedShot, 1);
		speed = 9999.0f;
		GetLength(out pos, pos0, pos1, pos2, true);
		sec = GetIndexBallMove(GetLength(pos1, pos), speed1, 0);
		speed = Min(speed, Max(0f, GetLength(pos0, pos) - 1f) / Max(0.001f, (float) sec));
		if (pos == pos1) {
			speed = 9999.0f;
		}
		if (pos != pos1 && pos != pos2) {
			sec = GetIndexBallMove(GetLength(pos1, pos2), speed1, 0);
			speed = Min(speed, GetLength(pos1, pos2) / Max(0.001f, (float) sec));
		}
		return speed;
	}
	/// <summary>
	/// Ball at the centre spot, resting on the grass at half its size, still, facing the opposite
	/// of the PI/8 direction.
	/// </summary>
	private void Start_ball() {
		m_ball.pos.x = 0f;
		m_ball.pos.y = 0f;
		m_ball.pos.z = g_base.fBallSize / 2f;
		m_ball.jump = 0f;
		m_ball.vec = - GetUnitVector(Mathf.PI / 8f);
		m_ball.speed = 0f;
	}
	/// <summary>
	/// CalcBall sets m_nBallCollide, so it must run before the check; codes 2 and 4 clear nKick.
	/// m_ballSv is saved last, because the marker checks next frame treat it as the previous
	/// position.
	/// </summary>
	private void Update_ball() {
		CalcBall(ref m_ball, m_timeDelta, true);
		if (m_nBallCollide != 0) {
			CollideBall();
		}
		if (m_nBallCollide == 2) {
			m_ball.nKick = 0;
		}
		if (m_nBallCollide == 4) {
			m_ball.nKick = 0;
		}
		m_nBallCollide = 0;
		m_ballSv.Clone2(ref m_ball);
	}
	/// <summary>
	/// One physics step of timeDelta. angle = atan2(speed, -jump) splits the air drag between
	/// ground speed (sin) and vertical speed (cos).
	/// </summary>
	private void CalcBall(ref BALL ball, int timeDelta, bool bIsGoal = false) {
		float angle;
		Vector3 posSv;
		angle = Mathf.Atan2(ball.speed, - ball.jump);
		ball.speed -= ball.speed * Pow2(g_base.speedBallDownAir) * timeDelta * Mathf.Sin(angle);
		ball.curve = ball.curve / 1.0005f;
		if (ball.pos.z <= g_base.fBallSize / 2f) {
			// Only a fall faster than ten ticks of gravity bounces, reporting collision 1 for the
			// real ball; a slower fall just stops at ground level.
			if (ball.jump < - g_base.speedBallFall * timeDelta * 10f) {
				if (bIsGoal == true && m_bVirtual == false) {
					m_nBallCollide = 1;
				}
				ball.drive = ball.speed * timeDelta * 7.5f / 16f;
				ball.jump = - ball.jump * g_base.fBallBoundRatio;
				ball.speed -= ball.jump * g_base.fBallSkidRatio;
			} else if (ball.jump < 0f) {
				ball.jump = 0f;
			}
			ball.pos.z = g_base.fBallSize / 2f;
			ball.speed -= g_base.speedBallDownGrass * timeDelta;
			ball.curve = ball.curve / 1.015f;
			// Near rest the spin follows the remaining speed; otherwise it decays slowly.
			if (ball.speed < 0.0059375f) {
				ball.drive = ball.speed * 5f * 1f / 1.45f;
			} else {
				ball.drive = ball.drive / 1.002f;
			}
		}
		if (ball.speed < 0f) {
			ball.speed = 0f;
		}
		ball.jump += ball.jump * Pow2(g_base.speedBallDownAir) * timeDelta * Mathf.Cos(angle);
		ball.jump -= g_base.speedBallFall * timeDelta;
		if (ball.pos.y > 0.5f) {
			ball.jump -= ball.drive / 2000f / 16f;
		}
		ball.vec = GetUnitVector(GetAngle(ball.vec) + ball.curve * timeDelta);
		posSv = ball.pos;
		ball.pos.x += ball.vec.x * ball.speed * timeDelta;
		ball.pos.y += ball.vec.y * ball.speed * timeDelta;
		ball.pos.z += ball.jump * timeDelta;
		// The roll angle advances by whichever is larger, curve*100 or drive. A single wrap keeps
		// it in 0..2π while each step moves it by under a full turn.
		if (Mathf.Abs(ball.curve * 100f) < Mathf.Abs(ball.drive)) {
			ball.angleRoll += ball.drive * timeDelta;
		} else {
			ball.angleRoll += ball.curve * 100f * timeDelta;
		}
		if (ball.angleRoll < 0f) {
			ball.angleRoll += Mathf.PI * 2f;
		}
		if (ball.angleRoll > Mathf.PI * 2f) {
			ball.angleRoll -= Mathf.PI * 2f;
		}
		// Collisions run only for the real ball, which is the bIsGoal call from Update_ball; the
		// shot marker applies only when m_nLastBallTouch is 0 outside corners and goal kicks.
		if (bIsGoal == true) {
			CollideStudium(ref ball);
			if (m_nLastBallTouch == 0 && g_play.nTime != (int) TIME.CORNER && g_play.nTime != (int) TIME.GOALKICK) {
				CollideShotMarker(ref ball);
			}
			// posSv, the position before this step, is passed on to CollideGoal.
			CollideGoal(ref ball, 0, posSv);
			CollideGoal(ref ball, 1, posSv);
		}
	}
	/// <summary>
	/// A ball past a wall below lengthWallArea height is mirrored back in with that velocity part
	/// flipped; above it, timeKick becomes -1 and later calls return at once. With widthWallArea
	/// 80, x = -41 becomes -39.
	/// </summary>
	private void CollideStudium(ref BALL ball) {
		if (ball.timeKick == -1) {
			return;
		}
		if (ball.pos.x < - g_ct.widthWallArea / 2f) {
			if (ball.pos.z < g_ct.lengthWallArea) {
				if (m_bVirtual == false) {
					m_nBallCollide = 2;
				}
				ball.pos = new Vector3(- g_ct.widthWallArea / 2f - (ball.pos.x + g_ct.widthWallArea / 2f), ball.pos.y, ball.pos.z);
				ball.vec.x *= - 1f;
			} else {
				ball.timeKick = -1;
			}
		} else if (ball.pos.x > g_ct.widthWallArea / 2f) {
			if (ball.pos.z < g_ct.lengthWallArea) {
				if (m_bVirtual == false) {
					m_nBallCollide = 2;
				}
				ball.pos = new Vector3(g_ct.widthWallArea / 2f - (ball.pos.x - g_ct.widthWallArea / 2f), ball.pos.y, ball.pos.z);
				ball.vec.x *= - 1f;
			} else {
				ball.timeKick = -1;
			}
		}
		if (ball.pos.y < - g_ct.heightWallArea / 2f) {
			if (ball.pos.z < g_ct.lengthWallArea) {
				if (m_bVirtual == false) {
					m_nBallCollide = 2;
				}
				ball.pos = new Vector3(ball.pos.x, - g_ct.heightWallArea / 2f - (ball.pos.y + g_ct.heightWallArea / 2f), ball.pos.z);
				ball.vec.y *= - 1f;
			} else {
				ball.timeKick = -1;
			}
		} else if (ball.pos.y > g_ct.heightWallArea / 2f) {
			if (ball.pos.z < g_ct.lengthWallArea) {
				if (m_bVirtual == false) {
					m_nBallCollide = 2;
				}
				ball.pos = new Vector3(ball.pos.x, g_ct.heightWallArea / 2f - (ball.pos.y - g_ct.heightWallArea / 2f), ball.pos.z);
				ball.vec.y *= - 1f;
			} else {
				ball.timeKick = -1;
			}
		}
		// Damping and copying to both teams' balls apply only when m_nBallCollide is 2, which is
		// set only when m_bVirtual is false.
		if (m_nBallCollide == 2) {
			ball.speed *= 0.75f;
			m_team_[0].ball.Clone(ref ball);
			m_team_[1].ball.Clone(ref ball);
		}
	}
	/// <summary>
	/// A box of m_widthWarmup by m_heightWarmup about the centre. An edge counts only when m_ballSv
	/// was still inside, and only for balls below 0.5 or while g_.nRondoScore is under 240. The
	/// ball is mirrored only for nKick 0 or that low score, but every counted hit costs a quarter
	/// of its speed.
	/// </summary>
	private void CollideRondoMarker(ref BALL ball) {
		bool bCollide = false;
		if (ball.pos.x < - m_widthWarmup / 2f) {
			if (m_ballSv.pos.x >= - m_widthWarmup / 2f) {
				if (ball.pos.z < 0.5f || g_.nRondoScore < 240) {
					bCollide = true;
					if (ball.nKick == 0 || g_.nRondoScore < 240) {
						ball.pos = new Vector3(- m_widthWarmup / 2f - (ball.pos.x + m_widthWarmup / 2f), ball.pos.y, ball.pos.z);
						ball.vec.x *= - 1;
					}
				} else {
				}
			}
		} else if (ball.pos.x > m_widthWarmup / 2f) {
			if (m_ballSv.pos.x <= m_widthWarmup / 2f) {
				if (ball.pos.z < 0.5f || g_.nRondoScore < 240) {
					bCollide = true;
					if (ball.nKick == 0 || g_.nRondoScore < 240) {
						ball.pos = new Vector3(m_widthWarmup / 2f - (ball.pos.x - m_widthWarmup / 2f), ball.pos.y, ball.pos.z);
						ball.vec.x *= - 1;
					}
				} else {
				}
			}
		}
		if (ball.pos.y < - m_heightWarmup / 2f) {
			if (m_ballSv.pos.y >= - m_heightWarmup / 2f) {
				if (ball.pos.z < 0.5f || g_.nRondoScore < 240) {
					bCollide = true;
					if (ball.nKick == 0 || g_.nRondoScore < 240) {
						ball.pos = new Vector3(ball.pos.x, - m_heightWarmup / 2f - (ball.pos.y + m_heightWarmup / 2f), ball.pos.z);
						ball.vec.y *= - 1;
					}
				} else {
				}
			}
		} else if (ball.pos.y > m_heightWarmup / 2f) {
			if (m_ballSv.pos.y <= m_heightWarmup / 2f) {
				if (ball.pos.z < 0.5f || g_.nRondoScore < 240) {
					bCollide = true;
					if (ball.nKick == 0 || g_.nRondoScore < 240) {
						ball.pos = new Vector3(ball.pos.x, m_heightWarmup / 2f - (ball.pos.y - m_heightWarmup / 2f), ball.pos.z);
						ball.vec.y *= - 1;
					}
				} else {
				}
			}
		}
		if (bCollide == true) {
			ball.speed *= 0.75f;
			m_team_[0].ball.Clone(ref ball);
			m_team_[1].ball.Clone(ref ball);
		}
	}
	/// <summary>
	/// Same side edges as the rondo box, plus an edge at y = -height/2 + m_heightWarmup crossed
	/// upward; there the ball is set onto the line rather than mirrored past it.
	/// </summary>
	private void CollideShotMarker(ref BALL ball) {
		bool bCollide = false;
		if (ball.pos.x < - m_widthWarmup / 2f) {
			if (m_ballSv.pos.x >= - m_widthWarmup / 2f) {
				if (ball.pos.z < 0.5f || g_.nRondoScore < 240) {
					bCollide = true;
					if (ball.nKick == 0 || g_.nRondoScore < 240) {
						ball.pos = new Vector3(- m_widthWarmup / 2f - (ball.pos.x + m_widthWarmup / 2f), ball.pos.y, ball.pos.z);
						ball.vec.x *= - 1;
					}
				} else {
				}
			}
		} else if (ball.pos.x > m_widthWarmup / 2f) {
			if (m_ballSv.pos.x <= m_widthWarmup / 2f) {
				if (ball.pos.z < 0.5f || g_.nRondoScore < 240) {
					bCollide = true;
					if (ball.nKick == 0 || g_.nRondoScore < 240) {
						ball.pos = new Vector3(m_widthWarmup / 2f - (ball.pos.x - m_widthWarmup / 2f), ball.pos.y, ball.pos.z);
						ball.vec.x *= - 1;
					}
				} else {
				}
			}
		}
		if (ball.pos.y > - g_ct.height / 2f + m_heightWarmup) {
			if (m_ballSv.pos.y < - g_ct.height / 2f + m_heightWarmup) {
				if (ball.pos.z < 0.5f || g_.nRondoScore < 240) {
					bCollide = true;
					if (ball.nKick == 0 || g_.nRondoScore < 240) {
						ball.pos = new Vector3(ball.pos.x, - g_ct.height / 2f + m_heightWarmup, ball.pos.z);
						ball.vec.y *= - 1;
					}
				} else {
				}
			}
		}
		if (bCollide == true) {
			ball.speed *= 0.75f;
			m_team_[0].ball.Clone(ref ball);
			m_team_[1].ball.Clone(ref ball);
		}
	}
}
