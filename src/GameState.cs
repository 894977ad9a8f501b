/*
 * Base of the game states. Each state keeps one instance per UI page type. A page is instantiated
 * from Resources/Prefabs/UI under the UI root on its first request, and all pages are destroyed
 * together when the state is left. Load runs as a coroutine started by GameStateManager. It shows
 * the loading panel, loads GameScreen for GSGame or MainScreen otherwise, then calls
 * OnGameStateInit so subclasses can open their pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum EGameState { GSMain, GSGame, GSLottery }

public enum EGameMode { None, NormalGame }

public class GameState
{
    protected EGameState mGameState;
    protected EGameMode mGameMode;
    /// <summary>
    /// Keyed by page type, so each type has at most one live instance per state.
    /// </summary>
    private readonly Dictionary<Type, UIBoxBase> mUIPages = new Dictionary<Type, UIBoxBase>();

    public EGameState pGameState
    {
        get { return mGameState; }
    }

    public EGameMode pGameMode
    {
        get { return mGameMode; }
    }

    protected virtual void OnGameStateInit() { }

    public T CreateAndGetUIPage<T>(object data = null, UIBoxBase box = null) where T : UIBoxBase
    {
        UIBoxBase page;
        if (!mUIPages.TryGetValue(typeof(T), out page))
        {
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + typeof(T).Name), UIManager.Instance.GetCanvasTrans());
            page = mUIPages[typeof(T)] = go.GetComponent<T>();
            // New pages start inactive and mIsShow is false, so the first Show activates them.
            go.SetActive(false);
        }
        // Data is passed on every call, not only the first, so an existing page is handed the new
        // data, or null when none is given.
        page.SetStateData(data, box);
        return (T)page;
    }

    public T GetUIPage<T>() where T : UIBoxBase
    {
        UIBoxBase page;
        return mUIPages.TryGetValue(typeof(T), out page) ? (T)page : null;
    }

    public void DestroyUIPages()
    {
        foreach (UIBoxBase page in mUIPages.Values) UnityEngine.Object.Destroy(page.gameObject);
        mUIPages.Clear();
    }

    /// <summary>
    /// Loads the state's scene behind its loading panel, then initialises the state.
    /// </summary>
    public IEnumerator Load()
    {
        DLLoadingPanel panel = CreateAndGetUIPage<DLLoadingPanel>();
        panel.Show();
        AsyncOperation load = SceneManager.LoadSceneAsync(mGameState == EGameState.GSGame ? "GameScreen" : "MainScreen");
        // Progress is copied to the panel once per frame, so 0.25 shows as 25.
        while (!load.isDone)
        {
            panel.SetLoadingPercentage((int)(load.progress * 100));
            yield return null;
        }
        panel.SetLoadingPercentage(100);
        // One more frame passes at 100 before the panel hides.
        yield return null;
        panel.Hide();
        // Init runs after the loading panel hides and the new scene is active.
        OnGameStateInit();
    }
}
