/*
 * Shows the app version as "v" followed by Application.version, and opens the terms or privacy
 * link picked by comparing the app identifier with one fixed value. Opening a link plays the click
 * sound and hides this popup before the URL is handed to the platform.
 */
using UnityEngine;
using CommonLibrary;
using CommonMessage;
using UnityEngine.UI;

public class AboutScript : BasePopup
{
    public Text messageOneText;
    // Use this for initialization
    public  void Start()
    {
        messageOneText.text = "v" + Application.version;
    }

    //=================================================================================
    // Button Click
    //=================================================================================

    public void onServiceBtnclick()
    {
        if (Application.identifier.Equals ("com.evsanor.ultimaterummy.playstore")) {
			openUrl (GameConstants.UR_TERMS_AND_CONDITIONS_URL);
		} else {
			openUrl (GameConstants.TERMS_AND_CONDITIONS_URL);
		}

        
    }

    public void onPolicyClick()
    {
        if (Application.identifier.Equals ("com.evsanor.ultimaterummy.playstore")) {
			openUrl (GameConstants.UR_PRIVACY_POLICY_URL);
		} else {
			openUrl (GameConstants.PRIVACY_POLICY_URL);
		}
    }

    /// <summary>
    /// Hiding the popup before Application.OpenURL means it is already closed when the user returns
    /// to the app.
    /// </summary>
    void openUrl(string url)
    {

        GamePlayUtils.playButtonClickSound();
        this.gameObject.SetActive(false);
        Application.OpenURL(url);
    }


}
