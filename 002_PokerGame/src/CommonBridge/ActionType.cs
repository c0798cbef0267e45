namespace CommonBridge
{
    /// <summary>
    /// Player action codes sent in a poker game play message: a bet is sent as CHIP_UPVALUE and a
    /// raise as CHIP_MEDIUMVALUE, each with the slider's amount.
    /// </summary>
    public enum ActionType
    {
        FOLD,
        CHECK,
        CALL,
        CHIP_UPVALUE,
        CHIP_MEDIUMVALUE,
        ALLIN
    }
}
