/// <summary>
/// Holds one pass number, beforePass, which starts at 0.
/// </summary>
public class PassData
{
    public int beforePass;
}
