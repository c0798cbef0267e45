/*
 * Shows one player's hand cards and drives their open, close, pack, highlight and joker-reveal
 * animations by passing calls to the CardView on each card image. setChairNumber sets the layout:
 * it shrinks other seats' cards, spaces them and moves the hand to a fixed spot for that chair.
 * The hand starts CLOSED; setState chooses an instant or animated change and then records the new
 * state. On the local seat, the first animated open also runs the joker reveal, and it runs again
 * only after the hand is closed or reset. setOpenCardsData supplies the card faces and works out
 * which cards are jokers and what face each should show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class HandCards : MonoBehaviour
{

    private string CLASSNAME = "HandCards";

    public enum HandCardStates
    {
        OPEN,
        CLOSED
    }

    /// <summary>
    /// Card slot images; CardDealing also reads these as the deal targets.
    /// </summary>
    public Image[] cardFront;
    List<String> cardList;
    /// <summary>
    /// The state last passed to setState, used to skip the animation when the state does not
    /// change.
    /// </summary>
    HandCardStates currentState;
    int chairNumber;
    List<Tween> tweenColorList = new List<Tween>();
    /// <summary>
    /// Set once the local seat's joker reveal has played, so later opens do not replay it.
    /// </summary>
    bool isCardsAreOpen;

    void Start()
    {

        setState(HandCardStates.CLOSED, false);
    }

    /// <summary>
    /// For other seats, each card's RectTransform size is multiplied by 0.72 and its CardView gets
    /// the same factor. Each call multiplies again, so two calls leave 0.5184 of the original size.
    /// The local seat keeps its size and is marked as the main player.
    /// </summary>
    public void setCardsSize()
    {
        for (int i = 0; i < cardFront.Length; i++)
        {
            CardView myCardView = getCardViewScript(cardFront[i]);
            if (chairNumber != GamePlayConstants.MY_SEAT_POS)
            {
                Vector2 sizeDelta = cardFront[i].GetComponent<RectTransform>().sizeDelta;

                sizeDelta.x *= 0.72f;
                sizeDelta.y *= 0.72f;
                cardFront[i].GetComponent<RectTransform>().sizeDelta = sizeDelta;

                if (myCardView != null)
                {
                    myCardView.setSizeFactor(0.72f);
                }
            }
            else
            {
                if (myCardView != null)
                {
                    myCardView.setPlayerType(CardView.PLAYER_MAIN);
                }
            }
        }
    }

    /// <summary>
    /// Lays the cards in a row ending at x = 0. Card i sits (2 - i) card widths, divided by 1.7, to
    /// the left; the local seat divides by 1.55 instead, which gives wider gaps. For a width of 100
    /// on another seat this gives -117.6, -58.8 and 0. The formula assumes three cards.
    /// </summary>
    public void setCardPosition()
    {
        for (int i = 0; i < cardFront.Length; i++)
        {
            if (chairNumber != GamePlayConstants.MY_SEAT_POS)
            {
                Vector3 localPosition = cardFront[i].GetComponent<RectTransform>().localPosition;
                localPosition.x = -cardFront[i].GetComponent<RectTransform>().rect.width / 1.7f * (2 - i);
                localPosition.y = 0;
                cardFront[i].GetComponent<RectTransform>().localPosition = localPosition;
                cardFront[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1);
            }
            else
            {
                Vector3 localPosition = cardFront[i].GetComponent<RectTransform>().localPosition;
                localPosition.x = -cardFront[i].GetComponent<RectTransform>().rect.width / 1.55f * (2 - i);
                localPosition.y = 0;
                cardFront[i].GetComponent<RectTransform>().localPosition = localPosition;
                cardFront[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1);

            }
        }
    }

    /// <summary>
    /// Stores the chair, then applies size and spacing, then moves the whole hand to a fixed offset
    /// for chairs 0 to 4. Any other chair number keeps the hand where it is.
    /// </summary>
    public void setChairNumber(int chairNumber)
    {
        this.chairNumber = chairNumber;

        setCardsSize();
        setCardPosition();

        switch (chairNumber)
        {
            case 0:
                Vector3 localPosition = gameObject.GetComponent<RectTransform>().localPosition;
                localPosition.x = -83f;
                localPosition.y = 4f;
                gameObject.GetComponent<RectTransform>().localPosition = localPosition;
                break;
            case 1:
                localPosition = gameObject.GetComponent<RectTransform>().localPosition;
                localPosition.x = -87f;
                localPosition.y = 7f;
                gameObject.GetComponent<RectTransform>().localPosition = localPosition;
                break;
            case 2:
                localPosition = gameObject.GetComponent<RectTransform>().localPosition;
                localPosition.x = 190f;
                localPosition.y = 4f;
                gameObject.GetComponent<RectTransform>().localPosition = localPosition;
                break;
            case 3:
                localPosition = gameObject.GetComponent<RectTransform>().localPosition;
                localPosition.x = 141f;
                localPosition.y = -2f;
                gameObject.GetComponent<RectTransform>().localPosition = localPosition;
                break;
            case 4:
                localPosition = gameObject.GetComponent<RectTransform>().localPosition;
                localPosition.x = 144f;
                localPosition.y = -2f;
                gameObject.GetComponent<RectTransform>().localPosition = localPosition;
                break;
        }
    }

    public HandCardStates getState()
    {
        return currentState;
    }

    /// <summary>
    /// Stops each CardView's own animation and any DOTween on the image transforms. The second
    /// lookup walks from the end, so by the end of the loop every card has been covered both ways.
    /// </summary>
    public void killAnimations()
    {
        if (cardFront != null)
        {
            for (int i = 0; i < cardFront.Length; i++)
            {
                CardView myCardView = getCardViewScript(cardFront[i]);
                if (myCardView != null)
                {
                    myCardView.killAnimation();
                }

                Image cardView = cardFront[cardFront.Length - 1 - i];
                if (cardView != null)
                {
                    DOTween.Kill(cardView.transform);
                }
            }
        }
    }

    /// <summary>
    /// Overload that never asks for the joker reveal to animate.
    /// </summary>
    public void setState(HandCardStates state, bool animation)
    {
        showLog("setState : state = " + state + " : animation = " + animation);
        setState(state, animation, false);
    }

    private CardView getCardViewScript(Image cardViewObj)
    {
        CardView myCardView = null;
        if (cardViewObj != null)
            myCardView = cardViewObj.GetComponent<CardView>();
        return myCardView;
    }

    /// <summary>
    /// If the hand is already in the requested state, or animation is false, every CardView is set
    /// open or closed at once; otherwise the animated path runs. Closing clears isCardsAreOpen
    /// first, so the next animated open on the local seat replays the reveal. currentState is
    /// written last, so the comparison above always sees the previous state.
    /// </summary>
    public void setState(HandCardStates state, bool animation, bool revealJokerCards)
    {
        showLog("setState : state = " + state + " : animation = " + animation + " : revealJokerCards = " + revealJokerCards + " : this.currentState = " + currentState);

        switch (state)

        {
            case HandCardStates.OPEN:
                if (currentState == state || !animation)
                {
                    for (int i = 0; i < cardFront.Length; i++)
                    {
                        CardView myCardView = getCardViewScript(cardFront[i]);
                        if (myCardView != null)
                        {
                            myCardView.setOpen(true);
                        }
                    }
                }
                else
                {
                    openCardAnimation(revealJokerCards);
                }
                break;

            case HandCardStates.CLOSED:
                setIsCardsAreOpen(false);
                if (currentState == state || !animation)
                {
                    for (int i = 0; i < cardFront.Length; i++)
                    {
                        CardView myCardView = getCardViewScript(cardFront[i]);
                        if (myCardView != null)
                        {
                            myCardView.setOpen(false);
                        }
                    }
                }
                else
                {
                    closeCardAnimation();
                }
                break;
        }

        currentState = state;
    }

    /// <summary>
    /// Every CardView plays its open animation. The local seat also starts the joker reveal after a
    /// delay of 1.0, but only the first time, and passes revealJokerCards as toAnimate.
    /// </summary>
    void openCardAnimation(bool revealJokerCards)
    {
        showLog("openCardAnimation : cardFront = " + cardFront + " : GamePlayConstants.MY_SEAT_POS = " + GamePlayConstants.MY_SEAT_POS
        + " : chairNumber = " + chairNumber + " : getIsCardsAreOpen() = " + getIsCardsAreOpen() + " : revealJokerCards = " + revealJokerCards);

        if (cardFront != null)
        {
            for (int i = 0; i < cardFront.Length; i++)
            {
                CardView myCardView = getCardViewScript(cardFront[i]);
                if (myCardView != null)
                {
                    myCardView.openCardAnimation();
                }

            }
        }

        if (GamePlayConstants.MY_SEAT_POS == chairNumber && !getIsCardsAreOpen())
        {
            playJokerRevealAnimation(1.0f, revealJokerCards);
            setIsCardsAreOpen(true);
        }
    }

    public void setIsCardsAreOpen(bool isCardsOpen)
    {
        this.isCardsAreOpen = isCardsOpen;
    }

    public bool getIsCardsAreOpen()
    {
        return this.isCardsAreOpen;
    }

    void closeCardAnimation()
    {
        if (cardFront != null)
        {
            for (int i = 0; i < cardFront.Length; i++)
            {
                CardView myCardView = getCardViewScript(cardFront[i]);
                if (myCardView != null)
                {
                    myCardView.closeCardAnimation();
                }

            }
        }
    }

    /// <summary>
    /// Stores the list and sets each slot's face by index, so cardFront needs at least as many
    /// slots as cardList has entries. When joker cards are given, Variation returns an array
    /// aligned with cardList. A slot whose entry differs from the original card is a joker that
    /// should show that entry; otherwise isJoker is looked up in jokersInHandCards.
    /// </summary>
    public void setOpenCardsData(List<string> cardList, List<string> jokerCards, List<string> jokersInHandCards)
    {
        showLog("setOpenCardsData : cardList = " + ConversionUtility.stringListToString(cardList)
        + " : jokerCards = " + ConversionUtility.stringListToString(jokerCards) + " : jokersInHandCards = " + ConversionUtility.stringListToString(jokersInHandCards));
        this.cardList = cardList;

        string[] originalCards = cardList.ToArray();
        string[] jokerFaceCards = null;
        if (jokerCards != null && jokerCards.Count > 0)
        {
            jokerFaceCards = Variation.instance.getJokerCardsArray(cardList, jokerCards);
        }
        bool isJoker = false;

        for (int i = 0; i < originalCards.Length; i++)
        {
            string desiredFace = string.Empty;
            isJoker = false;
            if (jokerFaceCards != null)
            {
                if (!jokerFaceCards[i].Equals(originalCards[i]))
                {
                    desiredFace = jokerFaceCards[i];
                    isJoker = true;
                }
                else
                {
                    isJoker = Variation.instance.isThisAJokerCard(jokersInHandCards, originalCards[i]);
                }
            }
            else
            {
                isJoker = Variation.instance.isThisAJokerCard(jokersInHandCards, originalCards[i]);
            }
            CardView myCardView = getCardViewScript(cardFront[i]);
            if (myCardView != null)
            {
                // If there is a desired face and the card is not yet converted, the desired face
                // is passed first and the original second. Otherwise the original goes first, and
                // desiredFace may be empty.
                if (desiredFace != string.Empty && !myCardView.isJokerCardsConverted())
                {
                    myCardView.setMyDrawable(chairNumber, desiredFace, originalCards[i], isJoker);
                }
                else
                {
                    myCardView.setMyDrawable(chairNumber, originalCards[i], desiredFace, isJoker);
                }
            }

        }
    }

    /// <summary>
    /// Greys every child image and slides the cards over 0.5 s. For chairs 0 and 1 the last card
    /// moves 0, the next +10 and the next +20. For other chairs card 0 moves 0, card 1 moves -10
    /// and card 2 moves -20.
    /// </summary>
    public void packAnimation()
    {
        packColorAnimation();
        if (chairNumber == 0 || chairNumber == 1)
        {
            for (int i = 0; i < cardFront.Length; i++)
            {
                cardFront[cardFront.Length - 1 - i].transform.DOLocalMoveX(cardFront[cardFront.Length - 1 - i].transform.localPosition.x + 10 * i, 0.5f).SetEase(Ease.OutCubic);
            }
        }
        else
        {
            for (int i = 0; i < cardFront.Length; i++)
            {
                cardFront[i].transform.DOLocalMoveX(cardFront[i].transform.localPosition.x - 10 * i, 0.5f).SetEase(Ease.OutCubic);
            }
        }
    }

    /// <summary>
    /// Pulses each card to 1.25 scale and back (two yoyo loops of 0.25 s), starting from the last
    /// card, 0.12 s apart after the given delay. Once a pulse ends, jokerRevealAnimation runs for
    /// that card with toAnimate false. It always returns 0.8, whatever the card count.
    /// </summary>
    public float cardHighLightAnimation(float delay)
    {
        if (cardFront != null)
        {
            for (int i = 0; i < cardFront.Length; i++)
            {
                Image cardView = cardFront[cardFront.Length - 1 - i];
                if (cardView != null)
                {
                    cardView.transform.DOScale(new Vector3(1.25f, 1.25f, 1f), 0.25f).SetDelay(0.12f * i + delay).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            bool toAnimate = false;
                            jokerRevealAnimation(cardView, delay, i, toAnimate);
                        });
                }
            }
        }

        return 0.8f;
    }

    /// <summary>
    /// Runs jokerRevealAnimation on each card, from last to first, and returns a fixed 0.8.
    /// </summary>
    public float playJokerRevealAnimation(float delay, bool toAnimate)
    {
        if (cardFront != null)
        {
            Image cardView;
            for (int i = 0; i < cardFront.Length; i++)
            {
                cardView = cardFront[cardFront.Length - 1 - i];
                if (cardView != null)
                {
                    jokerRevealAnimation(cardView, delay, i, toAnimate);
                }
            }
        }


        return 0.8f;
    }

    /// <summary>
    /// Only a card that holds a joker not yet converted shows its transform animation; all other
    /// cards are left as they are.
    /// </summary>
    private float jokerRevealAnimation(Image cardView, float delay, int index, bool toAnimate)
    {
        CardView myCardView = getCardViewScript(cardView);

        if (myCardView != null)
        {
            bool hasJokerCard = myCardView.hasJokerCard();
            bool isJokerCardsConverted = myCardView.isJokerCardsConverted();

            if (hasJokerCard && !isJokerCardsConverted)
            {
                myCardView.showTransformAnimation(toAnimate);

            }
        }

        return 0.8f;
    }


    /// <summary>
    /// Clears the converted flags, the state and isCardsAreOpen without changing the faces shown,
    /// so the next open plays the reveal again.
    /// </summary>
    public void resetCardsData()
    {

        if (cardFront != null)
        {
            for (int i = 0; i < cardFront.Length; i++)
            {
                CardView myCardView = getCardViewScript(cardFront[i]);
                if (myCardView != null)
                {
                    myCardView.setJokerCardsConverted(false);
                }

            }
        }
        currentState = HandCardStates.CLOSED;
        isCardsAreOpen = false;

    }

    void showLog(string msg)
    {
        ParentController.showLog(getLogString(msg));
    }

    string getLogString(string msg)
    {
        // Prefixes each message with the time down to milliseconds and the class name.
        return (DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
    }

    /// <summary>
    /// Sets every child Image back to white, undoing the grey from packColorAnimation.
    /// </summary>
    public void setNormalColor()
    {
        Component[] myImages = gameObject.GetComponentsInChildren(typeof(Image));
        foreach (Image childRenderer in myImages)
            childRenderer.color = Color.white;
    }

    /// <summary>
    /// Stops only the tweens stored by the most recent packColorAnimation.
    /// </summary>
    public void killPackAnimation()
    {
        foreach (Tween tween in tweenColorList)
        {
            tween.Kill();
        }
    }

    /// <summary>
    /// The list is emptied before it is refilled, so killPackAnimation reaches only this set. Each
    /// child Image fades to grey over 0.5 s.
    /// </summary>
    public void packColorAnimation()
    {
        tweenColorList.Clear();
        Component[] myImages = gameObject.GetComponentsInChildren(typeof(Image));
        foreach (Image childRenderer in myImages)
        {
            tweenColorList.Add(DOTween.To(() => childRenderer.color,
                x => childRenderer.color = x, Color.gray, 0.5f));
        }
    }
}
