using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Server.StarterUtils;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Starter.UI
{
  /// <summary>
  /// The starter's hooks: its settings (kept at ConfigPath, in the mirror half of this module) and
  /// starting and stopping the server, reported through the global store's "ServerStatus" and
  /// "ServerStatusMsg" cells.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Hooks
  {
    internal static string ConfigPath => global::d.l.Server.Starter.UI.Hooks.ConfigPath;

    /// <summary>The saved settings, or the defaults when none were saved yet.</summary>
    public static Setting LoadSettings()
    {
      if (!File.Exists(ConfigPath))
      {
        return Setting.DefaultValue;
      }
      return JsonSerializer.Deserialize<Setting>(File.ReadAllText(ConfigPath), AppHttpClientExtensions.jsonOptions);
    }

    public static void SaveSettings(Setting settings)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ConfigPath)));
      File.WriteAllText(ConfigPath, JsonSerializer.Serialize(settings, AppHttpClientExtensions.jsonOptions));
    }

    /// <summary>The settings form of a page, filled from the saved settings.</summary>
    public static AdaptiveForm<Setting, string> CreateSettingsForm(IComponentHook hook)
    {
      return hook.UseAdaptiveForm<Setting, string>(LoadSettings());
    }

    internal static void SetStatus(IGlobalStore store, ServerStatus status, string message)
    {
      ChangeableValue<ServerStatus> statusCell = store.CreateCVal<ServerStatus>("ServerStatus", ServerStatus.NotStartedYet);
      ChangeableValue<string> messageCell = store.CreateCVal<string>("ServerStatusMsg", "");
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
      {
        statusCell.Value = status;
        messageCell.Value = message;
        return null;
      }));
    }

    /// <summary>
    /// The settings the self-hosted server reads, under the names it reads them: its url, the
    /// security key, the folders and options set on the "Other" page and, when a database server
    /// is named, the connection strings of the web app's catalog (WTWeb) and the tool catalog (WTData).
    /// </summary>
    internal static Tuple<string, string>[] ServerEnvironment(Setting settings, string url)
    {
      var env = new System.Collections.Generic.List<Tuple<string, string>>
      {
        Tuple.Create("Urls", url.Replace("://*", "://0.0.0.0")),
        Tuple.Create("AppSettings__SecurityKey", settings.SecurityKey.ToString()),
      };
      void Add(string name, object value) { if (value != null) env.Add(Tuple.Create(name, value.ToString())); }
      Add("WTSettings__UserReportsDir", settings.UserReportsDirOverride?.Value);
      Add("WTSettings__UserDashboardsDir", settings.UserDashboardsDir?.Value);
      Add("WTSettings__PresettingDir", settings.PresettingDir?.Value);
      Add("WTSettings__PresettingToolListDir", settings.PresettingToolListDir?.Value);
      Add("AppSettings__Lang", settings.Lang);
      Add("AppSettings__Title", settings.CustomTitle?.Value);
      Add("AppSettings__WindowsLogin", settings.WindowsLogin?.Value);
      DatabaseSetting db = settings.Database;
      if (!string.IsNullOrEmpty(db.Server))
      {
        string auth = db.Auth is DbAuthSettings.SqlServerAuth sql ? $"User Id={sql.Item.User};Password={(sql.Item.Password == "" ? "" : AlwaysSecure.aesDecrypt("<DB_PASSWORD_ENCRYPTION_KEY>", sql.Item.Password))}" : "Integrated Security=true";
        string ConnectionString(string catalog) => $"Server={db.Server};Database={catalog};{auth};TrustServerCertificate=true";
        Add("ConnectionStrings__WTWeb", ConnectionString(db.Catalog));
        Add("ConnectionStrings__WTData", db.WTCatalog == null ? null : ConnectionString(db.WTCatalog.Value));
      }
      return env.ToArray();
    }

    /// <summary>
    /// Saves the settings, starts the server (IIS site, or the self-hosted server as a child
    /// process), waits for its health check and sends it the security key (SystemInit).
    /// </summary>
    public static async Task<Unit> StartServer(IComponentHook hook, Setting settings)
    {
      IGlobalStore store = hook.ServiceProvider.GetRequiredService<IGlobalStore>();
      SetStatus(store, ServerStatus.Starting, "Starting server");
      string url = settings.Http.ToUrl();
      FSharpResult<Unit, string> started;
      try
      {
        SaveSettings(settings);
        if (settings.Host is HostSetting.IISHost iis)
        {
          FSharpResult<Unit, IISUtils.IISSetupError> site = IISUtils.setMyWebsite(settings.Http.Schema, settings.Http.IP, settings.Http.Port, iis.Item.SiteName, iis.Item.Account, iis.Item.Password);
          started = site.IsOk ? FSharpResult<Unit, string>.NewOk(null) : FSharpResult<Unit, string>.NewError(site.ErrorValue.ToString());
        }
        else
        {
          SelfHostUtils.serverEnvironment = ServerEnvironment(settings, url);
          started = SelfHostUtils.startServer(((HostSetting.SelfHost)settings.Host).Item.AutoStart);
        }
      }
      catch (Exception ex)
      {
        started = FSharpResult<Unit, string>.NewError(ex.Message);
      }
      if (started.IsError)
      {
        SetStatus(store, ServerStatus.Stopped, started.ErrorValue);
        return null;
      }
      FSharpResult<Unit, string> health = FSharpResult<Unit, string>.NewError("Server did not answer");
      for (int i = 0; i < 60 && health.IsError; i++)
      {
        health = await ServerUtils.checkSystemInitStatus(url);
        if (health.IsError) await Task.Delay(1000);
      }
      if (health.IsError)
      {
        // The server that did not answer is ended, so the next start runs it with the new settings.
        if (settings.Host is HostSetting.SelfHost) SelfHostUtils.StopServerProcess(null);
        SetStatus(store, ServerStatus.Stopped, health.ErrorValue);
        return null;
      }
      FSharpResult<Unit, string> init = await ServerUtils.initSystemServer(url, settings.SecurityKey.ToString());
      SetStatus(store, ServerStatus.Running, init.IsOk ? "Server is running" : "System init failed: " + init.ErrorValue);
      return null;
    }

    /// <summary>Stops the IIS site or the self-hosted server.</summary>
    public static Task<Unit> StopServer(IComponentHook hook, Setting settings)
    {
      IGlobalStore store = hook.ServiceProvider.GetRequiredService<IGlobalStore>();
      SetStatus(store, ServerStatus.Stopping, "Stopping server");
      FSharpResult<Unit, string> stopped = settings.Host is HostSetting.IISHost iis
        ? IISUtils.stopIISHost(iis.Item.SiteName)
        : SelfHostUtils.stopServer();
      SetStatus(store, ServerStatus.Stopped, stopped.IsOk ? "Server is stopped" : stopped.ErrorValue);
      return Task.FromResult<Unit>(null);
    }
  }
}
