/*
 * References to the UI fields one mega bonus description block fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class MegaBonusTextHandler : MonoBehaviour
{
    public Text noOfGamesText;

    public Text gameNameText;

    public Text bootAmtText;

    public Image chipImg;
}
