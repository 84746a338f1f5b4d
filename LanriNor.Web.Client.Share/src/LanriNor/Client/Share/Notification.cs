/*
 * Wraps an injected MudBlazor ISnackbar to post error and info messages. Each call passes its
 * optional duration to an options configurator chosen by message kind.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;

namespace LanriNor.Client.Share;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class Notification(ISnackbar snackbar)
{
    internal ISnackbar snackbar = snackbar;

    /// <summary>
    /// String errors use the long-duration configurator and info messages use the short one. The
    /// duration argument, None by default, is handed to the configurator as is.
    /// </summary>
    public void DisplayError(string msg, [OptionalArgument] FSharpOption<int> duration = null)
    {
        snackbar.Add(msg, Severity.Error, new Action<SnackbarOptions>(new AutocompleteRendering.SnackbarConfigurators.SnackbarOptionsLongDuration(duration).Invoke), "");
    }

    /// <summary>
    /// This overload posts with Severity.Error and the default-duration configurator. The null
    /// component is F# None.
    /// </summary>
    public void DisplayError(NodeRenderFragment msg, [OptionalArgument] FSharpOption<int> duration = null)
    {
        FSharpOption<IComponent> component = null;
        snackbar.Add(
            new RenderFragment(new AutocompleteRendering.SnackbarConfigurators.SnackbarMessageContent(msg, component).Invoke),
            Severity.Error,
            new Action<SnackbarOptions>(new AutocompleteRendering.SnackbarConfigurators.SnackbarOptionsDefaultDuration(duration).Invoke),
            "");
    }

    public void DisplayInfo(string msg, [OptionalArgument] FSharpOption<int> duration = null)
    {
        // Posted with Severity.Info, unlike both DisplayError overloads.
        snackbar.Add(msg, Severity.Info, new Action<SnackbarOptions>(new AutocompleteRendering.SnackbarConfigurators.SnackbarOptionsShortDuration(duration).Invoke), "");
    }
}
