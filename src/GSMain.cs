/// <summary>
/// The main-screen state. Load picks MainScreen for every state except GSGame.
/// </summary>
public class GSMain : GameState
{
    public GSMain()
    {
        mGameState = EGameState.GSMain;
    }
}
