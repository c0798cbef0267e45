/// <summary>
/// Controller of the poker table scene.
/// </summary>
public class PokerGameController : GameParentController
{
    public PokerChipContainer mainChipContainer;

    public static PokerGameController Instance
    {
        get
        {
            return instance as PokerGameController;
        }
    }

    public void TriggerPlayerWin()
    {
    }

    public PokerSeat GetPokerSeat()
    {
        return null;
    }
}
