using System;
using UnityEngine;
using UnityEngine.UI;

public static class UtilsUGUI
{
    /// <summary>
    /// Calls action with the object each time its Button is clicked.
    /// </summary>
    public static void SetOnClick(GameObject go, Action<GameObject> action)
    {
        go.GetComponent<Button>().onClick.AddListener(() => action(go));
    }
}
