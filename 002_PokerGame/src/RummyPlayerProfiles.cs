using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rummy table's seat views; the first one is this player's.
/// </summary>
public class RummyPlayerProfiles : MonoBehaviour
{
    public List<RummyPlayerView> playerViewList;
}
