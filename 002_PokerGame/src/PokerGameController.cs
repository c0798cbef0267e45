using System.Collections.Generic;
using CommonLibrary;
using PokerGame;
using PokerMessage;

/// <summary>
/// Controller of the poker table scene: the bottom bar, the seats, the community cards, the pot and
/// the table's announcements.
/// </summary>
public class PokerGameController : GameParentController
{
    /// <summary>Seconds the winner's announcement stays up.</summary>
    private const float WIN_ANNOUNCEMENT_TIME = 3f;

    public PokerBottomBar bottomBar;
    public PokerSeat pokerSeat;
    public TableCardsThrow tableCards;
    public TableAnnouncementView tableAnnouncement;
    public PokerChipContainer potContainer;
    public PokerChipContainer mainChipContainer;

    public static PokerGameController Instance
    {
        get
        {
            return instance as PokerGameController;
        }
    }

    /// <summary>
    /// A new game: its players take the seats; the board, the pot and the bar's choices of the last
    /// game are cleared.
    /// </summary>
    public void startGame(GameSetup gameSetup)
    {
        if (gameSetup.players.Contains(UserData.Instance.playerID))
        {
            LocalStorageUtility.storeLocally("isPokerPlayed", true);
        }
        pokerSeat.setPlayers(gameSetup.players);
        tableCards.ResetCommunityCards();
        potContainer.setAmount(0);
        bottomBar.resetValues();
    }

    /// <summary>
    /// The showdown: the pot shows what the winner takes while the board's winning cards are
    /// highlighted; the highlight ends in TriggerPlayerWin.
    /// </summary>
    public void showDown(ShowDown showDown)
    {
        potContainer.setAmount(showDown.winAmount);
        tableCards.HighlightCommunityCards(showDown.winningCards, false);
    }

    /// <summary>
    /// The pot of the last showdown goes to the winner's seat, and the table announces the win.
    /// </summary>
    public void TriggerPlayerWin()
    {
        ShowDown showDown = GameData.Instance.getSocketMessage<ShowDown>();
        potContainer.setAmount(0);
        pokerSeat.getPlayerViewFromPlayerID(showDown.winnerID).chipContainer.setAmount(showDown.winAmount);
        tableAnnouncement.show(true, "Player " + showDown.winnerID + " wins " + PokerGameData.getFormattedAmountString(showDown.winAmount, 999999), WIN_ANNOUNCEMENT_TIME);
    }

    /// <summary>A table the login opens, not the lobby, knows its game too.</summary>
    public override void onSceneLoad(Dictionary<string, object> loadData)
    {
        base.onSceneLoad(loadData);
        GameData.Instance.gameId = GameConstants.GAME_NAME_POKER;
    }

    protected override void showChatText(long playerId, string text)
    {
        PokerPlayerView seat = pokerSeat.getPlayerViewFromPlayerID(playerId);
        if (seat != null)
        {
            seat.showChatText(text);
        }
    }

    public PokerSeat GetPokerSeat()
    {
        return pokerSeat;
    }
}
