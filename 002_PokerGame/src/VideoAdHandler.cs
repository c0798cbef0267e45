using CommonMessage;
using UnityEngine;

/// <summary>
/// Rewarded video ads.
/// </summary>
public class VideoAdHandler : MonoBehaviour
{
    public static VideoAdHandler instance;

    public void ShowVideoCompleteResponse(AdvVideoCompleteResponse response)
    {
    }
}
