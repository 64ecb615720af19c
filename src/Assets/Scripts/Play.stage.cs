/*
 * Supports per-frame play for the Play class: it reads a flick direction from a saved cursor
 * history, tests screen positions against edge and bottom margins, sets team sizes and the kicker
 * for the current stage, textures player meshes from an 8 by 8 atlas, scales each player's motion
 * parameters from ratings, and steps, bounces and sizes players. SetShotStage and UpdatePlayer
 * both split g_.nRondoScore into stage (score / 120), substage (score / 30 % 4) and round (score /
 * 10 % 3), so a change to one split must be made in both. CalcPlayer fixes the order in which a
 * player's action, stay, physics and animation steps run.
 */
using UnityEngine;


//------------------------------------------------------------------------------

public partial class Play : MonoBehaviour
{
	//--------------------------------------------------------------------------

	float GetFlickAngle(
		int timeLast
	)
	{
		// The start point defaults to the current cursor, so when no history slot is flagged the
		// angle is measured from the cursor to itself.
		Vector2 pos1 = m_posCursor;
		int n = 0;

		// Walks the 16 history slots in index order, taking only slots whose flag x equals 1 and
		// adding their y to a running total. Each taken slot becomes the new start point, and the
		// loop stops right after the slot that pushes the total past timeLast. For example, with
		// timeLast 30 and y values 10, 15 and 20, the total runs 10, 25, 45, and the third slot is
		// used.
		for( int i = 0; i < 16; i ++ )
		{
			if( m_posCursorSv2_[ i ].x != 1 ) continue;
			n += (int)m_posCursorSv2_[ i ].y;
			pos1 = m_posCursorSv_[ i ];
			if( n > timeLast ) break;
		}

		// The angle runs from the chosen older position to the present cursor position.
		return GetAngle( pos1, m_posCursor );
	}

	bool IsEdge(
		Vector2 pos
	)
	{
		// Pixel distances are divided by g_.fDpm before being compared with 60. The test is true
		// when the point is within that margin of any of the four screen sides. For example, with
		// fDpm 10 and x = 500, 500 / 10 = 50 < 60, so it counts as an edge.
		if( pos.x / g_.fDpm < 60f || ( Screen.width - pos.x ) / g_.fDpm < 60f || pos.y / g_.fDpm < 60f || ( Screen.height - pos.y ) / g_.fDpm < 60f )
		{
			return true;
		}
		return false;
	}

	bool IsUnder(
		Vector2 pos
	)
	{
		// Only the y distance is tested, against a margin of 200 in the same scaled units used by
		// IsEdge.
		if( pos.y / g_.fDpm < 200f )
		{
			return true;
		}
		return false;
	}


	//--------------------------------------------------------------------------

