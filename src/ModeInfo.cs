/// <summary>
/// The play mode the player picked: the levels, or free mode.
/// </summary>
public class ModeInfo
{
    private static ModeInfo sington = new ModeInfo();

    public bool freeMode;

    public static ModeInfo GetSington()
    {
        return sington;
    }

    public bool IsInFreeMode()
    {
        return freeMode;
    }
}
