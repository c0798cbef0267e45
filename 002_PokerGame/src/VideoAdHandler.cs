using CommonMessage;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads, through the ad service; with no video to show the player is told so.
/// </summary>
public class VideoAdHandler : MonoBehaviour
{
    public static VideoAdHandler instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    public void showVideo(VideoToShowResponse response)
    {
        if (!Advertisement.IsReady())
        {
            BaseController.Instance.showToast("No video available right now. Please try again later.");
            return;
        }
        Advertisement.Show();
    }

    public void ShowVideoCompleteResponse(AdvVideoCompleteResponse response)
    {
        GameData.Instance.setSocketMessage(response);
        BaseController.Instance.showToast("Your video reward has been added.");
    }
}
