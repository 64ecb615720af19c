/// <summary>
/// スペースへの走り: 操作としては RUN（input.nState）、走っている選手は STRETCH（player.nState）
/// </summary>
public enum STATE : int
{
	RUN = (int)TYPESTATE.DRAG,
	STRETCH = (int)PLAYER_STATE.DASH_TO,
}
