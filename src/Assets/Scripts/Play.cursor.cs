/*
 * Picks each player's animation clip and playback timing so that a kick, dribble, slide or catch
 * lands at the planned ball-touch moment, and places the flat cursor planes that show aim,
 * movement and dribble direction on the pitch. SetAnimMotion resets the player to track 0 through
 * SetAnimTrack, then picks a motion number and a speed factor and writes the begin and end times
 * around timeAnimKick. It reads team, player and ball state shared across the Play class. The
 * cursor methods all lay a plane flat with q0 and turn it about the vertical axis with q.
 * Start_header allocates the match arrays sized from m_nPlayerCount_, and Update_input reads input
 * only while no UI button click is pending.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Play : MonoBehaviour
{
	/// <summary>
	/// Maps a track number to a clip name and plays it on player [n, i]. Numbers with no case, such
	/// as 22 to 24 or 37 and above, play "Run". nAnimTrack keeps the requested number, so a repeat
	/// call with the same number returns early and does not restart the clip.
	/// </summary>
	private void SetAnimTrack(int n, int i, int nTrack)
	{	
		// Track 0 always clears the turn correction and sets playback speed back to 1, even when
		// the clip is already running and the early return below is taken.
		if (nTrack == 0) {
			m_player_[n, i].angleAdjust = 0; m_player_[n, i].speedAdjustTrack = 1;
		}
		if (m_player_[n, i].nAnimTrack == nTrack) return;
		switch (nTrack) {
		case 0: m_sAnimation_[n, i] = "Run"; break;
		case 1: m_sAnimation_[n, i] = "Walk"; break;
		case 2: m_sAnimation_[n, i] = "BackRun"; break;
		case 3: m_sAnimation_[n, i] = "BackWalk"; break;
		case 4: m_sAnimation_[n, i] = "Defence"; break;
		case 5: m_sAnimation_[n, i] = "DefenceR"; break;
		case 6: m_sAnimation_[n, i] = "DefenceL"; break;
		case 7: m_sAnimation_[n, i] = "SideStepR"; break;
		case 8: m_sAnimation_[n, i] = "SideStep"; break;
		case 9: m_sAnimation_[n, i] = "Charged"; break;
		case 10: m_sAnimation_[n, i] = "KickR"; break;
		case 11: m_sAnimation_[n, i] = "SideKickR"; break;
		case 12: m_sAnimation_[n, i] = "OutsideKickR"; break;
		case 13: m_sAnimation_[n, i] = "PushKickR"; break;
		case 14: m_sAnimation_[n, i] = "VolleyKickR"; break;
		case 15: m_sAnimation_[n, i] = "HeadingR"; break;
		case 16: m_sAnimation_[n, i] = "ThrowinR"; break;
		case 17: m_sAnimation_[n, i] = "DribbleR"; break;
		case 18: m_sAnimation_[n, i] = "SideDribbleR"; break;
		case 19: m_sAnimation_[n, i] = "OutsideDribbleR"; break;
		case 20: m_sAnimation_[n, i] = "SlidingR"; break;
		case 21: m_sAnimation_[n, i] = "ShortSlidingR"; break;
		case 25: m_sAnimation_[n, i] = "Kick"; break;
		case 26: m_sAnimation_[n, i] = "SideKick"; break;
		case 27: m_sAnimation_[n, i] = "OutsideKick"; break;
		case 28: m_sAnimation_[n, i] = "PushKick"; break;
		case 29: m_sAnimation_[n, i] = "VolleyKick"; break;
		case 30: m_sAnimation_[n, i] = "Heading"; break;
		case 31: m_sAnimation_[n, i] = "Throwin"; break;
		case 32: m_sAnimation_[n, i] = "Dribble"; break;
		case 33: m_sAnimation_[n, i] = "SideDribble"; break;
		case 34: m_sAnimation_[n, i] = "OutsideDribble"; break;
		case 35: m_sAnimation_[n, i] = "Sliding"; break;
		case 36: m_sAnimation_[n, i] = "ShortSliding"; break;
		default: m_sAnimation_[n, i] = "Run"; break;
		}
		m_meshPlayer_[n, i].animation.Play(m_sAnimation_[n, i]);
		m_player_[n, i].nAnimTrack = nTrack;
	}

	/// <summary>
	/// Chooses player.nAnimMotion and player.speedAdjustTrack so the contact frame (fAnimKickTime,
	/// 0.65 of a cycle) falls where the player reaches the touch point, then derives timeAnimBegin,
	/// timeAnimEnd and a per-time-unit turn (angleAdjust). It does not play the chosen motion
	/// itself; it only plays track 0 at its start.
	/// </summary>
	private void SetAnimMotion(ref TEAM team, ref PLAYER player, int n, int i, float speed, float length, ref TEAM teamVtl, ref PLAYER playerVtl)
	{
		float z0, z1, a0, a1, rate, length0, length1, angle, angle_;
		Vector3 vec, vec_;
		// bStop is true when the current speed is below a fifth of the base run speed.
		bool bStop = (GetLength(player.move) < g_base.speedRun / 5);
		player.nAnimMotion = 0;
		SetAnimTrack(n, i, player.nAnimMotion);
		// The distance covered per animation cycle depends on the state: lengthAnim1 just before a
		// kick at low speed, lengthAnim2 up to run speed, and lengthAnim3 above run speed.
		if (player.nState == 32 && (player.timeAnimKick - m_time) < 500 && 
			GetLength(player.move) < g_base.speedRun * 0.75f) {
			player.lengthAnim = player.param.lengthAnim1;
		}
		else if (speed < g_base.speedRun + 0.0001f) {
			player.lengthAnim = player.param.lengthAnim2;
		}
		else {
			player.lengthAnim = player.param.lengthAnim3;
		}
		angle = 0;
		player.fAnimKickTime = 0.65f;
		switch (player.nState) {
		case 32:
		case 34:
			player.nAnimMotion = 10;
			// In modes 1 to 4 track 16 (ThrowinR) replaces the kick. Otherwise a touch above a
			// quarter of the height with the ball kicked gives HeadingR (15), a touch above minus
			// a quarter gives VolleyKickR (14), and a low, slow, flat ball gives SideKickR (11).
			if (m_nMode == 1 || m_nMode == 2 || m_nMode == 3 || m_nMode == 4) {
				player.nAnimMotion = 16;
			}
			else if (player.vecTouch.z > player.param.height / 4 && m_ball.nKick != 0) {
				player.nAnimMotion = 15;
			}
			else if (player.vecTouch.z > - player.param.height / 4) {
				player.nAnimMotion = 14;
			}
			else if (teamVtl.fBallSpeedNext < player.param.speedShot * 0.9f && 
				teamVtl.fBallJumpNext < 0.005f && player.vecTouch.z < -player.param.height / 4) {
				player.nAnimMotion = 11;
			}
			angle = GetAngle(playerVtl.pos, playerVtl.posKickTo);
			break;
		case 30:
		case 36:
		case 37:
		case 41:
			// For a player with nPosition 3, when the opponents touched the ball last and inside
			// the penalty area or off the field, tracks 22 to 24 are chosen by touch height;
			// otherwise dribble (17) or sliding (21) follows from timeSliding.
			if (player.timeSliding == 0) {
				if (player.nPosition == 3 && m_nLastBallTouch != team.n && team.nCatchAuto != 1) {
					if (IsPenaltyArea(n, player.posMoveTo, 0) || !IsFieldArea(player.posMoveTo)) {
						if (player.vecTouch.z < 0) { player.nAnimMotion = 22; }
						else if (player.vecTouch.z > player.param.height / 3) { player.nAnimMotion = 24; }
						else { player.nAnimMotion = 23; }
					}
					else { player.nAnimMotion = 17; }
				}
				else { player.nAnimMotion = 17; }
			}
			else {
				if (player.nPosition == 3 && m_nLastBallTouch != team.n && team.nCatchAuto != 1) {
					if (IsPenaltyArea(n, player.posMoveTo, 0) || !IsFieldArea(player.posMoveTo)) {
						angle = team.angleJump;
						vec = player.vecTouch;
						vec_.x = vec.x;
						// Rotates the touch vector about the x axis by -angleJump, so the height
						// test uses the frame tilted by the jump angle rather than raw world
						// height.
						vec_.y = vec.x * Mathf.Sin(-angle) + vec.y * Mathf.Cos(-angle);
						vec_.z = vec.z * Mathf.Cos(-angle) - vec.y * Mathf.Sin(-angle);
						if (vec_.z > player.param.height / 3) { player.nAnimMotion = 24; }
						else { player.nAnimMotion = 23; }
					}
					else { player.nAnimMotion = 21; }
				}
				else { player.nAnimMotion = 21; }
			}
			angle = GetAngle(teamVtl.ballNext_[0].vec);
			break;
		}
		// The virtual player's state 18 or 19 overrides any choice above with track 20, or with
		// 23/24 under the same position, last-touch and area test.
		switch (playerVtl.nState) {
		case 18:
		case 19:
			if (player.nPosition == 3 && m_nLastBallTouch != team.n) {
				if (IsPenaltyArea(n, player.posMoveTo, 0) || !IsFieldArea(player.posMoveTo)) {
					angle = team.angleJump;
					vec = player.vecTouch;
					vec_.x = vec.x;
					vec_.y = vec.x * Mathf.Sin(-angle) + vec.y * Mathf.Cos(-angle);
					vec_.z = vec.z * Mathf.Cos(-angle) - vec.y * Mathf.Sin(-angle);
					if (vec_.z > player.param.height / 3) { player.nAnimMotion = 24; }
					else { player.nAnimMotion = 23; }
				}
				else { player.nAnimMotion = 20; }
			}
			else { player.nAnimMotion = 20; }
			break;
		}
		// a0 is the phase offset between the current animation time and the contact point reached
		// after covering length. C# % keeps the dividend's sign, so only values above 0.5 are
		// wrapped. Example: fAnimTime 0.2 and length/lengthAnim 0.3 give (0.2-0.65+0.3) % 1 =
		// -0.15, so z0 = 0.35.
		a0 = (player.fAnimTime - player.fAnimKickTime + length / player.lengthAnim) % 1.0f;
		if (a0 > 0.5f) a0 -= 1.0f;
		z0 = player.fAnimTime - a0;
		// length0 is the speed factor that absorbs that offset over the distance: 1 -
		// a0*lengthAnim/length. With a0 -0.15, lengthAnim 2 and length 3 it is 1.1.
		length0 = (length - a0 * player.lengthAnim) / length;
		// a1, z1 and length1 repeat the same calculation half a cycle later, giving the second
		// contact option.
		a1 = (player.fAnimTime - player.fAnimKickTime + 0.5f + length / player.lengthAnim) % 1.0f;
		if (a1 > 0.5f) a1 -= 1.0f;
		z1 = player.fAnimTime - a1;
		length1 = (length - a1 * player.lengthAnim) / length;
		// angle_ is the target direction relative to the virtual player's move direction. Its sign
		// and the 30 and 45 degree limits below choose which of the two contact options to use.
		angle_ = GetCalcAngle(angle - GetAngle(playerVtl.move));
		switch (player.nAnimMotion) {
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
			// Beyond 30 degrees either way the side is forced; inside that range the option whose
			// factor is nearer 1 wins. Taking the second option adds ANIM_LEFT_COUNT. The later
			// switch treats 25 to 30 and 31 like 10 to 15 and 16, so those are the counterparts.
			if (angle_ < -0.5235988f || (player.nAnimMotion == 10 && angle_ < 0) || 
				(player.nAnimMotion == 14 && angle_ < 0) || (player.nAnimMotion == 23 && angle_ > 0) || 
				(player.nAnimMotion == 24 && angle_ > 0) || player.nAnimMotion == 16) {
				rate = length0; a0 = z0;
			}
			else if (angle_ > 0.5235988f || (player.nAnimMotion == 10 && angle_ > 0) || 
				(player.nAnimMotion == 14 && angle_ > 0) || (player.nAnimMotion == 23 && angle_ < 0) || 
				(player.nAnimMotion == 24 && angle_ < 0)) {
				rate = length1; a0 = z1;
				player.nAnimMotion += ANIM_LEFT_COUNT;
			}
			else {
				// In the near-straight case SideKickR (11) becomes PushKickR (12) unless the touch
				// lies clearly to the chosen side of the body.
				if (Mathf.Abs(1.0f - length0) < Mathf.Abs(1.0f - length1)) {
					if (player.nAnimMotion == 11 && player.vecTouch.x > -0.2f) { player.nAnimMotion = 12; }
					rate = length0; a0 = z0;
				}
				else {
					if (player.nAnimMotion == 11 && player.vecTouch.x < 0.2f) { player.nAnimMotion = 12; }
					rate = length1; a0 = z1;
					player.nAnimMotion += ANIM_LEFT_COUNT;
				}
			}
			break;
		case 17:
		case 18:
		case 19:
			// For dribbles the touch's x offset beyond ±0.3 fixes the option. A turn beyond 45
			// degrees picks SideDribble (18) or OutsideDribble (19), and the two swap roles for
			// the second option.
			if (player.vecTouch.x < -0.3f) {
				if (angle_ < -0.7853982f) { player.nAnimMotion = 18; } //SideDribble
				else if (angle_ > 0.7853982f) { player.nAnimMotion = 19; } //OutsideDribble
				rate = length0; a0 = z0;
			}
			else if (player.vecTouch.x > 0.3f) {
				if (angle_ < -0.7853982f) { player.nAnimMotion = 19; } //OutsideDribble
				else if (angle_ > 0.7853982f) { player.nAnimMotion = 18; } //SideDribble
				rate = length1; a0 = z1;
				player.nAnimMotion += ANIM_LEFT_COUNT;
			}
			else {
				if (Mathf.Abs(1.0f - length0) < Mathf.Abs(1.0f - length1)) {
					if (angle_ < -0.7853982f) { player.nAnimMotion = 18; } //SideDribble
					else if (angle_ > 0.7853982f) { player.nAnimMotion = 19; } //OutsideDribble
					rate = length0; a0 = z0;
				}
				else {
					if (angle_ < -0.7853982f) { player.nAnimMotion = 19; } //OutsideDribble
					else if (angle_ > 0.7853982f) { player.nAnimMotion = 18; } //SideDribble
					rate = length1; a0 = z1;
					player.nAnimMotion += ANIM_LEFT_COUNT;
				}
			}
			break;
		case 20:
		case 21:
			if (player.vecTouch.x < -0.25f) {
				rate = length0; a0 = z0;
			}
			else if (player.vecTouch.x > 0.25f) {
				rate = length1; a0 = z1;
				player.nAnimMotion += ANIM_LEFT_COUNT;
			}
			else {
				if (Mathf.Abs(1.0f - length0) < Mathf.Abs(1.0f - length1)) {
					rate = length0; a0 = z0;
				}
				else {
					rate = length1; a0 = z1;
					player.nAnimMotion += ANIM_LEFT_COUNT;
				}
			}
			break;
		case 22:
		case 23:
		case 24:
			// Tracks 22 to 24 pick the option by which side of the ball's path the player stands
			// on.
			if (GetCalcAngle(GetAngle(teamVtl.ball.pos, playerVtl.pos) - GetAngle(teamVtl.ball.vec)) > 0) {
				rate = length0; a0 = z0;
			}
			else {
				rate = length1; a0 = z1;
				player.nAnimMotion += ANIM_LEFT_COUNT;
			}
			break;
		default:
			// Motions with no contact keep normal playback speed, and the phase is left as it is.
			rate = 1.0f;
			break;
		}
		switch (player.nAnimMotion) {
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
			// A factor outside 0.75 to 1.25 would visibly distort the motion, so speed stays 1 and
			// the phase jumps straight to the aligned point (z0 or z1). Example: rate 1.4 sets
			// fAnimTime to a0. Tracks 16 and 31 allow 0.5 to 1.5.
			if (rate < 0.75f || 1.25f < rate) {
				player.speedAdjustTrack = 1.0f; player.fAnimTime = a0;
			}
			else {
				player.speedAdjustTrack = rate;
			}
			break;
		case 16:
		case 31:
			if (rate < 0.5f || 1.5f < rate) {
				player.speedAdjustTrack = 1.0f; player.fAnimTime = a0;
			}
			else {
				player.speedAdjustTrack = rate;
			}
			break;
		default:
			player.speedAdjustTrack = rate;
			break;
		}
		// Converts the cycle lengths to time: before contact it uses
		// lengthAnim*fAnimKickTime/speedAdjustTrack/speed, floored at 1 so the divisions below
		// never see zero. Speed is floored at 0.0025. Example: lengthAnim 2, factor 1 and speed
		// 0.01 give 130 before and 2*0.35/0.01 = 70 after.
		player.timeAnimBegin = player.timeAnimKick - (int)(Max(1, player.lengthAnim * player.fAnimKickTime / player.speedAdjustTrack / Max(0.0025f, GetLength(playerVtl.move))));
		player.timeAnimEnd = player.timeAnimKick + (int)(player.lengthAnim * (1.0f - player.fAnimKickTime) / Max(0.0025f, GetLength(playerVtl.move)));
		switch (player.nState) {
		case 32:
		case 34:
			angle = GetAngle(playerVtl.pos, playerVtl.posKickTo);
			if (bStop) angle_ = GetAngle(player.pos, playerVtl.pos);
			else angle_ = GetAngle(player.move);
			// Spreads the turn from the current facing to the kick direction over the lead-in,
			// using 1/1.5 of the per-time-unit share.
			player.angleAdjust = GetCalcAngle(GetAngle(playerVtl.vec) - angle) / (player.timeAnimKick - player.timeAnimBegin) / 1.5f;
			// When the touch is behind the body (y < -0.1) or the kick direction is more than
			// 157.5 degrees from the movement, kick-type tracks are swapped for PushKickR (13) or
			// PushKick (28) and the turn is dropped.
			if (player.vecTouch.y < -0.1f || Mathf.Abs(GetCalcAngle(angle - angle_)) > 180 * Mathf.Deg2Rad * 0.875f) {
				switch (player.nAnimMotion) {
				case 28: break;
				case 10: case 11: case 12: case 14:
					player.angleAdjust = 0; player.nAnimMotion = 13; break;
				case 25: case 26: case 27: case 29:
					player.angleAdjust = 0; player.nAnimMotion = 28; break;
				}
			}
			break;
		case 30:
		case 36:
		case 37:
		case 41:
			angle = GetAngle(teamVtl.ballNext_[0].vec);
			player.angleAdjust = GetCalcAngle(GetAngle(playerVtl.vec) - angle) / (player.timeAnimKick - player.timeAnimBegin) / 2.5f;
			break;
		}
	}

	/// <summary>
	/// Places the aim arrow at the cursor, turned to point along the line from the selected player
	/// to the cursor.
	/// </summary>
	private void DrawCursorArrow(int n)
	{
		// q0 lays the plane flat on the ground. q yaws it about the vertical axis, converting the
		// radian angle minus a quarter turn to degrees.
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));
		Quaternion q = Quaternion.AngleAxis((-GetAngle(m_player_[n, m_team_[n].nSel].pos, m_posCursor) - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));

		m_planeCursorArrow.transform.position = new Vector3(m_posCursor.x, 0.05f, m_posCursor.y);
		m_planeCursorArrow.transform.rotation = q * q0;
	}
	
	/// <summary>
	/// Places the move arrow along the player-to-cursor line at a quarter of the cursor distance,
	/// clamped to 0.5 to 5, and raised to 0.5 above the ground.
	/// </summary>
	private void DrawCursorMove_(int n)
	{
		float angle;
		Vector2 unitVec, posCursor_;
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));

		angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_posCursor);
		unitVec = GetUnitVector(angle);
		
		posCursor_ = (Vector2)m_player_[n, m_team_[n].nSel].pos + unitVec * (Min(5, Max(0.5f, GetLength(m_player_[n, m_team_[n].nSel].pos, m_posCursor) / 4.0f)));
		
		Quaternion q = Quaternion.AngleAxis((-angle - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));

		m_planeCursorMove.transform.position = new Vector3(posCursor_.x, 0.5f, posCursor_.y);
		m_planeCursorMove.transform.rotation = q * q0;
	}

	/// <summary>
	/// Places the move arrow at a fixed 1.5 from the selected player toward the cursor.
	/// </summary>
	private void DrawCursorMove__(int n)
	{
		float angle;
		Vector2 unitVec, posCursor_;
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));

		angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_posCursor);
		unitVec = GetUnitVector(angle);
		
		posCursor_ = (Vector2)m_player_[n, m_team_[n].nSel].pos + unitVec * 1.5f;
		
		Quaternion q = Quaternion.AngleAxis((-angle - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));

		m_planeCursorMove.transform.position = new Vector3(posCursor_.x, 0.05f, posCursor_.y);
		m_planeCursorMove.transform.rotation = q * q0;
	}

	/// <summary>
	/// Draws a move arrow of two planes: a head and a shaft stretched to reach it.
	/// </summary>
	private void DrawCursorMove(int n)
	{
		float angle, length, length_;
		Vector2 unitVec, posCursor_;
		Vector2 posCursor = m_posCursor;
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));

		angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, posCursor);
		unitVec = GetUnitVector(angle);
		
		// Example: a cursor 4.53 away gives length 3, so the head sits at 3/1.5 = 2. Lengths are
		// clamped to 1 to 5 before dividing.
		length = GetLength(m_player_[n, m_team_[n].nSel].pos, posCursor) / 1.51f;
		posCursor_ = (Vector2)m_player_[n, m_team_[n].nSel].pos + unitVec * Min(5, Max(1, length)) / 1.5f;
		
		Quaternion q = Quaternion.AngleAxis((-angle - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));

		m_planeCursorMove.transform.position = new Vector3(posCursor_.x, 0.05f, posCursor_.y);
		m_planeCursorMove.transform.rotation = q * q0;

		// The shaft's half length is length_, 1 in the example. It is centred at length_ +
		// (length_-0.5)/4 = 1.125 and scaled along its axis to length_*2-0.5 = 1.5, so it ends
		// behind the head.
		length_ = Min(5, Max(1, length)) / 1.5f / 2;
		posCursor_ = (Vector2)m_player_[n, m_team_[n].nSel].pos + unitVec * (length_ + (length_ - 0.5f) / 4);
		m_planeCursorMove2.transform.position = new Vector3(posCursor_.x, 0.05f, posCursor_.y);
		m_planeCursorMove2.transform.rotation = q * q0;
		m_planeCursorMove2.transform.localScale = new Vector3(1, length_ * 2 - 0.5f, 1);
	}

	/// <summary>
	/// Draws the auto-dribble marker at the cursor itself. The angle arguments are reversed
	/// compared with DrawCursorMove, and the extra -PI in q turns the plane half a turn.
	/// </summary>
	private void DrawCursorDribbleAuto(int n)
	{
		float angle, length, length_;
		Vector2 unitVec, posCursor_;
		Vector2 posCursor = m_posCursor;
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));

		angle = GetAngle(posCursor, m_player_[n, m_team_[n].nSel].pos);
		unitVec = GetUnitVector(angle);
		
		length = GetLength(posCursor, m_player_[n, m_team_[n].nSel].pos) / 1.51f;
		posCursor_ = posCursor + unitVec * Min(5, Max(1, length)) / 1.5f;
		
		Quaternion q = Quaternion.AngleAxis((-angle - Mathf.PI / 2 - Mathf.PI) * 180 / Mathf.PI, new Vector3(0, 1, 0));

		m_planeCursorDribbleAuto.transform.position = new Vector3(posCursor.x, 0.05f, posCursor.y);
		m_planeCursorDribbleAuto.transform.rotation = q * q0;
		m_planeCursorDribbleAuto.transform.localScale = new Vector3(1.2f, 1.2f, 1);

		// Unlike the move cursor, the tail length has only a lower bound: length 3 gives length_
		// 3/2.25 = 1.333.
		length_ = Max(1.5f, length) / 1.5f / 1.5f;
		posCursor_ = posCursor + unitVec * (length_ + (length_ - 0.5f) / 4);
		m_planeCursorDribbleAuto2.transform.position = new Vector3(posCursor_.x, 0.05f, posCursor_.y);
		m_planeCursorDribbleAuto2.transform.rotation = q * q0;
		m_planeCursorDribbleAuto2.transform.localScale = new Vector3(1, length_ * 2 - 0.5f, 1);
	}

	/// <summary>
	/// Draws run arrow i along player i's vec at a fixed 3 + 7/16 = 3.4375. Its shaft has half
	/// length 1.71875, is centred at about 2.023 and is scaled to 2.9375.
	/// </summary>
	private void DrawCursorRun(int n, int i)
	{
		float angle, length, length_;
		Vector2 unitVec, posCursor_;
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));

		angle = GetAngle(m_player_[n, i].vec);
		Quaternion q = Quaternion.AngleAxis((-angle - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));
		unitVec = GetUnitVector(angle);
		
		length = 3 + 7.0f / 16;
		posCursor_ = (Vector2)m_player_[n, i].pos + unitVec * (length);

		m_planeCursorRun_[i].transform.position = new Vector3(posCursor_.x, 0.05f, posCursor_.y);
		m_planeCursorRun_[i].transform.rotation = q * q0;

		length_ = Min(5, Max(1, length)) / 1.0f / 2;
		posCursor_ = (Vector2)m_player_[n, i].pos + unitVec * (length_ + (length_ - 0.5f) / 4);
		m_planeCursorRun2_[i].transform.position = new Vector3(posCursor_.x, 0.05f, posCursor_.y);
		m_planeCursorRun2_[i].transform.rotation = q * q0;
		m_planeCursorRun2_[i].transform.localScale = new Vector3(1, length_ * 2 - 0.5f, 1);
	}

	private void DrawCursorDribble3(int n)
	{
		float length, length_;
		Vector2 vec, posCursor;
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));
		Quaternion q = Quaternion.AngleAxis((-GetAngle(m_team_[n].ballNext_[0].vec) - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));
		vec = GetUnitVector(GetAngle(m_team_[n].ballNext_[0].vec));
		
		// Arrow length grows with the next input's nSpeed: nSpeed*2.75/4 + 1. nSpeed 0 gives 1 and
		// nSpeed 4 gives 3.75, and anything above 5 is clamped to 5.
		length = m_team_[n].inputNext_[0].nSpeed * (5 - 2.25f) / 4 + 1;
		posCursor = (Vector2)m_player_[n, m_team_[n].nSel].pos + vec * Min(5, Max(1, length)) / 1;

		m_planeCursorMove.transform.position = new Vector3(posCursor.x, 0.05f, posCursor.y);
		m_planeCursorMove.transform.rotation = q * q0;

		length_ = Min(5, Max(1, length)) / 1 / 2;
		posCursor = (Vector2)m_player_[n, m_team_[n].nSel].pos + vec * (length_ + (length_ - 0.5f) / 4);
		m_planeCursorMove2.transform.position = new Vector3(posCursor.x, 0.05f, posCursor.y);
		m_planeCursorMove2.transform.rotation = q * q0;
		m_planeCursorMove2.transform.localScale = new Vector3(1, length_ * 2 - 0.5f, 1);
	}

	/// <summary>
	/// Places the dribble cursor along the selected player's own vec, at the same nSpeed-based
	/// distance but without the 1 to 5 clamp.
	/// </summary>
	private void DrawCursorDribble4(int n)
	{
		float angle;
		Vector2 vec;
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));

		angle = GetAngle(m_player_[n, m_team_[n].nSel].vec);
		Quaternion q = Quaternion.AngleAxis((-angle - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));
		vec = GetUnitVector(angle);
		
		m_planeCursorDribble.transform.position = new Vector3(m_player_[n, m_team_[n].nSel].pos.x + vec.x * (m_team_[n].inputNext_[0].nSpeed * (5 - 2.25f) / 4 + 1), 0.05f, m_player_[n, m_team_[n].nSel].pos.y + vec.y * (m_team_[n].inputNext_[0].nSpeed * (5 - 2.25f) / 4 + 1));
		m_planeCursorDribble.transform.rotation = q * q0;
		m_planeCursorDribble.transform.localScale = new Vector3(1, 1, 1);
	}
    	
	/// <summary>
	/// Same as DrawCursorDribble4, but the direction comes from the next predicted ball vector
	/// instead of the player's facing.
	/// </summary>
	private void DrawCursorDribble(int n)
	{
		Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));
		Quaternion q = Quaternion.AngleAxis((-GetAngle(m_team_[n].ballNext_[0].vec) - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));
		Vector2 vec = GetUnitVector(GetAngle(m_team_[n].ballNext_[0].vec));
		
		m_planeCursorDribble.transform.position = new Vector3(m_player_[n, m_team_[n].nSel].pos.x + vec.x * (m_team_[n].inputNext_[0].nSpeed * (5 - 2.25f) / 4 + 1), 0.05f, m_player_[n, m_team_[n].nSel].pos.y + vec.y * (m_team_[n].inputNext_[0].nSpeed * (5 - 2.25f) / 4 + 1));
		m_planeCursorDribble.transform.rotation = q * q0;
		m_planeCursorDribble.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Shows one preview plane per queued input after the first, then hides the planes left over,
	/// and animates the dash pulse.
	/// </summary>
	private void DrawCursorDribble2(int n)
	{
		int i;
		float rate;
		for (i = 1; i < m_team_[n].nNext; i++) {
			m_planeCursorDribbleRv_[i - 1].renderer.enabled = true;
			Quaternion q0 = Quaternion.AngleAxis(-90, new Vector3(1.0f, 0, 0));
			Quaternion q = Quaternion.AngleAxis((-GetAngle(m_team_[n].ballNext_[i].vec) - Mathf.PI / 2) * 180 / Mathf.PI, new Vector3(0, 1, 0));
			// nDribbleAngle is in 256 steps per full turn (PI/128 each). The unit vector is
			// halved, so previews sit at half the dribble-cursor distance.
			Vector2 vec = GetUnitVector(m_team_[n].inputNext_[i].nDribbleAngle * Mathf.PI / 128) / 2;
			m_planeCursorDribbleRv_[i - 1].transform.position = new Vector3(m_player_[n, m_team_[n].nSel].pos.x + vec.x * (m_team_[n].inputNext_[i].nSpeed * (5 - 2.25f) / 4 + 1), 0.05f, m_player_[n, m_team_[n].nSel].pos.y + vec.y * (m_team_[n].inputNext_[i].nSpeed * (5 - 2.25f) / 4 + 1));
			m_planeCursorDribbleRv_[i - 1].transform.rotation = q * q0;
		}
		// Hides the preview planes beyond the queued count; nNext 2, for example, leaves only
		// plane 0 visible.
		if (m_team_[n].nNext <= 1) {
			m_planeCursorDribbleRv_[0].renderer.enabled = false;
		}
		if (m_team_[n].nNext <= 2) {
			m_planeCursorDribbleRv_[1].renderer.enabled = false;
		}
		if (m_team_[n].nNext <= 3) {
			m_planeCursorDribbleRv_[2].renderer.enabled = false;
		}
		if (m_team_[n].nNext <= 4) {
			m_planeCursorDribbleRv_[3].renderer.enabled = false;
		}

		// A non-zero m_timeDribbleDashBegin marks a running dash pulse. The copy plane grows from
		// scale 1 to 2.5 over 250 time units, and after 300 the marker is cleared and the plane
		// hidden.
		if (m_timeDribbleDashBegin != 0) {
			m_planeCursorDribble2.transform.position = m_planeCursorDribble.transform.position;
			m_planeCursorDribble2.transform.rotation = m_planeCursorDribble.transform.rotation;
			rate = GetSinMovePos(0, 1, m_timeDribbleDashBegin, m_timeDribbleDashBegin + 250);
			m_planeCursorDribble2.transform.localScale = new Vector3(1 + rate * 1.5f, 1 + rate * 1.5f, 1);
			if (m_timeDribbleDashBegin + 300 < m_time) {
				m_timeDribbleDashBegin = 0;
				m_planeCursorDribble2.renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Scales the kick-point marker from 0.75 as rate runs from 0 to 1.75 over 400 time units,
	/// reaching 1.625. After 600 it clears m_timeKickPointBegin and hides the marker and trace.
	/// </summary>
	private void DrawCursorPoint2(int n)
	{
		DrawCursorTrace();
		float rate = GetSinMovePos(0, (1.75f) * 1, m_timeKickPointBegin, m_timeKickPointBegin + 400);
		m_planeCursorPoint2.transform.localScale = new Vector3(0.75f + rate * 0.5f, 0.75f + rate * 0.5f, 1);
		if (m_timeKickPointBegin + 600 < m_time) {
			m_timeKickPointBegin = 0;
			m_planeCursorPoint2.renderer.enabled = false;
			m_planeCursorTrace.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Allocates match state, so m_nPlayerCount_ must already be set. Player arrays have a row per
	/// team, sized to the larger team; only the first m_nPlayerCount_[n] entries of each row get a
	/// new PLAYER.
	/// </summary>
	private void Start_header()
	{
		m_ball = new BALL();
		m_ballDummy = new BALL();
		m_ballSv = new BALL();
		m_team_ = new TEAM[2];
		for (int n = 0; n < 2; n++) {
			m_team_[n] = new TEAM();
		}
		m_formation_ = new FORMATION[2];
		for (int n = 0; n < 2; n++) {
			m_formation_[n] = new FORMATION();
		}
		m_player_ = new PLAYER[2, Max(m_nPlayerCount_[0], m_nPlayerCount_[1])];
		m_sAnimation_ = new string[2, Max(m_nPlayerCount_[0], m_nPlayerCount_[1])];
		for (int n = 0; n < 2; n++) {
			for (int i = 0; i < m_nPlayerCount_[n]; i++) {
				m_player_[n, i] = new PLAYER();
			}
		}
		m_posOffside_ = new Vector2[2, Max(m_nPlayerCount_[0], m_nPlayerCount_[1])];
		m_nBp_ = new int[2];
		m_posCursorSv_ = new Vector2[16];
		m_posScreenSv_ = new Vector2[16];
		m_posCursorSv2_ = new Vector2[16];
		m_ai = new AI();
		m_nLastBallTouchPlayerSv_ = new int[4];
		m_input_ = new INPUTDATA[2];
		for (int n = 0; n < 2; n++) {
			m_input_[n] = new INPUTDATA();
		}
	}

	/// <summary>
	/// Shows the replay button, its image and its score text only when g_.bRecorded, and fills the
	/// text with nRecordStartScore.
	/// </summary>
	private void Start_input()
	{
		GameObject.Find("cvsRT/btnRecPlay").GetComponent<Image>().enabled = g_.bRecorded;
		GameObject.Find("cvsRT/btnRecPlay/Image").GetComponent<Image>().enabled = g_.bRecorded;
		GameObject.Find("cvsRT/btnRecPlay/txtScore").GetComponent<Text>().enabled = g_.bRecorded;
		GameObject.Find("cvsRT/btnRecPlay/txtScore").GetComponent<Text>().text = "" + g_.nRecordStartScore;
	}
	
	/// <summary>
	/// Reads team 0's input only when GetInputData_0 returns false and no UI button click is
	/// pending. m_nClicking is saved to m_nClickingSv before the read.
	/// </summary>
	private void Update_input()
	{
		if (!GetInputData_0() && !m_bClicking_0) {
			m_nClickingSv = m_nClicking;
			GetInputData(ref m_input_[0]);
			if (m_input_[0].nState != 0) {
				// A gap of more than 30 seconds since the last input starts a new session time.
				// Example: last input at 100 and now 140 sets secStartInput to 140; any input then
				// updates secLastInput.
				if (g_.secLastInput + 30 < (int)Time.realtimeSinceStartup) {
					g_.secStartInput = (int)Time.realtimeSinceStartup;
				}
				g_.secLastInput = (int)Time.realtimeSinceStartup;
			}
		}
	}
	
	private void InitInput(ref INPUTDATA input)
	{
		input = new INPUTDATA();
	}
	
	/// <summary>
	/// Does nothing while a fade runs. Otherwise it sets m_bClicking_0, and while that flag is set
	/// Update_input reads no game input.
	/// </summary>
	private void OnButtonRecPlay()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading) return;
		m_bClicking_0 = true;
	}

	/// <summary>
	/// Same guard and flag as OnButtonRecPlay, then pauses through SetPause.
	/// </summary>
	private void OnButtonPause()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading) return;
		m_bClicking_0 = true;
		SetPause();
	}
}
