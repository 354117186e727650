/*
 * Runs queued Requests one at a time through a single in-flight slot, current. Enqueue starts a
 * send only when nothing is in flight, and Send builds and awaits the HTTP call off the main
 * thread. Update is called each frame and watches the in-flight task, showing a loading popup once
 * the request's delay has passed. When the task completes, Update clears the popup, starts the
 * next queued request and then hands the Response to the finished request's callback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Sends the queued requests over HTTP one at a time, each signed with OAuth 1.0a. The answer is
/// polled from Update, so the request's callback runs on the main thread.
/// </summary>
public partial class NetworkQueue : Singleton<NetworkQueue>
{
    /// <summary>
    /// One HttpClient is shared by every request this queue sends.
    /// </summary>
    static readonly HttpClient client = new HttpClient();

    readonly Queue<Request> queue = new Queue<Request>();
    Request current;
    float sentAt;
    /// <summary>
    /// Zero means no popup is showing; a nonzero id is cleared when the current request completes.
    /// </summary>
    int loadingPopupId;

    public void Enqueue(Request request)
    {
        queue.Enqueue(request);
        if (current == null)
        {
            SendNext();
        }
    }

    void SendNext()
    {
        // Requires a non-empty queue; both callers check that first.
        current = queue.Dequeue();
        sentAt = Time.realtimeSinceStartup;
        current.task = Send(current);
    }

    void Update()
    {
        if (current == null)
        {
            return;
        }
        if (loadingPopupId == 0 && Time.realtimeSinceStartup - sentAt >= current.showLoadingPopupDelay)
        {
            loadingPopupId = LoadingPopupManager.ShowLoadingPopup();
        }
        if (!current.task.IsCompleted)
        {
            return;
        }
        if (loadingPopupId != 0)
        {
            LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
            loadingPopupId = 0;
        }
        // current is cleared and the next request started before the callback runs. A callback
        // that calls Enqueue therefore either queues behind the request already started or, if the
        // queue was empty, starts sending at once.
        Request done = current;
        current = null;
        if (queue.Count > 0)
        {
            SendNext();
        }
        if (done.callback != null)
        {
            // Reading Result does not block here because the task has completed, and Send turns
            // its own exceptions into response.error.
            done.callback(done.task.Result);
        }
    }

    static async Task<Response> Send(Request request)
    {
        Response response = new Response();
        response.request = request;
        try
        {
            string form = request.body ?? string.Empty;
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(request.httpMethod), request.url);
            if (request.consumerKey != null)
            {
                message.Headers.TryAddWithoutValidation("Authorization", request.OAuthHeader(form));
            }
            foreach (KeyValuePair<string, string> header in request.headers)
            {
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            // The body is always sent form-encoded, even when empty. It is the same string the
            // signature was computed over, so what is signed matches what is sent.
            message.Content = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
            using (HttpResponseMessage answer = await client.SendAsync(message).ConfigureAwait(false))
            {
                response.bodyString = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!answer.IsSuccessStatusCode)
                {
                    // The body is kept even on a failure status; error then reads, for example,
                    // "HTTP 404 Not Found".
                    response.error = "HTTP " + (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
            }
        }
        catch (Exception e)
        {
            // Failures such as a dropped connection become an error string rather than a thrown
            // exception, so Update still receives a Response.
            response.error = e.GetBaseException().Message;
        }
        return response;
    }
}
