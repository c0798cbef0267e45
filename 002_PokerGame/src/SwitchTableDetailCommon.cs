/// <summary>
/// One switch offer, whichever game's switch popup response it came from.
/// </summary>
public class SwitchTableDetailCommon
{
    public int targetGid;

    public string target;

    public long targetGameLimit;

    public long reward;

    public SwitchTableDetailCommon(TeenpattiMessage.SwitchTableDetail d)
    {
    }

    public SwitchTableDetailCommon(PokerMessage.SwitchTableDetail d)
    {
    }

    public SwitchTableDetailCommon(RummyMessage.SwitchTableDetail d)
    {
    }
}
