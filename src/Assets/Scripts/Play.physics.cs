/*
 * Physics and prediction helpers for the match. They compute formation and wall spots, convert
 * speed levels into dribble, kick and jump speeds, and run look-ahead simulations. The look-ahead
 * methods copy the ball, input, team and player, step CalcPlayer and CalcBall forward in CALC_TIME
 * slices with m_bVirtual set, read off a meeting or kick point, and then put m_ball, m_time and
 * m_bVirtual back. The last helpers handle the response when two movers collide and place the
 * collision particle effect for the ball or for two players.
 */
using UnityEngine;

public partial class Play : MonoBehaviour {
    /// <summary>
    /// Places a player relative to the ball. A player with bStateSub_[8] set stays at
    /// posPosition_[0]. Otherwise the result is 0.4 of the ball position plus the base spot for
    /// n==0, or minus it for other n. Example with n=1, ball (10,5) and base (3,2): (4,2)-(3,2)
    /// gives (1,0). When g_play.nTime==1 this becomes (0.6,0), and if team 0 has two players it
    /// becomes (0.3,0).
    /// </summary>
    private Vector2 GetZoneRondoPos(ref TEAM team, ref PLAYER player, int n, int i) {
        Vector2 pos = new Vector2();
        if(player.bStateSub_[8]) {
            pos = player.posPosition_[0];
        }
        else {
            if(n==0) {
                pos.x = m_ball.pos.x * 2.0f / 5.0f + player.posPosition_[0].x;
                pos.y = m_ball.pos.y * 2.0f / 5.0f + player.posPosition_[0].y;
            }
            else {
                pos.x = m_ball.pos.x * 2.0f / 5.0f - player.posPosition_[0].x;
                pos.y = m_ball.pos.y * 2.0f / 5.0f - player.posPosition_[0].y;
                //ロンド時のゴール前のフォーメーション
                if(g_play.nTime==1) {
                    pos *=0.6f;
                    if(m_nPlayerCount2_[0]==2) {
                        pos *=0.5f;
                    }
                }
            }
        }
        return	pos;
    }
    //ゴール前の動き
    void GetWallPos(ref Vector2 pos,ref TEAM team,ref PLAYER player,int n,int i) {
      	Vector2	vec,vec1,vec2;
      	float   dis,rad;

        rad = GetAngle((Vector2)m_ball.pos, GetGoalPos(team.n));
    	// Unit directions from the ball toward each goal post: the goal centre shifted by half
    	// widthGoal along x.
    	vec1 = GetUnitVector(GetAngle( (Vector2)m_ball.pos, GetGoalPos( team.n ) + new Vector2( -g_ct.widthGoal/2,0 ) ));
    	vec2 = GetUnitVector(GetAngle( (Vector2)m_ball.pos, GetGoalPos( team.n ) + new Vector2( g_ct.widthGoal/2,0 ) ));
    	
    	// Chord between the two post rays where they cross the arc. A wider view of the goal gives
    	// a longer chord and more wall slots: two, then three, four and five as dis passes 2.1,
    	// 2.8 and 3.5. Each band places its players symmetrically about rad.
    	dis = GetLength( (Vector2)m_ball.pos + vec1*g_ct.lengthFreeKick, (Vector2)m_ball.pos + vec2*g_ct.lengthFreeKick );
    	if( dis < 1.4f ){
    		return;	
    	}
    	
    	if( dis < 2.1f ){
    		if( i == 4 ){
    			vec = GetUnitVector( rad + Mathf.PI/84 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 5 ){
    			vec = GetUnitVector( rad - Mathf.PI/84 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    	}
    	else if( dis < 2.8f ){
    		if( i == 4 ){
    			vec = GetUnitVector( rad + Mathf.PI/42 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 1 ){
    			vec = GetUnitVector( rad );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 5 ){
    			vec = GetUnitVector( rad - Mathf.PI/42 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    	}
    	else if( dis < 3.5f ){
    		if( i == 2 ){
    			vec = GetUnitVector( rad + Mathf.PI/28 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 4 ){
    			vec = GetUnitVector( rad + Mathf.PI/84 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 5 ){
    			vec = GetUnitVector( rad - Mathf.PI/84 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 1 ){
    			vec = GetUnitVector( rad - Mathf.PI/28 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    	}
    	else if( dis < 4.2f ){
    		if( i == 2 ){
    			vec = GetUnitVector( rad + Mathf.PI/21 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 4 ){
    			vec = GetUnitVector( rad + Mathf.PI/42 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 1 ){
    			vec = GetUnitVector( rad );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 5 ){
    			vec = GetUnitVector( rad - Mathf.PI/42 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    		else if( i == 3 ){
    			vec = GetUnitVector( rad - Mathf.PI/21 );
    			pos = (Vector2)m_ball.pos + vec*g_ct.lengthFreeKick;
    		}
    	}
    }
    /// <summary>
    /// Below level 3 the speed is speedDribble1 plus a bonus of the level clamped to 1..12, times
    /// 0.005/16. Example: level 2 adds 0.000625, and level 0 or below counts as 1 and adds
    /// 0.0003125. The two dribble methods split on the same threshold and hand each other the
    /// opposite range.
    /// </summary>
    private float   GetDribbleSpeed(int nSpeed, ref PLAYER player) {
        if(nSpeed >= 3) return GetDribbleDashSpeed(nSpeed, ref player);
        int tmp = 12;
        return player.param.speedDribble1 + (Max(1, Min(tmp, nSpeed)) * 0.005f / 16.0f);
    }
    /// <summary>
    /// Dash dribble for level 3 and up. The bonus is the level clamped to at most 12, times
    /// 0.0065/16. Example: level 12, or any higher level, adds 0.004875.
    /// </summary>
    private float   GetDribbleDashSpeed(int nSpeed, ref PLAYER player) {
        if(nSpeed < 3) return GetDribbleSpeed(nSpeed, ref player);
        int tmp = 12;
        return player.param.speedDribble2 + (Max(1, Min(tmp, nSpeed)) * 0.0065f / 16.0f);
    }
    private float   GetKickSpeed(int nSpeed, float speedShot, int n) {
        float alf;
        float ret;
        float tmp;
        // Base kick rate. Only team 0 rescales it: a rondo score under 90 gives 0.9, power kick
        // levels 1, 2 and 3 give 1.0, 1.125 and 1.3, and any other level gives 0.9.
        tmp = 0.13125f;     //キック力レート
        if(n == 0) {				//ホームチームのみ キック力テスト
            if(g_.nRondoScore < 90) {
                tmp *= 0.9f;
            }
            else if(g_.nPowerKick == 1) {
                tmp *= 1.0f;
            }
            else if(g_.nPowerKick == 2) {
                tmp *= 1.125f;
            }
            else if(g_.nPowerKick == 3) {
                tmp *= 1.3f;
            }
            else {
                tmp *= 0.9f;
            }
        }
        // Uses the v = sqrt(2·a·d) form, treating alf as a distance and speedBallDownAir as the
        // slowdown. Example: level 10 at the base rate gives alf = 10·16·3.5·0.13125 = 73.5. From
        // level 15, a nonzero speedShot is returned as it is and the rate has no effect.
        if(nSpeed < 15 || speedShot == 0.0f) {
            alf = nSpeed * 16 * 3.5f * tmp;
            ret = Mathf.Sqrt(2 * alf * g_base.speedBallDownAir) / 71.0f;
        }
        else
            ret = speedShot;
        return ret;
    }
    private float   GetPlayerDSpeed(float speed, float bspeed) {
        // n is bspeed divided by a step built from the air and grass slowdowns, truncated and
        // raised to at least 1. The result is about 4·speed/n². Example: n=1 gives about
        // 3.99·speed, and n=2 gives about speed.
        int n = Max(1, (int)(bspeed / (g_base.speedBallDownAir / 4000.0f + g_base.speedBallDownGrass / 2.0f / 2.0f)));
        float divisor = n * n / 2.0f + 0.001f;
        float ret = speed / divisor * 2.0f;
        return ret;
    }
    /// <summary>
    /// Stop point of the ball on a straight line, over the rolling length GetLengthBallMove
    /// reports. A stopped ball returns its own position.
    /// </summary>
    private Vector2 GetBallStopPos(ref BALL ball) {
        if(ball.speed == 0) return (Vector2)ball.pos;
        Vector2 posBallTo = (Vector2)ball.pos + ball.vec * GetLengthBallMove(ball.speed, 0);
        Vector2 posOut;
        // Clips the path to the field rectangle centred on the origin. The sides are tested in the
        // order left, right, bottom, top, and the first crossing found is returned.
        if(GetCrossPoint(out posOut, ball.pos, posBallTo, new Vector2(-g_ct.width / 2, -g_ct.height / 2), new Vector2(-g_ct.width / 2, g_ct.height / 2))) return posOut;
        if(GetCrossPoint(out posOut, ball.pos, posBallTo, new Vector2(g_ct.width / 2, -g_ct.height / 2), new Vector2(g_ct.width / 2, g_ct.height / 2))) return posOut;
        if(GetCrossPoint(out posOut, ball.pos, posBallTo, new Vector2(-g_ct.width / 2, -g_ct.height / 2), new Vector2(g_ct.width / 2, -g_ct.height / 2))) return posOut;
        if(GetCrossPoint(out posOut, ball.pos, posBallTo, new Vector2(-g_ct.width / 2, g_ct.height / 2), new Vector2(g_ct.width / 2, g_ct.height / 2))) return posOut;
        return posBallTo;
    }
    /// <summary>
    /// Predicts where this player meets the ball for a slide or catch. It steps copies of the
    /// input, team and player together with the shared m_ball. On success it writes posMoveTo,
    /// heightCatch, vecTouch and possibly timeSliding into playerIn, and returns whether a point
    /// was found.
    /// </summary>
    private bool GetSlidingPos(ref INPUTDATA inputIn, ref TEAM teamIn, ref PLAYER playerIn, int n, int i) {
        int alf;
        bool ret, bBeSure;
        Vector2 posBall, posPlayer;
        int timeSav;
        int result = 0;

        BALL ballSav = new BALL();

        INPUTDATA inputSav = new INPUTDATA();
        TEAM teamSav = new TEAM();
        PLAYER playerSav = new PLAYER();

        // Leaves before any state is saved, so nothing needs restoring.
        if(playerIn.bStateSub_[0]) return false;

        // No return exists between here and the restore block at the end; the loop only breaks.
        // The virtual flag is therefore always put back.
        bool bSav = m_bVirtual; m_bVirtual = true;

        float height = 0.0f;
        Vector2 pos_ball = new Vector2();    //相手チームになってもボール到達場所は変わらない

        float rad;
        Vector3 sub, tv;
        tv = new Vector3();
        // m_ball itself is stepped below, so it and m_time must be saved here and restored after
        // the loop.
        ballSav.Clone(ref m_ball);
        timeSav = m_time;
        inputSav.Clone(ref inputIn);
        teamSav.Clone(ref teamIn);
        playerSav.Clone(ref playerIn);
        ret = bBeSure = false;
        result = 0;
        alf = 0;
        while(alf < CALC_RANGE) {
            posBall = (Vector2)teamSav.ball.pos;
            posPlayer = (Vector2)playerSav.pos;
            CalcPlayer(ref inputSav, ref teamSav, ref playerSav, CALC_TIME);
            CalcBall(ref m_ball, CALC_TIME);
            CalcBall(ref teamSav.ball, CALC_TIME);
            // The ball leaves the field. The first candidate is taken at this moment if none
            // exists yet, and the search stops either way.
            if(!IsFieldArea((Vector2)m_ball.pos)) {
                if(result == 0) {
                    pos_ball = (Vector2)teamSav.ball.pos;
                    height = teamSav.ball.pos.z;
                    result = m_time;
                    // vecTouch is the ball's offset from the player, rotated by minus (move angle
                    // − π/2). This turns the player's move direction into the angle π/2, and the
                    // height offset is kept as it is.
                    rad = GetCalcAngle(GetAngle(playerSav.move) - Mathf.PI / 2);
                    sub = teamSav.ball.pos - playerSav.pos;
                    tv.x = sub.x * Mathf.Cos(-rad) - sub.y * Mathf.Sin(-rad);
                    tv.y = sub.x * Mathf.Sin(-rad) + sub.y * Mathf.Cos(-rad);
                    tv.z = sub.z;
                    ret = true;
                }
                break;
            }
            // A catch-up from behind. After more than 1000 units, with an uncontrolled moving ball
            // within 1.0, the player's heading within 45° of the ball's direction and the player
            // faster than the ball, this point is taken.
            if(alf > 1000 && m_ball.speed != 0.0f && m_ball.nKick == 0 && inputIn.nVAngle <= 2 && GetLength((Vector2)playerSav.pos, (Vector2)m_ball.pos) < 1.0f && Mathf.Abs(GetCalcAngle(GetAngle(playerSav.move) - GetAngle(m_ball.vec)))
                              < Mathf.PI / 4 && GetLength(playerSav.move) > m_ball.speed) {
                if(result == 0) {
                    pos_ball = (Vector2)teamSav.ball.pos;
                    height = teamSav.ball.pos.z;
                    result = m_time;
                    rad = GetCalcAngle(GetAngle(playerSav.move) - Mathf.PI / 2);
                    sub = teamSav.ball.pos - playerSav.pos;
                    tv.x = sub.x * Mathf.Cos(-rad) - sub.y * Mathf.Sin(-rad);
                    tv.y = sub.x * Mathf.Sin(-rad) + sub.y * Mathf.Cos(-rad);
                    tv.z = sub.z;
                    ret = true;
                }
                break;
            }
            // bBeSure arms once the ball–player gap stops growing, and fires when the gap grows
            // again while the ball is faster than speedRun/4. That means the closest approach has
            // just passed.
            if(bBeSure == false && GetLength(posBall, posPlayer) >= GetLength((Vector2)teamSav.ball.pos, (Vector2)playerSav.pos)) bBeSure = true;
            if(bBeSure && GetLength(posBall, posPlayer) < GetLength((Vector2)teamSav.ball.pos, (Vector2)playerSav.pos) && teamSav.ball.speed>g_base.speedRun/4 ) {
                bBeSure = false;
                // && binds tighter than ||. The ball must be within 3.5 of a point 1.5 ahead of
                // the player, or, for position 3, the ball must be in the penalty area with nKick
                // not 1 and within 7.5 of that point (5.5 when unkicked). This branch does not
                // check result, so a later pass overwrites an earlier one.
                if(GetLength((Vector2)teamSav.ball.pos, (Vector2)playerSav.pos + GetUnitVector(GetAngle(playerSav.move)) * 1.5f) < 3.5f || playerSav.nPosition == 3 && IsPenaltyArea(n, (Vector2)teamSav.ball.pos, 0) && m_ball.nKick != 1 && GetLength((Vector2)teamSav.ball.pos, (Vector2)playerSav.pos + GetUnitVector(GetAngle(playerSav.move)) * 1.5f)
                                  < (m_ball.nKick > 0 ? 7.5f : 5.5f)) {

                    pos_ball = (Vector2)teamSav.ball.pos;
                    height = teamSav.ball.pos.z;
                    result = m_time;
                    rad = GetCalcAngle(GetAngle(playerSav.move) - Mathf.PI / 2);
                    sub = teamSav.ball.pos - playerSav.pos;
                    tv.x = sub.x * Mathf.Cos(-rad) - sub.y * Mathf.Sin(-rad);
                    tv.y = sub.x * Mathf.Sin(-rad) + sub.y * Mathf.Cos(-rad);
                    tv.z = sub.z;
                    ret = true;
                }
            }
            // The simulated player reached a contact state. The target is kept and result is
            // cleared. Result gets the contact time again only under the conditions below.
            if(playerSav.nState == 5 || playerSav.nState == 6 || playerSav.nState == 7 || playerSav.nState == 12) {
                pos_ball = (Vector2)teamSav.ball.pos;
                height = teamSav.ball.pos.z;
                result = 0;
                rad = GetCalcAngle(GetAngle(playerSav.move) - Mathf.PI / 2);
                sub = teamSav.ball.pos - playerSav.pos;
                tv.x = sub.x * Mathf.Cos(-rad) - sub.y * Mathf.Sin(-rad);
                tv.y = sub.x * Mathf.Sin(-rad) + sub.y * Mathf.Cos(-rad);
                tv.z = sub.z;
                // Either the other team touched last and playerIn is in state 30, or the other
                // team touched last or the player has position 3, and playerIn is in state 28, 36,
                // 37, 38 or 40.
                if(m_nLastBallTouch != n && playerIn.nState == 30
                                   || (m_nLastBallTouch != n || playerSav.nPosition == 3) &&
                                      (playerIn.nState == 36 || playerIn.nState == 37 || playerIn.nState == 38 || playerIn.nState == 40 || playerIn.nState == 28)) {
                    // Position 3 is timed if the ball is above half the player's height. It is
                    // also timed if the target is more than 2.0 away or the player moves faster
                    // than half speedRun, and the ball's path differs by more than 45° from the
                    // target-to-player direction.
                    if(playerSav.nPosition == 3) {
                        if(playerSav.param.height / 2 < height) {
                            result = m_time;
                        }
                        if(GetLength(pos_ball, (Vector2)playerIn.pos) > 2.0f || GetLength(playerSav.move) > g_base.speedRun * 0.5f)
                        {
                            if(Mathf.Abs(GetCalcAngle(GetAngle(pos_ball, (Vector2)playerIn.pos) - GetAngle(teamSav.ball.vec))) > Mathf.PI / 4)
                            {
                                result = m_time;
                            }
                        }
                    }
                    else if(Mathf.Abs(GetCalcAngle(GetAngle((Vector2)playerIn.pos, pos_ball) - GetAngle(teamSav.ballNext_[0].vec))) < Mathf.PI / 2) {
                        result = m_time;
                    }
                }
                ret = true;
                break;
            }
            // These states stop the search and keep whatever candidate already exists.
            if(playerSav.nState == 21 || playerSav.nState == 27 || playerSav.nState == 31 || playerSav.nState == 20) {
                break;
            }
            m_time += CALC_TIME;
            // After a candidate is found, simulation goes on for at most 1000 more units, so that
            // a later contact state can replace it.
            if(result != 0 && m_time - result > 1000) {
                break;
            }
            alf += CALC_TIME;
        }
        if(ret) {
            playerIn.posMoveTo = pos_ball;
            playerIn.heightCatch = height;
            // timeSliding is written only in mode 0 and only when the ball's next direction is
            // within 90° of the player-to-target direction. The contact branch can leave result at
            // 0, and then timeSliding becomes 0.
            if(Mathf.Abs(GetCalcAngle(GetAngle((Vector2)playerIn.pos, pos_ball) - GetAngle(teamSav.ballNext_[0].vec))) < Mathf.PI / 2 && m_nMode == 0) {
                playerIn.timeSliding = result;
            }
            playerIn.vecTouch = tv;
        }
        m_ball.Clone(ref ballSav);
        m_time = timeSav;
        m_bVirtual = bSav;
        return ret;
    }

    /// <summary>
    /// Simulates the player's current action until a kick or contact state: 5, 6, 7, 12, 18 or 19.
    /// It returns true if one is reached. It also tracks the peak speed and the distance run, and
    /// passes them to SetAnimMotion.
    /// </summary>
    bool GetKickPosAndIndex(ref INPUTDATA inputIn,ref TEAM teamIn,ref PLAYER playerIn,int n,int i,int nWait=0) {

        bool bFrag;
        Vector3 tv;
   
        // Leaves before anything is saved, so there is nothing to restore.
        if (playerIn.bStateSub_[11]) { 
            return false;
        }

        // Save m_ball
        int alf;
        bool ret=false;
        INPUTDATA   SaveInput = new INPUTDATA();
        TEAM        SaveTeam = new TEAM();
      	PLAYER      playerSav = new PLAYER();
        BALL        SaveBall = new BALL();

        float av;

        SaveBall.Clone( ref m_ball );
        int SaveTime = m_time;
        SaveInput.Clone(ref inputIn);
        SaveTeam.Clone(ref teamIn);
        // The team's ball copy is reset to m_ball, so both simulated balls start from the same
        // state.
        SaveTeam.ball.Clone( ref m_ball );
        playerSav.Clone( ref playerIn );

        float   dis = 0.001f;

        float move = GetLength(playerSav.move);
        bFrag = m_bVirtual; m_bVirtual = true;
        // With nWait set, the input state is zeroed until nWait units pass, and then the real
        // input is copied back in. This delays the action.
        if(nWait != 0) SaveInput.nState = 0;
        for(alf = 0; alf < CALC_RANGE; alf += CALC_TIME) {
            if(nWait != 0 && alf > nWait) {
                SaveInput.Clone(ref inputIn);
                nWait = 0;
            }
            CalcPlayer(ref SaveInput, ref SaveTeam, ref playerSav, CALC_TIME);
            CalcBall( ref m_ball,CALC_TIME);
            CalcBall(ref SaveTeam.ball, CALC_TIME);
            move = Max( move, GetLength(playerSav.move ) );
            dis += GetLength( playerSav.move )*CALC_TIME;
            if(playerSav.nState == 12 || playerSav.nState == 5 || playerSav.nState == 6 || playerSav.nState == 7 ||
			        playerSav.nState == 18 || playerSav.nState == 19 ) {
                ret = true;
                break;
            }
            if( playerSav.nState == 20 ){
            	break;
            }
            // Stops when the ball leaves the field unless the team is catching.
            if( ( !teamIn.bCatching && !IsFieldArea((Vector2)m_ball.pos) )  ){
                break;
            }

            m_time += CALC_TIME;
        }

        // When the loop runs out without a break, alf is the first multiple of CALC_TIME at or
        // above CALC_RANGE, and the end-of-range state is used.
        if (playerIn.timeSliding == 0) {
            playerIn.posMoveTo = (Vector2)SaveTeam.ball.pos;
            playerIn.heightCatch = SaveTeam.ball.pos.z;
            av = GetCalcAngle(GetAngle(playerSav.move) - Mathf.PI / 2);
            tv = SaveTeam.ball.pos - playerSav.pos;
            playerIn.vecTouch.x = tv.x*Mathf.Cos(-av)-tv.y*Mathf.Sin(-av) ;
            playerIn.vecTouch.y = tv.x*Mathf.Sin(-av)+tv.y*Mathf.Cos(-av) ;
            playerIn.vecTouch.z = tv.z;
        }
        else {
            // Atan2 of horizontal distance over height difference gives the angle from vertical.
            // Example: ball 1 away and 1 higher gives π/4.
            teamIn.angleJump = Mathf.Atan2(GetLength((Vector2)playerSav.pos, (Vector2)SaveTeam.ball.pos), SaveTeam.ball.pos.z - playerSav.pos.z);        
        }
        if(playerSav.nState == 18 || playerSav.nState == 19) {
            // Kicks ending in state 18 or 19 are timed at least 100 units after the start.
            // Example: alf = 40 gives SaveTime + 100.
            playerIn.timeAnimKick = SaveTime + Max( alf, 100 );             // last kick may shift
        }
        else {
            playerIn.timeAnimKick = SaveTime + alf;
        }
        if( ret && playerSav.nState != 6 && playerSav.nState != 7 ){
            SetAnimMotion( ref teamIn, ref playerIn, n, i, move, dis, ref SaveTeam, ref playerSav );
        }
    	
        m_bVirtual = bFrag;
        m_ball.Clone( ref SaveBall );
        m_time = SaveTime;
        return ret;
    }        

    bool    ChangeReceiveTarget2( ref PLAYER player, out Vector3 posOut, out int timeOut, bool bSpeed2 ) {
        float spd, oldspd;
        bool ret;
        BALL wk = new BALL();   
        posOut = new Vector3();
        timeOut = 0;
        wk.Clone( ref m_ball );
        ret = false;
        int i;
        int flag = 0;
        // Speed needed to reach the ball's point by the elapsed time: horizontal distance × 16 /
        // max(16, elapsed). Example: distance 10 at elapsed 80 gives 2.
        spd = GetLength( (Vector2)player.pos, (Vector2)wk.pos ) * 16.0f / Max( 16, flag );
        for( i = 0; i < CALC_RANGE; i += CALC_TIME ) {
            if( wk.speed <= 0 ){
                break;
            }
            oldspd = spd;
            CalcBall( ref wk, CALC_TIME ); //何回も呼び出す所だが、致し方無し
	        spd = GetLength( (Vector2)player.pos, (Vector2)wk.pos ) * 16.0f / Max( 16, flag );
	        
            if( bSpeed2 ){
                if( spd < g_base.speedRun2 ){
                    posOut = wk.pos;
                    timeOut = m_time + i;
                    ret = true;
                    break;
                }
            }
            else{
                if( spd < g_base.speedRun ){
                    posOut = wk.pos;
                    timeOut = m_time + i;
                    ret = true;
                    break;
                }
            }
            
            // For position 3, the search also stops when the needed speed starts rising, which
            // means the ball is moving away, or when the ball leaves the field. In the field-exit
            // case the point is pulled back 1.5 along the ball direction.
            if( oldspd < spd && player.nPosition == 3){
                posOut = wk.pos;
                timeOut = m_time + i;
                ret = true;
           	    break;
            }

            if( player.nPosition == 3 && !IsFieldArea( (Vector2)wk.pos ) ){
                posOut = wk.pos - (Vector3)wk.vec*1.5f;
                timeOut = m_time + i;
                ret = true;
                break;
            }
            flag += CALC_TIME;
        }

        // The second pass resumes from the ball state where the first pass stopped, with the
        // elapsed count restarted. On a hit it replaces posOut and adds its own step count to
        // timeOut.
        flag = 0;
        spd = GetLength( (Vector2)player.pos, (Vector2)wk.pos ) * 16.0f / Max( 16, flag );
        for( i = 0; i < CALC_RANGE; i += CALC_TIME ) {
            if( wk.speed <= 0 ){
                break;
            }
            oldspd = spd;
            CalcBall( ref wk, CALC_TIME ); //もう一度、致し方無し
	        spd = GetLength( (Vector2)player.pos, (Vector2)wk.pos ) * 16.0f / Max( 16, flag );
        
	        if( bSpeed2 ){
	            if( spd < g_base.speedRun2 ){
	                posOut = wk.pos;
	                timeOut = timeOut + i;
	                ret = true;
	                break;
	            }
	        }
	        else{
	            if( spd < g_base.speedRun ){
	                posOut = wk.pos;
	                timeOut = timeOut + i;
	                ret = true;
	                break;
	            }
	        }
	        
            if( oldspd < spd ){
                if( player.nPosition == 3 ){
    	            posOut = wk.pos;
    	            timeOut = timeOut + i;
    	            ret = true;
    	        }
        	    break;
            }
            flag += CALC_TIME;
        }
        
        if( ret ){
            // A point above the player's height is advanced until the ball drops to that height.
            // That lower point is used only if it is still in the field.
            if( wk.pos.z > player.param.height ){
                for (i = 0; i < CALC_RANGE; i += CALC_TIME) {
                    if( wk.pos.z <= player.param.height ){
                        break;
                    }
                    CalcBall( ref wk, CALC_TIME ); //もういっちょ
                }
                if( IsFieldArea( (Vector2)wk.pos ) ){
                    posOut = wk.pos;
                    timeOut = timeOut + i;
                }
            }
        }

        return ret;
   }
    private float GetBallJumpSpeed(int nSpeed, int nVAngle) {
        // Height term from the speed level and vertical angle level. Level 1 gives sin 0, so tmp
        // is 0 and the result is 0.
        float tmp = nSpeed / 0.4f * Mathf.Sin((nVAngle - 1) * 0.016362462f * 2);
        float ret;
        if(tmp < 0) {
            // sign(tmp)·sqrt(2·|tmp|·speedBallFall) is the vertical speed that rises or drops
            // |tmp| under that fall rate. A negative tmp gives a downward speed.
            ret = -1.0f * g_base.speedBallFall * Mathf.Sqrt(-2 * tmp / g_base.speedBallFall);
        }
        else {
            ret = g_base.speedBallFall * Mathf.Sqrt(2 * tmp / g_base.speedBallFall);
        }
        return ret;
    }
    private float GetInputCurve(ref INPUTDATA input, ref PLAYER player,out float drive) {
        float alf, rad,mul, dis1,dis2;
        Vector2 vec;
        int nCurve = input.nCurve;
        int nDrive = input.nDrive;
        // Curve level 8 points the offset at angle 0, and each step turns it by π/8. For example,
        // level 12 gives π/2.
        rad = (nCurve-8)*(Mathf.PI/8);
        vec = GetUnitVector(rad);
        dis1 = GetLength( (Vector2)player.pos,new Vector2( input.nX, input.nY) );
        // Since vec is a unit vector, |dis1 − dis2| is at most 1, so the curve factor (1 − |dis1 −
        // dis2|) stays within 0..1.
        dis2 = GetLength( (Vector2)player.pos,new Vector2( input.nX, input.nY)-vec );
        mul=0;
        // Drive weight summed over nDrive terms of 0.1 − i²·0.002/16, each floored at 0. Example:
        // nDrive 3 gives 0.299375, and terms from i = 29 on add nothing.
        for( int i=0;i<nDrive;i++ ){
            mul+=Max(0,0.1f-i*i*0.002f/16);
        }
        alf=0;

        float a,b;
        a = GetAngle( (Vector2)player.pos,new Vector2( input.nX, input.nY) );
        b = GetAngle( (Vector2)player.pos,new Vector2( input.nX, input.nY)-vec );

        drive = 0;
        // The side of the curve follows which side the shifted target lies on. drive is positive
        // when the shifted target is nearer.
        if(GetCalcAngle(a-b)>0){
            alf = (1-Mathf.Abs(dis1-dis2))*mul/750;
        }
        else{
            alf = - (1-Mathf.Abs(dis1-dis2))*mul/750;
        }
        if(dis1>dis2){
            drive = Mathf.Abs(dis1-dis2)*mul/9;
        }
        else{
        	drive = -Mathf.Abs(dis1-dis2)*mul/9;
        }
        // Caps the curve at 0.0005 in the positive direction only.
        return Min(0.0005f, alf);
   }
    private Vector2 GetReceiveTarget(ref PLAYER player,out float angle) {
        BALL b = new BALL();
        b.Clone(ref m_ball);

        int alf;
        // Distance from the ball's start to the kick target. The walk below stops once the ball
        // has gone this far and is low enough for the player to reach.
        float lengthInit = GetLength((Vector2)b.pos, player.posKickTo);                    //ボールの初期位置を保持

       	float   rad1,rad2;
      	bool    bOut;

        // bOut holds whether the ball is in the field. A ball that starts outside is followed
        // until it enters. Once inside, a ball with nKick not 2 that leaves again returns that
        // point at once, with the straight angle to posKickTo.
        bOut = IsFieldArea(((Vector2)b.pos));
        // Get Target Position
        for(alf = 0; alf < CALC_RANGE; alf += CALC_TIME) {
            if(b.speed <= 0 || (b.pos.z <= player.param.height && GetLength((Vector2)b.pos, (Vector2)m_ball.pos) >= lengthInit)) {
                break;
            }
	        if( !bOut ){    
	            bOut = IsFieldArea(((Vector2)b.pos));       // OUTからインになったら
	                                                            // カーブがかかる前の位置
	        }else if( m_ball.nKick!=2&&!IsFieldArea(((Vector2)b.pos))){         // OUTになったら綺麗に
	            angle = GetAngle((Vector2)m_ball.pos, player.posKickTo);        // キックを打つ
	            return (Vector2)b.pos;
	        }
            CalcBall(ref b, CALC_TIME);
        }
        lengthInit = GetLength((Vector2)m_ball.pos, (Vector2)b.pos);
        rad1 = GetAngle((Vector2)m_ball.pos, player.posKickTo);
        rad2 = GetAngle((Vector2)m_ball.pos, (Vector2)b.pos);

        // Mirrors the predicted swerve to the other side of the straight line. Example: rad1 0.5
        // and rad2 0.6 give 0.4. The returned point lies on the straight line to posKickTo, at the
        // simulated travel distance.
        angle = GetCalcAngle(rad1-(rad2-rad1));

        Vector2 result = (Vector2)m_ball.pos + GetUnitVector(GetCalcAngle(rad1))*lengthInit;

        return result;
    }
    /// <summary>
    /// Sets nMarker to −1 for each player of team n except those with position 3.
    /// </summary>
    private void SetMarker2(int n, float lengthMin) {

        bool[]      bSlips = new bool[m_nPlayerCount2_[Inv(n)]];
        int i, j;
        for(i = 0; i < m_nPlayerCount2_[n]; i++) {
            if(m_player_[n, i].nPosition == 3) continue;
            m_player_[n, i].nMarker = -1;
        }
    }
    /// <summary>
    /// Gives new velocities when two movers come within 0.75 and are closing. It returns false for
    /// farther or separating pairs and leaves both outputs zero.
    /// </summary>
    private bool  GetCollideVector( out Vector2 mvOut1, out Vector2 mvOut2,Vector2 pos1, Vector2 pos2, Vector2 mv1, Vector2 mv2, float m1, float m2 ) {
        mvOut1 = new Vector2();
        mvOut2 = new Vector2();
        int i;
        float   dis1;

        dis1 = GetLength(pos1, pos2);
        if(0.75f < dis1 ) {
            return false;
        }
        if(dis1 <= GetLength(pos1 + mv1, pos2 + mv2)) {
            return false;
        }
        
        float   angCol,dis2,dis3;
        angCol = GetAngle(pos1,pos2);
        
        // Works in the relative velocity of the faster mover. The sideways part is scaled by 0.8
        // and the part along the collision line by 0.2, and both results are offset by the slower
        // mover's velocity. Equal speeds take the second branch.
        if( GetLength( mv1 )<GetLength( mv2 ) ){
            dis2 = GetLength(mv2-mv1)*Mathf.Sin(angCol-GetAngle( mv2-mv1 ))*0.8f;    //斜めに当たったとき、まっすぐ飛び出すと見栄えが悪いので0.8で掛ける
            dis3 = GetLength(mv2-mv1)*Mathf.Cos(angCol-GetAngle( mv2-mv1 ))*0.2f; 
            
            mvOut1 = GetUnitVector( angCol-Mathf.PI/2)*dis2;
            mvOut2 = GetUnitVector( angCol )*dis3;
            // Weak, close contacts are doubled up to four times, at most 16×, while 500 times
            // their length stays under 1.5 minus the gap.
            for( i=0;i<4;i++ ){
                // 当たったら全方向につんのめる
                if( GetLength( mvOut1+mvOut2 )*500 < 1.5f-dis1 ){
                    mvOut1=mvOut1*2;
                    mvOut2=mvOut2*2;
                }
            }
            mvOut1 = mvOut1 + mv1;
            mvOut2 = mvOut2 + mv1;
        }
        else{
            dis2 = GetLength(mv1-mv2)*Mathf.Sin(angCol-GetAngle( mv1-mv2 )) *0.8f;   //斜めに当たったとき、まっすぐ飛び出すと見栄えが悪いので0.8で掛ける
            dis3 = GetLength(mv1-mv2)*Mathf.Cos(angCol-GetAngle( mv1-mv2 )) *0.2f; 
                 
            mvOut1 = GetUnitVector( angCol-Mathf.PI/2)*dis2;
            mvOut2 = GetUnitVector( angCol )*dis3;
            for( i=0;i<4;i++ ){
                // 当たったら全方向につんのめる
                if( GetLength( mvOut1+mvOut2 )*500 < 1.5f-dis1 ){
                    mvOut1=mvOut1*2;
                    mvOut2=mvOut2*2;
                }
            }
            mvOut1 = mvOut1 + mv2;
            mvOut2 = mvOut2 + mv2;
        }

        return true;
    }
    /// <summary>
    /// Follows a copy of the ball until it stops or first leaves the field. Both flags are only
    /// ever set to true here, so the caller has to clear them beforehand.
    /// </summary>
    private void IsShotsOnGoal(ref bool bShot, ref bool bSog, ref BALL ballIn, int n) {
        int alf;
        Vector3 ur, ul, dr, dl, posCur, posTo;
        BALL b = new BALL();
        b.Clone(ref ballIn);         
        for(alf = 0; alf < CALC_RANGE; alf += CALC_TIME) {
            if(b.speed <= 0) {
                break;
            }
            posTo = b.pos;
            CalcBall(ref b, CALC_TIME);
            if(!IsFieldArea( (Vector2)b.pos ) ){
                posCur = b.pos;
                // For team 0 the segment is mirrored through the origin, so both teams test the
                // same end at y = height/2.
                if(n == 0) {
                    posTo.x *= -1;
                    posTo.y *= -1;
                    posCur.x *= -1;
                    posCur.y *= -1;
                }
                // The wider frame is double the goal width and triple lengthGoal in z. Crossing it
                // counts as a shot, and crossing the real mouth below counts as on target.
                ur = new Vector3(g_ct.widthGoal / 2 * 2, g_ct.height / 2, g_ct.lengthGoal * 3);
                ul = new Vector3(-g_ct.widthGoal / 2 * 2, g_ct.height / 2, g_ct.lengthGoal * 3);
                dl = new Vector3(-g_ct.widthGoal / 2 * 2, g_ct.height / 2, 0);
                dr = new Vector3(g_ct.widthGoal / 2 * 2, g_ct.height / 2, 0);
                if(IsThroughPlane(ref ur, ref ul, ref dl, ref dr, ref posTo, ref posCur)) bShot = true;

                ur = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
                ul = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
                dl = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2, 0);
                dr = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2, 0);
                if(IsThroughPlane(ref ur, ref ul, ref dl, ref dr, ref posTo, ref posCur)) bSog = true;
                break;
            }
        }
    }    
    ///<summary>
    /// @brief ボールの演出処理
    ///</summary>
    private void CollideBall() {
        if(m_nMode == 1 || m_nMode == 2 || m_nMode == 3 || m_nMode == 4 || m_nMode == 19 || m_nMode == 20) {
            return;
        }

        float ret,ret2;
        Vector3 posCol,vec;
        // Change in the ball's 3D velocity since m_ballSv, with jump as the vertical part. No
        // change means no effect.
        vec = new Vector3(m_ball.vec.x, m_ball.vec.y, m_ball.jump) * m_ball.speed - new Vector3(m_ballSv.vec.x, m_ballSv.vec.y, m_ballSv.jump) * m_ballSv.speed;
        ret = GetLength(vec);
        if(ret > 0) {                   //ボールの変更点が 0 出なければ

            Vector3 tv = vec / ret;
            posCol =m_ball.pos - tv*g_base.fBallSize/2.0f;

            ParticleSystem   ps = m_particleCollide.GetComponent<ParticleSystem>();

            // Game z is height, so it is placed on Unity's y axis.
            ps.transform.position = new Vector3( posCol.x, posCol.z, posCol.y );

            if( m_ball.speed == 0 ){
                ret2=0;
            }
            else{
                // Strength is min(1, Δv/speedRun·0.15), doubled when m_nBallCollide is 1. Example:
                // Δv = 4·speedRun gives 0.6, so size 2.025 and alpha 0.54.
                ret2 = Min(1,(ret / g_base.speedRun * 0.15f));
            }
            if (m_nBallCollide == 1) ret2 *= 2;

            ps.startSize = (0.75f + ret2)*1.5f;
            ps.startColor = new Color(ps.startColor.r, ps.startColor.g, ps.startColor.b, ret2*0.9f);
            ps.Play();
        }
    }
    /// <summary>
    /// Plays the collision effect and sound at the midpoint between two players. Strength is five
    /// times the ball formula. Example: a relative speed of speedRun gives 0.75, so size 2.25 and
    /// alpha 0.675.
    /// </summary>
    private void CollidePlayer(ref PLAYER player1, ref PLAYER player2) {
        Vector3 posCol = (player1.pos + player2.pos) / 2.0f;
        Vector3 vec = new Vector3(player1.move.x, player1.move.y, player1.jump) - new Vector3(player2.move.x, player2.move.y, player2.jump);
        float ret2;
        float ret = GetLength(vec);

        ParticleSystem   ps = m_particleCollide.GetComponent<ParticleSystem>();
        ps.transform.position = new Vector3(posCol.x, posCol.z, posCol.y);
        
        ret2 = Min(1,(ret / g_base.speedRun * 0.15f))*5;
        ps.startSize = (0.75f + ret2)*1.5f;
        ps.startColor = new Color(ps.startColor.r, ps.startColor.g, ps.startColor.b, ret2*0.9f);
        ps.Play();
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("tumble", 1.0f);
    }
}
