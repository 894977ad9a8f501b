/*
 * Sends requests to the activity server and reports the outcome through a callback. Send reads the
 * server address from Config/Settings on every call, appends the query and keeps the callback.
 * OnHttpRequestDone fills l_Probability and i_UserEnabled from a successful egg/state reply, then
 * calls the kept callback with whether the request succeeded.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Talks to the game's activity server, whose address is the setting ActivityServer in
/// Config/Settings.json.
/// </summary>
public class ActivityOnlineCtl : MonoBehaviour, IHttpRequest
{
    public List<int> l_Probability = new List<int>();
    public int i_UserEnabled;
    private Action<bool> mDone;

    public void EggProbabilityPowerState(Action<bool> done)
    {
        Send("egg/state", done);
    }

    public void EggAwardID(int index, Action<bool> done)
    {
        Send("egg/award?index=" + index, done);
    }

    private void Send(string query, Action<bool> done)
    {
        // Only one callback is held. A second request sent before the first returns replaces it,
        // so both replies reach the second callback.
        mDone = done;
        JsonElement settings = JsonDocument.Parse(Resources.Load<TextAsset>("Config/Settings").text).RootElement;
        new HttpRequest(settings.GetProperty("ActivityServer").GetString() + query, this).Send();
    }

    public void OnHttpRequestDone(EHttpResultType type, HttpRequest request)
    {
        if (type == EHttpResultType.Success && request.pUrl.EndsWith("egg/state"))
        {
            JsonElement state = JsonDocument.Parse(request.pText).RootElement;
            l_Probability = state.GetProperty("l_Probability").Deserialize<List<int>>();
            i_UserEnabled = state.GetProperty("i_UserEnabled").GetInt32();
        }
        mDone(type == EHttpResultType.Success);
    }
}
