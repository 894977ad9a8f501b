/// <summary>
/// Takes one from the player's energy on each call. Nothing here saves the change.
/// </summary>
public class EnergyManager : SingletonNoMono<EnergyManager>
{
    public void EneryPassInfoAction()
    {
        DataCenter.Instance.PlayerData.energy--;
    }
}
