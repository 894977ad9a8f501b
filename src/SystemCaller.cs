using System.Text.Json;
using UnityEngine;

/// <summary>
/// Values read from Config/SystemCaller.json on every call, so a changed file shows at once.
/// </summary>
public class SystemCaller
{
    public string AboutInfo()
    {
        return Read().GetProperty("AboutInfo").GetString();
    }

    public string StateMent_Function()
    {
        return Read().GetProperty("StateMent").GetString();
    }

    public int V_Image_Function()
    {
        return Read().GetProperty("V_Image").GetInt32();
    }

    public int OfficialAccount_Control()
    {
        return Read().GetProperty("OfficialAccount").GetInt32();
    }

    private JsonElement Read()
    {
        return JsonDocument.Parse(Resources.Load<TextAsset>("Config/SystemCaller").text).RootElement;
    }
}
