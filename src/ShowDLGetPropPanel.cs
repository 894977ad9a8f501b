/*
 * Packs the items, image path and image name into a GetPropContextInfo, then shows the current
 * state's get-prop page with it.
 */
using System.Collections.Generic;

public class ShowDLGetPropPanel
{
    public void Init(Dictionary<int, int> items, string path, string imgName)
    {
        GetPropContextInfo info = new GetPropContextInfo { dictionary = items, Path = path, ImgName = imgName };
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(info).Show();
    }
}
