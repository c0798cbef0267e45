using System;
using CommonBridge;
using CommonMessage;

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

    /// <summary>The bar's action buttons, each at the index of the ActionType it sends.</summary>
    private static readonly string[] ACTION_BUTTONS = { "fold", "check", "call", "bet", "raise", "allIn" };

    private static readonly PokerGameData instance = new PokerGameData();

    public int TemplateId;

    public static PokerGameData Instance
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

    /// <summary>
    /// The action a button sends; a pre-selection sends the action it stands for ("checkFold" folds,
    /// "checkChk" checks, "checkCall" and "callAny" call). -1 for any other name: "checkOrFold" is
    /// decided from the bet when the turn comes.
    /// </summary>
    public int getActionTypeFromButton(string buttonId)
    {
        switch (buttonId)
        {
            case "checkFold":
                return (int)ActionType.FOLD;
            case "checkChk":
                return (int)ActionType.CHECK;
            case "checkCall":
            case "callAny":
                return (int)ActionType.CALL;
            case "allInRaise":
                return (int)ActionType.ALLIN;
        }
        return Array.IndexOf(ACTION_BUTTONS, buttonId);
    }

    /// <summary>
    /// The bar's button of an action the server answered, for the bar to stop that button's wait.
    /// </summary>
    public string getButtonFromActionType(int actionType)
    {
        return ACTION_BUTTONS[actionType];
    }

    /// <summary>
    /// Amounts above threshold in the short form ("1.2K"), others as whole numbers ("50", "1,000").
    /// </summary>
    public static string getFormattedAmountString(long amount, long threshold)
    {
        return (amount > threshold) ? ConversionUtility.getNormalizedNumber(amount, 2, 4) : ConversionUtility.getLocalizedNumber(amount);
    }
}
