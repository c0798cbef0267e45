using UnityEngine;

/// <summary>
/// The frame a popup is drawn in.
/// </summary>
public class PopupPrefab : MonoBehaviour
{
    public enum CloseButtonPlace
    {
        LEFT,
        RIGHT
    }

    public enum PopupPlace
    {
        LEFT,
        RIGHT
    }
}
