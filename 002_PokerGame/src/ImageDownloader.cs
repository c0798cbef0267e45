using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads pictures into sprites, on the object that lives across scenes.
/// </summary>
public class ImageDownloader
{
    private static readonly ImageDownloader instance = new ImageDownloader();

    /// <summary>Set once the player's own picture is shown; the sign-in scene clears it.</summary>
    public bool hasDownloadedMyPic;

    public static ImageDownloader Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>A Facebook player's picture; a guest keeps the default one.</summary>
    public void downloadMyFBProfilePic(Image image)
    {
        if (!CommonLibrary.UserData.Instance.isFBLogin)
        {
            return;
        }
        loadImage(CommonLibrary.ImageURLGenerator.getFbProfilePicUrl(CommonLibrary.UserData.Instance.appScopedFbUserID, 100), (sprite, url) =>
        {
            image.sprite = sprite;
            hasDownloadedMyPic = true;
        }, string.Empty);
    }

    /// <summary>onLoaded gets the sprite and the tag; a failed download calls nothing.</summary>
    public void loadImage(string url, Action<Sprite, string> onLoaded, string tag)
    {
        BaseController.Instance.StartCoroutine(download(url, onLoaded, tag));
    }

    private IEnumerator download(string url, Action<Sprite, string> onLoaded, string tag)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            onLoaded(Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0)), tag);
        }
        else
        {
            ParentController.showLog("ImageDownloader : " + url + " : " + www.error);
        }
    }
}
