// Stand-in for FsHttp's request DSL (FsHttp, not served here), in the call shape the starter uses:
// FsHttp.Dsl.Http.get/put(url), FsHttp.Dsl.Header.header(name, value, request) and
// FsHttp.Dsl.Config.timeoutInSeconds(seconds, request). Each step returns a new request value.
using System;
using System.Net.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FsHttp
{
    // A request being built: method, url, headers (in order) and timeout.
    [Serializable]
    public sealed class HeaderContext
    {
        public HeaderContext(HttpMethod method, string url, FSharpList<Tuple<string, string>> headers, FSharpOption<TimeSpan> timeout)
        {
            Method = method;
            Url = url;
            Headers = headers;
            Timeout = timeout;
        }

        public HttpMethod Method { get; }

        public string Url { get; }

        public FSharpList<Tuple<string, string>> Headers { get; }

        public FSharpOption<TimeSpan> Timeout { get; }
    }

    public static class Dsl
    {
        public static class Http
        {
            public static HeaderContext get(string url) =>
                new HeaderContext(HttpMethod.Get, url, FSharpList<Tuple<string, string>>.Empty, null);

            public static HeaderContext put(string url) =>
                new HeaderContext(HttpMethod.Put, url, FSharpList<Tuple<string, string>>.Empty, null);
        }

        public static class Header
        {
            public static HeaderContext header(string name, string value, HeaderContext context) =>
                new HeaderContext(context.Method, context.Url,
                    ListModule.Append(context.Headers, FSharpList<Tuple<string, string>>.Cons(Tuple.Create(name, value), FSharpList<Tuple<string, string>>.Empty)),
                    context.Timeout);
        }

        public static class Config
        {
            public static HeaderContext timeoutInSeconds(double seconds, HeaderContext context) =>
                new HeaderContext(context.Method, context.Url, context.Headers, FSharpOption<TimeSpan>.Some(TimeSpan.FromSeconds(seconds)));
        }
    }
}
