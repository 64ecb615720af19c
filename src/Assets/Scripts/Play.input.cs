/*
 * Turns one decoded gesture for side n (an INPUTDATA whose nState holds a TYPESTATE) into changes
 * to Play's shared state. InputMain discards input while m_time is below 1000, filters side 0's
 * gestures by g_.nRondoScore stage, may queue an automatic goalkeeper touch, and screens gestures
 * by the current match mode before dispatching to a handler. The handlers mostly rewrite the
 * selected player's nState and bStateSub_ flags in m_player_, usually leaving substitution and PK
 * states alone. The remaining methods are geometry helpers: nearest-player searches, and
 * GetZonePos with its GetFarPos helpers, which place a player and push that spot clear of restart
 * distances and penalty areas.
 */
using UnityEngine;

public partial class Play : MonoBehaviour {

	/// <summary>
	/// Called per side n with that side's gesture; a gesture that reaches the dispatch is consumed
	/// by setting input.nState to NONE at the end.
	/// </summary>
	void InputMain(ref INPUTDATA input, int n)
	{
		// Until m_time reaches 1000 every gesture is cleared and tap-auto is reset, so none of the
		// logic below runs.
		if(m_time < 1000)
		{
			input.nState = (int)TYPESTATE.NONE;

			m_bTapAuto = false;
			m_timeTapAuto = 0;

			return;
		}

		// This filtering applies only to side 0, only while g_.nRondoScore is below 240, and only
		// until 7500 has passed since m_timeFirstInput (or while it is still 0).
		if(n == 0)
		{
		if(g_.nRondoScore < 240)
		{
			if(m_timeFirstInput == 0 || m_timeFirstInput + 7500 > m_time)
			{
				// m_timeFirstInput is latched by the first FLICK_90 or TOUCH; e.g. latched at
				// 2000, the filter stays active until m_time exceeds 9500.
				if(m_timeFirstInput == 0)
				{
					if(input.nState == (int)TYPESTATE.FLICK_90 || input.nState == (int)TYPESTATE.TOUCH)
					{
						m_timeFirstInput = m_time;
					}
				}

				// Score values not listed pass straight through. In the listed ones, any m_time
				// below 5000 blocks, and until m_bFirstInput is set only one kind of gesture is
				// let through.
				switch (g_.nRondoScore)
				{
				case 0:
		        	// && binds tighter than ||, so the nY clause applies even after m_bFirstInput
		        	// is set: with height 100 the threshold is -48, so nY -49 passes and nY -40 is
		        	// blocked.
		        	if(m_time < 5000 || !m_bFirstInput && input.nState != (int)TYPESTATE.FLICK_90 || input.nY > -(int)(g_ct.height/2f-2))
		        	{
		                input.nState = (int)TYPESTATE.NONE;
		                return;
		            }
		            break;

				case 10:
					// Needs a TOUCH at least 400 after m_timeClickRaw with the cursor at least 2
					// from m_posClickRaw; case 20 below is the reverse, a quick and nearly still
					// touch. Both apply only when g_.nOperation is 0.
					if(m_time < 5000 || g_.nOperation == 0 && !m_bFirstInput && (input.nState != (int)TYPESTATE.TOUCH || m_time - m_timeClickRaw < 400 || GetLength(m_posClickRaw, m_posCursor) < 2))
		        	{
		                input.nState = (int)TYPESTATE.NONE;
		                return;
		            }
		            break;

				case 20:
		        	if(m_time < 5000 || g_.nOperation == 0 && !m_bFirstInput && (input.nState != (int)TYPESTATE.TOUCH || m_time - m_timeClickRaw > 400 || GetLength(m_posClickRaw, m_posCursor) > 2))
		        	{
		                input.nState = (int)TYPESTATE.NONE;
		                return;
		            }
		            break;

				case 60:
				case 70:
		        	// Cases 60 and 70 accept only a FLICK_90 with nVAngle at most 2; case 80
		        	// requires nVAngle above 2.
		        	if(m_time < 5000 || !m_bFirstInput && (input.nState != (int)TYPESTATE.FLICK_90 || input.nVAngle > 2))
		        	{
		                input.nState = (int)TYPESTATE.NONE;
		                return;
		            }
		            break;

				case 80:
		        	if(m_time < 5000 || !m_bFirstInput && (input.nState != (int)TYPESTATE.FLICK_90 || input.nVAngle <= 2))
		        	{
		                input.nState = (int)TYPESTATE.NONE;
		                return;
		            }
		            break;

				case 180:
		        	// Here the early block applies only when g_.nTry is 5.
		        	if(m_time < 5000 && g_.nTry==5)
		        	{
		                input.nState = (int)TYPESTATE.NONE;
		                return;
		            }
		            break;
		        }
			}
		}
		}

		if(n == 0)
		{
		// Runs after the filters, so only a gesture that survived them can set m_bFirstInput,
		// which lifts the !m_bFirstInput conditions above and hides the m_uiPointTry text.
		if(!m_bFirstInput && m_time > 1000)
		{
			switch ((TYPESTATE)input.nState)
			{
			case TYPESTATE.TOUCH:
			case TYPESTATE.FLICK_45:
			case TYPESTATE.FLICK_90:
			case TYPESTATE.DRAG:
				m_bFirstInput = true;
				m_uiPointTry.GetComponent<UnityEngine.UI.Text>().enabled = false;
				break;
			}
		}
		}
		// Automatic keeper response: when the other side touched the ball last, m_ball.nKick is 2
		// and no catch is pending, a TOUCH toward a computed point is written into m_input_[n].
		// Setting nCatchAuto to 1 makes this condition fail on later calls while it stays 1.
		if(m_nMode == 0
		&& m_nLastBallTouch != n
		&& m_ball.nKick == 2
		&& m_team_[n].nCatchAuto == 0
		&& !m_player_[n,m_nPlayerGk_[n]].bStateSub_[(int)STATESUB.GK_CATCH_READY]
		)
		{
		    Vector2 pos = GetBallStopPos(ref m_ball);
		    
		    Vector2 rPoint, point;
		    Vector2 startPoint = m_player_[n,m_nPlayerGk_[n]].pos;
		    // rPoint comes from this GetLength overload, given the keeper position and the ball's
		    // path from m_ball.pos to its stop point pos.
		    GetLength(out rPoint, startPoint, m_ball.pos, pos, true);

			Vector2 vUnitVector = GetUnitVector(GetAngle(startPoint,rPoint));
			Vector2 posGoal1 = GetGoalPos(n)+new Vector2(-g_ct.widthGoal/2,0);
			Vector2 posGoal2 = GetGoalPos(n)+new Vector2(g_ct.widthGoal/2,0);
			// If the ray from the keeper toward rPoint crosses the goal line between the posts,
			// the target becomes a post: posGoal1 when the keeper-to-posGoal1 segment crosses the
			// ball-to-crossing segment, otherwise posGoal2.
			if(GetCrossPoint(out point, startPoint, startPoint + vUnitVector * 10, posGoal1, posGoal2))
			{
				if(GetCrossPoint(out point,startPoint,posGoal1 , m_ball.pos,point))
				{
					rPoint = posGoal1;
				}
				else
				{
					rPoint = posGoal2;
				}
			}

		    m_input_[n].nState = (int)TYPESTATE.TOUCH;
		    m_input_[n].nX = (int)(rPoint.x);
		    m_input_[n].nY = (int)(rPoint.y);
		    m_input_[n].nDrive = 0;
		    // The angle is measured from the selected player nSel, not the keeper. Speed is
		    // distance/2.51 truncated and clamped to 1..15: distance 10 gives 3, distance 1 gives
		    // 0 and then 1, and distance 100 gives 39 and then 15.
		    m_input_[n].nDribbleAngle = (int)(GetAngle(m_player_[n,m_team_[n].nSel].pos, rPoint) * 40.743664f);
		    m_input_[n].nVAngle = 0;
		    m_input_[n].nSpeed = Max(1,Min(15,(int)(GetLength(m_player_[n,m_team_[n].nSel].pos, rPoint)/2.51f)));
		    m_input_[n].nPlayer = -1;
		    m_team_[n].nCatchAuto = 1;
		    m_team_[n].bDribbleAuto = false;
		}

		// JUMP skips mode screening and always reaches the dispatch.
		if(input.nState != (int)TYPESTATE.JUMP)
		{
			switch((MODE)m_nMode)
			{
			// These early returns leave input.nState unchanged, while the throw-in and normal-play
			// branches set it to NONE before returning.
			case MODE.PK_TRY1:
			case MODE.PK_TRY2:
			case MODE.REST:
			case MODE.PROTECT:
			case MODE.MATCH:
				return;

			case MODE.PK_NORMAL1:
			case MODE.PK_NORMAL2:
			case MODE.KICKOFF1:
			case MODE.KICKOFF2:
			case MODE.KICKOFF3:
				// For the side with the ball, FLICK_90 is always dropped and TOUCH/FLICK_45 are
				// dropped only in kickoffs, so they pass in PK modes. The other side loses all
				// taps and flicks.
				if(m_nLastBallTouch == n)
				{
					switch((TYPESTATE)input.nState)
					{
					case TYPESTATE.FLICK_90:
						return;
					case TYPESTATE.TOUCH:
					case TYPESTATE.FLICK_45:
						if(m_nMode == (int)MODE.KICKOFF1 || m_nMode == (int)MODE.KICKOFF2 || m_nMode == (int)MODE.KICKOFF3)
						{
							return;
						}
						break;
					}
				}
				else
				{
					switch((TYPESTATE)input.nState)
					{
					case TYPESTATE.TOUCH:
					case TYPESTATE.FLICK_45:
					case TYPESTATE.FLICK_90:
						return;
					}
				}
				break;

			case MODE.THROWIN_SHOOT:
			case MODE.THROWIN_SHOOT2:
				// The throwing side passes every gesture; for the other side, taps and flicks are
				// cleared and dropped.
				if(m_nLastBallTouch == n)
				{
				}
				else
				{
		    		switch((TYPESTATE)input.nState)
		    		{
		    		case TYPESTATE.TOUCH:
		    		case TYPESTATE.FLICK_45:
		    		case TYPESTATE.FLICK_90:
		                input.nState = (int)TYPESTATE.NONE;
		     			return;
		    		}
				}
				break;

			case MODE.NORMAL_LEFT:
			case MODE.NORMAL_RIGHT:
			case MODE.TACKLE_LEFT:
			case MODE.TACKLE_RIGHT:
			case MODE.FREEKICK_NORMAL_LEFT:
			case MODE.FREEKICK_NORMAL_RIGHT:
			case MODE.FREEKICK_ZEN1:
			case MODE.FREEKICK_ZEN2:
			case MODE.CORNERKICK_NORMAL_LEFT:
			case MODE.CORNERKICK_ZEN_LEFT:
			case MODE.CORNERKICK_NORMAL_RIGHT:
			case MODE.CORNERKICK_ZEN_RIGHT:
			case MODE.GOALKICK_NORMAL:
			case MODE.GOALKICK_NORMAL2:
			case MODE.FREEKICK_LOOSEBALL:
			case MODE.FREEKICK_LOOSEBALL2:
				// The side in possession keeps FLICK_90 (the kick) and DRAG/FAKE kinds but not
				// TOUCH, FLICK_45 or HOLD.
				if(m_nLastBallTouch == n)
				{
		    		switch((TYPESTATE)input.nState)
		    		{
		    		case TYPESTATE.TOUCH:
		    		case TYPESTATE.FLICK_45:
		    		case TYPESTATE.HOLD:
		    			return;
		        	}
				}
				else
				{
		    		switch((TYPESTATE)input.nState)
		    		{
		    		case TYPESTATE.TOUCH:
		    		case TYPESTATE.FLICK_45:
		    		case TYPESTATE.FLICK_90:
		                input.nState = (int)TYPESTATE.NONE;
		    			return;
				    }
				}
				break;
			}
		}

		switch((TYPESTATE)input.nState)
		{
		case TYPESTATE.TOUCH:
    		// Checks m_nLastBallTouch == 0 regardless of n. With no live touches and tap-auto off,
    		// the cursor position and time are saved as the reference for FLICK_45 throttling.
    		if(m_nLastBallTouch == 0 && Input.touchCount == 0 && !m_bTapAuto)
    		{
    			m_posCursorAuto = m_posCursor;
				m_timeCursorAuto = m_time;
			}
			InputDribble(ref input, n);
			break;
		case TYPESTATE.FLICK_45:
			m_team_[n].nNext = 0;
			// FLICK_45 redirects the dribble only after the cursor moves more than 4 or more than
			// 400 passes: reference at 3000, a flick at 3300 that moved 2 is ignored, one at 3401
			// is applied and becomes the new reference.
			if(GetLength(m_posCursor, m_posCursorAuto) > 4 || m_timeCursorAuto + 400 < m_time)
			{
				InputDribble(ref input, n);
				m_posCursorAuto = m_posCursor;
				m_timeCursorAuto = m_time;
			}
			break;

		case TYPESTATE.FLICK_90:
			InputKick(ref input, n);
			m_team_[n].bDribbleAuto = false;
			break;

		case TYPESTATE.FLICK_135:
			InputKickCancel(n);
			break;

		// HOLD selects input.nPlayer when one is given; when side n lacks possession it also calls
		// SetMarker with 10f.
		case TYPESTATE.HOLD:
			if(input.nPlayer != -1)
			{
				InputSellect(ref input, n);
			}
			if(m_nLastBallTouch != n)
			{
				SetMarker(n, 10f);
			}
			break;

		case TYPESTATE.FAKE:
			m_team_[n].bDribbleAuto = false;
			if(m_nLastBallTouch == n)
			{
				InputFake(n);
			}
			break;

		case TYPESTATE.FAKEDRIBBLE:
			m_team_[n].bDribbleAuto = false;
			if(m_nLastBallTouch == n)
			{
				InputDribbleFake(n);
			}
			break;

		case TYPESTATE.JUMP:
			InputJump(n);
			break;

		case TYPESTATE.DRAG:
			InputRun(ref input, n);
			break;
		}
		input.nState = (int)TYPESTATE.NONE;
	}

