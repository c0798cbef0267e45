using CommonMessage;

/// <summary>
/// State and helpers of the teen patti table, and the action types of its GamePlayMessage.
/// </summary>
public class TeenPattiGameData
{
    public const int ACTION_PACK = 1;
    public const int ACTION_BLIND = 2;
    public const int ACTION_CHAAL = 3;
    public const int ACTION_SHOW = 4;
    public const int ACTION_SIDESHOW = 5;
    public const int ACTION_FORCE_SIDESHOW = 6;
    public const int ACTION_SEE = 7;

    private static readonly TeenPattiGameData instance = new TeenPattiGameData();

    public int TemplateId;

    public static TeenPattiGameData Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>The text of the predefined chat message of that name, or null.</summary>
    public string getChatTemplateData(string msgName)
    {
        PredefinedMsgResponse response = GameData.Instance.getSocketMessage<PredefinedMsgResponse>();
        return response != null ? response.getText(msgName) : null;
    }
}
