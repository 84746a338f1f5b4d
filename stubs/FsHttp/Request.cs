// Stand-in for FsHttp's Request.sendAsync and its Response (FsHttp, not served here): sends the
// built request through one shared HttpClient when the async runs. A request that outlasts its
// timeout fails with the cancellation exception.
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace FsHttp
{
    /// <summary>
    /// This stub's Response carries only the status code, reason phrase and raw response message.
    /// FsHttp's Response also holds the request, the response headers and the content.
    /// </summary>
    [Serializable]
    public sealed class Response
    {
        public Response(HttpStatusCode statusCode, string reasonPhrase, HttpResponseMessage originalHttpResponseMessage)
        {
            this.statusCode = statusCode;
            this.reasonPhrase = reasonPhrase;
            this.originalHttpResponseMessage = originalHttpResponseMessage;
        }

        public HttpStatusCode statusCode { get; }

        public string reasonPhrase { get; }

        public HttpResponseMessage originalHttpResponseMessage { get; }
    }

    public static class Request
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        public static FSharpAsync<Response> sendAsync(HeaderContext context) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc<Unit, FSharpAsync<Response>>(_ => FSharpAsync.AwaitTask(Send(context))));

        static async Task<Response> Send(HeaderContext context)
        {
            using var cts = context.Timeout == null
                ? new CancellationTokenSource()
                : new CancellationTokenSource(context.Timeout.Value);
            var message = new HttpRequestMessage(context.Method, context.Url);
            foreach (var header in context.Headers)
                message.Headers.TryAddWithoutValidation(header.Item1, header.Item2);
            var response = await client.SendAsync(message, cts.Token);
            return new Response(response.StatusCode, response.ReasonPhrase, response);
        }
    }
}