	/// <summary>
	/// The player to control is an explicit input.nPlayer, else the assigned kicker in restart
	/// modes, else GetNearAnglePlayer. Switching resets the old player to DRIBBLE and recomputes
	/// angle and speed from the new player's position. The new player then becomes HOLD or
	/// DRIBBLE_END.
	/// </summary>
	void InputDribble(ref INPUTDATA input, int n)
	{
		m_timeDribbleDashBegin = 0;
    	m_player_[n,m_team_[n].nSel].bStateSub_[(int)STATESUB.SPRINT] = false;
    	m_player_[n,m_team_[n].nSel].bStateSub_[(int)STATESUB.SHOOT_TRY] = false;

		int n2;
		bool bKicker = false;
		// bKicker needs a mode other than NORMAL and an assigned kicker (not -1); the switch then
		// limits it to the listed restart and normal modes.
		if(m_nMode != (int)MODE.NORMAL && m_team_[n].nKickerPlayer != -1)
		{
			switch((MODE)m_nMode)
			{
			case MODE.NORMAL_LEFT:
			case MODE.NORMAL_RIGHT:
			case MODE.TACKLE_LEFT:
			case MODE.TACKLE_RIGHT:
			case MODE.FREEKICK_NORMAL_LEFT:
			case MODE.FREEKICK_NORMAL_RIGHT:
			case MODE.FREEKICK_ZEN1:
			case MODE.FREEKICK_ZEN2:
			case MODE.CORNERKICK_NORMAL_LEFT:
			case MODE.CORNERKICK_ZEN_LEFT:
			case MODE.CORNERKICK_NORMAL_RIGHT:
			case MODE.CORNERKICK_ZEN_RIGHT:
			case MODE.THROWIN_SHOOT:
			case MODE.THROWIN_SHOOT2:
			case MODE.GOALKICK_NORMAL:
			case MODE.GOALKICK_NORMAL2:
			case MODE.FREEKICK_LOOSEBALL:
			case MODE.FREEKICK_LOOSEBALL2:
				bKicker = true;
				break;
			}
		}

		if(input.nPlayer != -1)
		{
			n2 = input.nPlayer;
		}
		else if(bKicker)
		{
			n2 = m_team_[n].nKickerPlayer;
		}
		else
		{
			n2 = GetNearAnglePlayer(ref input, n);
		}

		if(m_team_[n].nSel != n2)
		{
			// Players mid-substitution or in PK keep their state when deselected; blown-away
			// players and all others return to DRIBBLE.
			switch(m_player_[n,m_team_[n].nSel].nState)
			{
			case (int)PLAYER_STATE.SUB_CHANGE1:
			case (int)PLAYER_STATE.SUB_CHANGE2:
			case (int)PLAYER_STATE.SUB_CHANGE_INTERFERENCE1:
			case (int)PLAYER_STATE.PK:
				break;
			case (int)PLAYER_STATE.BLOWN_AWAY:
			case (int)PLAYER_STATE.BLOWN_AWAY2:
				m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.DRIBBLE;
				break;
			default:
				m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.DRIBBLE;
				break;
			}

			m_team_[n].nSel = n2;
			m_team_[n].nNext = 0;
			// Same angle scaling and 1..15 speed clamp as the keeper touch in InputMain,
			// recomputed because the player changed.
			input.nDribbleAngle = (int)(GetAngle(m_player_[n,m_team_[n].nSel].pos, new Vector2(input.nX, input.nY)) * 40.743664f);
			input.nSpeed = Max(1,Min(15,(int)(GetLength(m_player_[n,n2].pos, new Vector2(input.nX, input.nY))/2.51f)));
			input.nVAngle = 0;
		}
		
		switch(m_player_[n,m_team_[n].nSel].nState)
		{
		case (int)PLAYER_STATE.SUB_CHANGE1:
		case (int)PLAYER_STATE.SUB_CHANGE2:
		case (int)PLAYER_STATE.SUB_CHANGE_INTERFERENCE1:
			break;
		case (int)PLAYER_STATE.BLOWN_AWAY:
		case (int)PLAYER_STATE.BLOWN_AWAY2:
			m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.DRIBBLE_END;
			break;
		// In PK the state is kept only when side n touched the ball last; otherwise the goto
		// applies the default rules.
		case (int)PLAYER_STATE.PK:
			if(m_nLastBallTouch == n)
			{
			}
			else
			{
				goto default;
			}
			break;

		default:
			// HOLD when this player already has the ball, or when the ball is slower than a
			// quarter of g_base.speedRun; a faster ball gives DRIBBLE_END.
			if(m_nLastBallTouch == n && m_nLastBallTouchPlayer == n2)
			{
				m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.HOLD;
			}
			else if(m_ball.speed < g_base.speedRun/4)
			{
				m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.HOLD;
			}
			else
			{
				m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.DRIBBLE_END;
			}
			break;
		}
	}

