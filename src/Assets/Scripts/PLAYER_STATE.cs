/// <summary>
/// 選手の状態（player.nState）。
/// 27 より前は「〜へ」の動作: CalcPlayer が 27 以上になるまで CalcPlayerAction を呼ぶ（play.6.cs:699）。
/// 27 からは続く状態: CalcPlayerStay が毎フレーム見る（Script/Play.2.cs の case 27..47）。
/// 名前は Script/Play.2.cs の注釈（// move_to など）から。後ろの別名は Play.7.cs・Play.5.cs の呼び名
/// （数の証拠がないものは、似た動きの状態に寄せた）。
/// </summary>
public enum PLAYER_STATE : int
{
	STAND_TO = 0,			// Script/Play.2.cs:1090; リスタートで皆 0（ProjectD/Play.cs:494）
	HOLD = 4,				// ドリブルで次に触る（MOVE_TO から nNext > 0 で: Script/Play.2.cs:514）
	KICKABLE_TO = 5,
	CATCHED_TO = 6,
	HOOKED_TO = 7,
	FOUL_KICK = 8,			// 倒れながら蹴る（数の証拠なし）
	KICK = 9,				// 入力の向きへ蹴る: KICK_CHARGE が振りの時刻に 9 にする（Script/Play.2.cs:822）
	SELECT_TO = 10,
	KICKED_TO = 12,
	RECEIVE_TO = 17,
	SLIDE = 18,				// timeSliding で 18（Script/Play.2.cs:347）、CheckFoul がスライディングを見る（ProjectD/Play.cs:603）
	CATCH_TO = 19,
	CHASE_TO = 20,
	SCORCH = 21,			// CheckFoul のもう一つのタックル（数の証拠なし）
	JUMP_TO = 24,
	ZONE_TO = 25,			// ロンドで皆が位置に戻る（ProjectD/Play.cs:546）
	MISS = 26,				// 決められた GK（ProjectD/Play.cs:646、数の証拠なし）

	STAND = 27,				// 位置に着く（Script/Play.2.cs:22）
	BACK_TO = 28,			// モーションの終わりを待つ（Script/Play.2.cs:1062）
	CATCH = 29,				// GK がボールを持つ: CheckRestart が見る（ProjectD/Play.cs:640）、CalcPlayerStay にない
	WAIT_TO = 30,
	MOVE_TO = 31,
	SHOOTABLE_TO = 32,		// ボールへ走って蹴る（キックのモーション: Play_Base_header_.cs:73）
	KICK_CHARGE = 33,		// 振りの時刻を待つ（Script/Play.2.cs:819）、キャンセルできる（Play.7.cs:514）
	KICKED = 34,			// 蹴った後、ボールが遅くなったら選ぶ（Script/Play.2.cs:940）
	PROTECT = 35,			// ボールを持ってクリックを待つ（Script/Play.2.cs:1095）
	RECEIVE = 36,			// 受ける（Script/Play.2.cs:628）
	CLEAR = 37,				// ボールに当たれる時を待つ（collidable_to: Script/Play.2.cs:755）
	PRESS = 38,				// プレス（press_to: Script/Play.2.cs:1201）
	BLOWN_AWAY = 39,		// 当たられた（angleLean: Script/Play.2.cs:1299）
	BLOWN_AWAY2 = 40,
	LOST = 41,				// ボールを失った（timeLost: Script/Play.2.cs:1433）
	DECOY_RUN = 42,			// おとりの走り（数の証拠なし、CalcPlayerStay にない）
	KICK_TO = 43,			// ユーザーの指す所へ（Script/Play.2.cs:1447）
	DASH_TO = 44,			// ダッシュ（Script/Play.2.cs:382）
	SLOW_TO = 45,			// 止まるまで減速（Script/Play.2.cs:375）
	STOP = 46,				// 止まったら STAND_TO（Script/Play.2.cs:1463）
	FINISH_CATCH = 47,		// モーションの終わり（bStateSub_[4]）を待つ（Script/Play.2.cs:1470）

	NONE = STAND_TO,
	DRIBBLE = STAND_TO,		// 選ばれなくなった選手はチームの動きに戻る（Play.7.cs:370）
	DRIBBLE_END = CHASE_TO,	// ボールが速ければ追う（Play.7.cs:415）
	DRIBBLE_DECOY = SELECT_TO,	// 選ばれた選手（Play.7.cs:445）
	SUB_CHANGE1 = KICKED_TO,	// 蹴る途中は入力を受けない（Play.7.cs:363）
	SUB_CHANGE2 = SHOOTABLE_TO,
	SUB_CHANGE_INTERFERENCE1 = KICKED,
	PK = SLOW_TO,
	KICK_END = MOVE_TO,		// キャンセル（Play.7.cs:525）
	RUN = 22,				// スペースへ走り出す（Play.7.cs:468）: InputRun は状態だけ変えるので、向き・速さは CalcPlayerAction が入力から（走る間は DASH_TO）
	SOMEONEPASS = WAIT_TO,	// パスを待つ（Play.5.cs:289）
	NEXTBALL = RECEIVE,
	SHOOT = SHOOTABLE_TO,
	FINALKICK = SHOOTABLE_TO,
	QUICKTHROWIN = KICKED,
	CHANCLE = FINISH_CATCH,
	TACKLED = BLOWN_AWAY,
}
