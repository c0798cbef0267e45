using UnityEngine;

/// <summary>
/// One teen patti card: face, open or closed, joker conversion and animations.
/// </summary>
public class CardView : MonoBehaviour
{
    public const int PLAYER_MAIN = 0;

    public void setSizeFactor(float f)
    {
    }

    public void setPlayerType(int type)
    {
    }

    public void killAnimation()
    {
    }

    public void setOpen(bool open)
    {
    }

    public void openCardAnimation()
    {
    }

    public void closeCardAnimation()
    {
    }

    public bool isJokerCardsConverted()
    {
        return false;
    }

    public void setJokerCardsConverted(bool b)
    {
    }

    public bool hasJokerCard()
    {
        return false;
    }

    public void showTransformAnimation(bool animate)
    {
    }

    public void setMyDrawable(int chairNumber, string face, string originalFace, bool isJoker)
    {
    }
}
