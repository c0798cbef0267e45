/*
 * Lobby button that keeps a logical Name separate from its displayed label. setFontStyle turns on
 * best fit with the given size as the upper limit, so long labels shrink instead of overflowing.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary;


public class Lobby_Button : MonoBehaviour
{
    public string Name;
    public Text ButtonText;
    public void SetName(string name, string label)
    {
        Name = name;
        ButtonText.text = label;
    }

    public void setFontStyle(int fontSize, Color fontColor)
    {
        this.ButtonText.fontSize = fontSize;
		this.ButtonText.color = fontColor;
		this.ButtonText.resizeTextForBestFit = true;
		this.ButtonText.resizeTextMaxSize = fontSize;

    }
}
