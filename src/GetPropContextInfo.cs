/*
 * Data for the get-prop panel: item ids mapped to counts, an image path and name, and completion
 * hooks.
 */
using System;
using System.Collections.Generic;

public interface IGetPropListener
{
    void onFinish();
}

public class GetPropContextInfo
{
    public Dictionary<int, int> dictionary;
    public string Path;
    public string ImgName;
    public Action<bool> action;
    public IGetPropListener mListener;
}
