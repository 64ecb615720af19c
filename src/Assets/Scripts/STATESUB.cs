/// <summary>
/// 選手の補助の状態（player.bStateSub_ の番号）。
/// 数で使う番号: 0 ドリブルで触る（Script/Play.2.cs:1012）、1 オフサイドの位置（ProjectD/Play.cs:587）、
/// 2・3・4・5・8・10、11 試合に出ない選手（play.6.cs:510）。名前の付いたものは空いた番号に。
/// </summary>
public enum STATESUB : int
{
	SPRINT = 6,
	SHOOT_TRY = 7,
	GK_CATCH_READY = 9,
	MIDDLE_ATTACK = 12,
	PASS = 13,
	PROTECTING = 14,
	MAX = 15,			// bStateSub_ の大きさ
}
