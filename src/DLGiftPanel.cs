using System;

/// <summary>
/// Shows a gift given as its id; OnGiftHide hears when it closes.
/// </summary>
public class DLGiftPanel : UIBoxBase
{
    public Action<bool> OnGiftHide;
    private UIImage mGift;

    protected override void OnCreate()
    {
        base.OnCreate();
        mGift = GetElement<UIImage>("Gift");
        GetElement<UIButton>("Close").OnBindEventClick(go => Hide());
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        if (data is int) mGift.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/DLCommon/" + data));
    }

    protected override void OnHide()
    {
        base.OnHide();
        if (OnGiftHide != null) OnGiftHide(true);
    }
}
