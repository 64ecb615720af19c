/// <summary>
/// ゲームの角度の定数
/// </summary>
internal static class MathF
{
	public const float pihalf = UnityEngine.Mathf.PI / 2f;	// 90 度
}
