/*
 * Runs the per-frame life of both teams' players and draws the input team's cursors. Start_player
 * fills each player's abilities and formation spots, then puts the ball at team 0's kicker's feet.
 * Update_player reads both teams' input, moves every player and each team's predicted ball, and
 * separates overlapping players. CalcPlayerAction turns a one-shot state into a lasting one while
 * setting the ball's motion; on a touch it records the last toucher and switches play on. Other
 * methods handle movement physics, marking, jumping, camera placement and drawing.
 */
using UnityEngine;
using UnityEngine.UI;


//------------------------------------------------------------------------------

public partial class Play : MonoBehaviour
{
	//--------------------------------------------------------------------------

	void Start_player()
	{
		SetShotStage();

		for( int n = 0; n < 2; n ++ )
		{
			for( int i = 0; i < m_nPlayerCount_[ n ]; i ++ )
			{
				PLAYER player = m_player_[ n, i ];
				player.i = i;
				player.nPosition = m_formation_[ n ].nPosition_[ i ];
				player.nMarker = -1;
				player.param.nTexture = g_.player_[ g_.nTeam_[ n ], i ].nTexture;
				// param must be filled before the steps below, which read param.height and
				// param.accelerate1.
				UpdatePlayer( ref m_player_[ n, i ], n, i, g_.nHighSpeedMode );

				//	ステージの位置（GetZonePos はチーム 1 の位置を反対にして使う）
				Vector2 pos0 = GetShotFormation( ref m_team_[ n ], ref m_player_[ n, i ], n, i, 0 ) / 2f;
				// Both formation spots are halved, so a spot at (8, -20) becomes (4, -10).
				Vector2 pos1 = GetShotFormation( ref m_team_[ n ], ref m_player_[ n, i ], n, i, 1 ) / 2f;
				// Negating the spot lets both teams share one formation table: (3, -10) becomes
				// (-3, 10) for team 1.
				player.posPosition_[ 0 ] = ( n == 0 ? pos0 : -pos0 );
				player.posPosition_[ 1 ] = ( n == 0 ? pos1 : -pos1 );
				// z starts at half of param.height; CalcPlayerPhysics likewise keeps z at least
				// half the player's height.
				player.pos = new Vector3( pos0.x, pos0.y, player.param.height / 2f );
				player.posMoveTo = pos0;
				player.vec = GetUnitVector( GetAngle( pos0, GetGoalPos( Inv( n ) ) ) );
				player.speed = 0;
				player.accelerate = player.param.accelerate1;
				player.nState = 0;

				player.nAnimTrack = -1;
				SetAnimTrack( n, i, 0 );
				Texture texture = m_meshPlayer2_[ n, i ].renderer.material.mainTexture;
				SetPlayerTexture( n, i, ref texture );

				// Players flagged with sub-state 11 start with their mesh hidden; the face mesh is
				// switched only when the roster's nMesh is nonzero.
				m_meshPlayer_[ n, i ].SetActive( !player.bStateSub_[ 11 ] );
				if( g_.player_[ g_.nTeam_[ n ], i ].nMesh != 0 )
				{
					m_meshFace_[ n, i ].SetActive( !player.bStateSub_[ 11 ] );
				}
			}
		}

		//	キッカーの足元にボール
		m_team_[ 0 ].nSel = m_team_[ 0 ].nKickerPlayer;
		PLAYER kicker = m_player_[ 0, m_team_[ 0 ].nSel ];
		// The ball sits one facing unit in front of the kicker, at half the ball size in height,
		// and that spot is kept as the restart point.
		Vector2 posBall = (Vector2)kicker.pos + kicker.vec;
		m_ball.pos = new Vector3( posBall.x, posBall.y, g_base.fBallSize / 2f );
		m_posRestart = posBall;
		m_team_[ 1 ].nSel = GetNearPlayer( ref m_team_[ 1 ], ref m_player_, posBall, 9999f );
		// Both teams' predicted balls start as copies of the real ball.
		m_team_[ 0 ].ball.Clone( ref m_ball );
		m_team_[ 1 ].ball.Clone( ref m_ball );
	}

