using UnityEngine;

/// <summary>
/// The teen patti table's seat views.
/// </summary>
public class TeenpattiPlayerViews : MonoBehaviour
{
    public PlayerView[] playerviews;
}
