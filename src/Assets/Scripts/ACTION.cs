/// <summary>
/// 守る選手・GK の動作（player.nState）。値は PLAYER_STATE と同じ状態。
/// </summary>
public enum ACTION : int
{
	/// <summary>
	/// Each member reuses a PLAYER_STATE number, so it can be cast straight into player.nState, as
	/// Play does with ACTION.CATCH.
	/// </summary>
	SLIDE = (int)PLAYER_STATE.BLOWN_AWAY2,	// 滑っている間
	SCORCH = (int)PLAYER_STATE.SCORCH,
	MISS = (int)PLAYER_STATE.MISS,
	CATCH = (int)PLAYER_STATE.CATCH,
	CLEAR = (int)PLAYER_STATE.CLEAR,
	SET_POINT = (int)PLAYER_STATE.KICK_TO,			// ユーザーが動かしている選手
	GIVEUP = (int)PLAYER_STATE.STOP,				// ロンドで位置に戻らない
	FINISH_CATCH = (int)PLAYER_STATE.FINISH_CATCH,
	/// <summary>
	/// Equal to FINISH_CATCH, so a switch over ACTION can't use both as case labels.
	/// </summary>
	SUCCESS_KEEP = (int)PLAYER_STATE.FINISH_CATCH,
}
