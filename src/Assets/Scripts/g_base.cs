/// <summary>
/// ボールと選手の基本の値（Play.Awake が決める。速さは /ms）
/// </summary>
public static class g_base
{
	public static float speedRun, speedRun2;		// 選手の走る速さ
	public static float fBallSize;					// ボールの直径
	public static float speedBallFall;				// 重力
	public static float speedBallDownAir;			// 空気の抵抗
	public static float speedBallDownGrass;		// 芝の抵抗
	public static float fBallBoundRatio;			// 跳ね返り
	public static float fBallSkidRatio;			// 弾んだ時の減速
}
