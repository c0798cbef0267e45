using System;
using UnityEngine;

/// <summary>
/// Touches on the rummy hand cards: a press picks the card up, the drag carries it, and the release
/// drops it into the group it is over; the hand is then laid out again.
/// </summary>
public class RummyCardsMovement : MonoBehaviour, RummySingleCard.CardTouchListeners
{
    public static RummyCardsMovement instance;

    /// <summary>How far a picked card rises, as a share of the card height.</summary>
    private const float PICK_HEIGHT = 0.2f;

    private RummySingleCard pickedCard;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Lifts the card above the hand, in front of the other cards. Nothing happens while the
    /// hand's touches are off.
    /// </summary>
    public void onMouseDown(RummySingleCard card)
    {
        if (!RummyHandCards.Instance.cardsTouchEnabled)
        {
            return;
        }
        pickedCard = card;
        card.transform.SetAsLastSibling();
        card.setPosition(card.xPos, card.yPos + RummyGameData.Instance.cardHeight * PICK_HEIGHT);
    }

    /// <summary>
    /// The picked card moves with the touch; where it is when released is all the drop reads.
    /// </summary>
    public void onMouseDrag()
    {
        if (pickedCard == null)
        {
            return;
        }
        Vector2 pointer;
        RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)pickedCard.transform.parent, Input.mousePosition, null, out pointer);
        pickedCard.setPosition(pointer);
    }

    /// <summary>
    /// Drops the picked card where it is: at the hand slot nearest to it, into that slot's group,
    /// and lays the hand out again.
    /// </summary>
    public void onMouseUp(RummySingleCard card)
    {
        if (card != pickedCard)
        {
            return;
        }
        pickedCard = null;
        float cardGap = RummyHandCardsModel.Instance.getCardGap();
        int slot = Math.Max(0, (int)Math.Round((card.xPos - RummyGameData.CARD_START_X) / cardGap));
        RummyHandCardsModel.Instance.moveCard(card, slot);
        RummyHandCards.Instance.arrangeCards();
    }
}
