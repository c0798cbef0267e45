using System.Collections.Generic;
using CommonLibrary;
using CommonMessage;
using TeenpattiMessage;

/// <summary>
/// Controller of the teen patti table scene: seats the players of the TableInfo, deals each
/// GameSetup, shows the players' actions and gives the local player's turn to the bottom bar; it
/// keeps the force tokens and the no-limit bonus up to date.
/// </summary>
public class TeenpattiGameController : GameParentController
{
    /// <summary>The flight of one card of CardDealing; each card leaves a quarter of it after the one before.</summary>
    const float CARD_THROW_TIME = 0.65f;

    public TeenpattiPlayerViews teenpattiPlayerViews;

    public CardDealing cardDealing;

    public BottomBarGamePlayButtons bottomBar;

    public ForceTokensDisplay forceTokensDisplay;

    public Hammer hammer;

    public SideShowScript sideShowScript;

    public NoLimitBonusBtn noLimitBonusBtn;

    public static TeenpattiGameController Instance
    {
        get
        {
            return instance as TeenpattiGameController;
        }
    }

    /// <summary>A table the lobby joined has its TableInfo already.</summary>
    public override void onSceneLoad(Dictionary<string, object> loadData)
    {
        base.onSceneLoad(loadData);
        GameData.Instance.gameId = (int)GameConstants.GameID.TEENPATTI;
        updateForceTokens();
        TableInfo tableInfo = GameData.Instance.getSocketMessage<TableInfo>();
        if (tableInfo != null)
        {
            onTableInfo(tableInfo);
        }
    }

    public void onTableInfo(TableInfo tableInfo)
    {
        GameData.Instance.currTableID = tableInfo.tableID;
        teenpattiPlayerViews.seatPlayers(tableInfo.players);
        ClaimNoLimitBonusResponse bonusResponse = GameData.Instance.getSocketMessage<ClaimNoLimitBonusResponse>();
        if (bonusResponse != null)
        {
            noLimitBonusBtn.onMessage(false, bonusResponse, this);
        }
    }

    /// <summary>
    /// The deal: three rounds of one card to each seated player from the seat after the dealer's;
    /// when the last card has landed the dealt seats play blind.
    /// </summary>
    public void onGameSetup(GameSetup gameSetup)
    {
        hammer.removeHammer();
        List<PlayerView> sequence = teenpattiPlayerViews.startHand(gameSetup.dealerID);
        if (teenpattiPlayerViews.playerviews[GamePlayConstants.MY_SEAT_POS].getState() == PlayerView.PlayerStates.DEALME)
        {
            LocalStorageUtility.storeLocally("isTeenpattiPlayed", true);
            bottomBar.startHand();
        }
        else
        {
            bottomBar.gameObject.SetActive(false);
        }
        cardDealing.doCardDealing(0, sequence);
        int cards = 3 * sequence.FindAll(playerView => playerView.getState() == PlayerView.PlayerStates.DEALME).Count;
        cardDealing.Invoke("dealAnimationPart1Over", (cards - 1) * CARD_THROW_TIME / 4 + CARD_THROW_TIME);
    }

    /// <summary>
    /// A player's action. The local player's ends the turn, except seeing the cards, which opens
    /// them; a force side show sends the hammer at the other player's cards.
    /// </summary>
    public void onGamePlay(GamePlayMessage message)
    {
        PlayerView player = teenpattiPlayerViews.getPlayerView(message.playerID);
        PlayerView target = teenpattiPlayerViews.getPlayerView(message.targetID);
        bool isMine = player.chairNumber == GamePlayConstants.MY_SEAT_POS;
        switch (message.actionType)
        {
            case TeenPattiGameData.ACTION_PACK:
                player.setState(PlayerView.PlayerStates.PACKED);
                break;
            case TeenPattiGameData.ACTION_SEE:
                player.setState(PlayerView.PlayerStates.SEEN);
                if (isMine)
                {
                    player.openCards(message.cards, GameData.Instance.getSocketMessage<GameSetup>().jokers);
                    bottomBar.setSeen();
                }
                return;
            case TeenPattiGameData.ACTION_SIDESHOW:
                sideShowScript.sideShowRequestAnimation(player, target, false, teenpattiPlayerViews.playerviews);
                break;
            case TeenPattiGameData.ACTION_FORCE_SIDESHOW:
                sideShowScript.sideShowRequestAnimation(player, target, true, teenpattiPlayerViews.playerviews);
                hammer.showHammerAnimation(player, target, 0);
                break;
        }
        if (isMine)
        {
            bottomBar.endTurn();
            bottomBar.gameObject.SetActive(message.actionType != TeenPattiGameData.ACTION_PACK);
            forceTokensDisplay.setTurnFlag(false);
            forceTokensDisplay.showForceSideShowButton(false);
        }
    }

    protected override void showChatText(long playerId, string text)
    {
        PlayerView seat = teenpattiPlayerViews.getPlayerView(playerId);
        if (seat != null)
        {
            seat.showChatText(text);
        }
    }

    public void onGamePlayTurn(GamePlayTurn turn)
    {
        bottomBar.setTurn(turn);
        updateForceTokens();
        forceTokensDisplay.setTurnFlag(true);
        forceTokensDisplay.showForceSideShowButton(turn.sideShow);
    }

    public override void handleAccDetResponse(AccountDetailResponse acr)
    {
        base.handleAccDetResponse(acr);
        updateForceTokens();
    }

    public override void handleClaimNoLimitBonusResponse()
    {
        noLimitBonusBtn.onMessage(true, GameData.Instance.getSocketMessage<ClaimNoLimitBonusResponse>(), this);
    }

    public void showLobbyBonusWindow(BonusWindow.WindowType type, string text, long chips)
    {
        BonusWindow bonusWindow = PrefabInstantiator.Instance.getLoadedPrefab<BonusWindow>(PopupLayer.Instance.layer1);
        bonusWindow.setData(type, text, chips);
        bonusWindow.showPopup();
    }

    public void showBonusCountLeft(int count)
    {
        PrefabInstantiator.Instance.getLoadedPrefab<NolimitCountPopup>(PopupLayer.Instance.layer1).setCount(count);
    }

    /// <summary>The tokens a force side show takes, its limits, and the player's tokens.</summary>
    private void updateForceTokens()
    {
        ForceTokenDetails details = GameData.Instance.getSocketMessage<ForceTokenDetails>();
        if (details != null)
        {
            forceTokensDisplay.setRequiredForceTokens(details.requiredTokens);
            forceTokensDisplay.setMaxForceShowsADay(details.maxForceShowsADay);
            forceTokensDisplay.setShowConfirmPopupMaxAttempts(details.confirmPopupAttempts);
        }
        AccountDetailResponse account = GameData.Instance.getSocketMessage<AccountDetailResponse>();
        if (account != null)
        {
            forceTokensDisplay.setAvailableForceTokens(account.forceToken);
        }
        forceTokensDisplay.showTotalFCountDisplay(true);
    }
}
