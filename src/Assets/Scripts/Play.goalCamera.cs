/*
 * Handles the ball meeting a goal frame (posts, crossbar and the faces of the goal box), estimates
 * ball travel distance, detects a ball passed between two opposing players, and drives the match
 * camera. For goal 1 the ball is mirrored (x and y negated) on entry and restored on exit, so all
 * goal geometry is computed in goal 0's frame. Each goal keeps its own state in ball.nInGoal_,
 * which selects the wall the ball is deflected from. ChangeCamera records the old view and a
 * timing window, and SetCameraPos blends from that old view toward the newly computed one with
 * GetSinMovePos.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Play : MonoBehaviour {
	/// <summary>
	/// Within the goal-0 frame, pos.z is height, and y grows from the goal line (y = height/2)
	/// toward the back face (y = height/2 + heightGoal). Post and crossbar hits are resolved first,
	/// then the step from posOld to ball.pos is tested against five goal faces, and finally any
	/// wall deflection is applied.
	/// </summary>
	void CollideGoal(ref BALL ball, int n, Vector3 posOld) {
		bool bSuc = false;
		// The mirroring here and the matching block at the end must stay in step, because ball is
		// passed by ref. posOld is a by-value copy, so negating it only affects the local plane
		// tests.
		if (n == 1) {
			posOld.x *= -1;
			posOld.y *= -1;
			ball.pos.x *= -1;
			ball.pos.y *= -1;
			ball.vec.x *= -1;
			ball.vec.y *= -1;
		}
		// Goal geometry is only tested near the goal centre, within 0.75 goal widths; with
		// widthGoal 8 that radius is 6.
		if (GetLength(GetGoalPos(0), ball.pos) < g_ct.widthGoal / 2 * 1.5f) {
			// Posts sit 0.06 outside each edge of the mouth, which matches the 0.06 pole radius
			// used by IsHitGoalPost. The crossbar is tried only when neither post was hit.
			if (IsHitGoalPost(ref ball, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2 - 0.06f, 0.06f)) ||
				IsHitGoalPost(ref ball, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2 + 0.06f, 0.06f))) {
				if (!m_bVirtual) {
					// Virtual runs leave m_nBallCollide untouched, so predicted trajectories do
					// not trigger collide feedback.
					m_nBallCollide = 4;
				}
				bSuc = true;
            }
			else if (IsHitCrossBar(ref ball, GetGoalPos(0) + new Vector2(-g_ct.lengthGoal - 0.06f, 0.06f))) {
				if (!m_bVirtual) {
					m_nBallCollide = 4;
				}
				bSuc = true;
			}
			// Each quad is one face of the goal box, tested against this step's segment. If
			// several faces are crossed in one step, the last one tested sets nInGoal_. The first
			// quad is the goal-line plane, bounded by the posts and crossbar height.
			Vector3 pos0, pos1, pos2, pos3;
			Vector3 posStart = posOld;
			Vector3 posEnd = ball.pos;
			pos0 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
			pos1 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
			pos2 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2, 0);
			pos3 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2, 0);
			if (IsThroughPlane(ref pos0, ref pos1, ref pos2, ref pos3, ref posStart, ref posEnd)) {
				// The fire effect plays only on a fresh entry (state was 0) with nKick already 0.
				// Its position is un-mirrored so it shows at the real goal.
				if (ball.nInGoal_[n] == 0 && ball.nKick == 0) {
					m_posBallFire = ball.pos;
					if (n == 1) {
						m_posBallFire.x *= -1;
						m_posBallFire.y *= -1;
					}
					StartCoroutine("coShowBallFire");
				}
				ball.nInGoal_[n] = 1;
				// The scorer is taken from the last toucher every time the goal-line plane is
				// crossed.
				m_nScoreTeam = m_nLastBallTouch;
				m_nScorePlayer = m_nLastBallTouchPlayer;
			}
			// This quad is the face at x = +widthGoal/2. States 2 to 5 also clear nKick.
			pos0 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, g_ct.lengthGoal);
			pos1 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
			pos2 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2, 0);
			pos3 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, 0);
			if (IsThroughPlane(ref pos0, ref pos1, ref pos2, ref pos3, ref posStart, ref posEnd)) {
				ball.nInGoal_[n] = 2;
				ball.nKick = 0;
			}
			pos0 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
			pos1 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, g_ct.lengthGoal);
			pos2 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, 0);
			pos3 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2, 0);
			if (IsThroughPlane(ref pos0, ref pos1, ref pos2, ref pos3, ref posStart, ref posEnd)) {
				ball.nInGoal_[n] = 3;
				ball.nKick = 0;
			}
			pos0 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, g_ct.lengthGoal);
			pos1 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, g_ct.lengthGoal);
			pos2 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, 0);
			pos3 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, 0);
			if (IsThroughPlane(ref pos0, ref pos1, ref pos2, ref pos3, ref posStart, ref posEnd)) {
				ball.nInGoal_[n] = 4;
				ball.nKick = 0;
			}
			pos0 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, g_ct.lengthGoal);
			pos1 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2 + g_ct.heightGoal, g_ct.lengthGoal);
			pos2 = new Vector3(-g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
			pos3 = new Vector3(g_ct.widthGoal / 2, g_ct.height / 2, g_ct.lengthGoal);
			if (IsThroughPlane(ref pos0, ref pos1, ref pos2, ref pos3, ref posStart, ref posEnd)) {
				ball.nInGoal_[n] = 5;
				ball.nKick = 0;
			}
		}
		// PI/2 serves as a "no wall" marker, and the deflection below runs only when fAngleWall
		// differs from it.
		float fAngleWall = Mathf.PI / 2;
		// In state 1, falling back below the goal line clears the state. Otherwise the ball's
		// region picks the wall. Past the back face and outside a post, the angles to two corners
		// are averaged. Past the back face only, the back wall is used. Outside a post, that side
		// wall is used. Inside the box, no wall applies.
		if (ball.nInGoal_[n] == 1) {	// 2D
			if (ball.pos.y < g_ct.height / 2) {
				ball.nInGoal_[n] = 0;
			} else {
				if (ball.pos.y > g_ct.height / 2 + g_ct.heightGoal && ball.pos.x < -g_ct.widthGoal / 2) {
					fAngleWall = (GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, 0))) + 
						GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, g_ct.lengthGoal)))) / 2;
				}
				else if (ball.pos.y > g_ct.height / 2 + g_ct.heightGoal && ball.pos.x > g_ct.widthGoal / 2) {
					fAngleWall = (GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, g_ct.lengthGoal))) + 
						GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, 0)))) / 2;
				}
				else if (ball.pos.y > g_ct.height / 2 + g_ct.heightGoal) {
					fAngleWall = (GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, 0))) +
						GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, 0)))) / 2;
				}
				else if (ball.pos.x < -g_ct.widthGoal / 2) {
					fAngleWall = (GetCalcAngle(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, 0))) + 
						GetCalcAngle(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, g_ct.lengthGoal)))) / 2;
				}
				else if (ball.pos.x > g_ct.widthGoal / 2) {
					fAngleWall = (GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, 0))) +
						GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, g_ct.lengthGoal)))) / 2;
				}
				else {
					fAngleWall = Mathf.PI / 2;
				}
				// The first wall contact of a kicked ball in state 1 clears nKick and plays the
				// fire effect at the un-mirrored position.
				if (fAngleWall != Mathf.PI / 2 && ball.nKick != 0) {
					ball.nKick = 0;
					m_posBallFire = ball.pos;
					if (n == 1) {
						m_posBallFire.x *= -1;
						m_posBallFire.y *= -1;
					}
					StartCoroutine("coShowBallFire");
				}
			}
		}
		// In states 2 to 5, the state is cleared once the ball leaves the box limits listed in the
		// condition. Otherwise the wall angle comes from the averaged corner angles on the
		// opposite side.
		if (ball.nInGoal_[n] == 2) {	// 3D	right
			if (ball.pos.x > g_ct.widthGoal / 2 || ball.pos.y < g_ct.height / 2 || ball.pos.y > g_ct.height / 2 + g_ct.heightGoal || ball.pos.z > g_ct.lengthGoal) {
				ball.nInGoal_[n] = 0;
			} else {
				fAngleWall = (GetCalcAngle(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, 0))) + 
					GetCalcAngle(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, g_ct.lengthGoal)))) / 2;
			}
		}
		if (ball.nInGoal_[n] == 3) {	// 3D 	left
			if (ball.pos.x < -g_ct.widthGoal / 2 || ball.pos.y < g_ct.height / 2 || ball.pos.y > g_ct.height / 2 + g_ct.heightGoal || ball.pos.z > g_ct.lengthGoal) {
				ball.nInGoal_[n] = 0;
			} else {
				fAngleWall = (GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, 0))) + 
					GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, g_ct.lengthGoal)))) / 2;
			}
		}
		if (ball.nInGoal_[n] == 4) {	// 3D 	bottom
			if (ball.pos.y > g_ct.height / 2 + g_ct.heightGoal || ball.pos.x < -g_ct.widthGoal / 2 || ball.pos.x > g_ct.widthGoal / 2 || ball.pos.z > g_ct.lengthGoal) {
				ball.nInGoal_[n] = 0;
			} else {
				fAngleWall = (GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(g_ct.widthGoal / 2, g_ct.lengthGoal * 2))) + 
					GetCalcAngle2(GetAngle(ball.pos, GetGoalPos(0) + new Vector2(-g_ct.widthGoal / 2, g_ct.lengthGoal * 2)))) / 2;
			}
		}
		// State 5 sets no wall angle, so only the height adjustment after the deflection affects
		// it.
		if (ball.nInGoal_[n] == 5) {	// 3D 	roof
			if (ball.pos.z > g_ct.lengthGoal || ball.pos.x < -g_ct.widthGoal / 2 || ball.pos.x > g_ct.widthGoal / 2 || ball.pos.y < g_ct.height / 2 || ball.pos.y > g_ct.height / 2 + g_ct.heightGoal) {
				ball.nInGoal_[n] = 0;
			}
		}
		// The heading is split into a component along fAngleBall (the cosine) and one
		// perpendicular to it (the sine). Worked example: speed 1 at 60°, state 1. The
		// perpendicular part is 0.866×0.9 = 0.779 and the along part is 0.5×0.85 = 0.425, giving a
		// new speed of about 0.888.
		if (ball.nInGoal_[n] != 0 && fAngleWall != Mathf.PI / 2) {
			float fAngleBall = GetCalcAngle(fAngleWall + Mathf.PI);
			float fAngle = GetCalcAngle(GetAngle(ball.vec));
			float fAngleToBall = GetCalcAngle(fAngleBall - fAngle);
			if (Mathf.Abs(fAngleToBall) < Mathf.PI / 2) {
				Vector2 unitOut = GetUnitVector(fAngleBall - Mathf.PI / 2) * ball.speed * Mathf.Sin(fAngleToBall) * 0.9f;
				Vector2 unitIn;
				if (ball.nInGoal_[n] == 1) {
					unitIn = GetUnitVector(fAngleBall) * ball.speed * Mathf.Cos(fAngleToBall) * 0.85f;
				}
				else {
					unitIn = GetUnitVector(fAngleBall) * ball.speed * Mathf.Cos(fAngleToBall) * 0.75f;
				}
				ball.vec = GetUnitVector(GetAngle(unitOut + unitIn));
				ball.speed = GetLength(unitOut + unitIn);
				// When the along part almost vanishes, the heading is taken from -unitIn instead
				// of from the near-tangent sum.
				if (GetLength(unitIn) < 0.000625f) {
					ball.vec = GetUnitVector(GetAngle(-unitIn));
				}
				// At or below crossbar height, jump grows by speedBallFall divided by max(1, 4 −
				// d), where d is y minus the back-face y. A ball 2 short of the back face gives a
				// divisor of 6, and one at least 3 past it gets the full amount.
				if (ball.pos.z <= g_ct.lengthGoal) {
				    ball.jump += g_base.speedBallFall / Mathf.Max(1, 4 - (ball.pos.y - (g_ct.height / 2 + g_ct.heightGoal)));
				}
			} else {
				// Here the components are recombined without scaling, so the heading is re-derived
				// and speed only gains a small fixed amount.
				Vector2 v1 = GetUnitVector(fAngleBall - Mathf.PI / 2) * ball.speed * Mathf.Sin(fAngleToBall);
				Vector2 v0 = GetUnitVector(fAngleBall) * ball.speed * Mathf.Cos(fAngleToBall);
				ball.vec = GetUnitVector(GetAngle(v1 + v0));
				ball.speed += 4.6875e-05f;
			}
		}
		// Above crossbar height, jump drops more strongly the closer the ball is to the bar; a
		// ball 1 above it gets speedBallFall/3.
		if (ball.nInGoal_[n] != 0 && ball.pos.z > g_ct.lengthGoal) {
			ball.jump -= g_base.speedBallFall / Mathf.Max(1, 4 - (ball.pos.z - g_ct.lengthGoal));
		}

		// A post or crossbar hit halves the speed, clears the kick and, in mode 0, re-blends the
		// camera over 2500 to the stored look for the current angle.
		if (bSuc) {
			ball.speed *= 0.5f;
			ball.nKick = 0;
			if (m_nMode == 0) {
				if (g_.nLookAngle == 1) {
					ChangeCamera(g_.nLookL, g_.nLookAngle, 2500);
				} else {
					ChangeCamera(g_.nLookV, g_.nLookAngle, 2500);
				}
			}
		}
		if (n == 1) {
			posOld.x *= -1;
			posOld.y *= -1;
			ball.pos.x *= -1;
			ball.pos.y *= -1;
			ball.vec.x *= -1;
			ball.vec.y *= -1;
		}
	}

	/// <summary>
	/// This is the distance covered after index steps when speed falls by sd each step, summed as
	/// an arithmetic series. With s0 = 1, sd = 0.1 and index = 5, it gives (1 + 0.5)×5/2 = 3.75. If
	/// the ball stops before index steps, the full stopping distance is returned. A zero sd is
	/// replaced by a default built from g_base.
	/// </summary>
	float GetLengthBallMove(int index, float s0, float sd) {
		if (sd == 0) {
			sd = g_base.speedBallDownAir / 4000 + g_base.speedBallDownGrass / 2 / 2;
		}
		if (s0 / sd < index) {
			return GetLengthBallMove(s0, sd);
		}
		return (s0 + (s0 - index * sd)) * index / 2;
	}
	/// <summary>
	/// This is the full stopping distance, s0 × (steps to stop) / 2; with s0 = 1 and sd = 0.1 it is
	/// 1×10/2 = 5.
	/// </summary>
	float GetLengthBallMove(float s0, float sd) {
		if (sd == 0) {
			sd = g_base.speedBallDownAir / 4000 + g_base.speedBallDownGrass / 2 / 2;
		}
		return s0 * (s0 / sd) / 2;
	}

	/// <summary>
	/// A post is a vertical pole of radius 0.06, accepted while −(lengthGoal+0.06) &lt; z &lt;
	/// lengthGoal+0.06.
	/// </summary>
	bool IsHitGoalPost(ref BALL ball, Vector2 pos) {
		return IsHitPole(ref ball, pos, g_ct.lengthGoal + 0.06f, 0.06f);
	}
	/// <summary>
	/// The ball is rotated so the horizontal crossbar becomes a vertical pole for IsHitPole. x
	/// becomes −z and z becomes x, and vertical speed (jump) is swapped with the x part of the
	/// velocity. The rotation is undone only on a hit, so a miss leaves ball unchanged.
	/// </summary>
	bool IsHitCrossBar(ref BALL ball, Vector2 pos) {
		BALL ballX = new BALL();
		ballX.pos.x = -ball.pos.z;
		ballX.pos.y = ball.pos.y;
		ballX.pos.z = ball.pos.x;
		ballX.vec.x = -ball.jump / ball.speed;
		ballX.vec.y = ball.vec.y;
		ballX.jump = ball.vec.x * ball.speed;
		ballX.speed = ball.speed;
		bool bSuc = IsHitPole(ref ballX, pos, g_ct.widthGoal / 2 + 0.06f, 0.06f);
		if (bSuc) {
			ball.pos.x = ballX.pos.z;
			ball.pos.y = ballX.pos.y;
			ball.pos.z = -ballX.pos.x;
			ball.vec.x = ballX.jump / ballX.speed;
			ball.vec.y = ballX.vec.y;
			ball.jump = -ballX.vec.x * ballX.speed;
			ball.speed = ballX.speed;
		}
		return bSuc;
	}
	/// <summary>
	/// This is a 2D test in x/y; fBallEnd is the contact distance, pole radius plus ball radius.
	/// The ball's line is crossed with a segment through the pole, perpendicular to travel and
	/// fBallEnd long each way. It counts as a hit if the end of this step lies within contact
	/// distance, or if the crossing lies within this step's travel. On a hit, the ball is moved
	/// along its line by fLengthX from the crossing, and its heading is mirrored about the tangent
	/// fAngle2. Speed is left unchanged.
	/// </summary>
	bool IsHitPole(ref BALL ball, Vector2 pos, float length, float radius) {
		float fBallEnd = radius + g_base.fBallSize / 2;
		Vector2 vecB2A;
		vecB2A.x = -ball.vec.y;
		vecB2A.y = ball.vec.x;
		Vector2 posCross;
		if (-length < ball.pos.z && ball.pos.z < +length) {
			if (GetCrossPoint(out posCross, ball.pos, (Vector2)ball.pos + ball.vec * 10, pos + vecB2A * fBallEnd, pos - vecB2A * fBallEnd)) {
				if (GetLength((Vector2)ball.pos + ball.vec * ball.speed, pos) < fBallEnd || 
					(GetLength(ball.pos, posCross) < ball.speed && GetLength((Vector2)ball.pos + ball.vec * ball.speed, posCross) < ball.speed)) {
					float fLengthX = Mathf.Sqrt(Pow2(fBallEnd) + Pow2(GetLength(pos, posCross)));
					Vector2 posX1, posX2;
					posX1.x = posCross.x + fLengthX * ball.vec.x;
					posX1.y = posCross.y + fLengthX * ball.vec.y;
					posX2.x = posCross.x - fLengthX * ball.vec.x;
					posX2.y = posCross.y - fLengthX * ball.vec.y;
					float fAngle, fAngle2;
					float fAngleBall = GetAngle(ball.vec);
					// This picks which of the two candidate points on either side of the crossing
					// becomes the new position, by comparing each direction with the ball heading.
					if (Mathf.Abs(GetCalcAngle(fAngleBall - GetAngle(posX2 ,posX1))) < Mathf.Abs(GetCalcAngle(fAngleBall - GetAngle(posX1, posX2)))) {
						posX1 = posX2;
					}
					fAngle2 = GetCalcAngle(GetAngle(pos, ball.pos) + Mathf.PI / 2);
					fAngle = GetCalcAngle(fAngle2 - (GetAngle(ball.vec) - fAngle2));
					vecB2A = GetUnitVector(fAngle);
					ball.vec.x = vecB2A.x;
					ball.vec.y = vecB2A.y;
					ball.pos.x = posX1.x;
					ball.pos.y = posX1.y;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// This runs only for a moving kicked ball last touched by team 0. The pair loop below links
	/// two team-1 players through nPosition when the ball's recent path crosses the line between
	/// them. Once linked, a player within 1 to 3 of the ball, by GetLength against the pair, is
	/// knocked off.
	/// </summary>
	void CheckThroughBall() {
		if (m_ball.nKick == 0) {
			return;
		}
		if (m_ball.speed == 0) {
			return;

		}
		if (m_nLastBallTouch != 0) {
			return;
		}
		if (m_timeThroughBallBegin != 0) {
			for (int i = 0; i < m_nPlayerCount2_[1]; ++i) {
				if (m_player_[1, i].nPosition == -1) {
					continue;
				}
				if (m_player_[1, i].bStateSub_[4]) {
					continue;
				}
				float f = GetLength(m_ball.pos, m_player_[1, i].pos, m_player_[1, m_player_[1, i].nPosition].pos);
				if (1 < f && f < 3) {
					// angleLeanMove set to this value marks a player already knocked. Resetting
					// nPosition to −1 also unlinks them from later checks.
					if (m_player_[1, i].angleLeanMove != 0.0032724924f) {
						// The effect and sound repeat only for a new ball position, so several
						// players knocked in one frame trigger them once.
						if (m_posThroughBall != (Vector2)m_ball.pos) {
							m_posThroughBall = m_ball.pos;
							m_posBallFire = m_ball.pos;
							StartCoroutine("coShowBallFire");
							SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Explosives-IntoTheLilt", 3 / 4.0f);
						}
						m_player_[1, i].jump = m_player_[1, i].param.jump1 / 2;
						m_player_[1, i].timeSliding = 0;
						m_player_[1, i].vecLean = GetUnitVector(GetAngle(m_player_[1, i].pos - m_ball.pos));
						m_player_[1, i].angleLeanMove = 0.0032724924f;
						m_player_[1, i].nPosition = -1;
					}
					if (m_timeThroughBall == 0) {
						m_timeThroughBall = m_time;
						StartCoroutine("coShowThroughText");
					}
				}
			}
		}
		for (int i = 0; i < m_nPlayerCount2_[1]; ++i) {
			// Together with the i >= j skip, each unordered pair is visited once. The path tested
			// is the last 2 velocity units, and only while the ball is below 1.25.
			for (int j = 1; j < m_nPlayerCount2_[1]; ++j) {
				if (i >= j) {
					continue;
				}
				Vector2 pos;
				if (GetCrossPoint(out pos, m_player_[1, i].pos, m_player_[1, j].pos, (Vector2)m_ball.pos - m_ball.vec * 2, m_ball.pos) && m_ball.pos.z < 1.25f && m_ball.speed != 0) {
				        float h0 = GetLength(m_player_[1, i].pos, m_ballSv.pos, m_ball.pos);
				        float h1 = GetLength(m_player_[1, j].pos, m_ballSv.pos, m_ball.pos);
				        // The first crossing starts the timer and stores the larger of the two
				        // path distances. Later crossings relink players closer than that, and
				        // shrink the stored value.
				        if (m_timeThroughBallBegin == 0) {
					        m_timeThroughBallBegin = m_time;
					        m_player_[1, i].nPosition = j;
					        m_player_[1, j].nPosition = i;
					        m_lengthThroughBall = Max(h0, h1);
				        } else {
					        if (m_lengthThroughBall > h0) {
						        m_player_[1, i].nPosition = j;
					        }
					        if (m_lengthThroughBall > h1) {
						        m_player_[1, j].nPosition = i;
					        }
					        m_lengthThroughBall = Min(m_lengthThroughBall, Max(h0, h1));
				        }
				}
			}
		}
	}

	/// <summary>
	/// The look index space puts V views at nLookV + 4. The active button shows txtLook and the
	/// inactive one txtLookBk; labels are 1-based. Sprites 0 to 3 of guiPlay style the two buttons
	/// for each mode. SetCameraPos then places the camera at once.
	/// </summary>
	void Start_camera() {
		g_.bLookAngle = false;
		if (g_.nLookAngle == 1) {
			m_nLook = g_.nLookL;
			GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().text = "" + (g_.nLookL + 1);
			GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().text = "" + (g_.nLookL + 1);
			GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().text = "" + (g_.nLookV + 1);
			GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().text = "" + (g_.nLookV + 1);
			GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().enabled = true;
			GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().enabled = false;
			GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().enabled = false;
			GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().enabled = true;
			Sprite[] sprites = Resources.LoadAll<Sprite>("guiPlay");
			GameObject.Find("cvsRT/btnLookL").GetComponent<Image>().sprite = sprites[0];
			GameObject.Find("cvsRT/btnLookV").GetComponent<Image>().sprite = sprites[3];
		} else if (g_.nLookAngle == 0) {
			m_nLook = g_.nLookV;
			m_nLook += 4;
			GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().text = "" + (g_.nLookL + 1);
			GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().text = "" + (g_.nLookL + 1);
			GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().text = "" + (g_.nLookV + 1);
			GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().text = "" + (g_.nLookV + 1);
			GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().enabled = false;
			GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().enabled = true;
			GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().enabled = true;
			GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().enabled = false;
			Sprite[] sprites = Resources.LoadAll<Sprite>("guiPlay");
			GameObject.Find("cvsRT/btnLookV").GetComponent<Image>().sprite = sprites[2];
			GameObject.Find("cvsRT/btnLookL").GetComponent<Image>().sprite = sprites[1];
		}
		SetCameraPos();
	}
	void Update_camera() {
		// Game positions use z as height, so y and z are swapped for Unity. The position applied
		// is the one from the previous SetCameraPos call.
		Vector3 posCamera = new Vector3(m_posCamera.x, m_posCamera.z, m_posCamera.y);
		m_cameraMain.transform.position = posCamera;
		if (m_nLastBallTouch != 0) {
			m_bKicking = false;
		}
		if (m_bKickingSv != m_bKicking) {
			m_bKickingSv = m_bKicking;
		}
		if (m_nSelSv != m_team_[0].nSel) {
			m_nSelSv = m_team_[0].nSel;
			ChangeCamera(m_nLook, g_.nLookAngle, 1500);
		}
		if (m_nLastBallTouchSv != m_nLastBallTouch) {
			m_nLastBallTouchSv = m_nLastBallTouch;
			ChangeCamera(m_nLook, g_.nLookAngle, 1500);
		}
		SetCameraPos();
		// The goal view uses two thresholds: it turns on when the predicted stop point is within
		// margin 7.5, and off only when the ball leaves margin 17.5. This stops flicker at the
		// edge.
		if (m_nMode == 0) {
			if (m_bLookGoal) {
				if (!IsPenaltyArea(0, m_ball.pos, 17.5f)) {
					m_bLookGoal = false;
					ChangeCamera(m_nLook, g_.nLookAngle, 1500);
				}
			} else {
				if (IsArea(0, m_ball.pos)) {
					Vector2 posBall = GetBallStopPos(ref m_ball);
					if (IsPenaltyArea(0, posBall, 7.5f)) {
						m_bLookGoal = true;
						ChangeCamera(m_nLook, g_.nLookAngle, 1500);
					}
				}
			}
		} else {
			m_bLookGoal = false;
		}
		// On the frame of a team-1 touch after a kick (with operation 0, no click, the selected
		// player in state 43, and mode 0), selection moves to the team-0 player nearest a point 5
		// beyond the opponent's move target toward goal 0.
		if (m_timeLastBallTouch == m_time && g_.nOperation == 0 && m_ball.nKick > 0 && m_nClicking == 0 && 
			m_player_[0, m_team_[0].nSel].nState == 43 && m_nLastBallTouch != 0 && m_nMode == 0) {
			int n;
			Vector2 posPass = GetUnitVector(GetAngle(m_player_[1, m_team_[1].nSel].posMoveTo, GetGoalPos(0)));
			n = GetNearPlayer(ref m_team_[0], ref m_player_, m_player_[1, m_team_[1].nSel].posMoveTo + posPass * 5, 9999);
			if (n != -1 && m_team_[0].nSel != n) {
				m_player_[0, m_team_[0].nSel].nState = 0;
				m_team_[0].nSel = n;
			}
		}
	}

	void ChangeCamera(int nLook, int nLookAngle, int nTime) {
		ChangeCamera(nLook, nLookAngle, nTime, false);
	}
	/// <summary>
	/// When b is true, in stadium 4 or a portrait screen, the listed modes force angle 0. The blend
	/// starts at m_time + max(0, nTime − 4000) and ends at m_time + nTime. For example, 2500 blends
	/// from now, while 5000 holds the old view for 1000 and then blends over 4000.
	/// </summary>
	void ChangeCamera(int nLook, int nLookAngle, int nTime, bool b) {
		if (nLookAngle == 1) {
			if (g_.nStadium == 4 || Screen.width < Screen.height) {
				if (b) {
					switch (m_nMode) {
					case 5:
					case 6:
					case 7:
					case 8:
					case 15:
					case 16:
					case 17:
					case 18: 
					case 19:
					case 20:
						nLookAngle = 0;
						break;
					}
				}
			}
		}
		m_nLookOld = m_nLook;
		m_nLookAngleOld = g_.nLookAngle;
		m_nLook = nLook;
		g_.nLookAngle = nLookAngle;
		m_timeLook = m_time + Max(0, nTime - 4000);
		m_timeLookEnd = m_time + nTime;
		m_posCameraOld = m_posCamera;
		m_posCameraOldTo = m_posCameraTo;
		m_timeCamera = m_time + Max(0, nTime - 4000);
		m_timeCameraEnd = m_time + nTime;
	}
	void SetCameraPos() {
		bool ui = false;
		if (m_nMode != 0) {
			switch (m_nMode) {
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
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
				ui = true;
				break;
			}
		}
		// The goal becomes the target only while the goal view is on and team 0 was not the last
		// toucher; otherwise the selected player's x/y is used.
		Vector3 posTarget;
		if (m_nLastBallTouch != 0 && m_bLookGoal) {
			posTarget = GetGoalPos(0);
		} else {
			posTarget = (Vector2)m_player_[0, m_team_[0].nSel].pos;
		}
		Vector3 posBall;
		switch (m_nMode) {
		default: 
			posBall = m_ball.pos; 
			break;
		}
		// A true bLookAngle forces angle 1 for the new view.
		GetCameraPos(ref m_posCamera, ref m_posCameraTo, m_nLook, g_.bLookAngle ? 1 : g_.nLookAngle, posTarget, posBall);
		// The old look is recomputed against the current target, so it follows play. It is held
		// before m_timeLook and then blended. The fraction is 1 − remaining/duration; 1000 left of
		// 2500 gives 0.6.
		if (m_time < m_timeLookEnd) {
			Vector3 pcv2a = new Vector3();
			Vector3 pcv2at = new Vector3();
			GetCameraPos(ref pcv2a, ref pcv2at, m_nLookOld, m_nLookAngleOld, posTarget, posBall);
			if (m_time < m_timeLook) {
				m_posCamera = pcv2a;
				m_posCameraTo = pcv2at;
			} else {
				m_posCamera = GetSinMovePos(ref pcv2a, ref m_posCamera, 1 - (float)(m_timeLookEnd - m_time) / (m_timeLookEnd - m_timeLook));
				m_posCameraTo = GetSinMovePos(ref pcv2at, ref m_posCameraTo, 1 - (float)(m_timeLookEnd - m_time) / (m_timeLookEnd - m_timeLook));
			}
		}
		// A second blend starts from the stored positions of the last ChangeCamera call, over the
		// same window.
		if (m_time < m_timeCamera) {
			m_posCamera = m_posCameraOld;
			m_posCameraTo = m_posCameraOldTo;
		} else if (m_time < m_timeCameraEnd) {
			m_posCamera = GetSinMovePos(ref m_posCameraOld, ref m_posCamera, 1 - (float)(m_timeCameraEnd - m_time) / (m_timeCameraEnd - m_timeCamera));
			m_posCameraTo = GetSinMovePos(ref m_posCameraOldTo, ref m_posCameraTo, 1 - (float)(m_timeCameraEnd - m_time) / (m_timeCameraEnd - m_timeCamera));
		}
	}
}
