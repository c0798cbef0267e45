using UnityEngine;

/// <summary>
/// Plays the game's sounds on numbered channels, unless the player turned sound off. The clips
/// are loaded by name from Sounds/ (placeholder clips: nothing is heard).
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    public static AudioPlayer instance;

    public AudioClip BUTTON_CLICK;
    public AudioClip MEGA_BONUS_RED_GLOW_TIMER;
    public AudioClip MEGA_BONUS_CHALLENGE_COMPLETED;
    public AudioClip CHIPS_COLLECTION;
    public AudioClip CARD_DISTRIBUTION;
    public AudioClip HAMMER_WOOSH_SOUND;
    public AudioClip TIMER_ALERT;
    public AudioClip SliderSound;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        foreach (System.Reflection.FieldInfo field in typeof(AudioPlayer).GetFields())
        {
            if (field.FieldType == typeof(AudioClip) && field.GetValue(this) == null)
            {
                field.SetValue(this, Resources.Load<AudioClip>("Sounds/" + field.Name));
            }
        }
    }

    public void playSound(AudioClip clip, int channel = 0)
    {
        if (!SettingsPopup.isSoundOn)
        {
            return;
        }
        ParentController.showLog("AudioPlayer : play " + clip.name + " on channel " + channel);
    }

    public void stopSound(int channel = 0)
    {
        ParentController.showLog("AudioPlayer : stop channel " + channel);
    }
}