	/// <summary>
	/// input.nPlayer is used directly as the index; InputMain calls this only when it is not -1.
	/// Each player outside substitution and PK states is rewritten: the selected one becomes
	/// DRIBBLE_DECOY unless flagged MIDDLE_ATTACK, and every other one becomes NONE.
	/// </summary>
	void InputSellect(ref INPUTDATA input, int n)
	{
		m_team_[n].nSel = input.nPlayer;

		for(int i=0;i<m_nPlayerCount2_[n];i++)
		{
			switch(m_player_[n,i].nState)
			{
			case (int)PLAYER_STATE.SUB_CHANGE1:
			case (int)PLAYER_STATE.SUB_CHANGE2:
			case (int)PLAYER_STATE.SUB_CHANGE_INTERFERENCE1:
			case (int)PLAYER_STATE.PK:
				break;

			default:
				if(i == m_team_[n].nSel && !m_player_[n,i].bStateSub_[(int)STATESUB.MIDDLE_ATTACK])
        		{
					// Any DECOY_RUN player on the side is reset to NONE before the selected player
					// takes DRIBBLE_DECOY.
					for(int j=0;j<m_nPlayerCount2_[n];j++)
					{
						if(m_player_[n,j].nState == (int)PLAYER_STATE.DECOY_RUN)
						{
							m_player_[n,j].nState = (int)PLAYER_STATE.NONE;
						}
					}
					m_player_[n,i].nState = (int)PLAYER_STATE.DRIBBLE_DECOY;
	    		}
	    		else
	    		{
					m_player_[n,i].nState = (int)PLAYER_STATE.NONE;
				}
				break;
			}
		}
	}

