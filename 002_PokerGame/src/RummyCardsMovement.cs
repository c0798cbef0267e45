using UnityEngine;

/// <summary>
/// Dragging of rummy hand cards.
/// </summary>
public class RummyCardsMovement : MonoBehaviour
{
    public static RummyCardsMovement instance;

    public void onMouseDown(RummySingleCard card)
    {
    }

    public void onMouseUp(RummySingleCard card)
    {
    }
}
