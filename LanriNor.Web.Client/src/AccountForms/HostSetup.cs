/*
 * Static slots for a WebAssembly host builder, its service collection and an integer revision
 * counter, each hidden from the debugger's variable windows.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace AccountForms;

internal static class HostSetup
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static WebAssemblyHostBuilder HostBuilder;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static IServiceCollection Services;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int ServiceRevision;
}