	/// <summary>
	/// input.nPlayer is the index of the dragged player. With possession it runs; without
	/// possession it is told to mark the opponent nearest the drag point.
	/// </summary>
	void InputRun(ref INPUTDATA input, int n)
	{
		int n2 = input.nPlayer;
		switch(m_player_[n,n2].nState)
		{
		case (int)PLAYER_STATE.SUB_CHANGE1:
		case (int)PLAYER_STATE.SUB_CHANGE2:
		case (int)PLAYER_STATE.SUB_CHANGE_INTERFERENCE1:
			break;
		default:
			if(m_nLastBallTouch == n)
			{
				m_player_[n,n2].nState = (int)PLAYER_STATE.RUN;
			}
			else
			{
				// The 9999 sentinel makes GetNearPlayer start from index 0, so nMarker always gets
				// a player index and never -1.
				m_player_[n,n2].nMarker = GetNearPlayer(ref m_team_[Inv(n)], ref m_player_, new Vector2(input.nX, input.nY), 9999);
        		m_player_[n,n2].nState = (int)PLAYER_STATE.NONE;
			}
			break;
		}
	}

	/// <summary>
	/// A BLOWN_AWAY player becomes FOUL_KICK and any other player becomes KICK. For side 0 only,
	/// the kick-point timer starts and m_planeCursorPoint2 is placed at the cursor, at height 0.5,
	/// with the arrow's rotation.
	/// </summary>
	void InputKick(ref INPUTDATA input, int n)
	{
    	m_player_[n,m_team_[n].nSel].bStateSub_[(int)STATESUB.SPRINT] = false;
    	m_player_[n,m_team_[n].nSel].bStateSub_[(int)STATESUB.SHOOT_TRY] = false;

		switch(m_player_[n,m_team_[n].nSel].nState)
		{
		case (int)PLAYER_STATE.SUB_CHANGE1:
		case (int)PLAYER_STATE.SUB_CHANGE2:
		case (int)PLAYER_STATE.SUB_CHANGE_INTERFERENCE1:
		case (int)PLAYER_STATE.PK:
			break;
		case (int)PLAYER_STATE.BLOWN_AWAY:
			m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.FOUL_KICK;
			if(n == 0)
			{
				m_timeKickPointBegin = m_time;
				m_planeCursorPoint2.transform.position = new Vector3(m_posCursor.x, 0.5f, m_posCursor.y);
				m_planeCursorPoint2.transform.rotation = m_planeCursorArrow.transform.rotation;
			}
			break;
		default:
			m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.KICK;
			if(n == 0)
			{
				m_timeKickPointBegin = m_time;
				m_planeCursorPoint2.transform.position = new Vector3(m_posCursor.x, 0.5f, m_posCursor.y);
				m_planeCursorPoint2.transform.rotation = m_planeCursorArrow.transform.rotation;
			}
			break;
		}
	}

