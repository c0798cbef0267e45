using System.Collections.Generic;
using CommonLibrary;
using CommonMessage;
using RummyMessage;
using UnityEngine;

/// <summary>
/// Controller of the rummy table scene: the seats, this player's hand, and the results of a deals
/// tournament.
/// </summary>
public class RummyGameController : GameParentController
{
    [SerializeField]
    private RummyPlayerProfiles rummyPlayerProfiles;
    [SerializeField]
    private RummyHandCards rummyHandCards;

    public static RummyGameController Instance
    {
        get
        {
            return instance as RummyGameController;
        }
    }

    public RummyPlayerProfiles getRummyPlayerProfiles()
    {
        return rummyPlayerProfiles;
    }

    public void showTournamentExitAlert(int alertType)
    {
    }

    /// <summary>
    /// The account details may come before the table is open (the login asks for them first), so
    /// the table shows the chips known when it opens, and again when new details come.
    /// </summary>
    public override void onSceneLoad(Dictionary<string, object> loadData)
    {
        base.onSceneLoad(loadData);
        GameData.Instance.gameId = GameConstants.GAME_NAME_RUMMY;
        showMyChips();
    }

    /// <summary>Only this player's seat, the first, is known at the rummy table.</summary>
    protected override void showChatText(long playerId, string text)
    {
        if (playerId == UserData.Instance.playerID)
        {
            rummyPlayerProfiles.playerViewList[0].showChatText(text);
        }
    }

    public override void handleAccDetResponse(AccountDetailResponse acr)
    {
        showMyChips();
    }

    /// <summary>This player's chips show on the first seat.</summary>
    private void showMyChips()
    {
        AccountDetailResponse accountDetails = GameData.Instance.getSocketMessage<AccountDetailResponse>();
        if (accountDetails != null)
        {
            rummyPlayerProfiles.playerViewList[0].chipCount.setInitialValue(accountDetails.chipsStck);
        }
    }

    /// <summary>Deals the hand of the setup, its jokers by the setup's wild joker.</summary>
    public void onGameSetup(GameSetup gameSetup)
    {
        LocalStorageUtility.storeLocally("isRummyPlayed", true);
        rummyHandCards.showHand(gameSetup.handCards);
    }

    /// <summary>
    /// Once this player is out of the tournament, ranks 1 to 3 show the result popup with the
    /// chips won (one at a time), and any other rank the popup with the place.
    /// </summary>
    public void onTrnPlayerList(TrnPlayerList trnPlayerList)
    {
        TrnPlayerDet myResult = trnPlayerList.trnPlayerList.Find(player => player.playerId == UserData.Instance.playerID);
        if (myResult == null || myResult.status == (int)TrnPlayerDet.PlayerTostatus.ACTIVE)
        {
            return;
        }
        if (myResult.rank >= 1 && myResult.rank <= 3)
        {
            if (RummyGameData.Instance.isDRResultPopupOpened)
            {
                return;
            }
            RummyGameData.Instance.isDRResultPopupOpened = true;
            DealsRummyTournamentResultPopup resultPopup = PrefabInstantiator.Instance.getLoadedPrefab<DealsRummyTournamentResultPopup>(PopupLayer.Instance.layer1);
            resultPopup.setData(myResult, 0, myResult.status == (int)TrnPlayerDet.PlayerTostatus.KNOCKED_OUT);
            resultPopup.showPopup();
        }
        else
        {
            DealsRummyTournamentLostPopup lostPopup = PrefabInstantiator.Instance.getLoadedPrefab<DealsRummyTournamentLostPopup>(PopupLayer.Instance.layer1);
            lostPopup.setData(myResult.rank);
            lostPopup.showPopup();
        }
    }

    /// <summary>
    /// Adds the chips won to this player's balance; the first seat counts up to it.
    /// </summary>
    public void updateChipsAfterTournamentPopup(long chipsWon)
    {
        AccountDetailResponse accountDetails = GameData.Instance.getSocketMessage<AccountDetailResponse>();
        if (accountDetails != null)
        {
            accountDetails.chipsStck += chipsWon;
            rummyPlayerProfiles.playerViewList[0].chipCount.setTick(accountDetails.chipsStck);
        }
    }
}
