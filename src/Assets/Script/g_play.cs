/// <summary>
/// 試合の状態
/// </summary>
public static class g_play
{
    /// <summary>
    /// Play sets this from 1 to 2 when the input team touches the ball, and shows the miss text
    /// while it is 9.
    /// </summary>
    public static int nTime;                // 試合の時間帯（ID_TIME）
    public static int nEndTime;             // 終了時刻（分）
    /// <summary>
    /// Each two-element array is indexed by team 0 or 1 and stays null until Initialize runs.
    /// </summary>
    public static int[] nGoal_;             // [2] 得点
    public static int[] nShot_;             // [2] シュート
    public static int[] nSog_;              // [2] 枠内シュート
    public static int[] nFoul_;             // [2] ファウル
    public static int[] timeBp_;            // [2] ボール保持時間
    public static int[] nPlayerCount1st_;   // [2] 前半の人数
    public static int[] nPlayerCount2nd_;   // [2] 後半の人数

    /// <summary>
    /// 新しい試合のために初期化する
    /// </summary>
    public static void Initialize()
    {
        nTime = 0;
        nEndTime = 0;
        nGoal_ = new int[2];
        nShot_ = new int[2];
        nSog_ = new int[2];
        nFoul_ = new int[2];
        timeBp_ = new int[2];
        // Both halves start at eleven players per side; the new counter arrays start at zero.
        nPlayerCount1st_ = new int[] { 11, 11 };
        nPlayerCount2nd_ = new int[] { 11, 11 };
    }
}
