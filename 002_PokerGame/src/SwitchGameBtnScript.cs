using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the in-game switch popup offering another game.
/// </summary>
public class SwitchGameBtnScript : MonoBehaviour
{
    public Button buttonBgImg;

    public Image buttonTextImg;

    public Text tableType;

    public Text gameChips;

    public Text bonusTxt;

    public Image bonuschipsImg;

    public Image gameChipsImg;

    public GameObject bonusTag;

    public void SetData(int index)
    {
    }
}
