using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rummy seat view.
/// </summary>
public class RummyPlayerView : MonoBehaviour
{
    public Image chip;
}
