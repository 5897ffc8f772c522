using UnityEngine;

/// <summary>
/// The discount badges of the three technologies.
/// </summary>
public class BaseAdmobController : MonoBehaviour
{
    public static BaseAdmobController Instance { get; private set; }

    public GameObject[] m_goDiscounts;

    private void Awake()
    {
        Instance = this;
    }
}
