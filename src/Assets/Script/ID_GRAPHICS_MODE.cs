/// <summary>
/// 画質（0 は低画質、2 はミドル）
/// </summary>
public enum ID_GRAPHICS_MODE : int
{
    FAST = 0,
    NORMAL = 2,
    GOOD = 4,
}
