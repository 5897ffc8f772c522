using System;
using System.Collections.Generic;

/// <summary>
/// The base's three technologies.
/// </summary>
public enum TechnologyType
{
    ProductRatio = 1,
    TransportSpeed = 2,
    SuperMineProfitability = 3
}

/// <summary>
/// A row of the technology table: what level Level gives (Buff, in ten-thousandths) and costs to
/// reach (Consume in units of IncomeUnit).
/// </summary>
[Serializable]
public class TechnologyData
{
    public int Level;
    public int Buff;
    public double Consume;
    public int IncomeUnit;
}

public class TechnologyNode
{
    public TechnologyData techNodeData;
}

/// <summary>
/// The technology table and the rows of the current and next level of each technology.
/// </summary>
public class TechnologySystem : Singleton<TechnologySystem>
{
    /// <summary>
    /// Levels 0 to 20 of each technology in turn: level x of technology i is row x + 21 * i.
    /// </summary>
    public List<TechnologyData> TechDataConfigInfo = new List<TechnologyData>(GameControl.LoadTable<TechnologyData>("Technology"));

    public Dictionary<TechnologyType, TechnologyNode> TechnologySets = new Dictionary<TechnologyType, TechnologyNode>();

    public Dictionary<TechnologyType, TechnologyNode> NextTechnologySets = new Dictionary<TechnologyType, TechnologyNode>();

    public const int MaxLevel = 20;

    public TechnologySystem()
    {
        UpdateNextLevelTechnologySysConfiguration();
    }

    /// <summary>
    /// Rebuilds both sets from the base's current technology levels; the next level stops at 20.
    /// </summary>
    public void UpdateNextLevelTechnologySysConfiguration()
    {
        for (int i = 0; i < 3; i++)
        {
            int level = BaseSystem.Instance.currentTechnologiesLevel[i];
            TechnologySets[(TechnologyType)(i + 1)] = new TechnologyNode { techNodeData = TechDataConfigInfo[level + 21 * i] };
            NextTechnologySets[(TechnologyType)(i + 1)] = new TechnologyNode { techNodeData = TechDataConfigInfo[Math.Min(level + 1, MaxLevel) + 21 * i] };
        }
    }
}
