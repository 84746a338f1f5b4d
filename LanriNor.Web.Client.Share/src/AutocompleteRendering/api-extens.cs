/*
 * Sets up one shared JSON serializer configuration and small holder classes that capture an
 * optional value for MudBlazor snackbars. Each holder's Invoke either writes a display duration
 * into the snackbar options or renders the captured message fragment into a render tree.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;

#nullable enable
namespace AutocompleteRendering
{
  internal static class JsonDefaults
  {
    internal static readonly JsonSerializerOptions JsonOptions;

    internal static int Counter;

    static JsonDefaults()
    {
      // Runs once, before first use; starts from the web defaults (camelCase names,
      // case-insensitive reading) and stores whatever setJsonOptions returns.
      JsonOptions = AppHttpClientExtensions.setJsonOptions(new JsonSerializerOptions(JsonSerializerDefaults.Web));
    }
  }

  internal static class SnackbarConfigurators
  {
    internal sealed class SnackbarOptionsLongDuration
    {
      public FSharpOption<int> duration;

      public SnackbarOptionsLongDuration(FSharpOption<int> duration)
      {
        this.duration = duration;
      }

      internal void Invoke(SnackbarOptions options)
      {
        // The duration is in milliseconds: None gives 20000, and Some 8000 gives 8000.
        options.VisibleStateDuration = Operators.DefaultArg(duration, 20000);
      }
    }

    internal sealed class SnackbarMessageContent
    {
      public NodeRenderFragment msg;

      public FSharpOption<IComponent> comp;

      public SnackbarMessageContent(NodeRenderFragment msg, FSharpOption<IComponent> comp)
      {
        this.msg = msg;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // When comp is None, the fragment gets null as its component instead of failing.
        msg.Invoke(Operators.DefaultArg<IComponent>(comp, null!), tb, 0);
      }
    }

    internal sealed class SnackbarOptionsDefaultDuration
    {
      public FSharpOption<int> duration;

      public SnackbarOptionsDefaultDuration(FSharpOption<int> duration)
      {
        this.duration = duration;
      }

      internal void Invoke(SnackbarOptions options)
      {
        options.VisibleStateDuration = Operators.DefaultArg(duration, 20000);
      }
    }

    internal sealed class SnackbarOptionsShortDuration
    {
      public FSharpOption<int> duration;

      public SnackbarOptionsShortDuration(FSharpOption<int> duration)
      {
        this.duration = duration;
      }

      internal void Invoke(SnackbarOptions options)
      {
        // The short variant falls back to 5000 ms, a quarter of the 20000 used by the other two.
        options.VisibleStateDuration = Operators.DefaultArg(duration, 5000);
      }
    }
  }
}
