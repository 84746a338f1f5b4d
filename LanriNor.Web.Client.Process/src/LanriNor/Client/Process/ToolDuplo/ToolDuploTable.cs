/*
 * Creates the tool duplo table as a NodeRenderFragment built from the Invoke method of
 * ToolDuploColumns.ColumnFragments.DuploTableOptions. The optional filters, selection callbacks
 * and grid settings are passed through unchanged, and any that are left out arrive as null, which
 * is F# None.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using MudBlazor.Extensions;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using static LanriNor.Client.Share.Table;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System;
namespace LanriNor.Client.Process.ToolDuplo;

[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public class ToolDuploTable
{
    /// <summary>
    /// setInitState is a function that maps one DataGridState of ToolDuploFilter to another, which
    /// lets a caller adjust the table's starting grid state.
    /// </summary>
    public static NodeRenderFragment Create(
        [OptionalArgument] FSharpOption<FSharpFunc<DataGridState<ToolDuploFilter>, DataGridState<ToolDuploFilter>>> setInitState,
        [OptionalArgument] FSharpOption<int> targetPlaceId, 
        [OptionalArgument] FSharpOption<int> targetLocationId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
        [OptionalArgument] FSharpOption<FSharpFunc<ToolDuplo, Unit>> onDuploSelected,
        [OptionalArgument] FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected,
        [OptionalArgument] FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected,
        [OptionalArgument] FSharpOption<bool> useSavedDataGrid)
    {
        var DIComponent = new ComponentWithChildBuilder<DIComponent<
            Tuple<IComponentHook, //To ensure that the component has an owner to get IJSRuntime
            IShareStore,//To share parameter
            IToolComponent//To get common data
            >>>();

        // The arguments go to DuploTableOptions by position in declaration order, so this list
        // must keep the same order as that constructor.
        return new NodeRenderFragment(new global::ToolDuploColumns.ColumnFragments.DuploTableOptions(
            setInitState,
            targetPlaceId, targetLocationId,
            onTransformed, onDuploSelected,
            onPlaceSelected, onLocationSelected,
            useSavedDataGrid).Invoke);
    }
}
