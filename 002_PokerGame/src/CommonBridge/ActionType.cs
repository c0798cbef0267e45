namespace CommonBridge
{
    /// <summary>
    /// Player action codes sent in a poker game play message.
    /// </summary>
    public enum ActionType
    {
        FOLD,
        CHECK,
        CHIP_UPVALUE,
        CHIP_MEDIUMVALUE
    }
}
