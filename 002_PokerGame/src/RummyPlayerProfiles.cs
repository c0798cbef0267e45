using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rummy table's seat views.
/// </summary>
public class RummyPlayerProfiles : MonoBehaviour
{
    public List<RummyPlayerView> playerViewList;
}
