using System.Collections.Generic;

/// <summary>
/// The rummy hand: its groups of cards and whether each group is a valid set.
/// </summary>
public class RummyHandCardsModel
{
    private static readonly RummyHandCardsModel instance = new RummyHandCardsModel();

    public static RummyHandCardsModel Instance
    {
        get
        {
            return instance;
        }
    }

    public float getCardGap()
    {
        return 0;
    }

    public List<List<RummySingleCard>> getHandCards()
    {
        return null;
    }

    public bool isValidSet(int groupIndex)
    {
        return false;
    }
}
