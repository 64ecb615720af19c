/// <summary>
/// ユニフォームの色
/// </summary>
public enum ID_COLOR : int
{
    /// <summary>
    /// OTHER_TEAM stores these as plain ints, so this order fixes the stored values.
    /// </summary>
    WHITE = 0,
    BLACK,
    RED,
    YELLOW,
    GREEN,
    SKY_BLUE,
    BLUE,
    PURPLE,
}
