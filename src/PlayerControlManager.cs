using UnityEngine;

public enum EGestureType { None, Left, Right, Up, Down }

/// <summary>
/// pGesture is the last arrow-key gesture taken while the player had control; during the gesture
/// guide only the guided gesture is taken.
/// </summary>
public class PlayerControlManager : MonoSingleton<PlayerControlManager>
{
    private bool mControllable = true;

    public EGestureType pGesture { get; private set; }

    public void SetControllable(bool controllable)
    {
        mControllable = controllable;
    }

    private void Update()
    {
        EGestureType gesture = Input.GetKeyDown(KeyCode.LeftArrow) ? EGestureType.Left
            : Input.GetKeyDown(KeyCode.RightArrow) ? EGestureType.Right
            : Input.GetKeyDown(KeyCode.UpArrow) ? EGestureType.Up
            : Input.GetKeyDown(KeyCode.DownArrow) ? EGestureType.Down
            : EGestureType.None;
        bool guided = !DLGuideManager.Instance.IsInGestureGuide || gesture == DLGuideManager.Instance.GuideGesture;
        if (gesture != EGestureType.None && mControllable && guided) pGesture = gesture;
    }
}
