/// <summary>
/// 選手の状態（player.nState）。
/// 27 より前は「〜へ」の動作（CalcPlayerAction）、27 からは続く状態（CalcPlayerStay）。
/// </summary>
public enum PLAYER_STATE : int
{
	/// <summary>
	/// The values are spaced apart on purpose. The 27 boundary in the summary decides which
	/// calculation handles a state, so a new value must be put on the correct side of 27.
	/// </summary>
	STAND_TO = 0,
	HOLD = 4,				// ドリブルで次に触る
	FOUL_KICK = 8,			// 倒れながら蹴る
	KICK = 9,				// 入力の向きへ蹴る
	SELECT_TO = 10,
	KICKED_TO = 12,
	CHASE_TO = 20,
	SCORCH = 21,			// タックル
	JUMP_TO = 24,
	MISS = 26,				// 決められた GK

	CATCH = 29,				// GK がボールを持つ
	WAIT_TO = 30,
	MOVE_TO = 31,
	SHOOTABLE_TO = 32,		// ボールへ走って蹴る
	KICK_CHARGE = 33,		// 振りの時刻を待つ
	DIRECT_KICK = 34,		// 動くボールへ走って蹴る（ダイレクト）
	PROTECT = 35,			// ボールを持ってクリックを待つ
	RECEIVE = 36,			// 受ける
	CLEAR = 37,				// ボールに当たれる時を待つ
	BLOWN_AWAY = 39,		// 当たられた
	BLOWN_AWAY2 = 40,
	DECOY_RUN = 42,			// おとりの走り
	KICK_TO = 43,			// ユーザーの指す所へ
	DASH_TO = 44,			// ダッシュ
	SLOW_TO = 45,			// 止まるまで減速
	STOP = 46,				// 止まったら STAND_TO
	FINISH_CATCH = 47,		// モーションの終わりを待つ

	/// <summary>
	/// These names share a value with an earlier member. A switch cannot list both a name and its
	/// alias, and Enum.ToString on such a value may print either name.
	/// </summary>
	NONE = STAND_TO,
	DRIBBLE = STAND_TO,
	DRIBBLE_END = CHASE_TO,
	DRIBBLE_DECOY = SELECT_TO,
	SUB_CHANGE1 = KICKED_TO,
	SUB_CHANGE2 = SHOOTABLE_TO,
	SUB_CHANGE_INTERFERENCE1 = DIRECT_KICK,
	PK = SLOW_TO,
	KICK_END = MOVE_TO,		// キャンセル
	/// <summary>
	/// RUN is the only alias with a value of its own; 22 is below 27.
	/// </summary>
	RUN = 22,				// スペースへ走り出す
	SOMEONEPASS = WAIT_TO,	// パスを待つ
	NEXTBALL = RECEIVE,
	SHOOT = SHOOTABLE_TO,
	FINALKICK = SHOOTABLE_TO,
	QUICKTHROWIN = DIRECT_KICK,
	CHANCLE = FINISH_CATCH,
	TACKLED = BLOWN_AWAY,
}
