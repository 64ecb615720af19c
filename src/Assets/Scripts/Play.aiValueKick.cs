/*
 * Scores candidate passes and shots for the computer-controlled team and turns the best one into
 * kick input. GetAiValueKick and GetAiValueDirectKick score target points around one teammate,
 * while GetAiValueDirectKickBegin and GetAiValueSetplayBegin score aim points on the opponents'
 * goal. Every evaluator compares with the shared m_ai.fSuccess and replaces it only on a strictly
 * higher score, recording m_ai.nPlayer (-1 marks a shot), m_ai.nVAngle and m_ai.pos at the same
 * time. The stored result is therefore the best candidate over all evaluator calls made before
 * GetAiValueKickEnd or GetAiValueDirectKickEnd reads it. GetOffsideLineAi supplies the line the
 * pass evaluators use to drop receivers and to flag target points.
 */
using UnityEngine;

public partial class Play : MonoBehaviour
{
	// パス
	void GetAiValueKick(int n, int i)
	{
		// Teammates with sub-state flag 11 set are not tried, and neither is the player currently
		// taking the kick.
		if(m_player_[n, i].bStateSub_[11])
		   return;
		if(m_ai.player.i == i)
		   return;
		
		Vector2 vecMove;
		Vector2 posArea;
		Vector2 posP;
		float kickAngle;
		float playerAngle;
		float angle2;
		float speed;
		float speed2;
		float pf;
		float pf2;
		float pf3;
		float ballAngle;
		// Offside line of the opposing side, used both to drop this receiver and to build the flag
		// passed to GetPassSuccess for each target.
		float offsideLine = GetOffsideLineAi(Inv(n));
		
		// A receiver on the far side of the line (smaller y for team 0, larger y otherwise) is
		// dropped only while both sides have more than five players; with five or fewer on either
		// side the check is waived.
		if(n == 0 && offsideLine > m_ai.posPlayer_[n, i].y ||
		   n != 0 && offsideLine < m_ai.posPlayer_[n, i].y)
		{
			if(Min(m_nPlayerCount2_[0],
			       m_nPlayerCount2_[1]) > 5)
				return;
		}
		
		if(m_player_[n, i].nPosition == 3 &&
		   IsArea(Inv(n), m_ai.posKick))     // GKにはパスしない
			return;
		
		posP = m_ai.posPlayer_[n, i];
		// Radius for the sampled targets: run speed times 0.751 times the value GetIndexBallMove
		// returns for the kick-to-receiver distance.
		speed = g_base.speedRun * 751f / 1000f *
			GetIndexBallMove(GetLength(m_ai.posKick, m_ai.posPlayer_[n, i]),
			                 0, 0);
		// Kick strength grows with distance and caps at 15, e.g. 20 units gives 8 and 50 units
		// gives 15; the resulting speed2 sets how far opponents are projected forward.
		int spKick = (int)Min(15f, GetLength(m_ai.posKick, posP) / 2.5f);
		speed2 = GetKickSpeed(spKick, 0, n);
		
		ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
		                                   - GetAngle(m_ai.posKick, posP)));
		// Loft for the receiver's current spot, with true as the first flag; it is used only by
		// the alternative evaluation in the long band.
		int vAngle = GetVAngle(GetLength(m_ai.posKick, posP), true, false, ballAngle);
		
		// 16 directions 22.5 degrees apart times 3 radii (0.5, 1 and 1.5 times sp) give 48
		// targets; the receiver's own spot is never a candidate.
		for(int i2 = 0; i2 < 16; i2++)
		{
			for(int j2 = 0; j2 < 3; j2++)
			{
				float sp = speed;
				
				// When the receiver moves faster than a quarter of run speed, targets more than 90
				// degrees away from their running direction get a radius reduced by 250 times run
				// speed.
				if(g_base.speedRun / 4f < GetLength(m_player_[n, i].move) &&
				   1.5707964f < Mathf.Abs(GetCalcAngle(
					(3.1415927f / 8f) * i2 - GetAngle(m_player_[n, i].move))))
					sp -= g_base.speedRun * 250f;
				
				vecMove = GetUnitVector((3.1415927f / 8f) * i2) *
					sp * (j2 + 1) / 2f;
				
				if(!IsFieldArea(posP + vecMove))
					continue;
				
				// playerAngle is the direction from m_ai.player to the kick spot, angle2 the
				// direction from the kick spot to the opponents' goal; each band compares the
				// target direction with these.
				playerAngle = GetAngle(m_ai.player.pos, m_ai.posKick);
				kickAngle = GetAngle(m_ai.posKick, posP + vecMove);
				angle2 = GetAngle(m_ai.posKick, GetGoalPos((n + 1) % 2));
				
				// Short band: target distance strictly between 10/104 and 25/104 of the field
				// height, i.e. 10 and 25 units when the height is 104.
				if(10f * g_ct.height / 104f <
				   GetLength(m_ai.posKick, posP + vecMove) &&
				   GetLength(m_ai.posKick, posP + vecMove) <
				   25f * g_ct.height / 104f)
				{
					// Short passes must head within 90 degrees of playerAngle, unless
					// m_timeComPlayDribble exceeds 6000, which allows any direction.
					if(Mathf.Abs(GetCalcAngle(kickAngle - playerAngle)) <
					   1.5707964f
					   || 6000 < m_timeComPlayDribble)
					{
						// pf ends as the lowest intercept value against the pass over all
						// opponents, pf2 as the lowest against a follow-up shot from the target
						// over outfield opponents; 9999 remains if there are none.
						pf = 9999f;
						pf2 = 9999f;
						for(int i3 = 0; i3 < m_nPlayerCount2_[Inv(n)];
						    i3++)
						{
							// Each opponent is moved ahead by move times n2, where n2 is
							// GetIndexBallMove for its distance at speed2, capped at 250, before
							// its intercept of the pass line is measured.
							int n2 = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
							                                             m_ai.posPlayer_[(n + 1) % 2, i3]),
							                                             speed2, 0));
							pf3 = GetInterceptSpeed(out posArea,
							                        m_ai.posPlayer_[(n + 1) % 2, i3] + m_player_[(n + 1) % 2, i3].move * n2,
							                        m_ai.posKick, posP + vecMove,
							                        0, 0);
							// If the receiver is nearer than the opponent to the intercept point
							// posArea, the value is raised to at least run speed, so a point the
							// receiver reaches first never scores below that.
							if(GetLength(posP,
							             posArea)<
							   GetLength(m_ai.posPlayer_[(n + 1) % 2, i3],
							             posArea))
								pf3 = Max(pf3,
								          g_base.speedRun);
							pf = Min(pf,
							         pf3);
							// The goalkeeper is left out of pf2, so only outfield opponents count
							// against the follow-up shot.
							if(i3 != m_nPlayerGk_[Inv(n)])
								pf2 = Min(pf2,
									      GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, i3],
									                        posP + vecMove,
									                        GetGoalPos((n + 1) % 2),
									                        m_ai.player.param.speedShot, 0));
						}
						
						// The offside flag is offsideLine < target y for either side; the final
						// false selects the standard evaluation.
						pf3 = GetPassSuccess(pf, pf2, kickAngle, angle2,
						                     offsideLine < (posP + vecMove).y, m_ai.posKick, posP, vecMove,
						                     GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, false);
						// A strict comparison keeps the earlier candidate on ties; the loft is
						// recomputed for the target point with false as the first flag, unlike
						// vAngle.
						if(m_ai.fSuccess < pf3)
						{
							m_ai.fSuccess = pf3;
							m_ai.nPlayer = i;
							ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
							                                   - GetAngle(m_ai.posKick, posP + vecMove)));
							m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, posP + vecMove), false, false, ballAngle);
							m_ai.pos = posP + vecMove;
						}
						
						// A target in the short band that passed the angle test skips the
						// long-band check, which it could not meet anyway because that band starts
						// at 25/104.
						continue;
					}
				}
				
				// Long band: at least 25/104 of the height away, within 60 degrees of the goal
				// direction and within 120 degrees of playerAngle.
				if(25f * g_ct.height / 104f <= GetLength(m_ai.posKick, posP + vecMove)
				   && Mathf.Abs(GetCalcAngle(kickAngle - angle2)) < 1.0471976f
				   && Mathf.Abs(GetCalcAngle(kickAngle - playerAngle)) < 2.0943952f)
				{
					pf = 9999f;
					pf2 = 9999f;
					for(int i3 = 0; i3 < m_nPlayerCount2_[Inv(n)]; i3++)
					{
						int n2 = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
						                                             m_ai.posPlayer_[(n + 1) % 2, i3]),
						                                             speed2, 0));
						pf3 = GetInterceptSpeed(out posArea,
						                        m_ai.posPlayer_[(n + 1) % 2, i3] + m_player_[(n + 1) % 2, i3].move * n2,
						                        m_ai.posKick, posP + vecMove,
						                        0, 0);
						if(GetLength(posP,
						             posArea)<
						   GetLength(m_ai.posPlayer_[(n + 1) % 2, i3],
						             posArea))
							pf3 = Max(pf3,
							          g_base.speedRun);
						pf = Min(pf,
						         pf3);
						if(i3 != m_nPlayerGk_[Inv(n)])
							pf2 = Min(pf2,
								      GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, i3],
								                        posP + vecMove,
								                        GetGoalPos((n + 1) % 2),
								                        m_ai.player.param.speedShot, 0));
					}
					
					pf3 = GetPassSuccess(pf, pf2, kickAngle, angle2,
					                     offsideLine < (posP + vecMove).y, m_ai.posKick, posP, vecMove,
					                     GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, false);
					if(m_ai.fSuccess < pf3)
					{
						m_ai.fSuccess = pf3;
						m_ai.nPlayer = i;
						ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
						                                   - GetAngle(m_ai.posKick, posP + vecMove)));
						m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, posP + vecMove), false, false, ballAngle);
						m_ai.pos = posP + vecMove;
					}
					else if(-0.25f < m_ai.vecTouch.y &&
					        Mathf.Abs(GetCalcAngle(playerAngle - kickAngle)) < 1.8849558f &&
					        Mathf.Abs(GetCalcAngle(playerAngle - kickAngle)) > 0.9424779f)
					{
						pf = 9999f;
						pf2 = 9999f;
						for(int i3 = 0; i3 < m_nPlayerCount2_[Inv(n)]; i3++)
						{
							// This try measures opponents at their current positions with no
							// forward projection, passes vAngle, and calls GetPassSuccess with
							// true as its last argument.
							pf3 = GetInterceptSpeed(out posArea,
							                        m_ai.posPlayer_[(n + 1) % 2,i3],
							                        m_ai.posKick, posP + vecMove,
							                        0, vAngle);
							if(GetLength(posP, posArea) < GetLength(m_ai.posPlayer_[(n + 1) % 2, i3], posArea))
								pf3 = Max(pf3, g_base.speedRun);
							pf = Min(pf, pf3);
							if(i3 != m_nPlayerGk_[Inv(n)])
								pf2 = Min(pf2, GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, i3], posP + vecMove, GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot, 0));
						}
						pf3 = GetPassSuccess(pf, pf2, kickAngle, angle2,
						                     offsideLine < (posP + vecMove).y, m_ai.posKick, posP, vecMove,
						                     GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, true);
						if(m_ai.fSuccess < pf3)
						{
							m_ai.fSuccess = pf3;
							m_ai.nPlayer = i;
							ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
							                                   - GetAngle(m_ai.posKick, posP + vecMove)));
							// The stored loft uses true as the first flag here, in line with
							// vAngle used for this try.
							m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, posP + vecMove), true, false, ballAngle);
							m_ai.pos = posP + vecMove;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// For team n, 0 keeps the largest y of players at y &gt;= 0 and other teams keep the smallest
	/// y of players at y &lt;= 0, starting from 0; the ball then replaces it if it lies further
	/// out, e.g. team 0 players at 12, 30 and -8 with the ball at 40 give 30, then 40.
	/// </summary>
	float GetOffsideLineAi(int n)
	{
		float offsideLine = 0f;
		
		// The loop runs to count-2, so the entry at index count-1 is not read.
		for(int i = 0; i < m_nPlayerCount2_[n] - 1; i++)
		{
			Vector2 vecMove = m_ai.posPlayer_[n, i];
			
			if(n == 0 && vecMove.y < 0f ||
			   n == 1 && 0f < vecMove.y)
				continue;
			if(n == 0 && offsideLine < vecMove.y ||
			   n != 0 && vecMove.y < offsideLine)
				offsideLine = vecMove.y;
		}
		if(n == 0 && offsideLine < m_ball.pos.y ||
		   n != 0 && m_ball.pos.y < offsideLine)
			offsideLine = m_ball.pos.y;
		return offsideLine;
	}

	// パス 決定
	int GetAiValueKickEnd(ref INPUTDATA input, int n)
	{
		// A shot (nPlayer -1) is refused while the kick spot's y is below max(0, h/2 - h/3) = h/6,
		// e.g. about 17.3 for a height of 104.
		if(m_ai.nPlayer == -1 &&
		   m_ai.posKick.y < Max(0f, (g_ct.height / 2f) - (g_ct.height / 3f)))
			return -1;
		
		// Only scores above 2 are acted on; otherwise input is left untouched and -1 is returned.
		if(2f < m_ai.fSuccess)
		{
			Vector2 vecMove = m_ai.pos;
			input.nX = (int)vecMove.x;
			input.nY = (int)vecMove.y;
			
			// Adding half of 22.5 degrees and truncating snaps the direction to 16 sectors, then 8
			// is added; e.g. 90 degrees gives 101.25/22.5 = 4.5, truncated to 4, so nIAngle is 12.
			float ballAngle = GetAngle(m_ai.posKick, vecMove) + (11.25f * Mathf.Deg2Rad);
			int iAngle = (int)(ballAngle / (22.5f * Mathf.Deg2Rad)) + 8;
			input.nIAngle = iAngle;
			
			input.nVAngle = m_ai.nVAngle;
			// A shot has m_ai.nPlayer -1 and is sent as player 0.
			if(m_ai.nPlayer == -1)
				input.nPlayer = 0;
			else
				input.nPlayer = m_ai.nPlayer;
			// Strength is the distance from m_ai.player, not the kick spot, to the truncated
			// target divided by 4 and capped at 12, e.g. 30 units gives 7.
			input.nSpeed = Min(12, (int)(GetLength(m_ai.player.pos, new Vector2(input.nX, input.nY)) / 4f));
			
			// Returning 0 with nComPlay 2 marks that a kick was chosen.
			m_team_[n].nComPlay = 2;
			return 0;
		}
		return -1;
	}
	
	// ダイレクトシュート・ダイレクトパス
	void GetAiValueDirectKickBegin(int n)
	{
		// No first-time shot when the ball is met higher than a quarter of the player's height
		// inside the opponents' penalty area.
		if(m_ai.player.param.height / 4f < m_ai.vecTouch.z &&
		   IsPenaltyArea(Inv(n), m_ai.posKick, 0f))
			return;
		
		Vector2 area;
		Vector2 vecMove;
		float speed;
		float kickAngle;
		float pf;
		float pf2;
		float ballAngle;
		float angle;
		float length;
		
		// Shot speed drops to 75 percent when vecTouch.y is -0.25 or lower.
		if(-0.25f < m_ai.vecTouch.y)
			speed = m_ai.player.param.speedShot;
		else
			speed = m_ai.player.param.speedShot * 0.75f;
		
		area = GetGoalPos((n + 1) % 2);
		ballAngle = GetAngle(m_ball.vec);
		
		for(int i = 0; i < 5; i++)
		{
			// Integer Random.Range excludes 9, so the x offset runs from -3.5 to 3.5 in steps of
			// 0.875; a repeated draw only repeats a comparison.
			int j2 = UnityEngine.Random.Range(0, 9);
			vecMove = new Vector2((j2 - 4f) * (3.5f / 4f), 0f);
			kickAngle = GetAngle(m_ai.posKick, area + vecMove);
			
			// An aim point is tried if it turns the ball more than 60 degrees from its travel
			// direction, or at any angle when IsShotedArea holds for the kick spot.
			if(Mathf.Abs(GetCalcAngle(kickAngle - ballAngle)) >
			   1.0471976f
			   || IsShotedArea(Inv(n), m_ai.posKick, 0f))
			{
				pf = 9999f;
				for(int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
				{
					// Outfield opponents' values are halved, so they count more against the shot
					// than the goalkeeper; pf keeps the smallest.
					pf2 = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j],
					                        m_ai.posKick, area + vecMove,
					                        speed, 0);
					if(j != m_nPlayerGk_[Inv(n)])
						pf2 /= 2f;
					pf = Min(pf, pf2);
				}
				
				// The shot needs pf above half run speed, or above 0.175 run speed when
				// IsDefendingThird holds for the kick spot.
				if(g_base.speedRun * 0.5f < pf ||
				   (IsDefendingThird(Inv(n), m_ai.posKick) &&
				    g_base.speedRun * 0.175f < pf))
				{
					// Multiplier on pf for GetShotSuccess: 4 in the shooting area, 3 within 22.5
					// units of the goal, else 2.
					if(IsShotedArea((n + 1) % 2, m_ai.posKick, 0f))
						pf2 = 4f;
					else if(GetLength(area, m_ai.posKick) < 22.5f)
						pf2 = 3f;
					else
						pf2 = 2f;
					
					float pb = GetShotSuccess(pf * pf2, g_base.speedRun2);
					if(m_ai.fSuccess < pb)
					{
						m_ai.fSuccess = pb;
						m_ai.nPlayer = -1;
						angle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
						                               - GetAngle(m_ai.posKick, area + vecMove)));
						m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, area + vecMove), false, true, angle);
						kickAngle = GetAngle(m_ai.posKick, area + vecMove);
						length = GetLength(m_ai.posKick, area + vecMove);
						// The stored target lies 5 units past the aim point along the kick
						// direction.
						m_ai.pos = m_ai.posKick + GetUnitVector(kickAngle) * (length + 5f);
					}
				}
			}
		}
	}

	/// <summary>
	/// First-time pass version of GetAiValueKick: same receiver filters except the position-3
	/// check, with smaller radii and different angle rules per band.
	/// </summary>
	void GetAiValueDirectKick(int n, int i)
	{
		if(m_player_[n, i].bStateSub_[11])
		   return;
		if(m_ai.player.i == i)
		   return;
		
		Vector2 vecMove;
		Vector2 posArea;
		Vector2 posP;
		float kickAngle;
		float playerAngle;
		float angle2;
		float speed;
		float speed2;
		float pf;
		float pf2;
		float pf3;
		float ballAngle;
		float offsideLine = GetOffsideLineAi(Inv(n));
		
		if(n == 0 && offsideLine > m_ai.posPlayer_[n, i].y ||
		   n != 0 && offsideLine < m_ai.posPlayer_[n, i].y)
		{
			if(Min(m_nPlayerCount2_[0],
			       m_nPlayerCount2_[1]) > 5)
				return;
		}
		
		posP = m_ai.posPlayer_[n, i];
		speed = g_base.speedRun * 751f / 1000f *
			GetIndexBallMove(GetLength(m_ai.posKick, m_ai.posPlayer_[n, i]),
			                 0, 0);
		int spKick = (int)Min(15f, GetLength(m_ai.posKick, posP) / 2.5f);
		speed2 = GetKickSpeed(spKick, 0, n);
		
		ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
		                                   - GetAngle(m_ai.posKick, posP)));
		int vAngle = GetVAngle(GetLength(m_ai.posKick, posP), true, false, ballAngle);
		
		for(int i2 = 0; i2 < 16; i2++)
		{
			for(int j2 = 0; j2 < 3; j2++)
			{
				float sp = speed;
				
				if(g_base.speedRun / 4f < GetLength(m_player_[n, i].move) &&
				   1.5707964f < Mathf.Abs(GetCalcAngle(
					(3.1415927f / 8f) * i2 - GetAngle(m_player_[n, i].move))))
					sp -= g_base.speedRun * 250f;
				
				// Radii here are sp/3, 2sp/3 and sp, so the farthest target equals the smallest in
				// GetAiValueKick times two.
				vecMove = GetUnitVector((3.1415927f / 8f) * i2) *
					sp * (j2 + 1) / 3f;
				
				if(!IsFieldArea(posP + vecMove))
					continue;
				
				playerAngle = GetAngle(m_ai.player.pos, m_ai.posKick);
				kickAngle = GetAngle(m_ai.posKick, posP + vecMove);
				angle2 = GetAngle(m_ai.posKick, GetGoalPos((n + 1) % 2));
				
				// Short band has no dribble-timer exception here; the target must lie within 120
				// degrees of playerAngle.
				if(10f * g_ct.height / 104f < GetLength(m_ai.posKick, posP + vecMove)
				   && GetLength(m_ai.posKick, posP + vecMove) < 25f * g_ct.height / 104f
				   && Mathf.Abs(GetCalcAngle(kickAngle - playerAngle)) < 2.0943952f)
				{
					pf = 9999f;
					pf2 = 9999f;
					for(int i3 = 0; i3 < m_nPlayerCount2_[Inv(n)]; i3++)
					{
						int n2 = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
						                                             m_ai.posPlayer_[(n + 1) % 2, i3]),
						                                             speed2, 0));
						pf3 = GetInterceptSpeed(out posArea,
						                        m_ai.posPlayer_[(n + 1) % 2, i3] + m_player_[(n + 1) % 2, i3].move * n2,
						                        m_ai.posKick, posP + vecMove,
						                        0, 0);
						if(GetLength(posP,
						             posArea)<
						   GetLength(m_ai.posPlayer_[(n + 1) % 2, i3],
						             posArea))
							pf3 = Max(pf3,
							          g_base.speedRun);
						pf = Min(pf,
						         pf3);
						if(i3 != m_nPlayerGk_[Inv(n)])
							pf2 = Min(pf2,
								      GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, i3],
								                        posP + vecMove,
								                        GetGoalPos((n + 1) % 2),
								                        m_ai.player.param.speedShot, 0));
					}
					
					pf3 = GetPassSuccess(pf, pf2, kickAngle, angle2,
					                     offsideLine < (posP + vecMove).y, m_ai.posKick, posP, vecMove,
					                     GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, false);
					if(m_ai.fSuccess < pf3)
					{
						m_ai.fSuccess = pf3;
						m_ai.nPlayer = i;
						ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
						                                   - GetAngle(m_ai.posKick, posP + vecMove)));
						m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, posP + vecMove), false, false, ballAngle);
						m_ai.pos = posP + vecMove;
					}
				}
				else if(25f * g_ct.height / 104f <= GetLength(m_ai.posKick, posP + vecMove)
				        && Mathf.Abs(GetCalcAngle(kickAngle - angle2)) < 1.0471976f
				        && Mathf.Abs(GetCalcAngle(kickAngle - playerAngle)) < 2.0943952f)
				{
					pf = 9999f;
					pf2 = 9999f;
					for(int i3 = 0; i3 < m_nPlayerCount2_[Inv(n)]; i3++)
					{
						int n2 = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
						                                             m_ai.posPlayer_[(n + 1) % 2, i3]),
						                                             speed2, 0));
						pf3 = GetInterceptSpeed(out posArea,
						                        m_ai.posPlayer_[(n + 1) % 2, i3] + m_player_[(n + 1) % 2, i3].move * n2,
						                        m_ai.posKick, posP + vecMove,
						                        0, 0);
						if(GetLength(posP,
						             posArea)<
						   GetLength(m_ai.posPlayer_[(n + 1) % 2, i3],
						             posArea))
							pf3 = Max(pf3,
							          g_base.speedRun);
						pf = Min(pf,
						         pf3);
						if(i3 != m_nPlayerGk_[Inv(n)])
							pf2 = Min(pf2,
								      GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, i3],
								                        posP + vecMove,
								                        GetGoalPos((n + 1) % 2),
								                        m_ai.player.param.speedShot, 0));
					}
					
					pf3 = GetPassSuccess(pf, pf2, kickAngle, angle2,
					                     offsideLine < (posP + vecMove).y, m_ai.posKick, posP, vecMove,
					                     GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, false);
					if(m_ai.fSuccess < pf3)
					{
						m_ai.fSuccess = pf3;
						m_ai.nPlayer = i;
						ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
						                                   - GetAngle(m_ai.posKick, posP + vecMove)));
						m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, posP + vecMove), false, false, ballAngle);
						m_ai.pos = posP + vecMove;
					}
					else if(-0.25f < m_ai.vecTouch.y &&
					        Mathf.Abs(GetCalcAngle(playerAngle - kickAngle)) < 2.0943952f)
					{
						pf = 9999f;
						pf2 = 9999f;
						for(int i3 = 0; i3 < m_nPlayerCount2_[Inv(n)]; i3++)
						{
							int n2 = Min(250, GetIndexBallMove(GetLength(m_ai.posKick, m_ai.posPlayer_[(n + 1) % 2, i3]), speed2, 0));
							pf3 = GetInterceptSpeed(out posArea,
							                        m_ai.posPlayer_[(n + 1) % 2,i3] + m_player_[(n + 1) % 2, i3].move * n2,
							                        m_ai.posKick, posP + vecMove,
							                        0, vAngle);
							if(GetLength(posP, posArea) < GetLength(m_ai.posPlayer_[(n + 1) % 2, i3], posArea))
								pf3 = Max(pf3, g_base.speedRun);
							pf = Min(pf, pf3);
							if(i3 != m_nPlayerGk_[Inv(n)])
								pf2 = Min(pf2, GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, i3], posP + vecMove, GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot, 0));
						}
						pf3 = GetPassSuccess(pf, pf2, kickAngle, angle2,
						                     offsideLine < (posP + vecMove).y, m_ai.posKick, posP, vecMove,
						                     GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, true);
						if(m_ai.fSuccess < pf3)
						{
							m_ai.fSuccess = pf3;
							m_ai.nPlayer = i;
							ballAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
							                                   - GetAngle(m_ai.posKick, posP + vecMove)));
							m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, posP + vecMove), true, false, ballAngle);
							m_ai.pos = posP + vecMove;
						}
					}
				}
			}
		}
	}
	
	// ダイレクトパス 決定
	int GetAiValueDirectKickEnd(ref INPUTDATA input, int n)
	{
		if(m_ai.nPlayer == -1 &&
		   m_ai.posKick.y < Max(0f, (g_ct.height / 2f) - (g_ct.height / 3f)))
			return -1;
		
		if(2f < m_ai.fSuccess)
		{
			Vector2 vecMove = m_ai.pos;
			input.nX = (int)vecMove.x;
			input.nY = (int)vecMove.y;
			
			float ballAngle = GetAngle(m_ai.posKick, vecMove) + (11.25f * Mathf.Deg2Rad);
			int iAngle = (int)(ballAngle / (22.5f * Mathf.Deg2Rad)) + 8;
			input.nIAngle = iAngle;
			
			input.nVAngle = m_ai.nVAngle;
			if(m_ai.nPlayer == -1)
				input.nPlayer = 0;
			else
				input.nPlayer = m_ai.nPlayer;
			input.nSpeed = Min(12, (int)(GetLength(m_ai.player.pos, new Vector2(input.nX, input.nY)) / 4f));
			
			m_team_[n].nComPlay = 2;
			return 0;
		}
		return -1;
	}

	// セットプレー（ダイレクトのみ）
	void GetAiValueSetplayBegin(int n)
	{
		// Nothing is tried when the kick spot's y is negative or when m_nMode is outside 15 to 18.
		if(m_ai.posKick.y < 0f)
			return;
		switch(m_nMode)
		{
		case 15:
		case 16:
		case 17:
		case 18:
			break;
		default:
			return;
		}
		
		Vector2 area;
		Vector2 vecMove;
		float speed;
		float kickAngle;
		float pf;
		float pf2;
		float ballAngle;
		float angle;
		float length;
		
		if(-0.25f < m_ai.vecTouch.y)
			speed = m_ai.player.param.speedShot;
		else
			speed = m_ai.player.param.speedShot * 0.75f;
		
		area = GetGoalPos((n + 1) % 2);
		// The reference direction is from m_ai.player to the kick spot, and aim points must lie
		// within 60 degrees of it unless IsShotedArea holds.
		ballAngle = GetAngle(m_ai.player.pos, m_ai.posKick);
		
		for(int i = 0; i < 5; i++)
		{
			int j2 = UnityEngine.Random.Range(0, 9);
			vecMove = new Vector2((j2 - 4f) * (3.5f / 4f), 0f);
			kickAngle = GetAngle(m_ai.posKick, area + vecMove);
			
			if(Mathf.Abs(GetCalcAngle(kickAngle - ballAngle)) <
			   1.0471976f
			   || IsShotedArea(Inv(n), m_ai.posKick, 0f))
			{
				pf = 9999f;
				for(int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
				{
					pf2 = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j],
					                        m_ai.posKick, area + vecMove,
					                        speed, 0);
					if(j != m_nPlayerGk_[Inv(n)])
						pf2 /= 2f;
					pf = Min(pf, pf2);
				}
				
				// Without enough space the shot is still accepted once m_time exceeds
				// m_timeRestart by more than 4000.
				if(g_base.speedRun * 0.5f < pf ||
				   m_timeRestart + 4000 < m_time)
				{
					if(IsShotedArea((n + 1) % 2, m_ai.posKick, 0f))
						pf2 = 4f;
					else if(GetLength(area, m_ai.posKick) < 22.5f)
						pf2 = 3f;
					else
						pf2 = 2f;
					
					float pb = GetShotSuccess(pf * pf2, g_base.speedRun2);
					if(m_ai.fSuccess < pb)
					{
						m_ai.fSuccess = pb;
						m_ai.nPlayer = -1;
						angle = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick)
						                               - GetAngle(m_ai.posKick, area + vecMove)));
						m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, area + vecMove), false, true, angle);
						kickAngle = GetAngle(m_ai.posKick, area + vecMove);
						length = GetLength(m_ai.posKick, area + vecMove);
						m_ai.pos = m_ai.posKick + GetUnitVector(kickAngle) * (length + 5f);
					}
				}
			}
		}
	}
}
