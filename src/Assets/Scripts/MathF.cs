/// <summary>
/// ゲームの角度の定数（Play.5.cs の MathF.pihalf。System.MathF にはないので、この名前はこのクラスを指す）
/// </summary>
internal static class MathF
{
	public const float pihalf = UnityEngine.Mathf.PI / 2f;	// 90 度
}
