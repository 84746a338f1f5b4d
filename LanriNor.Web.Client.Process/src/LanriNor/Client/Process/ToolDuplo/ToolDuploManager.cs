/*
 * Provides two factory methods for the tool duplo manager, each returning a NodeRenderFragment
 * that wraps the Invoke method of a renderer from ToolDuploColumns.ToolDuploFragments. Create
 * passes the target filters, selection callbacks and options to ToolDuploDiRenderer. DialogBtn
 * adds a close callback and button styling and passes everything to ToolDuploScopedRenderer.
 * Neither method does work beyond passing its arguments along, and any optional argument that is
 * left out arrives as null, which is F# None.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System;
namespace LanriNor.Client.Process.ToolDuplo;

[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public class ToolDuploManager
{
    /// <summary>
    /// toolNr and toolNrForCreating are separate tool numbers, and the three target parameters
    /// narrow the result to a location, location type or place. The selection callbacks receive the
    /// ToolDuplo, Place or Location that was chosen.
    /// </summary>
    public static NodeRenderFragment Create(
        [OptionalArgument] FSharpOption<int> toolNr,
        [OptionalArgument] FSharpOption<int> toolNrForCreating,
        [OptionalArgument] FSharpOption<int> targetLocationId,
        [OptionalArgument] FSharpOption<int> targetLocationTypeId,
        [OptionalArgument] FSharpOption<int> targetPlaceId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
        [OptionalArgument] FSharpOption<FSharpFunc<ToolDuplo, Unit>> onDuploSelected,
        [OptionalArgument] FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected,
        [OptionalArgument] FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected,
        [OptionalArgument] FSharpOption<bool> useSavedDataGrid,
        [OptionalArgument] FSharpOption<string> presettingFileForAutoRun
        )
    {
        var DIComponent = new ComponentWithChildBuilder<DIComponent<
            global::System.Tuple<IComponentHook, //To ensure that the component has an owner to get IJSRuntime
            ToolApi, //To create temporary tool
            ISnackbar//To show some information
            >>>();

        // ToolDuploDiRenderer receives the eleven arguments in exactly this declaration order, so
        // inserting a parameter means updating this call and that constructor together.
        return new NodeRenderFragment(new ToolDuploColumns.ToolDuploFragments.ToolDuploDiRenderer(
            toolNr,
            toolNrForCreating,
            targetLocationId,
            targetLocationTypeId,
            targetPlaceId,
            onTransformed,
            onDuploSelected,
            onPlaceSelected,
            onLocationSelected,
            useSavedDataGrid,
            presettingFileForAutoRun).Invoke);
    }
    /// <summary>
    /// Takes every option of Create except presettingFileForAutoRun, plus onClose and the MudBlazor
    /// button settings: label, variant, vertical, color, disabled, size, icon and iconOnly.
    /// </summary>
    public static NodeRenderFragment DialogBtn(
        [OptionalArgument] FSharpOption<int> toolNr,
        [OptionalArgument] FSharpOption<int> toolNrForCreating,
        [OptionalArgument] FSharpOption<int> targetLocationId,
        [OptionalArgument] FSharpOption<int> targetLocationTypeId,
        [OptionalArgument] FSharpOption<int> targetPlaceId,
        [OptionalArgument] FSharpOption<bool> useSavedDataGrid,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onClose,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
        [OptionalArgument] FSharpOption<FSharpFunc<ToolDuplo, Unit>> onDuploSelected,
        [OptionalArgument] FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected,
        [OptionalArgument] FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected,
        [OptionalArgument] FSharpOption<string> label,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<bool> vertical,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<bool> disabled,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<bool> iconOnly
        )
    {
        var DIComponent = new ComponentWithChildBuilder<DIComponent<
            IComponentHook //To ensure that the component has an owner to get IJSRuntime
            >>();

        // In this call useSavedDataGrid comes before the callbacks, whereas Create passes it after
        // them. The order here follows ToolDuploScopedRenderer's constructor and must stay in line
        // with it.
        return new NodeRenderFragment(new ToolDuploColumns.ToolDuploFragments.ToolDuploScopedRenderer(
            toolNr,
            toolNrForCreating,
            targetLocationId,
            targetLocationTypeId,
            targetPlaceId,
            useSavedDataGrid,
            onClose,
            onTransformed,
            onDuploSelected,
            onPlaceSelected,
            onLocationSelected,
            label,
            variant,
            vertical,
            color,
            disabled,
            size,
            icon,
            iconOnly).Invoke);
    }
}
