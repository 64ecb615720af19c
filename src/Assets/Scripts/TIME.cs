/// <summary>
/// g_play.nTime のうち、シュートの後の時間帯（1 開始前、2 シュート中、3 成功: ProjectD/Play.cs:633、9 終わり: ProjectD/Play.cs:17）。
/// この間はウォームアップの枠（CollideShotMarker）がボールを止めない（src/Play.cs:459）。
/// </summary>
public enum TIME : int
{
	CORNER = 3,
	GOALKICK = 9,
}