	/// <summary>
	/// Acts only on KICK_CHARGE or SUB_CHANGE2, which move to KICK_END; side 0 also clears the
	/// kick-point timer, hides the cursor plane and clears m_bKicking.
	/// </summary>
	void InputKickCancel(int n)
	{
		if(m_player_[n,m_team_[n].nSel].nState == (int)PLAYER_STATE.KICK_CHARGE || m_player_[n,m_team_[n].nSel].nState == (int)PLAYER_STATE.SUB_CHANGE2)
		{
			if(n==0)
			{
				m_timeKickPointBegin = 0;
				m_planeCursorPoint2.renderer.enabled = false;
			}
			if(n == 0)
			{
          		m_bKicking = false;
    		}
			m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.KICK_END;
		}
	}

	/// <summary>
	/// Sets SHOOT_TRY and restarts the kick state. Unlike InputKick, SUB_CHANGE2 and PK states are
	/// overwritten here.
	/// </summary>
	void InputFake(int n)
	{
		if(n == 0)
		{
			m_timeKickPointBegin = 0;
			m_planeCursorPoint2.renderer.enabled = false;
		}

		m_player_[n,m_team_[n].nSel].bStateSub_[(int)STATESUB.SHOOT_TRY] = true;
		switch(m_player_[n,m_team_[n].nSel].nState)
		{
		case (int)PLAYER_STATE.SUB_CHANGE1:
		case (int)PLAYER_STATE.SUB_CHANGE_INTERFERENCE1:
			break;
		default:
			m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.KICK;
			break;
		}
	}

	/// <summary>
	/// Sets SHOOT_TRY, clears SPRINT and the dribble-dash timer, and returns the player to HOLD
	/// unless it is in SUB_CHANGE1, SUB_CHANGE2 or PK.
	/// </summary>
	void InputDribbleFake(int n)
	{
		m_timeDribbleDashBegin = 0;
		m_player_[n,m_team_[n].nSel].bStateSub_[(int)STATESUB.SHOOT_TRY] = true;
		m_player_[n,m_team_[n].nSel].bStateSub_[(int)STATESUB.SPRINT] = false;
		switch(m_player_[n,m_team_[n].nSel].nState)
		{
		case (int)PLAYER_STATE.SUB_CHANGE1:
		case (int)PLAYER_STATE.SUB_CHANGE2:
		case (int)PLAYER_STATE.PK:
			break;
		default:
			m_player_[n,m_team_[n].nSel].nState = (int)PLAYER_STATE.HOLD;
			break;
		}
	}

	/// <summary>
	/// Linear scan for the closest player to point, using fLength as an exclusive maximum distance;
	/// ties keep the lower index. With fLength exactly 9999 the fallback is 0, otherwise -1 when
	/// nobody is closer than fLength. The kicker is skipped while its own team has the ball.
	/// </summary>
	int GetNearPlayer(ref TEAM team, ref PLAYER[,] player_, Vector2 point, float fLength)
	{
		int n;
		float fDis;
		float fDis2 = fLength;
		if(fLength == 9999)
		{
			n=0;
		}
		else
		{
			n=-1;
		}

		for(int i=0;i<m_nPlayerCount2_[team.n];i++)
		{
			if(team.nKickerPlayer == i && m_nLastBallTouch == team.n)
			{
				continue;
			}

			fDis = GetLength(point, player_[team.n,i].pos);
			if(fDis < fDis2)
			{
				n = i;
				fDis2 = fDis;
			}
		}

		return n;
	}

