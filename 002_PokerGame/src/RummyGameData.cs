using RummyMessage;

/// <summary>
/// State and helpers of the rummy table.
/// </summary>
public class RummyGameData
{
    public enum RummyLobbyItemList
    {
        LOW_STAKES_TABLE,
        EXTREME_STAKES_TABLE
    }

    public const float CARD_START_X = 0;

    private static readonly RummyGameData instance = new RummyGameData();

    public float cardWidth;
    public float cardHeight;
    public bool isTournamentStarted;
    public bool isMegaBonusPRTempleteShown;
    public bool isDRResultPopupOpened;

    public static RummyGameData Instance
    {
        get
        {
            return instance;
        }
    }

    public TrnPlayerList setTrnPlayerList
    {
        set
        {
        }
    }

    public bool isJokerCard(string cardValue)
    {
        return false;
    }

    public bool isDealsRummy()
    {
        return false;
    }

    public string getChatTemplateData(string msgName)
    {
        return null;
    }
}
