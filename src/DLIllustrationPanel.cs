/*
 * Shows a short role splash: OnShow sets both images from the current role ID, replays every
 * position tween and plays a sound. Update keeps the panel's renderers in front of its siblings
 * and hides the panel after 1.5 seconds of unscaled time.
 */
using UnityEngine;

public class DLIllustrationPanel : UIBoxBase
{
    private UIImage MainRoleImage;
    private UIImage RobotImage;
    private UGUI.UITweenPosition[] TweenPosArr;
    private float StartDashTime = 0f;

    protected override void OnCreate()
    {
        base.OnCreate();
        MainRoleImage = GetElement<UIImage>("UpBackGround/RoleImg");
        RobotImage = GetElement<UIImage>("DownBackGround/BotImg");
        // The true argument also collects tweens on inactive children so each show replays them
        // all.
        TweenPosArr = transform.GetComponentsInChildren<UGUI.UITweenPosition>(true);
        mRenderers = GetComponentsInChildren<Renderer>(true);
    }

    protected override void OnShow()
    {
        base.OnShow();
        StartDashTime = 0f;
        int pID = DataCenter.Instance.RoleDataHandle.curRoleID;
        MainRoleImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/DLIllustration/" + pID));
        RobotImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/DLIllustration/" + pID));

        for (int i = 0, en = TweenPosArr.Length; i < en; i++)
        {
            TweenPosArr[i].ResetToBeginning();
            TweenPosArr[i].PlayForward();
        }

        AudioManager.Instance.PlayAudio("chongci", 
            CameraManager.Instance.pMainCamera.pCamera.transform, false, true, EnumDataDef.AudioType.Sound, 0f);

    }
    /// <summary>
    /// Gathered in OnCreate, including inactive children; the sorting order is re-applied every
    /// frame.
    /// </summary>
    private Renderer[] mRenderers;
    void Update()
    {
        if (mRenderers != null)
        {
            for (int i = 0; i < mRenderers.Length; i++)
            {
                // Uses the panel's sibling index plus one, so the renderers follow the panel's
                // position among its siblings.
                mRenderers[i].sortingOrder = this.transform.GetSiblingIndex() + 1;
            }
        }
        // Unscaled time keeps the timer running while the game is paused.
        StartDashTime = StartDashTime + Time.unscaledDeltaTime;
        if (StartDashTime >= 1.5f)
        {
           // Hides through the page lookup; StartDashTime is reset only in OnShow.
           GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLIllustrationPanel>().Hide();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
