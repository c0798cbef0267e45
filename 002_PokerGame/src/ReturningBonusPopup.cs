using CommonMessage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup offering the returning-player bonus: the chips of each day, today's marked.
/// </summary>
public class ReturningBonusPopup : BasePopup
{
    [SerializeField]
    Text daysText;

    public void setData(ReturningBonusResponse response)
    {
        string days = string.Empty;
        foreach (ReturningBonusInfo info in response.returningBonusInfo)
        {
            days += (info.dayCounter == response.dayCounter ? "> " : string.Empty) + "Day " + info.dayCounter + ": " + ConversionUtility.getLocalizedNumber(info.bonusChips, true) + "\n";
        }
        daysText.text = days.TrimEnd('\n');
    }
}
