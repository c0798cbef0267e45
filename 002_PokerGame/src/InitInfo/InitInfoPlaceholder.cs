namespace InitInfo
{
    /// <summary>
    /// Keeps the namespace that SplashController imports; nothing in it is used yet.
    /// </summary>
    internal static class InitInfoPlaceholder
    {
    }
}
