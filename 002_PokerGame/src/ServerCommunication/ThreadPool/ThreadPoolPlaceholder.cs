namespace ServerCommunication.ThreadPool
{
    /// <summary>
    /// Keeps the namespace that the payment popups import; nothing in it is used yet.
    /// </summary>
    internal static class ThreadPoolPlaceholder
    {
    }
}
