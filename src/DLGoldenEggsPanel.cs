/*
 * Runs a daily egg-draw activity panel. OnShow resets the player's egg state once a later day or
 * year is seen, and UIRefresh then chooses the tip sprite from DayEggActivityFinish. LateUpdate
 * redraws the countdown text every frame, and its callback refreshes the tip. Pressing Sure asks
 * EggActivityTimes which draw is available. PlatePlay either draws locally or, for draw 5, first
 * checks online state through ActivityOnlineCtl, and Play then grants the prize that
 * EggsActivityRandom picked. isInAction blocks all clicks from the press until the chosen path
 * finishes or reports failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using EnumDataDef;
using Timer = CatLib.Timer;
using JsonFx.Json;
using Spine;
using DG.Tweening;


public class DLGoldenEggsPanel : UIBoxBase
{

    /// <summary>
    /// Read once when the panel object is built and used only by LateUpdate; the other methods
    /// fetch PlayerData from DataCenter each time they run.
    /// </summary>
    private PlayerData pdx = DataCenter.Instance.PlayerData;

    private UIImage BGTip;
    private UIText NextTime;
    /// <summary>
    /// Set when Sure starts a draw and cleared on every success or failure path, so a second click
    /// cannot start a parallel draw while a remote callback is still pending.
    /// </summary>
    private bool isInAction = false;
    private UnityEngine.Transform Egg_Effect;
    private bool uionshow = false;
    /// <summary>
    /// Holds the weight list from the most recent EggsActivityRandom call; each call replaces it.
    /// </summary>
    List<int> xList = new List<int>();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("Sure").OnBindEventClick(ButtonClick);
        BGTip = GetElement<UIImage>("Bg/BgTime/BGTip");
        NextTime = GetElement<UIText>("Bg/BgTime/NextTime");
        Egg_Effect = transform.Find("Bg/Egg/UI_10023");

    }

    protected override void OnShow()
    {
        base.OnShow();
        uionshow = true;
        isInAction = false;
        // Puts the egg particle renderers two sorting orders above this panel's canvas so the
        // effect draws over the panel's UI.
        ParticleRendererLayer(Egg_Effect.gameObject, this, 2);
        PlayerData pd = DataCenter.Instance.PlayerData;
        // A reset happens when today's day-of-year or year is greater than the stored activity
        // time; for example, stored day 100 and current day 101 trigger it once, after which
        // DL0ActivityTime equals now and later opens that day skip it.
        if (DateTime.Now.DayOfYear>pd.DL0ActivityTime.DayOfYear|| DateTime.Now.Year>pd.DL0ActivityTime.Year)
        {
            // This is the value LateUpdate passes to EggsShowTime for the countdown; Play
            // overwrites it after each draw.
            pd.Egg_updateNextTime = 1;
            pd.DL0ActivityTime = DateTime.Now;
            pd.InitEggActivity();
            pd.SaveConfigData();
        }
        UIRefresh();


    }

    protected override void OnHide()
    {
        base.OnHide();
        uionshow = false;
        isInAction = false;
    }


    private void LateUpdate()
    {
        if (uionshow)
        {
            // EggsShowTime returns the countdown text for the stored value, and its callback
            // re-runs UIRefresh so the tip sprite can change when the countdown state changes.
            NextTime.SetText(EggsCountdownTime.Instance.EggsShowTime(pdx.Egg_updateNextTime, (flag) =>
            {
                UIRefresh();
            }));
        }
    }

    private void UIRefresh()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        // The result is matched against 1, 2 and 0; any other value leaves the current sprite in
        // place.
        int check = pd.DayEggActivityFinish();
        if (check == 1)
        {
            BGTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/DLActiviyPanel/EggFreeTime")));
        }
        else if (check == 2)
        {
            BGTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/DLActiviyPanel/EggAllFinish")));
        }
        else if (check == 0)
        {
            BGTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/DLActiviyPanel/EggNextTime")));
        }

    }

    private void ButtonClick(GameObject go)
    {
        // While a draw is running, every button is ignored, including Close.
        if (isInAction)
            return;
        if (go.name.Equals("Close"))
        {
            this.Hide();
        }
        else if (go.name.Equals("Sure"))
        {
            isInAction = true;
            PlayerData pd = DataCenter.Instance.PlayerData;
            int ac_time = pd.EggActivityTimes();
            // A result of 0 means no draw is available now, so the guard is released at once and
            // only a confirm tip is shown.
            if (ac_time != 0)
            {
                StartCoroutine(PlatePlay(ac_time));
            }
            else
            {
                isInAction = false;
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请等待下次的惊喜吧!");
            }

        }
    }

    public void ParticleRendererLayer(GameObject go, UIBoxBase uiBoxBase, int addLayer = 0)
    {
        Renderer[] renders = go.GetComponentsInChildren<Renderer>();
        if (renders != null&& uiBoxBase!=null)
        {
            foreach( var p in renders)
            {
                p.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;    // 层级设定
                p.sortingOrder = uiBoxBase.pCanvas.sortingOrder + addLayer;
            }
        }
    
    }

    IEnumerator PlatePlay(int ac_time)
    {
        // Waits one frame before drawing.
        yield return 0;

        // Draw 5 takes its weights from ActivityOnlineCtl (see ListNums). It proceeds only when
        // the power-state check reports true and i_UserEnabled is -1, and the chosen index is sent
        // through EggAwardID before Play runs. Each other branch shows a retry tip and releases
        // the guard.
        if (ac_time == 5)
        {
            MonoSingleton<ActivityOnlineCtl>.Instance.EggProbabilityPowerState((flag) =>
            {
                if (flag)
                {
                    if (MonoSingleton<ActivityOnlineCtl>.Instance.i_UserEnabled == -1)
                    {
                        int getIndex = EggsActivityRandom(ac_time);
                        MonoSingleton<ActivityOnlineCtl>.Instance.EggAwardID(getIndex, (xflag) =>
                        {
                            Play(ac_time, getIndex);
                            isInAction = false;
                        });
                    }
                    else
                    {
                        var data = new TipData(EnumDataDef.TipType.Confirm, "请稍后再试!");
                        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(data).Show();
                        isInAction = false;
                    }
                }
                else
                {
                    var data = new TipData(EnumDataDef.TipType.Confirm, "请稍后再试!");
                    GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(data).Show();
                    isInAction = false;
                }
            });
        }
        else
        {
            PlayerData pd = DataCenter.Instance.PlayerData;
            // Only the local path stamps EggTime; the online path does not set it here.
            pd.EggTime = DateTime.Now;
            int getIndex = EggsActivityRandom(ac_time);
            Play(ac_time, getIndex);
            isInAction = false;
        }


    }

    void Play(int ac_time, int getIndex)
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        Dictionary<int, int> amnumDic = new Dictionary<int, int>();
        // Selects the reward pair from this draw's perGetItem config by the 1–6 index returned
        // from EggsActivityRandom; dataMap must contain ac_time.
        KeyValuePair<int, int> amnum = UIManager.Instance.Dict_KeyValue(ConfigDataT<DL0ActivityData>.dataMap[ac_time].perGetItem, getIndex);
        // Real props go through a contact panel instead. The draw is recorded, counted and saved
        // only if its callback reports true, and the return skips the normal grant below.
        if (UIManager.Instance.isRealProp(amnum.Key))
        {
            var amgcPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLContactPanel>();
            amgcPanel.Setdata(amnum.Key, (flag) => {

                if (flag)
                {
                    pd.AllAdd(20015, 1);
                    pd.EggActivityHadAction(ac_time);
                    UIRefresh();
                    // The next countdown value is derived as EggNextTime() + 1, the same as on the
                    // normal grant path.
                    pd.Egg_updateNextTime = pd.EggNextTime()+1;
                    pd.SaveConfigData();
                }
            });
            if (amgcPanel != null)
                amgcPanel.Show();

            return;
        }
        // Wraps the single prize in a dictionary because ShowDLGetPropPanel.Init takes a
        // dictionary of id to amount.
        amnumDic.Add(amnum.Key, amnum.Value);
        // Records the draw and adds the fixed 20015 item before the prize is granted; the
        // countdown value is updated and everything is saved only after the reward panel is set
        // up.
        pd.EggActivityHadAction(ac_time);
        pd.AllAdd(20015, 1);
        foreach (var item in amnumDic)
        {
            pd.AllAdd(item.Key, item.Value);
        }
        UIRefresh();

        var showPanel = new ShowDLGetPropPanel();
        showPanel.Init(amnumDic, "Image/DLCommon/", "TitleGet");
        pd.Egg_updateNextTime = pd.EggNextTime()+1;
        pd.SaveConfigData();
    }

    /// <summary>
    /// Draw 5 uses the online probability list; any other ID reads percentage from DL0ActivityData,
    /// so that ID must exist in dataMap.
    /// </summary>
    public List<int> ListNums(int ID)
    {
        if (ID == 5)
        {
            return MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability;
        }
        else
        {
            return ConfigDataT<DL0ActivityData>.dataMap[ID].percentage;
        }
    }

    /// <summary>
    /// Picks a 1-based slot by cumulative weight over the first six entries. With weights [50, 30,
    /// 20], allnum is 100, and a roll of 60 is above 50 but at most 80, so it returns 2. Bounds are
    /// inclusive, so a roll of exactly 50 returns 1. If a roll lands in a zero-weight slot, or
    /// beyond the sum of the first six weights, the result is 6.
    /// </summary>
    public int EggsActivityRandom(int ID)
    {
        int selectItem = -1;
        int allnum = 0;
        int randomNum = -1;
        int mNum0 = 0;
        int mNum1 = 0;
        int mNum2 = 0;
        int mNum3 = 0;
        int mNum4 = 0;
        int mNum5 = 0;

        // Also replaces the xList field; for ID 5 the field then refers to the controller's list.
        xList = ListNums(ID);
        foreach(int x in xList )
        {
            allnum = allnum + x;
        }

        // allnum sums every entry, including any past the sixth; rolls that fall into that extra
        // range reach no branch below and end as 6.
        randomNum = RandomHelper.GetRandom(allnum);

        // Missing entries read as 0, so lists shorter than six weights still work; for example,
        // with [70, 30] any roll above 100 falls through to 6.
        mNum0 = ListGetValue(xList, 0);
        mNum1 = ListGetValue(xList, 1);
        mNum2 = ListGetValue(xList, 2);
        mNum3 = ListGetValue(xList, 3);
        mNum4 = ListGetValue(xList, 4);
        mNum5 = ListGetValue(xList, 5);

        if (randomNum <= mNum0)
        {
            if (mNum0 != 0)
                selectItem = 1;

        }
        else if (randomNum <= mNum0 + mNum1)
        {
            if (mNum1 != 0)
                selectItem = 2;
        }
        else if (randomNum <= mNum0 + mNum1 + mNum2)
        {
            if (mNum2 != 0)
                selectItem = 3;
        }
        else if (randomNum <= mNum0 + mNum1 + mNum2 + mNum3)
        {
            if (mNum3 != 0)
                selectItem = 4;
        }
        else if (randomNum <= mNum0 + mNum1 + mNum2 + mNum3 + mNum4)
        {
            if (mNum4 != 0)
                selectItem = 5;
        }
        else if (randomNum <= mNum0 + mNum1 + mNum2 + mNum3 + mNum4 + mNum5)
        {
            if (mNum5 != 0)
                selectItem = 6;
        }
        // Covers zero-weight slots and rolls past the sixth cumulative bound.
        if (selectItem == -1)
            selectItem = 6;

        return selectItem;
    }


    public int ListGetValue(List<int> _list, int _index)
    {
        // An index at or past Count yields 0 instead of throwing.
        return ListGet(_list, _index) ? _list[_index] : 0;
    }

    public bool ListGet(List<int> _list, int _index)
    {
        if (_index >= _list.Count)
            return false;
        return true;
    }

}
