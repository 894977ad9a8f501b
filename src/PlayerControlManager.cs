using UnityEngine;

public enum EGestureType { None, Left, Right, Up, Down }

/// <summary>
/// Turns the arrow keys into this frame's gesture while the player has control; during the gesture
/// guide only the guided gesture counts.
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
        pGesture = mControllable && guided ? gesture : EGestureType.None;
    }
}
