using System;

public class EggsCountdownTime : SingletonNoMono<EggsCountdownTime>
{
    private DateTime mFiredFor;

    /// <summary>
    /// HH:mm:ss until the given draw opens; when that reaches zero, onOpen fires once.
    /// </summary>
    public string EggsShowTime(int draw, Action<bool> onOpen)
    {
        DL0ActivityData data;
        if (!ConfigDataT<DL0ActivityData>.dataMap.TryGetValue(draw, out data)) return "00:00:00";
        DateTime open = DataCenter.Instance.PlayerData.EggTime.AddMinutes(data.waitTime);
        TimeSpan left = open - DateTime.Now;
        if (left > TimeSpan.Zero) return left.ToString(@"hh\:mm\:ss");
        if (mFiredFor != open)
        {
            mFiredFor = open;
            onOpen(true);
        }
        return "00:00:00";
    }
}
