using System;

/// <summary>
/// A page closed by its Close button. Each hide, however it comes about, calls OnOfficialHide when
/// it is set.
/// </summary>
public class XCOfficialPanel : UIBoxBase
{
    public Action OnOfficialHide;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Close").OnBindEventClick(go => Hide());
    }

    protected override void OnHide()
    {
        base.OnHide();
        if (OnOfficialHide != null) OnOfficialHide();
    }
}
