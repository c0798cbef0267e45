/// <summary>
/// State and helpers of the poker table.
/// </summary>
public class PokerGameData
{
    public enum GamePlayState
    {
        e_StateFoldCheckRaise = 1,
        e_StateFoldCallRaise,
        e_StateFoldCheckAllIn,
        e_StateFoldCheckBet,
        e_StateFoldCallBet,
        e_StateFoldCallAllIn,
        e_StateFoldAllIn,
        e_StateFoldCall,
        e_StateFoldCheck,
        e_StateFoldCallAny,
        e_StateCheckOrFoldCheckCallAny
    }

    private static readonly PokerGameData instance = new PokerGameData();

    public int TemplateId;

    public static PokerGameData Instance
    {
        get
        {
            return instance;
        }
    }

    public string getChatTemplateData(string msgName)
    {
        return null;
    }

    public int getActionTypeFromButton(string buttonId)
    {
        return 0;
    }

    public static string getFormattedAmountString(long amount, long threshold)
    {
        return string.Empty;
    }
}
