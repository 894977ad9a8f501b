using System.Collections.Generic;

/// <summary>
/// One daily egg draw: six prizes, their weights, and the minutes it waits after the previous draw.
/// </summary>
public class DL0ActivityData
{
    public Dictionary<int, int> perGetItem;
    public List<int> percentage;
    public int waitTime;
}
