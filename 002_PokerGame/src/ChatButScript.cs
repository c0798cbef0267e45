using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A predefined chat message button: its label shows the message.
/// </summary>
public class ChatButScript : MonoBehaviour
{
    public Text label;

    public void setLabel(string text)
    {
        label.text = text;
    }
}
