/*
 * Decides whether each game feature is unlocked by comparing a configured level in
 * GameControl.Instance.unlockInfos with the player's progress. Each public method checks one fixed
 * index from 0 to 14, so unlockInfos must hold at least 15 entries in that order.
 */
using UnityEngine;

public class UnlockManager
{
    static bool IsUnlocked(int id)
    {
        // A type of 0 is measured against the highest car level; any other type uses the current
        // base level. For example, lv 5 with a maximum car level of 5 is unlocked, because lv only
        // needs to be at most the current level.
        int currentLv = GameControl.Instance.unlockInfos[id].type == 0 ? ArchiveManager.CarCurrentMaxLv : Singleton<BaseSystem>.Instance.currentBaseLv;
        if (GameControl.Instance.unlockInfos[id].lv <= currentLv)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool Interstitial()
    {
        return IsUnlocked(0);
    }

    public static bool TimingRewards()
    {
        return IsUnlocked(1);
    }

    public static bool Rank()
    {
        return IsUnlocked(2);
    }

    public static bool Task()
    {
        return IsUnlocked(3);
    }

    public static bool Turntable()
    {
        return IsUnlocked(4);
    }

    public static bool TimeProp()
    {
        return IsUnlocked(5);
    }

    public static bool RareBox()
    {
        return IsUnlocked(6);
    }

    public static bool UFO()
    {
        return IsUnlocked(7);
    }

    public static bool VIP()
    {
        return IsUnlocked(8);
    }

    public static bool ShopViewFreeUp()
    {
        return IsUnlocked(9);
    }

    public static bool ShopViewFreeBuy()
    {
        return IsUnlocked(10);
    }

    public static bool Boss()
    {
        return IsUnlocked(11);
    }

    public static bool SuperMines()
    {
        return IsUnlocked(12);
    }

    public static bool Prop()
    {
        return IsUnlocked(13);
    }

    public static bool Science()
    {
        return IsUnlocked(14);
    }
}