	void Update_player()
	{
		// All inputs are read before anyone moves, so both teams act on the same frame's state.
		for( int n = 0; n < 2; n ++ )
		{
			InputMain( ref m_input_[ n ], n );
		}

		for( int n = 0; n < 2; n ++ )
		{
			for( int i = 0; i < m_nPlayerCount2_[ n ]; i ++ )
			{
				CalcPlayer( ref m_input_[ n ], ref m_team_[ n ], ref m_player_[ n, i ], m_timeDelta );
			}
			CalcBall( ref m_team_[ n ].ball, m_timeDelta, false );
		}

		//	選手どうしの衝突
		Vector2 move1, move2;
		for( int n = 0; n < 2; n ++ )
		{
			for( int i = 0; i < m_nPlayerCount2_[ n ]; i ++ )
			{
				// Each pair is visited once: within a team j starts after i, against the other
				// team it starts at 0, and team 1 never loops back to team 0. With 11 a side that
				// is 55 + 121 + 55 = 231 pairs.
				for( int n2 = n; n2 < 2; n2 ++ )
				{
					for( int j = ( n2 == n ? i + 1 : 0 ); j < m_nPlayerCount2_[ n2 ]; j ++ )
					{
						PLAYER player1 = m_player_[ n, i ];
						PLAYER player2 = m_player_[ n2, j ];
						if( GetCollideVector( out move1, out move2, player1.pos, player2.pos, player1.move, player2.move, player1.param.height, player2.param.height ) )
						{
							// CollidePlayer runs only when the relative speed exceeds half of
							// g_base.speedRun; slower contacts only get the separated moves.
							if( GetLength( player1.move - player2.move ) > g_base.speedRun / 2f )
							{
								CollidePlayer( ref m_player_[ n, i ], ref m_player_[ n2, j ] );
							}
							// player1 and player2 refer to the stored PLAYER objects, so these
							// writes update m_player_ directly.
							player1.move = move1;
							player2.move = move2;
						}
					}
				}
			}
		}
	}

