/// <summary>
/// ユニフォームの色（Play.GetColorGap: 0 白に近いのは 3,5,7、1 黒に近いのは 2,4,6）
/// </summary>
public enum ID_COLOR : int
{
    WHITE = 0,
    BLACK,
    RED,
    YELLOW,
    GREEN,
    SKY_BLUE,
    BLUE,
    PURPLE,
}
