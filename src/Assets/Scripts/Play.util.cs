/*
 * Helpers for the Play match logic: offside and formation choices based on the ball, zone tests on
 * a pitch centred at the origin, 2D and 3D geometry and easing, digit sprites chosen by UV offset,
 * screen-space tap tests, match-start setup and a daily top-three score list. The zone tests read
 * the field size in g_ct, and the offside and formation code also read the shared ball position
 * m_ball.pos. GetGoalPos puts team 0's target at +y and team 1's at -y. The segment-through-quad
 * test is built on the triangle ray test, which is built on Det.
 */
using UnityEngine;

public partial class Play : MonoBehaviour {

#region 汎用関数
    
    /// <summary>
    /// Passing -1 as the excluded player excludes nobody, because no loop index is ever -1.
    /// </summary>
    void CalcTeam( ref TEAM team )
    {
		team.fOffsideLine = GetOffsideLine( team.n, -1 );
	}

	//味方n陣のオフサイドライン
	float GetOffsideLine( int n, int nPlayer )
	{
		// Team 0 keeps the largest y and team 1 the smallest y, both starting from 0, so the
		// result never lies in the team's own half. For example, team 0 players at y = -5, 3 and
		// 10 with the ball at 8 give 10; with the ball at 12 they give 12.
		int i;
		float fOffsideLine = 0.0f;

		// The loop stops one short of the player count, so the last slot of team n is never
		// considered.
		for( i=0 ; i<m_nPlayerCount2_[ n ]-1 ; i++ ) {
			// nPlayer lets a caller leave one player out of the line.
			if( nPlayer == i ) {
				continue;
			}
			Vector2 vecPlayer = m_player_[ n, i ].pos;
			if( n == 0 && vecPlayer.y < 0.0f || ( n == 1 && vecPlayer.y > 0.0f ) ) {	//陣地内
				continue;
			}

			//敵ゴールに近ければそちらを返す。GKは選手に含めない
			if( (  n == 0 && vecPlayer.y > fOffsideLine ) || ( n != 0 && vecPlayer.y < fOffsideLine ) ) {
				fOffsideLine = vecPlayer.y;
			}
		}

		//ボールがどの選手よりもゴールに近ければボールの位置
		if( ( n == 0 && m_ball.pos.y > fOffsideLine ) || ( n != 0 && m_ball.pos.y < fOffsideLine ) ) {
			fOffsideLine = m_ball.pos.y;
		}

		return fOffsideLine;
	}

	/// <summary>
	/// Same result as GetGoalPos: team 0 gets the +y goal line centre and any other value gets -y.
	/// </summary>
	Vector2 GetGoalPos_org( int n )
	{
		if( n == 0 ) {
			return new Vector2( 0.0f, g_ct.height / 2.0f );
		}
		return new Vector2( 0.0f, -g_ct.height / 2.0f );
	}

	Vector2 GetGoalPos_dribbled( int n )
	{
		if( n == 0 ) {
			return new Vector2( 0.0f, g_ct.height / 2.0f );
		}
		return new Vector2( 0.0f, -g_ct.height / 2.0f );
	}

	//味方チーム用：敵ゴールの座標を返す
	Vector2 GetGoalPos( int n )
	{
		if( n == 0 ) {
			return new Vector2( 0.0f, g_ct.height / 2.0f );
		}
		return new Vector2( 0.0f, -g_ct.height / 2.0f );
	}

