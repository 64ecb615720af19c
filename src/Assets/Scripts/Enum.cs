/// <summary>
/// 局面の別の呼び名（Assets/Play.cs の Update が m_nMode を比べる）。
/// 値は MODE の同じ局面（ステージの局面に当たるもの以外は数の証拠なし）。
/// System.Enum を使う行はないので、この名前はこのクラスを指す（外から見えないよう internal）。
/// </summary>
internal static class Enum
{
	public enum EPlayMode : int
	{
		E_PLAYMODE_WARMUP = (int)MODE.PLAYON,		// ボール保持の時間を数える（Assets/Play.cs:411）、m_bQuick が終わる（:469）
		E_PLAYMODE_LINEOUT = (int)MODE.KO_R0,
		E_PLAYMODE_THROWIN = (int)MODE.KO_L1,
		E_PLAYMODE_GOALKICK = (int)MODE.GK_R0,
		E_PLAYMODE_CORNERKICK = (int)MODE.KI_R0,
		E_PLAYMODE_FREEKICK = (int)MODE.FK_R0,
		E_PLAYMODE_FOUL = (int)MODE.FK_L1,
		E_PLAYMODE_KICKOFF = (int)MODE.KI_C0,
		E_PLAYMODE_OFFSIDE = (int)MODE.KI_C1,		// カード・オフサイド: 数での比べ方がないので空いた局面に
		E_PLAYMODE_PENALTYSHOT = (int)MODE.PK_R0,
		E_PLAYMODE_YELLOWCARD = (int)MODE.PK_L1,
		E_PLAYMODE_BALLPLAY = (int)MODE.FR_R0,
		E_PLAYMODE_BALLLESS = (int)MODE.FR_L1,
		E_PLAYMODE_GOAL = (int)MODE.GOAL_,
		E_PLAYMODE_SUCCESS = (int)MODE.GOAL2,
		E_PLAYMODE_TIMEUP = (int)MODE.HALFTIME,
		E_PLAYMODE_PLAY = 24,
		E_PLAYMODE_ADDITIONALTIME = (int)MODE.HALFTIME2,
		E_PLAYMODE_REDCARD = (int)MODE.HALFTIME3,
		E_PLAYMODE_MISS = (int)MODE.RONDO3,
	}
}
