/*
 * In-process unit tests of game logic, with no running game. They cover DLGoldenEggsPanel's
 * weighted prize pick, with weights set on the shared ActivityOnlineCtl instance; the egg-draw
 * wait and the one-shot countdown on the shared DataCenter player data; and Timer firing.
 */
using Xunit;

public class RuleTests
{
    [Fact]
    public void WeightedPickSkipsZeroWeightsAndFallsBackToSixPastEveryBand()
    {
        var panel = new DLGoldenEggsPanel();
        var online = MonoSingleton<ActivityOnlineCtl>.Instance;
        // Only band 3 has weight in the first case, and the other two cases end at 6; 20 calls per
        // case rule out a lucky random pick.
        foreach (var (weights, expected) in new[] { (new[] { 0, 0, 5 }, 3), (new[] { 0, 0, 0, 0, 0, 0, 4 }, 6), (new int[0], 6) })
        {
            online.l_Probability = weights.ToList();
            for (int i = 0; i < 20; i++) Assert.Equal(expected, panel.EggsActivityRandom(5));
        }
    }

    [Fact]
    public void EggDrawsOpenAfterTheirWaitAndTheCountdownFiresOnce()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        pd.InitEggActivity();
        pd.EggTime = DateTime.Now.AddDays(-1);
        Assert.Equal(1, pd.EggActivityTimes());
        Assert.Equal(1, pd.DayEggActivityFinish());
        pd.EggActivityHadAction(1);
        pd.EggTime = DateTime.Now;
        Assert.Equal(0, pd.EggActivityTimes());
        Assert.Equal(0, pd.DayEggActivityFinish());
        int fired = 0;
        Assert.Matches("00:(29:5\\d|30:00)", EggsCountdownTime.Instance.EggsShowTime(2, flag => fired++));
        // Moving EggTime 31 minutes back passes the 30-minute wait, and the countdown callback
        // then fires only once over both calls.
        pd.EggTime = DateTime.Now.AddMinutes(-31);
        Assert.Equal(2, pd.EggActivityTimes());
        EggsCountdownTime.Instance.EggsShowTime(2, flag => fired++);
        Assert.Equal("00:00:00", EggsCountdownTime.Instance.EggsShowTime(2, flag => fired++));
        Assert.Equal(1, fired);
        for (int draw = 2; draw <= 5; draw++) pd.EggActivityHadAction(draw);
        Assert.Equal(0, pd.EggActivityTimes());
        Assert.Equal(2, pd.DayEggActivityFinish());
    }

    [Fact]
    public void TimerFiresOnceWhenItsRunningTimeReachesTheDuration()
    {
        int fired = 0;
        // An Update before Start counts nothing; after Start, 0.6 + 0.6 reaches the 1 s duration,
        // and the extra second does not fire again.
        Timer timer = Timer.CreateTimer(1f, p => fired++, null);
        timer.Update(2f);
        Assert.Equal(0, fired);
        timer.Start();
        timer.Update(0.6f);
        Assert.Equal(0, fired);
        timer.Update(0.6f);
        timer.Update(1f);
        Assert.Equal(1, fired);
    }
}
