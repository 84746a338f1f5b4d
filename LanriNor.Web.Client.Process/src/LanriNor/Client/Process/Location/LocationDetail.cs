using Fun.Blazor;
using LanriNor.Share.Process;
using Microsoft.FSharp.Core;
using MudBlazor;
using ToolDuploColumns;

namespace LanriNor.Client.Process.Location
{
    /// <summary>
    /// The location editor (missing from the first commit; its hosts are in
    /// LocationDetailComponents): the form over a location, the dialog that loads, saves and
    /// deletes one, and the button that opens that dialog.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class LocationDetail
    {
        /// <summary>The form's fields, picture and places for the location the form holds.</summary>
        public static NodeRenderFragment Form(AdaptiveForm<LocationCuo, string> locationForm, [OptionalArgument] FSharpOption<bool> allowEdit) =>
            new NodeRenderFragment(new LocationDetailComponents.LocationDetailFormComponent(locationForm, allowEdit).Invoke);

        /// <summary>The dialog for location id (a new location under upLocationId when id is None or 0).</summary>
        public static NodeRenderFragment Dialog(FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<FSharpFunc<bool, Unit>> onSave, [OptionalArgument] FSharpOption<int> upLocationId, [OptionalArgument] FSharpOption<int> id, [OptionalArgument] FSharpOption<bool> allowEdit) =>
            new NodeRenderFragment(new LocationDetailComponents.LocationDetailHost(onClose, onSave, upLocationId, id, allowEdit).Invoke);

        public static NodeRenderFragment DialogBtn([OptionalArgument] FSharpOption<FSharpFunc<bool, Unit>> onSave, [OptionalArgument] FSharpOption<int> upLocationId, [OptionalArgument] FSharpOption<int> id, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> noIcon, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<bool> allowEdit, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color) =>
            new NodeRenderFragment(new LocationDetailComponents.DialogServiceHost(onSave, upLocationId, id, size, icon, noIcon, label, allowEdit, variant, color).Invoke);
    }
}
