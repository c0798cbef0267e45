namespace CommonBridge
{
    /// <summary>
    /// The poker bottom bar's buttons; each value is the button's slot in the bar.
    /// </summary>
    public enum GamePlayButtons
    {
        FOLD = 0,
        CALL = 1,
        RAISE = 2,
        CHECK = 3,
        BET = 4,
        ALLIN = 5,
        CHECK_CHECK = 6,
        CHECK_FOLD = 7,
        CHECK_CALL = 8,
        CHECK_OR_FOLD = 9,
        CALL_ANY = 10,
        BET_ACTIVE = 11
    }
}
