using System.Collections.Generic;

/// <summary>
/// Joker rules of the teen patti variations.
/// </summary>
public class Variation
{
    public static Variation instance;

    public string[] getJokerCardsArray(List<string> cardList, List<string> jokerCards)
    {
        return null;
    }

    public bool isThisAJokerCard(List<string> jokers, string card)
    {
        return false;
    }
}
