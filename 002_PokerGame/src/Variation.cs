using System;
using System.Collections.Generic;

/// <summary>
/// Joker rules of the teen patti variations. A card is its rank (A, 2 to 10, J, Q, K) then its suit
/// (S, H, D or C): "10H". A joker card makes every card of its rank a joker, and a joker stands in for
/// whatever card gives the best hand.
/// </summary>
public class Variation
{
    public static Variation instance = new Variation();

    public const string SUITS = "SHDC";

    static readonly string[] RANKS = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

    /// <summary>0 for an ace up to 12 for a king.</summary>
    public static int getRankIndex(string card)
    {
        return Array.IndexOf(RANKS, card.Substring(0, card.Length - 1));
    }

    /// <summary>
    /// The hand with each joker replaced by the card that makes the best hand; a joker that cannot
    /// do better keeps its own face.
    /// </summary>
    public string[] getJokerCardsArray(List<string> cardList, List<string> jokerCards)
    {
        string[] best = cardList.ToArray();
        long bestScore = getHandScore(best);
        replaceJokers(cardList.ToArray(), 0, jokerCards, best, ref bestScore);
        return best;
    }

    public bool isThisAJokerCard(List<string> jokers, string card)
    {
        return jokers != null && jokers.Exists(joker => getRankIndex(joker) == getRankIndex(card));
    }

    private void replaceJokers(string[] hand, int index, List<string> jokerCards, string[] best, ref long bestScore)
    {
        if (index == hand.Length)
        {
            long score = getHandScore(hand);
            if (score > bestScore)
            {
                bestScore = score;
                hand.CopyTo(best, 0);
            }
            return;
        }
        string dealt = hand[index];
        if (!isThisAJokerCard(jokerCards, dealt))
        {
            replaceJokers(hand, index + 1, jokerCards, best, ref bestScore);
            return;
        }
        foreach (string rank in RANKS)
        {
            foreach (char suit in SUITS)
            {
                string card = rank + suit;
                if (card == dealt || Array.IndexOf(hand, card) < 0)
                {
                    hand[index] = card;
                    replaceJokers(hand, index + 1, jokerCards, best, ref bestScore);
                }
            }
        }
        hand[index] = dealt;
    }

    /// <summary>
    /// Orders three-card hands: trail, pure sequence, sequence, colour, pair, high card, then the
    /// ranks (the pair's first), ace high; A-2-3 is the second sequence after A-K-Q.
    /// </summary>
    private static long getHandScore(string[] hand)
    {
        int[] values = new int[hand.Length];
        for (int i = 0; i < hand.Length; i++)
        {
            int rank = getRankIndex(hand[i]);
            values[i] = rank == 0 ? 14 : rank + 1;
        }
        Array.Sort(values);
        Array.Reverse(values);
        char suit = hand[0][hand[0].Length - 1];
        bool colour = Array.TrueForAll(hand, card => card[card.Length - 1] == suit);
        bool sequence = (values[0] == values[1] + 1 && values[1] == values[2] + 1) || (values[0] == 14 && values[1] == 3 && values[2] == 2);
        int category = 0;
        if (values[0] == values[2])
        {
            category = 5;
        }
        else if (sequence)
        {
            category = colour ? 4 : 3;
        }
        else if (colour)
        {
            category = 2;
        }
        else if (values[0] == values[1] || values[1] == values[2])
        {
            category = 1;
            if (values[1] == values[2])
            {
                values[2] = values[0];
                values[0] = values[1];
            }
        }
        return ((category * 15L + values[0]) * 15 + values[1]) * 15 + values[2];
    }
}
