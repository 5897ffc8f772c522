using SUIFW;

/// <summary>
/// A form that keeps its instance in Current once it has been opened.
/// </summary>
public class PanelUIForm<T> : BaseUIForm where T : PanelUIForm<T>
{
    public static T Current { get; private set; }

    protected virtual void Awake()
    {
        Current = (T)this;
    }
}
