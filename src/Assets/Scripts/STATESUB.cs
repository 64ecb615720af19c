/// <summary>
/// 選手の補助の状態（player.bStateSub_ の番号）。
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
