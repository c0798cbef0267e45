using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stack of chips on the poker table (the pot, a seat's winnings, the player's own chips) with
/// its amount.
/// </summary>
public class PokerChipContainer : MonoBehaviour
{
    public GameObject chipIcon;
    public Text chipAmount;

    /// <summary>
    /// Shows the amount on the stack; an empty stack (0) is hidden.
    /// </summary>
    public void setAmount(long amount)
    {
        chipAmount.text = PokerGameData.getFormattedAmountString(amount, 999999);
        gameObject.SetActive(amount > 0);
    }
}
