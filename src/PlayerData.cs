using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's saved state, kept as PlayerData.json in the persistent data folder.
/// </summary>
public class PlayerData
{
    private static readonly JsonSerializerOptions mJson = new JsonSerializerOptions { IncludeFields = true };

    public DateTime DL0ActivityTime;
    public DateTime EggTime;
    public int Egg_updateNextTime = 1;
    public List<int> EggActivityDone = new List<int>();
    public int WeChatGift;
    public int FinishJumpMenu;
    public int FinishDLGuide;
    public int energy = 5;
    public Dictionary<int, int> items = new Dictionary<int, int>();

    private static string pPath
    {
        get { return Path.Combine(Application.persistentDataPath, "PlayerData.json"); }
    }

    public static PlayerData Load()
    {
        return File.Exists(pPath) ? JsonSerializer.Deserialize<PlayerData>(File.ReadAllText(pPath), mJson) : new PlayerData();
    }

    public void SaveConfigData()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(pPath, JsonSerializer.Serialize(this, mJson));
    }

    public void InitEggActivity()
    {
        EggActivityDone.Clear();
    }

    public void EggActivityHadAction(int draw)
    {
        EggActivityDone.Add(draw);
    }

    /// <summary>
    /// The number of draws done today.
    /// </summary>
    public int EggNextTime()
    {
        return EggActivityDone.Count;
    }

    /// <summary>
    /// The draw open now: the next one once its wait after the last draw has passed, else 0.
    /// </summary>
    public int EggActivityTimes()
    {
        DL0ActivityData next;
        if (!ConfigDataT<DL0ActivityData>.dataMap.TryGetValue(EggNextTime() + 1, out next)) return 0;
        return DateTime.Now >= EggTime.AddMinutes(next.waitTime) ? EggNextTime() + 1 : 0;
    }

    /// <summary>
    /// 2 when all of the day's draws are done, 1 when one is open, 0 while waiting.
    /// </summary>
    public int DayEggActivityFinish()
    {
        if (EggNextTime() >= ConfigDataT<DL0ActivityData>.dataMap.Count) return 2;
        return EggActivityTimes() != 0 ? 1 : 0;
    }

    public void AllAdd(int id, int count)
    {
        int have;
        items.TryGetValue(id, out have);
        items[id] = have + count;
    }
}
