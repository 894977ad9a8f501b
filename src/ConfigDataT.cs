using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// A config table read once from Resources/Config/[T].json, keyed by id.
/// </summary>
public static class ConfigDataT<T>
{
    private static Dictionary<int, T> mDataMap;

    public static Dictionary<int, T> dataMap
    {
        get
        {
            return mDataMap ?? (mDataMap = JsonSerializer.Deserialize<Dictionary<int, T>>(
                Resources.Load<TextAsset>("Config/" + typeof(T).Name).text, new JsonSerializerOptions { IncludeFields = true }));
        }
    }
}
