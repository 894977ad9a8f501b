/*
 * Shows a prize image loaded from Image/DLCommon/<propId>. OnCreate binds both buttons to one
 * handler, and Setdata stores the callback. A click hides the panel, then reports which button was
 * pressed.
 */
using System;
using UnityEngine;

/// <summary>
/// Shows a real-world prize; Sure reports true, Close false.
/// </summary>
public class DLContactPanel : UIBoxBase
{
    private UIImage mPrize;
    private Action<bool> mDone;

    protected override void OnCreate()
    {
        base.OnCreate();
        mPrize = GetElement<UIImage>("Prize");
        GetElement<UIButton>("Sure").OnBindEventClick(OnButtonClick);
        GetElement<UIButton>("Close").OnBindEventClick(OnButtonClick);
    }

    public void Setdata(int propId, Action<bool> done)
    {
        mDone = done;
        mPrize.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/DLCommon/" + propId));
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Hide runs before the callback, so any panel the callback opens appears after this one is
        // gone.
        Hide();
        if (mDone != null) mDone(go.name == "Sure");
    }
}
