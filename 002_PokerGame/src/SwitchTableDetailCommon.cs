/// <summary>
/// One switch offer, whichever game's switch popup response it came from.
/// </summary>
public class SwitchTableDetailCommon
{
    /// <summary>
    /// 1-based game id: SwitchGameBtnScript takes the game name at targetGid less 1 and sends
    /// targetGid to the server as the switch target.
    /// </summary>
    public int targetGid;

    public string target;

    public long targetGameLimit;

    public long reward;

    /// <summary>
    /// The three constructors copy the same four fields, one for each game's message type, so
    /// offers from teen patti, poker and rummy are handled alike.
    /// </summary>
    public SwitchTableDetailCommon(TeenpattiMessage.SwitchTableDetail d)
    {
        targetGid = d.targetGid;
        target = d.target;
        targetGameLimit = d.targetGameLimit;
        reward = d.reward;
    }

    public SwitchTableDetailCommon(PokerMessage.SwitchTableDetail d)
    {
        targetGid = d.targetGid;
        target = d.target;
        targetGameLimit = d.targetGameLimit;
        reward = d.reward;
    }

    public SwitchTableDetailCommon(RummyMessage.SwitchTableDetail d)
    {
        targetGid = d.targetGid;
        target = d.target;
        targetGameLimit = d.targetGameLimit;
        reward = d.reward;
    }
}
