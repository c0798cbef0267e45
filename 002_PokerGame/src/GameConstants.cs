/// <summary>
/// Game ids, app kinds and addresses.
/// </summary>
public static class GameConstants
{
    public const string TERMS_AND_CONDITIONS_URL = "https://www.cardgame.example/terms";
    /// <summary>
    /// The UR app uses the main app's terms and privacy pages.
    /// </summary>
    public const string UR_TERMS_AND_CONDITIONS_URL = TERMS_AND_CONDITIONS_URL;
    public const string PRIVACY_POLICY_URL = "https://www.cardgame.example/privacy";
    public const string UR_PRIVACY_POLICY_URL = PRIVACY_POLICY_URL;
    // Both apps send analytics to the tracking address of the settings.
    public static readonly string WEBCOLLECTOR_URL = GameData.Instance.getCurrentConfig("tracking");
    /// <summary>
    /// Static initializers run in declaration order, so this copies the tracking address already
    /// read from GameData.
    /// </summary>
    public static readonly string UR_WEBCOLLECTOR_URL = WEBCOLLECTOR_URL;

    /// <summary>
    /// These match GameID's first three values, but as int constants, so they can be case labels in
    /// a switch on GameData.Instance.gameId.
    /// </summary>
    public const int GAME_NAME_TEENPATTI = 1;
    public const int GAME_NAME_RUMMY = 2;
    public const int GAME_NAME_POKER = 3;

    public enum AppType
    {
        PlayStore,
        MobileWeb
    }

    public enum GameID
    {
        TEENPATTI = 1,
        TRUNCHUNOR = 2,
        POKER = 3,
        UR = 4,
        UC_LIGHT = 6
    }

    public enum SkinId
    {
        Live
    }
}
