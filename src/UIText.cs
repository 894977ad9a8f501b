using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour
{
    /// <summary>
    /// Sets the text of the Text on the same GameObject.
    /// </summary>
    public void SetText(string text)
    {
        GetComponent<Text>().text = text;
    }
}
