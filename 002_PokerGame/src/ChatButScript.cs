using UnityEngine;

/// <summary>
/// A predefined chat message button.
/// </summary>
public class ChatButScript : MonoBehaviour
{
    public void setLabel(string text)
    {
    }
}
