using UnityGameFramework.Runtime;

/// <summary>
/// Whether the application has the focus and whether it is paused.
/// </summary>
public class HotFixComponent : GameFrameworkComponent
{
    public bool IsFocus { get; private set; } = true;

    public bool IsPause { get; private set; }

    private void OnApplicationFocus(bool focus)
    {
        IsFocus = focus;
    }

    private void OnApplicationPause(bool pause)
    {
        IsPause = pause;
    }
}
