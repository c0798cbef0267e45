using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers shared by the game scripts.
/// </summary>
public class GamePlayUtils
{
    private static readonly GamePlayUtils instance = new GamePlayUtils();

    public static GamePlayUtils Instance
    {
        get
        {
            return instance;
        }
    }

    public static void playButtonClickSound()
    {
        AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
    }

    public int getTrackGameID()
    {
        return 0;
    }

    public bool hasChildren(GameObject go)
    {
        return false;
    }

    public void sendAccountDetails(short gameId)
    {
    }

    public void removeAllPopups()
    {
    }

    public void executeAfterTime(float seconds, Action action)
    {
    }

    public void setAlpha(Image image, float alpha)
    {
    }
}