	//	27 より前の状態（〜_to）を、続く状態（27 から: CalcPlayerStay）にする
	void CalcPlayerAction(
		ref INPUTDATA input,
		ref TEAM team,
		ref PLAYER player,
		int timeDelta
	)
	{
		float angleDir, drive;
		bool bTouch = false;
		int nTeam1 = Inv( team.n );

		switch( player.nState )
		{
		case 0:		//	stand_to
			player.timeSliding = 0;
			player.bStateSub_[ 0 ] = false;
			player.accelerate = player.param.accelerate1;
			// In mode 0 the last toucher of an unkicked ball follows it (31). The selected player
			// of the team that didn't touch last heads for the ball while it is on the field (43).
			// Everyone else settles into 27.
			if( m_nMode == 0 && m_nLastBallTouch == team.n && m_nLastBallTouchPlayer == player.i && m_ball.nKick == 0 )
			{
				player.speed = player.param.speed1;
				player.nState = 31;	// move_to（ボールについて行く）
			}
			else if( m_nMode == 0 && team.nSel == player.i && m_nLastBallTouch != team.n && IsFieldArea( (Vector2)m_ball.pos ) && !player.bStateSub_[ 8 ] )
			{
				player.nState = 43;	// 操作の指す所へ
			}
			else
			{
				player.nState = 27;
			}
			break;

		case 4:		//	次のドリブル（入力の向きへ触る）
			// With no dribble queued (nNext 0), the current input becomes the queued one.
			if( team.nNext == 0 )
			{
				team.inputNext_[ 0 ].Clone( ref input );
			}
			// nDribbleAngle counts 256 steps per turn, so 64 gives π/2.
			angleDir = team.inputNext_[ 0 ].nDribbleAngle * 3.1415927f / 128;
			team.ballNext_[ 0 ].vec = GetUnitVector( angleDir );
			// The touch never exceeds 1.5 × speedRun, whatever GetDribbleSpeed returns.
			team.ballNext_[ 0 ].speed = Min( g_base.speedRun * 1.5f, GetDribbleSpeed( team.inputNext_[ 0 ].nSpeed, ref player ) );
			team.ballNext_[ 0 ].jump = 8.4375E-4f;
			team.ballNext_[ 0 ].drive = 0;
			team.ballNext_[ 0 ].timeKick = 0;
			team.angleEye = angleDir;
			team.timeSwing = m_time;
			team.ball.Clone( ref m_ball );

			player.posKickTo = new Vector2( team.inputNext_[ 0 ].nX, team.inputNext_[ 0 ].nY );
			player.bStateSub_[ 0 ] = true;
			player.timeSliding = 0;
			player.accelerate = player.param.accelerate1;
			player.speed = player.param.speed1;
			player.nState = 30;	// wait_to

			// The kick-point search, and the touch bookkeeping at the end, are skipped while
			// m_bVirtual is set.
			if( m_bVirtual == false )
			{
				GetKickPosAndIndex( ref input, ref team, ref player, team.n, player.i, 0 );
			}
			break;

		case 5:		//	kickable_to（ドリブルで触る）
			// The keeper takes the ball in his hands instead only when the other team touched it
			// last, nCatchAuto isn't 1 and the ball is inside his team's penalty area.
			if( player.nPosition == 3 && m_nLastBallTouch != team.n && team.nCatchAuto != 1 && IsPenaltyArea( team.n, (Vector2)m_ball.pos, 0 ) )
			{	//	GK は手で取る
				goto case 6;
			}
			// The ball takes the motion queued in ballNext_[0] by case 4, with no curve.
			m_ball.vec = team.ballNext_[ 0 ].vec;
			m_ball.speed = team.ballNext_[ 0 ].speed;
			m_ball.jump = team.ballNext_[ 0 ].jump;
			m_ball.drive = team.ballNext_[ 0 ].drive;
			m_ball.curve = 0;
			m_ball.nKick = 0;
			team.ball.Clone( ref m_ball );

			team.speedPlayerDown = 0;
			// Scaled by the frame time against 16 ms: a 32 ms frame gives twice GetPlayerDSpeed's
			// result.
			team.fPlayerDownSpeedValue = GetPlayerDSpeed( player.speed, m_ball.speed ) * timeDelta / 16;
			player.speed = player.param.speed1;
			bTouch = true;
			player.nState = 31;	// move_to
			break;

		case 6:		//	catched_to
			// Re-tests the keeper conditions without nCatchAuto, so case 5 can jump here; any
			// other player just traps the ball.
			if( player.nPosition == 3 && m_nLastBallTouch != team.n && IsPenaltyArea( team.n, (Vector2)m_ball.pos, 0 ) )
			{	//	GK がボールを手に持つ（CheckRestart が見る）
				m_ball.speed = 0;
				m_ball.jump = 0;
				m_ball.curve = 0;
				m_ball.nKick = 2;
				team.ball.Clone( ref m_ball );
				player.speed = 0;
				player.nState = (int)ACTION.CATCH;
			}
			else
			{	//	足元に止める
				m_ball.vec = team.ballNext_[ 0 ].vec;
				// Trapping can only slow the ball: it keeps the smaller of its own speed and the
				// queued speed.
				m_ball.speed = Min( m_ball.speed, team.ballNext_[ 0 ].speed );
				m_ball.jump = 0;
				m_ball.curve = 0;
				m_ball.nKick = 0;
				team.ball.Clone( ref m_ball );
				player.speed = player.param.speed1;
				bTouch = true;
				player.nState = 31;	// move_to
			}
			break;

		case 7:		//	hooked_to（当たって跳ね返る）
			m_ball.vec = team.ballNext_[ 0 ].vec;
			m_ball.speed = team.ballNext_[ 0 ].speed;
			m_ball.curve = 0;
			m_ball.nKick = 0;
			team.ball.Clone( ref m_ball );
			player.timeAnimKick = m_time;
			bTouch = true;
			player.nState = 28;	// back_to
			break;

		case 8:		//	倒れながら蹴る
		case 9:		//	kick_to（入力の所へ蹴る）
			player.posKickTo = new Vector2( input.nX, input.nY );
			// Strength is forced to the maximum 15 when the target's y lies within 2 of the
			// opposing goal's y; otherwise the input strength is used.
			team.fBallSpeedNext = GetKickSpeed( ( Mathf.Abs( input.nY - GetGoalPos( nTeam1 ).y ) < 2f ? 15 : input.nSpeed ), player.param.speedShot, team.n );
			team.fBallJumpNext = GetBallJumpSpeed( input.nSpeed, input.nVAngle );
			team.fBallCurveNext = GetInputCurve( ref input, ref player, out drive );
			// The direction is measured from the ball, not the player, to the target.
			team.ballNext_[ 0 ].vec = GetUnitVector( GetAngle( (Vector2)m_ball.pos, player.posKickTo ) );
			team.ballNext_[ 0 ].speed = team.fBallSpeedNext;
			team.ballNext_[ 0 ].jump = team.fBallJumpNext;
			team.ballNext_[ 0 ].drive = drive;
			team.nNext = 0;
			team.timeSwing = m_time;
			team.ball.Clone( ref m_ball );

			player.bStateSub_[ 0 ] = false;
			player.timeSliding = 0;
			player.posMoveTo = (Vector2)m_ball.pos;
			player.accelerate = player.param.accelerate1;
			// A nearly still ball, below a quarter of run speed, is kicked where it lies (32); a
			// faster one sends the player to meet it (34).
			if( m_ball.speed < g_base.speedRun / 4 )
			{
				player.nState = 32;	// shootable_to
			}
			else
			{
				player.speed = player.param.speed1;
				player.nState = 34;	// 動くボールへ
			}

			if( m_bVirtual == false )
			{
				// A sliding position is searched only when the other team touched the ball last.
				if( m_nLastBallTouch != team.n )
				{
					GetSlidingPos( ref input, ref team, ref player, team.n, player.i );
				}
				GetKickPosAndIndex( ref input, ref team, ref player, team.n, player.i, 0 );
			}
			break;

		case 10:	//	select_to
			if( m_nLastBallTouch != team.n )
			{
				// The player chases (43) unless he is flagged with sub-state 8 or the ball is off
				// the field; otherwise he settles into 27.
				player.nState = ( !player.bStateSub_[ 8 ] && IsFieldArea( (Vector2)m_ball.pos ) ) ? 43 : 27;
			}
			else if( team.nSel == player.i && GetLength( m_ball.pos, player.pos ) < 7.5f )
			{	//	止まったボールを蹴り直す
				team.timeSwing = m_time;
				team.ball.Clone( ref m_ball );
				player.posMoveTo = (Vector2)m_ball.pos;
				player.nState = 32;	// shootable_to
				if( m_bVirtual == false )
				{
					GetKickPosAndIndex( ref input, ref team, ref player, team.n, player.i, 0 );
				}
			}
			else
			{
				goto case 0;
			}
			break;

		case 12:	//	kicked_to
			// The kick uses the speed, lift and curve stored by case 8 or 9, with the direction
			// recomputed from the ball's current spot to posKickTo.
			m_ball.vec = GetUnitVector( GetAngle( (Vector2)m_ball.pos, player.posKickTo ) );
			m_ball.speed = team.fBallSpeedNext;
			m_ball.jump = team.fBallJumpNext;
			m_ball.curve = team.fBallCurveNext;
			m_ball.drive = team.ballNext_[ 0 ].drive;
			m_ball.nKick = 1;
			m_ball.timeKick = m_time;
			// Raises the height to at least half the ball size, so the ball never leaves from
			// below its resting height.
			m_ball.pos.z = Max( m_ball.pos.z, g_base.fBallSize / 2f );
			team.ball.Clone( ref m_ball );
			team.nNext = 0;

			if( m_bVirtual == false )
			{	//	パスの受け手
				// A teammate within 5 of the target becomes the receiver and the selected player,
				// unless he is the kicker; -1 means nobody is close enough.
				int nReceiver = GetNearPlayer( ref team, ref m_player_, player.posKickTo, 5f );
				if( nReceiver != -1 && nReceiver != player.i )
				{
					m_player_[ team.n, nReceiver ].posKickTo = player.posKickTo;
					m_player_[ team.n, nReceiver ].nState = 17;	// receive_to
					team.nSel = nReceiver;
				}
			}
			// The kicker keeps his current ground pace as the target speed while moving back (28).
			player.speed = GetLength( player.move );
			player.accelerate = player.param.accelerate1;
			bTouch = true;
			player.nState = 28;	// back_to
			break;

		case 17:	//	receive_to
			team.ball.Clone( ref m_ball );
			player.posMoveTo = GetReceiveTarget( ref player, out angleDir );
			team.angleEye = angleDir;
			player.vec = GetUnitVector( GetAngle( (Vector2)player.pos, player.posMoveTo ) );
			player.timeNear = m_time;
			player.timeSliding = 0;
			player.accelerate = player.param.accelerate1;
			player.speed = player.param.speed1;
			player.nState = 35;
			break;

		case 18:	//	スライディング
		case 19:	//	catch_to（GK が飛ぶ）
			team.timePress = m_time;
			player.timeNear = m_time;
			player.vec = GetUnitVector( GetAngle( (Vector2)player.pos, player.posMoveTo ) );
			player.vecLean = player.vec;
			player.speed = player.param.speed2;
			player.accelerate = player.param.accelerate2;
			// Both dives share the setup above. A slide (18) also starts tipping at π/2 per 250 ms
			// and goes to 40; a keeper dive goes to 38.
			if( player.nState == 18 )
			{
				player.angleLeanMove = MathF.pihalf / 250;
				player.nState = 40;
			}
			else
			{
				player.nState = 38;
			}
			break;

		case 20:	//	chase_to
			team.ball.Clone( ref m_ball );
			team.timeSwing = m_time;
			if( team.nSel == player.i )
			{
				// The selected player dribbles the way the input points; other players aim at the
				// opposing goal.
				team.ballNext_[ 0 ].vec = GetUnitVector( input.nDribbleAngle * 3.1415927f / 128 );
			}
			else
			{
				team.ballNext_[ 0 ].vec = GetUnitVector( GetAngle( (Vector2)m_ball.pos, GetGoalPos( nTeam1 ) ) );
			}
			team.ballNext_[ 0 ].speed = GetDribbleSpeed( 1, ref player );
			team.ballNext_[ 0 ].jump = 8.4375E-4f;
			team.ballNext_[ 0 ].drive = 0;

			player.posMoveTo = GetBallStopPos( ref m_ball );
			player.timeNear = m_time;
			player.timeSliding = 0;
			player.accelerate = player.param.accelerate1;
			player.speed = player.param.speed2;
			player.nState = 36;

			if( m_bVirtual == false )
			{
				if( m_nLastBallTouch != team.n )
				{
					GetSlidingPos( ref input, ref team, ref player, team.n, player.i );
				}
				GetKickPosAndIndex( ref input, ref team, ref player, team.n, player.i, 0 );
			}
			break;

		case 22:	//	スペースへ走り出す（入力の向きへ）
			player.vec = GetUnitVector( input.nDribbleAngle * 3.1415927f / 128 );
			player.speed = player.param.speed2;
			player.accelerate = player.param.accelerate2;
			player.nState = 44;	// dash__to
			break;

		case 24:	//	jump_to
			// Lift is added only while there is no vertical speed, so a repeated call doesn't
			// reset a jump already under way.
			if( player.jump == 0 )
			{
				player.jump = player.param.jump1;
			}
			// A teammate of the last toucher who is still faster than a fifth of run speed keeps
			// dashing (44); anyone else restarts from case 0.
			if( m_nLastBallTouch == team.n && m_nLastBallTouchPlayer != player.i && player.speed > g_base.speedRun / 5 )
			{
				player.nState = 44;	// dash__to のまま
			}
			else
			{
				goto case 0;
			}
			break;

		case 25:	//	ロンド: 位置に戻る
			player.nMarker = -1;
			player.bStateSub_[ 0 ] = false;
			player.timeSliding = 0;
			player.nState = 27;
			break;

		case 26:	//	決められた GK
			player.speed = 0;
			player.nState = 46;
			break;

		default:
			// Unlisted states restart from case 0.
			goto case 0;
		}

		//	ボールに触った
		if( bTouch && m_bVirtual == false )
		{
			if( m_nLastBallTouch != team.n )
			{
				// When the touch takes the ball from the other team, its last toucher loses it if
				// he was in state 30 or 31: his loss time is stamped and he moves to 41.
				PLAYER playerLost = m_player_[ nTeam1, m_nLastBallTouchPlayer ];
				if( playerLost.nState == 30 || playerLost.nState == 31 )
				{
					playerLost.timeLost = m_time;
					playerLost.nState = 41;
				}
			}
			if( m_nLastBallTouch != team.n || m_nLastBallTouchPlayer != player.i )
			{
				// Shifts the four-entry history of touching players: the oldest entry drops out
				// and slot 0 takes this player. A repeat touch by the same player isn't recorded
				// twice.
				for( int k = 3; k > 0; k -- )
				{
					m_nLastBallTouchPlayerSv_[ k ] = m_nLastBallTouchPlayerSv_[ k - 1 ];
				}
				m_nLastBallTouchPlayerSv_[ 0 ] = player.i;
			}
			// Keeping the ball (31) makes this player the team's selected one.
			if( player.nState == 31 )
			{
				team.nSel = player.i;
			}
			m_nLastBallTouch = team.n;
			m_nLastBallTouchPlayer = player.i;
			m_timeLastBallTouch = m_time;
			m_posLastBallTouch = m_ball.pos;
			SetModePlayon( team.n );
			// For the input team, time phase 1 moves to 2 on its touch.
			if( team.n == m_nInputTeam && g_play.nTime == 1 )
			{
				g_play.nTime = 2;	// シュート中
			}
		}
	}

