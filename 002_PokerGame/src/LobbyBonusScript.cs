using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's timed-bonus view: a countdown to the next bonus on the frame clock, "COLLECT" once
/// it is due.
/// </summary>
public class LobbyBonusScript : MonoBehaviour
{
    [SerializeField]
    Text bonusTimeText;

    private float secondsLeft;

    public void setBonusTime(long ms)
    {
        secondsLeft = Mathf.Max(0, ms / 1000f);
        showTime();
    }

    void Update()
    {
        if (secondsLeft > 0)
        {
            secondsLeft = Mathf.Max(0, secondsLeft - Time.deltaTime);
            showTime();
        }
    }

    private void showTime()
    {
        int seconds = Mathf.CeilToInt(secondsLeft);
        bonusTimeText.text = seconds > 0 ? string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60) : "COLLECT";
    }
}
