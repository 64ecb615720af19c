/*
 * Holds one footballer's full state: position with height on z, velocity per ms, facing, move and
 * kick targets, sub-state flags, timers, animation timing, body rotations and a PARAM block of
 * abilities. Clone copies every field from another PLAYER, which lets callers keep a snapshot, as
 * the AI does before it judges a kick.
 */
using UnityEngine;

/// <summary>
/// 選手（m_player_[チーム, 選手]）
/// </summary>
public class PLAYER
{
	/// <summary>
	/// A struct, so assigning param copies all the ability values; changing one player's copy never
	/// affects another's.
	/// </summary>
	public struct PARAM			// 能力（UpdatePlayer が g_.player_ から決める）
	{
		public float height;			// 身長
		public float jump1;				// ジャンプの速さ
		public float speed1, speed2, speed3;	// 走る速さ（/ms）
		public float accelerate1, accelerate2;	// 加速
		public float speedDribble1, speedDribble2;
		public float lengthAnim1, lengthAnim2, lengthAnim3;	// 一歩の長さ
		public float rhythm1, rhythm2;	// ボールに合わせる歩幅
		public float lengthDribble;
		public float lengthDefence;		// 守備の届く距離
		public float speedShot;			// シュートの速さ
		public int nTexture;			// 顔のテクスチャの列
	}

	public int i;					// チームの中の番号
	public int nPosition;			// 0:FW 1:MF 2:DF 3:GK
	public int nState;				// PLAYER_STATE
	/// <summary>
	/// Sized by STATESUB.MAX; Play indexes it both by STATESUB names and by raw numbers such as 8
	/// and 11.
	/// </summary>
	public bool[] bStateSub_ = new bool[(int)STATESUB.MAX];	// STATESUB
	public int nMarker;				// マークする相手（-1:なし）
	public Vector3 pos;				// 位置（z は高さ）
	public Vector2 move;			// 動き（/ms）
	public Vector2 vec;				// 向き
	public float speed;				// 目標の速さ
	public float accelerate;
	public float jump;				// 上向きの速さ
	public Vector2 posMoveTo;		// 行き先
	public Vector2 posKickTo;		// 蹴る先
	/// <summary>
	/// Start_player fills both entries and negates them for team 1.
	/// </summary>
	public Vector2[] posPosition_ = new Vector2[2];	// [0:試合前 1:試合中] フォーメーションの位置
	public Vector3 vecTouch;		// ボールに触る位置（選手から）
	public float heightCatch;		// キャッチの高さ
	public int timeSliding;			// スライディングの時刻
	public int timeNear;
	public int timeLost;			// ボールを失った時刻
	public float angleLean;			// 傾き
	public float angleLeanMove;
	public Vector2 vecLean;			// 傾く向き
	public Vector2 vecMotionLean;	// 動きによる揺れ
	public float angleLook;			// 頭の向き
	public float angleAdjust;		// キックの向きの補正 /ms
	public int nAnimMotion;			// モーション
	public int nAnimTrack;			// 再生中のモーション
	public float fAnimTime;			// モーションの再生位置（0..1）
	public float fAnimKickTime;		// 蹴る瞬間の位置
	public float lengthAnim;		// 一歩の長さ
	public float speedAdjustTrack;	// 再生速度の補正
	public int timeAnimBegin, timeAnimKick, timeAnimEnd;	// 特殊モーションの時刻
	public Quaternion qWorld, qTop, qBottom, qLook;	// 体・上半身・下半身・頭の回転
	public PARAM param;

	public void Clone(ref PLAYER player)
	{
		i = player.i;
		nPosition = player.nPosition;
		nState = player.nState;
		// Copies into this player's own arrays instead of sharing the source's, so the snapshot's
		// flags and formation spots stay fixed when the source changes; both arrays are created
		// with equal lengths.
		player.bStateSub_.CopyTo(bStateSub_, 0);
		nMarker = player.nMarker;
		pos = player.pos;
		move = player.move;
		vec = player.vec;
		speed = player.speed;
		accelerate = player.accelerate;
		jump = player.jump;
		posMoveTo = player.posMoveTo;
		posKickTo = player.posKickTo;
		player.posPosition_.CopyTo(posPosition_, 0);
		vecTouch = player.vecTouch;
		heightCatch = player.heightCatch;
		timeSliding = player.timeSliding;
		timeNear = player.timeNear;
		timeLost = player.timeLost;
		angleLean = player.angleLean;
		angleLeanMove = player.angleLeanMove;
		vecLean = player.vecLean;
		vecMotionLean = player.vecMotionLean;
		angleLook = player.angleLook;
		angleAdjust = player.angleAdjust;
		nAnimMotion = player.nAnimMotion;
		nAnimTrack = player.nAnimTrack;
		fAnimTime = player.fAnimTime;
		fAnimKickTime = player.fAnimKickTime;
		lengthAnim = player.lengthAnim;
		speedAdjustTrack = player.speedAdjustTrack;
		timeAnimBegin = player.timeAnimBegin;
		timeAnimKick = player.timeAnimKick;
		timeAnimEnd = player.timeAnimEnd;
		qWorld = player.qWorld;
		qTop = player.qTop;
		qBottom = player.qBottom;
		qLook = player.qLook;
		param = player.param;
	}
}
