using UnityEngine;

/// <summary>
/// A community card on the poker table.
/// </summary>
public class CommunityCard : MonoBehaviour
{
    public void DimUndimthisCard(bool dim)
    {
    }

    public void CardMov(string card, bool animate)
    {
    }
}
