using GameMain;
using UnityEngine;

/// <summary>
/// Coins for a length of play, from the main screen's income per second.
/// </summary>
public class TimePropManager : MonoBehaviour
{
    public static TimePropManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The coins rev earns in that many seconds, added to the player's coins too when addToCoin.
    /// </summary>
    public string TimePropIncome(int seconds, bool addToCoin)
    {
        string income = GameEntry.OtherData.GetTimeIncome(MainUIForm.Current.rev, seconds);
        if (addToCoin)
        {
            ArchiveManager.Coin = CalculatorUtil.Addition(ArchiveManager.Coin, income);
        }
        return income;
    }
}
