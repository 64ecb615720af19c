/*
 * Advances one player's behaviour state machine by a single step. The switch on player.nState
 * reads the player, its team, the live ball m_ball, the team's own ball copy team.ball and the
 * planned kick team.ballNext_, then writes speed, accelerate, facing vec, target positions and the
 * next nState. Because input, team and player are passed by ref, every write goes straight back to
 * the caller's data, including the rewritten input fields and the team timers. Most cases either
 * steer toward a point using speed tiers, or predict where the ball will be and pick an approach
 * point behind it. They then test distance, height and angle gates to hand over to another state.
 * A second switch, run only when m_bVirtual is false, reacts to the state just chosen: it handles
 * the ball striking the player's body and sends players to state 20 when m_ball and team.ball
 * drift apart.
 */
using UnityEngine;


public partial class Play : MonoBehaviour
{
    /// <summary>
    /// timeDelta is the time elapsed for this step in the same units as m_time. It scales the
    /// deceleration, the one-step look-back positions and the per-step speed cuts used below.
    /// </summary>
    private void CalcPlayerStay(ref INPUTDATA input, ref TEAM team, ref PLAYER player, int timeDelta)
    {
        // These scratch locals are reused by every case, each with its own meaning. Each case
        // assigns the ones it reads, so no value carries over from one case to another.
        Vector2 pos0, pos1, pos2, vec1;
        Vector3 vec;
        float length, angleDir, angleVec, angleMove, length0, accelerate, length1, length2;
        int time;
        int nTeam1;

        // nTeam1 indexes the other side in m_player_ and m_team_. Any team.n other than 0 maps to
        // 0, so this relies on team.n being 0 or 1.
        if (team.n == 0)
            nTeam1 = 1;
        else
            nTeam1 = 0;

        // Only the listed states are handled here. Any other nState passes through unchanged to
        // the second switch below.
        switch (player.nState)
        {
            // In state 27 with a nonzero m_nMode, the team's kicker walks to its posMoveTo.
            // Otherwise nPosition 3 players cover the goal, markers shadow an opponent, and
            // everyone else returns to a zone spot.
            case 27:
                if (m_nMode != 0 && team.nKickerPlayer == player.i)
                {
                    // move_to
                    length = GetLength((Vector2)player.pos, player.posMoveTo);
                    // vec is a unit vector toward the target and serves as both facing and travel
                    // direction; the speed and accelerate set below decide how fast.
                    player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));

                    accelerate = player.param.accelerate1;

                    // The player stops when within 0.5 of the target, or when the distance is
                    // shorter than the braking distance. Dividing both sides by timeDelta gives
                    // length < speed² / (2·accelerate), with Pow2 squaring its argument. Example:
                    // speed 0.01 and accelerate 0.0001 give a braking distance of 0.5, so a player
                    // 0.4 away at that speed already stops. The test reads the accelerate left
                    // from the previous step.
                    if (length < 0.5f || length * timeDelta < Pow2(player.speed * timeDelta) / (2 * player.accelerate * timeDelta))
                    {
                        player.speed = 0;
                        // Stopping leaves accelerate at half of accelerate1, so the next step's
                        // braking test uses the halved value.
                        player.accelerate = accelerate * 0.5f;
                    }
                    else
                    {

                        // There are three speed tiers by remaining distance: under 2.5 gives a
                        // quarter of speed1, under 5 gives half, and anything farther gives full.
                        // For example, a target 3.0 away gives speed1 * 0.5.
                        if (length < 2.5f)
                        {
                            player.speed = player.param.speed1 * 0.25f;
                        }
                        else
                        {
                            if (length < 5.0f)
                            {
                                player.speed = player.param.speed1 * 0.5f;
                            }
                            else
                            {
                                player.speed = player.param.speed1;
                            }
                        }
                        player.accelerate = accelerate;
                    }
                }
                else
                {
                    // nPosition 3 outside g_play.nTime 1 takes the goal-covering path. Every other
                    // player either marks or returns to its zone.
                    if (player.nPosition == 3 && g_play.nTime != 1)
                    {
                        // In mode 17 for team 1 or mode 18 for team 0, the player goes straight to
                        // its team's GetGoalPos_org instead of covering an angle.
                        if ((team.n == 1 && m_nMode == 17) || (team.n == 0 && m_nMode == 18))
                        {
                            player.posMoveTo = GetGoalPos_org(team.n);
                        }
                        else
                        {
                            // The threat point pos0 is where the ball will stop when it is not in
                            // a kick (nKick 0). Otherwise it is the opponent's selected player.
                            if (m_ball.nKick == 0)
                            {
                                pos0 = GetBallStopPos(ref m_ball);
                            }
                            else
                            {
                                pos0 = (Vector2)m_player_[nTeam1, m_team_[nTeam1].nSel].pos;
                            }
                            pos1 = GetGoalPos_org(team.n);

                            // The two angles run from the threat point to the two ends of the goal
                            // mouth, each half of widthGoal either side of pos1 along x. Their
                            // average is the bisector of that shooting angle.
                            angleVec = GetAngle(pos0, pos1 + new Vector2(g_ct.widthGoal / 2, 0));
                            angleDir = GetAngle(pos0, pos1 + new Vector2(-g_ct.widthGoal / 2, 0));
                            vec1 = GetUnitVector((angleVec + angleDir) / 2);

                            // The bisector ray, 100 units long, is crossed with the goal-mouth
                            // segment. When GetCrossPoint reports no crossing, the goal centre
                            // pos1 is used instead.
                            if (GetCrossPoint(out pos2, pos0, pos0 + vec1 * 100, pos1 + new Vector2(g_ct.widthGoal / 2, 0), pos1 + new Vector2(-g_ct.widthGoal / 2, 0)) == false)
                                pos2 = pos1;

                            // The target is pushed out from the crossing point toward the threat
                            // by 2 plus one tenth of the threat-to-goal distance. A threat 30 away
                            // gives 5 units off the line; one 10 away gives 3.
                            player.posMoveTo = pos2 + GetUnitVector(GetAngle(pos2, pos0)) * (2 + GetLength(pos0, pos1) / 10);
                        }

                        // This uses the same steering, braking test and speed tiers as the kicker
                        // branch above, now toward the goal-covering target.
                        length = GetLength((Vector2)player.pos, player.posMoveTo);
                        player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));

                        accelerate = player.param.accelerate1;

