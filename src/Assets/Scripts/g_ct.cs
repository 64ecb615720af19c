/// <summary>
/// フィールドの大きさ（Play.Awake がスタジアムごとに決める）
/// </summary>
public static class g_ct
{
	/// <summary>
	/// All these fields are zero until assigned, and being static, one stadium's sizes stay until
	/// the next assignment.
	/// </summary>
	public static float width, height;						// タッチライン・ゴールライン
	public static float lengthFreeKick;					// フリーキックで離れる距離
	public static float radiusCircle;						// センターサークル
	public static float widthPenaltyArea, heightPenaltyArea;
	public static float widthGoalArea, heightGoalArea;
	public static float lengthPenaltySpot;
	public static float widthWallArea, heightWallArea;		// スタジアムの壁
	public static float lengthWallArea;					// 壁の高さ
	public static float widthGoal, heightGoal, lengthGoal;	// ゴールの幅・奥行き（y）・高さ（z）
}
