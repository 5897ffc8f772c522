using System;
using UnityEngine;

/// <summary>
/// The game's tables, read from Resources/Configs.
/// </summary>
public class GameControl : Singleton<GameControl>
{
    [Serializable]
    public class UnlockInfo
    {
        /// <summary>
        /// 0 compares lv with the highest car level, any other type with the base level.
        /// </summary>
        public int type;
        public int lv;
    }

    [Serializable]
    public class PropInfo
    {
        /// <summary>
        /// Seconds the boost lasts.
        /// </summary>
        public float time;
    }

    [Serializable]
    public class CarInfo
    {
        public double Income;
        public int IncomeUnit;
    }

    [Serializable]
    class Table<T>
    {
        public T[] rows;
    }

    public UnlockInfo[] unlockInfos = LoadTable<UnlockInfo>("Unlock");
    public PropInfo[] props = LoadTable<PropInfo>("Props");
    /// <summary>
    /// Index = car level - 1.
    /// </summary>
    public CarInfo[] cars = LoadTable<CarInfo>("Cars");

    /// <summary>
    /// The rows of Configs/name.json, a JSON object with an array "rows".
    /// </summary>
    public static T[] LoadTable<T>(string name)
    {
        return JsonUtility.FromJson<Table<T>>(Resources.Load<TextAsset>("Configs/" + name).text).rows;
    }
}
