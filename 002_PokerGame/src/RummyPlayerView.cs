using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rummy seat view: the chip icon and the player's chips beside it.
/// </summary>
public class RummyPlayerView : MonoBehaviour
{
    public Image chip;
    public LabelTick chipCount;
}