	void CalcPlayerPhysics(
		ref TEAM team,
		ref PLAYER player,
		int timeDelta
	)
	{
		Vector2 moveSv = player.move;
		Vector2 moveTo = new Vector2();
		float height = GetPlayerHeight( ref player );

		//	向き vec・速さ speed へ accelerate で近づく（倒れている間は止まる）
		if( Mathf.Abs( player.angleLean ) <= Mathf.PI / 4f )
		{
			moveTo = player.vec * Max( 0, player.speed );
		}
		Vector2 vecDiff = moveTo - player.move;
		// Velocity changes by at most accelerate × timeDelta per frame: with 0.0005 and 16 ms that
		// is 0.008. A smaller gap is closed exactly.
		if( GetLength( vecDiff ) <= player.accelerate * timeDelta )
		{
			player.move = moveTo;
		}
		else
		{
			player.move += GetUnitVector( GetAngle( vecDiff ) ) * player.accelerate * timeDelta;
		}
		player.pos.x += player.move.x * timeDelta;
		player.pos.y += player.move.y * timeDelta;

		//	跳ぶ・落ちる
		player.pos.z += player.jump * timeDelta;
		// Above resting height, gravity (g_base.speedBallFall) reduces jump every ms; at or below
		// it, z snaps to rest and vertical speed clears.
		if( player.pos.z > height / 2f )
		{
			player.jump -= g_base.speedBallFall * timeDelta;
		}
		else
		{
			player.pos.z = height / 2f;
			player.jump = 0;
		}

		//	倒れる・起き上がる
		if( player.angleLeanMove != 0 )
		{
			player.angleLean += player.angleLeanMove * timeDelta;
			// A fall stops at π/2. With no fall under way and the feet on the ground, the lean
			// recovers at π/2 per second.
			if( player.angleLean > MathF.pihalf )
			{
				player.angleLean = MathF.pihalf;
				player.angleLeanMove = 0;
			}
		}
		else if( player.angleLean > 0 && player.jump == 0 )
		{
			player.angleLean = Max( 0, player.angleLean - MathF.pihalf * timeDelta / 1000f );
		}

		//	体の揺れ（加速の向き）
		player.vecMotionLean = ( player.vecMotionLean * 3f + ( player.move - moveSv ) / Max( 1, timeDelta ) ) / 4f;

		CollideStudium( ref player );
	}

