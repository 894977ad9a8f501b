using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using JsonFx.Json;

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

/// <summary>
/// A GET whose outcome reaches its listener on the main thread: Success, Fail for an error status,
/// Retry when the server was not reached.
/// </summary>
public class HttpRequest
{
    private static readonly HttpClient mClient = new HttpClient();
    private readonly IHttpRequest mListener;

    public HttpRequest(string url, IHttpRequest listener)
    {
        pUrl = url;
        mListener = listener;
    }

    public string pUrl { get; private set; }
    public string pText { get; private set; }

    public void Send()
    {
        GameInterface.Instance.StartCoroutine(Wait(mClient.GetAsync(pUrl)));
    }

    private IEnumerator Wait(Task<HttpResponseMessage> response)
    {
        while (!response.IsCompleted) yield return null;
        EHttpResultType type = EHttpResultType.Retry;
        if (response.Status == TaskStatus.RanToCompletion)
        {
            type = response.Result.IsSuccessStatusCode ? EHttpResultType.Success : EHttpResultType.Fail;
            pText = response.Result.Content.ReadAsStringAsync().Result;
        }
        mListener.OnHttpRequestDone(type, this);
    }
}