                        if (length < 0.5f || length * timeDelta < Pow2(player.speed * timeDelta) / (2 * player.accelerate * timeDelta))
                        {
                            player.speed = 0;
                            player.accelerate = accelerate * 0.5f;
                        }
                        else
                        {

                            if (length < 2.5f)
                            {
                                player.speed = player.param.speed1 * 0.25f;
                            }
                            else
                            {
                                if (length < 5.0f)
                                {
                                    player.speed = player.param.speed1 * 0.5f;
                                }
                                else
                                {
                                    player.speed = player.param.speed1;
                                }
                            }
                            player.accelerate = accelerate;
                        }
                    }
                    else
                    {
                        // Marking applies only in open play (m_nMode 0), when the other team
                        // touched the ball last and the player holds a marker index. Otherwise the
                        // player returns to its zone.
                        if (m_nLastBallTouch != team.n && player.nMarker != -1 && m_nMode == 0)
                        {
                            // The opponent's selected player gets a ball-weighted prediction and a
                            // larger stand-off. Any other marked opponent gets a plain prediction
                            // and a smaller stand-off.
                            if (player.nMarker == m_team_[nTeam1].nSel)  // Player
                            {
                                // Ball Pos Calc
                                length = GetLength((Vector2)player.pos, (Vector2)m_player_[nTeam1, player.nMarker].pos);
                                // length / speed1 approximates the time this player needs to reach
                                // the opponent. The opponent's move over that time gives its
                                // predicted spot, which is then blended 3:1 with the ball
                                // position. Example: ball at (0,0) and predicted spot (8,4) give
                                // pos0 = (6,3).
                                pos0 = (Vector2)(m_ball.pos + (m_player_[nTeam1, player.nMarker].pos + (Vector3)m_player_[nTeam1, player.nMarker].move * length / player.param.speed1) * 3) / 4;
                                vec1 = GetUnitVector(GetAngle(pos0, GetGoalPos(team.n)));

                                // The mark stands off from pos0 toward GetGoalPos(team.n) by 3
                                // plus the ball distance divided by 20·height/104. With height 104
                                // and the ball 20 away, the gap is 4 units, so the gap widens as
                                // the ball gets farther away.
                                player.posMoveTo = pos0 + vec1 * (3 + GetLength((Vector2)m_ball.pos, (Vector2)player.pos) / (20 * g_ct.height / 104));
                            }
                            else    // Position
                            {
                                // Ball Pos Calc
                                length = GetLength((Vector2)player.pos, (Vector2)m_player_[nTeam1, player.nMarker].pos);
                                // Other marked opponents use the predicted spot alone, without
                                // blending in the ball.
                                pos0 = (Vector2)m_player_[nTeam1, player.nMarker].pos + m_player_[nTeam1, player.nMarker].move * length / player.param.speed1;
                                vec1 = GetUnitVector(GetAngle(pos0, GetGoalPos(team.n)));

                                // The base stand-off here is 1.5 instead of 3, using the same
                                // ball-distance term.
                                player.posMoveTo = pos0 + vec1 * (1.5f + GetLength((Vector2)m_ball.pos, (Vector2)player.pos) / (20 * g_ct.height / 104));
                            }
                            // Direction and distance are recomputed from the new target before the
                            // speed logic reads them.
                            player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));
                            length = GetLength((Vector2)player.pos, player.posMoveTo);

                            // Marking the selected opponent uses the speed tiers. Ordinary marking
                            // instead keeps a steady 0.75 of speed1 until the braking test stops
                            // it.
                            if (player.nMarker == m_team_[nTeam1].nSel)  // Player
                            {
                                accelerate = player.param.accelerate1;

                                if (length < 0.5f || length * timeDelta < Pow2(player.speed * timeDelta) / (2 * player.accelerate * timeDelta))
                                {
                                    player.speed = 0;
                                    player.accelerate = accelerate * 0.5f;
                                }
                                else
                                {

                                    if (length < 2.5f)
                                    {
                                        player.speed = player.param.speed1 * 0.25f;
                                    }
                                    else
                                    {
                                        if (length < 5.0f)
                                        {
                                            player.speed = player.param.speed1 * 0.5f;
                                        }
                                        else
                                        {
                                            player.speed = player.param.speed1;
                                        }
                                    }
                                    player.accelerate = accelerate;
                                }
                            }
                            else // Position
                            {
                                accelerate = player.param.accelerate1;

                                if (length < 0.5f || length * timeDelta < Pow2(player.speed * timeDelta) / (2 * player.accelerate * timeDelta))
                                {
                                    player.speed = 0;
                                    player.accelerate = accelerate * 0.5f;
                                }
                                else
                                {
                                    player.speed = player.param.speed1 * 0.75f;
                                    player.accelerate = accelerate;
                                }
                            }

                            // When the player is beyond GetOffsideLine for its side (larger y for
                            // team 0, smaller y for team 1), the marker is dropped. The next step
                            // then falls into the zone branch.
                            if ((team.n == 0 && player.pos.y > GetOffsideLine(team.n, player.i)) || (team.n == 1 && player.pos.y < GetOffsideLine(team.n, player.i)))
                            {
                                player.nMarker = -1;
                            }
                        }
                        else
                        {
                            // GetZonePos supplies this player's zone spot from the team and player
                            // indexes.
                            player.posMoveTo = GetZonePos(ref team, ref player, team.n, player.i);
                            player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));
                            length = GetLength((Vector2)player.pos, player.posMoveTo);

                            // Acceleration fades with ball distance d using the factor (50 −
                            // min(40, d)) / 50. So d = 0 gives full accelerate1, d = 10 gives 0.8,
                            // and any d of 40 or more gives 0.2.
                            accelerate = player.param.accelerate1 * (50 - Min(40, GetLength((Vector2)m_ball.pos, (Vector2)player.pos))) / 50;

                            if (length < 0.5f || length * timeDelta < Pow2(player.speed * timeDelta) / (2 * player.accelerate * timeDelta))
                            {
                                player.speed = 0;
                                // Unlike the other branches, stopping here keeps the
                                // distance-scaled rate rather than halving it.
                                player.accelerate = accelerate;
                            }
                            else
                            {

                                if (length < 2.5f)
                                {
                                    player.speed = player.param.speed1 * 0.25f;
                                }
                                else
                                {
                                    if (length < 5.0f)
                                    {
                                        player.speed = player.param.speed1 * 0.5f;
                                    }
                                    else
                                    {
                                        player.speed = player.param.speed1;
                                    }
                                }
                                player.accelerate = accelerate;
                            }
                        }
                    }
                }
                break;

            // State 43 follows the controlling input. The input point nX, nY is the facing target,
            // adjusted when the other side is taking a restart.
            case 43:
                pos0 = new Vector2(input.nX, input.nY);
                // For mode 18 or 17 restarts taken by the other side, only y is replaced, by the y
                // of GetGoalPos(0) or GetGoalPos(1), and the input x is kept.
                if (m_nMode == 18 && m_nRestart != team.n)
                {
                    pos0.y = GetGoalPos(0).y;
                }
                else
                {
                    if (m_nMode == 17 && m_nRestart != team.n)
                    {
                        pos0.y = GetGoalPos(1).y;
                    }
                    else
                    {
                        // In any mode above 4 where the other side restarts, a player closer to
                        // the ball than lengthFreeKick has its target moved by GetFarPos to
                        // lengthFreeKick + 1 from the ball.
                        if (m_nMode != 0 && m_nMode != 1 && m_nMode != 2 && m_nMode != 3 && m_nMode != 4 && m_nRestart != team.n)
                        {
                            if (GetLength((Vector2)m_ball.pos, (Vector2)player.pos) < g_ct.lengthFreeKick)
                            {
                                pos0 = GetFarPos((Vector2)m_ball.pos, (Vector2)player.pos, pos0, g_ct.lengthFreeKick + 1);
                            }
                        }
                    }
                }

                // face_to
                player.vec = GetUnitVector(GetAngle((Vector2)player.pos, pos0));
                length = GetLength((Vector2)player.pos, pos0);

                // nMSpeed selects the movement: above 1 uses accelerate2, a value of 1 uses
                // accelerate1, and 0 falls back to braking toward pos0 with the usual tiers.
                if (input.nMSpeed > 1)
                {
                    // nMAngle counts sixteenths of a turn offset by 8. So 8 gives 0, 12 gives π/2,
                    // and 0 gives −π.
                    angleMove = (input.nMAngle - 8) * 3.1415927f / 8;

                    // If the requested move direction differs from the facing direction by more
                    // than 120°, the player stands still. Otherwise it moves at the mean of speed2
                    // and speed3.
                    if (Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, pos0) - angleMove)) > 120.0f * 3.1415927f / 180.0f)
                    {
                        player.speed = 0;
                    }
                    else
                    {
                        player.speed = (player.param.speed2 + player.param.speed3) / 2;
                    }
                    player.accelerate = player.param.accelerate2;
                }
                else
                {
                    if (input.nMSpeed > 0)
                    {
                        angleMove = (input.nMAngle - 8) * 3.1415927f / 8;

                        if (Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, pos0) - angleMove)) > 120.0f * 3.1415927f / 180.0f)
                        {
                            player.speed = 0;
                        }
                        else
                        {
                            player.speed = (player.param.speed2 + player.param.speed3) / 2;
                        }
                        player.accelerate = player.param.accelerate1;
                    }
                    else    // move_to
                    {
                        accelerate = player.param.accelerate1;

                        if (length < 0.5f || length * timeDelta < Pow2(player.speed * timeDelta) / (2 * player.accelerate * timeDelta))
                        {
                            player.speed = 0;
                            player.accelerate = accelerate * 0.5f;
                        }
                        else
                        {
                            if (length < 2.5f)
                            {
                                player.speed = player.param.speed1 * 0.25f;
                            }
                            else
                            {
                                if (length < 5.0f)
                                {
                                    player.speed = player.param.speed1 * 0.5f;
                                }
                                else
                                {
                                    player.speed = player.param.speed1;
                                }
                            }
                            player.accelerate = accelerate;
                        }
                    }
                }

                // test_stand_to
                pos0 = (Vector2)player.pos + player.move * 250;
                // Player and ball are both projected 250 time units ahead at their current
                // velocities. If they meet within 0.75 and the ball is within half the player's
                // height vertically, the input is rewritten to act toward m_posCursor.
                pos1 = (Vector2)m_ball.pos + m_ball.vec * m_ball.speed * 250;
                if (GetLength(pos0, pos1) < 0.75f && Mathf.Abs(m_ball.pos.z - player.pos.z) < player.param.height / 2)
                {
                    input.nX = (int)m_posCursor.x;
                    input.nY = (int)m_posCursor.y;
                    input.nDrive = 0;
                    input.nState = 1;
                    // Angles are stored in units of 128 per π, which is 256 per turn; an angle of
                    // π/2 becomes 64.
                    input.nDribbleAngle = (int)(GetAngle((Vector2)player.pos, m_posCursor) * (128 / 3.1415927f));
                    input.nVAngle = 0;
                    // The speed level is the cursor distance divided by 2.5, clamped to 1..15. A
                    // distance of 10 gives 4; a distance of 50 gives 15.
                    input.nSpeed = Max(1, Min(15, (int)(GetLength((Vector2)player.pos, m_posCursor) / 2.5f)));
                    input.nPlayer = -1;

                    // The catch gate below compares nCatchAuto with 1, so setting it to −1 leaves
                    // that gate free to enter state 18.
                    team.nCatchAuto = -1;
                    team.bDribbleAuto = false;
                }

                // This is the first catch gate, for nPosition 3 when the other team touched last
                // and the ball is in a kick. It requires an active slide window (timeSliding
                // nonzero, bStateSub_[4] clear) and an actual move speed within speedRun/6 of
                // speed.
                if (player.nPosition == 3 && m_nLastBallTouch != team.n && m_ball.nKick > 0)
                {
                    if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                    {
                        if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                        {
                            // One of these must hold: timeSliding is less than 50 time units
                            // ahead, the player is nearly stopped, or facing and movement agree
                            // within 30°.
                            if (player.timeSliding - 50 < m_time || player.speed < g_base.speedRun / 6 || Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 30.0f * 3.1415927f / 180.0f)
                            {
                                // Then one of these must hold: timeSliding is less than 300 ahead,
                                // posMoveTo is reachable within 300 time units at the current
                                // move, or within 400 when heightCatch exceeds the player's
                                // height.
                                if (player.timeSliding - 300 < m_time || GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 300 || (player.heightCatch > player.param.height && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 400))
                                {
                                    // When nCatchAuto is 1 the state stays 43, but the break still
                                    // skips the general gate below.
                                    if (team.nCatchAuto != 1)
                                    {
                                        player.nState = 18;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                // This general gate applies to every player. It needs facing within 22.5° of
                // movement, the ball within half the player's height, and posMoveTo reachable
                // within 250 time units at the current move; for example, moving 0.01 per time
                // unit, posMoveTo must be closer than 2.5.
                if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                {
                    if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                    {
                        if (Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 22.5f * 3.1415927f / 180.0f)
                        {
                            if (Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                            {
                                if (GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 250)
                                {
                                    player.nState = 18;
                                    break;
                                }
                            }
                        }
                    }
                }
                break;

            // State 45 slows by accelerate1/50 per time unit and sets 0 once below speedRun/5. It
            // then runs the state 44 checks, whose later assignments can overwrite that 0.
            case 45:
                player.speed -= player.param.accelerate1 / 50.0f * timeDelta;
                if (player.speed < g_base.speedRun / 5)
                {
                    player.nState = 0;
                }
                goto case 44;
            case 44:	//            dash__to
                // The warm-up area spans ±m_widthWarmup/2 in x. Within 1.5 of a side while heading
                // outward, the direction is turned along the side (toward +y or −y) and state 24
                // is set.
                if ((player.pos.x < -m_widthWarmup / 2 + 1.5f && player.vec.x < 0) || (player.pos.x > m_widthWarmup / 2 - 1.5f && player.vec.x > 0))
                {
                    if (player.vec.y > 0)
                    {
                        player.vec = new Vector2(0, 1);
                    }
                    else
                    {
                        player.vec = new Vector2(0, -1);
                    }
                    player.nState = 24;	// jump_to
                }
                // In y the area runs from −height/2 to −height/2 + m_heightWarmup. The same 1.5
                // margin turns the direction along x.
                if ((player.pos.y < -g_ct.height / 2 + 1.5f && player.vec.y < 0) || (player.pos.y > -g_ct.height / 2 + m_heightWarmup - 1.5f && player.vec.y > 0))
                {
                    if (player.vec.x > 0)
                    {
                        player.vec = new Vector2(1, 0);
                    }
                    else
                    {
                        player.vec = new Vector2(-1, 0);
                    }
                    player.nState = 24;	// jump_to
                }

                // When the other team touched the ball last, this reset to 0 overrides any state
                // 24 set above.
                if (m_nLastBallTouch != team.n)
                {
                    player.nState = 0;
                }
                break;

            // State 30 approaches a ball the team plans to play. It first checks whether the
            // opponent's selected player is better placed to reach posMoveTo.
            case 30:
                // Switching to 17 requires all of these: a non-virtual run, the other team's last
                // touch, nPosition not 3, the opponent's selected player in an nAnimMotion of 10
                // or more, and that player nearer to posMoveTo than this one.
                if (m_bVirtual == false && m_nLastBallTouch != team.n && player.nPosition != 3 && m_player_[nTeam1, m_team_[nTeam1].nSel].nAnimMotion >= 10 && GetLength((Vector2)m_player_[nTeam1, m_team_[nTeam1].nSel].pos, player.posMoveTo) < GetLength((Vector2)player.pos, player.posMoveTo))
                {
                    player.nState = 17;	// receive_to
                }
                else
                {
                    length0 = GetLength((Vector2)team.ball.pos, (Vector2)player.pos);

                    // time is when the ball is expected to be played. It is timeSwing if the ball
                    // is already in a kick; otherwise it is 62 or 125 later, depending on
                    // bStateSub_[0] and bStateSub_[5].
                    if (team.ball.nKick != 0)
                    {
                        time = team.timeSwing;
                    }
                    else
                    {
                        if (player.bStateSub_[0] == false && player.bStateSub_[5])	// clear_to
                        {
                            time = team.timeSwing + 62;
                        }
                        else
                        {
                            time = team.timeSwing + 125;
                        }
                    }

                    // Once that time has passed, the current ball position is used. Before it, the
                    // ball is projected ahead at its current speed and direction up to that time.
                    if (time < m_time)
                    {
                        pos1 = (Vector2)team.ball.pos;
                    }
                    else
                    {
                        pos1 = (Vector2)team.ball.pos + team.ball.vec * team.ball.speed * (time - m_time);
                    }

                    // Each angle is taken against the player-to-ball line: angleDir for the
                    // planned kick direction, angleMove for the player's motion, and angleVec for
                    // the ball's motion.
                    angleDir = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos) - GetAngle(team.ballNext_[0].vec)));
                    angleMove = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos) - GetAngle(player.move)));
                    angleVec = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos) - GetAngle(team.ball.vec)));
                    // length2 is the closing speed along that line: the player's component toward
                    // the ball minus the ball's component. A player moving 0.01 at a ball moving
                    // 0.004 straight toward it gives 0.014; if the ball moves straight away, it
                    // gives 0.006.
                    length2 = GetLength(player.move) * Mathf.Cos(angleMove) - team.ball.speed * Mathf.Cos(angleVec);

                    // The approach point sits behind pos1, opposite the planned kick direction, by
                    // (length0 − rhythm2 + rhythm2·length2/speed1·cos(angleDir)·0.25)·rhythm1.
                    // With rhythm1 = rhythm2 = 1, length0 = 3 and length2 = 0, the point is 2
                    // units behind the ball.
                    pos0 = pos1 - team.ballNext_[0].vec * (length0 - player.param.rhythm2 + player.param.rhythm2 * length2 / player.param.speed1 * Mathf.Cos(angleDir) * 0.25f) * player.param.rhythm1;

                    player.vec = GetUnitVector(GetAngle((Vector2)player.pos, pos0));

                    // The touch test passes if the ball is within 0.65 of a point a quarter unit
                    // ahead of the player. It also passes if the ball is within lengthDribble (own
                    // touch) or lengthDefence (opponent touch), the player-to-ball direction is
                    // over 90° from the kick direction, and the ball is near a point a
                    // quarter-height below the player's z.
                    if (GetLength((Vector2)team.ball.pos, (Vector2)player.pos + player.vec / 4) < 0.65f || (GetLength((Vector2)team.ball.pos, (Vector2)player.pos) < (m_nLastBallTouch == team.n ? player.param.lengthDribble : player.param.lengthDefence) && Mathf.Abs(GetCalcAngle(GetAngle(team.ballNext_[0].vec) - GetAngle((Vector2)player.pos, (Vector2)team.ball.pos)))*180/3.1415927f > 90 && Mathf.Abs(team.ball.pos.z - (player.pos.z - player.param.height / 4)) < player.param.height / 4))
                    {
                        if (Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                        {
                            // State 5 is entered only once the expected play time has passed.
                            if (time < m_time)
                            {
                                player.nState = 5;
                            }
                        }
                    }

                    // The two catch gates from state 43 follow, except that here the first one
                    // sets 18 regardless of nCatchAuto.
                    if (player.nPosition == 3 && m_nLastBallTouch != team.n && m_ball.nKick > 0)
                    {
                        if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                        {
                            if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                            {
                                if (player.timeSliding - 50 < m_time || player.speed < g_base.speedRun / 6 || Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 30.0f * 3.1415927f / 180.0f)
                                {
                                    if (player.timeSliding - 300 < m_time || GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 300 || (player.heightCatch > player.param.height && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 400))
                                    {
                                        player.nState = 18;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                    {
                        if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                        {
                            if (Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 22.5f * 3.1415927f / 180.0f)
                            {
                                if (Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                                {
                                    if (GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 250)
                                    {
                                        player.nState = 18;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // If m_ball is more than 0.25 from the team's copy and their headings differ
                    // by more than 30°, the player switches to 20.
                    if (GetLength(m_ball.pos, team.ball.pos) > 0.25f && Mathf.Abs(GetCalcAngle(GetAngle(m_ball.vec) - GetAngle(team.ball.vec))) * 180 / 3.1415927f > 30)
                    {
                        player.nState = 20;
                    }
                }
                break;

            // State 31 follows a ball the team is playing. When a queued action (nNext above 0) is
            // due and the team touched last, it hands over to state 4.
            case 31:
                if (team.nNext > 0 && team.timeNext <= m_time && m_nLastBallTouch == team.n)
                {
                    player.nState = 4;
                }
                else
                {
                    length0 = GetLength((Vector2)m_ball.pos, (Vector2)player.pos);

                    if (player.bStateSub_[0] == false && player.bStateSub_[5])	// clear_to
                    {
                        time = team.timeSwing + 62;
                    }
                    else
                    {
                        time = team.timeSwing + 125;
                    }

                    if (time < m_time)
                    {
                        pos1 = (Vector2)m_ball.pos;
                    }
                    else
                    {
                        pos1 = (Vector2)m_ball.pos + m_ball.vec * m_ball.speed * (time - m_time);
                    }

                    // Distant input targets shrink the distance used in the approach formula: more
                    // than 20 away halves length0, and more than 15 scales it to 0.75.
                    if (player.nState == 31)
                    {
                        length = GetLength((Vector2)player.pos, new Vector2(input.nX, input.nY));
                        if (length > 20)
                        {
                            length0 *= 0.5f;
                        }
                        else
                        {
                            if (length > 15)
                            {
                                length0 *= 0.75f;
                            }
                        }
                    }

                    // speedPlayerDown grows by fPlayerDownSpeedValue each step while the ball is
                    // not clearly faster than the player. State 39 resets the first and sets the
                    // second.
                    if (m_ball.speed < player.speed + 0.000625f)
                    {
                        team.speedPlayerDown += team.fPlayerDownSpeedValue;
                    }

                    // While the ball is slower than the player, one cut of
                    // speedPlayerDown·timeDelta is applied for each distance threshold passed. At
                    // 0.6 from the ball, the 2, 1.5, 1.25, 1 and 0.75 thresholds all apply, giving
                    // five cuts. Speed is floored at 0.
                    if (m_ball.speed < player.speed)
                    {
                        if (length0 < 2f)
                        {
                            player.speed -= team.speedPlayerDown * timeDelta;
                        }

                        if (length0 < 1.5f)
                        {
                            player.speed -= team.speedPlayerDown * timeDelta;
                        }

                        if (length0 < 1.25f)
                        {
                            player.speed -= team.speedPlayerDown * timeDelta;
                        }

                        if (length0 < 1f)
                        {
                            player.speed -= team.speedPlayerDown * timeDelta;
                        }

                        if (length0 < 0.75f)
                        {
                            player.speed -= team.speedPlayerDown * timeDelta;
                        }

                        if (length0 < 0.5f)
                        {
                            player.speed -= team.speedPlayerDown * timeDelta;
                        }

                        if (length0 < 0.25f)
                        {
                            player.speed -= team.speedPlayerDown * timeDelta;
                        }

                        if (player.speed < 0)
                        {
                            player.speed = 0;
                        }
                    }

                    angleDir = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)m_ball.pos) - GetAngle(team.ballNext_[0].vec)));
                    angleMove = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)m_ball.pos) - GetAngle(player.move)));
                    angleVec = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)m_ball.pos) - GetAngle(m_ball.vec)));
                    length2 = GetLength(player.move) * Mathf.Cos(angleMove) - m_ball.speed * Mathf.Cos(angleVec);

                    // With bStateSub_[0] set, the approach uses half of rhythm2 as its offset and
                    // scales the result by 1.25.
                    if (player.bStateSub_[0])
                    {
                        pos0 = pos1 - team.ballNext_[0].vec * (length0 - player.param.rhythm2 / 2 + player.param.rhythm2 * length2 / player.param.speed1 * Mathf.Cos(angleDir) * 0.25f) * player.param.rhythm1 * 1.25f;
                    }
                    else
                    {
                        pos0 = pos1 - team.ballNext_[0].vec * (length0 - player.param.rhythm2 + player.param.rhythm2 * length2 / player.param.speed1 * Mathf.Cos(angleDir) * 0.25f) * player.param.rhythm1;
                    }

                    player.vec = GetUnitVector(GetAngle((Vector2)player.pos, pos0));

                    // Here any drift above 0.25 between m_ball and team.ball sends the player to
                    // 20, without the heading test used in state 30.
                    if (GetLength(m_ball.pos, team.ball.pos) > 0.25f)
                    {
                        player.nState = 20;
                    }
                }
                break;

            // State 36 runs to posMoveTo to intercept team.ball, after the same opponent check as
            // state 30.
            case 36:
                if (m_bVirtual == false && m_nLastBallTouch != team.n && player.nPosition != 3 && m_player_[nTeam1, m_team_[nTeam1].nSel].nAnimMotion >= 10 && GetLength((Vector2)m_player_[nTeam1, m_team_[nTeam1].nSel].pos, player.posMoveTo) < GetLength((Vector2)player.pos, player.posMoveTo))
                {
                    player.nState = 17;	// receive_to
                }
                else
                {
                    // A ball below speedRun/100 counts as stopped. The slide is cancelled,
                    // team.ball.Clone is called with m_ball, and the player goes to 30. In a
                    // non-virtual run, GetKickPosAndIndex then prepares the kick.
                    if (team.ball.speed < g_base.speedRun / 100)
                    {
                        player.timeSliding = 0;
                        team.ball.Clone(ref m_ball);

                        player.nState = 30;	// wait_to

                        if (m_bVirtual == false)
                        {
                            GetKickPosAndIndex(ref input, ref team, ref player, team.n, player.i, 0);
                        }
                    }
                    else
                    {
                        // The ball's distance to posMoveTo is compared now and one step back along
                        // its path. A larger current distance means the ball is moving away from
                        // the intercept point.
                        length0 = GetLength((Vector2)team.ball.pos, player.posMoveTo);
                        length1 = GetLength((Vector2)team.ball.pos - team.ball.vec * team.ball.speed * timeDelta, player.posMoveTo);
                        if (length0 > length1)
                        {
                            // The ball must keep moving away for over 100 time units past timeNear
                            // before the player gives up. timeNear is refreshed on every step in
                            // which the ball is still approaching.
                            if (m_time - player.timeNear > 100)
                            {
                                player.timeSliding = 0;
                                team.ball.Clone(ref m_ball);

                                player.nState = 30;	// wait_to
                                if (m_bVirtual == false)
                                {
                                    GetKickPosAndIndex(ref input, ref team, ref player, team.n, player.i, 0);
                                }
                                break;
                            }
                        }
                        else
                        {
                            player.timeNear = m_time;

                            player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));
                        }

                        // Within 1 of the intercept point, unless nKick is 2, the player runs at
                        // full speed1.
                        if (GetLength((Vector2)team.ball.pos, player.posMoveTo) < 1 && m_ball.nKick != 2)
                        {
                            player.speed = player.param.speed1;
                        }
                        else
                        {
                            // Otherwise speed is matched so player and ball arrive together. The
                            // ball's time is its distance divided by its speed (speed floored at
                            // 0.001), and the player's speed is its distance divided by that time.
                            // Example: a ball 10 away at 0.02 takes 500 time units, so a player 5
                            // away moves at 0.01. The result is capped at speed1, or at half of
                            // speed1 for an opponent's nKick 2 ball.
                            length = GetLength(player.posMoveTo, (Vector2)team.ball.pos) / Max(0.001f, team.ball.speed);
                            player.speed = GetLength(player.posMoveTo, (Vector2)player.pos) / Max(0.001f, length);
                            if (m_nLastBallTouch != team.n && m_ball.nKick == 2)
                            {
                                player.speed = Min(player.speed, player.param.speed1 * 0.5f);
                            }
                            else
                            {
                                player.speed = Min(player.speed, player.param.speed1);
                            }
                        }

                        // For nPosition 3 facing an opponent's nKick 2 ball inside lengthDefence
                        // at body height, the player goes straight to 5, facing the ball at full
                        // speed.
                        if (player.nPosition == 3 && m_ball.nKick == 2 && GetLength((Vector2)team.ball.pos, (Vector2)player.pos) < player.param.lengthDefence && Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                        {
                            player.speed = player.param.speed1;
                            player.vec = GetUnitVector(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos));
                            player.nState = 5;	// kickable_to
                        }
                        else
                        {
                            // This is the state 30 touch test, but here it also sets speed1 and
                            // faces the ball before entering 5.
                            if (GetLength((Vector2)team.ball.pos, (Vector2)player.pos + player.vec / 4) < 0.65f || (GetLength((Vector2)team.ball.pos, (Vector2)player.pos) < (m_nLastBallTouch == team.n ? player.param.lengthDribble : player.param.lengthDefence) && Mathf.Abs(GetCalcAngle(GetAngle(team.ballNext_[0].vec) - GetAngle((Vector2)player.pos, (Vector2)team.ball.pos)))*180/3.1415927f > 90 && Mathf.Abs(team.ball.pos.z - (player.pos.z - player.param.height / 4)) < player.param.height / 4))
                            {
                                if (Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                                {
                                    player.speed = player.param.speed1;
                                    player.vec = GetUnitVector(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos));
                                    player.nState = 5;	// kickable_to
                                    break;
                                }
                            }

                            // The first catch gate here has no speed-match check and respects
                            // nCatchAuto. The second applies only to players who are not nPosition
                            // 3, or whose team touched last.
                            if (player.nPosition == 3 && m_nLastBallTouch != team.n && m_ball.nKick > 0)
                            {
                                if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                                {
                                    if (player.timeSliding - 50 < m_time || player.speed < g_base.speedRun / 6 || Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 30.0f * 3.1415927f / 180.0f)
                                    {
                                        if (player.timeSliding - 300 < m_time || GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 300 || (player.heightCatch > player.param.height && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 400))
                                        {
                                            if (team.nCatchAuto != 1)
                                            {
                                                player.nState = 18;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }

                            if ((player.nPosition != 3 || m_nLastBallTouch == team.n) && player.timeSliding != 0 && player.bStateSub_[4] == false)
                            {
                                if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                                {
                                    if (Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 22.5f * 3.1415927f / 180.0f)
                                    {
                                        if (Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                                        {
                                            if (GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 250)
                                            {
                                                player.nState = 18;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // This is the same drift-and-heading test as in state 30.
                            if (GetLength(m_ball.pos, team.ball.pos) > 0.25f && Mathf.Abs(GetCalcAngle(GetAngle(m_ball.vec) - GetAngle(team.ball.vec))) * 180 / 3.1415927f > 30)
                            {
                                player.nState = 20;
                            }
                        }
                    }
                }
                break;

            // State 37 closes on posMoveTo. The look-back uses the player's own move, so length0 >
            // length1 means the player is moving away from the point.
            case 37:
                length0 = GetLength((Vector2)player.pos, player.posMoveTo);
                length1 = GetLength((Vector2)player.pos - player.move * timeDelta, player.posMoveTo);
                // The switch to 20 comes only after 300 time units past timeSwing plus 100 of
                // moving away.
                if (m_time - team.timeSwing > 300 && length0 > length1)	// collidable_to
                {
                    if (m_time - player.timeNear > 100)
                    {
                        player.nState = 20;	// chase_to
                        break;
                    }
                }
                else
                {
                    player.timeNear = m_time;
                }

                // Facing is steered toward posMoveTo only once 75 time units have passed since
                // timePress.
                if (m_time - team.timePress > 75)
                {
                    player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));
                }

                // This uses the state 30 touch test, leading to 5, followed by the same two catch
                // gates as state 30.
                if (GetLength((Vector2)team.ball.pos, (Vector2)player.pos + player.vec / 4) < 0.65f || (GetLength((Vector2)team.ball.pos, (Vector2)player.pos) < (m_nLastBallTouch == team.n ? player.param.lengthDribble : player.param.lengthDefence) && Mathf.Abs(GetCalcAngle(GetAngle(team.ballNext_[0].vec) - GetAngle((Vector2)player.pos, (Vector2)team.ball.pos)))*180/3.1415927f > 90 && Mathf.Abs(team.ball.pos.z - (player.pos.z - player.param.height / 4)) < player.param.height / 4))
                {
                    if (Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                    {
                        player.nState = 5;	// kickable_to
                        break;
                    }
                }

                if (player.nPosition == 3 && m_nLastBallTouch != team.n && m_ball.nKick > 0)
                {
                    if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                    {
                        if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                        {
                            if (player.timeSliding - 50 < m_time || player.speed < g_base.speedRun / 6 || Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 30.0f * 3.1415927f / 180.0f)
                            {
                                if (player.timeSliding - 300 < m_time || GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 300 || (player.heightCatch > player.param.height && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 400))
                                {
                                    player.nState = 18;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                {
                    if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                    {
                        if (Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 22.5f * 3.1415927f / 180.0f)
                        {
                            if (Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                            {
                                if (GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 250)
                                {
                                    player.nState = 18;
                                    break;
                                }
                            }
                        }
                    }
                }
                break;

            // State 33 waits until timeSwing has passed, then goes to 9.
            case 33:
                if (team.timeSwing < m_time)
                {
                    player.nState = 9;
                }
                break;

            // State 32 runs to the ball to kick it toward posKickTo. In modes 1 to 4, speed is two
            // thirds of speed1. Otherwise it is speed2 when the next kick is near full power (over
            // 90% of speedShot), and at least speed1 in any other case.
            case 32:
                if (m_nMode == 1 || m_nMode == 2 || m_nMode == 3 || m_nMode == 4)
                {
                    player.speed = player.param.speed1 * 2 / 3;
                }
                else
                {
                    if (team.fBallSpeedNext > player.param.speedShot * 0.9f)
                    {
                        player.speed = player.param.speed2;
                    }
                    else
                    {
                        player.speed = Max(player.speed, player.param.speed1);
                    }
                }
                vec1 = GetUnitVector(GetAngle((Vector2)player.pos, player.posKickTo));

                length0 = GetLength((Vector2)team.ball.pos, (Vector2)player.pos);

                // The prediction horizon is 250 after timeSwing. bStateSub_[5], or a horizon
                // already passed, uses the current ball position instead.
                time = team.timeSwing + 250;
                if (time < m_time || player.bStateSub_[5])
                {
                    pos1 = (Vector2)team.ball.pos;
                }
                else
                {
                    pos1 = (Vector2)team.ball.pos + team.ball.vec * team.ball.speed * (time - m_time);
                }

                // A ball faster than speed1 is chased at its predicted spot. A slower one gets an
                // approach point behind it along the kick line, using divisors 1.25 or 1.5
                // depending on bStateSub_[0].
                if (team.ball.speed > player.param.speed1)
                {
                    pos0 = pos1;
                }
                else
                {

                    angleDir = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos) - GetAngle(vec1)));
                    angleMove = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos) - GetAngle(player.move)));
                    angleVec = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)player.pos, (Vector2)team.ball.pos) - GetAngle(team.ball.vec)));
                    length2 = GetLength(player.move) * Mathf.Cos(angleMove) - team.ball.speed * Mathf.Cos(angleVec);

                    if (player.bStateSub_[0])
                    {
                        pos0 = pos1 - vec1 * (length0 - player.param.rhythm2 / 2 + player.param.rhythm2 / 2 * length2 / player.param.speed1 * Mathf.Cos(angleDir) * 0.25f) * player.param.rhythm1 / 1.25f;
                    }
                    else
                    {
                        pos0 = pos1 - vec1 * (length0 - player.param.rhythm2 / 1.5f + player.param.rhythm2 / 1.5f * length2 / player.param.speed1 * Mathf.Cos(angleDir) * 0.25f) * player.param.rhythm1 / 1.5f;
                    }
                }

                player.vec = GetUnitVector(GetAngle((Vector2)player.pos, pos0));

                // Contact means the ball is within 0.5 horizontally and at body height. The kick
                // proceeds once the 250 swing window has passed, a flick happened within 500 of
                // m_timeFlickSv, or ball and player would be over 0.5 apart after one more step.
                if (GetLength((Vector2)team.ball.pos, (Vector2)player.pos) < 0.5f && Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                {
                    if (m_time - team.timeSwing > 250 || m_timeFlick - m_timeFlickSv < 500 || GetLength((Vector2)team.ball.pos + team.ball.vec * team.ball.speed * timeDelta, (Vector2)player.pos + player.move * timeDelta) > 0.5f)
                    {
                        // In a non-virtual run, bStateSub_[0] turns the contact into a carry in
                        // state 31 instead of a kick, and team 0 clears m_bKicking.
                        if (m_bVirtual == false && player.bStateSub_[0])
                        {
                            player.nState = 31;	// move_to
                            if (m_bVirtual == false)
                            {
                                if (team.n == 0)
                                {
                                    m_bKicking = false;
                                }
                            }
                        }
                        else
                        {
                            if (m_nMode == 1 || m_nMode == 2 || m_nMode == 3 || m_nMode == 4)
                            {
                                // In modes 1 to 4 the ball is aimed at a point 0.15 ahead of the
                                // player at 1.1 times its height. Assigning the result to the
                                // Vector2 vec1 drops z, so speed becomes the horizontal distance
                                // and jump becomes minus the ball's current height.
                                vec1 = new Vector3(player.pos.x + player.vec.x * 0.15f, player.pos.y + player.vec.y * 0.15f, player.param.height * 1.1f) - m_ball.pos;
                                m_ball.speed = GetLength(vec1);
                                m_ball.vec = GetUnitVector(GetAngle(vec1));
                                m_ball.jump = -m_ball.pos.z;
                            }
                            player.nState = 12;	// kicked_to
                            break;
                        }
                    }
                }
                // This catch gate leads to 19 rather than 18. It passes on either the usual height
                // and 250-step reach test, or the nPosition 3 reach tests against an opponent's
                // touch.
                if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                {
                    if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                    {
                        if (Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 22.5f * 3.1415927f / 180.0f)
                        {
                            if ((Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2 && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 250)
                                ||
                                (player.nPosition == 3 && m_nLastBallTouch != team.n && (GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 300 || (player.heightCatch > player.param.height && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 400)))
                                )
                            {
                                player.nState = 19;	// catch_to
                                break;
                            }
                        }
                    }
                }

                // Outside modes 1 to 4, a drift over 0.5 abandons the kick for 20, and team 0 also
                // clears m_bKicking.
                if (GetLength(m_ball.pos, team.ball.pos) > 0.5f && m_nMode != 1 && m_nMode != 2 && m_nMode != 3 && m_nMode != 4)
                {
                    player.nState = 20;	// chase_to
                    if (m_bVirtual == false)
                    {
                        if (team.n == 0)
                        {
                            m_bKicking = false;
                        }
                    }
                }
                break;

            // State 34 is an intercept that ends in the kick state 32. A stopped ball sends the
            // player to 10.
            case 34:
                if (team.ball.speed < g_base.speedRun / 100)
                {
                    player.nState = 10;	// select_to
                }
                else
                {
                    // The reference point is one unit past posMoveTo along the ball's path. The
                    // moving-away test therefore fires only after the ball has passed the
                    // intercept point by that margin.
                    length0 = GetLength((Vector2)team.ball.pos, player.posMoveTo + team.ball.vec * 1);
                    length1 = GetLength((Vector2)team.ball.pos - team.ball.vec * team.ball.speed * timeDelta, player.posMoveTo + team.ball.vec * 1);
                    if (length0 > length1)
                    {
                        // After 100 time units of moving away, the player goes to 32. In a
                        // non-virtual run, GetSlidingPos runs first when the other team touched
                        // last, then GetKickPosAndIndex.
                        if (m_time - player.timeNear > 100)
                        {
                            player.nState = 32;	// shootable_to
                            if (m_bVirtual == false)
                            {
                                if (m_nLastBallTouch != team.n)
                                {
                                    GetSlidingPos(ref input, ref team, ref player, team.n, player.i);
                                }
                                GetKickPosAndIndex(ref input, ref team, ref player, team.n, player.i, 0);
                            }
                            break;
                        }
                    }
                    else
                    {
                        player.timeNear = m_time;

                        player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));
                    }

                    // This is the arrival-matched speed from state 36, capped at speed2 here.
                    length = GetLength((Vector2)team.ball.pos, player.posMoveTo) / Max(0.001f, team.ball.speed);
                    player.speed = GetLength(player.posMoveTo, (Vector2)player.pos) / Max(0.001f, length);
                    player.speed = Min(player.speed, player.param.speed2);

                    // With no active slide and the ball at body height, either a slow ball (under
                    // twice speedRun) within 7.5 or a target under 1.5 away also starts 32. There
                    // is no break, so the contact, catch and drift tests below still run and can
                    // override it.
                    if (player.timeSliding == 0 && Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                    {
                        if (team.ball.speed < g_base.speedRun * 2 && GetLength((Vector2)team.ball.pos, (Vector2)player.pos) < 7.5f)
                        {
                            player.nState = 32;	// shootable_to
                            if (m_bVirtual == false)
                            {
                                if (m_nLastBallTouch != team.n)
                                {
                                    GetSlidingPos(ref input, ref team, ref player, team.n, player.i);
                                }
                                GetKickPosAndIndex(ref input, ref team, ref player, team.n, player.i, 0);
                            }
                        }
                        else
                        {
                            if (GetLength((Vector2)player.pos, player.posMoveTo) < 1.5f)
                            {
                                player.accelerate = player.param.accelerate1 / 1;
                                player.nState = 32;	// shootable_to
                                if (m_bVirtual == false)
                                {
                                    if (m_nLastBallTouch != team.n)
                                    {
                                        GetSlidingPos(ref input, ref team, ref player, team.n, player.i);
                                    }
                                    GetKickPosAndIndex(ref input, ref team, ref player, team.n, player.i, 0);
                                }
                            }
                        }
                    }

                    if (GetLength((Vector2)team.ball.pos, (Vector2)player.pos) < 0.5f && Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                    {
                        // Here the one-step separation test applies only when bStateSub_[0] is
                        // clear.
                        if (m_time - team.timeSwing > 250 || m_timeFlick - m_timeFlickSv < 500 || (player.bStateSub_[0] == false && GetLength((Vector2)team.ball.pos + team.ball.vec * team.ball.speed * timeDelta, (Vector2)player.pos + player.move * timeDelta) > 0.5f))
                        {
                            if (m_bVirtual == false && player.bStateSub_[0])
                            {
                                player.nState = 31;	// move_to
                                if (m_bVirtual == false)
                                {
                                    if (team.n == 0)
                                    {
                                        m_bKicking = false;
                                    }
                                }
                            }
                            else
                            {
                                player.nState = 12;	// kicked_to
                            }
                        }
                    }

                    if (player.timeSliding != 0 && player.bStateSub_[4] == false)
                    {
                        if (Mathf.Abs(player.speed - GetLength(player.move)) < g_base.speedRun / 6)
                        {
                            if (Mathf.Abs(GetCalcAngle(GetAngle(player.vec) - GetAngle(player.move))) < 22.5f * 3.1415927f / 180.0f)
                            {
                                if ((Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2 && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 250)
                                    ||
                                    (player.nPosition == 3 && m_nLastBallTouch != team.n && (GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 300 || (player.heightCatch > player.param.height && GetLength((Vector2)player.pos, player.posMoveTo) < GetLength(player.move) * 400)))
                                    )
                                {
                                    player.nState = 19;	// catch_to
                                    break;
                                }
                            }
                        }
                    }

                    if (GetLength(m_ball.pos, team.ball.pos) > 0.5f)
                    {
                        player.nState = 20;	// chase_to
                        if (m_bVirtual == false)
                        {
                            if (team.n == 0)
                            {
                                m_bKicking = false;
                            }
                        }
                    }
                }
                break;

            case 28:	// back_to
                // The window is one timeDelta long, so the jump fires in the step that reaches
                // timeAnimEnd rather than in every later step.
                if (player.timeAnimEnd <= m_time && m_time < player.timeAnimEnd + timeDelta)
                {
                    // Motions 10, 14, 25 and 29 get 3/5 of jump1, and motions 13 and 28 get half.
                    // Each of these cancels the slide; any other motion gets no jump.
                    switch (player.nAnimMotion)
                    {
                        case 10:
                        case 14:
                        case 25:
                        case 29:
                            player.jump = player.param.jump1 * 3 / 5;
                            player.timeSliding = 0;
                            break;
                        case 13:
                        case 28:
                            player.jump = player.param.jump1 * 1 / 2;
                            player.timeSliding = 0;
                            break;
                    }
                }

                // The player decelerates by accelerate per time unit until its speed is at most
                // speedRun/4. It then waits until 750 time units after timeAnimKick before going
                // to 0.
                if (player.speed > g_base.speedRun / 4)
                {
                    player.speed -= player.accelerate * timeDelta;
                }
                else
                {
                    if (m_time - player.timeAnimKick > 750)
                    {
                        player.nState = 0;	// goto stand_to
                    }
                }
                break;

            case 35:
                // When the ball will reach posMoveTo within 250 time units at body height, with no
                // queued action and the team's own touch, the player sets up a dribble and moves
                // to 30.
                if (team.nNext == 0 && m_nLastBallTouch == team.n && GetLength((Vector2)team.ball.pos, player.posMoveTo) / team.ball.speed < 250 && Mathf.Abs(team.ball.pos.z - player.pos.z) < player.param.height / 2)
                {
                    if (m_nClicking == 1)
                    {
                        // With m_nClicking equal to 1, the cursor replaces the target.
                        player.posMoveTo = m_posCursor;
                    }

                    // timeInterval_[0] records how long after timeSwing the ball arrived.
                    team.timeInterval_[0] = m_time - team.timeSwing;

                    team.ball.Clone(ref m_ball);

                    // A close target (under 2) keeps the current move direction at level 2.
                    // Otherwise the level is the distance divided by 2.5, capped at 4: 5 away
                    // gives 2, 12 away gives 4, and 2.4 away gives 0.
                    if (GetLength((Vector2)player.pos, player.posMoveTo) < 2)
                    {
                        // angleDir holds the angle in 256-per-turn units, truncated to an integer
                        // but stored in a float.
                        angleDir = (int)(GetAngle(player.move) * (128 / 3.1415927f));
                        time = 2;
                    }
                    else
                    {
                        angleDir = (int)(GetAngle((Vector2)player.pos, player.posMoveTo) * (128 / 3.1415927f));
                        time = Min(4, (int)(GetLength((Vector2)player.pos, player.posMoveTo) / 2.5f));
                    }

                    input.nDribbleAngle = (int)angleDir;
                    input.nSpeed = time;

                    team.ballNext_[0].vec = GetUnitVector(angleDir * 3.1415927f / 128);

                    // A kicked ball raises input.nSpeed to at least 2. GetDribbleSpeed below still
                    // receives the level held in time.
                    if (m_ball.nKick != 0)
                    {
                        input.nSpeed = Max(2, input.nSpeed);
                    }

                    team.ballNext_[0].speed = GetDribbleSpeed(time, ref player);

                    team.ballNext_[0].drive = 0;
                    team.ballNext_[0].timeKick = 0;

                    // The planned ball gets no drive, no kick delay and a small fixed jump value.
                    team.ballNext_[0].jump = 8.4375E-4f;

                    team.inputNext_[0].Clone(ref input);

                    player.posKickTo = player.posMoveTo;

                    team.angleEye = angleDir * 3.1415927f / 128;

                    // Since nNext was required to be 0 above, this reads ballNext_[0] and caps its
                    // speed at 1.5 times speedRun.
                    team.ballNext_[0].speed = Min(g_base.speedRun * 1.5f, team.ballNext_[team.nNext].speed);
                    player.accelerate = player.param.accelerate1;
                    player.speed = player.param.speed1;

                    player.nState = 30;	// wait_to

                    player.timeSliding = 0;

                    if (m_bVirtual == false)
                    {
                        GetSlidingPos(ref input, ref team, ref player, team.n, player.i);
                        GetKickPosAndIndex(ref input, ref team, ref player, team.n, player.i, 0);
                    }
                }
                else
                {
                    // While the ball is still out of reach, a stopped ball leads to 31. A ball
                    // that has passed the point one unit beyond posMoveTo for over 100 time units
                    // leads to 31 at full speed after an own touch, or to 20 otherwise.
                    if (team.ball.speed < g_base.speedRun / 100)
                    {
                        player.nState = 31;	// move_to
                    }
                    else
                    {
                        length0 = GetLength((Vector2)team.ball.pos, player.posMoveTo + team.ball.vec * 1);
                        length1 = GetLength((Vector2)team.ball.pos - team.ball.vec * team.ball.speed * timeDelta, player.posMoveTo + team.ball.vec * 1);
                        if (length0 > length1)
                        {
                            if (m_time - player.timeNear > 100)
                            {
                                if (m_nLastBallTouch == team.n)
                                {
                                    player.accelerate = player.param.accelerate1;
                                    player.speed = player.param.speed1;
                                    player.nState = 31;	// move_to
                                }
                                else
                                {
                                    player.nState = 20;	// chase_to
                                }
                                break;
                            }
                        }
                        else
                        {
                            player.timeNear = m_time;

                            player.vec = GetUnitVector(GetAngle((Vector2)player.pos, player.posMoveTo));
                        }

                        player.accelerate = player.param.accelerate1;

                        // The arrival-matched speed here uses the live m_ball and is capped at
                        // speed1.
                        length = GetLength(player.posMoveTo, (Vector2)m_ball.pos) / Max(0.001f, m_ball.speed);
                        player.speed = GetLength(player.posMoveTo, (Vector2)player.pos) / Max(0.001f, length);
                        player.speed = Min(player.speed, player.param.speed1);
                    }
                }
                break;

            // State 38 is a press. After 300 from timePress, once the ball has moved away from
            // posMoveTo for 100 time units, the press clock restarts, nNext is cleared and the
            // player goes to 39.
            case 38:
                length0 = GetLength((Vector2)team.ball.pos, player.posMoveTo);
                length1 = GetLength((Vector2)team.ball.pos - team.ball.vec * team.ball.speed * timeDelta, player.posMoveTo);
                if (m_time - team.timePress > 300 && length0 > length1)	// press_to
                {
                    if (m_time - player.timeNear > 100)
                    {
                        team.timePress = m_time;

                        team.nNext = 0;
                        player.nState = 39;
                        break;
                    }
                }
                else
                {
                    player.timeNear = m_time;
                }

                if (player.nPosition == 3 && m_nLastBallTouch != team.n)
                {
                    player.vecLean = player.move;
                    // For nPosition 3 against an opponent's touch, vec is built from the move
                    // direction and 90° minus angleLean. The ball is tested within 0.75 of the
                    // player's centre and of the points 2/8 of the height either way along vec.
                    vec = GetUnitVector(GetAngle(player.vecLean), 90 * 3.1415927f / 180 - player.angleLean);
                    if (GetLength(m_ball.pos, player.pos) < 0.75f
                        || GetLength(m_ball.pos, player.pos + vec * player.param.height * 2 / 8) < 0.75f
                        || GetLength(m_ball.pos, player.pos - vec * player.param.height * 2 / 8) < 0.75f
                        )
                    {
                        player.nState = 6;	// catched_to
                        break;
                    }
                    else
                    {
                        // A glancing touch requires all three: movement within 90° of the kick
                        // direction, vecTouch longer than 2/8 of the height, and the ball near the
                        // 3/8 point. It becomes 7 for a ball over 90% of speedShot or a click
                        // within 200; otherwise it becomes 6.
                        if (Mathf.Abs(GetCalcAngle(GetAngle(player.move) - GetAngle(team.ballNext_[0].vec))) < 90 * 3.1415927f / 180 && GetLength(player.vecTouch) > player.param.height * 2 / 8 && GetLength(m_ball.pos, player.pos + vec * player.param.height * 3 / 8) < 0.75f)
                        {
                            if (m_ball.speed > player.param.speedShot * 0.9f || m_time - team.timeClick < 200)
                            {
                                player.nState = 7;	// hooked_to
                            }
                            else
                            {
                                player.nState = 6;	// catched_to
                            }
                            break;
                        }
                        else
                        {
                            // Failing both tests, the lean angle is raised toward the tilt of
                            // vecTouch from vertical, computed as atan2 of its horizontal length
                            // over its z and capped at 90°. Here it only ever grows, and
                            // angleLeanMove restarts at 0 when it does.
                            angleDir = Min(90 * 3.1415927f / 180, Mathf.Atan2(GetLength((Vector2)player.vecTouch), player.vecTouch.z));
                            if (player.angleLean < angleDir)
                            {
                                player.angleLean = angleDir;
                                player.angleLeanMove = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Other players are tested at a fixed height of 0.18 along their move
                    // direction: within 0.6 at the centre, and within 0.45 at the 2/8 and 3/8
                    // height points.
                    vec = GetUnitVector(GetAngle(player.move));
                    if (GetLength(m_ball.pos, player.pos) < 0.6f
                        || GetLength(m_ball.pos, new Vector3(player.pos.x, player.pos.y, 0.18f) + vec * player.param.height * 2 / 8) < 0.45f
                        || GetLength(m_ball.pos, new Vector3(player.pos.x, player.pos.y, 0.18f) + vec * player.param.height * 3 / 8) < 0.45f
                        )
                    {
                        player.nState = 6;	// catched_to
                        break;
                    }
                    else
                    {
                        if (Mathf.Abs(GetCalcAngle(GetAngle(player.move) - GetAngle(team.ballNext_[0].vec))) < 90 * 3.1415927f / 180 && GetLength((Vector2)player.vecTouch) > player.param.height * 2 / 8 && GetLength(m_ball.pos, new Vector3(player.pos.x, player.pos.y, 0.18f) + vec * player.param.height * 3 / 8) < 0.45f)
                        {
                            if (m_ball.speed > player.param.speedShot * 0.9f || m_time - team.timeClick < 200)
                            {
                                player.nState = 7;	// hooked_to
                            }
                            else
                            {
                                player.nState = 6;	// catched_to
                            }
                            break;
                        }
                    }
                }

                // With no lean, the press ends 300 after timePress: full speed, nNext cleared,
                // then 31 after an own touch or 20 otherwise.
                if (m_time - team.timePress > 300 && player.angleLean == 0)
                {
                    player.speed = player.param.speed1;

                    team.nNext = 0;
                    if (m_nLastBallTouch == team.n)
                    {
                        player.nState = 31;	// move_to
                    }
                    else
                    {
                        player.nState = 20;	// chase_to
                    }
                }
                break;

            case 39:
                // State 39 ends 250 after timePress once there is no lean. Facing follows the
                // ball, the player is set to half its height, and the slowdown used by state 31
                // restarts from zero with a new per-step increment.
                if (m_time - team.timePress > 250 && player.angleLean == 0)
                {
                    player.vec = m_ball.vec;
                    player.pos.z = player.param.height / 2;

                    team.speedPlayerDown = 0;
                    // The increment is scaled by timeDelta/16, so with timeDelta 16 it equals
                    // GetPlayerDSpeed's result.
                    team.fPlayerDownSpeedValue = GetPlayerDSpeed(player.speed, m_ball.speed) * timeDelta / 16;
                    if (m_nLastBallTouch == team.n)
                    {
                        player.nState = 31;	// move_to
                    }
                    else
                    {
                        player.nState = 20;	// chase_to
                    }
                }
                break;

            // State 40 is the kicking form of the press. Only a leaning player whose ball moves
            // away triggers 39, and contacts lead to 12 or 7 rather than 6.
            case 40:

                length0 = GetLength((Vector2)team.ball.pos, player.posMoveTo);
                length1 = GetLength((Vector2)team.ball.pos - team.ball.vec * team.ball.speed * timeDelta, player.posMoveTo);
                if (player.angleLean != 0 && length0 > length1)	// press_to
                {
                    if (m_time - player.timeNear > 100)
                    {
                        team.timePress = m_time;

                        team.nNext = 0;
                        player.nState = 39;

                        if (m_bVirtual == false)
                        {
                            if (team.n == 0)
                            {
                                m_bKicking = false;
                            }
                        }
                        break;
                    }
                }
                else
                {
                    player.timeNear = m_time;
                }

                if (player.nPosition == 3 && m_nLastBallTouch != team.n)
                {
                    player.vecLean = player.move;
                    vec = GetUnitVector(GetAngle(player.vecLean), 90 * 3.1415927f / 180 - player.angleLean);
                    if (GetLength(m_ball.pos, player.pos) < 0.675f
                        || GetLength(m_ball.pos, player.pos + vec * player.param.height * 2 / 8) < 0.45f
                        || GetLength(m_ball.pos, player.pos + vec * player.param.height * 3 / 8) < 0.45f
                        )
                    {
                        player.nState = 12;	// kicked_to
                        break;
                    }
                    else
                    {
                        if (Mathf.Abs(GetCalcAngle(GetAngle(player.move) - GetAngle(team.ballNext_[0].vec))) < 90 * 3.1415927f / 180 && GetLength(player.vecTouch) > player.param.height * 2 / 8 && GetLength(m_ball.pos, player.pos + vec * player.param.height * 3 / 8) < 0.5f)
                        {
                            if (m_ball.speed > player.param.speedShot * 0.9f || m_time - team.timeClick < 200)
                            {
                                player.nState = 7;	// hooked_to
                            }
                            else
                            {
                                player.nState = 12;	// kicked_to
                            }
                            break;
                        }
                    }
                }
                else
                {
                    vec = GetUnitVector(GetAngle(player.move));
                    if (GetLength(m_ball.pos, player.pos) < 0.675f
                        || GetLength(m_ball.pos, new Vector3(player.pos.x, player.pos.y, 0.18f) + vec * player.param.height * 2 / 8) < 0.45f
                        || GetLength(m_ball.pos, new Vector3(player.pos.x, player.pos.y, 0.18f) + vec * player.param.height * 3 / 8) < 0.45f
                        )
                    {
                        player.nState = 12;	// kicked_to
                        // A touch more than 200 after timePress cuts the next ball speed to 75%.
                        if (m_time - team.timePress > 200)
                        {
                            team.fBallSpeedNext *= 0.75f;
                        }
                        break;
                    }
                    else
                    {
                        if (Mathf.Abs(GetCalcAngle(GetAngle(player.move) - GetAngle(team.ballNext_[0].vec))) < 90 * 3.1415927f / 180 && GetLength((Vector2)player.vecTouch) > player.param.height * 2 / 8 && GetLength(m_ball.pos, new Vector3(player.pos.x, player.pos.y, 0.18f) + vec * player.param.height * 3 / 8) < 0.45f)
                        {
                            if (m_ball.speed > player.param.speedShot * 0.9f || m_time - team.timeClick < 200)
                            {
                                player.nState = 7;	// hooked_to
                            }
                            else
                            {
                                player.nState = 12;	// kicked_to
                            }
                            if (m_time - team.timePress > 200)
                            {
                                team.fBallSpeedNext *= 0.75f;
                            }
                            break;
                        }
                    }
                }

                // Without lean, this press times out at 350 instead of 300 and also clears
                // m_bKicking for team 0.
                if (m_time - team.timePress > 350 && player.angleLean == 0)
                {
                    player.speed = player.param.speed1;

                    team.nNext = 0;
                    if (m_nLastBallTouch == team.n)
                    {
                        player.nState = 31;	// move_to
                    }
                    else
                    {
                        player.nState = 20;	// chase_to
                    }

                    if (m_bVirtual == false)
                    {
                        if (team.n == 0)
                        {
                            m_bKicking = false;
                        }
                    }
                }
                break;
            case 41:
                // State 41 recovers after a lost ball, after 750 time units, or after 500 when
                // bStateSub_[10] is clear.
                if (m_time - player.timeLost > 750 || (player.bStateSub_[10] == false && m_time - player.timeLost > 500))
                {
                    if (team.nSel == player.i)
                    {
                        // The selected player first moves any teammate out of 43. It then takes 43
                        // itself only if the ball is in the field area, the other team touched
                        // last, and bStateSub_[8] is clear.
                        for (int i = 0; i < m_nPlayerCount2_[team.n]; i++)
                        {
                            if (m_player_[team.n, i].nState == 43)
                            {
                                m_player_[team.n, i].nState = 0;	// stand_to
                            }
                        }

                        if (IsFieldArea((Vector2)m_ball.pos) && m_nLastBallTouch != team.n && !player.bStateSub_[8])
                        {
                            player.nState = 43;	// kick_to
                        }
                        else
                        {
                            player.nState = 0;
                        }
                    }
                    else
                    {
                        player.nState = 0;
                    }

                    // Clearing bStateSub_[10] lets a later recovery use the shorter 500 limit.
                    player.bStateSub_[10] = false;
                }
                break;

            case 46:
                // State 46 ends once actual movement drops below speedRun/10.
                if (GetLength(player.move) < g_base.speedRun / 10)
                {
                    player.nState = 0;
                }
                break;

            case 47:
                // State 47 holds until bStateSub_[4] clears, then resets the animation track to
                // motion 0 and returns to 0.
                if (!player.bStateSub_[4])
                {
                    player.nAnimMotion = 0;
                    SetAnimTrack(team.n, player.i, player.nAnimMotion);
                    player.nState = 0;
                }
                break;
        }

        // This pass acts on the state just chosen above and is skipped in virtual runs.
        if (m_bVirtual == false)
        {
            switch (player.nState)
            {
                // In state 5, a drift over 0.25 between m_ball and team.ball sends the player to
                // 20. Otherwise it runs the body-contact handling of states 6 and 7.
                case 5:
                    if (GetLength(m_ball.pos, team.ball.pos) > 0.25f)
                    {
                        player.nState = 20;	// chase_to
                    }
                    else // protect the ball
                    {
                        goto case 6;
                    }
                    break;
                case 6:
                case 7:
                    // This applies only to an opponent's kick less than 1000 time units old.
                    // IsHitPole tests a local BALL made with Clone from m_ball, treating the
                    // player as an upright pole of its height with radius 1 for nKick 2, or 0.75
                    // otherwise.
                    if (m_nLastBallTouch != team.n && m_ball.nKick != 0 && m_time - m_ball.timeKick < 1000)
                    {
                        BALL ball = new BALL();
                        ball.Clone(ref m_ball);
                        if (m_ball.nKick == 2)
                        {
                            length = 1;
                        }
                        else
                        {
                            length = 0.75f;
                        }

                        // colCheck_hit_post
                        if (IsHitPole(ref ball, new Vector2(player.pos.x, player.pos.y), player.param.height, length))
                        {
                            // The live heading is compared with the reverse of ball.vec after the
                            // call, so a ball sent straight back gives 0. A difference over π/16
                            // (11.25°) counts when the kick is under 300 old, or when the player
                            // is not nPosition 3.
                            if (Mathf.Abs(GetCalcAngle(GetAngle(m_ball.vec) - GetAngle(-ball.vec))) > Mathf.PI / 16 && m_time - m_ball.timeKick < 300
                                ||
                                Mathf.Abs(GetCalcAngle(GetAngle(m_ball.vec) - GetAngle(-ball.vec))) > Mathf.PI / 16 && player.nPosition != 3)
                            {
                                // The player hops by a third of jump1, CollidePlayer2 runs, and
                                // state 7 is entered. The next ball is planned along the deflected
                                // path at 15% of its speed for nPosition 3, or 25% otherwise.
                                player.jump = player.param.jump1 / 3;
                                CollidePlayer2(ref player);
                                player.nState = 7;	// hooked_to

                                team.ballNext_[0].vec = ball.vec;
                                team.ballNext_[0].speed = ball.speed;
                                if (player.nPosition == 3)
                                    team.ballNext_[0].speed *= 0.15f;
                                else
                                    team.ballNext_[0].speed *= 0.25f;
                            }
                        }
                    }
                    break;
                case 12:
                    // Outside modes 1 to 4, state 12 drops to 20 when m_ball and team.ball differ
                    // by more than 0.25.
                    if (m_nMode != 1 && m_nMode != 2 && m_nMode != 3 && m_nMode != 4 && GetLength(m_ball.pos, team.ball.pos) > 0.25f)
                    {
                        player.nState = 20;	// chase_to
                    }
                    break;
            }
        }
    }
}
