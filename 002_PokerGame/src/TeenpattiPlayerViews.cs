using System;
using System.Collections.Generic;
using TeenpattiMessage;
using UnityEngine;

/// <summary>
/// The teen patti table's seat views, one per chair. The table turns so that the local player's seat
/// is chair 2; the other seats keep their order around it.
/// </summary>
public class TeenpattiPlayerViews : MonoBehaviour
{
    public PlayerView[] playerviews;

    private int mySeat;

    public void seatPlayers(List<TablePlayer> players)
    {
        TablePlayer me = players.Find(player => player.playerID == CommonLibrary.UserData.Instance.playerID);
        mySeat = me != null ? me.seat : 0;
        foreach (PlayerView playerView in playerviews)
        {
            playerView.playerID = 0;
            playerView.setState(PlayerView.PlayerStates.LEFT);
        }
        foreach (TablePlayer player in players)
        {
            playerviews[(player.seat - mySeat + GamePlayConstants.MY_SEAT_POS + playerviews.Length) % playerviews.Length].setPlayer(player);
        }
    }

    public PlayerView getPlayerView(long playerID)
    {
        return Array.Find(playerviews, playerView => playerView.playerID == playerID && playerID != 0);
    }

    /// <summary>
    /// Every seated player is dealt in; the deal goes round from the seat after the dealer's, the
    /// dealer's icon on that seat alone.
    /// </summary>
    public List<PlayerView> startHand(long dealerID)
    {
        PlayerView dealer = getPlayerView(dealerID);
        int dealerChair = dealer != null ? dealer.chairNumber : 0;
        List<PlayerView> sequence = new List<PlayerView>();
        for (int i = 1; i <= playerviews.Length; i++)
        {
            PlayerView playerView = playerviews[(dealerChair + i) % playerviews.Length];
            playerView.showDealerIcon(playerView == dealer, playerView == dealer);
            if (playerView.playerID != 0)
            {
                playerView.startHand();
            }
            sequence.Add(playerView);
        }
        return sequence;
    }
}