	/// <summary>
	/// Like GetNearPlayer but always falls back to -1 and also skips MIDDLE_ATTACK players; that
	/// flag is read from m_player_, while distances use the player_ argument.
	/// </summary>
	int GetNearPlayer2(ref TEAM team, ref PLAYER[,] player_, Vector2 point, float fLength)
	{
		int n;
		float fDis;
		float fDis2 = fLength;
			n=-1;

		for(int i=0;i<m_nPlayerCount2_[team.n];i++)
		{
			if(m_player_[team.n,i].bStateSub_[(int)STATESUB.MIDDLE_ATTACK])
			{
				continue;
			}
			if(team.nKickerPlayer == i && m_nLastBallTouch == team.n)
			{
				continue;
			}

			fDis = GetLength(point, player_[team.n,i].pos);
			if(fDis < fDis2)
			{
				n = i;
				fDis2 = fDis;
			}
		}

		return n;
	}

	/// <summary>
	/// Overload over a raw position grid: no players are skipped, and it returns -1 when none is
	/// closer than fLength.
	/// </summary>
	int GetNearPlayer(int n, ref Vector2[,] posPlayer_, Vector2 point, float fLength)
	{

		int i;
		int n2;
		
		float fDis;
		float fDis2 = fLength;

			n2=-1;


		for(i=0;i<m_nPlayerCount2_[n];i++)
		{
			fDis = GetLength(point, posPlayer_[n,i]);
			if(fDis < fDis2)
			{
				n2 = i;
				fDis2 = fDis;
			}
		}

		return n2;
	}


	/// <summary>
	/// Considers only players whose direction from pos is within 120 degrees (2π/3) of the
	/// direction from pos to the team's goal, skipping anyone exactly at pos and the possessing
	/// kicker, and returns the nearest within fLength or -1.
	/// </summary>
	int GetNearDefensePlayer(ref TEAM team, ref PLAYER[,] player_, Vector2 pos, float fLength)
	{

		int n;
		float fDis;
		float fAngleGoal = GetAngle(pos, GetGoalPos(team.n));
		float fAngle;
		float fDis4 = fLength;
		{
			n=-1;
		}

		for(int i=0;i<m_nPlayerCount2_[team.n];i++)
		{
			if(team.nKickerPlayer == i && m_nLastBallTouch == team.n)
			{
				continue;
			}

			if(pos == (Vector2)player_[team.n,i].pos)
			{
			 	continue;
			}

			fAngle = GetAngle(pos, (Vector2)player_[team.n,i].pos);
			if(Mathf.Abs(GetCalcAngle(fAngleGoal - fAngle)) > Mathf.PI*2/3)
			{
				continue;
			}

			fDis = GetLength(pos, (Vector2)player_[team.n,i].pos);

			if(fDis < fDis4)
			{
				n = i;
				fDis4 = fDis;
			}
		}

		return n;
	}

	/// <summary>
	/// Chooses a target that stays length from posCenter. If the zone lies almost straight back
	/// past the player (turn over 157.5 degrees) and nearer than the center, the spot is projected
	/// radially. A turn over 90 degrees either way makes the player step around the center. A zone
	/// inside the radius is pushed out radially, otherwise posZone is kept.
	/// </summary>
	Vector2 GetFarPos(Vector2 posCenter, Vector2 posPlayer, Vector2 posZone, float length)
	{
		float fLength01 = GetLength(posPlayer, posZone);
		float fLength02 = GetLength(posCenter, posPlayer);
		float fAngle01 = GetAngle(posCenter, posPlayer);
		float fAngle02 = GetAngle(posPlayer, posZone);

		Vector2 posRest;

		if(Mathf.Abs(GetCalcAngle(fAngle01 - fAngle02)) > Mathf.PI*157.5f/180 && fLength01 < fLength02)
		{
			posRest = posCenter + GetUnitVector(GetAngle(posCenter, posZone)) * length;
		}
		else if(GetCalcAngle(fAngle01 - fAngle02) > Mathf.PI/2)
		{
			// The step angle grows with the player's distance from the center: at exactly length
			// away the offset is π/2, a step perpendicular to the center-player line.
			posRest = posPlayer + GetUnitVector(fAngle01 - Mathf.PI/2 * fLength02/length) * length;
		}
		else if(GetCalcAngle(fAngle01 - fAngle02) < -Mathf.PI/2)
		{
			posRest = posPlayer + GetUnitVector(fAngle01 + Mathf.PI/2 * fLength02/length) * length;
		}
		else if(GetLength(posCenter, posZone) < length)
		{
			posRest = posCenter + GetUnitVector(GetAngle(posCenter, posZone)) * length;
		}
		else
		{
			posRest = posZone;
		}
		return posRest;
	}
	/// <summary>
	/// Casts the ray from posCenter toward posZone against three box edges: x=-lengthX, x=+lengthX,
	/// then y=lengthY, taking the first that hits. A negative lengthY makes the box extend
	/// downward. With no hit posZone is returned unchanged.
	/// </summary>
	Vector2 GetFarPos2(Vector2 posCenter, Vector2 posPlayer, Vector2 posZone, float lengthX, float lengthY)
	{
		Vector2 v1;
		Vector2 v2;
		Vector2 vUv = GetUnitVector(GetAngle(posCenter, posZone));
		if(GetCrossPoint(out v1, posCenter + new Vector2(-lengthX,0), posCenter + new Vector2(-lengthX,lengthY), posCenter, posCenter + vUv*100))
		{
			v2 = v1;
		}
		else if(GetCrossPoint(out v1, posCenter + new Vector2(lengthX,0), posCenter + new Vector2(lengthX,lengthY), posCenter, posCenter + vUv*100))
		{
			v2 = v1;
		}
		else if(GetCrossPoint(out v1, posCenter + new Vector2(-lengthX,lengthY), posCenter + new Vector2(lengthX,lengthY), posCenter, posCenter + vUv*100))
		{
			v2 = v1;
		}
		else
		{
			return posZone;
		}

		float fLength = GetLength(posPlayer, v2);

		// The exit point is pushed further out along the ray by the player's distance to it, so a
		// player farther from the edge is placed farther beyond it.
		return v2 + vUv * fLength;
	}

