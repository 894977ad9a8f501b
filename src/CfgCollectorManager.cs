using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class LoadingTipsList : List<string>
{
    /// <summary>
    /// The first tip on the first game, else a random other one.
    /// </summary>
    public string GetTip(out bool firstGame)
    {
        firstGame = DLGuideManager.Instance.FirstInGame();
        return this[firstGame ? 0 : RandomHelper.GetRandom(Count - 1)];
    }
}

public class LoadingTipsCfgReader
{
    public LoadingTipsList pList { get; } = JsonSerializer.Deserialize<LoadingTipsList>(Resources.Load<TextAsset>("Config/LoadingTips").text);
}

public class CfgCollectorManager : SingletonNoMono<CfgCollectorManager>
{
    public LoadingTipsCfgReader pLoadingTipsCfgReader { get; } = new LoadingTipsCfgReader();
}
