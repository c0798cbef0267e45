/*
 * Shows the reward popup after a mega bonus is collected, then animates the chip reward toward the
 * player's chip display. setData formats the reward, picks a header and chip sprite for the game,
 * and logs a view event. showPopup passes a default auto-close of 10 seconds to the base popup.
 * Half a second later, ChipAnim flies the chip graphic toward the chip counter of the current
 * scene. Every tracking event reads the stored MegaBonusDetails message and is skipped when none
 * is stored.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary;
using DG.Tweening;

public class MegaBonusGotBonus : BasePopup
{
    public Image chip;
    public Text chipAmount;

    public void setData(int gameid,long reward)
    {
        // Rewards above 9,999,999 go through getNormalizedNumber and smaller ones through
        // getLocalizedNumber. For example, 10,000,000 takes the first path and 9,999,999 the
        // second.
        chipAmount.text = (reward > 9999999) ? ConversionUtility.getNormalizedNumber(reward) : ConversionUtility.getLocalizedNumber(reward, true);
       
        // Generic header kept when gameid matches none of the three game constants.
        string megaBonusType = "Mega Bonus";

        if(gameid == GameConstants.GAME_NAME_TEENPATTI)
        {
            megaBonusType = "Teenpatti Mega Bonus";
        }
        else if (gameid == GameConstants.GAME_NAME_RUMMY)
        {
            megaBonusType = "Rummy Mega Bonus";
        }
        else if (gameid == GameConstants.GAME_NAME_POKER)
        {
            megaBonusType = "Poker Mega Bonus";
        }

        setHeaderText = megaBonusType;
        chip.sprite = UtilLayer.Instance.getChip(gameid);
        // The tracked details come from the stored MegaBonusDetails message, not from the gameid
        // and reward passed in here.
        sendTracking("GMBSawPopup");
    }

    public void OnOkClicked()
    {
        GamePlayUtils.playButtonClickSound();
        hidePopup();
        sendTracking("GMBTappedPopupOkay");
    }

    /// <summary>
    /// Maps the close reason to codes 1 to 4 for tracking; any other close type is sent as 0.
    /// </summary>
    protected override void popupClosed(CloseType closeType)
    {
        base.popupClosed(closeType);
        int closeTypeValue = 0;
        switch (closeType)
        {
            case CloseType.Timeout:
                closeTypeValue = 1;
                break;
            case CloseType.CloseButton:
                closeTypeValue = 2;
                break;
            case CloseType.OutsidePress:
                closeTypeValue = 3;
                break;
            case CloseType.BackKey:
                closeTypeValue = 4;
                break;
        }

        sendTracking("GMBTappedPopupClose",closeTypeValue,true);
    }

    public override void showPopup(float autoCloseInSeconds = 10f)
    {
        base.showPopup(autoCloseInSeconds);
        // Invoke finds the method by its string name, so renaming ChipAnim stops the animation
        // without a compile error.
        Invoke("ChipAnim",0.5f);
        AudioPlayer.instance.playSound(AudioPlayer.instance.MEGA_BONUS_CHALLENGE_COMPLETED);
    }

    private void ChipAnim()
    {
        ChipsFlying chip_fly = PrefabInstantiator.Instance.getLoadedPrefab<ChipsFlying>(PopupLayer.Instance.layer2);
        // In the three game lobbies the chip flies to the lobby profile's chip icon.
        if (BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_POKERLOBBY_INDEX)
        {
            chip_fly.animate(chip.gameObject, LobbyPlayerProfile.Instance.getChipIcon(), 1f);
        }
        // The collision sound is skipped only in the main lobby. It fires 0.6 s after ChipAnim,
        // which is 1.1 s after showPopup.
        if(BaseController.Instance.currentSceneIndex != BaseController.GAME_MAINLOBBY_INDEX)
            Invoke("delayChipColideSound",0.6f);
        // Inside a game the target is the player's own chip display: the poker main chip
        // container, the teen patti seat at MY_SEAT_POS, or the first rummy player view.
        if (BaseController.Instance.currentSceneIndex == BaseController.GAME_POKER_INDEX)
        {
            chip_fly.animate(chip.gameObject, PokerGameController.Instance.mainChipContainer.chipIcon, 1f);
        } else if (BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTI_INDEX)
        {
            chip_fly.animate(chip.gameObject, TeenpattiGameController.Instance.teenpattiPlayerViews.playerviews[GamePlayConstants.MY_SEAT_POS].chip.gameObject, 1f);
        } else if(BaseController.Instance.currentSceneIndex == BaseController.GAME_RUMMY_INDEX)
        {
            chip_fly.animate(chip.gameObject, RummyGameController.Instance.getRummyPlayerProfiles().playerViewList[0].chip.gameObject, 1f);
        }
    }

    private void delayChipColideSound()
    {
        AudioPlayer.instance.playSound(AudioPlayer.instance.CHIPS_COLLECTION);
    }

    /// <summary>
    /// Does nothing when no MegaBonusDetails message is stored. St2 is
    /// gid_gameType_boot_target_bonus, with spaces in gameType replaced by 'z'. For example, gid 2,
    /// "Point Rummy", boot 100, target 5 and bonus 5000 give "2_PointzRummy_100_5_5000".
    /// </summary>
    private void sendTracking(string name, int closeType = 0, bool isClose = false)
    {
        CommonMessage.MegaBonusDetails megaBonusDetails = GameData.Instance.getSocketMessage<CommonMessage.MegaBonusDetails>();
        if (megaBonusDetails != null)
        {
            TrackingData trackingData = TrackingData.Instance;
            trackingData.setSt1("CollectBonusPopup");
            trackingData.setSt2(megaBonusDetails.gid + "_" + megaBonusDetails.gameType.Replace(" ", "z") + "_" + megaBonusDetails.bootAmount + "_" + megaBonusDetails.targetedGCount + "_" + megaBonusDetails.bonusAmount);
            trackingData.setName(name);
            if (isClose)
            {
                // St3 is gamesLeft_0, plus _closeCode for close events; target 5 and current 5
                // with code 2 give "0_0_2".
                trackingData.setSt3((megaBonusDetails.targetedGCount - megaBonusDetails.currentGCount) + "_" + 0 + "_" + closeType);   
            } else
            {
                trackingData.setSt3((megaBonusDetails.targetedGCount - megaBonusDetails.currentGCount) + "_" + 0);
            }
            // Value is "0" in the main lobby, "2" when the parent controller is a
            // GameParentController, and "1" otherwise.
            string value = "1";
            
            if (BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX)
            {
                value = "0";
            } else if(ParentController.Instance as GameParentController != null)
            {
                value = "2";
            }
            trackingData.setValue(value);
            TrackingUtility.getInstance().trackAction(trackingData);
        }
    }
}
