/// <summary>
/// Keys, messages and numbers shared by the game scripts.
/// </summary>
public static class GamePlayConstants
{
    public const string CONTEXTUALDEAL_IMAGE_URL = "http://assets.cardgame.example/images/deals/";
    public const string ISMULTIPLELOGIN = "ISMULTIPLELOGIN";
    public const string NFBID = "NFBID";
    public const string NFBNAME = "NFBNAME";
    public const string CONNECTING_TO_SERVER_MESSAGE = "Connecting to server...";
    public const string VALIDATING_YOUR_LOGIN = "Validating your login...";
    /// <summary>
    /// Key in the scene load data: LobbyParentController puts true under it when it sends
    /// JoinTableRequest and switches to the game's table scene.
    /// </summary>
    public const string SEND_SETUP = "SEND_SETUP";
    public const string PRODUCT_ID = "PRODUCT_ID";
    public const string RETURNING_BONUS_POPUP_SHOWN = "returningBonusPopupShown";

    public const int PLAYSTORE_BUILD_AQC_CODE = 0;
    public const int MOBILEWEB_BUILD_AQC_CODE = 0;
    public const int NORMAL = 0;
    public const int MY_SEAT_POS = 2;
    public const int TOURNAMENT_ALERT_JOIN_NEW_TABLE = 0;
}
