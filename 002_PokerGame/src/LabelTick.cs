/*
 * Animates a Text label counting from its current number to a target. setTick sets the target and
 * the step size, and Update moves the shown value each frame until it reaches the end, then sets
 * start equal to end and stops. Numbers at or above an optional threshold use the normalized
 * format and all others the localized format, with fixed text placed before and after.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelTick : MonoBehaviour {

    /* 
     * Start and End values for a Tick.
     * Text Component
     * isTicking  - Should always be FALSE initially
     * breakValue - (end - start)/breakSize
     * baseX/Y    - 0
     * distance   - 0
     * speed      - DEFAULTSPEED
     * breakSize  - 20
     * */
    public Text text;

    public string preNumberText = "";
    public string postNumberText = "";

    public static readonly float DEFAULTSPEED = 60;
    /// <summary>
    /// A threshold of -1 turns normalized formatting off.
    /// </summary>
    public static readonly long NOTHRESHOLD = -1;
    public static readonly float breakSize = 20;

    long start;
    long end;
    float breakValue;
	bool ticking;
    public long thresholdValue = NOTHRESHOLD;
    float distance;
    float speed = DEFAULTSPEED;
    float baseX;
    float baseY;
    float ogbaseX;
    float ogbaseY;

    public void setSpeed(float speed)
    {
        this.speed = speed;
    }

    void Update()
    {
        if (ticking)
        {
            // Distance grows by speed units per second, and the value reaches end when distance
            // hits breakSize (20). At the default speed of 60 a tick takes a third of a second.
            // Example: start 100 and end 300 give breakValue 10; after 0.1 s distance is 6 and the
            // label shows 160.
            distance += Time.deltaTime * speed;
            float newValue = start + breakValue * distance;

            if (start > end)
            {
                if (newValue < end)
                {
                    newValue = end;
                    setMyText(end);
                    start = end;
                    ticking = false;
                }
            }
            else
            {
                if (newValue > end)
                {
                    newValue = end;
                    setMyText(end);
                    start = end;
                    ticking = false;
                }
            }

            if (ticking)
            {
                setMyText((long)newValue);
            }
        }
    }

    /// <summary>
    /// Sets both ends to the same value, so startTicking just shows that number at once without
    /// animating.
    /// </summary>
    public void setInitialValue(long start, bool startTick = true)
    {
        this.start = start;
        this.end = start;
        if (startTick)
        {
            startTicking();
        }
    }

    /// <summary>
    /// With later true, the target and step are stored but nothing is shown until startTicking is
    /// called. With startTick false the label jumps straight to end.
    /// </summary>
    public void setTick(long end, bool startTick = true, bool later = false)
    {
        this.end = end;
        breakValue = (end - start) / breakSize;
        distance = 0.0f;
		ticking = false;
        if (!later)
        {
            if (startTick)
            {
                startTicking();
            }
            else
            {
                setMyText(end);
                start = end;
            }
        }
    }

    /// <summary>
    /// start changes only when a tick reaches end, so during a tick this returns the old value, not
    /// the one on screen.
    /// </summary>
    public long getCurrentChipCount()
    {
        return start;
    }

    public long getEnd()
    {
        return this.end;
    }

    /// <summary>
    /// When there is nothing to count, it shows end and stays idle instead of ticking.
    /// </summary>
    public void startTicking()
    {
        ticking = true;
        if (start == end)
        {
            ticking = false;
            setMyText(end);
        }
    }

    public void setThresholdValue(long thresholdValue)
    {
        this.thresholdValue = thresholdValue;
    }

    private void setMyText(long newValue)
    {
        string textValue;
        if (thresholdValue != NOTHRESHOLD)
        {
            if (Mathf.Abs(newValue) >= thresholdValue)
            {
                textValue = ConversionUtility.getNormalizedNumber(newValue);
            }
            else
            {
                textValue = ConversionUtility.getLocalizedNumber(newValue);
            }
        }
        else
        {
            textValue = ConversionUtility.getLocalizedNumber(newValue);
        }
        text.text = preNumberText + textValue + postNumberText;
    }
}
