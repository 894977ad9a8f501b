/*
 * Base of UI pages. Awake calls OnCreate once, and subclasses look up their elements there by
 * child path. Show and Hide set the GameObject's active state and mIsShow, ignore repeat calls,
 * and call OnShow or OnHide. Copies made with AddElement are tracked so that RemoveDynamicElements
 * can destroy or just hide all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBoxBase : MonoBehaviour
{
    protected bool mIsShow;
    private readonly List<GameObject> mDynamicElements = new List<GameObject>();

    public bool pIsShow
    {
        get { return mIsShow; }
    }

    public Canvas pCanvas
    {
        get { return GetComponent<Canvas>(); }
    }

    private void Awake()
    {
        OnCreate();
    }

    protected virtual void OnCreate() { }
    protected virtual void OnShow() { }
    protected virtual void OnHide() { }
    protected virtual void OnButtonClick(GameObject go) { }
    public virtual void SetStateData(object data, UIBoxBase box = null) { }

    public void Show()
    {
        if (mIsShow) return;
        gameObject.SetActive(true);
        mIsShow = true;
        OnShow();
    }

    public void Hide()
    {
        if (!mIsShow) return;
        // mIsShow is cleared before OnHide runs, so hide handlers already see the page as hidden
        // while its object is still active.
        mIsShow = false;
        OnHide();
        gameObject.SetActive(false);
    }

    public T GetElement<T>(string path) where T : Component
    {
        // transform.Find gives null for a missing path, so a wrong path throws here.
        return transform.Find(path).GetComponent<T>();
    }

    public T AddElement<T>(GameObject template, string name) where T : Component
    {
        // The copy goes under the template's own parent, beside the template.
        GameObject element = Object.Instantiate(template, template.transform.parent);
        element.name = name;
        mDynamicElements.Add(element);
        return element.GetComponent<T>();
    }

    public void RemoveDynamicElements(bool destroy)
    {
        foreach (GameObject element in mDynamicElements)
        {
            if (destroy) Object.Destroy(element);
            else element.SetActive(false);
        }
        mDynamicElements.Clear();
    }
}
