using System;
using UnityEngine;

/// <summary>
/// Level timer on scaled time: counts up, or down to zero, while it runs.
/// </summary>
public class TimeManager : MonoBehaviour
{
    bool countUp = true;
    bool running;
    float currentTime;

    /// <summary>
    /// true counts up from the start time, false counts down from it.
    /// </summary>
    public void SetPositiveOrNegativeCounter(bool positive)
    {
        countUp = positive;
    }

    public void StartTimer(float startTime)
    {
        currentTime = startTime;
        running = true;
    }

    public void PauseTimer()
    {
        running = false;
    }

    public void ResumeTimer()
    {
        running = true;
    }

    public float GetFloatTime()
    {
        return currentTime;
    }

    /// <summary>
    /// Whole minutes and seconds as "mm:ss"; 75.6 seconds gives "01:15".
    /// </summary>
    public string GetFormatedTime()
    {
        TimeSpan time = TimeSpan.FromSeconds(currentTime);
        return string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
    }

    void Update()
    {
        if (!running)
            return;
        if (countUp)
        {
            currentTime += Time.deltaTime;
        }
        else
        {
            // A countdown stops at zero.
            currentTime = Mathf.Max(0f, currentTime - Time.deltaTime);
            if (currentTime == 0f)
                running = false;
        }
    }
}
