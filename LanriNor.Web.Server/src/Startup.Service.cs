/*
 * Startup helpers: process lookup and kill utilities shaped as F# results and functions, plus one
 * configurer class per hosting feature (IIS, HTTP.sys, JSON, MVC input formatters, OData, response
 * compression, SignalR, MediatR, Swagger UI). getProcesses yields an F# Result, and
 * ProcessSequenceIterator built with KillProcessAction.Instance can be applied to its Ok list to
 * kill each match. Each configurer exposes a single static Invoke that mutates the options object
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.AspNetCore.Server.HttpSys;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Server;

public static class Startup
{
    /// <summary>
    /// Binds the Win32 ShowWindow function; nCmdShow is a Win32 show-window command value.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern bool ShowWindow(nint hWnd, int nCmdShow);

    /// <summary>
    /// Keeps processes named name whose main executable path contains dir, an ordinal
    /// case-sensitive test; e.g. dir "C:\app" matches "C:\app\bin\x.exe".
    /// </summary>
    public static FSharpResult<IEnumerable<Process>, string> getProcesses(string name, string dir)
    {
        try
        {
            // Enumerating MainModule can throw for processes this account may not inspect; the
            // sequence is materialized here so that exception surfaces inside this try.
            var ps = Process.GetProcessesByName(name).Where(x => x.MainModule != null && x.MainModule.FileName.Contains(dir)).ToList();
            // No match gives Ok with an empty list.
            return ps is null ? FSharpResult<IEnumerable<Process>, string>.NewError("Not Found") : FSharpResult<IEnumerable<Process>, string>.NewOk(ps);
        }
        catch (Exception ex)
        {
            // Failures raised while building or filtering the query land here.
            return FSharpResult<IEnumerable<Process>, string>.NewError(ex.ToString());
        }
    }

    public static void killProcess(Process ps)
    {
        // Logged before the attempt, so the name is recorded even when Kill fails.
        Serilog.Log.Logger.Information("Kill process: {name}", ps.ProcessName);

        try
        {
            // Any exception is logged as a warning and swallowed, so one failure does not stop the
            // caller.
            ps.Kill();
        }
        catch (Exception ex)
        {
            Serilog.Log.Logger.Warning(ex, "Kill process failed: {name}", ps.ProcessName);
        }
    }

    internal sealed class KillProcessAction : FSharpFunc<Process, Unit>
    {
        /// <summary>
        /// Stateless, so one shared instance serves as the per-item action.
        /// </summary>
        internal static readonly KillProcessAction Instance = new KillProcessAction();

        internal KillProcessAction()
        {
        }

        public override Unit Invoke(Process ps)
        {
            killProcess(ps);
            // F# represents unit as null.
            return null;
        }
    }

    internal sealed class ProcessSequenceIterator : FSharpFunc<IEnumerable<Process>, Unit>
    {
        public FSharpFunc<Process, Unit> action;

        internal ProcessSequenceIterator(FSharpFunc<Process, Unit> action)
        {
            this.action = action;
        }

        public override Unit Invoke(IEnumerable<Process> source)
        {
            // Runs action on each process in order; an exception from action ends the iteration.
            SeqModule.Iterate(action, source);
            return null;
        }
    }

    internal static class IisServerConfigurer
    {
        internal static void Invoke(IISServerOptions options)
        {
            // Permits synchronous body reads and writes under IIS; without it such calls throw.
            options.AllowSynchronousIO = true;
        }
    }

    internal static class HttpSysConfigurer
    {
        internal static void Invoke(HttpSysOptions options)
        {
            // NTLM and Negotiate are offered, yet requests without credentials are still admitted,
            // so endpoints must demand authentication themselves.
            options.Authentication.Schemes = AuthenticationSchemes.NTLM | AuthenticationSchemes.Negotiate;
            options.Authentication.AllowAnonymous = true;
            options.AllowSynchronousIO = true;
        }
    }

    internal static class JsonOptionsConfigurer
    {
        internal static void Invoke(Microsoft.AspNetCore.Mvc.JsonOptions options)
        {
            // Controllers use the same JSON serializer settings as the shared HTTP client code.
            AppHttpClientExtensions.setJsonOptions(options.JsonSerializerOptions);
        }
    }

    internal static class MvcInputFormatterConfigurer
    {
        internal static void Invoke(Microsoft.AspNetCore.Mvc.MvcOptions options)
        {
            // Appended after the default formatters, so those are consulted first for content
            // types they accept.
            options.InputFormatters.Add(new BinaryInputFormatter());
            options.InputFormatters.Add(new PlainTextInputFormatter());
        }
    }

    internal static class ODataConfigurer
    {
        internal static void Invoke(ODataOptions options)
        {
            options.EnableQueryFeatures();
        }
    }

    internal static class ResponseCompressionConfigurer
    {
        internal static void Invoke(ResponseCompressionOptions c)
        {
            // Replaces the default MIME list rather than adding to it.
            c.MimeTypes =
                new[]
                {
                    "text/*",
                    "font/*",
                    "image/*",
                    "application/*",
                };
        }
    }

    internal static class SignalRHubConfigurer
    {
        internal static void Invoke(HubOptions options)
        {
            // 10 * 1024 * 1024 = 10,485,760 bytes per incoming hub message.
            options.MaximumReceiveMessageSize = 10 * 1024 * 1024;
        }
    }

    internal static class MediatRConfigurer
    {
        internal static void Invoke(MediatRServiceConfiguration options)
        {
            // One handler instance per DI scope, which in ASP.NET Core means per request.
            options.Lifetime = ServiceLifetime.Scoped;
            // Handlers are found by scanning the assembly that contains this code.
            options.RegisterServicesFromAssembly(Assembly.GetExecutingAssembly());
        }
    }

    internal static class SwaggerUIConfigurer
    {
        internal static void Invoke(Swashbuckle.AspNetCore.SwaggerUI.SwaggerUIOptions options)
        {
            // Swagger UI opens with every operation list collapsed.
            options.DocExpansion(Swashbuckle.AspNetCore.SwaggerUI.DocExpansion.None);
            options.DocumentTitle = "LanriNor.Web" + " APIs";
        }
    }
}
