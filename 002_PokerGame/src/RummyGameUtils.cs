using CommonLibrary;
using CommonLibrary.CommonData;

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

    /// <summary>
    /// The stake the rummy play button showed last (PlayButton keeps it per button name).
    /// </summary>
    public int getLastPlayedStake()
    {
        return LocalStorageUtility.getIntValue("RUMMY" + "lastPlayedAnte");
    }

    /// <summary>
    /// A card from its value: the number, then the suit letter ("13s" is the king of spades, "1h"
    /// the ace of hearts). The printed joker "j" has suit "j" and number 0.
    /// </summary>
    public CardData getCardData(string cardValue)
    {
        CardData data = new CardData();
        data.cardValue = cardValue;
        data.cardSuit = cardValue.Substring(cardValue.Length - 1);
        data.cardNumber = cardValue.Length > 1 ? int.Parse(cardValue.Substring(0, cardValue.Length - 1)) : 0;
        return data;
    }
}
