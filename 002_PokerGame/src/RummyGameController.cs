/// <summary>
/// Controller of the rummy table scene.
/// </summary>
public class RummyGameController : GameParentController
{
    public static RummyGameController Instance
    {
        get
        {
            return instance as RummyGameController;
        }
    }

    public RummyPlayerProfiles getRummyPlayerProfiles()
    {
        return null;
    }

    public void showTournamentExitAlert(int alertType)
    {
    }

    public void updateChipsAfterTournamentPopup(long chipsWon)
    {
    }
}
