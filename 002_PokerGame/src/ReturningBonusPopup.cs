using CommonMessage;

/// <summary>
/// The popup offering the returning-player bonus.
/// </summary>
public class ReturningBonusPopup : BasePopup
{
    public void setData(ReturningBonusResponse response)
    {
    }
}
