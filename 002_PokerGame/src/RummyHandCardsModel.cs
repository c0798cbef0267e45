using System.Collections.Generic;

/// <summary>
/// The rummy hand: its groups of cards in the order they lie, and whether each group is a valid
/// set.
/// </summary>
public class RummyHandCardsModel
{
    private static readonly RummyHandCardsModel instance = new RummyHandCardsModel();

    /// <summary>Horizontal distance between two neighbouring hand cards, as a share of a card's width.</summary>
    private const float CARD_GAP = 0.6f;

    private List<List<RummySingleCard>> handCards = new List<List<RummySingleCard>>();

    public static RummyHandCardsModel Instance
    {
        get
        {
            return instance;
        }
    }

    public float getCardGap()
    {
        return RummyGameData.Instance.cardWidth * CARD_GAP;
    }

    public List<List<RummySingleCard>> getHandCards()
    {
        return handCards;
    }

    public void setHandCards(List<List<RummySingleCard>> groups)
    {
        handCards = groups;
    }

    public int cardCount
    {
        get
        {
            int count = 0;
            foreach (List<RummySingleCard> group in handCards)
            {
                count += group.Count;
            }
            return count;
        }
    }

    /// <summary>
    /// Moves a card to the place of the card at slot (counted over the whole hand, from 0): it goes
    /// into that card's group, before it, or after it when the card comes from the left in the same
    /// group. A group left empty is removed.
    /// </summary>
    public void moveCard(RummySingleCard card, int slot)
    {
        List<RummySingleCard> target = handCards[handCards.Count - 1];
        int index = target.Count;
        foreach (List<RummySingleCard> group in handCards)
        {
            if (slot < group.Count)
            {
                target = group;
                index = slot;
                break;
            }
            slot -= group.Count;
        }
        List<RummySingleCard> source = handCards.Find(group => group.Contains(card));
        source.Remove(card);
        target.Insert(System.Math.Min(index, target.Count), card);
        if (source.Count == 0)
        {
            handCards.Remove(source);
        }
    }

    /// <summary>
    /// A group is valid as a pure sequence, a sequence with jokers or a set. A sequence is three or
    /// more cards of one suit with consecutive numbers, the ace before the 2 or after the king; in
    /// a pure one every card stands for itself (a card of the wild joker's number may sit in its
    /// own place), otherwise jokers fill the missing numbers. A set is three or four cards of one
    /// number and different suits, jokers standing for missing ones.
    /// </summary>
    public bool isValidSet(int groupIndex)
    {
        List<RummySingleCard> cards = handCards[groupIndex];
        return isSequence(cards, false) || isSequence(cards, true) || isSet(cards);
    }

    private bool isSequence(List<RummySingleCard> cards, bool withJokers)
    {
        List<RummySingleCard> natural = withJokers ? cards.FindAll(card => !card.isJoker) : cards;
        if (cards.Count < 3 || natural.Exists(card => card.cardSuit == "j" || card.cardSuit != natural[0].cardSuit))
        {
            return false;
        }
        int jokers = cards.Count - natural.Count;
        return fitsSequence(natural, jokers, false) || fitsSequence(natural, jokers, true);
    }

    /// <summary>
    /// True when the numbers are all different and the jokers are enough to fill the gaps between
    /// them; with aceHigh the ace counts as 14.
    /// </summary>
    private bool fitsSequence(List<RummySingleCard> natural, int jokers, bool aceHigh)
    {
        List<int> numbers = natural.ConvertAll(card => aceHigh && card.cardNumber == 1 ? 14 : card.cardNumber);
        numbers.Sort();
        for (int i = 1; i < numbers.Count; i++)
        {
            int gap = numbers[i] - numbers[i - 1] - 1;
            if (gap < 0)
            {
                return false;
            }
            jokers -= gap;
        }
        return jokers >= 0;
    }

    private bool isSet(List<RummySingleCard> cards)
    {
        List<RummySingleCard> natural = cards.FindAll(card => !card.isJoker);
        List<string> suits = new List<string>();
        foreach (RummySingleCard card in natural)
        {
            if (card.cardNumber != natural[0].cardNumber || suits.Contains(card.cardSuit))
            {
                return false;
            }
            suits.Add(card.cardSuit);
        }
        return cards.Count >= 3 && cards.Count <= 4;
    }
}
