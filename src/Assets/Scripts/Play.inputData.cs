/*
 * Turns raw mouse or touch input into one command per call: GetInputData moves a field cursor,
 * recognises presses, drags, swipes, flicks, taps, runs and jumps, and writes the matching state
 * code, target, angles, speed and player into INPUTDATA. A gesture spans several calls, so its
 * progress lives in shared fields such as m_nClicking, the click and release times and positions,
 * and the auto-tap flags. Each call ends by pushing the cursor and frame time into 16-entry
 * history arrays. GetMoveParam and GetFlickSpeed read those arrays to measure recent motion, and
 * the mouse release logic rewrites them first.
 */
using UnityEngine;

public partial class Play : MonoBehaviour
{
	/// <summary>
	/// Returns true on every path. input.nState is not cleared here, so on frames with no
	/// recognised gesture it keeps whatever value the caller passed in.
	/// </summary>
	bool GetInputData(ref INPUTDATA input)
	{
		// nShoot starts as the input team index. It is later reused as a time accumulator in the
		// own-ball dragging branch and as the shift index at the end, so code after those points
		// cannot treat it as the team.
		int nShoot = m_nInputTeam;
		bool	bOneTouch = false;
		bool	bFlick = false;
		bool	bFlick2 = false;
		bool	bSwipe = false;
		bool	bEdge = false;
		bool	bDribble = false;
		bool	bChange = false;
		bool	bRunStart = false;
		bool	bRunEnd = false;
		bool	bJump = false;
		Vector2	posMove = new Vector2(0, 0);
	
		Vector2	posMouseMove;
		int		nClickPlayer;
		int		nAngle, nSpeed;
		int		iMove, iOldTime;
	
		float	fLength1, fLength2, fLength3, fLength4;
		float	fAngle, fAngle1, fAngle2, fAngle3;

		// Mode 2 is driven by the mouse and mode 0 by touches. Any other value skips gesture
		// detection but still clamps the cursor and updates the history.
		input.nOperation = g_.nOperation;
		if(g_.nOperation == 2)
		{
		// マウスの移動をカーソルの移動とする
			posMove.x = -Input.GetAxis("Mouse X")*2.0f;
			posMove.y = -Input.GetAxis("Mouse Y")*2.0f;
			posMove = GetCursorMove(posMove);
			m_posCursor += posMove;

			// Cursor velocity per time unit for this frame; the zero check avoids dividing by a
			// zero frame time.
			if(m_timeDelta != 0)
			{
				m_posMove.x = posMove.x / m_timeDelta;
				m_posMove.y = posMove.y / m_timeDelta;
			}else
			{
				m_posMove.x = 0;
				m_posMove.y = 0;
			}

			// Only one button event is taken per frame, in this priority: middle press (jump),
			// right press or release (run start or end), left press, left release.
			if(Input.GetMouseButtonDown(2)) bJump = true;
			else
			if(Input.GetMouseButtonDown(1)){
				bRunStart = true;
			}else
			if(Input.GetMouseButtonUp(1)){
				bRunEnd = true;
			}else
			if(Input.GetMouseButtonDown(0))
			{
				// A left press within 50 time units of the last release is ignored.
				if(m_timeUpBegin + 50 < m_time) {
					bChange = true;
					if(m_nClicking == 0) m_nClicking = 1;
					// ここでは　ドラッグ開始プレイヤーと、プレイヤーの移動方向はまだ決まっていない
					m_nClickPlayer = GetNearPlayer(ref m_team_[nShoot], ref m_player_, m_posCursor, 9999f);
				}
			}else
			if(Input.GetMouseButtonUp(0))
			{
				m_timeUpBegin = m_time;
			}else
			if(m_nClicking == 1 && m_nLastBallTouch != 0) {
				if(m_posMove.x == 0 && m_posMove.y == 0 )
				if((m_time - m_timeClick) > 125){
					if((m_time - m_timeClick) > 400 || GetLength(m_posClick, m_posCursor) > 2.5f) {
						m_nClicking = 2;
						bDribble = true;
					}
				}
			}

			// A release is handled once 50 units have passed and the button is still up; a press
			// held in that window postpones it.
			if(!Input.GetMouseButton(0) && m_timeUpBegin != 0)
			if(m_timeUpBegin + 50 < m_time )
			{
				m_timeUpBegin = 0;

				posMove = new Vector2(0, 0);
				fLength1 = 0;	iMove = 0; iOldTime = 0;
				// Looks for the newest history frame still flagged as dragging; iMove counts the
				// unflagged frames recorded after the button went up. For example, with two such
				// frames, posMove is one third of the way from that frame to the current cursor.
				for(int i = 0; i < 16; i ++)
				{
					if(m_posCursorSv2_[i].x == 1) {
						posMove = (m_posCursor - m_posCursorSv_[i])/ (iMove + 1);
						iOldTime = m_timeDelta;
						for(int k = 0; k < i; k ++) iOldTime += (int)m_posCursorSv2_[k].y;
						iOldTime /= (iMove + 1);
						break;
					}else iMove ++;
				}
				// Replaces those frames with evenly spaced points and the averaged frame time, all
				// flagged as dragging, so GetFlickSpeed sees an unbroken drag that ends at the
				// cursor. If none of the 16 entries is flagged, posMove and iOldTime stay zero and
				// every entry becomes the cursor with zero time.
				for(int i = 0; i < iMove; i ++)
				{
					m_posCursorSv_[i] = m_posCursor - posMove * (i + 1);
					m_posCursorSv2_[i] = new Vector2(1, iOldTime);
				}
				m_posMove.x = 0;
				m_posMove.y = 0;

				fLength1 = GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor);
				fLength2 = GetLength(m_posClick,  m_posCursor);
				// A swipe needs a drag over 3.5 from the click, held between 125 and 1000 units,
				// with m_nLastBallTouch at 0.
				if(fLength2 > 3.5f && (m_time - m_timeClick) > 125
				&& m_nLastBallTouch == 0 && ((m_time - m_timeClick) < 1000))
				{
					bSwipe = true;
					m_timeFlickSv = m_timeFlick;
					m_timeFlick = m_time;
				}else if(m_nClicking != 2 || (m_time - m_timeClick) < 400)bFlick2 = true;
				m_nClicking = 0;

			}

			if(bChange) ChangeCamera(m_nLook, g_.nLookAngle, 600);
		}else
		if(g_.nOperation == 0)
		{
			// Auto-tap arms once no finger is down and 400 units have passed since m_timeTapAuto
			// was set, provided team 0's nNext is 0.
			if(	m_timeTapAuto != 0
			&&  Input.touchCount == 0
			&& (m_timeTapAuto + 400) < m_time
			&& m_team_[0].nNext == 0
			){
				m_bTapAuto = true;
				m_timeTapAuto = 0;
			}

			// Auto-tap is dropped when a ball touch is recorded or the mode is not 0, 13 or 15.
			if(m_bTapAuto && Input.touchCount == 0)
			if(m_nLastBallTouch != 0 || (m_nMode != 0 && m_nMode != 13 && m_nMode != 15))
			{
				m_bTapAuto = false;
				m_timeTapAuto = 0;
			}

			// Two fingers within 125 units of the press make a jump when their ground points are
			// over 2.5 apart.
			if((Input.touchCount == 2) &&
				(m_time - m_timeClick) < 125 && !m_bJumping)
			{
			    Vector3 v0;
			    Vector3 v1;
			    Ray ray0;
			    Ray ray1;
		    	Plane plane = new Plane (new Vector3 (0, 1, 0), 0);
				ray0 = Camera.main.ScreenPointToRay(Input.touches[0].position);
				ray1 = Camera.main.ScreenPointToRay(Input.touches[1].position);
				// Only rays that point downward can meet the ground plane y = 0; the hit's x and z
				// become field x and y.
				if(ray0.direction.y < 0 && ray1.direction.y < 0){
					v0 = IntersectRayPlane2 (ray0, plane);
					v1 = IntersectRayPlane2 (ray1, plane);
					if(GetLength(new Vector2(v0.x, v0.z),new Vector2(v1.x, v1.z)) > 2.5f)
						bJump = true;
				}

			}

			// While m_bJumping is set, single-touch handling is skipped, and the saved cursor is
			// restored when every finger has lifted.
			if(bJump)
			{
				m_bJumping = true; m_posJumpClick = m_posCursor;
				m_nClicking = 0;
			}else
			if((Input.touchCount > 0 || m_bTapAuto) && !m_bJumping)
			{
				int	iTouch = 0;
				if(Input.touchCount > 0)
				{
					// The cursor follows Input.mousePosition projected onto the ground plane; when
					// the ray does not point down, the cursor keeps its last value.
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(ray.direction.y < 0)
					{
						Plane plane = new Plane (new Vector3 (0, 1, 0), 0);
						Vector3 point = IntersectRayPlane2 (ray, plane);
						m_posCursor = new Vector2(point.x, point.z);
					}
				}
				// Only touch 0's phase is read; a new touch starts a press exactly as a left click
				// does, and also cancels auto-tap.
				if(Input.touchCount > 0 && Input.GetTouch(iTouch).phase == TouchPhase.Began)
				{
					if(m_timeUpBegin + 50 < m_time) {
						bChange = true;
						m_nClicking = 1;
						m_bEdgeing = false;
						m_nClickPlayer = GetNearPlayer(ref m_team_[nShoot], ref m_player_, m_posCursor, 9999f);
						m_nClickPlayer2 = m_nClickPlayer;
						m_bTapAuto = false;
						m_timeTapAuto = 0;
					}
				}else
				if(Input.touchCount > 0 && (Input.GetTouch(iTouch).phase == TouchPhase.Ended ||
					Input.GetTouch(iTouch).phase == TouchPhase.Canceled)){
					m_timeUpBegin = m_time;
					// IsEdge on the lift point is remembered here and becomes bEdge when the
					// release is processed.
					m_bEdgeing = IsEdge(Input.mousePosition);
				}else{
					if(m_nClicking == 1)
					{
						// -9999 means no drag direction has been recorded yet. The direction is
						// taken once, in the first segment only (m_timeClick still equal to
						// m_timeClickRaw), after the finger moves 2.5 from the click.
						if(m_timeClick == m_timeClickRaw && m_angleInput == -9999)
						if(GetLength(m_posClick, m_posCursor) > 2.5f)
							m_angleInput = GetAngle(m_posClick, m_posCursor);

						if(m_nLastBallTouch != 0)
						{
							// nKick 2 is the goalkeeper-held case, which never starts a dribble
							// here; otherwise more than 250 units of holding plus a speed over
							// half the run speed does.
							if(m_ball.nKick != 2 && (m_time - m_timeClickRaw) > 250 && GetFlickSpeed(125) > g_base.speedRun * 0.5f){
								m_nClicking = 2;
								bDribble = true;
							}

						}else { // 味方のボールでない
							// Turning back more than 90 degrees from the first direction ends the
							// segment as a tap.
							if(m_timeClick == m_timeClickRaw && m_angleInput != -9999
							&& (m_time - m_timeClickRaw) > 250 && Mathf.Abs(GetCalcAngle(m_angleInput - GetFlickAngle(125))) > 90*Mathf.PI/180.0f)
							{
								m_nClicking = 2;
								bFlick2 = true;
							}else if(m_timeClick == m_timeClickRaw && m_ball.nKick == 0)
							{
							// && binds before ||, so the test is (over 250 units and slower than
							// run speed × 5.0123 / 3) or (over 500 units since the segment began
							// and slower than × 5.0123 / 2).
							if((m_time - m_timeClickRaw) > 250 && GetFlickSpeed(125) < (g_base.speedRun * 5.0123f / 3.0f)
							|| (m_time - m_timeClick) > 500 && GetFlickSpeed(125) < (g_base.speedRun * 5.0123f / 2.0f))
							{
								m_nClicking = 2;
								bFlick2 = true;
							}

							}else
							if((m_time - m_timeClickRaw) > 250 && GetFlickSpeed(125) < (g_base.speedRun * 5.0123f))
							{
								m_nClicking = 2;
								bFlick2 = true;
							}
						}
					}else if(m_nClicking == 2)
					{
						// With a loose ball, a dragging finger starts a new segment when it speeds
						// up past the limit, or when it is slow and the segment is older than 501
						// units. Moving m_timeClick ahead of m_timeClickRaw disables the
						// first-segment checks and later turns a fast release into a flick instead
						// of a swipe.
						if(m_nLastBallTouch == 0)
						{
							fLength1 = GetFlickSpeed(125);
							if((m_time - m_timeClickRaw) > 250 && fLength1 < (g_base.speedRun * 5.0123f) && (m_time - m_timeClick) > 501
							|| fLength1 > (g_base.speedRun * 5.0123f)
							)
							{
								m_nClicking = 1; m_timeClick = m_time;
							}
						}
					}else
					{
						// A finger held with no active segment restarts one every 501 units while
						// the ball is loose.
						if(m_nLastBallTouch == 0 && (m_time - m_timeClick) > 501)
						{
							m_nClicking = 1; m_timeClick = m_time;
						}
					}
				}
				if(bChange) ChangeCamera(m_nLook, g_.nLookAngle, 600);
			}else
			if(Input.touchCount == 0)
			{
				if(m_bJumping) {
					m_posCursor = m_posJumpClick;
					m_bJumping = false;
				}else
				if(m_timeUpBegin != 0 &&
				m_timeUpBegin + 50 < m_time &&
				Input.touchCount == 0 && !m_bJumping)
				{
					m_timeUpBegin = 0;
					bEdge = m_bEdgeing;
					if(m_bRuning) bRunEnd = true;

					fLength1 = GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor);
					fLength2 = GetLength(m_posClick,  m_posCursor);
					// m_fTest stores the mean drag speed since the segment began, in multiples of
					// run speed.
					m_fTest = fLength2 / (m_time - m_timeClick) / g_base.speedRun;
					// A narrower warm-up area lowers the release speed needed for a flick. For
					// example, at width ≤ 57.5% of the field the limit is 1.75 × run speed, and in
					// the full area it is 2 × run speed.
					if(m_widthWarmup <= g_ct.width*0.575f)	fLength1 = g_base.speedRun * 1.75f;
					else if(m_widthWarmup <= g_ct.width*0.8f)	fLength1 = g_base.speedRun * 1.5f;
					else if(m_heightWarmup < g_ct.height*0.5f)	fLength1 = g_base.speedRun * 1.75f;
					else fLength1 = g_base.speedRun * (2.0f);
					
					// The throw length grows with the square of the last-125-unit drag speed and
					// is clamped per area, for example to 1.5–5 at the narrowest width.
					fLength3 = Mathf.Pow(GetFlickSpeed(125), 2) / (g_base.speedBallDownAir/12.5f);
					if(m_widthWarmup <= g_ct.width*0.575f)	fLength3 = Max(1.5f, Min(5.0f, fLength3));
					else if(m_widthWarmup <= g_ct.width*0.8f)	fLength3 = Max(1.5f, Min(4.0f, fLength3));
					else if(m_heightWarmup < g_ct.height*0.5f)	fLength3 = Max(2.0f, Min(5.0f, fLength3));
					else fLength3 = Max(2.5f, Min(6.0f, fLength3));

					// A fast release needs more than 3 from the raw press, more than 125 units of
					// holding, a 125-unit speed above the limit, and a 150-unit speed above 1.75
					// times the limit.
					if(GetLength(m_posClickRaw, m_posCursor) > 3.0f && 	(m_time - m_timeClickRaw) > 125 && GetFlickSpeed(125) > fLength1
					&& (GetFlickSpeed(150) > fLength1 * 7.0f/4.0f))
					{
						if(!m_bRuning){
							// A release from a dribble or from a later segment counts as a flick;
							// a release from the first segment counts as a swipe.
							if(m_nClicking == 2 || m_timeClick != m_timeClickRaw) bFlick = true;
							else bSwipe = true;
							m_timeFlickSv = m_timeFlick;
							m_timeFlick = m_time;
							// The cursor is thrown ahead along the recent drag direction by the
							// clamped length.
							m_posCursor = m_posCursor + GetUnitVector(GetFlickAngle(125)) * fLength3;
							m_bTapAuto = false;
							m_timeTapAuto = 0;
						}
					}else if(!m_bRuning){
						// A slow release is a tap; a drag over 2.5 also arms auto-tap at once.
						if(fLength2 > 2.5f) {
							m_bTapAuto = true;
							m_timeTapAuto = 0;
						}
						bFlick2 = true;
					}
					m_nClicking = 0;
					m_bRuning = false;
				}
			}
		}
		// The clamp to -128..127 applies in every mode, before the cursor is truncated into nX and
		// nY.
		m_posCursor.x = Max(-128, Min(127, m_posCursor.x));
		m_posCursor.y = Max(-128, Min(127, m_posCursor.y));

		if(bJump)
		{
			input.nState = 8;
			input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
		}else if(bRunStart){
			m_bRuning = true; m_posRunClick = m_posCursor;
		}else if(bRunEnd){
			// The player nearest the run's start point is the one ordered to move.
			nClickPlayer = GetNearPlayer(ref m_team_[nShoot], ref m_player_, m_posRunClick, 9999f);
			if(GetLength(m_posRunClick, m_posCursor) < 4)
			{
				if(g_.nOperation == 2)
				{
					input.nState = 3;
					input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
					input.nPlayer = nClickPlayer;
				}
			}else if(g_.nRunToSpace != 0 && nClickPlayer != m_nPlayerGk_[nShoot])
			{
				input.nState = 9;
				fAngle = GetAngle(m_posRunClick, m_posCursor);
				fAngle = fAngle + Mathf.PI/16.0f;

				// The angle is split into 16 sectors of π/8, centred by the added π/16. For
				// example, π/2 gives (π/2 + π/16) / (π/8) = 4.5, truncated to 4, plus 8 = 12.
				input.nIAngle = (int)(fAngle / (2*Mathf.PI/16)) + 8;
				input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
				// 256 units per turn, so π/2 becomes 64.
				input.nDribbleAngle = (int)(GetAngle(m_posRunClick, m_posCursor) * (256.0f/(2.0f*Mathf.PI)));
				input.nVAngle = 0;
				input.nSpeed = 15;
				input.nPlayer = nClickPlayer;
			}
		}else if(bChange){
			// Clearing every drag flag (time 16 per frame) keeps motion from before the press out
			// of GetFlickSpeed.
			for(int i = 0; i < 16; i ++)
				m_posCursorSv2_[i] = new Vector2(0, 16);
			m_posCursorOut = new Vector2(0, 0);
			// The previous press is kept so a later tap can be checked against it for a double
			// tap.
			m_timeClickSv2 = m_timeClick;	m_posClickSv2 = m_posClick;
			m_timeClick = m_time;	m_posClick = m_posCursor;
			m_posClickRaw = m_posCursor; m_timeClickRaw = m_time;
			m_angleInput = -9999f;

			// The reference point for later angle tests is the ball when it is slower than run
			// speed, and the selected player otherwise.
			if(m_ball.speed < g_base.speedRun) m_posPlayerClick = m_ball.pos;
			else m_posPlayerClick = m_player_[nShoot, m_team_[nShoot].nSel].pos;

			if(m_nLastBallTouch == nShoot){
				m_posPlayerClick2 = m_player_[nShoot, m_team_[nShoot].nSel].pos;
			}else {
				nClickPlayer = GetNearPlayer(ref m_team_[nShoot], ref m_player_, m_posClick, 9999f);
				m_posPlayerClick2 = m_player_[nShoot, nClickPlayer].pos;
			}

			m_bTap = false;
			input.nState = 5; // ドラッグ開始　（移動方向はまた確定していないので、状態5にしてカーソルを表示する）
		}else if(bSwipe || bFlick){
			if(bFlick){ // フリックなら現在位置を実際と違う位置にし、くりっくのはじめる位置も現在位置とする
				m_posPlayerClick = m_player_[nShoot, m_team_[nShoot].nSel].pos;
				// A flick pretends the drag began four fifths of the way from the player to the
				// cursor; a player at (0,0) and a cursor at (10,0) give (2,0).
				m_posClick = ((Vector2)m_player_[nShoot, m_team_[nShoot].nSel].pos * 4.0f + m_posCursor) / 5.0f;
				m_timeClickRaw = m_timeClick;
				m_bTap = false;
			}
			// This is the angle at the reference point between the press and the cursor; over 90
			// degrees means the drag came back past the reference point.
			fAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_posPlayerClick, m_posClick) - GetAngle(m_posPlayerClick, m_posCursor)));
			fLength3 = GetLength(out posMouseMove, m_posPlayerClick, m_posClick, m_posCursor, true);
			fLength1 = GetLength(m_posClick, posMouseMove);
			fLength2 = GetLength(posMouseMove, m_posCursor);
			// State 6 needs an own-ball swipe that pulled back: both parts of the drag are split
			// by posMouseMove from GetLength, and the first part must be longer.
			if(m_nLastBallTouch == nShoot && !bFlick&& fLength1 > 2.0f && fLength2 < 7.5f && fLength3 < 3.0f && fAngle > 90*Mathf.PI/180.0f
			&& fLength1 > fLength2)
			{
				input.nState = 6;
				fAngle = GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor);
				fAngle = fAngle + Mathf.PI/16.0f;

				input.nIAngle = (int)(fAngle / (2*Mathf.PI/16)) + 8;
				input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
				input.nDribbleAngle = (int)(GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) * (256.0f/(2.0f*Mathf.PI)));
				input.nVAngle = 0;
				// Speed is one step per 2.51 of drag, capped at 15; a drag of 10 gives 3.
				input.nSpeed = (int)Min(15f, fLength1 / 2.51f);
			}else if(m_nLastBallTouch == nShoot)
			{
				bOneTouch = false;
				// Both searches here use team 0 and row 0 of m_player_, whatever nShoot holds.
				nClickPlayer = GetNearPlayer(ref m_team_[0], ref m_player_,m_posClick, 9999f);	// ボールに一番近いプレイヤー 敵・味方
				int	_iPlayer2 = GetNearPlayer(ref m_team_[0], ref m_player_,m_posClick, 2.5f);	// ボールに一番近いプレイヤー 敵・味方 2.5m
				fLength1 = GetLength(m_posClick, m_posCursor);
				fLength2 = GetLength(m_posClick, m_player_[0, m_team_[0].nSel].pos);
				fLength3 = GetLength(m_player_[0, m_team_[0].nSel].pos, m_posClick, m_posCursor);
				fLength4 = GetLength(m_player_[0, nClickPlayer].pos, m_posClick, m_posCursor);
				fAngle = GetAngle(m_posClick, m_posCursor);
				fAngle1 = GetAngle(m_player_[0, m_team_[0].nSel].pos,m_posCursor);
				fAngle2 = GetAngle(m_player_[0, m_team_[0].nSel].pos,m_posClick);
				// bOneTouch chooses between a kick (state 4 or 1) and a run order (state 9).
				if(nClickPlayer == m_team_[0].nSel)
				{
					bOneTouch = true;			// 一番近いプレイヤーなのでシュートする
				}else
				{
					if(_iPlayer2 != -1 && g_.nRunToSpace != 0 &&!bFlick)// 2.5m以内にボールに一番近いプレイヤー 敵・味方　がいたなら
					{
						if(m_nMode != 13 || !(GetLength(m_ball.pos, m_player_[0, _iPlayer2].pos) < 5.0f))
						{
							float fOldToNew = GetLength(m_player_[0, _iPlayer2].pos, m_posClick);
							if(Mathf.Abs(GetCalcAngle(fAngle1 - fAngle2)) > 90*Mathf.PI/180.0f
							&& fLength3 < 4.0f)
							{
								bOneTouch = true;
							}else if(fOldToNew < 1.0f) bOneTouch = false;
							else if(fLength3 < 3.0f)
							{
								bOneTouch = true;
							}else if(fLength4 < fLength3)
							{
								bOneTouch = false;
							}else bOneTouch = true;
							// The goto skips the fallback distance and angle checks once the 2.5
							// rule has decided.
							goto exitOneTouch;
						}
					}
					if(fLength2 < 6.0f)
					{
						bOneTouch = true;
					}else
					if(Mathf.Abs(GetCalcAngle(fAngle - fAngle1)) < 45*Mathf.PI/180.0f){
						bOneTouch = true;
					}else
					if(fLength3 < fLength4){
						bOneTouch = true;
					}
				}
		exitOneTouch:;
				if(bOneTouch)
				{
					m_bKicking = true;
					bOneTouch = false;
					fAngle = Mathf.Abs(GetCalcAngle(GetAngle(m_posPlayerClick, m_posClick) - GetAngle(m_posPlayerClick, m_posCursor)));
					// From here bOneTouch has a new meaning: a drag that reversed around the
					// reference point and ends at least 1 closer to it than to the press. This is
					// the value passed to GetVAngle.
					if(90*Mathf.PI/180.0f < fAngle && GetLength(m_posPlayerClick, m_posCursor) + 1.0f < GetLength(m_posClick, m_posCursor))
						bOneTouch = true;	// 人の位置からドラッグ開始位置へのベクトルと、人の位置からカーソルへのベクトルの角度が大きければ、ドラッグ開始位置から距離があれば、ワンタッチに設定

					bool	bCursorForward = false;

					// For team 0, a cursor beyond its own end line is pulled back along the drag
					// onto that line, 0.01 inside the field.
					if(nShoot == 0 && m_posCursor.y < -g_ct.height/2.0f){			// カーソルがフィールドの下なら
						if(GetCrossPoint(out posMouseMove, m_posClick, m_posCursor,	// ドラッグ開始位置からカーソルへの直線
							new Vector2(-g_ct.width/2.0f, -g_ct.height/2.0f),
							new Vector2(g_ct.width/2.0f, -g_ct.height/2.0f)))				// と自陣のフィールド境界の交点
						{
							m_posCursor = new Vector2(posMouseMove.x, posMouseMove.y - 0.01f);// 交点の座標をカーソルにする
						}
						m_posCursor.x = Max(-128, Min(127, m_posCursor.x));
						m_posCursor.y = Max(-128, Min(127, m_posCursor.y));
						bCursorForward = true;
						ChangeCamera(m_nLook, g_.nLookAngle, 600);
					}else if(bEdge)
					{// ゴールエリア前方へもって行く
						// An edge release pushes the aim onto the opponent's goal line, starting
						// from the ball when it moves slower than 2.5 × run speed and from the
						// selected player otherwise.
						if(m_ball.speed < g_base.speedRun * 2.5f)		posMouseMove = m_ball.pos;	//! ボールの速度がplayerのGOの時の2.5倍未満なら 位置はボール位置
						else posMouseMove = m_player_[nShoot, m_team_[nShoot].nSel].pos;

						float	fGoalLine = GetGoalPos(Inv(nShoot)).y;	// フィールド一番奥y座標
						Vector2	vDir = GetUnitVector(GetAngle(posMouseMove, m_posCursor));	//! ボールの位置からカーソルへの角度方向のベクトル
						Vector2	posCross;
			
						// This only happens when the start point lies in the area IsArea checks
						// for the opponent. The 40-unit ray must hit the goal line between x =
						// ±(widthGoalArea + widthPenaltyArea) / 4.
						if(IsArea(Inv(nShoot), posMouseMove)
						&& GetCrossPoint(
							out posCross,
							posMouseMove,		//! ボールの位置
							posMouseMove + (vDir * 40.0f),		//! ボールである位置からカーソルへの始点からさらに40m進んだ地点
							new Vector2( (-g_ct.widthGoalArea/2.0f - g_ct.widthPenaltyArea/2.0f)/2.0f, fGoalLine),
							new Vector2( (g_ct.widthGoalArea/2.0f + g_ct.widthPenaltyArea/2.0f)/2.0f, fGoalLine)
							))
						{
							m_posCursor = posCross;
							bCursorForward = true;
							ChangeCamera(m_nLook, g_.nLookAngle, 600);
						}else bCursorForward = false;
					}else {
						bCursorForward = false;
					}
					// 状態２のキック
					if(m_nMode == 13) // ドリブル開始中なら
					{
						input.nState = 1;
						input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
						input.nDrive = 0;
						input.nDribbleAngle = (int)(GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) * (256.0f/(2.0f*Mathf.PI)));
						input.nVAngle = 0;
						// Speed is the player-to-cursor distance / 2.51, clamped to 1..15; a
						// distance of 10 gives 3.
						input.nSpeed = Max(1, Min(15, (int)(GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) / 2.51f)));
						input.nPlayer = -1;
						m_team_[nShoot].nCatchAuto = -1;
						m_team_[nShoot].bDribbleAuto = true;
					}else
					{
						input.nState = 4;
						input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
						fAngle = Mathf.Abs(GetCalcAngle(
							GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_ball.pos)
							- GetAngle(m_ball.pos, m_posCursor)));// ボールからプレイヤーへの直線と、ボールからカーソルへの直線のと角度の差
						input.nVAngle = GetVAngle(GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos,m_posCursor),
							bOneTouch, bCursorForward, fAngle);
						// Below a rondo score of 80, a one-touch kick aimed more than 2 past the
						// own end line gets a third of the vertical angle.
						if(g_.nRondoScore < 80 && bOneTouch && input.nY > -(int)(g_ct.height / 2.0f - 2.0f))
							input.nVAngle /= 3;

						// Kick power is the distance / 4, capped at 12; a distance of 30 gives 7.
						input.nSpeed = Min(12, (int)(GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) / 4.0f));
						// The curve is the 16-sector direction of the fastest recent cursor
						// motion.
						GetMoveParam(out nAngle, out nSpeed, false);
						input.nCurve = nAngle;
						input.nDrive = 0;
						fAngle = GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor);
						fAngle = fAngle + Mathf.PI/16.0f;

						input.nIAngle = (int)(fAngle / (2*Mathf.PI/16)) + 8;
						ChangeCamera(m_nLook, g_.nLookAngle, 1500);
					}
				}else if(g_.nRunToSpace != 0 && nClickPlayer != m_nPlayerGk_[nShoot])
				{
					input.nState = 9;
					fAngle = GetAngle(m_posClick, m_posCursor);
					fAngle = fAngle + Mathf.PI/16.0f;

					input.nIAngle = (int)(fAngle / (2*Mathf.PI/16)) + 8;
					input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
					input.nDribbleAngle = (int)(GetAngle(m_posClick, m_posCursor) * (256.0f/(2.0f*Mathf.PI)));
					input.nVAngle = 0;
					input.nSpeed = 15;
					input.nPlayer = nClickPlayer;
				}
			}else {
			// 味方のボールでない	
				if(bFlick){
					nClickPlayer = m_team_[nShoot].nSel;
				}else nClickPlayer = GetNearPlayer(ref m_team_[0], ref m_player_,m_posClick, 9999f);
				bOneTouch = true;
				// With the ball in the goalkeeper's hands, a cursor more than 90 degrees from the
				// ball's path as seen by the goalkeeper cancels the move.
				if(m_ball.nKick == 2){//ボールがGKの手にあるなら
					fLength1 = GetLength(out posMouseMove, m_player_[nShoot, m_nPlayerGk_[nShoot]].pos,
						m_ball.pos, GetBallStopPos(ref m_ball), false);
					fAngle2 = GetAngle(m_player_[nShoot, m_nPlayerGk_[nShoot]].pos, posMouseMove);
					fAngle3 = GetAngle(m_player_[nShoot, m_nPlayerGk_[nShoot]].pos, m_posCursor);
						//GKがいる所からカーソルへのベクトル
					if(Mathf.Abs(
						GetCalcAngle(fAngle2 - fAngle3)) > 90*Mathf.PI/180)
						bOneTouch = false;
				}
				if(bOneTouch){
					input.nState = 1;
					input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
					input.nDrive = 0;
					input.nDribbleAngle = (int)(GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) * (256.0f/(2.0f*Mathf.PI)));
					input.nVAngle = 0;
					input.nSpeed = Max(1, Min(15, (int)(GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) / 2.51f)));
					// The goalkeeper is sent when holding the ball, and the chosen player
					// otherwise.
					input.nPlayer = (m_ball.nKick == 2 ? m_nPlayerGk_[nShoot] : nClickPlayer);
					m_team_[nShoot].nCatchAuto = -1;
					m_team_[nShoot].bDribbleAuto = true;
					// A short move of speed below 3 is raised to 3 when the ball moves faster than
					// a quarter of run speed within 22.5 degrees of the move direction.
					if(input.nSpeed < 3 && m_ball.speed > g_base.speedRun/4.0f){
						fAngle = GetCalcAngle(GetAngle(m_ball.vec) -
							GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor));
						if(Mathf.Abs(fAngle) < 22.5f*Mathf.PI/180.0f){
							input.nSpeed = 3;
						}
					}
				}
			}
			// A run order puts the cursor back to the last release point; every other outcome
			// records the cursor as that point.
			if(input.nState == 9){
				m_posCursor = m_posUp;
			}else m_posUp = m_posCursor;
		}else if(bFlick2){
			m_posUp = m_posCursor;
			// A tap acts only on the own team's ball or within 400 units of the press.
			if(m_nLastBallTouch == nShoot || (m_time - m_timeClick) < 400){
				bOneTouch = true;
				if(m_ball.nKick == 2){//ボールがGKの手にあるなら
					fLength1 = GetLength(out posMouseMove, m_player_[nShoot, m_nPlayerGk_[nShoot]].pos,
						m_ball.pos, GetBallStopPos(ref m_ball), false);
					fAngle2 = GetAngle(m_player_[nShoot, m_nPlayerGk_[nShoot]].pos, posMouseMove);
					fAngle3 = GetAngle(m_player_[nShoot, m_nPlayerGk_[nShoot]].pos, m_posCursor);
					if(Mathf.Abs(
						GetCalcAngle(fAngle2 - fAngle3)) > 90*Mathf.PI/180)
						bOneTouch = false;
				}
				// An auto-tap that lands within 2.5 of the selected player is dropped, along with
				// the drag state.
				if(m_bTapAuto && GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) < 2.5f)
				{
					bOneTouch = false;
					m_bTapAuto = false;
					m_timeTapAuto = 0;
					m_nClicking = 0;
				}
				if(bOneTouch){

					m_bTap = true;
					input.nState = 1;
					input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
					input.nDrive = 0;
					input.nDribbleAngle = (int)(GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) * (256.0f/(2.0f*Mathf.PI)));
					input.nVAngle = 0;
					input.nSpeed = Max(1, Min(15,
						(int)(GetLength(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor) / 2.51f)));
					input.nPlayer = -1;
					m_team_[nShoot].nCatchAuto = -1;
					// Auto dribbling stays off for a tap that ends a dribble hold.
					m_team_[nShoot].bDribbleAuto = (m_nClicking != 2);

					if(input.nSpeed < 3 && m_ball.speed > g_base.speedRun/4.0f){
						fAngle = GetCalcAngle(GetAngle(m_ball.vec) -
							GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor));
						if(Mathf.Abs(fAngle) < 22.5f*Mathf.PI/180.0f){
							input.nSpeed = 3;
						}
					}

					// A second tap within 400 units and 4 of the previous press becomes state 2.
					if(m_nLastBallTouch == nShoot && (m_timeClick - m_timeClickSv2) < 400
						&& GetLength(m_posClick, m_posClickSv2) < 4.0f
					)
					{
						input.nState = 2;
						if(m_nLastBallTouch == nShoot && Input.touchCount == 0){
							m_bTapAuto = true;
							m_timeTapAuto = 0;
						}
					}
					// When no finger is down, this overwrites the zero set just above with the
					// current time, so the first touch block re-arms auto-tap 400 units later.
					if(m_nLastBallTouch == nShoot && Input.touchCount == 0){
						m_timeTapAuto = m_time;
					}
				}
				m_posLookCursor = m_posCursor;
				// On an edge release outside mode 0, the look target is pushed 10 past the cursor
				// along the player-to-cursor direction.
				if(bEdge && m_nMode != 0)
				m_posLookCursor = m_posLookCursor + GetUnitVector(
					GetAngle(m_player_[nShoot, m_team_[nShoot].nSel].pos, m_posCursor)) * 10.0f;
			}
		}else if(m_nClicking >= 1)
		{
			// This counts consecutive dragging frames, stopping after 8 frames or once their
			// summed time exceeds 500, and uses nShoot as the sum.
			if(m_nLastBallTouch == nShoot) // 自分のボールなら
			{
				nShoot = 0; iMove = 0;
				for(int i = 0; i < 8; i ++)
				{
					if(m_posCursorSv2_[i].x != 1) break;
					nShoot += (int)m_posCursorSv2_[i].y;
					if(nShoot > 500) break;
					iMove ++;
				}// ドラッグ中?
			}else if(bDribble)
			{
				// In touch mode the player picked at the press is taken from m_nClickPlayer2.
				input.nState = 3;
				input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
				if(g_.nOperation == 0) input.nPlayer = m_nClickPlayer2;
				else input.nPlayer = m_nClickPlayer;
			}
		}
		// States 0 and 10 only report the cursor position.
		if(input.nState == 0 || input.nState == 10)//0:モーション遷移 10:ドラッグ中
		{
			input.nX = (int)m_posCursor.x;	input.nY = (int)m_posCursor.y;
		}

		// After a tap or swipe with the free camera (view 24, per the comment), the view returns
		// to the stored one.
		if(bFlick2 || bSwipe){
			if(m_nLook == 24)// カメラがフリー操作なら
			{//! 最後のカメラを設定
				if(g_.nLookAngle == 1){
					ChangeCamera(g_.nLookL, g_.nLookAngle, 2500);
				}else{
					ChangeCamera(g_.nLookV, g_.nLookAngle, 2500);
				}
			}
		}

		// Shifts all three histories one slot older, newest at index 0; slot 15 is dropped.
		nShoot = 15;
		while(nShoot >= 1)
		{
			m_posCursorSv_[nShoot] = m_posCursorSv_[nShoot-1];
			m_posScreenSv_[nShoot] = m_posScreenSv_[nShoot-1];
			m_posCursorSv2_[nShoot] = m_posCursorSv2_[nShoot-1];
			nShoot --;
		}
		m_posCursorSv_[0] = new Vector2(m_posCursor.x, m_posCursor.y);
		m_posScreenSv_[0] = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// x is 1 while a press is active and y is this frame's duration; the scans below use both.
		if(m_nClicking > 0) m_posCursorSv2_[0] = new Vector2(1, m_timeDelta);
		else m_posCursorSv2_[0] = new Vector2(0, m_timeDelta);
		// nMAngle and nMSpeed are refreshed on every call, whatever state was chosen.
		GetMoveParam(out nAngle, out nSpeed, false);
		input.nMAngle = nAngle;
		input.nMSpeed = nSpeed;
		input.nOperation = g_.nOperation;

		return true;
	}

	/// <summary>
	/// Finds the fastest segment between consecutive history points within about the last 192 time
	/// units and reports its direction as a 16-sector index and its speed on a 0–15 scale.
	/// </summary>
	void GetMoveParam(out int nAngle, out int nSpeed, bool bDrag)
	{
		float		fSpeed = 0;
		float		fSpeed2;
		float		fAngle = 0;

		int			nTime = 0;
		for(int i = 0; i < 15; i ++)
		{
			// With bDrag set, frames recorded during a press are skipped and their time is not
			// counted.
			if(bDrag && m_posCursorSv2_[i].x == 1) continue;
			nTime += (int)m_posCursorSv2_[i].y;
			if(nTime > 192)
				break;
			// Frames with zero duration are skipped to avoid dividing by zero.
			if(m_posCursorSv2_[i].y == 0) continue;
			fSpeed2 = GetLength(m_posCursorSv_[i+1], m_posCursorSv_[i])
				/ m_posCursorSv2_[i].y;
			if(fSpeed < fSpeed2){
				fSpeed = fSpeed2;
				fAngle = GetAngle(m_posCursorSv_[i+1], m_posCursorSv_[i]) + Mathf.PI/16.0f;
			}
		}
		// With no motion, fAngle stays 0 and the sector is 8.
		nAngle = (int)(fAngle / (2*Mathf.PI/16)) + 8;
		// The speed scale is ×48, capped at 15: 0.1 per time unit gives 4.
		nSpeed = (int)Min(15f, fSpeed*16.0f*3.0f);
	}

	/// <summary>
	/// Average cursor speed over the newest unbroken run of drag frames, covering just over
	/// timeLast time units.
	/// </summary>
	float	GetFlickSpeed(int timeLast)
	{
		float		fSpeed = 0;
		float		fLength = 0;
		int			nTime = 0;
		for(int i = 0; i < 15; i ++)
		{
			// A segment counts only when both of its end points were recorded during a drag, so a
			// new press or a release ends the sum.
			if(m_posCursorSv2_[i].x != 1 || m_posCursorSv2_[i+1].x != 1) break;
			nTime += (int)m_posCursorSv2_[i].y;
			fLength += GetLength(m_posCursorSv_[i+1], m_posCursorSv_[i]);
			// The frame that crosses timeLast is still included. For example, with 16-unit frames
			// and timeLast 125, eight frames (128 units) are summed.
			if(nTime > timeLast)
				break;
		}
		// No drag frames give a speed of 0.
		if(nTime == 0) fSpeed = 0;
		else fSpeed = fLength / (float)(nTime);
		return fSpeed;
	}
}
