/// <summary>
/// ユニフォームの明るさ（隣り合う値は差が 1）
/// </summary>
public enum ID_BRIGHTNESS : int
{
    LIGHT = 0,
    MEDIUM,
    DARK,
}
