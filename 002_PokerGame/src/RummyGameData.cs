using CommonMessage;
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

    /// <summary>
    /// X of the first hand card's centre; the hand is laid out around the middle of the screen, so
    /// it is set again with each layout.
    /// </summary>
    public static float CARD_START_X;

    private static readonly RummyGameData instance = new RummyGameData();

    /// <summary>Size of a hand card, taken from the card prefab when the hand is dealt.</summary>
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

    /// <summary>
    /// A printed joker ("j") and every card of the wild joker's number, whatever its suit: with the
    /// wild joker "7h", "7s" is a joker too.
    /// </summary>
    public bool isJokerCard(string cardValue)
    {
        if ("j".Equals(cardValue))
        {
            return true;
        }
        GameSetup gameSetup = GameData.Instance.getSocketMessage<GameSetup>();
        return gameSetup != null && gameSetup.jokerCard != null
            && RummyGameUtils.Instance.getCardData(cardValue).cardNumber == RummyGameUtils.Instance.getCardData(gameSetup.jokerCard).cardNumber;
    }

    public bool isDealsRummy()
    {
        return false;
    }

    /// <summary>The text of the predefined chat message of that name, or null.</summary>
    public string getChatTemplateData(string msgName)
    {
        PredefinedMsgResponse response = GameData.Instance.getSocketMessage<PredefinedMsgResponse>();
        return response != null ? response.getText(msgName) : null;
    }
}
