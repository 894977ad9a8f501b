/*
 * A confirmation box. TipData carries a type, text and optional Sure and Cancel actions.
 * SetStateData, which CreateAndGetUIPage calls on every request, shows the text. A click hides the
 * box, then runs the action that matches the button.
 */
using System;
using EnumDataDef;
using UnityEngine;

public class TipData
{
    public TipType type;
    public string text;
    public Action onSure;
    public Action onCancel;

    public TipData(TipType type, string text, Action onSure = null, Action onCancel = null)
    {
        this.type = type;
        this.text = text;
        this.onSure = onSure;
        this.onCancel = onCancel;
    }
}

public class DLTipPanel : UIBoxBase
{
    private UIText mText;
    private TipData mData;

    protected override void OnCreate()
    {
        base.OnCreate();
        mText = GetElement<UIText>("Text");
        GetElement<UIButton>("Sure").OnBindEventClick(OnButtonClick);
        GetElement<UIButton>("Cancel").OnBindEventClick(OnButtonClick);
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        mData = data as TipData;
        if (mData != null) mText.SetText(mData.text);
    }

    protected override void OnButtonClick(GameObject go)
    {
        Hide();
        // This is null when no TipData was given or the chosen action is null. The click then only
        // hides the box.
        Action action = go.name == "Sure" ? mData?.onSure : mData?.onCancel;
        if (action != null) action();
    }
}
