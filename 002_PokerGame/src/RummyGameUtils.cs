/// <summary>
/// Rummy helpers.
/// </summary>
public class RummyGameUtils
{
    private static readonly RummyGameUtils instance = new RummyGameUtils();

    public static RummyGameUtils Instance
    {
        get
        {
            return instance;
        }
    }

    public int getLastPlayedStake()
    {
        return 0;
    }
}
