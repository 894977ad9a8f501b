using UnityEngine;
using JsonFx.Json;
using DataCenter;

public enum EHttpResultType
{
    Success,
    Fail,
    Retry,
}

public interface IHttpRequest
{
    /// <summary>
    /// Reports a finished request together with its outcome: success, failure or retry.
    /// </summary>
    void OnHttpRequestDone(EHttpResultType type, HttpRequest request);
}
