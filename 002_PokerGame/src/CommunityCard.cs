using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A community card on the poker table.
/// </summary>
public class CommunityCard : MonoBehaviour
{
    private const float DEAL_TIME = 0.3f;

    public Image cardFace;
    public GameObject dimImage;
    public string cardValue;

    /// <summary>
    /// Dims the card under a dark cover, or lifts the cover.
    /// </summary>
    public void DimUndimthisCard(bool dim)
    {
        dimImage.SetActive(dim);
    }

    /// <summary>
    /// Shows the card ("13s") face up; animated, it grows into its place as it is dealt.
    /// </summary>
    public void CardMov(string card, bool animate)
    {
        cardValue = card;
        cardFace.sprite = Resources.Load<Sprite>("PokerCards/" + card);
        if (animate)
        {
            Vector3 scale = transform.localScale;
            transform.localScale = Vector3.zero;
            transform.DOScale(scale, DEAL_TIME);
        }
    }
}
