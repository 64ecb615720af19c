using UnityEngine;

/// <summary>
/// コンピューターの考え（GetAiValue* が候補を比べて一番よいものを残す）
/// </summary>
public class AI
{
	public float fSuccess;			// 成功の見込み
	public int nPlayer;				// 受ける選手（-1:シュート）
	public int nVAngle;				// 蹴り上げる角度の段
	public Vector2 pos;				// 目標の位置
	public PLAYER player;			// 蹴る選手（写し）
	public int timeKick;			// 蹴る時刻
	public Vector2 posKick;			// 蹴る位置
	public Vector3 vecTouch;		// 蹴る時のボールの位置（選手の向きから）
	public Vector2[,] posPlayer_;	// [チーム, 選手] 蹴る時の位置
}
