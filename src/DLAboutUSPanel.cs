/*
 * Panel that, each time it is shown, fills two text elements with strings from the shared
 * SystemCaller instance, and hides itself with a click sound when Close is pressed.
 */
using UnityEngine;

public class DLAboutUSPanel : UIBoxBase
{
    private UIText AboutInfo;
    private UIText StateMents;

    protected override void OnCreate()
    {
        base.OnCreate();
        // ButtonClick acts only when the clicked object's name equals "Close", so this button's
        // GameObject must keep that name.
        GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);
        AboutInfo = GetElement<UIText>("GameInfoList/AbouInfo");
        StateMents = GetElement<UIText>("GameInfoList/StateMents");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Runs on every show, not once at creation, so the text is fetched again each time.
        ShowInfo();
    }

    public void ShowInfo()
    {
        AboutInfo.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo());
        StateMents.SetText(SingletonNoMono<SystemCaller>.Instance.StateMent_Function());
    }

    public void ButtonClick(GameObject go)
    {
        if (go.name.Equals("Close"))
        {
            AudioManager.Instance.PlayAudio("button2", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
            this.Hide();
        }
    }
}
