namespace ServerCommunication.CommonMessage.Response
{
    /// <summary>
    /// Keeps the namespace that PokerGamePlayButtonScript imports; nothing in it is used yet.
    /// </summary>
    internal static class ResponsePlaceholder
    {
    }
}
