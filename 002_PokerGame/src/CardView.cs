using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One teen patti card, drawn from TeenPattiSprites: its back, or its face (rank and suit). A joker
/// keeps two faces: the dealt card and the card it stands in for, which its transform animation
/// turns the card into.
/// </summary>
public class CardView : MonoBehaviour
{
    public const int PLAYER_MAIN = 0;
    public const int PLAYER_OTHER = 1;

    public GameObject back;
    public Image number;
    public Image suit;
    public GameObject jokerIcon;

    private int playerType = PLAYER_OTHER;
    private string face = string.Empty;
    private string otherFace = string.Empty;
    private bool isJoker;
    private bool jokerCardsConverted;

    /// <summary>The card itself is resized by its hand; its rank, suit and joker mark follow.</summary>
    public void setSizeFactor(float f)
    {
        Vector3 scale = new Vector3(f, f, 1f);
        number.transform.localScale = scale;
        suit.transform.localScale = scale;
        jokerIcon.transform.localScale = scale;
    }

    /// <summary>The local player's cards turn more slowly than the others'.</summary>
    public void setPlayerType(int type)
    {
        playerType = type;
    }

    public void killAnimation()
    {
        DOTween.Kill(transform);
        transform.localScale = Vector3.one;
    }

    public void setOpen(bool open)
    {
        back.SetActive(!open);
        number.gameObject.SetActive(open);
        suit.gameObject.SetActive(open);
        jokerIcon.SetActive(open && isJoker);
    }

    public void openCardAnimation()
    {
        turn(0f, () => setOpen(true));
    }

    public void closeCardAnimation()
    {
        turn(0f, () => setOpen(false));
    }

    public bool isJokerCardsConverted()
    {
        return jokerCardsConverted;
    }

    public void setJokerCardsConverted(bool b)
    {
        jokerCardsConverted = b;
    }

    public bool hasJokerCard()
    {
        return !string.IsNullOrEmpty(otherFace);
    }

    /// <summary>
    /// Turns the dealt joker into the card it stands in for, after the open animation when animated;
    /// the dealt card becomes the main face, as setMyDrawable gets it once converted.
    /// </summary>
    public void showTransformAnimation(bool animate)
    {
        jokerCardsConverted = true;
        string dealt = otherFace;
        otherFace = face;
        face = dealt;
        if (animate)
        {
            turn(1f, draw);
        }
        else
        {
            draw();
        }
    }

    /// <summary>
    /// face is the main face and originalFace the other one of a joker (empty for a plain card); the
    /// card shows the other face while there is one.
    /// </summary>
    public void setMyDrawable(int chairNumber, string face, string originalFace, bool isJoker)
    {
        this.face = face;
        otherFace = originalFace;
        this.isJoker = isJoker;
        draw();
    }

    private void draw()
    {
        string card = hasJokerCard() ? otherFace : face;
        int suitIndex = Variation.SUITS.IndexOf(card[card.Length - 1]);
        TeenPattiSprites sprites = TeenPattiSprites.Instance;
        number.sprite = (suitIndex == 1 || suitIndex == 2 ? sprites.redNumbers : sprites.blackNumbers)[Variation.getRankIndex(card)];
        suit.sprite = sprites.suites[suitIndex];
        jokerIcon.SetActive(isJoker && !back.activeSelf);
    }

    /// <summary>The card turns edge-on, changes at the middle of the turn, and turns back.</summary>
    private void turn(float delay, TweenCallback atMiddle)
    {
        float time = playerType == PLAYER_MAIN ? 0.3f : 0.2f;
        transform.DOScale(new Vector3(0f, 1f, 1f), time / 2).SetDelay(delay).OnComplete(() =>
        {
            atMiddle();
            transform.DOScale(Vector3.one, time / 2);
        });
    }
}
