/// <summary>
/// 操作の種類（input.nState）。
/// </summary>
public enum TYPESTATE : int
{
	NONE = 0,			// モーション遷移
	TOUCH = 1,			// タップ・ドラッグでドリブル
	FLICK_45 = 2,		// ダブルタップ
	HOLD = 3,			// 選手を選んで動かす
	FLICK_90 = 4,		// キック・シュート
	FLICK_135 = 5,		// ドラッグ開始: ためたキックをやめる
	FAKEDRIBBLE = 6,	// 戻すスワイプ
	FAKE = 7,			// フェイント
	JUMP = 8,
	DRAG = 9,			// スペースへ走らせる
}
