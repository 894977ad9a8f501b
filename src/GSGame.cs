/// <summary>
/// The game-scene state, in normal mode. After its scene loads, it shows the game panel. While
/// guide section two is unfinished, it also shows the guide panel.
/// </summary>
public class GSGame : GameState
{
    public GSGame()
    {
        mGameState = EGameState.GSGame;
        mGameMode = EGameMode.NormalGame;
    }

    protected override void OnGameStateInit()
    {
        base.OnGameStateInit();
        CreateAndGetUIPage<DLGamePanel>().Show();
        if (!DLGuideManager.Instance.SectionTwoFinish())
        {
            DLGuidePanel guide = CreateAndGetUIPage<DLGuidePanel>();
            // The prompts start hidden, as the prefab has them.
            guide.SetGameObjInactive();
            guide.Show();
        }
    }
}