	void SetShotStage()
	{
		// Example: score 250 gives stage 2, substage 250 / 30 = 8, 8 % 4 = 0, and round 25 % 3 =
		// 1. This reaches the even-stage branch, substage 0, round 1, which gives counts 3 and 2.
		// Since 2 % 8 < 4, no extra player is added.
		int nStage = g_.nRondoScore / 120;
		int nSubStage = g_.nRondoScore / 30 % 4;
		int nRound = g_.nRondoScore / 10 % 3;

		// For a non-negative score, every reachable branch below sets both counts.
		int nPlayerCount1 = 0;
		int nPlayerCount2 = 0;

		if( nStage == 0 )
		{
			if( nSubStage == 0 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 1;
					nPlayerCount2 = 1;
					break;
				case 1:
					nPlayerCount1 = 1;
					nPlayerCount2 = 1;
					break;
				case 2:
					nPlayerCount1 = 1;
					nPlayerCount2 = 1;
					break;
				}
				// In stage 0, substages 0 and 2 set flag 8 on all five slots of both sides. This
				// method only ever sets the flag and never clears it.
				m_player_[ 0, 0 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 1 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 2 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 3 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 4 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 0 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 1 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 2 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 3 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 4 ].bStateSub_[ 8 ] = true;
			}
			else if( nSubStage == 1 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 2;
					nPlayerCount2 = 1;
					break;
				case 1:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				case 2:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				}
			}
			else if( nSubStage == 2 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				case 1:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				case 2:
					nPlayerCount1 = 2;
					nPlayerCount2 = 4;
					break;
				}
				m_player_[ 0, 0 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 1 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 2 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 3 ].bStateSub_[ 8 ] = true;
				m_player_[ 0, 4 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 0 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 1 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 2 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 3 ].bStateSub_[ 8 ] = true;
				m_player_[ 1, 4 ].bStateSub_[ 8 ] = true;
			}
			else if( nSubStage == 3 )
			{
				nPlayerCount1 = 4;
				switch( nRound )
				{
				case 0:
					nPlayerCount2 = 2;
					break;
				case 1:
					nPlayerCount2 = 2;
					break;
				case 2:
					nPlayerCount2 = 3;
					break;
				}
			}
		}
		else if( nStage % 2 != 0 )
		{
			if( nSubStage == 0 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				case 1:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				case 2:
					nPlayerCount1 = 2;
					nPlayerCount2 = 3;
					break;
				}
				// From stage 3 on within each block of eight stages, rounds 1 and 2 add one more
				// player to the second side. For example, stage 3, round 2 gives 3 + 1 = 4.
				if( ( nStage % 8 ) >= 3 && nRound > 0 )
				{
					nPlayerCount2 += 1;
				}
			}
			else if( nSubStage == 1 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				case 1:
					nPlayerCount1 = 2;
					nPlayerCount2 = 2;
					break;
				case 2:
					nPlayerCount1 = 2;
					nPlayerCount2 = 3;
					break;
				}
				if( ( nStage % 8 ) >= 5 && nRound > 0 )
				{
					nPlayerCount2 += 1;
				}
			}
			else if( nSubStage == 2 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 4;
					nPlayerCount2 = 3;
					break;
				case 1:
					nPlayerCount1 = 4;
					nPlayerCount2 = 3;
					break;
				case 2:
					nPlayerCount1 = 4;
					nPlayerCount2 = 4;
					break;
				}
			}
			else if( nSubStage == 3 )
			{
				// Stages below 8 and later stages use different count tables for substage 3.
				if( nStage < 8 )
				{
					switch( nStage % 8 )
					{
					case 0:
						nPlayerCount1 = 4;
						nPlayerCount2 = 4;
						break;
					case 1:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 2:
						nPlayerCount1 = 5;
						nPlayerCount2 = 5;
						break;
					case 3:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 4:
						nPlayerCount1 = 5;
						nPlayerCount2 = 6;
						break;
					case 5:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 6:
						nPlayerCount1 = 5;
						nPlayerCount2 = 6;
						break;
					case 7:
						nPlayerCount1 = 4;
						nPlayerCount2 = 6;
						break;
					}
					// Rounds 0 and 1 lower the second count, but never below a floor. Round 2
					// keeps the table value. For example, stage 1 gives 5, so round 0 yields
					// Max(3, 3) = 3, round 1 yields Max(4, 4) = 4, and round 2 keeps 5.
					switch( nRound )
					{
					case 0:
						nPlayerCount2 = Max( 3, nPlayerCount2 - 2 );
						break;
					case 1:
						nPlayerCount2 = Max( 4, nPlayerCount2 - 1 );
						break;
					}
				}
				else
				{
					switch( nStage % 8 )
					{
					case 0:
						nPlayerCount1 = 5;
						nPlayerCount2 = 4;
						break;
					case 1:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 2:
						nPlayerCount1 = 5;
						nPlayerCount2 = 5;
						break;
					case 3:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 4:
						nPlayerCount1 = 5;
						nPlayerCount2 = 6;
						break;
					case 5:
						nPlayerCount1 = 4;
						nPlayerCount2 = 6;
						break;
					case 6:
						nPlayerCount1 = 3;
						nPlayerCount2 = 5;
						break;
					case 7:
						nPlayerCount1 = 3;
						nPlayerCount2 = 6;
						break;
					}
					switch( nRound )
					{
					case 0:
						nPlayerCount2 = Max( 3, nPlayerCount2 - 1 );
						break;
					case 1:
						nPlayerCount2 = Max( 4, nPlayerCount2 - 1 );
						break;
					}
				}
			}
		}
		else
		{
			if( nSubStage == 0 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 3;
					nPlayerCount2 = 2;
					break;
				case 1:
					nPlayerCount1 = 3;
					nPlayerCount2 = 2;
					break;
				case 2:
					nPlayerCount1 = 3;
					nPlayerCount2 = 3;
					break;
				}
				if( ( nStage % 8 >= 4 ) && nRound > 0 )
				{
					nPlayerCount2 += 1;
				}
			}
			else if( nSubStage == 1 )
			{
				// For even stages below 8 (stage 0 is handled above), substage 1 fields a single
				// player on the first side.
				if( nStage < 8 )
				{
					switch( nRound )
					{
					case 0:
						nPlayerCount1 = 1;
						nPlayerCount2 = 2;
						break;
					case 1:
						nPlayerCount1 = 1;
						nPlayerCount2 = 2;
						break;
					case 2:
						nPlayerCount1 = 1;
						nPlayerCount2 = 3;
						break;
					}
				}
				else
				{
					switch( nRound )
					{
					case 0:
						nPlayerCount1 = 3;
						nPlayerCount2 = 2;
						break;
					case 1:
						nPlayerCount1 = 3;
						nPlayerCount2 = 2;
						break;
					case 2:
						nPlayerCount1 = 3;
						nPlayerCount2 = 3;
						break;
					}
					if( ( nStage % 8 >= 4 ) && nRound > 0 )
					{
						nPlayerCount2 += 1;
					}
				}
			}
			else if( nSubStage == 2 )
			{
				switch( nRound )
				{
				case 0:
					nPlayerCount1 = 5;
					nPlayerCount2 = 3;
					break;
				case 1:
					nPlayerCount1 = 5;
					nPlayerCount2 = 3;
					break;
				case 2:
					nPlayerCount1 = 5;
					nPlayerCount2 = 4;
					break;
				}
			}
			else if( nSubStage == 3 )
			{
				if( nStage < 8 )
				{
					switch( nStage % 8 )
					{
					case 0:
						nPlayerCount1 = 4;
						nPlayerCount2 = 4;
						break;
					case 1:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 2:
						nPlayerCount1 = 5;
						nPlayerCount2 = 5;
						break;
					case 3:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 4:
						nPlayerCount1 = 5;
						nPlayerCount2 = 6;
						break;
					case 5:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 6:
						nPlayerCount1 = 5;
						nPlayerCount2 = 6;
						break;
					case 7:
						nPlayerCount1 = 4;
						nPlayerCount2 = 6;
						break;
					}
					switch( nRound )
					{
					case 0:
						nPlayerCount2 = Max( 3, nPlayerCount2 - 2 );
						break;
					case 1:
						nPlayerCount2 = Max( 4, nPlayerCount2 - 1 );
						break;
					}
				}
				else
				{
					switch( nStage % 8 )
					{
					case 0:
						nPlayerCount1 = 5;
						nPlayerCount2 = 4;
						break;
					case 1:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 2:
						nPlayerCount1 = 5;
						nPlayerCount2 = 5;
						break;
					case 3:
						nPlayerCount1 = 4;
						nPlayerCount2 = 5;
						break;
					case 4:
						nPlayerCount1 = 5;
						nPlayerCount2 = 6;
						break;
					case 5:
						nPlayerCount1 = 4;
						nPlayerCount2 = 6;
						break;
					case 6:
						nPlayerCount1 = 3;
						nPlayerCount2 = 5;
						break;
					case 7:
						nPlayerCount1 = 3;
						nPlayerCount2 = 6;
						break;
					}
					switch( nRound )
					{
					case 0:
						nPlayerCount2 = Max( 3, nPlayerCount2 - 1 );
						break;
					case 1:
						nPlayerCount2 = Max( 4, nPlayerCount2 - 1 );
						break;
					}
				}
			}
		}

		// Slots at or above the active count get flag 11 set, and lower slots have it cleared. The
		// loop is bounded by m_nPlayerCount_, so a count above it leaves every slot unflagged. For
		// example, a count of 3 with 5 slots flags slots 3 and 4.
		for( int i = 0; i < m_nPlayerCount_[ 0 ]; i ++ )
		{
			m_player_[ 0, i ].bStateSub_[ 11 ] = ( nPlayerCount1 <= i );
		}
		// The active count is stored here because the kicker choice below reads it back.
		m_nPlayerCount2_[ 0 ] = nPlayerCount1;

		for( int i = 0; i < m_nPlayerCount_[ 1 ]; i ++ )
		{
			m_player_[ 1, i ].bStateSub_[ 11 ] = ( nPlayerCount2 <= i );
		}
		m_nPlayerCount2_[ 1 ] = nPlayerCount2;

		// Scores below 30, scores from 60 to 89, and even stages 2 to 6 in substage 1 always use
		// player 0. Otherwise the round decides: round 0 picks 0, round 1 picks 1, and round 2
		// picks 2 only when more than two players are active.
		if( g_.nRondoScore < 30 )
		{
			m_team_[ 0 ].nKickerPlayer = 0;
		}
		else if( 60 <= g_.nRondoScore && g_.nRondoScore < 90 )
		{
			m_team_[ 0 ].nKickerPlayer = 0;
		}
		else if( 0 < nStage && nStage < 8 && ( nStage % 2 == 0 ) && nSubStage == 1 )
		{
			m_team_[ 0 ].nKickerPlayer = 0;
		}
		else
		{
			switch( nRound )
			{
			case 0:
				m_team_[ 0 ].nKickerPlayer = 0;
				break;
			case 1:
				if( m_nPlayerCount2_[ 0 ] > 2 )
				{
					m_team_[ 0 ].nKickerPlayer = 1;
				}
				else
				{
					m_team_[ 0 ].nKickerPlayer = 1;
				}
				break;
			case 2:
				if( m_nPlayerCount2_[ 0 ] > 2 )
				{
					m_team_[ 0 ].nKickerPlayer = 2;
				}
				else
				{
					m_team_[ 0 ].nKickerPlayer = 0;
				}
				break;
			}
		}
	}


	//--------------------------------------------------------------------------

	void SetPlayerTexture(
		int n,
		int i,
		ref Texture texture
	)
	{
		// The atlas is split into 8 by 8 cells. The column comes from the player's nTexture and
		// the row from the team's nSkinUv modulo 8. For example, nTexture 3 with nSkinUv 10 gives
		// offset (0.375, 0.25).
		int nTexture = m_player_[ n ,i ].param.nTexture;
		m_meshPlayer2_[ n, i ].renderer.material.mainTexture = texture;
		m_meshPlayer2_[ n, i ].renderer.material.mainTextureScale = new Vector2( 0.125f, 0.125f );
		m_meshPlayer2_[ n, i ].renderer.material.mainTextureOffset = new Vector2( 0.125f * nTexture, 0.125f * ( g_.team_[ g_.nTeam_[ n ] ].nSkinUv % 8 ) );
		// The face mesh gets the same cell only when the player's nMesh is nonzero.
		if( g_.player_[ g_.nTeam_[ n ], i ].nMesh != 0 )
		{
			m_meshFace_[ n ,i ].renderer.material.mainTexture = texture;
			m_meshFace_[ n, i ].renderer.material.mainTextureScale = new Vector2( 0.125f, 0.125f );
			m_meshFace_[ n, i ].renderer.material.mainTextureOffset = new Vector2( 0.125f * nTexture, 0.125f * ( g_.team_[ g_.nTeam_[ n ] ].nSkinUv % 8 ) );
		}
	}


	//--------------------------------------------------------------------------

	void LateUpdate_player()
	{
	}

	void UpdatePlayer(
		ref PLAYER player,
		int n,
		int i,
		int nUp
	)
	{
		player.param.height = 1.75f;
		player.param.jump1 = 0.00265625f;

		int uSpeed = g_.player_[ g_.nTeam_[ n ], i ].nSpeed;
		// The speed rating is fixed per side: 1 for side 0 and -13 for side 1. The stage and
		// position checks below can override it for side 1.
		if( n == 0 ) uSpeed = 1;
		else uSpeed = -13;
		if( n == 1 )
		{
			int nStage = g_.nRondoScore / 120;
			int nSubStage = g_.nRondoScore / 30 % 4;
			int nRound = g_.nRondoScore / 10 % 3;

			if( nStage == 0 && nSubStage == 1 )
			{
				if( nRound == 0 )
				{
					uSpeed = -23;
				}
				else if( nRound == 1 )
				{
					uSpeed = -23;
				}
				else if( nRound == 2 )
				{
					uSpeed = -18;
				}
			}

			// This check runs after the stage 0, substage 1 case, so for stages 0 to 2 a
			// position-3 player's value replaces it. In later stages that player keeps the earlier
			// value.
			if( player.nPosition == 3 )
			{
				switch( nStage )
				{
				case 0:
					uSpeed = -23;
					break;
				case 1:
					uSpeed = -20;
					break;
				case 2:
					uSpeed = -17;
					break;
				}
			}
		}
		// nUp is added to every rating in this method before it scales a base value.
		uSpeed += nUp;
		player.param.speed1 = 0.004375f;
		player.param.speed2 = 0.0046875f;
		player.param.speed3 = 0.005f;
		// Each point of rating changes speed by 2.5 percent. For example, -13 gives a factor of 1
		// - 0.325 = 0.675, so speed1 becomes about 0.002953.
		player.param.speed1 *= ( 1f + 0.025f * uSpeed );
		player.param.speed2 *= ( 1f + 0.025f * uSpeed );
		player.param.speed3 *= ( 1f + 0.025f * uSpeed );

		// Side 0 uses its stored rating here, while side 1 is fixed at -13.
		uSpeed = g_.player_[ g_.nTeam_[ n ], i ].nLengthAnim;
		if( n == 1 ) uSpeed = -13;
		uSpeed += nUp;
		player.param.lengthAnim1 = 2.2f;
		player.param.lengthAnim2 = 2.225f;
		player.param.lengthAnim3 = 2.25f;
		// At rating 0 the animation lengths are already 2.5 percent longer than the base. At -13
		// the factor is 1.025 - 0.065 = 0.96.
		player.param.lengthAnim1 *= ( 1.025f + 0.005f * uSpeed );
		player.param.lengthAnim2 *= ( 1.025f + 0.005f * uSpeed );
		player.param.lengthAnim3 *= ( 1.025f + 0.005f * uSpeed );

		player.param.rhythm1 = 0.65f;
		player.param.rhythm2 = 1.4f;

		uSpeed = g_.player_[ g_.nTeam_[ n ], i ].nAccelerate;
		if( n == 1 ) uSpeed = -13;
		uSpeed += nUp;
		player.param.accelerate1 = 2.578125e-05f;
		player.param.accelerate2 = 2.9296874e-05f;
		// Acceleration starts from a factor of 1.4. A rating of -13 brings it down to 1.075.
		player.param.accelerate1 *= ( 1.4f + 0.025f * uSpeed );
		player.param.accelerate2 *= ( 1.4f + 0.025f * uSpeed );

		uSpeed = g_.player_[ g_.nTeam_[ n ], i ].nDribble;
		if( n == 1 ) uSpeed = -13;
		uSpeed += nUp;
		player.param.speedDribble1 = 0.00421875f;
		player.param.speedDribble2 = 0.00421875f;
		// Dribble speed changes by 1.65 percent per rating point, less than running speed does.
		player.param.speedDribble1 *= ( 1f + 0.0165f * uSpeed );
		player.param.speedDribble2 *= ( 1f + 0.0165f * uSpeed );

		uSpeed = g_.player_[ g_.nTeam_[ n ], i ].nSpeed;
		if( n == 1 ) uSpeed = -13;
		uSpeed += nUp;
		player.param.lengthDribble = 1f;
		player.param.lengthDefence = 1f;
		// The dribble and defence lengths change by 5 percent per speed point.
		player.param.lengthDribble *= ( 1f + 0.05f * uSpeed );
		player.param.lengthDefence *= ( 1f + 0.05f * uSpeed );

		uSpeed = g_.player_[ g_.nTeam_[ n ], i ].nShot;
		if( n == 1 ) uSpeed = -13;
		uSpeed += nUp;
		// The shot speed starts from GetKickSpeed and is then scaled by the shot rating.
		player.param.speedShot = GetKickSpeed( 8, 0f, n );
		player.param.speedShot *= ( 1f + 0.025f * uSpeed );

		player.speedAdjustTrack = 1f;

		// The current animation length starts at the middle of the three lengths.
		player.lengthAnim = player.param.lengthAnim2;
	}

	void CalcPlayer(
		ref INPUTDATA input,
		ref TEAM team,
		ref PLAYER player,
		int timeDelta
	)
	{
		// CalcPlayerAction is called again until nState reaches 27 or more, so every call with a
		// lower state must eventually move nState forward, or this loop never ends.
		while( player.nState < 27 )
		{
			CalcPlayerAction( ref input, ref team, ref player, timeDelta );
		}
		CalcPlayerStay( ref input, ref team, ref player, timeDelta );
		CalcPlayerPhysics( ref team, ref player, timeDelta );

		// When m_bVirtual is set, the player's state and physics still advance, but animation is
		// skipped.
		if( !m_bVirtual )
		{
			CalcPlayerAnim( ref team, ref player, timeDelta );
		}
	}

	bool CollideStudium(
		ref PLAYER player
	)
	{
		// When g_play.nTime is 1, 3 or 9, players are not kept inside the walls.
		switch( g_play.nTime )
		{
		case 1:
		case 3:
		case 9:
			return false;
		}

		bool bTurn = false;

		// A player past a wall is mirrored back inside by the amount of overshoot. For example,
		// with a width of 40 and x = -21.5, the new x is -20 - (-1.5) = -18.5, and the x motion
		// reverses.
		if( player.pos.x < -g_ct.widthWallArea / 2f )
		{
			player.pos = new Vector3( - g_ct.widthWallArea / 2f - ( player.pos.x + g_ct.widthWallArea / 2f ), player.pos.y, player.pos.z );
			bTurn = true;
			player.move.x *= - 1f;
		}
		else if( player.pos.x > g_ct.widthWallArea / 2f )
		{
			player.pos = new Vector3( g_ct.widthWallArea / 2f - ( player.pos.x - g_ct.widthWallArea / 2f ), player.pos.y, player.pos.z );
			bTurn = true;
			player.move.x *= - 1f;
		}
		// The y test runs on its own, so a corner hit reflects both axes.
		if( player.pos.y < -g_ct.heightWallArea / 2f )
		{
			player.pos = new Vector3( player.pos.x, -g_ct.heightWallArea / 2f - ( player.pos.y + g_ct.heightWallArea / 2f ), player.pos.z );
			bTurn = true;
			player.move.y *= - 1f;
		}
		else if( player.pos.y > g_ct.heightWallArea / 2f )
		{
			player.pos = new Vector3( player.pos.x, g_ct.heightWallArea / 2f - ( player.pos.y - g_ct.heightWallArea / 2f ), player.pos.z );
			bTurn = true;
			player.move.y *= - 1f;
		}
		// The whole move vector is halved once per call, even when both axes bounced.
		if( bTurn )
		{
			player.move *= 0.5f;
		}
		return bTurn;
	}

	float GetPlayerHeight(
		ref PLAYER player
	)
	{
		float height1;
		// A lean beyond PI / 4 radians (45 degrees) in either direction counts as down. For
		// example, 1.75 gives about 0.583.
		if( UnityEngine.Mathf.Abs( player.angleLean ) > Mathf.PI / 4f )
		{	//	転倒
			height1 = player.param.height / 3f;
		}
		else
		{
			height1 = player.param.height;

			// The window includes both ends. Motions 20 and 35 use two thirds of the height, for
			// example 1.75 gives about 1.167. Any other motion keeps the full height.
			if( player.timeAnimBegin <= m_time && m_time <= player.timeAnimEnd )
			{	//	特殊アニメ
				switch( player.nAnimMotion )
				{
				case 20:
				case 35:
					height1 = player.param.height * 2f / 3f;
					break;
				}
			}
		}
		return height1;
	}

}
