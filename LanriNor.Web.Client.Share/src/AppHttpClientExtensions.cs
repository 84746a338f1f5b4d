// The global F# module AppHttpClientExtensions (missing from the first commit; written from its
// callers in 001, 003, 004, 006, 009, 010, 012 and 014): the JSON options shared by the server and
// the client, the client's calls to the server's REST/OData API and their error type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class AppHttpClientExtensions
{
  /// <summary>
  /// Adds the F# converter (options, lists, maps, records, unions) to the given options and returns
  /// the same instance; the server's MVC options, local storage and the client all go through it.
  /// </summary>
  public static JsonSerializerOptions setJsonOptions(JsonSerializerOptions options)
  {
    options.PropertyNameCaseInsensitive = true;
    // Records keep the server's nullable columns as Nullable fields, so a null in the answer is a value.
    // An option field the answer does not hold (a DTO field the entity lacks, e.g. a tool-list
    // entry's MovePosDown) reads as None.
    options.Converters.Add(new JsonFSharpConverter(JsonFSharpOptions.Default().WithAllowNullFields(true).WithSkippableOptionFields(SkippableOptionFields.Always, true)));
    // An entity read with its included navigations points back at itself (file -> type -> files).
    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.IgnoreCycles;
    return options;
  }

  /// <summary>The shared options, built once (web defaults, then setJsonOptions) in JsonDefaults.</summary>
  public static JsonSerializerOptions jsonOptions => AutocompleteRendering.JsonDefaults.JsonOptions;

  public static FSharpResult<T, string> fromJson<T>(string json)
  {
    try
    {
      return FSharpResult<T, string>.NewOk(JsonSerializer.Deserialize<T>(json, jsonOptions));
    }
    catch (Exception ex)
    {
      return FSharpResult<T, string>.NewError(ex.Message);
    }
  }

  /// <summary>
  /// What the host gives the client: the cookie and base url to call the API with (light mode runs
  /// on the server and calls itself), and what to do with an error the caller did not ask to keep.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public interface IHttpClientHelper
  {
    string GetCookie();

    string GetBaseUrl();

    bool IsLightMode { get; }

    void InspectResponseError(HttpError error);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract partial class HttpError : IEquatable<HttpError>
  {
    public static class Tags
    {
      public const int Unauthorized = 0;
      public const int Forbidden = 1;
      public const int NotFound = 2;
      public const int BadRequest = 3;
      public const int ServerError = 4;
      public const int RequestFailed = 5;
    }

    public abstract int Tag { get; }

    public bool IsUnauthorized => Tag == Tags.Unauthorized;
    public bool IsForbidden => Tag == Tags.Forbidden;
    public bool IsNotFound => Tag == Tags.NotFound;
    public bool IsBadRequest => Tag == Tags.BadRequest;
    public bool IsServerError => Tag == Tags.ServerError;
    public bool IsRequestFailed => Tag == Tags.RequestFailed;

    public static HttpError Unauthorized { get; } = new _Unauthorized();
    public static HttpError Forbidden { get; } = new _Forbidden();
    public static HttpError NotFound { get; } = new _NotFound();

    public static HttpError NewBadRequest(string item) => new BadRequest(item);
    public static HttpError NewServerError(int item1, string item2) => new ServerError(item1, item2);
    public static HttpError NewRequestFailed(string item) => new RequestFailed(item);

    sealed class _Unauthorized : HttpError { public override int Tag => Tags.Unauthorized; }
    sealed class _Forbidden : HttpError { public override int Tag => Tags.Forbidden; }
    sealed class _NotFound : HttpError { public override int Tag => Tags.NotFound; }

    public sealed class BadRequest : HttpError
    {
      public string Item { get; }
      internal BadRequest(string item) { Item = item; }
      public override int Tag => Tags.BadRequest;
    }

    public sealed class ServerError : HttpError
    {
      public int Item1 { get; }
      public string Item2 { get; }
      internal ServerError(int item1, string item2) { Item1 = item1; Item2 = item2; }
      public override int Tag => Tags.ServerError;
    }

    public sealed class RequestFailed : HttpError
    {
      public string Item { get; }
      internal RequestFailed(string item) { Item = item; }
      public override int Tag => Tags.RequestFailed;
    }

    /// <summary>The server's message for the cases that carry one, else the case name.</summary>
    public string Message => this switch
    {
      BadRequest x => x.Item,
      ServerError x => x.Item2,
      RequestFailed x => x.Item,
      _ => Tag switch { Tags.Unauthorized => "Unauthorized", Tags.Forbidden => "Forbidden", _ => "NotFound" }
    };

    public bool Equals(HttpError obj) => obj != null && Tag == obj.Tag && Message == obj.Message;

    public override bool Equals(object obj) => Equals(obj as HttpError);

    public override int GetHashCode() => HashCode.Combine(Tag, Message);

    public override string ToString() => $"{GetType().Name.TrimStart('_')} {Message}";

    /// <summary>Maps a failed response to its case; the body text is the server's message.</summary>
    internal static HttpError OfResponse(HttpStatusCode status, string body)
    {
      switch (status)
      {
        case HttpStatusCode.Unauthorized: return Unauthorized;
        case HttpStatusCode.Forbidden: return Forbidden;
        case HttpStatusCode.NotFound: return NotFound;
        case HttpStatusCode.BadRequest: return NewBadRequest(bodyText(body));
        default: return NewServerError((int)status, bodyText(body));
      }
    }

    // A JSON string body (what the server's ResponseError writes for a message) is unquoted.
    static string bodyText(string body)
    {
      if (body != null && body.StartsWith("\""))
      {
        try { return JsonSerializer.Deserialize<string>(body); } catch (JsonException) { }
      }
      return body ?? "";
    }
  }

  /// <summary>An OData page as the server sends it: the total count (when asked for) and the rows.</summary>
  [Serializable]
  public sealed class ODataResult<T> : IEquatable<ODataResult<T>>
  {
    [JsonPropertyName("@odata.count")]
    public FSharpOption<int> Count { get; }

    [JsonPropertyName("value")]
    public FSharpList<T> Value { get; }

    [JsonConstructor]
    public ODataResult(FSharpOption<int> count, FSharpList<T> value)
    {
      Count = count;
      Value = value ?? FSharpList<T>.Empty;
    }

    public bool Equals(ODataResult<T> obj) =>
      obj != null && Equals(Count, obj.Count) && HashIdentity.Structural<FSharpList<T>>().Equals(Value, obj.Value);

    public override bool Equals(object obj) => Equals(obj as ODataResult<T>);

    public override int GetHashCode() => HashCode.Combine(Count, Value.Length);
  }

  /// <summary>Turns a request record into the query string the server binds with [FromQuery].</summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class QueryBuilder
  {
    public static string Make<TReq>(string path, TReq req)
    {
      var sb = new StringBuilder(path);
      var sep = path.Contains('?') ? '&' : '?';
      using var doc = JsonDocument.Parse(JsonSerializer.Serialize(req, jsonOptions));
      if (doc.RootElement.ValueKind != JsonValueKind.Object)
        return path;
      foreach (var prop in doc.RootElement.EnumerateObject())
      {
        var values = prop.Value.ValueKind == JsonValueKind.Array ? (IEnumerable<JsonElement>)prop.Value.EnumerateArray() : new[] { prop.Value };
        foreach (var v in values)
        {
          if (v.ValueKind == JsonValueKind.Null || v.ValueKind == JsonValueKind.Object || v.ValueKind == JsonValueKind.Array)
            continue;
          var text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
          sb.Append(sep).Append(Uri.EscapeDataString(prop.Name)).Append('=').Append(Uri.EscapeDataString(text));
          sep = '&';
        }
      }
      return sb.ToString();
    }

    public static string MakeForOption<TReq>(string path, FSharpOption<TReq> req) =>
      req == null ? path : Make(path, req.Value);
  }

  /// <summary>
  /// The client's calls to the server. Each returns Ok with the body read as JSON, or Error; an error
  /// goes to the helper's InspectResponseError unless ignoreInspect is Some true.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public partial class AppHttpClient
  {
    internal HttpClient http;

    internal IHttpClientHelper helper;

    public AppHttpClient(HttpClient http, IHttpClientHelper helper)
    {
      this.http = http;
      this.helper = helper;
    }

    HttpRequestMessage request(HttpMethod method, string url)
    {
      var baseUrl = helper.GetBaseUrl();
      var uri = Uri.IsWellFormedUriString(url, UriKind.Absolute) || string.IsNullOrEmpty(baseUrl) ? url : baseUrl.TrimEnd('/') + "/" + url.TrimStart('/');
      var req = new HttpRequestMessage(method, uri);
      var cookie = helper.GetCookie();
      if (!string.IsNullOrEmpty(cookie))
        req.Headers.TryAddWithoutValidation("Cookie", cookie);
      // The light client calls from the server, with no browser's user agent: the header makes
      // the server take its cookie (Auth.IsBrowserClient) instead of asking for a bearer token.
      if (helper.IsLightMode)
        req.Headers.TryAddWithoutValidation("client-mode", "light");
      return req;
    }

    internal async Task<FSharpResult<TResp, HttpError>> Send<TResp>(HttpMethod method, string url, FSharpFunc<HttpRequestMessage, Unit> configure, FSharpOption<bool> ignoreInspect, FSharpOption<CancellationToken> cancellationToken)
    {
      var ct = cancellationToken == null ? CancellationToken.None : cancellationToken.Value;
      HttpError error;
      try
      {
        using var req = request(method, url);
        configure?.Invoke(req);
        using var resp = await http.SendAsync(req, ct);
        if (resp.IsSuccessStatusCode)
        {
          if (typeof(TResp) == typeof(Unit))
            return FSharpResult<TResp, HttpError>.NewOk(default);
          if (typeof(TResp) == typeof(string) && resp.Content.Headers.ContentType?.MediaType != "application/json")
            return FSharpResult<TResp, HttpError>.NewOk((TResp)(object)await resp.Content.ReadAsStringAsync(ct));
          return FSharpResult<TResp, HttpError>.NewOk(await resp.Content.ReadFromJsonAsync<TResp>(jsonOptions, ct));
        }
        error = HttpError.OfResponse(resp.StatusCode, await resp.Content.ReadAsStringAsync(ct));
      }
      catch (OperationCanceledException) when (ct.IsCancellationRequested)
      {
        throw;
      }
      catch (Exception ex) when (ex is HttpRequestException || ex is JsonException || ex is NotSupportedException)
      {
        error = HttpError.NewRequestFailed(ex.Message);
      }
      if (!Operators.DefaultArg(ignoreInspect, false))
        helper.InspectResponseError(error);
      return FSharpResult<TResp, HttpError>.NewError(error);
    }

    static FSharpFunc<HttpRequestMessage, Unit> jsonBody<TReq>(TReq body) =>
      FuncConvert.FromAction<HttpRequestMessage>(req => req.Content = JsonContent.Create(body, options: jsonOptions));

    public Task<FSharpResult<T, HttpError>> Get<T>(string url, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      Send<T>(HttpMethod.Get, url, null, ignoreInspect, cancellationToken);

    public Task<FSharpResult<TResp, HttpError>> Post<TReq, TResp>(string url, TReq body, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      Send<TResp>(HttpMethod.Post, url, jsonBody(body), ignoreInspect, cancellationToken);

    /// <summary>Posts what configure puts in the request (a file, a form) and drops the answer.</summary>
    public Task<FSharpResult<Unit, HttpError>> Post(string url, FSharpFunc<HttpRequestMessage, Unit> configure, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      Send<Unit>(HttpMethod.Post, url, configure, ignoreInspect, cancellationToken);

    public Task<FSharpResult<TResp, HttpError>> PostWith<TResp>(string url, FSharpFunc<HttpRequestMessage, Unit> configure, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      Send<TResp>(HttpMethod.Post, url, configure, ignoreInspect, cancellationToken);

    public Task<FSharpResult<TResp, HttpError>> Put<TReq, TResp>(string url, TReq body, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      Send<TResp>(HttpMethod.Put, url, jsonBody(body), ignoreInspect, cancellationToken);

    public Task<FSharpResult<TResp, HttpError>> PutWith<TResp>(string url, FSharpFunc<HttpRequestMessage, Unit> configure, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      Send<TResp>(HttpMethod.Put, url, configure, ignoreInspect, cancellationToken);

    public Task<FSharpResult<Unit, HttpError>> Delete(string url, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      Send<Unit>(HttpMethod.Delete, url, null, ignoreInspect, cancellationToken);
  }
}
