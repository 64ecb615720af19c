/// <summary>
/// g_play.nTime のうち、シュートの後の時間帯（3 成功、9 終わり）。
/// </summary>
public enum TIME : int
{
	CORNER = 3,
	GOALKICK = 9,
}
