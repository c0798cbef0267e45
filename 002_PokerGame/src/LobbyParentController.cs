using System.Collections;
using System.Collections.Generic;
using CommonLibrary;
using CommonMessage;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base of the lobby scene controllers, and itself the controller of the game lobbies (scenes 4, 6
/// and 8): the header, the player's profile, the play buttons and the timed bonus.
/// </summary>
public class LobbyParentController : ParentController
{
    /// <summary>The game of each lobby scene; the main lobby (3) is game 0.</summary>
    private static readonly Dictionary<int, int> LOBBY_GAMES = new Dictionary<int, int> { { 3, 0 }, { 4, 1 }, { 6, 2 }, { 8, 3 } };

    /// <summary>The table scene of each game.</summary>
    private static readonly Dictionary<int, short> TABLE_SCENES = new Dictionary<int, short> { { 1, BaseController.GAME_TEENPATTI_INDEX }, { 2, BaseController.GAME_RUMMY_INDEX }, { 3, BaseController.GAME_POKER_INDEX } };

    /// <summary>The play button of the teen patti and rummy lobbies, named as LobbySprites names it.</summary>
    private static readonly Dictionary<int, string> PLAY_BUTTONS = new Dictionary<int, string> { { 1, "PLAY NOW" }, { 2, "Rummy:PLAY NOW" } };

    /// <summary>The templates the stake buttons show, once they have arrived.</summary>
    private GetAllTemplateResponse shownTemplates;

    public PlayNowButtons playNowButtons;
    public GameObject layer1;
    public LobbyBonusScript lobbyBonusScript;

    public static LobbyParentController Instance
    {
        get
        {
            return instance as LobbyParentController;
        }
    }

    protected void Start()
    {
        addPlayNowButtons();
        sendTemplateRequest();
    }

    public override void onSceneLoad(Dictionary<string, object> loadData)
    {
        base.onSceneLoad(loadData);
        GameData.Instance.gameId = LOBBY_GAMES[BaseController.Instance.currentSceneIndex];
        LobbyPlayerProfile.Instance.updateChips();
    }

    /// <summary>The stakes are shown once the templates asked for in sendTemplateRequest arrive.</summary>
    new protected void Update()
    {
        base.Update();
        GetAllTemplateResponse templates = GameData.Instance.getSocketMessage<GetAllTemplateResponse>();
        if (templates != null && templates != shownTemplates)
        {
            shownTemplates = templates;
            showStakes(templates);
        }
    }

    /// <summary>
    /// The teen patti and rummy play button steps among the templates of one table size, starting at the ante last
    /// played there (else the first template's); the poker lobby shows a stake button for each template, affordable
    /// ones unlocked.
    /// </summary>
    private void showStakes(GetAllTemplateResponse templates)
    {
        string buttonName;
        if (PLAY_BUTTONS.TryGetValue(GameData.Instance.gameId, out buttonName))
        {
            int lastPlayedAnte = LocalStorageUtility.getIntValue(buttonName + "lastPlayedAnte");
            TemplateDetailResponse defaultStake = templates.templateList.Find(t => t.ante == lastPlayedAnte) ?? templates.templateList[0];
            LocalStorageUtility.storeLocally("numberOfPlayers", defaultStake.maxPlayer);
            playNowButtons.addMultipleStakes(buttonName, templates.templateList, defaultStake.ante);
            return;
        }
        if (GameData.Instance.gameId != GameConstants.GAME_NAME_POKER)
        {
            return;
        }
        AccountDetailResponse account = GameData.Instance.getSocketMessage<AccountDetailResponse>();
        MegaBonusDetails megaBonus = GameData.Instance.getSocketMessage<MegaBonusDetails>();
        GameObject prefab = GameLoader.Instance.GetLoadedGameObject("Prefabs/Poker/PokerStakeButton", false);
        for (int i = 0; i < templates.templateList.Count; i++)
        {
            TemplateDetailResponse template = templates.templateList[i];
            PokerStakeButton stake = ((GameObject)Instantiate(prefab)).GetComponent<PokerStakeButton>();
            stake.transform.SetParent(playNowButtons.transform, false);
            bool megaBonusStake = megaBonus != null && megaBonus.gid == GameData.Instance.gameId && template.smallBlind >= megaBonus.bootAmount;
            stake.setStake(template, account != null && account.chipsStck >= template.minBuyin, megaBonusStake);
            stake.setX = (i - (templates.templateList.Count - 1) * 0.5f) * (stake.getWidth + 40);
        }
    }

    /// <summary>Shows the timed-bonus view once the account details have given its time.</summary>
    protected void addBonusWindow()
    {
        lobbyBonusScript.gameObject.SetActive(true);
    }

    public virtual void showAdhocMaxPopup()
    {
    }

    /// <summary>A game lobby asks for its game's table templates.</summary>
    protected virtual void sendTemplateRequest()
    {
        GetAllTemplateRequest request = new GetAllTemplateRequest();
        request.gid = GameData.Instance.gameId;
        MessageHandler.Instance.sendMessage(request);
    }

    /// <summary>The teen patti and rummy lobbies show their game's play button, with the mega bonus tag for its game.</summary>
    protected virtual void addPlayNowButtons()
    {
        string buttonName;
        if (!PLAY_BUTTONS.TryGetValue(GameData.Instance.gameId, out buttonName))
        {
            return;
        }
        MegaBonusDetails megaBonusInfo = GameData.Instance.getSocketMessage<MegaBonusDetails>();
        PlayButtonData pbd = new PlayButtonData();
        pbd.fontSize = 40;
        pbd.buttonName = buttonName;
        pbd.showMegaBonusTag = megaBonusInfo != null && GameData.Instance.isMegaBonusEnabled && megaBonusInfo.gid == GameData.Instance.gameId;
        playNowButtons.setButtons(new List<PlayButtonData> { pbd });
    }

    /// <summary>The lobby's play button plays the stake it shows; a game's name opens that game's lobby.</summary>
    public override void playNowButtonClicked(string btnName)
    {
        if (btnName != PLAY_BUTTONS.GetValueOrDefault(GameData.Instance.gameId))
        {
            base.playNowButtonClicked(btnName);
            return;
        }
        int ante = LocalStorageUtility.getIntValue(btnName + "lastPlayedAnte");
        int numberOfPlayers = LocalStorageUtility.getIntValue("numberOfPlayers");
        playTemplate(shownTemplates.templateList.Find(t => t.ante == ante && t.maxPlayer == numberOfPlayers));
    }

    /// <summary>Joins a table of the template when the chips cover its minimum buy-in.</summary>
    private void playTemplate(TemplateDetailResponse template)
    {
        AccountDetailResponse account = GameData.Instance.getSocketMessage<AccountDetailResponse>();
        selectedNoLimitTemplate(template, account != null && account.chipsStck >= template.minBuyin);
    }

    /// <summary>
    /// A stake the player can afford joins a table of that template and opens the game's table;
    /// otherwise NotEnoughChipsPopup says what is missing.
    /// </summary>
    public void selectedNoLimitTemplate(TemplateDetailResponse template, bool isEnabled)
    {
        if (!isEnabled)
        {
            NotEnoughChipsPopup popup = PrefabInstantiator.Instance.getLoadedPrefab<NotEnoughChipsPopup>(PopupLayer.Instance.layer3);
            popup.setData((int)template.minBuyin);
            popup.showPopup();
            return;
        }
        GameData.Instance.currTemplateID = template.templateId;
        JoinTableRequest request = new JoinTableRequest();
        request.templateId = template.templateId;
        MessageHandler.Instance.sendMessage(request);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add(GamePlayConstants.SEND_SETUP, true);
        BaseController.SwitchScene(TABLE_SCENES[GameData.Instance.gameId], data);
    }

    public void showRateUsPopup(bool b)
    {
        PrefabInstantiator.Instance.getLoadedPrefab<RateUsScript>(PopupLayer.Instance.layer3).showPopup();
    }

    /// <summary>
    /// The mega bonus popup's Play Now in the bonus game's lobby: the first stake that counts for the bonus (small
    /// blind at least its boot amount, as the stake buttons mark it) is chosen as if tapped, which opens this lobby's
    /// table scene, the sceneIndex the popup passes.
    /// </summary>
    public void switchGameTable(short sceneIndex)
    {
        MegaBonusDetails megaBonus = GameData.Instance.getSocketMessage<MegaBonusDetails>();
        playTemplate(GameData.Instance.getSocketMessage<GetAllTemplateResponse>().templateList.Find(t => t.smallBlind >= megaBonus.bootAmount));
    }

    /// <summary>The play buttons shrink away while the lobby waits for the server's answer.</summary>
    public IEnumerator ShowBtnShrinkAnim()
    {
        playNowButtons.transform.DOScale(Vector3.zero, 0.3f);
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>Puts the profile back in the lobby after an animation lifted it into the popup layer.</summary>
    public void resetPlayerProfilePosition()
    {
        LobbyPlayerProfile.Instance.transform.SetParent(transform, false);
    }

    /// <summary>Only Android has the Zapr offer; elsewhere nothing is shown.</summary>
    public void showZaprCustomPopup()
    {
        showLog("showZaprCustomPopup : no Zapr offer on this platform");
    }

    public void ShowVideoResponse(VideoToShowResponse response)
    {
        GameData.Instance.setSocketMessage(response);
        VideoAdHandler.instance.showVideo(response);
    }

    /// <summary>A claimed bonus changes the account, so its details are asked for again.</summary>
    public void onClaimDetailResponse(ClaimDetailResponse response)
    {
        GameData.Instance.setSocketMessage(response);
        GamePlayUtils.Instance.sendAccountDetails((short)GameData.Instance.gameId);
    }

    public void showConversionPopup(CommonAccountUxResponse response)
    {
        GameData.Instance.setSocketMessage(response);
        PrefabInstantiator.Instance.getLoadedPrefab<ConversionAnimPopup>(PopupLayer.Instance.layer3).showPopup();
    }

    public void showAutoRateUsPopup(PopupList list)
    {
        showRateUsPopup(false);
    }

    public void showAutoInviteFriendPopup(PopupList list)
    {
        InformationPopup popup = PrefabInstantiator.Instance.getLoadedPrefab<InformationPopup>(PopupLayer.Instance.layer3);
        popup.setHeaderText = "Invite friends";
        popup.initNormalPopup("Invite your friends to play and earn bonus chips.", null, "Okay");
        popup.showPopup();
    }

    public void showInviteFriendBonusPopup(InviteFriendBonusPopup popup)
    {
        GameData.Instance.setSocketMessage(popup);
        BaseController.Instance.showToast("Invite your friends and win a bonus!");
    }
}
