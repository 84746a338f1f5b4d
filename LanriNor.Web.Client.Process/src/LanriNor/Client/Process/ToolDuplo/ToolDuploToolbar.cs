using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using MudBlazor;
using LanriNor.Client.Components;
using System;
using System.Linq;
namespace LanriNor.Client.Process.ToolDuplo;

/// <summary>
/// Factories for the tool duplo toolbar and for its batch placement dialog.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public class ToolDuploToolbar
{
    /// <summary>
    /// Opens a dialog that places items in batch into the given location; onClose is required so
    /// the caller can dismiss it.
    /// </summary>
    public static NodeRenderFragment CreatePlaceInBatchDialog(int locationId, FSharpFunc<Unit, Unit> onClose)
    {
        // The database API is injected because the batch dialog reads and writes placement data.
        var DIComponent = new ComponentWithChildBuilder<DIComponent<
            Tuple<IComponentHook, //To ensure that the component has an owner to get IJSRuntime
            ProcessApi//To get data from database
            >>>();

        return new NodeRenderFragment(new ToolDuploColumns.DuploRenderHelpers.DiComponentFragment(
            locationId, onClose).Invoke);
    }
    /// <summary>
    /// When toolNrForCreating is omitted, the toolbar is built without a preset tool number.
    /// </summary>
    public static NodeRenderFragment Create(
        [OptionalArgument] FSharpOption< int> toolNrForCreating)
    {
        var DIComponent = new ComponentWithChildBuilder<DIComponent<
            global::System.Tuple<IComponentHook, //To ensure that the component has an owner to get IJSRuntime
            IShareStore//To share parameter
            >>>();

        return new NodeRenderFragment(new ToolDuploColumns.DuploRenderHelpers.ToolbarComponentFragment(
            toolNrForCreating).Invoke);
    }
}
