using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The teen patti table's jackpot view: the total counting up, a hint, the winner's banner, the
/// winner popup and the split of the jackpot.
/// </summary>
public class JackpotScript : MonoBehaviour
{
    public LabelTick totalJackpot;

    public GameObject hint;

    public GameObject winnerPopup;

    public Text winnerPopupAmount;

    public GameObject winner;

    public Text winnerName;

    public Text winnerAmount;

    public Image winnerPic;

    public Text splitText;

    /// <summary>The hint shows for two seconds.</summary>
    public void showHint()
    {
        hint.SetActive(true);
        CancelInvoke("hideHint");
        Invoke("hideHint", 2f);
    }

    private void hideHint()
    {
        hint.SetActive(false);
    }

    /// <summary>The popup shows the amount won for five seconds.</summary>
    public void showJackpotWinnerPopup(long amount)
    {
        winnerPopupAmount.text = ConversionUtility.getLocalizedNumber(amount);
        winnerPopup.SetActive(true);
        CancelInvoke("hideWinnerPopup");
        Invoke("hideWinnerPopup", 5f);
    }

    private void hideWinnerPopup()
    {
        winnerPopup.SetActive(false);
    }

    public void showTotalJackpot(long amount, bool animate)
    {
        totalJackpot.setTick(amount, animate);
    }

    public void showJackpotWinner(bool show, string name, string url, string amount)
    {
        winner.SetActive(show);
        winnerName.text = name;
        winnerAmount.text = amount;
        if (show && !string.IsNullOrEmpty(url))
        {
            ImageDownloader.Instance.loadImage(url, (sprite, tag) => winnerPic.sprite = sprite, name);
        }
    }

    public void setJackPotSplit(long amount)
    {
        splitText.text = "Jackpot split: " + ConversionUtility.getLocalizedNumber(amount);
        splitText.gameObject.SetActive(true);
    }
}
