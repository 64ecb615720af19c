/// <summary>
/// ユニフォームの明るさ
/// </summary>
public enum ID_BRIGHTNESS : int
{
    LIGHT = 0,
    MEDIUM,
    DARK,
}
