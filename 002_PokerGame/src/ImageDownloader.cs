using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads pictures into sprites.
/// </summary>
public class ImageDownloader
{
    private static readonly ImageDownloader instance = new ImageDownloader();

    public bool hasDownloadedMyPic;

    public static ImageDownloader Instance
    {
        get
        {
            return instance;
        }
    }

    public void downloadMyFBProfilePic(Image image)
    {
    }

    public void loadImage(string url, Action<Sprite, string> onLoaded, string tag)
    {
    }
}
