/// <summary>
/// A panel that the timed events close.
/// </summary>
public class IllustrationUIForm : PanelUIForm<IllustrationUIForm>
{
}
