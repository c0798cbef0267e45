using System;
using TeenpattiMessage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The teen patti table's bottom bar of play buttons: pack, blind (chaal once the cards are seen),
/// show and sideshow. On the local player's turn a tap sends that action with the turn's amount and
/// the bar waits for the server; off the turn a tap ticks the button's box (one at a time), and the
/// ticked action is sent when the turn comes.
/// </summary>
public class BottomBarGamePlayButtons : MonoBehaviour
{
    private readonly string CLASSNAME = "BottomBarGamePlayButtons";

    public GamePlayButtonScript packButton;

    public GamePlayButtonScript blindButton;

    public GamePlayButtonScript showButton;

    public GamePlayButtonScript sideShowButton;

    private GamePlayTurn gamePlayTurn;

    private long bettedAmount;

    private bool isSeen;

    /// <summary>The action of the box ticked off turn, or empty.</summary>
    private string preSelectedButtonId = string.Empty;

    void OnEnable()
    {
        GamePlayButtonScript.OnPlayButClicked += onPlayButClicked;
    }

    void OnDisable()
    {
        GamePlayButtonScript.OnPlayButClicked -= onPlayButClicked;
    }

    /// <summary>The local player is dealt in: the bar shows, blind and off turn.</summary>
    public void startHand()
    {
        gameObject.SetActive(true);
        isSeen = false;
        endTurn();
    }

    public void setSeen()
    {
        isSeen = true;
        setBlindLabel();
    }

    public void setTurn(GamePlayTurn turn)
    {
        gamePlayTurn = turn;
        bettedAmount = 0;
        setBlindLabel();
        showTurn(true);
        showButton.GetComponent<Button>().interactable = turn.show;
        sideShowButton.GetComponent<Button>().interactable = turn.sideShow;
        // The ticked action is taken at once, unless this turn does not allow it; the box is cleared either way.
        string preSelected = preSelectedButtonId;
        preSelectedButtonId = string.Empty;
        untickBoxes(null);
        if (preSelected != string.Empty && (preSelected != "show" || turn.show) && (preSelected != "sideshow" || turn.sideShow))
        {
            playAction(preSelected);
        }
    }

    /// <summary>The server has taken the local player's action: the turn is over.</summary>
    public void endTurn()
    {
        gamePlayTurn = null;
        preSelectedButtonId = string.Empty;
        setBlindLabel();
        showTurn(false);
    }

    public long getBettedAmount()
    {
        return bettedAmount;
    }

    public GamePlayTurn getGamePlayTurn()
    {
        return gamePlayTurn;
    }

    public void sendGamePlayMessage(int actionType, long betAmount)
    {
        showLog("sendGamePlayMessage : actionType = " + actionType + " : betAmount = " + betAmount);
        GamePlayMessage message = new GamePlayMessage();
        message.actionType = actionType;
        message.betAmount = betAmount;
        MessageHandler.Instance.sendMessage(message);
    }

    /// <summary>Off turn a tick pre-selects that action and unticks the other boxes; an untick drops it.</summary>
    private void onPlayButClicked(string buttonId, string buttonName, bool isCheckBoxSelected)
    {
        if (gamePlayTurn == null)
        {
            preSelectedButtonId = isCheckBoxSelected ? buttonId : string.Empty;
            if (isCheckBoxSelected)
            {
                untickBoxes(buttonName);
            }
            return;
        }
        playAction(buttonId);
    }

    private void playAction(string buttonId)
    {
        int actionType = TeenPattiGameData.ACTION_SIDESHOW;
        long amount = gamePlayTurn.betAmounts[0];
        switch (buttonId)
        {
            case "pack":
                actionType = TeenPattiGameData.ACTION_PACK;
                amount = 0;
                break;
            case "blind":
                actionType = isSeen ? TeenPattiGameData.ACTION_CHAAL : TeenPattiGameData.ACTION_BLIND;
                break;
            case "show":
                actionType = TeenPattiGameData.ACTION_SHOW;
                break;
        }
        sendGamePlayMessage(actionType, amount);
        bettedAmount = amount;
        foreach (GamePlayButtonScript button in getButtons())
        {
            button.GetComponent<Button>().interactable = false;
        }
    }

    private void showTurn(bool isMyTurn)
    {
        foreach (GamePlayButtonScript button in getButtons())
        {
            button.showLoadingAnimation(false);
            button.showCheckBox(!isMyTurn);
            button.GetComponent<Button>().interactable = true;
        }
    }

    private void setBlindLabel()
    {
        string label = isSeen ? "Chaal" : "Blind";
        if (gamePlayTurn != null)
        {
            label += "\n" + ConversionUtility.getNormalizedNumber(gamePlayTurn.betAmounts[0]);
        }
        blindButton.setLabel(label);
    }

    /// <summary>Unticks every box but the one on the button of that name.</summary>
    private void untickBoxes(string keptButtonName)
    {
        foreach (GamePlayButtonScript button in getButtons())
        {
            if (button.name != keptButtonName)
            {
                button.selectCheckBox(false);
            }
        }
    }

    private GamePlayButtonScript[] getButtons()
    {
        return new GamePlayButtonScript[] { packButton, blindButton, showButton, sideShowButton };
    }

    private void showLog(string msg)
    {
        ParentController.showLog(DateTime.Now.ToString(@"h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
    }
}
