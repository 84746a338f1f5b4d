/*
 * Supplies callbacks the server wires up at startup. HttpClientHelperFactory copies the current
 * request's cookie header, scheme and host into a ServerHttpClientHelper. Server-side HTTP calls
 * then send the caller's cookies to the same host and report errors through the injected
 * Notification with localized text. The route classes are shared function instances that render
 * the Index or IndexDocs page for a request. Banner and url read and write the shared
 * StarterShell.BannerInfo state.
 */
using Blazored.LocalStorage.StorageOptions;

using Fun.Blazor;

using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;

using Serilog;

using Spectre.Console;

using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

using LanriNor.Client.Share;


public static class Startup
{
  internal static FigletText? Banner
  {
    get { return StarterShell.BannerInfo.Banner; }
    set { StarterShell.BannerInfo.Banner = value; }
  }

  /// <summary>
  /// Despite its name, this property reads and writes BannerInfo.Title.
  /// </summary>
  public static string? url
  {
    get { return StarterShell.BannerInfo.Title; }
    set { StarterShell.BannerInfo.Title = value; }
  }

  public static void openBrowser(string url)
  {

    // If starting the URL directly throws, the fallback tries a platform launcher: shell execute
    // on Windows, xdg-open on Linux, open on macOS. Other platforms get no second attempt.
    try
    {
      Process.Start(url);
    }
    catch (Exception e)
    {
      try
      {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
          var ps = new ProcessStartInfo();
          ps.FileName = url;
          ps.UseShellExecute = true;
          Process.Start(ps);
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
          Process.Start("xdg-open", url);
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
          Process.Start("open", url);
      }
      catch (Exception e2)
      {
        // Failure is only logged, so startup carries on and the user opens the URL by hand.
        Log.Logger.Warning(e2, "Auto open browser for {url} failed, please open it manually", url);
      }
    }
  }

  internal static class LocalStorageConfigurator
  {
    internal static void Invoke(LocalStorageOptions config)
    {
      // Reuses the HTTP client's JSON serializer settings so values in local storage serialize the
      // same way as API payloads.
      AppHttpClientExtensions.setJsonOptions(config.JsonSerializerOptions);
    }
  }

  internal static class CertificateValidator
  {
    internal static bool Invoke(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
    {
      // Accepts a server certificate only when TLS validation reported no policy errors.
      return errors == SslPolicyErrors.None;
    }
  }

  internal sealed class ServerHttpClientHelper : AppHttpClientExtensions.IHttpClientHelper
  {
    public IServiceProvider Services;
    public Notification notify;
    public string cookie;
    public string baseUrl;

    internal ServerHttpClientHelper(IServiceProvider services, Notification notify, string cookie, string baseUrl)
    {
      this.Services = services;
      this.notify = notify;
      this.cookie = cookie;
      this.baseUrl = baseUrl;
    }

    string AppHttpClientExtensions.IHttpClientHelper.GetCookie()
    {
      return cookie;
    }

    string AppHttpClientExtensions.IHttpClientHelper.GetBaseUrl()
    {
      return baseUrl;
    }

    bool AppHttpClientExtensions.IHttpClientHelper.IsLightMode
    {
      get { return true; }
    }

    void AppHttpClientExtensions.IHttpClientHelper.InspectResponseError(AppHttpClientExtensions.HttpError error)
    {
      // The store is resolved from the service provider at the time of the error. error.Handle
      // then receives the store's i18n value and the notifier.
      IShareStore store = Services.GetService<IShareStore>();
      error.Handle(LanriNor.Client.Share.ShareStore.GetI18n(store).Value, notify);
    }
  }

  internal static class HttpClientHelperFactory
  {
    internal static AppHttpClientExtensions.IHttpClientHelper Invoke(IServiceProvider sp)
    {
      IHttpContextAccessor accessor = sp.GetService<IHttpContextAccessor>();
      Notification notification = sp.GetService<Notification>();
      string cookie = accessor.HttpContext.Request.Headers.Cookie.ToString();
      string baseUrl = accessor.HttpContext.Request.Scheme + "://" + accessor.HttpContext.Request.Host.ToString();
      return new ServerHttpClientHelper(sp, notification, cookie, baseUrl);
    }
  }

  internal static class LogoEndpoint
  {
    internal static IResult Invoke()
    {
      DateTimeOffset? lastModified = null;
      // An external logo file takes precedence. Otherwise the browser is redirected to the logo
      // bundled in the client share's static content.
      if (File.Exists(SYS.externalLogoFile))
      {
        return Results.File(SYS.externalLogoFile, "image/*", null, lastModified, null, false);
      }
      return Results.Redirect("/_content/" + "LanriNor.Web" + ".Client.Share/assets/logo.png", false, false);
    }
  }

  [Serializable]
  internal sealed class IndexDocsRoute : FSharpFunc<HttpContext, NodeRenderFragment>
  {
    internal IndexDocsRoute()
    {
    }

    public override NodeRenderFragment Invoke(HttpContext ctx)
    {
      return LanriNor.Server.Starter.UI.IndexDocs.page(ctx);
    }

    /// <summary>
    /// One instance serves every request, since the function holds no state.
    /// </summary>
    internal static readonly IndexDocsRoute Instance = new IndexDocsRoute();
  }

  [Serializable]
  internal sealed class IndexRoute : FSharpFunc<HttpContext, NodeRenderFragment>
  {
    internal IndexRoute()
    {
    }

    public override NodeRenderFragment Invoke(HttpContext ctx)
    {
      return LanriNor.Server.Starter.UI.Index.page(ctx);
    }

    internal static readonly IndexRoute Instance = new IndexRoute();
  }
}
