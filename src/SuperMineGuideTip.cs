using UnityEngine;

/// <summary>
/// The super mine's guide.
/// </summary>
public class SuperMineGuideTip : MonoBehaviour
{
    public static bool IsGuide;
}
