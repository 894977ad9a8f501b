using System;
using UnityEngine;
using UnityEngine.UI;

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// Adds a listener to this object's Button that passes this GameObject to the handler.
    /// </summary>
    public void OnBindEventClick(Action<GameObject> onClick)
    {
        GetComponent<Button>().onClick.AddListener(() => onClick(gameObject));
    }
}
