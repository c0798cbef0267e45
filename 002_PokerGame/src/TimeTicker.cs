using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A countdown shown as text, with callbacks at chosen times and at the end.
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

    public void setTime(long milliSeconds)
    {
    }

    public void start()
    {
    }

    public bool isRunningNow()
    {
        return false;
    }

    public float getTime()
    {
        return 0;
    }

    public float getCurrentTime()
    {
        return 0;
    }

    public string getText()
    {
        return string.Empty;
    }

    public void setMyTimerCallback(MyTimerCallback cb)
    {
    }

    public void setIntermediateTimerCallback(List<long> times, IntermediateTimeCallback cb)
    {
    }
}
