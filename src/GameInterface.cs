/// <summary>
/// The host object. Its Start enters GSMain, and it runs the states' load coroutines.
/// </summary>
public class GameInterface : MonoSingleton<GameInterface>
{
    private void Start()
    {
        GameStateManager.Instance.ChangeGS<GSMain>();
    }
}
