using UnityEngine;

/// <summary>
/// The teen patti table's jackpot view.
/// </summary>
public class JackpotScript : MonoBehaviour
{
    public void showHint()
    {
    }

    public void showJackpotWinnerPopup(long amount)
    {
    }

    public void showTotalJackpot(long amount, bool b)
    {
    }

    public void showJackpotWinner(bool b, string name, string url, string amount)
    {
    }

    public void setJackPotSplit(long amount)
    {
    }
}
