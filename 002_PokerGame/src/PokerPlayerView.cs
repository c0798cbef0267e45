using CommonLibrary;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A poker seat view: the player sitting there, the seat's turn timer, the chips it won and the
/// player's chat lines.
/// </summary>
public class PokerPlayerView : MonoBehaviour
{
    public TurnTimer turnTimer;
    public PokerChipContainer chipContainer;
    public Text chatText;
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

    /// <summary>A chat line shows beside the seat for three seconds.</summary>
    public void showChatText(string text)
    {
        chatText.text = text;
        chatText.gameObject.SetActive(true);
        CancelInvoke("hideChatText");
        Invoke("hideChatText", 3f);
    }

    private void hideChatText()
    {
        chatText.gameObject.SetActive(false);
    }
}
