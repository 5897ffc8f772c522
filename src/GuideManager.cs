using UnityEngine;

/// <summary>
/// The beginner's guide; while it runs the timed events wait.
/// </summary>
public class GuideManager : MonoBehaviour
{
    public static GuideManager instance;

    public bool IsGuiding { get; set; }

    private void Awake()
    {
        instance = this;
    }
}
