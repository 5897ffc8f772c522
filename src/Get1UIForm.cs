/// <summary>
/// A panel that the timed events close.
/// </summary>
public class Get1UIForm : PanelUIForm<Get1UIForm>
{
}
