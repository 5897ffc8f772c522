/// <summary>
/// A panel that the timed events close.
/// </summary>
public class VIPUIForm : PanelUIForm<VIPUIForm>
{
}
