using UnityEngine;

/// <summary>
/// The rummy hand cards view.
/// </summary>
public class RummyHandCards : MonoBehaviour
{
    private static RummyHandCards instance;

    public bool cardsTouchEnabled;

    public static RummyHandCards Instance
    {
        get
        {
            return instance;
        }
    }
}
