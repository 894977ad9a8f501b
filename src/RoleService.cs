/// <summary>
/// Holds one Role. Dash, whatever its id, shows the current state's illustration page.
/// </summary>
public class Role
{
    public void Dash(int id)
    {
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLIllustrationPanel>().Show();
    }
}

public class RoleService : SingletonNoMono<RoleService>
{
    private readonly Role mRunningRole = new Role();

    public Role GetRunningRole()
    {
        return mRunningRole;
    }
}
