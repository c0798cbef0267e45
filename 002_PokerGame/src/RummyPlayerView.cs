using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rummy seat view: the chip icon and the player's chips beside it, and the player's chat lines.
/// </summary>
public class RummyPlayerView : MonoBehaviour
{
    public Image chip;
    public LabelTick chipCount;
    public Text chatText;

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
