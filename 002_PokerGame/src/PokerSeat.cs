using UnityEngine;

/// <summary>
/// The poker table's seats.
/// </summary>
public class PokerSeat : MonoBehaviour
{
    public PokerPlayerView getPlayerViewFromPlayerID(long playerId)
    {
        return null;
    }
}
