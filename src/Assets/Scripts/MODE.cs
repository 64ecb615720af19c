/// <summary>
/// 試合の局面（m_nMode, m_nModeNext）。R は チーム 0 の、L は チーム 1 のリスタート。
/// 数は Update_mode / CheckRestart（ProjectD/Play.cs）の数での比べ方から。
/// 後ろの別名は InputMain・GetZonePos（Play.7.cs）の呼び名（各 switch で値が重ならない）。
/// </summary>
public enum MODE : int
{
	PLAYON = 0,		// SetModePlayon; AI は 0 でだけ動く（Play.4.cs:501）
	KO_R0 = 1,		// スローイン: ボールは頭の上（ProjectD/Play.cs:225）、低い弾道（Scripst/Play.cs:36）
	KO_R1 = 2,
	KO_L1 = 3,
	KO_L0 = 4,
	GK_R0 = 5,		// ゴールキック
	GK_R1 = 6,
	GK_L1 = 7,
	GK_L0 = 8,
	KI_R0 = 9,		// コーナーキック
	KI_R1 = 10,
	KI_L1 = 11,
	KI_L0 = 12,
	FK_R0 = 13,		// フリーキック: ドリブル開始（Play-input.cs:469, Play.3.cs:535）
	FK_L1 = 14,
	KI_C0 = 15,		// キックオフ: Start_mode が始める（Script/Play.3.cs:653）
	KI_C1 = 16,
	PK_R0 = 17,		// PK: 守る GK はゴールライン（Script/Play.2.cs:57, 230）
	PK_L1 = 18,
	FR_R0 = 19,		// GK が手に持つ: 衝突なし（PastCode/Play.cs:670）、ミスは FR_L1 が数える（ProjectD/Play.cs:11, 570）
	FR_L1 = 20,
	GOAL_ = 21,
	GOAL2 = 22,		// ステージ成功（ProjectD/Play.cs:650）
	HALFTIME = 23,
	// 24: 試合中と同じくフォーメーションが変わる（Script/Play.3.cs:147）
	HALFTIME2 = 25,
	HALFTIME3 = 26,
	RONDO = 27,
	RONDO2 = 28,
	RONDO3 = 29,	// ミス・ゲームオーバー（ProjectD/Play.cs:13 の 29, Play.2.cs:692 の BGM）

	NORMAL = PLAYON,
	NORMAL_LEFT = KO_R0,
	NORMAL_RIGHT = KO_R1,
	TACKLE_RIGHT = KO_L1,
	TACKLE_LEFT = KO_L0,
	GOALKICK_NORMAL2 = GK_R0,		// ペナルティエリア 0 を空ける（Play.7.cs:934）
	FREEKICK_NORMAL_LEFT = GK_R1,
	GOALKICK_NORMAL = GK_L1,		// ペナルティエリア 1 を空ける（Play.7.cs:954）
	FREEKICK_ZEN1 = GK_L0,
	CORNERKICK_NORMAL_LEFT = KI_R0,	// y < 0 の隅（Play.7.cs:779）
	CORNERKICK_ZEN_LEFT = KI_R1,
	CORNERKICK_NORMAL_RIGHT = KI_L1,
	CORNERKICK_ZEN_RIGHT = KI_L0,
	FREEKICK_ZEN2 = FK_R0,
	FREEKICK_NORMAL_RIGHT = FK_L1,
	THROWIN_SHOOT = KI_C0,			// ステージのシュート: 守る側は壁を作る（Play.7.cs:974）、蹴る側は触ってよい
	THROWIN_SHOOT2 = KI_C1,
	PK_NORMAL1 = PK_R0,
	PK_NORMAL2 = PK_L1,
	FREEKICK_LOOSEBALL = FR_R0,
	FREEKICK_LOOSEBALL2 = FR_L1,
	PK_TRY1 = GOAL_,				// 操作なし（Play.7.cs:146）
	PK_TRY2 = GOAL2,
	KICKOFF1 = HALFTIME,
	KICKOFF2 = HALFTIME2,
	KICKOFF3 = HALFTIME3,
	REST = RONDO,
	PROTECT = RONDO2,
	MATCH = RONDO3,
}
