/// <summary>
/// Holds the process-wide player state: saved PlayerData loaded on first use, plus a role id
/// starting at 10001 and a pass starting at 1.
/// </summary>
public class RoleDataHandle
{
    public int curRoleID = 10001;
}

public class PlayerPassData
{
    public int curGamePass = 1;
    public int LastLevelGamePass;
}

public class DataCenter : SingletonNoMono<DataCenter>
{
    public PlayerData PlayerData = PlayerData.Load();
    public RoleDataHandle RoleDataHandle = new RoleDataHandle();
    public PlayerPassData PassData = new PlayerPassData();
}
