/// <summary>
/// Holds a single float setting, getPropPanel_hideTime, which defaults to 2.
/// </summary>
public class DLGameGlobalData
{
    public float getPropPanel_hideTime = 2f;
}
