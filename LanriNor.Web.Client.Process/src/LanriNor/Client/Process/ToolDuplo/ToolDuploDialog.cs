/*
 * Exposes two entry points that return a renderable node for the tool duplo dialog. Create opens
 * the dialog directly, and Btn renders a button styled by the MudBlazor options it receives. Both
 * methods only package their arguments into a renderer object from
 * ToolDuploColumns.BlazorDslHelpers and wrap that object's Invoke in a NodeRenderFragment, so all
 * the rendering work is done by those renderers.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using static LanriNor.Client.Share.Table;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System;
using System.Linq;
namespace LanriNor.Client.Process.ToolDuplo;

[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public class ToolDuploDialog
{
    /// <summary>
    /// Only onClose is required. The optional arguments can be left out by F# callers and then
    /// arrive as null, which is F# None.
    /// </summary>
    public static NodeRenderFragment Create(
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onSaved, 
        [OptionalArgument] FSharpOption<int> toolNr, 
        [OptionalArgument] FSharpOption<int> toolDuploId, 
        [OptionalArgument] FSharpOption<int> targetPlaceId, 
        [OptionalArgument] FSharpOption<int> targetLocationId, 
        [OptionalArgument] FSharpOption<string> titlePostfix)
    {
        var DIComponent = new ComponentWithChildBuilder<DIComponent<Tuple<
            IComponentHook,             //To ensure that the component has an owner to get IJSRuntime
            IShareStore,                //To share parameter
            IToolComponent,             //To get common data
            ProcessApi                //To get data from database
        >>>();

        // Arguments are passed by position to DialogComponentRenderer, so any change to this list
        // must keep the same order as that constructor.
        return new NodeRenderFragment(new global::ToolDuploColumns.BlazorDslHelpers.DialogComponentRenderer(
            onClose,
            onSaved,
            toolNr,
            toolDuploId,
            targetPlaceId,
            targetLocationId,
            titlePostfix).Invoke);
    }
    /// <summary>
    /// Unlike Create, onClose is optional here, and both callbacks come after toolNr and
    /// toolDuploId.
    /// </summary>
    public static NodeRenderFragment Btn(
        [OptionalArgument] FSharpOption<int> toolNr,
        [OptionalArgument] FSharpOption<int> toolDuploId,
        [OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onSaved,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onClose,
        [OptionalArgument] FSharpOption<int> targetPlaceId, 
        [OptionalArgument] FSharpOption<int> targetLocationId,
        [OptionalArgument] FSharpOption<string> titlePostfix,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<bool> noIcon,
        [OptionalArgument] FSharpOption<string> label,
        [OptionalArgument] FSharpOption<global::MudBlazor.Variant> variant,
        [OptionalArgument] FSharpOption<bool> vertical,
        [OptionalArgument] FSharpOption<global::MudBlazor.Color> color,
        [OptionalArgument] FSharpOption<bool> disabled,
        [OptionalArgument] FSharpOption<global::MudBlazor.Size> size        
        ) {        
        var DIComponent = new ComponentWithChildBuilder<DIComponent<
            IComponentHook//To ensure that the component has an owner to get IJSRuntime
            >>();

        // ToolButtonComponent takes onSaved before onClose, which is the reverse of
        // DialogComponentRenderer's order. Keep each call in line with its own constructor when
        // adding parameters.
        return new NodeRenderFragment(new global::ToolDuploColumns.BlazorDslHelpers.ToolButtonComponent(
            toolNr,
            toolDuploId,
            onSaved,
            onClose,
            targetPlaceId, 
            targetLocationId,
            titlePostfix,
            icon,
            noIcon,
            label,
            variant,
            vertical,
            color,
            disabled,
            size).Invoke);
    }
}
