using CommonLibrary;
using UnityEngine;

/// <summary>
/// A poker seat view: the player sitting there, the seat's turn timer and the chips it won.
/// </summary>
public class PokerPlayerView : MonoBehaviour
{
    public TurnTimer turnTimer;
    public PokerChipContainer chipContainer;
    public long playerId;

    /// <summary>
    /// Seats a player (0: nobody) with no chips won yet.
    /// </summary>
    public void setPlayer(long id)
    {
        playerId = id;
        chipContainer.setAmount(0);
    }

    /// <summary>
    /// Starts the seat's timer over the turn's seconds, with the alert sound near its end for the
    /// local player, or stops it when the turn ends.
    /// </summary>
    public void setTurn(bool isTurn, long seconds)
    {
        if (isTurn)
        {
            turnTimer.animateTurn(seconds, seconds, playerId == UserData.Instance.playerID);
        }
        else
        {
            turnTimer.killAnim();
        }
    }
}