	//攻撃フォーメーションと守備フォーメーションの切り替え
	bool ChangeOfenceState( int n, bool bOfence )
	{
		// The side thresholds are ±22/70 of the field width, so a width of 70 gives ±22. A ball
		// between them keeps formation 1 in the five-a-side branches.
		if( bOfence ) {	//ボール保持

			// Exactly five players uses this table. Any other count uses the two-option branch
			// below.
			if( m_nPlayerCount2_[ n ] == 5 ) {	//5人戦のフォーメーション

				if( IsArea( n, m_ball.pos ) ) {	//ゴールに近い
					m_team_[ n ].nFormation = 1;
					if( m_ball.pos.x < -22.0f * g_ct.width / 70.0f ) {		//左サイド
						if( m_team_[ n ].nSel == 1 ) {
							m_team_[ n ].nFormation = 12;
						}
						else if( m_team_[ n ].nSel == 3 ) {
							m_team_[ n ].nFormation = 13;
						}
					}
					else if( m_ball.pos.x > 22.0f * g_ct.width / 70.0f ) {	//右サイド
						if( m_team_[ n ].nSel == 2 ) {
							m_team_[ n ].nFormation = 6;
						}
						else if( m_team_[ n ].nSel == 3 ) {
							m_team_[ n ].nFormation = 7;
						}
					}

				}
				else {	//ゴールに遠い
					m_team_[ n ].nFormation = 1;
					if( m_ball.pos.x < -22.0f * g_ct.width / 70.0f ) {		//左サイド
						if( m_team_[ n ].nSel == 0 ) {
							m_team_[ n ].nFormation = 15;
						}
						else if( m_team_[ n ].nSel == 1 ) {
							m_team_[ n ].nFormation = 14;
						}
					}
					else if( m_ball.pos.x > 22.0f * g_ct.width / 70.0f ) {	//右サイド
						if( m_team_[ n ].nSel == 0 ) {
							m_team_[ n ].nFormation = 9;
						}
						else if( m_team_[ n ].nSel == 2 ) {
							m_team_[ n ].nFormation = 8;
						}
					}
					else if( IsDefendingThird( Inv( n ), m_ball.pos ) ) {
						if( m_ball.pos.x < 0.0f ) {
							m_team_[ n ].nFormation = 16;
						}
						else {
							m_team_[ n ].nFormation = 10;
						}
					}
				}
			}
			else {	//6人以上戦のフォーメーション

				// With six or more players and the ball central, nFormation is not written, so the
				// previous formation stays in place.
				if( m_ball.pos.x < -22.0f * g_ct.width / 70.0f ) {	//左サイド
					m_team_[ n ].nFormation = 2;
				}
				else if( m_ball.pos.x > 22.0f * g_ct.width / 70.0f ) {	//右サイド
					m_team_[ n ].nFormation = 3;
				}

			}
		}
		else {	//ボール非保持
			// Without the ball, the defending-zone test uses team n's own side, so the formation
			// changes only near the team's own goal.
			if( IsDefendingThird( n, m_ball.pos ) ) {
				if( m_ball.pos.x < 0.0f ) {
					m_team_[ n ].nFormation = 18;
				}
				else {
					m_team_[ n ].nFormation = 19;
				}
			}
			else {
				m_team_[ n ].nFormation = 0;
			}
		}

		// The formation is always updated first. The return value depends only on m_nMode: modes 1
		// to 23 and 25 to 29 give false, and every other value, including 0 and 24, gives true.
		switch( m_nMode ) {
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 21:
		case 22:
		case 23:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
			return false;
		default:
			break;
		}

		return true;
	}

	bool IsArea( int n, Vector2 pos )	//ゴール寄りかどうか
	{
		// y = 0 counts as neither side, so both teams get false for it.
		if( n == 0 ) {
			if( pos.y > 0.0f ) {
				return true;
			}
		}
		else if( pos.y < 0.0f ) {
				return true;
		}

		return false;
	}

