/*
 * Builds computer-controlled input for one side and draws the two warmup stage-select screens.
 * Update_ai calls MakeComInputData for side 1 whenever play is not paused. When no evaluation is
 * running, MakeComInputData waits out a time throttle and then picks an action from the selected
 * player's state and who last touched the ball; any action that needs scoring sets m_nAiCalc and
 * resets m_nAiIndex. While m_nAiCalc is positive, each later call runs one step of that
 * evaluation, so the work is spread across calls. GetKickPosAndIndex runs a throwaway forward
 * simulation and restores the shared ball and clock, and GetAiValueKickBegin scores random shot
 * targets into m_ai.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Play : MonoBehaviour
{
	private void DrawWarmup1Sel()
	{
		// A world spans 120 score units split into four 30-unit stages; for example m_nWorldWarmup
		// 2 gives base 240, and the four buttons start at 240, 270, 300 and 330.
		int nWorldBase = m_nWorldWarmup * 120;
		// Prev shows only past world 0, and Next only while a higher world is reachable: a top
		// score of 250 gives 250/120 = 2, so Next shows on worlds 0 and 1.
		GameObject.Find("cvsWarmup_1/btnPrev").GetComponent<Image>().enabled = m_nWorldWarmup > 0;
		GameObject.Find("cvsWarmup_1/btnPrev/Text").GetComponent<Text>().enabled = m_nWorldWarmup > 0;
		GameObject.Find("cvsWarmup_1/btnNext").GetComponent<Image>().enabled = m_nWorldWarmup < g_.nTopRondoScore / 120;
		GameObject.Find("cvsWarmup_1/btnNext/Text").GetComponent<Text>().enabled = m_nWorldWarmup < g_.nTopRondoScore / 120;
		// A stage's lock stays visible until the best score reaches that stage's start value.
		GameObject.Find("cvsWarmup_1/btn_1/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase;
		GameObject.Find("cvsWarmup_1/btn_2/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase + 30;
		GameObject.Find("cvsWarmup_1/btn_3/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase + 60;
		GameObject.Find("cvsWarmup_1/btn_4/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase + 90;
		// The ranges are half-open and don't overlap, so at most one button is highlighted, and
		// none if the current score lies in another world.
		GameObject.Find("cvsWarmup_1/btn_1/panelSel").GetComponent<Image>().enabled = nWorldBase <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 30;
		GameObject.Find("cvsWarmup_1/btn_2/panelSel").GetComponent<Image>().enabled = nWorldBase + 30 <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 60;
		GameObject.Find("cvsWarmup_1/btn_3/panelSel").GetComponent<Image>().enabled = nWorldBase + 60 <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 90;
		GameObject.Find("cvsWarmup_1/btn_4/panelSel").GetComponent<Image>().enabled = nWorldBase + 90 <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 120;
		// Label is world-stage; with base 240 this gives 240/120+1 = 3 and 240/30%4+1 = 1, so
		// "3-1", while btn_4 gives 330/30 = 11, 11%4+1 = 4, so "3-4".
		GameObject.Find("cvsWarmup_1/btn_1/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + (nWorldBase / 30 % 4 + 1);
		GameObject.Find("cvsWarmup_1/btn_2/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + ((nWorldBase + 30) / 30 % 4 + 1);
		GameObject.Find("cvsWarmup_1/btn_3/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + ((nWorldBase + 60) / 30 % 4 + 1);
		GameObject.Find("cvsWarmup_1/btn_4/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + ((nWorldBase + 90) / 30 % 4 + 1);
		// Integer division rounds the shown score down to its stage start, so 275 displays as 270.
		GameObject.Find("cvsWarmup_1/btnPlay/txtScore").GetComponent<Text>().text = string.Empty + g_.nRondoScore / 30 * 30;
	}

	/// <summary>
	/// Same layout and arithmetic as DrawWarmup1Sel, applied to the cvsWarmup_2 canvas.
	/// </summary>
	private void DrawWarmup2Sel()
	{
		int nWorldBase = m_nWorldWarmup * 120;
		GameObject.Find("cvsWarmup_2/btnPrev").GetComponent<Image>().enabled = m_nWorldWarmup > 0;
		GameObject.Find("cvsWarmup_2/btnPrev/Text").GetComponent<Text>().enabled = m_nWorldWarmup > 0;
		GameObject.Find("cvsWarmup_2/btnNext").GetComponent<Image>().enabled = m_nWorldWarmup < g_.nTopRondoScore / 120;
		GameObject.Find("cvsWarmup_2/btnNext/Text").GetComponent<Text>().enabled = m_nWorldWarmup < g_.nTopRondoScore / 120;
		GameObject.Find("cvsWarmup_2/btn_1/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase;
		GameObject.Find("cvsWarmup_2/btn_2/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase + 30;
		GameObject.Find("cvsWarmup_2/btn_3/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase + 60;
		GameObject.Find("cvsWarmup_2/btn_4/imgLock").GetComponent<Image>().enabled = g_.nTopRondoScore < nWorldBase + 90;
		GameObject.Find("cvsWarmup_2/btn_1/panelSel").GetComponent<Image>().enabled = nWorldBase <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 30;
		GameObject.Find("cvsWarmup_2/btn_2/panelSel").GetComponent<Image>().enabled = nWorldBase + 30 <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 60;
		GameObject.Find("cvsWarmup_2/btn_3/panelSel").GetComponent<Image>().enabled = nWorldBase + 60 <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 90;
		GameObject.Find("cvsWarmup_2/btn_4/panelSel").GetComponent<Image>().enabled = nWorldBase + 90 <= g_.nRondoScore && g_.nRondoScore < nWorldBase + 120;
		GameObject.Find("cvsWarmup_2/btn_1/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + (nWorldBase / 30 % 4 + 1);
		GameObject.Find("cvsWarmup_2/btn_2/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + ((nWorldBase + 30) / 30 % 4 + 1);
		GameObject.Find("cvsWarmup_2/btn_3/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + ((nWorldBase + 60) / 30 % 4 + 1);
		GameObject.Find("cvsWarmup_2/btn_4/Text").GetComponent<Text>().text = string.Empty + (nWorldBase / 120 + 1) + "-" + ((nWorldBase + 90) / 30 % 4 + 1);
		GameObject.Find("cvsWarmup_2/btnPlay/txtScore").GetComponent<Text>().text = string.Empty + g_.nRondoScore / 30 * 30;
	}

	private void Start_ai()
	{
	}

	private void Update_ai()
	{
		// Only side 1 is driven here, writing into m_input_[1].
		if (g_.nPause == 0)
		{
			MakeComInputData(ref m_input_[1], 1);
		}
	}

	/// <summary>
	/// Arguments are compared in reverse order, so sorting with this puts the highest fSuccess
	/// first.
	/// </summary>
	private static int Compare(AI a, AI b)
	{
		return b.fSuccess.CompareTo(a.fSuccess);
	}

	private void MakeComInputData(ref INPUTDATA input, int n)
	{
		// A positive m_nAiCalc means an evaluation is under way: index 0 runs Begin, the next
		// steps run per player or per slot, then End returns the next m_nAiCalc; with 4 players,
		// indices 1 to 4 are per player and 5 is End.
		if (m_nAiCalc > 0)
		{
			if (m_nAiIndex == 0)
			{
				// Each evaluation starts from zero success so its steps only keep candidates that
				// beat each other.
				m_ai.fSuccess = 0f;
			}
			switch (m_nAiCalc)
			{
			case 1:
				if (m_nAiIndex == 0)
				{
					GetAiValueKickBegin(n);
				}
				else if (m_nAiIndex < m_nPlayerCount2_[n] + 1)
				{
					GetAiValueKick(n, m_nAiIndex - 1);
				}
				else
				{
					m_nAiCalc = GetAiValueKickEnd(ref input, n);
				}
				// End returning -1 means no kick was chosen; failure is recorded and a dribble
				// evaluation is tried, and the early return skips the index increment so case 5
				// starts at index 0.
				if (m_nAiCalc == -1)
				{
					m_bAiFailure = true;
					if (GetComInputDataDribble(n))
					{
						m_nAiCalc = 5;
						m_nAiIndex = 0;
						return;
					}
				}
				else
				{
					m_bAiFailure = false;
				}
				break;
			case 2:
				if (m_nAiIndex == 0)
				{
					GetAiValueDirectKickBegin(n);
				}
				else if (m_nAiIndex < m_nPlayerCount2_[n] + 1)
				{
					GetAiValueDirectKick(n, m_nAiIndex - 1);
				}
				else
				{
					m_nAiCalc = GetAiValueDirectKickEnd(ref input, n);
				}
				if (m_nAiCalc == -1)
				{
					m_bAiFailure = true;
					if (GetComInputDataReceive(n))
					{
						m_nAiCalc = 6;
						m_nAiIndex = 0;
						return;
					}
					// If no receive evaluation can start, the failure flag is cleared again.
					m_bAiFailure = false;
				}
				break;
			case 3:
				if (m_nAiIndex == 0)
				{
					GetAiValueSetplayBegin(n);
				}
				else if (m_nAiIndex < m_nPlayerCount2_[n] + 1)
				{
					GetAiValueSetplay(n, m_nAiIndex - 1);
				}
				else
				{
					m_nAiCalc = GetAiValueSetplayEnd(ref input, n);
				}
				break;
			case 4:
				// Reserve, dribble and receive use a fixed three steps (indices 1 to 3) rather
				// than one per player, with End at index 4.
				if (m_nAiIndex == 0)
				{
					GetAiValueReserveBegin(n);
				}
				else if (m_nAiIndex < 4)
				{
					GetAiValueReserve(n, m_nAiIndex - 1);
				}
				else
				{
					m_nAiCalc = GetAiValueReserveEnd(ref input, n);
				}
				break;
			case 5:
				if (m_nAiIndex == 0)
				{
					GetAiValueDribbleBegin(n);
				}
				else if (m_nAiIndex < 4)
				{
					GetAiValueDribble(n, m_nAiIndex - 1);
				}
				else
				{
					m_nAiCalc = GetAiValueDribbleEnd(ref input, n);
				}
				break;
			case 6:
				if (m_nAiIndex == 0)
				{
					GetAiValueReceiveBegin(n);
				}
				else if (m_nAiIndex < 4)
				{
					GetAiValueReceive(n, m_nAiIndex - 1);
				}
				else
				{
					m_nAiCalc = GetAiValueReceiveEnd(ref input, n);
				}
				break;
			case 7:
				if (m_nAiIndex == 0)
				{
					GetAiValueKickedBegin(n);
				}
				else if (m_nAiIndex < m_nPlayerCount2_[n] + 1)
				{
					GetAiValueKicked(n, m_nAiIndex - 1);
				}
				else
				{
					m_nAiCalc = GetAiValueKickedEnd(ref input, n);
				}
				// After a failed kicked evaluation, dribbled input is used unless the player is in
				// state 38 or 39, has bStateSub_[4] set, or is position 3 leaning over 30 degrees
				// (pi*30/180 radians).
				if (m_nAiCalc == -1 && m_player_[n, m_team_[n].nSel].nState != 38 && m_player_[n, m_team_[n].nSel].nState != 39 && !m_player_[n, m_team_[n].nSel].bStateSub_[4] && (m_player_[n, m_team_[n].nSel].nPosition != 3 || !(m_player_[n, m_team_[n].nSel].angleLean > (float)System.Math.PI * 30f / 180f)))
				{
					GetComInputDataDribbled(ref input, n);
				}
				break;
			}
			// Advances after every step, including End; each new evaluation sets the index back to
			// 0.
			m_nAiIndex++;
		}
		else
		{
			// Counts how long this side has held an unkicked ball in open play; the kicking paths
			// stop choosing dribbles once it reaches 4000 or 6000 ms.
			if (m_nMode == 0 && m_nLastBallTouch == n && m_ball.nKick == 0)
			{
				m_timeComPlayDribble += m_timeDelta;
			}
			else
			{
				m_timeComPlayDribble = 0;
			}
			// Throttle: wait until m_timeComPlay, unless it lies 4000 ms or more ahead, in which
			// case it is ignored.
			if (m_time < m_timeComPlay && Mathf.Abs(m_timeComPlay - m_time) < 4000)
			{
				return;
			}
			if (g_play.nTime == 3 || g_play.nTime == 9)
			{
				return;
			}
			// By default the next decision comes at least 400 ms later.
			m_timeComPlay = m_time + 400;
			// If the opponent's selected player is in state 32 with a kick animation time before
			// that, the next decision is instead tied to that kick time plus a delay.
			if (m_nLastBallTouch != n && m_nMode == 0 && m_player_[Inv(n), m_team_[Inv(n)].nSel].nState == 32 && m_player_[Inv(n), m_team_[Inv(n)].nSel].timeAnimKick < m_timeComPlay)
			{
				// Delay is max(0, 5 - speed), scaled unless bStateSub_[3] is set: speed 1 gives 4,
				// times 4 = 16, so (16+1)*50 = 850 ms; speed 3 gives 2*2 = 4, so 250 ms; speed 5
				// or more gives 50 ms.
				int nDelay = Max(0, 5 - g_.player_[n, m_team_[n].nSel].nSpeed);
				if (!m_player_[Inv(n), m_team_[Inv(n)].nSel].bStateSub_[3])
				{
					if (nDelay >= 4)
					{
						nDelay *= 4;
					}
					else if (nDelay >= 3)
					{
						nDelay *= 3;
					}
					else if (nDelay >= 1)
					{
						nDelay *= 2;
					}
				}
				m_timeComPlay = m_player_[Inv(n), m_team_[Inv(n)].nSel].timeAnimKick + (nDelay + 1) * 50;
			}
			else
			{
				if (m_nLastBallTouch == n)
				{
					if (m_nMode == 0)
					{
						// In each handled state, nComPlay 2 starts a reserve evaluation when
						// possible and is then cleared to 0.
						switch (m_player_[n, m_team_[n].nSel].nState)
						{
						case 30:
							if (m_team_[n].nComPlay == 2 || m_time - m_ai.timeKick >= 200 || 600 >= m_time - m_ai.timeKick)
							{
								goto case 27;
							}
							break;
						case 27:
						case 31:
							if (m_team_[n].nComPlay == 2)
							{
								if (GetComInputDataReserve(n))
								{
									m_nAiCalc = 4;
									m_nAiIndex = 0;
								}
								m_team_[n].nComPlay = 0;
							}
							else if (GetAiValueRunEnd(ref input, n) == -1)
							{
								GetComInputDataDribbling(ref input, n);
							}
							break;
						case 32:
						case 40:
							// Acts only when the time since m_ai.timeKick is under 200 ms or over
							// 600 ms, so nothing happens between those.
							if (m_time - m_ai.timeKick < 200 || 600 < m_time - m_ai.timeKick)
							{
								if (m_team_[n].nComPlay == 2)
								{
									if (GetComInputDataReserve(n))
									{
										m_nAiCalc = 4;
										m_nAiIndex = 0;
									}
									m_team_[n].nComPlay = 0;
								}
								else
								{
									GetComInputDataKicking(ref input, n);
								}
							}
							break;
						case 36:
							if (m_team_[n].nComPlay == 2 || m_time - m_ai.timeKick >= 200 || 600 >= m_time - m_ai.timeKick)
							{
								goto case 35;
							}
							break;
						case 35:
							if (m_team_[n].nComPlay == 2)
							{
								// State 35 uses GetComInputDataReserve2 rather than
								// GetComInputDataReserve.
								if (GetComInputDataReserve2(n))
								{
									m_nAiCalc = 4;
									m_nAiIndex = 0;
								}
								m_team_[n].nComPlay = 0;
							}
							else
							{
								GetComInputDataReceiving(ref input, n);
							}
							break;
						case 34:
							if (m_time - m_ai.timeKick < 200 || 600 < m_time - m_ai.timeKick)
							{
								if (m_team_[n].nComPlay == 2)
								{
									if (GetComInputDataReserve(n))
									{
										m_nAiCalc = 4;
										m_nAiIndex = 0;
									}
									m_team_[n].nComPlay = 0;
								}
								else
								{
									GetComInputDataDirectKicking(ref input, n);
								}
							}
							break;
						}
					}
					else if (m_player_[n, m_team_[n].nSel].nState == 27)
					{
						// Outside open play, only state 27 gets input: reserve when nComPlay is 2,
						// otherwise set play.
						if (m_team_[n].nComPlay == 2)
						{
							if (GetComInputDataReserve(n))
							{
								m_nAiCalc = 4;
								m_nAiIndex = 0;
							}
							m_team_[n].nComPlay = 0;
						}
						else
						{
							GetComInputDataSetPlaying(ref input, n);
						}
					}
				}
				else
				{
					// This side doesn't have the ball, so any pending nComPlay is dropped.
					m_team_[n].nComPlay = 0;
					if (m_nMode == 0)
					{
						// Treated as a moving kicked ball only when it is faster than a quarter of
						// base run speed.
						if (m_ball.nKick != 0 && m_ball.speed > g_base.speedRun / 4f)
						{
							// A kicked evaluation is tried when the score is 120 or less, the
							// opponent has at most two players, or the last-touch history slots 0
							// and 2 or 1 and 3 differ; otherwise dribbled input is used.
							if (g_.nRondoScore <= 120 || m_nPlayerCount2_[Inv(n)] <= 2 || m_nLastBallTouchPlayerSv_[0] != m_nLastBallTouchPlayerSv_[2] || m_nLastBallTouchPlayerSv_[1] != m_nLastBallTouchPlayerSv_[3])
							{
								if (GetComInputDataKicked(n) && (m_player_[n, m_team_[n].nSel].nPosition != 3 || m_player_[n, m_team_[n].nSel].angleLean < (float)System.Math.PI * 30f / 180f) && !m_player_[n, m_team_[n].nSel].bStateSub_[11])
								{
									m_nAiCalc = 7;
									m_nAiIndex = 0;
									// m_timeMarking follows the last-touch time each time a kicked
									// evaluation starts.
									if (m_timeMarking != m_timeLastBallTouch)
									{
										m_timeMarking = m_timeLastBallTouch;
									}
								}
							}
							else if (m_player_[n, m_team_[n].nSel].nState != 38 && m_player_[n, m_team_[n].nSel].nState != 39 && !m_player_[n, m_team_[n].nSel].bStateSub_[4] && !m_player_[n, m_team_[n].nSel].bStateSub_[11])
							{
								GetComInputDataDribbled(ref input, n);
							}
						}
						else if (m_player_[n, m_team_[n].nSel].nState != 38 && m_player_[n, m_team_[n].nSel].nState != 39 && !m_player_[n, m_team_[n].nSel].bStateSub_[4] && !m_player_[n, m_team_[n].nSel].bStateSub_[11])
						{
							GetComInputDataDribbled(ref input, n);
						}
					}
					else
					{
						GetComInputDataSetplayed(ref input, n);
					}
				}
			}
		}
	}

	/// <summary>
	/// Goal (n+1)%2 is the opponent's; if the kick direction turns more than 90 degrees from the
	/// goal line, no opponent is within 5 of a point 2.5 goalward, and dribbling has lasted under
	/// 4000 ms, a dribble evaluation is preferred over a kick.
	/// </summary>
	private void GetComInputDataKicking(ref INPUTDATA input, int n)
	{
		if (GetComInputDataKick(n))
		{
			float angle = GetAngle((Vector2)m_ai.player.pos, m_ai.posKick);
			float angleGoal = GetAngle(m_ai.posKick, GetGoalPos((n + 1) % 2));
			if (Mathf.Abs(GetCalcAngle(angle - angleGoal)) > (float)System.Math.PI / 2f && GetNearPlayer(ref m_team_[(n + 1) % 2], ref m_player_, m_ai.posKick + GetUnitVector(angleGoal) * 2.5f, 5f) == -1 && m_timeComPlayDribble < 4000)
			{
				if (GetComInputDataDribble(n))
				{
					m_nAiCalc = 5;
					m_nAiIndex = 0;
				}
			}
			else
			{
				m_nAiCalc = 1;
				m_nAiIndex = 0;
			}
		}
		else if (GetComInputDataDribble(n))
		{
			m_nAiCalc = 5;
			m_nAiIndex = 0;
		}
	}

	private void GetComInputDataDribbling(ref INPUTDATA input, int n)
	{
		// Moving fast means the player or the ball exceeds half run speed; then a kick is tried 2
		// times in 3 (Range(0,3) returns 1 or 2), and otherwise 1 in 3.
		if (GetLength(m_player_[n, m_team_[n].nSel].move) > g_base.speedRun / 2f || m_ball.speed > g_base.speedRun / 2f)
		{
			// m_nAiCalc of -1 skips the kick choice and goes straight to dribbling; a prior
			// failure or being within 4 of the opponent's goal area forces a kick.
			if (m_nAiCalc != -1)
			{
				if (m_bAiFailure || Random.Range(0, 3) != 0 || IsGoalArea(Inv(n), (Vector2)m_ball.pos, 4f))
				{
					GetComInputDataKicking(ref input, n);
					return;
				}
			}
			if (GetComInputDataDribble(n))
			{
				m_nAiCalc = 5;
				m_nAiIndex = 0;
			}
		}
		else
		{
			if (m_nAiCalc != -1)
			{
				if (m_bAiFailure || Random.Range(0, 3) == 0 || IsGoalArea(Inv(n), (Vector2)m_ball.pos, 4f))
				{
					GetComInputDataKicking(ref input, n);
					return;
				}
			}
			if (GetComInputDataDribble(n))
			{
				m_nAiCalc = 5;
				m_nAiIndex = 0;
			}
		}
	}

	/// <summary>
	/// Box 40.32 wide centred on x 0; for side 0, y runs from max(0, height/2 - 16.5) to height/2,
	/// mirrored for side 1; with height 100 that is 33.5 to 50, and fAdjust widens x by half its
	/// value and extends y inward by its full value.
	/// </summary>
	private bool IsShotedArea(int n, Vector2 pos, float fAdjust = 0f)
	{
		if (n == 0)
		{
			if (-20.16f - fAdjust / 2f < pos.x && pos.x < 20.16f + fAdjust / 2f && Max(0f, g_ct.height / 2f - 16.5f) - fAdjust < pos.y && pos.y < g_ct.height / 2f)
			{
				return true;
			}
		}
		else if (-20.16f - fAdjust / 2f < pos.x && pos.x < 20.16f + fAdjust / 2f && 0f - Max(0f, g_ct.height / 2f - 16.5f) + fAdjust > pos.y && pos.y > 0f - g_ct.height / 2f)
		{
			return true;
		}
		return false;
	}

	private void GetComInputDataReceiving(ref INPUTDATA input, int n)
	{
		// Inside the area a direct kick is tried 3 times in 4 (Range(0,4) not 0), outside only 1
		// in 4; the failure flag forces it either way.
		if (IsShotedArea(0, m_player_[n, m_team_[n].nSel].posMoveTo, 0f))
		{
			if (m_nAiCalc != -1)
			{
				if (m_bAiFailure || Random.Range(0, 4) != 0)
				{
					GetComInputDataDirectKicking(ref input, n);
					return;
				}
			}
			if (GetComInputDataReceive(n))
			{
				m_nAiCalc = 6;
				m_nAiIndex = 0;
			}
		}
		else
		{
			if (m_nAiCalc != -1)
			{
				if (m_bAiFailure || Random.Range(0, 4) == 0)
				{
					GetComInputDataDirectKicking(ref input, n);
					return;
				}
			}
			if (GetComInputDataReceive(n))
			{
				m_nAiCalc = 6;
				m_nAiIndex = 0;
			}
		}
	}

	private void GetComInputDataDirectKicking(ref INPUTDATA input, int n)
	{
		if (GetComInputDataDirectKick(n))
		{
			float angle = GetAngle((Vector2)m_ai.player.pos, m_ai.posKick);
			float angleGoal = GetAngle(m_ai.posKick, GetGoalPos((n + 1) % 2));
			// Same rule as GetComInputDataKicking, but with receive in place of dribble and a 6000
			// ms limit.
			if (Mathf.Abs(GetCalcAngle(angle - angleGoal)) > (float)System.Math.PI / 2f && GetNearPlayer(ref m_team_[(n + 1) % 2], ref m_player_, m_ai.posKick + GetUnitVector(angleGoal) * 2.5f, 5f) == -1 && m_timeComPlayDribble < 6000)
			{
				if (GetComInputDataReceive(n))
				{
					m_nAiCalc = 6;
					m_nAiIndex = 0;
				}
			}
			else
			{
				m_nAiCalc = 2;
				m_nAiIndex = 0;
			}
		}
		else if (GetComInputDataReceive(n))
		{
			m_nAiCalc = 6;
			m_nAiIndex = 0;
		}
	}

	private void GetComInputDataSetPlaying(ref INPUTDATA input, int n)
	{
		// Modes 13 and 14 use a dribble evaluation instead of a set-play one.
		if (m_nMode == 13 || m_nMode == 14)
		{
			if (GetComInputDataDribble(n))
			{
				m_nAiCalc = 5;
				m_nAiIndex = 0;
			}
		}
		else if (GetComInputDataSetplay(ref input, n))
		{
			m_nAiCalc = 3;
			m_nAiIndex = 0;
		}
	}

	/// <summary>
	/// Simulates copies of the player, team and input in CALC_TIME steps for up to CALC_RANGE,
	/// returning true if a kick state is reached, with the ball position, ball offset and kick time
	/// in the out parameters.
	/// </summary>
	private bool GetKickPosAndIndex(out int time, out Vector2 pos, out Vector3 vecTouch, ref INPUTDATA inputIn, ref TEAM teamIn, ref PLAYER playerIn, int n, int i, int nState)
	{
		// With bStateSub_[11] set no simulation runs and all outputs are zero.
		if (playerIn.bStateSub_[11])
		{
			time = 0;
			pos = new Vector2();
			vecTouch = new Vector3();
			return false;
		}
		int timeStart = m_time;
		BALL ballIn = new BALL();
		// CalcBall advances m_ball and the loop advances m_time, so both are saved here and
		// restored before returning.
		ballIn.Clone(ref m_ball);
		int timeSv = m_time;
		INPUTDATA pInput_ = new INPUTDATA();
		pInput_.Clone(ref inputIn);
		TEAM pTeam_ = new TEAM();
		pTeam_.Clone(ref teamIn);
		pTeam_.ball.Clone(ref m_ball);
		PLAYER pPlayer_ = new PLAYER();
		pPlayer_.Clone(ref playerIn);
		pTeam_.nNext = 0;
		pPlayer_.accelerate = Max(pPlayer_.accelerate, pPlayer_.param.accelerate1);
		pPlayer_.posKickTo = new Vector2(inputIn.nX, inputIn.nY);
		pTeam_.fBallJumpNext = 0f;
		pTeam_.fBallSpeedNext = GetKickSpeed(4, 0f, n);
		pTeam_.fBallCurveNext = 0f;
		pTeam_.timeSwing = m_time;
		pPlayer_.timeSliding = 0;
		pPlayer_.nState = nState;
		bool bKick = false;
		bool bVirtual = m_bVirtual;
		// m_bVirtual is kept true during the simulation and restored to its previous value
		// afterwards.
		m_bVirtual = true;
		pos = new Vector2();
		vecTouch = new Vector3();
		time = m_time;
		int timeElapsed = 0;
		float fDistance = 0.001f;
		float fSpeedMax = GetLength(pPlayer_.move);
		while (timeElapsed < CALC_RANGE)
		{
			CalcPlayer(ref pInput_, ref pTeam_, ref pPlayer_, CALC_TIME);
			CalcBall(ref m_ball, CALC_TIME, false);
			CalcBall(ref pTeam_.ball, CALC_TIME, false);
			fSpeedMax = Max(fSpeedMax, GetLength(pPlayer_.move));
			fDistance += GetLength(pPlayer_.move) * (float)CALC_TIME;
			// States 12, 5, 6, 7, 18 and 19 count as reaching the kick; state 20 stops the search
			// without one.
			if (pPlayer_.nState == 12 || pPlayer_.nState == 5 || pPlayer_.nState == 6 || pPlayer_.nState == 7 || pPlayer_.nState == 18 || pPlayer_.nState == 19)
			{
				bKick = true;
				break;
			}
			if (pPlayer_.nState == 20)
			{
				break;
			}
			m_time += CALC_TIME;
			timeElapsed += CALC_TIME;
		}
		// The simulated ball position is returned even when no kick was reached.
		pos = (Vector2)pTeam_.ball.pos;
		// The ball offset is rotated by minus (move angle - pi/2), giving it relative to the
		// player's direction of travel; vecTouch.y is the component GetAiValueKickBegin tests.
		float angleMove = GetCalcAngle(GetAngle(pPlayer_.move) - (float)System.Math.PI / 2f);
		Vector3 vecBall = pTeam_.ball.pos - pPlayer_.pos;
		vecTouch.x = vecBall.x * Mathf.Cos(0f - angleMove) - vecBall.y * Mathf.Sin(0f - angleMove);
		vecTouch.y = vecBall.x * Mathf.Sin(0f - angleMove) + vecBall.y * Mathf.Cos(0f - angleMove);
		vecTouch.z = vecBall.z;
		// States 18 and 19 report a kick time at least 1600 ms after the start.
		time = ((pPlayer_.nState != 18 && pPlayer_.nState != 19) ? (timeStart + timeElapsed) : (timeStart + Max(timeElapsed, 1600)));
		m_bVirtual = bVirtual;
		m_ball.Clone(ref ballIn);
		m_time = timeSv;
		return bKick;
	}

	private void GetAiValueKickBegin(int n)
	{
		float fSpeed;
		// Shot speed drops to 75% when vecTouch.y is -0.25 or less.
		fSpeed = ((!(m_ai.vecTouch.y > -0.25f)) ? (m_ai.player.param.speedShot * 0.75f) : m_ai.player.param.speedShot);
		Vector2 posGoal = GetGoalPos((n + 1) % 2);
		float angle = GetAngle((Vector2)m_ai.player.pos, m_ai.posKick);
		// Five random targets are tried, each offset along x by one of nine steps from -3.5 to
		// +3.5 in units of 0.875.
		for (int i = 0; i < 5; i++)
		{
			int nOffset = Random.Range(0, 9);
			Vector2 posOffset = new Vector2((nOffset - 4) * 0.875f, 0f);
			float angleShot = GetAngle(m_ai.posKick, posGoal + posOffset);
			// A target is kept if it lies within 60 degrees of the approach direction, or if the
			// kick point is inside the opponent's shot area.
			if (!(Mathf.Abs(GetCalcAngle(angleShot - angle)) < (float)System.Math.PI / 3f) && !IsShotedArea(Inv(n), m_ai.posKick, 0f))
			{
				continue;
			}
			float fIntercept = 9999f;
			for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
			{
				// The lowest intercept speed over the opponent's players is kept, with every
				// non-goalkeeper's value halved.
				float fSpeedIntercept = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], m_ai.posKick, posGoal + posOffset, fSpeed, 0);
				if (j != m_nPlayerGk_[Inv(n)])
				{
					fSpeedIntercept /= 2f;
				}
				fIntercept = Min(fIntercept, fSpeedIntercept);
			}
			// Continues only if that minimum exceeds half run speed, or 0.175 times run speed when
			// the kick point is in the defending third of side Inv(n).
			if (!(g_base.speedRun * 0.5f < fIntercept) && (!IsDefendingThird(Inv(n), m_ai.posKick) || !(g_base.speedRun * 0.175f < fIntercept)))
			{
				continue;
			}
			float fRate;
			// The multiplier is 4 inside the shot area, 3 within 22.5 of goal and 2 otherwise,
			// applied to the intercept value before scoring.
			if (IsShotedArea((n + 1) % 2, m_ai.posKick, 0f))
			{
				fRate = 4f;
			}
			else
			{
				float length = GetLength(posGoal, m_ai.posKick);
				fRate = ((!(length < 22.5f)) ? 2f : 3f);
			}
			float shotSuccess = GetShotSuccess(fIntercept * fRate, g_base.speedRun2);
			// Only a strictly better score replaces the stored candidate, so among the five trials
			// the first best wins.
			if (!(m_ai.fSuccess < shotSuccess))
			{
				continue;
			}
			m_ai.fSuccess = shotSuccess;
			m_ai.nPlayer = -1;
			float angleIn = GetAngle((Vector2)m_player_[n, m_team_[n].nSel].pos, m_ai.posKick);
			float angleOut = GetAngle(m_ai.posKick, posGoal + posOffset);
			float angleDiff = Mathf.Abs(GetCalcAngle(angleIn - angleOut));
			m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, posGoal + posOffset), false, true, angleDiff);
			angle = GetAngle(m_ai.posKick, posGoal + posOffset);
			float length2 = GetLength(m_ai.posKick, posGoal + posOffset);
			// The aim point is placed 5 units beyond the target along the shot line.
			m_ai.pos = m_ai.posKick + GetUnitVector(angle) * (length2 + 5f);
		}
	}
}
