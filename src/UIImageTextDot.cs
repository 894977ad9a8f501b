using UnityEngine;
using UnityEngine.UI;

public class UIImageTextDot : MonoBehaviour
{
    /// <summary>
    /// Sets the Icon child's sprite from iconPath plus propId, and the Num child's text.
    /// </summary>
    public void refresh(string iconPath, int propId, string text, bool showText, UIBoxBase box)
    {
        transform.Find("Icon").GetComponent<Image>().sprite = ObjectLoader.GetSpriteBySpriteHolder(iconPath + propId);
        transform.Find("Num").GetComponent<Text>().text = text;
    }
}
