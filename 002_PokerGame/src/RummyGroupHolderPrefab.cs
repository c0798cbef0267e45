using UnityEngine;

/// <summary>
/// A pooled bar drawn under a group of rummy hand cards.
/// </summary>
public class RummyGroupHolderPrefab : MonoBehaviour
{
    public static void deactiveAll()
    {
    }

    public static RummyGroupHolderPrefab spawn(bool isValidSet, Vector3 startPos, float width, bool leftScreenEdge, bool rightScreenEdge)
    {
        return null;
    }
}
