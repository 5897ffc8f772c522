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

// The panels that OtherFrameWorkDataComponent checks and closes.
public class GetUIForm : PanelUIForm<GetUIForm> { }
public class Get1UIForm : PanelUIForm<Get1UIForm> { }
public class UpCarUIForm : PanelUIForm<UpCarUIForm> { }
public class TurntableUIForm : PanelUIForm<TurntableUIForm> { }
public class NewCarUIForm : PanelUIForm<NewCarUIForm> { }
public class BackUIForm : PanelUIForm<BackUIForm> { }
public class SetUIForm : PanelUIForm<SetUIForm> { }
public class SignUIForm : PanelUIForm<SignUIForm> { }
public class UpgraderUIForm : PanelUIForm<UpgraderUIForm> { }
public class TaskUIForm : PanelUIForm<TaskUIForm> { }
public class VIPUIForm : PanelUIForm<VIPUIForm> { }
public class PropUIForm : PanelUIForm<PropUIForm> { }
public class ShopUIForm : PanelUIForm<ShopUIForm> { }
public class IllustrationUIForm : PanelUIForm<IllustrationUIForm> { }
