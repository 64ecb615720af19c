/// <summary>
/// 操作の種類（input.nState）。数は GetInputData（ZAssembly/Play/Play-input.cs）が入れる値から。
/// </summary>
public enum TYPESTATE : int
{
	NONE = 0,			// Play-input.cs:634「0:モーション遷移」
	TOUCH = 1,			// タップ・ドラッグでドリブル（Play-input.cs:576）
	FLICK_45 = 2,		// ダブルタップ（Play-input.cs:599）
	HOLD = 3,			// 選手を選んで動かす（Play-input.cs:312, 628 の nPlayer）
	FLICK_90 = 4,		// キック・シュート（Play-input.cs:482 の nVAngle）
	FLICK_135 = 5,		// ドラッグ開始（Play-input.cs:349）: ためたキックをやめる
	FAKEDRIBBLE = 6,	// 戻すスワイプ（Play-input.cs:364）
	FAKE = 7,			// フェイント（GetInputData は作らない）
	JUMP = 8,			// Play-input.cs:302
	DRAG = 9,			// スペースへ走らせる（Play-input.cs:318, 504 の nPlayer・nSpeed 15）
	// 10: ドラッグ中（Play-input.cs:634）
}
