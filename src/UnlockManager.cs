using UnityEngine;

/// <summary>
/// Feature gates. Each feature's index into unlockInfos is fixed by its method below, so reordering
/// that table changes which feature unlocks.
/// </summary>
public class UnlockManager
{
    static bool Num(int id)
    {
        // Type 0 compares against the highest car level; any other type compares against the
        // current base level.
        int lastNum = GameControl.Instance.unlockInfos[id].type == 0 ? ArchiveManager.CarCurrentMaxLv : Singleton<BaseSystem>.Instance.currentBaseLv;
        // Unlocked when the current level is at least the required level; equal counts as
        // unlocked.
        if (GameControl.Instance.unlockInfos[id].lv <= lastNum)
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
        return Num(0);
    }

    public static bool TimingRewards()
    {
        return Num(1);
    }

    public static bool Rank()
    {
        return Num(2);
    }

    public static bool Task()
    {
        return Num(3);
    }

    public static bool Turntable()
    {
        return Num(4);
    }

    public static bool TimeProp()
    {
        return Num(5);
    }

    public static bool RareBox()
    {
        return Num(6);
    }

    public static bool UFO()
    {
        return Num(7);
    }

    public static bool VIP()
    {
        return Num(8);
    }

    public static bool ShopViewFreeUp()
    {
        return Num(9);
    }

    public static bool ShopViewFreeBuy()
    {
        return Num(10);
    }

    public static bool Boss()
    {
        return Num(11);
    }

    public static bool SuperMines()
    {
        return Num(12);
    }

    public static bool Prop()
    {
        return Num(13);
    }

    public static bool Science()
    {
        return Num(14);
    }
}
