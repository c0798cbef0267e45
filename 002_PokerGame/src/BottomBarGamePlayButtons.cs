using UnityEngine;

/// <summary>
/// The teen patti table's bottom bar of play buttons.
/// </summary>
public class BottomBarGamePlayButtons : MonoBehaviour
{
    public long getBettedAmount()
    {
        return 0;
    }

    public TeenpattiMessage.GamePlayTurn getGamePlayTurn()
    {
        return null;
    }
}