	/// <summary>
	/// Builds a target from a formation slot in player.posPosition_ and a center chosen by
	/// g_play.nTime, mirrored for side 1. It then pushes the target out of restart clearances and
	/// penalty areas, and for throw-ins hands the defending side to GetWallPos.
	/// </summary>
	Vector2 GetZonePos(ref TEAM team, ref PLAYER player, int n, int i)
	{		
    	Vector2 posRest = new Vector2();
    	Vector2 posCenter = new Vector2(0,0);
 		switch((MODE)m_nMode)
 		{
 		case MODE.NORMAL:
 		case MODE.NORMAL_LEFT:
 		case MODE.NORMAL_RIGHT:
 		case MODE.TACKLE_LEFT:
 		case MODE.TACKLE_RIGHT:
        	posCenter = m_ball.pos;
        	break;

 		case MODE.FREEKICK_NORMAL_LEFT:
 		case MODE.FREEKICK_NORMAL_RIGHT:
        	posCenter = new Vector2(m_ball.pos.x, 10 * g_ct.height/104);
        	break;

 		case MODE.FREEKICK_ZEN1:
 		case MODE.FREEKICK_ZEN2:
        	posCenter = new Vector2(m_ball.pos.x, -10 * g_ct.height/104);
        	break;

 		case MODE.CORNERKICK_NORMAL_LEFT:
 		case MODE.CORNERKICK_ZEN_LEFT:
        	posCenter = new Vector2(0, -45 * g_ct.height/104);
        	break;

 		case MODE.CORNERKICK_NORMAL_RIGHT:
 		case MODE.CORNERKICK_ZEN_RIGHT:
        	posCenter = new Vector2(0, 45 * g_ct.height/104);
        	break;


 		case MODE.PK_NORMAL1:
 		case MODE.PK_NORMAL2:
 		case MODE.PK_TRY1:
 		case MODE.PK_TRY2:
			if(n == 0)
			{
        		posCenter = new Vector2(0, 8 * g_ct.height/104);
			}
			else
			{
        		posCenter = new Vector2(0, -8 * g_ct.height/104);
			}
        	break;

 		case MODE.KICKOFF1:
 		case MODE.KICKOFF2:
 		case MODE.KICKOFF3:
			if(n == 0)
			{
        		posCenter = new Vector2(0, 12 * g_ct.height/104);
			}
			else
			{
        		posCenter = new Vector2(0, -12 * g_ct.height/104);
			}
        	break;

 		case MODE.THROWIN_SHOOT:
        	if(m_ball.pos.y > 10 * g_ct.height/104)
        	{
        		posCenter = new Vector2(m_ball.pos.x, 10 * g_ct.height/104);
        	}
        	else
        	{
        		posCenter = new Vector2(m_ball.pos.x, m_ball.pos.y - 15 * g_ct.height/104);
        	}
        	break;

 		case MODE.THROWIN_SHOOT2:
        	if(m_ball.pos.y < -10 * g_ct.height/104)
        	{
        		posCenter = new Vector2(m_ball.pos.x, -10 * g_ct.height/104);
        	}
        	else
        	{
        		posCenter = new Vector2(m_ball.pos.x, m_ball.pos.y + 15 * g_ct.height/104);
        	}
        	break;

 		case MODE.GOALKICK_NORMAL:
        	posCenter = new Vector2(0, -57.85f * g_ct.height/104 );
        	break;

 		case MODE.GOALKICK_NORMAL2:
        	posCenter = new Vector2(0, 57.85f * g_ct.height/104 );
        	break;

 		case MODE.FREEKICK_LOOSEBALL:
        	posCenter = new Vector2(m_ball.pos.x, 10 * g_ct.height/104);
        	break;

 		case MODE.FREEKICK_LOOSEBALL2:
        	posCenter = new Vector2(m_ball.pos.x, -10 * g_ct.height/104);
        	break;
		}

		Vector2 posLocal;
		// nTime 1 and 9 use slot 0 around the origin. nTime 3 uses slot 0 when g_.nRondoScore is a
		// multiple of 30, with side 0 shrunk to a quarter and pinned just above the bottom edge.
		// Every other nTime uses slot 1.
		if(g_play.nTime == 1 || g_play.nTime == 9)
		{
			posCenter = new Vector2();
			posLocal = player.posPosition_[0];
		}
		else if(g_play.nTime == 3)
		{
			posCenter = new Vector2();
			if(g_.nRondoScore % 30 == 0)
			{
				posLocal = player.posPosition_[0];
				if(n == 0)
				{
					posLocal *= 0.25f;
					posLocal.y = -g_ct.height / 2 + m_heightWarmup -1;
				}
			}
			else
			{
				posLocal = player.posPosition_[1];
			}
		}
		else
		{
			// Subtracting (0, -height/2 + m_heightWarmup/2) raises the center above the ball: with
			// height 100 and m_heightWarmup 20 the center is 40 higher.
			posCenter = (Vector2)m_ball.pos - new Vector2(0, -g_ct.height/2 + m_heightWarmup/2);
			posLocal = player.posPosition_[1];
		}

        if( n==0)
        {
       		// Side 0 adds the slot and side 1 subtracts it, mirroring the shape. x is scaled by
       		// (20 - cy/20)/20: cy 40 gives 0.9, cy -40 gives 1.1. y is half the center's y plus
       		// the slot's y.
       		posRest.x = (( posCenter.x * 2/5 ) + posLocal.x);
       		posRest.x *= ( (20-posCenter.y/20) / 20 );
       		posRest.y = ( posCenter.y * 1/2 ) + posLocal.y;        	
        }
        else
        {
       		posRest.x = (( posCenter.x * 2/5 ) - posLocal.x);
       		posRest.x *= ( (20+posCenter.y/20) / 20 );
       		posRest.y = ( posCenter.y * 1/2 ) - posLocal.y;
        }
		switch((MODE)m_nMode)
		{
 		case MODE.PK_NORMAL1:
 		case MODE.PK_NORMAL2:
 		case MODE.KICKOFF1:
 		case MODE.KICKOFF2:
 		case MODE.KICKOFF3:
			// Only the non-restarting side (m_nRestart != n) is pushed out: beyond the center
			// circle radius plus 1 for PK and kickoffs, and beyond g_ct.lengthFreeKick plus 1 in
			// the modes below.
			if(m_nRestart != n && GetLength(m_ball.pos, posRest) < g_ct.radiusCircle+1)
			{
				posRest = GetFarPos(m_ball.pos, player.pos, posRest, g_ct.radiusCircle+1);
			}
			break;

		case MODE.NORMAL_LEFT:
		case MODE.NORMAL_RIGHT:
		case MODE.TACKLE_LEFT:
		case MODE.TACKLE_RIGHT:
		case MODE.CORNERKICK_NORMAL_LEFT:
		case MODE.CORNERKICK_ZEN_LEFT:
		case MODE.CORNERKICK_NORMAL_RIGHT:
		case MODE.CORNERKICK_ZEN_RIGHT:
		case MODE.THROWIN_SHOOT:
		case MODE.THROWIN_SHOOT2:
		case MODE.FREEKICK_LOOSEBALL:
		case MODE.FREEKICK_LOOSEBALL2:
			if(m_nRestart != n && GetLength(m_ball.pos, posRest) < g_ct.lengthFreeKick)
			{
				posRest = GetFarPos(m_ball.pos, player.pos, posRest, g_ct.lengthFreeKick+1);
			}
			break;

		case MODE.FREEKICK_NORMAL_LEFT:
		case MODE.FREEKICK_NORMAL_RIGHT:
			// Applies to every player now inside area 0, on either side; GetFarPos2 with a
			// negative height sends the target out of the box toward the pitch.
			if(IsPenaltyArea(0, player.pos, 0))
			{
				posRest = GetFarPos2(GetGoalPos(0), player.pos, posRest, g_ct.widthPenaltyArea/2+1, -(g_ct.heightPenaltyArea+1));
			}
			break;

		case MODE.GOALKICK_NORMAL2:
			if(IsPenaltyArea(0, player.pos, 0))
			{
				posRest = GetFarPos2(GetGoalPos(0), player.pos, posRest, g_ct.widthPenaltyArea/2+1, -(g_ct.heightPenaltyArea+1));
			}
			// Non-restarting players near the ball and outside the area band are pushed beyond the
			// circle, then y is clamped so the target stays outside the penalty area line.
			if(m_nRestart != n && player.pos.y < g_ct.height/2 - g_ct.heightPenaltyArea && GetLength(m_ball.pos, player.pos) < g_ct.radiusCircle+1)
			{
				posRest = GetFarPos(m_ball.pos, player.pos, posRest, g_ct.radiusCircle+1);
				posRest.y = Min(g_ct.height/2 -(g_ct.heightPenaltyArea+1), posRest.y);
			}
			break;

		case MODE.FREEKICK_ZEN1:
		case MODE.FREEKICK_ZEN2:
			if(IsPenaltyArea(1, player.pos, 0))
			{
				posRest = GetFarPos2(GetGoalPos(1), player.pos, posRest, g_ct.widthPenaltyArea/2+1, g_ct.heightPenaltyArea+1);
			}
			break;

		case MODE.GOALKICK_NORMAL:
			if(IsPenaltyArea(1, player.pos, 0))
			{
				posRest = GetFarPos2(GetGoalPos(1), player.pos, posRest, g_ct.widthPenaltyArea/2+1, g_ct.heightPenaltyArea+1);
			}
			if(m_nRestart != n && player.pos.y > -g_ct.height/2 + g_ct.heightPenaltyArea && GetLength(m_ball.pos, player.pos) < g_ct.radiusCircle+1)
			{
				posRest = GetFarPos(m_ball.pos, player.pos, posRest, g_ct.radiusCircle+1);
				posRest.y = Max(-g_ct.height/2 + g_ct.heightPenaltyArea+1, posRest.y);
			}
			break;

		}

		// For throw-ins the non-throwing side's target may be replaced by GetWallPos, which
		// receives posRest by reference.
		switch((MODE)m_nMode)
		{
		case MODE.THROWIN_SHOOT:
		case MODE.THROWIN_SHOOT2:
			if(m_nLastBallTouch != n)
			{
				GetWallPos(ref posRest, ref team, ref player, n, i);
			}
			break;
		}


        return posRest;
	}

}
