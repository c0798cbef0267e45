using UnityEngine;

/// <summary>
/// A poker seat view.
/// </summary>
public class PokerPlayerView : MonoBehaviour
{
    public void setTurn(bool isTurn, long seconds)
    {
    }
}
