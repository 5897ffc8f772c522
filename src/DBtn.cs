using UnityEngine;

/// <summary>
/// A button's number.
/// </summary>
public class DBtn : MonoBehaviour
{
    public int id;
}
