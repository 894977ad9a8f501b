using System.Diagnostics;
using System.Text;

/// <summary>
/// The built game in its own process, run from a copy of its folder (so a test may change its
/// config) with a fresh persistent data folder.
/// </summary>
public sealed class GameRun : IDisposable
{
    private readonly Process mProcess;
    public readonly string Config;
    private readonly string mDir, mSave;

    public GameRun(string playerData = null, Action<string> editConfig = null)
    {
        string dir = mDir = Directory.CreateTempSubdirectory().FullName, bin = AppContext.BaseDirectory;
        Config = Path.Combine(dir, "Resources", "Config");
        mSave = Path.Combine(dir, "save");
        Directory.CreateDirectory(Config);
        Directory.CreateDirectory(mSave);
        foreach (string file in Directory.GetFiles(Path.Combine(bin, "Resources", "Config"))) File.Copy(file, Path.Combine(Config, Path.GetFileName(file)));
        foreach (string file in new[] { "Game.dll", "Game.runtimeconfig.json" }) File.Copy(Path.Combine(bin, file), Path.Combine(dir, file));
        if (playerData != null) File.WriteAllText(Path.Combine(mSave, "PlayerData.json"), playerData);
        editConfig?.Invoke(Config);
        var start = new ProcessStartInfo("dotnet", Path.Combine(dir, "Game.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["PERSISTENT_DATA_PATH"] = mSave;
        mProcess = Process.Start(start);
    }

    public string Data => File.ReadAllText(Path.Combine(mSave, "PlayerData.json"));

    public void Send(string lines) => mProcess.StandardInput.WriteLine(lines);

    /// <summary>
    /// Sends the lines and "screen"; returns all the game printed up to the screen's end.
    /// </summary>
    public string Screen(string lines = null)
    {
        if (lines != null) Send(lines);
        Send("screen");
        var text = new StringBuilder();
        for (string line; !string.IsNullOrEmpty(line = mProcess.StandardOutput.ReadLine());) text.AppendLine(line);
        return text.ToString();
    }

    public void Dispose()
    {
        mProcess.StandardInput.Close();
        if (!mProcess.WaitForExit(10000)) mProcess.Kill();
        Directory.Delete(mDir, true);
    }
}