	/// <summary>
	/// True only when every outfield player is within 1 unit of his GetZonePos spot; the first one
	/// out of place ends the check with false.
	/// </summary>
	bool IsZonePos()
	{
		for( int n = 0; n < 2; n ++ )
		{
			for( int i = 0; i < m_nPlayerCount2_[ n ]; i ++ )
			{
				if( m_player_[ n, i ].nPosition == 3 )
				{
					continue;	// GK はゴールを守る位置へ（CalcPlayerStay 27）
				}
				if( GetLength( (Vector2)m_player_[ n, i ].pos, GetZonePos( ref m_team_[ n ], ref m_player_[ n, i ], n, i ) ) > 1f )
				{
					return false;
				}
			}
		}
		return true;
	}

	//	n の選手に、近くの相手をマークさせる（GK と操作中の選手を除く）
	void SetMarker( int n, float lengthMin )
	{
		int nTeam1 = Inv( n );
		// Marks opponents already taken, so each opponent gets at most one marker, and
		// lower-numbered players choose first.
		bool[] bMarked = new bool[ m_nPlayerCount2_[ nTeam1 ] ];

		for( int i = 0; i < m_nPlayerCount2_[ n ]; i ++ )
		{
			if( m_player_[ n, i ].nPosition == 3 ) continue;
			m_player_[ n, i ].nMarker = -1;
			// The selected player's marker is cleared but not reassigned; keepers keep whatever
			// marker they had.
			if( i == m_team_[ n ].nSel ) continue;

			// Only opponents closer than lengthMin qualify; if none is, nMarker stays -1.
			float length = lengthMin;
			for( int j = 0; j < m_nPlayerCount2_[ nTeam1 ]; j ++ )
			{
				if( bMarked[ j ] || m_player_[ nTeam1, j ].nPosition == 3 ) continue;
				float lengthJ = GetLength( (Vector2)m_player_[ n, i ].pos, (Vector2)m_player_[ nTeam1, j ].pos );
				if( lengthJ < length )
				{
					length = lengthJ;
					m_player_[ n, i ].nMarker = j;
				}
			}
			if( m_player_[ n, i ].nMarker != -1 )
			{
				bMarked[ m_player_[ n, i ].nMarker ] = true;
			}
		}
	}

