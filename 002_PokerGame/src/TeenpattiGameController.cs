/// <summary>
/// Controller of the teen patti table scene.
/// </summary>
public class TeenpattiGameController : GameParentController
{
    public TeenpattiPlayerViews teenpattiPlayerViews;

    public static TeenpattiGameController Instance
    {
        get
        {
            return instance as TeenpattiGameController;
        }
    }

    public void showLobbyBonosWindow(BonusWindow.WindowType type, string text, long chips)
    {
    }

    public void showBonusCountLeft(int count)
    {
    }
}