	bool IsFieldArea( Vector2 pos )
	{
		// The inequalities are strict, so a point exactly on a touchline or goal line is outside
		// the field.
		if( ( pos.x > -g_ct.width / 2.0f ) && ( pos.x < g_ct.width / 2.0f )
		 && ( pos.y > -g_ct.height / 2.0f ) && ( pos.y < g_ct.height / 2.0f )
		) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// fAdjust widens the box by fAdjust/2 on each side and pushes its inner edge fAdjust further
	/// toward the centre. The goal line limit is never extended. For example, widthPenaltyArea 40
	/// and fAdjust 2 accept x in (-21, 21).
	/// </summary>
	bool IsPenaltyArea( int n,  Vector2 pos, float fAdjust )
	{
		if( n == 0 ) {
			if( ( -g_ct.widthPenaltyArea / 2.0f - fAdjust / 2.0f < pos.x ) && ( pos.x < g_ct.widthPenaltyArea / 2.0f + fAdjust / 2.0f )
			 && ( g_ct.height / 2.0f - g_ct.heightPenaltyArea - fAdjust < pos.y ) && ( pos.y < g_ct.height / 2.0f )
			) {
				return true;
			}
		}
		else {
			if( ( -g_ct.widthPenaltyArea / 2.0f - fAdjust / 2.0f < pos.x ) && ( pos.x < g_ct.widthPenaltyArea / 2.0f + fAdjust / 2.0f )
			 && ( - ( g_ct.height / 2.0f - g_ct.heightPenaltyArea ) + fAdjust > pos.y ) && ( pos.y > -g_ct.height / 2.0f )
			) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same shape test as IsPenaltyArea, but with the goal-area width and depth.
	/// </summary>
	bool IsGoalArea( int n,  Vector2 pos, float fAdjust )
	{
		if( n == 0 ) {
			if( ( -g_ct.widthGoalArea / 2.0f - fAdjust / 2.0f < pos.x ) && ( pos.x < g_ct.widthGoalArea / 2.0f + fAdjust / 2.0f )
			 && ( g_ct.height / 2.0f - g_ct.heightGoalArea - fAdjust< pos.y ) && ( pos.y < g_ct.height / 2.0f )
			) {
				return true;
			}
		}
		else {
			if( ( -g_ct.widthGoalArea / 2.0f - fAdjust / 2.0f < pos.x ) && ( pos.x < g_ct.widthGoalArea / 2.0f + fAdjust / 2.0f )
			 && ( - ( g_ct.height / 2.0f - g_ct.heightGoalArea ) + fAdjust > pos.y ) && ( pos.y > -g_ct.height / 2.0f )
			) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The zone depth is 27 scaled by 1 - (1 - height/104)/2, measured from the goal line and
	/// clamped so the boundary never crosses halfway. For height 104 the boundary is y = 25. For
	/// height 52 it is 26 - 20.25 = 5.75.
	/// </summary>
	bool IsDefendingThird( int n, Vector2 pos )
	{
		if( n == 0 ) {
			if( Max( 0.0f, g_ct.height / 2.0f - ( 22.5f + 4.5f ) * ( 1.0f - ( 1.0f - g_ct.height / 104.0f ) / 2.0f ) ) < pos.y ) {
				return true;
			}
		}
		else if( -Max( 0.0f, g_ct.height / 2.0f - ( 22.5f + 4.5f ) * ( 1.0f - ( 1.0f - g_ct.height / 104.0f ) / 2.0f ) ) > pos.y ) {
				return true;
		}

		return false;
	}


	//0と1の反転
	int Inv( int n )
	{
		// Maps 0 to 1 and 1 to 0. Other inputs also fold into 0 or 1.
		return ( n + 1 ) % 2;
	}

	int Min( int n1, int n2 )
	{
		if( n1 < n2 ) {
			return n1;
		}
		return n2;
	}

	int Max( int n1, int n2 )
	{
		if( n1 > n2 ) {
			return n1;
		}
		return n2;
	}

	float Min( float f1, float f2 )
	{
		if( f1 < f2 ) {
			return f1;
		}
		return f2;
	}

	float Max( float f1, float f2 )
	{
		if( f1 > f2 ) {
			return f1;
		}
		return f2;
	}

	//角度から単位ベクトル
	Vector2 GetUnitVector( float angle )
	{
		Vector2 vec;
		vec.x = Mathf.Cos( angle );
		vec.y = Mathf.Sin( angle );
		return vec;
	}

	/// <summary>
	/// angleXY is the heading in the x-y plane and angleXZ is the elevation toward +z. The result
	/// always has length 1.
	/// </summary>
	Vector3 GetUnitVector( float angleXY, float angleXZ )
	{
		Vector3 vec;
		vec.x = Mathf.Cos( angleXZ ) * Mathf.Cos( angleXY );
		vec.y = Mathf.Cos( angleXZ ) * Mathf.Sin( angleXY );
		vec.z = Mathf.Sin( angleXZ );
		return vec;
	}

	/// <summary>
	/// Atan2 gives radians in [-π, π], measured from +x.
	/// </summary>
	float GetAngle( Vector2 point )
	{
		return Mathf.Atan2( point.y, point.x );
	}

	float GetAngle( Vector2 center, Vector2 point )
	{
		return Mathf.Atan2( point.y - center.y, point.x - center.x );
	}

	float GetLength( Vector2 v )
	{
		return Mathf.Pow( ( v.x * v.x + v.y * v.y ), 0.5f );
	}

	float GetLength( Vector3 v )
	{
		return Mathf.Pow( ( v.x * v.x + v.y * v.y + v.z * v.z ), 0.5f );
	}

	float GetLength( Vector2 p1, Vector2 p2 )
	{
		return Mathf.Pow( ( p2.x - p1.x ) * ( p2.x - p1.x ) + ( p2.y - p1.y ) * ( p2.y - p1.y ), 0.5f );
	}

	float GetLength( Vector3 p1, Vector3 p2 )
	{
		return Mathf.Pow( ( p2.x - p1.x ) * ( p2.x - p1.x ) + ( p2.y - p1.y ) * ( p2.y - p1.y ) + ( p2.z - p1.z ) * ( p2.z - p1.z ), 0.5f );
	}

	//選手・ボールとフィールドの点の距離（高さは見ない）
	float GetLength( Vector3 p1, Vector2 p2 )
	{
		return GetLength( ( Vector2 )p1, p2 );
	}

	float GetLength( Vector2 p1, Vector3 p2 )
	{
		return GetLength( p1, ( Vector2 )p2 );
	}

	//pos0をpos1とpos2を結ぶ直線に対する垂線を下ろした座標pos/pos_と、その距離を求める。‘pos1’と‘pos2’が同じ座標ではダメ
	float GetLength( out Vector2 pos, Vector2 pos0, Vector2 pos1, Vector2 pos2, bool bScope )
	{
		//pos1とpos2の二点より直線式ax+by+c=0を求める
		float a = pos2.y - pos1.y;
		float b = pos1.x - pos2.x;
		float c = -( a * pos1.x + b * pos1.y );	//c0

		//法線ベクトルを求める
		float d = Mathf.Sqrt( Pow2( pos2.x - pos1.x ) + Pow2( pos2.y - pos1.y ) );
		if( d == 0.0f ) {
			pos = pos1;
			return 9999.0f;
		}
		// vec is the unit normal. Its dot product with (a, b) equals -d, so the next check can
		// only trigger when d is zero.
		Vector2 vec = new Vector2( -( pos2.y - pos1.y ) / d, ( pos2.x - pos1.x ) / d );

		if( a * vec.x + b * vec.y == 0.0f ) {
			pos = pos1;
			return 9999.0f;
		}

		//法線に沿った指定点pos0とax+by+c（直線式）の交点posを求める
		float t;
		// t is the signed distance along the normal from pos0 to the line.
		t = -( a * pos0.x + b * pos0.y + c ) / ( a * vec.x + b * vec.y );	//t0
		pos.x = pos0.x + t * vec.x;
		pos.y = pos0.y + t * vec.y;

		//posがpos1とpos2の線分からはみ出たら端の座標に固定する（GetLengthの返りが指定点pos0と線分の距離）
		if( bScope ) {
			if( ( GetLength( pos1, pos2 ) < GetLength( pos1, pos ) ) || ( GetLength( pos1, pos2 ) < GetLength( pos, pos2 ) ) ) {
				if( GetLength( pos1, pos ) < GetLength( pos, pos2 ) ) {
					pos = pos1;
				}
				else {
					pos = pos2;
				}
			}
		}

		return GetLength( pos0, pos );
	}

	//点Pから点A、Bを通る直線までの距離
	float GetLength( Vector2 posP, Vector2 posA, Vector2 posB )
	{
		// Unbounded line distance |ax+by+c|/√(a²+b²). For A (0,0), B (10,0) and P (3,4) this is
		// |40/10| = 4. Equal A and B return 0.
		float a = posA.y - posB.y;
		float b = posB.x - posA.x;
		float c = - b * posA.y + - a * posA.x;	//c0

		float n3 = Mathf.Sqrt( Pow2( a ) + Pow2( b ) );	//ｎ３
		if( n3 == 0.0f ) {
			return 0.0f;
		}
		float len = Mathf.Abs( ( a * posP.x + b * posP.y + c ) / n3 );	//L
		return len;
	}

	float Pow2( float f )
	{
		return f * f;
	}

	//-PI～PIの範囲に抑える
	float GetCalcAngle( float angle )
	{
		// Adds or removes one full turn per step until the angle is in [-π, π). For example, 3π/2
		// becomes -π/2.
		for( ; angle < -Mathf.PI ; angle += 2.0f * Mathf.PI ) {
		}

		for( ; angle >= Mathf.PI ; angle -= 2.0f * Mathf.PI ) {
		}

		return angle;
	}


	//０～２PIの範囲に抑える
	float GetCalcAngle2( float angle )
	{
		// Same stepping as GetCalcAngle, but the range is [0, 2π).
		for( ; angle < 0.0f ; angle += 2.0f * Mathf.PI ) {
		}

		for( ; angle >= 2.0f * Mathf.PI; angle -= 2.0f * Mathf.PI ) {
		}

		return angle;
	}

	Quaternion Quaternion_Translation( float f1, float f2, float f3 )
	{
		// Builds a quaternion with w = 0 that holds the vector (f1, f2, f3).
		return new Quaternion( f1, f2, f3, 0.0f );
	}

	/// <summary>
	/// 2つの線分から交点を求める。※交差していなければfalseを返す。
	/// </summary>
	/// <param name="pos">交点のVector2</param>
	/// <param name="pos11">始点１のVector2</param>
	/// <param name="pos12">終点１のVector2</param>
	/// <param name="pos21">始点２のVector2</param>
	/// <param name="pos22">終点２のVector2</param>
	/// <returns>交点の有無</returns>
	bool GetCrossPoint( out Vector2 pos, Vector2 pos11, Vector2 pos12, Vector2 pos21, Vector2 pos22 )
	{
		// s is the position along segment 1 and t the position along segment 2, both in 0..1.
		// Endpoints are inclusive, so touching segments count. For (0,0)-(2,2) against
		// (0,2)-(2,0), k = -8 and s = t = 0.5, which gives (1,1).
		Vector2 d1 = pos11 - pos21;
		Vector2 d2 = pos12 - pos11;
		Vector2 d3 = pos22 - pos21;
		float k = d2.x * d3.y - d2.y * d3.x;
		// Parallel segments (k = 0) and zero-length segments return false with pos at (0,0).
		if( pos11 != pos12 && pos21 != pos22 && k != 0.0f ) {
			float s = ( d1.y * d3.x - d1.x * d3.y ) / k;
			float t = ( d1.y * d2.x - d1.x * d2.y ) / k;
			if( s >= 0.0f && s <= 1.0f && t >= 0.0f && t <= 1.0f ) {
				pos.x = d2.x * s + pos11.x;
				pos.y = d2.y * s + pos11.y;
				return true;
			}
		}
		pos.x = 0.0f;
		pos.y = 0.0f;
		return false;
	}

	//指定地点と現在地までの移動
	Vector3 GetSinMovePos( ref Vector3 posStart, ref Vector3 posEnd, float fRatio )
	{
		// Ease-in-out: fRatio 0, 0.5 and 1 map to 0, 0.5 and 1, with a slow start and a slow
		// finish.
		float fTemp = ( Mathf.Sin( Mathf.PI * ( -1.0f / 2.0f + fRatio ) ) + 1.0f ) / 2.0f;
		return posStart + ( posEnd - posStart ) * fTemp;
	}

	//指定地点と現在地までの移動
	Vector3 GetSinMovePos2( ref Vector3 posStart, ref Vector3 posEnd, float fRatio )
	{
		// fRatio 0 already gives the midpoint (0.5). fRatio 1 gives posEnd and -1 gives posStart.
		float fTemp = ( Mathf.Sin( Mathf.PI * fRatio / 2.0f ) + 1.0f ) / 2.0f;
		return posStart + ( posEnd - posStart ) * fTemp;
	}

	float GetSinMovePos( float fStart, float fEnd, int timeStart, int timeEnd )
	{
		// Ease-out over m_time: start 0, end 100, times 0 to 1000 and m_time 500 give 100·sin(π/4)
		// ≈ 70.7. After timeEnd, or with timeEnd 0, it returns fEnd.
		if( m_time > timeEnd || timeEnd == 0 ) {
			return fEnd;
		}
		float fR;
		float fRatio = ( float )( m_time - timeStart ) / ( float )( timeEnd - timeStart );
		fR = Mathf.Sin( Mathf.PI / 2.0f * fRatio );

		return fStart + ( fEnd - fStart ) * fR;
	}

	float GetSinMovePos2( float fStart, float fEnd, int timeStart, int timeEnd )
	{
		// Time.time is converted to whole milliseconds, so timeStart and timeEnd must use the same
		// millisecond scale.
		int timeLocal = ( int )( Time.time * 1000.0f );

		if( timeLocal > timeEnd || timeEnd == 0 ) {
			return fEnd;
		}
		float fR;
		float fRatio = ( float )( timeLocal - timeStart ) / ( float )( timeEnd - timeStart );
		fR = Mathf.Sin( Mathf.PI / 2.0f * fRatio );
		return fStart + ( fEnd - fStart ) * fR;
	}

	Vector3 IntersectRayPlane2( Ray ray, Plane plane )
	{
		// Uses Unity's plane form normal·p + distance = 0 and solves it for the distance along the
		// ray.
		float dis = ( -plane.distance - Vector3.Dot(plane.normal, ray.origin) ) / Vector3.Dot(plane.normal, ray.direction);
		return ray.origin + dis * ray.direction;
	}

	float Det( Vector3 a, Vector3 b, Vector3 c )
	{
		// Scalar triple product of a, b and c, which is the 3×3 determinant used in the
		// Cramer's-rule solve below.
		return a.x * b.y * c.z + a.y * b.z * c.x + a.z * b.x * c.y - a.x * b.z * c.y - a.y * b.x * c.z - a.z * b.y * c.x;
	}

	//ワールド座標の三角形とRay（視線）との交点座標を求める
	bool IntersectRayPlane( out Vector3 pos, Ray ray, Vector3 v0, Vector3 v1, Vector3 v2 )
	{
		pos = new Vector3();

		Vector3 e0, e1;
		e0 = v1 - v0;
		e1 = v2 - v0;
		// Solves v0 + u·e0 + v·e1 = origin + t·direction by Cramer's rule. Only delta > 0 is
		// accepted, so the triangle's winding decides which face can be hit.
		float delta = Det( e0, e1, -ray.direction );
		if( delta > 0.0f ) {
			float dTemp = Det( ray.origin - v0, e1, -ray.direction ) / delta;
			if( 0.0f <= dTemp && dTemp <= 1.0f ) {
				float dTemp1 = Det( e0, ray.origin - v0, -ray.direction ) / delta;
				if( 0.0f <= dTemp1 && dTemp + dTemp1 <= 1.0f ) {
					// t is used whatever its sign, so the point may lie behind the ray origin.
					float t = Det( e0, e1, ray.origin - v0 ) / delta;
					pos = ray.origin + ray.direction * t;
					return true;
				}
			}
		}

		return false;
	}
			
	//線分ABが指定の面を通過したか
	bool IsThroughPlane( ref Vector3 pos1, ref Vector3 pos2, ref Vector3 pos3, ref Vector3 pos4, ref Vector3 pos11, ref Vector3 pos22 )
	{
		Vector3 posDraw;
		Vector3 vec;

			Plane plane;
			plane = new Plane();
			// The quad pos1 to pos4 is treated as two triangles, (1,2,3) and (1,3,4), on the plane
			// through the first three points.
			plane.Set3Points( pos1, pos2, pos3 );
			// If both segment ends are on the same side, the segment cannot cross the plane.
			if( plane.SameSide( pos11, pos22 ) ) {
				return false;
			}

			vec = ( pos22 - pos11 );
			vec.Normalize();

			// Because the ends straddle the plane, any hit along this ray lies between pos11 and
			// pos22. The hit point itself is discarded.
			Ray ray = new Ray( pos11, vec );

			if( IntersectRayPlane( out posDraw, ray, pos1, pos2, pos3 ) ) {
				return true;
			}

			if( IntersectRayPlane( out posDraw, ray, pos1, pos3, pos4 ) ) {
				return true;
			}
			
		return false;
	}
#endregion

#region テキストUV設定
	void SetTextureUv( ref GameObject oj, Vector2 size, Vector2 pos )
	{
		MeshFilter mf = oj.gameObject.GetComponent<MeshFilter>();
		Vector2[] uv = new Vector2[ 4 ];

		// UVs are written in the order bottom-left, top-right, bottom-right, top-left. The mesh
		// needs four vertices in that same order.
		uv[ 0 ] = new Vector2( pos.x, pos.y );
		uv[ 1 ] = new Vector2( pos.x + size.x, pos.y + size.y );
		uv[ 2 ] = new Vector2( pos.x + size.x, pos.y );
		uv[ 3 ] = new Vector2( pos.x, pos.y + size.y );
		mf.mesh.uv = uv;
	}

	void SetTextureNo( ref GameObject oj, int n )
	{
		// Each digit is a 32×32 cell in a 1024-wide atlas, and cell n starts at u = n/32. For
		// example, 3 starts at 0.09375.
		SetTextureUv( ref oj, new Vector2( 32.0f / 1024.0f, 32.0f / 1024.0f ), new Vector2( 32.0f / 1024.0f * n, 0.126f ) );
	}

	void SetTextureNo2( ref GameObject oj, int n )
	{
		// Uses the cells 10 places further along the same row.
		SetTextureUv( ref oj, new Vector2( 32.0f / 1024.0f, 32.0f / 1024.0f ), new Vector2( 32.0f / 1024.0f * ( n + 10 ), 0.126f ) );
	}

	void SetTextureNo( ref GameObject oj10, ref GameObject oj01, int n )
	{
		if( n < 0 ) {
			n = 0;
		}
		if( n > 99 ) {
			n = 99;
		}

		// Clamped to 0 to 99. The tens object always shows, so 5 appears as 0 and 5, while 47
		// appears as 4 and 7.
		SetTextureUv( ref oj10, new Vector2( 32.0f / 1024.0f, 32.0f / 1024.0f ), new Vector2( 32.0f / 1024.0f * ( n / 10 ), 0.126f ) );
		SetTextureUv( ref oj01, new Vector2( 32.0f / 1024.0f, 32.0f / 1024.0f ), new Vector2( 32.0f / 1024.0f * ( n % 10 ), 0.126f ) );

	}

	//１桁と２桁を切り替えて得点や時間をセット
	void SetTextureNo( ref GameObject oj, ref GameObject oj10, ref GameObject oj01, int n )
	{
		if( n < 0 ) {
			n = 0;
		}
		if( n > 99 ) {
			n = 99;
		}

		// Below 10, only the single-digit object is visible. Otherwise the two-digit pair is
		// shown.
		if( n < 10 ) {
			SetTextureUv( ref oj, new Vector2( 32.0f / 1024.0f, 32.0f / 1024.0f ), new Vector2( 32.0f / 1024.0f * ( n ), 0.126f ) );
			oj.renderer.enabled = true;
			oj10.renderer.enabled = false;
			oj01.renderer.enabled = false;
		}
		else {
			SetTextureUv( ref oj10, new Vector2( 32.0f / 1024.0f, 32.0f / 1024.0f ), new Vector2( 32.0f / 1024.0f * ( n / 10 ), 0.126f ) );
			SetTextureUv( ref oj01, new Vector2( 32.0f / 1024.0f, 32.0f / 1024.0f ), new Vector2( 32.0f / 1024.0f * ( n % 10 ), 0.126f ) );
			oj.renderer.enabled = false;
			oj10.renderer.enabled = true;
			oj01.renderer.enabled = true;
		}

	}
#endregion

#region ボタン操作
	bool IsTapButton( ref GameObject oj, Vector2 pos, bool bTop )
	{
		// Converts the object's world position to pixels with one world unit equal to the screen
		// height and the origin at screen centre. For H 1000, W 1600, x 0.1 and scale 0.2 the
		// range is 800 to 1000. bTop removes the upper limit.
		if( pos.x > Screen.height * ( oj.transform.position.x + 0.5f * ( float )Screen.width / ( float )Screen.height ) - Screen.height * oj.transform.localScale.x / 2.0f
		 && pos.x < Screen.height * ( oj.transform.position.x + 0.5f * ( float )Screen.width / ( float )Screen.height ) + Screen.height * oj.transform.localScale.x / 2.0f
		 && pos.y > Screen.height * ( oj.transform.position.y + 0.5f ) - Screen.height * oj.transform.localScale.y / 2.0f
		 && ( bTop || pos.y < Screen.height * ( oj.transform.position.y + 0.5f ) + Screen.height * oj.transform.localScale.y / 2.0f )
		) {
			return true;
		}
		return false;
	}
#endregion

#region 試合開始
	void Start_mode()
	{
		// Both the current and next modes are set to 15, and the restart and mode-change timers
		// start from m_time.
		m_nMode = 15;
		m_nFoul = 0;
		m_nModeNext = 15;
		m_timeRestart = m_time;
		m_nRestart = 0;
		m_timeChangeMode = m_time;
		m_nAdvantage = -1;

		if( g_play.nTime == 1 ) {
			g_.nPause = 1;
			DrawScore( 5 );

			// The track number alternates per block of 30 points: score 45 gives 30 → 3 → 3 → 4,
			// and score 75 gives 60 → 6 → 0 → 1.
			AudioManager.Instance.PlayBGM( "BoxyKu Future City Loop " + ( g_.nRondoScore / 30 * 30 / 10 % 6 + 1 ) , 1000, 1.0f );
		}
		else if( g_play.nTime == 3 || g_play.nTime == 7 ) {	//フィールドが表示され始める瞬間に動く
			int nStage, nSubStage, nRound;


			// For example, score 250 gives stage 2, sub-stage 8 % 4 = 0 and round 25 % 3 = 1.
			nStage = g_.nRondoScore / 120;
			nSubStage = g_.nRondoScore / 30 % 4;
			nRound = g_.nRondoScore / 10 % 3;

			if( nRound == 0 && g_.nTry == 5 ) {
				StartCoroutine( "coShowStageText" );
			}

			// The four cases that get a finger demonstration below skip the start text. These two
			// if-chains must keep matching conditions.
			if( nStage == 0 && nSubStage == 0 ) {
			}
			else if( nStage == 0 && nSubStage == 2 ) {
			}
			else if( g_.nRondoScore == 30 ) {
			}
			else if( g_.nRunToSpace == 1 && g_.nRondoScore == 180 ) {
			}
			else {
				StartCoroutine( "coShowStartText", false );
			}

			if( nStage == 0 && nSubStage == 0 ) {
				// The coroutine names are built from strings, so methods named with the round
				// number (and a "_" suffix for sub-stage 2) must exist on this behaviour.
				StartCoroutine( "coMoveShotFinger" + ( nRound + 1 ) );
				StartCoroutine( "coDrawFinger" );
			}
			else if( nStage == 0 && nSubStage == 2 ) {
				StartCoroutine( "coMoveShotFinger" + ( nRound + 1 ) + "_" );
				StartCoroutine( "coDrawFinger" );
			}
			else if( g_.nRondoScore == 30 ) {
				StartCoroutine( "coMoveShotFinger4" );
				StartCoroutine( "coDrawFinger" );
			}
			else if( g_.nRunToSpace == 1 && g_.nRondoScore == 180 ) {
				StartCoroutine( "coMoveShotFinger5" );
				StartCoroutine( "coDrawFinger" );
			}
			//2017.1.20 おまけゲーム用広告
			if( g_.nRemoveAds != 1 && g_.nAd1 > 0 && g_.nRondoScore > 120 && g_play.nTime != 7 && g_.secStartInput + g_.nAd1 < (int)Time.realtimeSinceStartup && g_.nAd1 > 0 ) {	//中断時間が過ぎているとき
				// Below score 240 an ad is always tried. From 240 up it is tried with probability
				// 2/3, since Range(0,3) yields 0, 1 or 2. A coin flip then picks which provider is
				// tried first, falling back to the other.
				if( g_.nRondoScore < 240 || UnityEngine.Random.Range( 0, 3 ) != 0 ) {
					if( UnityEngine.Random.Range( 0, 2 ) != 0 ) {
						if( AppLovin.HasPreloadedInterstitial() ) {
			            	AppLovin.ShowInterstitial();
							AudioManager.Instance.StopBGM( 0 );
						}
		           		else if( UnityEngine.Advertisements.Advertisement.isReady() ) {
							UnityEngine.Advertisements.Advertisement.Show();
							// Pushing secStartInput 30 s ahead postpones the next ad check.
							g_.secStartInput = (int)Time.realtimeSinceStartup + 30;
						}
					}
					else {
						if( UnityEngine.Advertisements.Advertisement.isReady() ) {
							UnityEngine.Advertisements.Advertisement.Show();
							g_.secStartInput = (int)Time.realtimeSinceStartup + 30;
						}
						else if( AppLovin.HasPreloadedInterstitial() ) {
			            	AppLovin.ShowInterstitial();
							AudioManager.Instance.StopBGM( 0 );
		           		}
					}
				}
			}

			m_nLastBallTouch = 0;

			// Setting nTime to 1 means the next call takes the first branch instead of repeating
			// this setup.
			g_play.nTime = 1;
			DrawScore( 0 );
		}
	}
#endregion

#region その他

	void SetTodayRondoScore( int nRondoScore )
	{
		// Keeps the three best distinct scores in descending order. This assumes slots 0 to 2 are
		// already sorted.
		if( g_.nTodayRondoScore_[ 0 ] != nRondoScore
		 && g_.nTodayRondoScore_[ 1 ] != nRondoScore
		 && g_.nTodayRondoScore_[ 2 ] != nRondoScore ) {	//2016.2.23 同じスコアを記入しない
			// A new score only enters through the lowest slot and bubbles upward. For example,
			// [50, 30, 20] plus 40 becomes [50, 40, 30].
			if( g_.nTodayRondoScore_[ 2 ] < nRondoScore ) {
				g_.nTodayRondoScore_[ 2 ] = nRondoScore;
				if( g_.nTodayRondoScore_[ 1 ] < g_.nTodayRondoScore_[ 2 ] ) {
					int nRondoScore2 = g_.nTodayRondoScore_[ 1 ];
					g_.nTodayRondoScore_[ 1 ] = g_.nTodayRondoScore_[ 2 ];
					g_.nTodayRondoScore_[ 2 ] = nRondoScore2;
					if( g_.nTodayRondoScore_[ 0 ] < g_.nTodayRondoScore_[ 1 ] ) {
						nRondoScore2 = g_.nTodayRondoScore_[ 0 ];
						g_.nTodayRondoScore_[ 0 ] = g_.nTodayRondoScore_[ 1 ];
						g_.nTodayRondoScore_[ 1 ] = nRondoScore2;
					}
				}
			}
		}
	}
#endregion
}
