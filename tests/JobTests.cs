/*
 * End-to-end tests that start the built game through GameRun and drive it with text commands: call
 * a panel method, click a path, wait seconds, grant a reward, switch state or press a key. They
 * then check the printed screen lines and the saved PlayerData.json. Each test runs against its
 * own copied config and save folder, and some seed the save with JSON or edit the config before
 * the process starts. The fifth golden-egg draw needs the activity server named in Settings.json:
 * StartServerIfDown starts one when nothing answers, and the server-down test points the config at
 * a closed port.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Save data with draws 1 to 4 recorded and Egg_updateNextTime at 5, so the next draw is the
    /// fifth. EggTime in 2000 leaves the wait long passed, and Today fills {now} so the draws don't
    /// start over, as they do with the year-2000 DL0ActivityTime in the golden-egg test.
    /// </summary>
    private const string FourDrawsDone = "{\"DL0ActivityTime\":\"{now}\",\"EggTime\":\"2000-01-01T00:00:00\",\"EggActivityDone\":[1,2,3,4],\"Egg_updateNextTime\":5,\"FinishJumpMenu\":1}";

    /// <summary>
    /// The "s" format gives the same yyyy-MM-ddTHH:mm:ss local form as the fixed times in the
    /// seeded data.
    /// </summary>
    private static string Today(string playerData) => playerData.Replace("{now}", DateTime.Now.ToString("s"));

    [Fact]
    public void AboutDialogShowsTheSystemCallerTextsAndCloses()
    {
        using var game = new GameRun();
        string s = game.Screen("call DLAboutUSPanel Show");
        Assert.Contains("DLAboutUSPanel/GameInfoList/AbouInfo text=跑酷冒险 v1.0.0 开发团队出品", s);
        Assert.Contains("DLAboutUSPanel/GameInfoList/StateMents text=本游戏仅供娱乐，请合理安排游戏时间。", s);
        string file = Path.Combine(game.Config, "SystemCaller.json");
        // Only this run's copy of SystemCaller.json is edited, and the Hide and Show that follow
        // must print v1.0.1, so the text has to be read again on each Show.
        File.WriteAllText(file, File.ReadAllText(file).Replace("v1.0.0", "v1.0.1"));
        Assert.Contains("AbouInfo text=跑酷冒险 v1.0.1", game.Screen("call DLAboutUSPanel Hide\ncall DLAboutUSPanel Show"));
        s = game.Screen("click DLAboutUSPanel/Close");
        Assert.Contains("UIRoot sound=Audio/button2", s);
        Assert.DoesNotContain("DLAboutUSPanel", s);
    }

    [Fact]
    public void LoadingShowsProgressAndKeepsTheFirstTipOnTheFirstGame()
    {
        using var game = new GameRun();
        // No command has been sent yet, so this screen comes before any wait and loading is still
        // at 0%.
        Assert.Contains("DLLoadingPanel/Process text=0%", game.Screen());
        // Within 0.14 s loading reaches 100% and switches to MainScreen; the panel itself
        // disappears only within the next 0.1 s.
        string s = game.Screen("wait 0.14");
        Assert.Contains("DLLoadingPanel/Process text=100%", s);
        Assert.Contains("DLLoadingPanel/ProcessSlider value=1", s);
        Assert.Contains("scene=MainScreen", s);
        Assert.DoesNotContain("DLLoadingPanel", game.Screen("wait 0.1"));
        // With no save file this is the first game: after 2.5 s the tip is still the first one
        // and, with V_Image at its shipped 0, no NewVersionUI image appears.
        s = game.Screen("call DLLoadingPanel Show\ncall DLLoadingPanel SetLoadingPercentage 45\nwait 2.5");
        Assert.Contains("Process text=45%", s);
        Assert.Contains("ProcessSlider value=0.45", s);
        Assert.Contains("Tips text=左右滑动屏幕可以换道", s);
        Assert.DoesNotContain("NewVersionUI", s);
    }

    [Fact]
    public void LoadingRotatesTheOtherTipsLaterAndShowsTheNewVersionImages()
    {
        // FinishJumpMenu in the save marks a later game, and V_Image is switched to 1 in the
        // copied config before the process starts.
        using var game = new GameRun("{\"FinishJumpMenu\":1}", config =>
            File.WriteAllText(Path.Combine(config, "SystemCaller.json"), File.ReadAllText(Path.Combine(config, "SystemCaller.json")).Replace("\"V_Image\": 0", "\"V_Image\": 1")));
        string s = game.Screen("wait 0.3\ncall DLLoadingPanel Show");
        Assert.Contains("DLLoadingPanel/BG2 sprite=Image/NewVersionUI/DLL_BG", s);
        Assert.Contains("DLLoadingPanel/Logo2 sprite=Image/NewVersionUI/LOGO2", s);
        // Ten screens 2.1 s apart: none may show the first-game tip and at least two must differ,
        // so the tip has to change within that span.
        var tips = Enumerable.Range(0, 10).Select(i => Regex.Match(game.Screen("wait 2.1"), "Tips text=(.*)").Groups[1].Value).ToList();
        Assert.DoesNotContain("左右滑动屏幕可以换道", tips);
        Assert.True(tips.Distinct().Count() > 1);
    }

    [Fact]
    public void TestUIStateEndsWithTheGamePanelShown()
    {
        using var game = new GameRun();
        string s = game.Screen("state GSTestUI\nwait 0.5");
        Assert.Contains("scene=MainScreen", s);
        // The trailing newline matches the panel's own line, not a child path such as
        // UIRoot/DLGamePanel/SkillBtn.
        Assert.Contains("UIRoot/DLGamePanel\n", s);
    }

    [Fact]
    public void RewardListsThePropsWithTitleEffectAndSound()
    {
        using var game = new GameRun();
        // The 0.3 s wait lets loading finish first; the reward argument lists id=count pairs,
        // which appear as ContextInfo0, ContextInfo1 in the given order.
        string s = game.Screen("wait 0.3\nreward 20001=5,20002=1\nwait 0.1");
        Assert.Contains("Content/InfoList/ContextInfo0/Icon sprite=Image/DLCommon/20001", s);
        Assert.Contains("Content/InfoList/ContextInfo0/Num text=5", s);
        Assert.Contains("Content/InfoList/ContextInfo1/Icon sprite=Image/DLCommon/20002", s);
        Assert.Contains("Content/InfoList/ContextInfo1/Num text=1", s);
        Assert.Contains("Content/BG/Title sprite=Image/DLCommon/TitleGet", s);
        Assert.Contains("Content/BG/Effect/10016", s);
        Assert.Contains("UIRoot sound=Audio/huojiang", s);
    }

    [Fact]
    public void RewardHidesItselfAfterItsTimeAndResumes()
    {
        // In a first game the panel is still shown 0.5 s after the reward and gone by 0.7 s; with
        // FinishJumpMenu set, it is shown at 1.9 s and gone by 2.1 s, with scale back at 1 in both
        // cases.
        foreach (var (playerData, before) in new[] { ((string)null, "0.5"), ("{\"FinishJumpMenu\":1}", "1.9") })
        {
            using var game = new GameRun(playerData);
            Assert.Contains("DLGetPropPanel", game.Screen("wait 0.3\nreward 20001=5\nwait " + before));
            string s = game.Screen("wait 0.2");
            Assert.DoesNotContain("DLGetPropPanel", s);
            Assert.Contains("scale=1", s);
        }
    }

    [Fact]
    public void RewardConfirmHidesAtOnceAndTheNextRewardShowsOnlyItsOwnEntries()
    {
        using var game = new GameRun("{\"FinishJumpMenu\":1}");
        // The screen reports scale=0 while the reward shows; Sure must bring back scale=1 at once,
        // with no wait.
        Assert.Contains("scale=0", game.Screen("wait 0.3\nreward 20001=5,20002=1\nwait 0.5"));
        string s = game.Screen("click DLGetPropPanel/Content/BtnSure");
        Assert.DoesNotContain("DLGetPropPanel", s);
        Assert.Contains("scale=1", s);
        // A second reward must neither keep the earlier ContextInfo1 entry nor add a second 10016
        // effect.
        s = game.Screen("reward 20003=2\nwait 0.1");
        Assert.Contains("ContextInfo0/Icon sprite=Image/DLCommon/20003", s);
        Assert.DoesNotContain("ContextInfo1", s);
        Assert.Single(Regex.Matches(s, "Effect/10016"));
        // Show with no new reward followed by Sure must still hide the panel and restore scale=1.
        s = game.Screen("click DLGetPropPanel/Content/BtnSure\ncall DLGetPropPanel Show\nclick DLGetPropPanel/Content/BtnSure");
        Assert.DoesNotContain("DLGetPropPanel", s);
        Assert.Contains("scale=1", s);
    }

    [Fact]
    public void GoldenEggDrawGrantsOnePrizeThenWaitsForTheNext()
    {
        // All five draws are recorded for a day in 2000, so opening the panel shows the free-draw
        // tip; one draw restarts the list at [1] and sets the next draw number to 2.
        using var game = new GameRun("{\"DL0ActivityTime\":\"2000-01-01T00:00:00\",\"EggActivityDone\":[1,2,3,4,5],\"Egg_updateNextTime\":6,\"FinishJumpMenu\":1}");
        Assert.Contains("BGTip sprite=Image/DLActiviyPanel/EggFreeTime", game.Screen("call DLGoldenEggsPanel Show"));
        string s = game.Screen("click DLGoldenEggsPanel/Sure\nclick DLGoldenEggsPanel/Close\nwait 0.2");
        Assert.Contains("BGTip sprite=Image/DLActiviyPanel/EggNextTime", s);
        // The next draw waits 30 minutes; the pattern accepts anything from 29:50 to 30:00 to
        // allow for the seconds the run itself takes.
        Assert.Matches("NextTime text=00:(29:5\\d|30:00)", s);
        Assert.Matches("ContextInfo0/Icon sprite=Image/DLCommon/2000[1-6]", s);
        Assert.Contains("\"EggActivityDone\":[1]", game.Data);
        Assert.Contains("\"Egg_updateNextTime\":2", game.Data);
        // Besides a 20015 entry, which is also present after the fifth draw, items holds exactly
        // one prize from 20001 to 20006.
        Assert.Matches("\"items\":\\{\"20015\":1,\"2000[1-6]\":\\d+\\}", game.Data);
        // A second draw during the wait only gives a tip.
        Assert.Contains("DLTipPanel/Text text=请等待下次的惊喜吧!", game.Screen("click DLGoldenEggsPanel/Sure"));
        Assert.DoesNotContain("DLGoldenEggsPanel", game.Screen("click DLGoldenEggsPanel/Close"));
    }

    [Fact]
    public void FifthDrawTakesTheServerWeightsAndARealPrizeCountsOnlyOnSure()
    {
        // Returns null when a server already answers, so the finally block kills only a server
        // this test started.
        Process server = StartServerIfDown();
        try
        {
            using var game = new GameRun(Today(FourDrawsDone));
            // The fifth draw must end on the contact panel showing prize 30002.
            Assert.Contains("DLContactPanel/Prize sprite=Image/DLCommon/30002", game.Screen("call DLGoldenEggsPanel Show\nclick DLGoldenEggsPanel/Sure\nwait 30"));
            // Closing the contact panel instead of confirming records nothing, so the same draw
            // can be made again.
            game.Screen("click DLContactPanel/Close");
            Assert.Contains("\"EggActivityDone\":[1,2,3,4]", game.Data);
            Assert.Contains("DLContactPanel/Prize", game.Screen("click DLGoldenEggsPanel/Sure\nwait 30"));
            // Confirming records the fifth draw and switches the tip to the all-finished image.
            Assert.Contains("BGTip sprite=Image/DLActiviyPanel/EggAllFinish", game.Screen("click DLContactPanel/Sure"));
            Assert.Contains("\"EggActivityDone\":[1,2,3,4,5]", game.Data);
            // The real prize adds nothing to items; only the 20015 entry remains.
            Assert.Contains("\"items\":{\"20015\":1}", game.Data);
        }
        finally
        {
            server?.Kill();
        }
    }

    [Fact]
    public void FifthDrawWithTheServerDownShowsATipAndCountsNothing()
    {
        // Port 0 lets the system pick a free port, which is released again at once so that nothing
        // listens there when the game sends its request.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        using var game = new GameRun(Today(FourDrawsDone), config =>
            File.WriteAllText(Path.Combine(config, "Settings.json"), "{\"ActivityServer\":\"http://127.0.0.1:" + port + "/\"}"));
        // The refused connection ends in a tip and leaves the recorded draws at [1,2,3,4].
        Assert.Contains("DLTipPanel/Text text=请稍后再试!", game.Screen("call DLGoldenEggsPanel Show\nclick DLGoldenEggsPanel/Sure\nwait 30"));
        Assert.Contains("\"EggActivityDone\":[1,2,3,4]", game.Data);
    }

    [Fact]
    public void GuideSectionOnePromptsEachSwipeThenVictoryLeadsToTheMainScreen()
    {
        using var game = new GameRun();
        game.Send("state GSGame");
        // Each prompt comes after its wait (4.6 s, then 2.4 s, 2.4 s and 3 s after the previous
        // swipe). It holds the game at scale=0 until the matching key is pressed and disappears
        // within 0.1 s of it.
        foreach (var (wait, key) in new[] { ("4.6", "Left"), ("2.4", "Right"), ("2.4", "Up"), ("3", "Down") })
        {
            string s = game.Screen("wait " + wait);
            Assert.Contains("DLGuidePanel/Section/" + key + "\n", s);
            Assert.Contains("scale=0", s);
            s = game.Screen("key " + key + "\nwait 0.1");
            Assert.DoesNotContain("Section/" + key, s);
            Assert.Contains("scale=1", s);
        }
        // After the four swipes the AwardSpace section shows within 1.8 s and is gone 1 s later.
        Assert.Contains("DLGuidePanel/Section/AwardSpace", game.Screen("wait 1.8"));
        Assert.DoesNotContain("AwardSpace", game.Screen("wait 1"));
        // Calling VictoryStep directly shows XCOfficialPanel before any VictoryPanel and already
        // writes FinishJumpMenu to the save. Closing XCOfficialPanel reveals the fake next button,
        // which leads back to MainScreen.
        string victory = game.Screen("call DLGuidePanel VictoryStep");
        Assert.Contains("UIRoot/XCOfficialPanel\n", victory);
        Assert.DoesNotContain("VictoryPanel", victory);
        Assert.Contains("\"FinishJumpMenu\":1", game.Data);
        Assert.Contains("Section/VictoryPanel/NextBtn(Fake)", game.Screen("click XCOfficialPanel/Close"));
        Assert.Contains("scene=MainScreen", game.Screen("click DLGuidePanel/Section/VictoryPanel/NextBtn(Fake)\nwait 0.3"));
    }

    [Fact]
    public void GuideSectionTwoRunsFromPassSelectWithTheDashSplash()
    {
        using var game = new GameRun("{\"FinishJumpMenu\":1}");
        // Section two starts from MainMenuStep once loading is over; the fake buttons then lead
        // through pass select and the 40001 gift panel into GameScreen.
        game.Send("wait 0.3\ncall DLGuidePanel MainMenuStep");
        Assert.Contains("Section/PassSelectPanel/BeginBtn(Fake)", game.Screen("click DLGuidePanel/Section/MainMenuPanel/UseCharactarBtn(Fake)"));
        Assert.Contains("DLGiftPanel/Gift sprite=Image/DLCommon/40001", game.Screen("click DLGuidePanel/Section/PassSelectPanel/BeginBtn(Fake)"));
        string s = game.Screen("click DLGiftPanel/Close\nwait 1.5");
        Assert.Contains("scene=GameScreen", s);
        Assert.Contains("DLGuidePanel/Section/MonsterAttack", s);
        // The dash prompt comes 8.5 s after the 1.5 s wait and pauses the game until its button is
        // clicked.
        s = game.Screen("wait 8.5");
        Assert.Contains("DLGuidePanel/Section/Dash/SprintBtn", s);
        Assert.Contains("scale=0", s);
        // The dash click resumes the game and shows the 10001 illustration on both halves with the
        // chongci sound; that panel is gone 1.6 s later.
        s = game.Screen("click DLGuidePanel/Section/Dash/SprintBtn");
        Assert.Contains("scale=1", s);
        Assert.Contains("UpBackGround/RoleImg sprite=Image/DLIllustration/10001", s);
        Assert.Contains("DownBackGround/BotImg sprite=Image/DLIllustration/10001", s);
        Assert.Contains("MainCamera sound=Audio/chongci", s);
        Assert.DoesNotContain("DLIllustrationPanel", game.Screen("wait 1.6"));
        // The Final section follows 6.5 s later, and the game panel's SkillBtn appears 3.5 s after
        // that.
        Assert.Contains("DLGuidePanel/Section/Final", game.Screen("wait 6.5"));
        Assert.Contains("UIRoot/DLGamePanel/SkillBtn", game.Screen("wait 3.5"));
    }

    [Fact]
    public void GuideIgnoresAWrongSwipe()
    {
        using var game = new GameRun();
        // At the Left prompt, pressing Right and then Down changes nothing: the prompt stays and
        // the game stays paused.
        string s = game.Screen("state GSGame\nwait 4.6\nkey Right\nwait 0.1\nkey Down\nwait 0.1");
        Assert.Contains("DLGuidePanel/Section/Left\n", s);
        Assert.Contains("scale=0", s);
    }

    [Fact]
    public void FinishedGuideShowsNoPrompts()
    {
        using var game = new GameRun("{\"FinishJumpMenu\":1,\"FinishDLGuide\":1}");
        // 22 s is well past the 4.6 s at which the first prompt appears otherwise.
        string s = game.Screen("state GSGame\nwait 22");
        Assert.Contains("UIRoot/DLGamePanel\n", s);
        Assert.DoesNotContain("DLGuidePanel", s);
    }

    private static Process StartServerIfDown()
    {
        // The URL comes from the Settings.json in the test's own build folder, not from a GameRun
        // copy.
        string settings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "Settings.json"));
        string url = JsonDocument.Parse(settings).RootElement.GetProperty("ActivityServer").GetString();
        if (Reachable(new Uri(url))) return null;
        // The server gets the URL as its argument. Polling stops after 50 tries of 100 ms, about 5
        // s, and the process is returned even if it still does not answer.
        Process server = Process.Start("dotnet", Path.Combine(AppContext.BaseDirectory, "ActivityServer.dll") + " " + url);
        for (int i = 0; i < 50 && !Reachable(new Uri(url)); i++) Thread.Sleep(100);
        return server;
    }

    private static bool Reachable(Uri url)
    {
        try
        {
            // Opening a TCP connection is the whole check: no HTTP request is made, and a refused
            // connection raises SocketException.
            using var client = new TcpClient(url.Host, url.Port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }
}
