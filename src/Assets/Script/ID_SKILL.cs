/// <summary>
/// 選手の能力
/// </summary>
public enum ID_SKILL : int
{
    LOW = 0,
    MEDIUM,
    HIGH,
    VERY_HIGH,
    S,
    SS,
    SSS,
}
