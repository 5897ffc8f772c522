using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Named countdowns that tick down every frame and are dropped when they reach zero.
/// </summary>
public class TimerCtrl : MonoBehaviour
{
    public static TimerCtrl Instance { get; private set; }

    private readonly Dictionary<string, float> timers = new Dictionary<string, float>();

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Adds seconds to the named countdown; a negative number takes them off.
    /// </summary>
    public void AddTimer(string name, float seconds)
    {
        timers[name] = GetTimer(name) + seconds;
    }

    /// <summary>
    /// Seconds left, 0 when the countdown is over or was never set.
    /// </summary>
    public float GetTimer(string name)
    {
        return timers.TryGetValue(name, out float left) ? System.Math.Max(left, 0f) : 0f;
    }

    private void Update()
    {
        foreach (string name in timers.Keys.ToList())
        {
            if ((timers[name] -= Time.deltaTime) <= 0f)
            {
                timers.Remove(name);
            }
        }
    }
}
