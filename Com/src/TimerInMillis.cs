using UnityEngine;

/// <summary>
/// Millisecond stopwatch on Unity's real-time clock (Time.realtimeSinceStartup, which keeps
/// running while Time.timeScale is changed): getElapsedTime is the time since it was created or
/// last updated. update only consumes the whole milliseconds it reported, so the fractions are not
/// lost from one frame to the next.
/// </summary>
public class TimerInMillis
{
    private double markPoint;

    public TimerInMillis()
    {
        markPoint = Time.realtimeSinceStartup;
    }

    public long getElapsedTime()
    {
        return (long)((Time.realtimeSinceStartup - markPoint) * 1000.0);
    }

    /// <summary>
    /// Starts the next measure from now.
    /// </summary>
    public void update()
    {
        markPoint += getElapsedTime() / 1000.0;
    }
}
