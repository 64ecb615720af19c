/*
 * Sets up and updates the two teams of a match and supplies helpers for player collisions and kick
 * elevation. Start_team assigns formations, fills each TEAM and FORMATION through InitTeam, then
 * calls SetWearColor, which uses GetColorGap to choose each side's kit against the opponent's
 * first kit. Update_team runs CalcTeam on both teams. CollidePlayer2 scales and plays a collision
 * particle burst and a sound, and GetVAngle turns mode, lob and shot flags and the kick angle into
 * an integer elevation step.
 */
using UnityEngine;

public partial class Play : MonoBehaviour
{
	void CollidePlayer2(ref PLAYER player )
	{
		Vector3 v 			= new Vector3(player.pos.x, player.pos.y, 0);

		float vol;
		float f	 				= Mathf.Abs( player.jump );
		// Intensity grows with |jump| relative to run speed, capped at 6; e.g. |jump| = 2 ×
		// speedRun gives min(1, 0.3) × 6 = 1.8.
		vol					 	= Min( 1, f / g_base.speedRun * 0.15f) * 6;

		ParticleSystem sysCollide 	= m_particleCollide.GetComponent<ParticleSystem>();
		// The player's y goes into world z, so the burst sits on the ground plane at the player.
		sysCollide.transform.position= new Vector3( v.x, v.z,  v.y);
		sysCollide.startSize 		= (0.75f + vol) * 1.5f;
		// Alpha works out to vol × 0.9, so 1.8 becomes 1.62.
		sysCollide.startColor 		= new Color(sysCollide.startColor.r, sysCollide.startColor.g, sysCollide.startColor.b, vol * ((1f/5f)*4f+0.1f));
		sysCollide.Play();
		
		// The tumble sound plays only when jump is over a tenth of the player's jump1 parameter.
		if ( player.jump > player.param.jump1 / 10)
		{
			AudioManager.Instance.PlaySE("tumble", 1f);
		}
	}

	int GetVAngle( float length, bool bLob, bool bShot, float angleKick )
	{
		// Modes not listed below keep this angle unless the default branch changes it.
		float angle = 0.049087387f;
		switch (m_nMode)
		{
			case 19:
			case 20:
				if (bLob || length > 40)
				{
					angle = 0.19634955f;
				}
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				if (bLob )
				 {
					angle = 0.1308997f;
				}
				else
				{
					angle = 0.09817477f;
				}
				break;
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 15:
			case 16:
				// In these modes any pass longer than 25 is treated as a lob before falling into
				// the default rules.
				if (length > 25)
				{
					bLob = true;
				}
				goto default;
			default:
			if (bLob || bShot )
				{
					if (bShot )
				{
						if (angleKick < 0.3926991f )
					{
						angle = 0.049087387f;
					}
					else if (angleKick < 1.1780972f )
					{
						angle = 0.06544985f;
					}
					else if (angleKick < 2.7488937f )
					{
						angle = 0.07479983f;
					}
					else
					{
						angle = 0.06544985f;
					}
				}
				else 
				{
						if (angleKick < 0.3926991f )
					{
						angle = 0.06544985f;
					}
					else if (angleKick < 1.1780972f )
					{
						angle = 0.09817477f;
					}
					else if (angleKick < 2.7488937f )
					{
						angle = 0.1308997f;
					}
					else
					{
						angle = 0.06544985f;
					}

					if (bLob)
					{
						// A lob that is not a shot is floored at 0.09817477 before the 1.5× lob
						// boost.
						angle = Max(angle, 0.09817477f);
					}
				}

				if ( bLob )
				{
					angle = angle * 1.5f;
				}
			}
			break;
		}

		// The angle is offset by 0.01308997, clamped to [0, 0.2517994], divided by the step and
		// truncated, giving 0..15; e.g. a lob shot with angleKick 1.5 gives 0.1122 − 0.0131 =
		// 0.0991, which is 6 steps.
		return (int)(Max(0f, Min(0.2517994f, angle - 0.01308997f)) / 0.016362462f);
	}

	void Start_team()
	{
		// When nTime is 3, m_nRestart is set to 1 and the formation numbers are swapped.
		if ( g_play.nTime == 3)
		{
			m_nRestart			= 1;
			m_team_[0].nFormation	= 0;
			m_team_[1].nFormation	= 1;
		}
		else
		{
			m_team_[0].nFormation	= 1;
			m_team_[1].nFormation	= 0;
		}

		InitTeam( ref m_team_[0], ref m_formation_[0], g_.nTeam_[0], 0 );
		InitTeam( ref m_team_[1], ref m_formation_[1], g_.nTeam_[1], 1 );

		// Each team is compared against the other, so the argument order is reversed in the second
		// call.
		SetWearColor( ref m_team_[0], ref m_team_[1], g_.nTeam_[0], g_.nTeam_[1], 0 );
		SetWearColor( ref m_team_[1], ref m_team_[0], g_.nTeam_[1], g_.nTeam_[0], 1 );
	}

