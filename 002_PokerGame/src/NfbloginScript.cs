/*
 * A popup that shows a message, a second text, a player's name and their profile picture. setData
 * must run before the popup opens, because startPopupOpen builds the picture request from the
 * stored id. The picture loads in a coroutine that replaces the image's sprite on success and only
 * logs on failure.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class NfbloginScript : BasePopup
{
    [SerializeField]
    Text text1;
    [SerializeField]
    Text text2;
    [SerializeField]
    Image image;
    [SerializeField]
    Text name;
    private long fbid;

    public void setData(CommonMessage.LimitFBDetails limitFBDetails, long fbid, string fbname)
    {
        text1.text = limitFBDetails.text;
        // The second label shows the details' imageURL field as plain text; it is not loaded as an
        // image.
        text2.text = limitFBDetails.imageURL;
        this.fbid = fbid;
        name.text = fbname;
    }

    protected override void startPopupOpen()
    {
        base.startPopupOpen();
        // Requests the 100×100 profile picture for the stored id from the Facebook Graph API.
        downloadAndSetImage("https://graph.facebook.com/" + fbid + "/picture?height=100&width=100", image);
    }

    public void okbuttonclicked()
    {
        hidePopup();
    }

    public void downloadAndSetImage(string imageURL, Image image)
    {
        StartCoroutine(loadImage(imageURL, image));
    }

    /// <summary>
    /// A null or empty URL is logged and nothing else happens. Otherwise it waits for the download
    /// and builds a sprite that covers the whole texture, with its pivot at the bottom-left.
    /// </summary>
    public IEnumerator loadImage(string imageURL, Image image)
    {
        if (imageURL == null || imageURL.Length == 0)
        {
            Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++ERR" + imageURL);
        }
        else
        {
            WWW www = new WWW(imageURL);
            yield return www;
            if (String.IsNullOrEmpty(www.error))
            {
                Texture2D texture = www.texture;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                Debug.Log(sprite + "++++++++++++++++++++++++++++++++++++++++++++++" + imageURL);
                image.sprite = sprite;
            }
            else
            {
                Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++RERR" + imageURL);
            }
        }
    }
}
