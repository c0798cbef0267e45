using System.Collections.Generic;
using CommonLibrary.CommonData;
using UnityEngine;

/// <summary>
/// The rummy hand cards view: lays the hand out from RummySingleCard objects, group after group
/// along the bottom of the screen, with the group bars under them.
/// </summary>
public class RummyHandCards : MonoBehaviour
{
    private static RummyHandCards instance;

    /// <summary>False while the hand is being laid out; a card press does nothing then.</summary>
    public bool cardsTouchEnabled;

    [SerializeField]
    private RummyGroupHolder groupHolder;
    [SerializeField]
    private RummyCardsMovement cardsMovement;

    public static RummyHandCards Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        groupHolder.init();
        groupHolder.clearEverything();
    }

    /// <summary>The hand goes with the table.</summary>
    private void OnDestroy()
    {
        instance = null;
        RummyHandCardsModel.Instance.setHandCards(new List<List<RummySingleCard>>());
    }

    /// <summary>
    /// Replaces the hand with the dealt one: a face-up card for each value, jokers marked, in the
    /// groups given.
    /// </summary>
    public void showHand(List<List<string>> cardValues)
    {
        foreach (List<RummySingleCard> group in RummyHandCardsModel.Instance.getHandCards())
        {
            foreach (RummySingleCard card in group)
            {
                Destroy(card.gameObject);
            }
        }
        Rect cardRect = ((RectTransform)GameLoader.Instance.getLoadedGameObjectByName("RummySingleCard").transform).rect;
        RummyGameData.Instance.cardWidth = cardRect.width;
        RummyGameData.Instance.cardHeight = cardRect.height;
        List<List<RummySingleCard>> groups = new List<List<RummySingleCard>>();
        foreach (List<string> values in cardValues)
        {
            List<RummySingleCard> group = new List<RummySingleCard>();
            foreach (string value in values)
            {
                RummySingleCard card = PrefabInstantiator.Instance.getLoadedPrefab<RummySingleCard>(transform);
                CardData data = RummyGameUtils.Instance.getCardData(value);
                data.isOpenCard = true;
                data.isJoker = RummyGameData.Instance.isJokerCard(value);
                card.changeCard(data);
                card.setCategoricView();
                card.addListener(cardsMovement);
                group.Add(card);
            }
            groups.Add(group);
        }
        RummyHandCardsModel.Instance.setHandCards(groups);
        arrangeCards();
    }

    /// <summary>
    /// Puts every card in its place, centred on the screen, one card gap apart, and lays the group
    /// bars under them again. Touches stay off until the bars are in place.
    /// </summary>
    public void arrangeCards()
    {
        cardsTouchEnabled = false;
        RummyHandCardsModel model = RummyHandCardsModel.Instance;
        float cardGap = model.getCardGap();
        RummyGameData.CARD_START_X = -cardGap * (model.cardCount - 1) / 2;
        int slot = 0;
        foreach (List<RummySingleCard> group in model.getHandCards())
        {
            foreach (RummySingleCard card in group)
            {
                card.setPosition(RummyGameData.CARD_START_X + slot * cardGap, GameData.BOTTOM_END + RummyGameData.Instance.cardHeight / 2);
                card.transform.SetAsLastSibling();
                slot++;
            }
        }
        groupHolder.groupCreation(true);
    }
}
