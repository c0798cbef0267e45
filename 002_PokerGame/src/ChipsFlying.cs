using UnityEngine;

/// <summary>
/// Chips flying from one object to another.
/// </summary>
public class ChipsFlying : MonoBehaviour
{
    public void animate(GameObject from, GameObject to, float duration)
    {
    }
}
