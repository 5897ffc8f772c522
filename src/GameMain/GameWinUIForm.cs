using SUIFW;

namespace GameMain
{
    /// <summary>
    /// The screen after a won boss battle.
    /// </summary>
    public class GameWinUIForm : BaseUIForm
    {
        public enum BossType
        {
            None,
            One,
            Two,
            Three
        }
    }
}
