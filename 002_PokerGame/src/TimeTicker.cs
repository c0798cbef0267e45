using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown on the frame clock shown as text (mm:ss, or h:mm:ss from an hour up), with callbacks
/// when chosen seconds are left and when it ends. It stands still while the app is paused.
/// </summary>
public class TimeTicker : MonoBehaviour
{
    public interface IntermediateTimeCallback
    {
        void intermediateTime(long value);
    }

    public interface MyTimerCallback
    {
        void timerEnded();
    }

    public Text timeText;

    private float time;

    private float currentTime;

    private bool isRunning;

    private MyTimerCallback timerCallback;

    private List<long> intermediateTimes = new List<long>();

    private IntermediateTimeCallback intermediateCallback;

    /// <summary>The countdown's length; it starts again from there on start().</summary>
    public void setTime(long milliSeconds)
    {
        time = milliSeconds / 1000f;
        currentTime = 0;
        showTime();
    }

    public void start()
    {
        currentTime = 0;
        isRunning = true;
        showTime();
    }

    public bool isRunningNow()
    {
        return isRunning;
    }

    /// <summary>The countdown's length in seconds.</summary>
    public float getTime()
    {
        return time;
    }

    /// <summary>The seconds counted since start.</summary>
    public float getCurrentTime()
    {
        return currentTime;
    }

    public string getText()
    {
        TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(Math.Max(0, time - currentTime)));
        return left.TotalHours >= 1 ? ((int)left.TotalHours + left.ToString(@"\:mm\:ss")) : left.ToString(@"mm\:ss");
    }

    public void setMyTimerCallback(MyTimerCallback cb)
    {
        timerCallback = cb;
    }

    /// <summary>cb is told each of times (seconds left) as the countdown reaches it.</summary>
    public void setIntermediateTimerCallback(List<long> times, IntermediateTimeCallback cb)
    {
        intermediateTimes = new List<long>(times);
        intermediateCallback = cb;
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }
        currentTime = Mathf.Min(currentTime + Time.deltaTime, time);
        showTime();
        foreach (long left in intermediateTimes.ToArray())
        {
            if (time - currentTime <= left)
            {
                intermediateTimes.Remove(left);
                intermediateCallback.intermediateTime(left);
            }
        }
        if (currentTime >= time)
        {
            isRunning = false;
            if (timerCallback != null)
            {
                timerCallback.timerEnded();
            }
        }
    }

    private void showTime()
    {
        timeText.text = getText();
    }
}
