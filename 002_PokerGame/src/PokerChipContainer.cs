using UnityEngine;

/// <summary>
/// The poker table's chip stack view.
/// </summary>
public class PokerChipContainer : MonoBehaviour
{
    public GameObject chipIcon;
}
