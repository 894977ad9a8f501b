/// <summary>
/// Switches states. It destroys the old state's pages, creates the new state, and starts its Load
/// as a coroutine on GameInterface, so the scene loads over later frames.
/// </summary>
public class GameStateManager : SingletonNoMono<GameStateManager>
{
    public GameState pCurrentGS { get; private set; }

    public void ChangeGS<T>() where T : GameState, new()
    {
        if (pCurrentGS != null) pCurrentGS.DestroyUIPages();
        pCurrentGS = new T();
        GameInterface.Instance.StartCoroutine(pCurrentGS.Load());
    }
}
