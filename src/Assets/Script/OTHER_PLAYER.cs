/// <summary>
/// 国ごとの選手の能力（ID_SKILL）と見た目
/// </summary>
public class OTHER_PLAYER
{
    /// <summary>
    /// Plain int fields with no methods; whoever builds an instance fills every value.
    /// </summary>
    public int nSpeed;
    public int nAccelerate;
    public int nDribble;
    public int nShot;
    public int nLengthAnim;
    public int nMesh;
    public int nTexture;
}
