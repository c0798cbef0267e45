using DG.Tweening;
using UnityEngine;

/// <summary>
/// Chips flying from one object to another: the chips start on from, fly to to, and are gone on
/// arrival.
/// </summary>
public class ChipsFlying : MonoBehaviour
{
    public void animate(GameObject from, GameObject to, float duration)
    {
        transform.position = from.transform.position;
        transform.DOMove(to.transform.position, duration).OnComplete(() => Destroy(gameObject));
    }
}