	void Update_team()
	{
		for (int n = 0; n < 2; n++)
		{
			CalcTeam( ref m_team_[n] );
		}
	}

	/// <summary>
	/// Returns 0 to 3, where a higher value means the two colours are more distinct; the same
	/// colour and brightness give 0, and any pair not listed gives 3.
	/// </summary>
	int GetColorGap( int nColor, int nColor2, int nBrightness, int nBrightness2)
	{
		if (nColor == nColor2)
		{
			if (nBrightness == nBrightness2)
			{
				return 0;
			}
			else
			if (Mathf.Abs(nBrightness - nBrightness2) == 1)
			{
				return 1;
			}
		}
		if (nBrightness == nBrightness2)
		{
			if ((nColor == 3 && nColor2 == 2) || (nColor2 == 3 && nColor == 2))
			{
				return 2;
			}
			if ((nColor == 3 && nColor2 == 4) || (nColor2 == 3 && nColor == 4))
			{
				return 2;
			}
			if ((nColor == 3 && nColor2 == 5) || (nColor2 == 3 && nColor == 5))
			{
				return 2;
			}
			if ((nColor == 5 && nColor2 == 4) || (nColor2 == 5 && nColor == 4))
			{
				return 2;
			}
			if ((nColor == 5 && nColor2 == 7) || (nColor2 == 5 && nColor == 7))
			{
				return 2;
			}
			if (nColor == 0)
			{
				if (nColor2 == 3 || nColor2 == 5 || nColor2 == 7)
				{
					return 1;
				}
			}
			if (nColor2 == 0)
			{
				if (nColor == 3 || nColor == 5 || nColor == 7)
				{
					return 1;
				}
			}
			if (nColor == 1)
			{
				if (nColor2 == 2 || nColor2 == 4 || nColor2 == 6)
				{
					return 1;
				}
			}
			if (nColor2 == 1)
			{
				if (nColor == 2 || nColor == 4 || nColor == 6)
				{
					return 1;
				}
			}
		}
		else
		{
			if (Mathf.Abs(nBrightness - nBrightness2) == 1)
			{
				if (nColor == 0)
				{
					if (nColor2 == 3 || nColor2 == 5 || nColor2 == 7)
					{
						return 1;
					}
				}
				if (nColor2 == 0)
				{
					if (nColor == 3 || nColor == 5 || nColor == 7)
					{
						return 1;
					}
				}
				if (nColor == 1)
				{
					if (nColor2 == 2 || nColor2 == 4 || nColor2 == 6)
					{
						return 2;
					}
				}
				if (nColor2 == 1)
				{
					if (nColor == 2 || nColor == 4 || nColor == 6)
					{
						return 2;
					}
				}
			}
		}
		return 3;
	}

	void SetWearColor( ref TEAM team, ref TEAM team2, int nTeam, int nTeam2, int n )
	{
		team.param.bHome = false;
		team.param.bHomeGk = false;
		// The home side always wears its first kit. The other side keeps its first kit only if
		// that kit differs from the opponent's first kit at least as much as its second kit does;
		// e.g. gaps of 3 and 1 keep the first.
		if (g_.nHome == n)
		{
			team.param.bHome = true;
		}
		else
		{
			int compGap 		= GetColorGap(g_.team_[nTeam].nColor_1,g_.team_[nTeam2].nColor_1, g_.team_[nTeam].nBrightness_1,g_.team_[nTeam2].nBrightness_1);
			int compGap2 		= GetColorGap(g_.team_[nTeam].nColor_2,g_.team_[nTeam2].nColor_1, g_.team_[nTeam].nBrightness_2,g_.team_[nTeam2].nBrightness_1);

			if (compGap >= compGap2)
			{
				team.param.bHome = true;
			}
		}

		// The goalkeeper gets bHomeGk only when its first colour's gap to the opponent's first kit
		// is 2 or more.
		if (GetColorGap(g_.team_[nTeam].nColorGk_1,g_.team_[nTeam2].nColor_1, g_.team_[nTeam].nBrightnessGk_1,g_.team_[nTeam2].nBrightness_1) > 1)
		{
			team.param.bHomeGk = true;
		}
	}

	void InitTeam( ref TEAM team, ref FORMATION formation, int nTeam, int n )
	{
		// Base

		if (n == 0)
		{
			team.param.nTeam 				= 0;
			team.param.nFormation 			= 0;
			SetFormation( ref formation, g_.team_[nTeam].nFormation, n );
		}
		else
		{
			team.param.nTeam 				= 1;
			team.param.nFormation 			= 0;
			SetFormation( ref formation, g_.team_[nTeam].nFormation, n );
		}

		// Draw

		team.n 							= n;

		{
			// -1 means no kicker player is assigned yet.
			team.nKickerPlayer				= -1;
		}
	}
}
