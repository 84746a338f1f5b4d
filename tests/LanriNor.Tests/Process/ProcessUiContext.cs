using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Process;

/// <summary>
/// Renders the process part's components that take their data as arguments (no server call) with
/// the MudBlazor and Fun.Blazor services.
/// </summary>
public abstract class ProcessUiContext : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   protected ProcessUiContext()
   {
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
   }
}
