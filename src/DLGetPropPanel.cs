/*
 * Shows a popup listing reward items and pauses the game while it is open. SetStateData builds one
 * icon/count row per dictionary entry and sets the title sprite. OnShow starts a pause call that
 * repeats every second, starts an optional auto-hide timer and starts the light effect; Update
 * advances both the effect and the timer on unscaled time. Either the timer or BtnSure hides the
 * panel, stops the repeating pause and resumes time. OnHide then clears the rows, may call the
 * game panel's GetGift in normal mode, and fires the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DLGetPropPanel : UIBoxBase
{
	Transform tfContext;
	List<UIImageTextDot> ImageTextList = new List<UIImageTextDot>();
	Image Title;

    //获取奖励界面倒计时
    public Timer panelHideTimer;
    //界面可以自动隐藏的时间
    public float automaticHideTime = SingletonNoMono<DLGameGlobalData>.Instance.getPropPanel_hideTime;
    public UIButton BtnSure;
	public Transform 	TfEffect;
    public int TfEffectID;
    public EffectSometing instEffect = new EffectSometing();

    GetPropContextInfo mGetPropContextInfo;

    protected override void OnCreate()
	{
		base.OnCreate();
        BtnSure = GetElement<UIButton>("Content/BtnSure");
        BtnSure.OnBindEventClick(ButtonClick);
		tfContext = transform.Find("Content/InfoList/ContextInfo");
        Title = transform.Find("Content/BG/Title").GetComponent<Image>();
        TfEffect = transform.Find("Content/BG/Effect");
    }
 
	void GamePuase()
	{
		TimeManager.Instance.GamePause();
	}
    protected override void OnHide()
    {
    	RemoveDynamicElements(true);
    	if(ImageTextList != null) {ImageTextList.Clear();}

		StopEffect ();
		if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
		{
			// These early returns skip GetGift and also skip invoking and clearing
			// mGetPropContextInfo below.
			if (GameStateManager.Instance.pCurrentGS.GetUIPage<DLPausePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<DLPausePanel>().pIsShow)
				return;

			if (GameStateManager.Instance.pCurrentGS.GetUIPage<DLGiftPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<DLGiftPanel>().pIsShow)
				return;

			DLGamePanel gamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<DLGamePanel>();
			if (gamePanel != null)
			{
				gamePanel.GetGift();
			}
		}

        if (mGetPropContextInfo != null && mGetPropContextInfo.action != null)
        {
            // The action is nulled after the call so it fires at most once.
            mGetPropContextInfo.action.Invoke(true);
            mGetPropContextInfo.action = null;
        }
        mGetPropContextInfo = null;
    }

	protected override void OnShow()
    {
		base.OnShow();

        //InvokeRepeating 是 MonoBehaviour 的方法，让方法延迟一定的时间执行，并且可以让这个方法一直重复执行，延迟0.1秒执行，每隔1秒重复执行GamePuase方法
        InvokeRepeating("GamePuase", 0.1f, 1f);

	    // A value of zero turns auto-hide off; Update checks the same value before ticking
	    // panelHideTimer.
	    if (automaticHideTime != 0)
	    {
		    //新手引导 处理规则
		    if (!DLGuideManager.Instance.SectionOneFinish())
		    {
			    // The 0.6 s value is replaced by the global setting on a later show, once the
			    // guide section is finished.
			    automaticHideTime = 0.6f;
		    }
		    else
		    {
			    automaticHideTime = SingletonNoMono<DLGameGlobalData>.Instance.getPropPanel_hideTime;
		    }
		    //新手引导 处理规则
	        panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);
	        panelHideTimer.Start();
        }

        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
	    {
			TimeManager.Instance.GamePause();
        }
		StartEffect ();
    }

    /// <summary>
    /// 动态光特效
    /// </summary>
    void Update()
    {
    	if(instEffect.pSystem != null)
    	{
    		// The particle system is stepped by hand with unscaled time because the game clock is
    		// paused while the panel is open.
    		instEffect.pSystem.Simulate(Time.unscaledDeltaTime, true, false);
    	}
        if (automaticHideTime != 0)
        {
            // The timer uses unscaled time, so it keeps counting down while the game is paused.
            panelHideTimer.Update(Time.unscaledDeltaTime);
        }
    }

    private void panelHideAction(ParamTable pd)
    {
        panelHideTimer.Stop();
        panelHideTimer.Destroy();
        Hide();
        if (IsInvoking("GamePuase"))
        {
            // The repeating pause is cancelled before GameResume; otherwise the next GamePuase
            // call would pause the game again.
            CancelInvoke("GamePuase");
        }
        TimeManager.Instance.GameResume();
    }

    /// <summary>
    /// 启动特效的时候，需要延时启动，不然位置不好控制，
    /// 其实也就是特效创建的时候是在游戏物体未激活的时候，
    /// 所以需要等到激活了再创建
    /// </summary>
    /// <param name="clipLength"></param>
    /// <returns></returns>
    IEnumerator StartMethod(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
		instEffect = MiscUIAnimationManager.Instance.PlayEffect(TfEffect, "Prefabs/DLEffects/10016", new Vector3(1, 1, 1), this,true);
		// The ID is kept so StopEffect can stop this effect; an ID of 0 means none was started.
		TfEffectID = instEffect.EffectID;
    }

   
    /// <summary>
    /// 播放特效动画 
    /// </summary>
    public void StartEffect()
    {
        // WaitForSeconds yields even with a 0 s delay, so the effect is created after OnShow
        // returns.
        GameInterface.Instance.StartCoroutine(StartMethod(0.00f));
    }
   
    /// <summary>
    /// 结束特效动画
    /// </summary>
	public void StopEffect()
    {		
		if (TfEffectID != 0) {
            MiscUIAnimationManager.Instance.StopEffect(TfEffectID);
        }
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // Data that is not a GetPropContextInfo leaves no rows and a null context.
        mGetPropContextInfo = data as GetPropContextInfo;
        if (mGetPropContextInfo == null)
        {
            return;
        }
        Dictionary<int, int> dictionary = mGetPropContextInfo.dictionary;

        // An empty Path keeps the current title sprite; otherwise Path and ImgName are joined into
        // one sprite key.
        if(!mGetPropContextInfo.Path.Equals(string.Empty))
        { 
            Title.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(mGetPropContextInfo.Path + mGetPropContextInfo.ImgName);
        }

        int index = 0;
        foreach (KeyValuePair<int, int> Curr in dictionary)
        {
            // Rows are numbered in enumeration order, so {101:3, 205:1} gives ContextInfo0 showing
            // "3" and ContextInfo1 showing "1". index matches the list position only because
            // OnHide empties ImageTextList.
            ImageTextList.Add(AddElement<UIImageTextDot>(tfContext.gameObject, "ContextInfo" + index));
            ImageTextList[index].gameObject.SetActive(true);
            ImageTextList[index].refresh("Image/DLCommon/", Curr.Key, Curr.Value.ToString(), true, this);
            index++;
        }

        AudioManager.Instance.PlayAudio("huojiang", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound);

    }
    void ButtonClick(GameObject go)
    {
        if(go.name.Equals("BtnSure"))
        {
            if (mGetPropContextInfo != null && mGetPropContextInfo.mListener != null)
            {
                // onFinish is called only on a button press, not when the panel hides itself.
                mGetPropContextInfo.mListener.onFinish();
            }
            if (panelHideTimer != null)
            {
                panelHideTimer.Stop();
                panelHideTimer.Destroy();
            }
            Hide();

            if (IsInvoking("GamePuase"))
            {
                CancelInvoke("GamePuase");
            }

            TimeManager.Instance.GameResume();

        }


    }


}
