/// <summary>
/// 操作方法（g_.nOperation: 0 スタイラス 1 タッチ 2 マウス）
/// </summary>
public enum OPERATION : int
{
	WIPE = 1,			// 指でなぞるタッチ
}