	/// <summary>
	/// Ends the sprint flag, then sets JUMP_TO unless the selected player is in one of the three
	/// SUB_CHANGE states.
	/// </summary>
	void InputJump( int n )
	{
		m_player_[ n, m_team_[ n ].nSel ].bStateSub_[ (int)STATESUB.SPRINT ] = false;

		switch( m_player_[ n, m_team_[ n ].nSel ].nState )
		{
		case (int)PLAYER_STATE.SUB_CHANGE1:
		case (int)PLAYER_STATE.SUB_CHANGE2:
		case (int)PLAYER_STATE.SUB_CHANGE_INTERFERENCE1:
			break;
		default:
			m_player_[ n, m_team_[ n ].nSel ].nState = (int)PLAYER_STATE.JUMP_TO;
			break;
		}
	}


	//--------------------------------------------------------------------------

	//	カメラの位置と注視点（座標は x, y がフィールド、z が高さ）
	void GetCameraPos(
		ref Vector3 posCamera,
		ref Vector3 posCameraTo,
		int nLook,
		int nLookAngle,
		Vector3 posTarget,
		Vector3 posBall
	)
	{
		//	攻めるゴールの方を見る（ユーザーは y の負の向きへ攻める）
		Vector2 vecLook = m_bLookReverse ? new Vector2( 0, -1 ) : new Vector2( 0, 1 );
		Vector2 posGoal = GetGoalPos( Inv( m_nInputTeam ) );

		//	注視点: 選手とボールの間から、ゴールの方へ（ゴールが画面に入る）
		Vector2 pos = ( (Vector2)posTarget + (Vector2)posBall ) / 2f;
		// The goal distance is capped at 30: 40% of it shifts the look point goalward and 60% of
		// it pushes the camera back.
		float lengthGoal = Min( 30f, Mathf.Abs( posGoal.y - pos.y ) );
		pos += vecLook * lengthGoal * 0.4f;
		posCameraTo = new Vector3( pos.x, pos.y, 0 );

		//	距離は視点の番号（1..4）、高さは 1:低い 0:上から
		float length = 10f + ( nLook % 4 ) * 3f + lengthGoal * 0.6f;
		float angle = ( nLookAngle == 1 ? 25f : 50f ) * Mathf.Deg2Rad;
		// The camera sits behind the look point along vecLook by length·cos(angle) and above it by
		// length·sin(angle): at 25° and 34 units, about 30.8 back and 14.4 up.
		posCamera = posCameraTo - (Vector3)( vecLook * length * Mathf.Cos( angle ) ) + new Vector3( 0, 0, length * Mathf.Sin( angle ) );
	}


