namespace LanriNor.Client.Components;

using System;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using MudBlazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using RenderFragments;

/// <summary>
/// Component for selecting job steps from a list of available job steps.
/// </summary>
[Serializable]
public class JobStepSelector
{
    /// <summary>
    /// Creates a job step selector component with the specified configuration.
    /// </summary>
    /// <param name="ids">Adaptive list of selected job step ids</param>
    /// <param name="onSelect">Callback function called when the job step selection changes</param>
    /// <param name="variant">Optional variant style for the button</param>
    /// <returns>A Blazor component for job step selection</returns>
    public static NodeRenderFragment Create(
        IAdaptiveValue<FSharpList<int>> ids,
        FSharpFunc<FSharpList<int>, Unit> onSelect,
        [OptionalArgument] FSharpOption<Variant> variant = null)
    {
        // Selection state lives in the caller: the selector reads ids adaptively and reports
        // changes only through onSelect, so ids must be updated from that callback for the picker
        // to reflect a new choice.
        return new NodeRenderFragment(new FilterFragments.DiSelectRenderer(ids, onSelect, variant).Invoke);
    }
}
