using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs.
/// </summary>
public static class ArchiveManager
{
    /// <summary>
    /// The highest car level the player owns, 1 at first.
    /// </summary>
    public static int CarCurrentMaxLv
    {
        get { return PlayerPrefs.GetInt("CarCurrentMaxLv", 1); }
        set { PlayerPrefs.SetInt("CarCurrentMaxLv", value); }
    }

    public static int Diamonds
    {
        get { return PlayerPrefs.GetInt("Diamonds", 0); }
        set { PlayerPrefs.SetInt("Diamonds", value); }
    }

    /// <summary>
    /// Coins as a whole number of any size, "0" at first.
    /// </summary>
    public static string Coin
    {
        get { return PlayerPrefs.GetString("Coin", "0"); }
        set { PlayerPrefs.SetString("Coin", value); }
    }

    /// <summary>
    /// The levels of the cars the player was given, comma separated.
    /// </summary>
    public static string Cars
    {
        get { return PlayerPrefs.GetString("Cars", ""); }
        set { PlayerPrefs.SetString("Cars", value); }
    }

    public static void AddCar(int lv)
    {
        Cars = Cars == "" ? lv.ToString() : Cars + "," + lv;
    }
}
