/// <summary>
/// チーム（m_team_[2]）
/// </summary>
public class TEAM
{
	public struct PARAM
	{
		public bool bHome;			// ホームのユニフォーム
		public bool bHomeGk;		// GK がホームのユニフォーム
		public int nTeam;			// g_.team_ の番号
		public int nFormation;		// フォーメーション
	}

	public int n;					// 0:ユーザー 1:コンピューター
	public int nSel;				// 操作している選手
	public int nFormation;			// 今の局面のフォーメーション
	public int nKickerPlayer;		// リスタートで蹴る選手（-1:なし）
	public int nComPlay;			// コンピューターの操作 0:なし 1:ドリブル 2:パス・シュート
	public int nCatchAuto;			// GK の自動キャッチ -1:しない 0:待つ 1:する
	public bool bDribbleAuto;		// 自動ドリブル
	public bool bCatching;			// ボールを手に持っている
	public float fOffsideLine;		// オフサイドライン（y）
	public float angleEye;			// 目線
	public float angleJump;			// GK の飛ぶ向き
	public int timeClick;
	public int timePress;
	public int timeSwing;			// 蹴る時刻
	public float fBallSpeedNext;	// 次に蹴るボールの速さ
	public float fBallJumpNext;
	public float fBallCurveNext;
	public float speedPlayerDown;	// ボールに当たった選手の減速
	public float fPlayerDownSpeedValue;
	public BALL ball = new BALL();	// 選手から見たボール（予測）
	public int nNext;				// 予約したドリブルの数
	public int timeNext;			// 次のドリブルの時刻
	/// <summary>
	/// Slot i of ballNext_, inputNext_ and timeInterval_ together describe one reserved kick, so
	/// the three arrays share an index and each holds five slots.
	/// </summary>
	public BALL[] ballNext_ = { new BALL(), new BALL(), new BALL(), new BALL(), new BALL() };	// [予約] 蹴るボール
	public INPUTDATA[] inputNext_ = { new INPUTDATA(), new INPUTDATA(), new INPUTDATA(), new INPUTDATA(), new INPUTDATA() };	// [予約] 操作
	public int[] timeInterval_ = new int[5];	// [予約] 間隔
	public PARAM param;

	/// <summary>
	/// Overwrites every field with the values of team, in place. BALL and INPUTDATA members are
	/// copied through their own Clone into the objects this team already holds, so this team never
	/// takes team's objects as its own.
	/// </summary>
	public void Clone(ref TEAM team)
	{
		n = team.n;
		nSel = team.nSel;
		nFormation = team.nFormation;
		nKickerPlayer = team.nKickerPlayer;
		nComPlay = team.nComPlay;
		nCatchAuto = team.nCatchAuto;
		bDribbleAuto = team.bDribbleAuto;
		bCatching = team.bCatching;
		fOffsideLine = team.fOffsideLine;
		angleEye = team.angleEye;
		angleJump = team.angleJump;
		timeClick = team.timeClick;
		timePress = team.timePress;
		timeSwing = team.timeSwing;
		fBallSpeedNext = team.fBallSpeedNext;
		fBallJumpNext = team.fBallJumpNext;
		fBallCurveNext = team.fBallCurveNext;
		speedPlayerDown = team.speedPlayerDown;
		fPlayerDownSpeedValue = team.fPlayerDownSpeedValue;
		ball.Clone(ref team.ball);
		nNext = team.nNext;
		timeNext = team.timeNext;
		// The bound comes from ballNext_ alone, so inputNext_ and timeInterval_ in both teams must
		// be at least as long, or indexing throws IndexOutOfRangeException.
		for (int i = 0; i < ballNext_.Length; i++) {
			ballNext_[i].Clone(ref team.ballNext_[i]);
			inputNext_[i].Clone(ref team.inputNext_[i]);
			timeInterval_[i] = team.timeInterval_[i];
		}
		// PARAM holds only value fields, so this assignment makes a full, independent copy.
		param = team.param;
	}
}
