/*
 * Shows and toggles the sound and vibration preferences. Each click stores the opposite of the
 * current value, plays the click sound and redraws both labels from the stored state.
 */
using CommonLibrary;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings popup: sound (on until the player turns it off) and vibration
/// (CommonData.getIsVibrationOn), kept in the stored preferences.
/// </summary>
public class SettingsPopup : BasePopup
{
    [SerializeField]
    Text soundText;

    [SerializeField]
    Text vibrationText;

    public static bool isSoundOn
    {
        get
        {
            // With no stored entry, sound counts as on. Once an entry exists, the stored boolean
            // decides.
            return !LocalStorageUtility.hasEntry(LocalStorageUtility.SOUND_PREF_VALUE) || LocalStorageUtility.getBooleanValue(LocalStorageUtility.SOUND_PREF_VALUE);
        }
    }

    protected override void setPopupView()
    {
        showState();
    }

    public void onSoundClick()
    {
        // Stores the flipped current state, so the first click on a fresh install stores false.
        LocalStorageUtility.storeLocally(LocalStorageUtility.SOUND_PREF_VALUE, !isSoundOn);
        GamePlayUtils.playButtonClickSound();
        showState();
    }

    public void onVibrationClick()
    {
        LocalStorageUtility.storeLocally(LocalStorageUtility.VIBRATION_PREF_VALUE, !CommonData.getIsVibrationOn());
        GamePlayUtils.playButtonClickSound();
        showState();
    }

    private void showState()
    {
        soundText.text = "Sound " + (isSoundOn ? "ON" : "OFF");
        vibrationText.text = "Vibration " + (CommonData.getIsVibrationOn() ? "ON" : "OFF");
    }
}
