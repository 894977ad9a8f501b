/*
 * UI helpers: a lazily made UIRoot transform that pages are parented to, tip and gift pages opened
 * on the current state, a prop-id threshold, and positional access into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnumDataDef;
using UnityEngine;

public class UIManager : SingletonNoMono<UIManager>
{
    private Transform mCanvasTrans;

    public Transform GetCanvasTrans()
    {
        if (mCanvasTrans == null) mCanvasTrans = new GameObject("UIRoot").transform;
        return mCanvasTrans;
    }

    public void ShowTip(Action onSure, Action onCancel, TipType type, string text)
    {
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(new TipData(type, text, onSure, onCancel)).Show();
    }

    /// <summary>
    /// The entry at a 1-based position, as the egg draw returns 1 to 6.
    /// </summary>
    public KeyValuePair<int, int> Dict_KeyValue(Dictionary<int, int> dict, int index)
    {
        // Follows the dictionary's enumeration order. Index 1 gives the first entry, and 0 or a
        // value past Count throws.
        return dict.ElementAt(index - 1);
    }

    public bool isRealProp(int id)
    {
        return id >= 30000;
    }

    public void GiftClickList(int giftId, Action<bool> done)
    {
        // A gift id of 0 opens no panel and calls done(true) at once.
        if (giftId == 0)
        {
            done(true);
            return;
        }
        DLGiftPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGiftPanel>(giftId);
        panel.OnGiftHide = done;
        panel.Show();
    }
}
