/*
 * A popup showing how many games remain until the next bonus; setCount fills in the text and opens
 * it at once, and OK closes it with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class NolimitCountPopup : BasePopup
{

    public Text text;
    public void setCount(int count)
    {
        text.text = "Next bonus available after " + count + " games";
        showPopup(0.0f);
    }
    public void onOKClick()
    {
        GamePlayUtils.playButtonClickSound();
        hidePopup();
    }
}
