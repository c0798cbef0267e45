using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The poker table's seats.
/// </summary>
public class PokerSeat : MonoBehaviour
{
    public List<PokerPlayerView> playerViews;

    /// <summary>
    /// Seats the game's players in order, one a view; the views left over stay empty.
    /// </summary>
    public void setPlayers(List<long> players)
    {
        for (int i = 0; i < playerViews.Count; i++)
        {
            playerViews[i].setPlayer(i < players.Count ? players[i] : 0);
        }
    }

    public PokerPlayerView getPlayerViewFromPlayerID(long playerId)
    {
        return playerViews.Find(view => view.playerId == playerId);
    }
}
