using UnityEngine;

/// <summary>
/// ボール（Play.CalcBall が動かす。m_ball、チームごとの予測 team.ball / ballNext_）
/// </summary>
public class BALL
{
	public Vector3 pos;				// 位置（z は高さ）
	public Vector2 vec;				// 進む向き（単位ベクトル）
	public float speed;				// 水平の速さ（/ms）
	public float jump;				// 上向きの速さ（/ms）
	public float curve;				// 曲がり（向きの回転 /ms）
	public float drive;				// 縦回転
	public float angleRoll;			// 描画の回転角
	public int nKick;				// 0:なし 1:蹴られた 2:GKの手の中 -1:止めた
	public int timeKick;			// 蹴られた時刻（-1:壁の上を越えた）
	public int[] nInGoal_ = new int[2];	// [ゴール] 0:外 1:ゴールの中 2..5:ネットの右・左・底・屋根に当たった

	//	ball の全部を写す
	public void Clone(ref BALL ball)
	{
		Clone2(ref ball);
		nKick = ball.nKick;
		timeKick = ball.timeKick;
		nInGoal_[0] = ball.nInGoal_[0];
		nInGoal_[1] = ball.nInGoal_[1];
	}

	//	ball の動きだけを写す（前のフレームの m_ballSv）
	public void Clone2(ref BALL ball)
	{
		pos = ball.pos;
		vec = ball.vec;
		speed = ball.speed;
		jump = ball.jump;
		curve = ball.curve;
		drive = ball.drive;
		angleRoll = ball.angleRoll;
	}
}
