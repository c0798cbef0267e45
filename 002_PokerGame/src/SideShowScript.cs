using UnityEngine;

/// <summary>
/// The teen patti side show animations.
/// </summary>
public class SideShowScript : MonoBehaviour
{
    public void showAcceptRejAnimation(bool accepted, PlayerView pv)
    {
    }

    public void sideShowRequestAnimation(PlayerView p1, PlayerView p2, bool isForce, PlayerView[] all)
    {
    }
}
