using UnityEngine;
using UnityEngine.UI;

public class UIImage : MonoBehaviour
{
    /// <summary>
    /// Sets the sprite of the Image on the same GameObject.
    /// </summary>
    public void SetSprit(Sprite sprite)
    {
        GetComponent<Image>().sprite = sprite;
    }
}
