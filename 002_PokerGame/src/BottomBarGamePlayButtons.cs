using System;
using TeenpattiMessage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The teen patti table's bottom bar of play buttons: pack, blind (chaal once the cards are seen),
/// show and sideshow. On the local player's turn a tap sends that action with the turn's amount and
/// the bar waits for the server; off the turn a tap only ticks the button's box.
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
    }

    /// <summary>The server has taken the local player's action: the turn is over.</summary>
    public void endTurn()
    {
        gamePlayTurn = null;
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

    private void onPlayButClicked(string buttonId, string buttonName, bool isCheckBoxSelected)
    {
        if (gamePlayTurn == null)
        {
            return;
        }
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

    private GamePlayButtonScript[] getButtons()
    {
        return new GamePlayButtonScript[] { packButton, blindButton, showButton, sideShowButton };
    }

    private void showLog(string msg)
    {
        ParentController.showLog(DateTime.Now.ToString(@"h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
    }
}
