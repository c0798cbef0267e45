using UnityEngine;

/// <summary>
/// The lobby's timed-bonus view.
/// </summary>
public class LobbyBonusScript : MonoBehaviour
{
    public void setBonusTime(long ms)
    {
    }
}
