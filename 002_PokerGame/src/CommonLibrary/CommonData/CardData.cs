namespace CommonLibrary.CommonData
{
    /// <summary>
    /// One rummy card: suit, rank, value string and flags.
    /// </summary>
    public class CardData
    {
        public string cardSuit;

        public int cardNumber;

        public string cardValue;

        public int cardScore;

        public bool isJoker;

        public bool isOpenCard;
    }
}