	//--------------------------------------------------------------------------

	void Update_draw()
	{
		int n = m_nInputTeam;
		// True while the input team made the last touch; the move, dribble and auto-dribble
		// cursors show only then.
		bool bBall = ( m_nLastBallTouch == n );

		//	指している所・ドラッグの向き
		m_planeCursorArrow.renderer.enabled = ( m_nClicking > 0 );
		m_planeCursorMove.renderer.enabled = ( m_nClicking > 0 && bBall );
		m_planeCursorMove2.renderer.enabled = ( m_nClicking > 0 && bBall );
		if( m_nClicking > 0 )
		{
			DrawCursorArrow( n );
			if( bBall )
			{
				DrawCursorMove( n );
			}
		}

		//	ドリブル
		m_planeCursorDribble.renderer.enabled = ( bBall && m_team_[ n ].nNext > 0 );
		if( bBall && m_team_[ n ].nNext > 0 )
		{
			DrawCursorDribble( n );
		}
		m_planeCursorDribble2.renderer.enabled = ( m_timeDribbleDashBegin != 0 );
		DrawCursorDribble2( n );

		m_planeCursorDribbleAuto.renderer.enabled = ( m_bTapAuto && bBall );
		m_planeCursorDribbleAuto2.renderer.enabled = ( m_bTapAuto && bBall );
		if( m_bTapAuto && bBall )
		{
			DrawCursorDribbleAuto( n );
		}

		//	スペースへ走る選手
		for( int i = 0; i < m_nPlayerCount2_[ n ]; i ++ )
		{
			// Each of the team's players has a run cursor pair, shown only in state STATE.STRETCH.
			bool bRun = ( m_player_[ n, i ].nState == (int)STATE.STRETCH );
			m_planeCursorRun_[ i ].renderer.enabled = bRun;
			m_planeCursorRun2_[ i ].renderer.enabled = bRun;
			if( bRun )
			{
				DrawCursorRun( n, i );
			}
		}

		//	蹴る所
		if( m_timeKickPointBegin != 0 )
		{
			m_planeCursorPoint2.renderer.enabled = true;
			m_planeCursorTrace.renderer.enabled = ( g_.nTrace == 1 );
			DrawCursorPoint2( n );
		}

		//	ミス・得点
		m_uiPointMiss.GetComponent<Text>().enabled = ( g_play.nTime == 9 && m_nDispScore < 4 );
		// The score is redrawn only when the on-screen text differs from g_.nRondoScore; the text
		// object is looked up by path every frame.
		if( GameObject.Find( "cvsWarmup/txtScore" ).GetComponent<Text>().text != string.Empty + g_.nRondoScore )
		{
			DrawRondoScore( m_nDispScore );
		}
	}

	/// <summary>
	/// Drawing in LateUpdate runs after every Update, so the ball, its shadow and the players are
	/// shown at this frame's final positions.
	/// </summary>
	void LateUpdate_draw()
	{
		DrawBall( ref m_ball );
		DrawBallSd( ref m_ball );

		for( int n = 0; n < 2; n ++ )
		{
			for( int i = 0; i < m_nPlayerCount2_[ n ]; i ++ )
			{
				DrawPlayer( ref m_player_[ n, i ], n, i );
				DrawPlayer2( ref m_player_[ n, i ], n, i );
			}
		}
	}
}
