/*
 * Renders an icon button that opens a transfer dialog for one tool record.
 * IconButtonComponentBuilder stores the caller's options and, when run against a render tree
 * builder, opens a DIComponent keyed with a fresh GUID. It passes that component an IconButtonHook
 * carrying the same option values as its RenderFn. When the hook runs, it builds an
 * OpenTransferDialogAction from the dialog options and the component hook, fills in defaults, and
 * delegates to IconButton.Create. The builder returns the next free sequence index so the caller
 * can keep numbering its render tree.
 */
namespace ToolDuploColumns {
  internal static partial class ColumnFragments2 {
    internal sealed partial class IconButtonHook : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.IComponentHook, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>> {
      public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.IComponentHook hook) {
        // The action gets the dialog-related options plus the hook and is passed as the first
        // argument of IconButton.Create; the display options are not part of it.
        var onMounted = new OpenTransferDialogAction(toolDuploId, onClose, selectedLocationId, locationPlacePickOnly, onPlaceSelected, dialogTitle, hook);
            var label_1 = label;
            var variant_1 = variant;
            var color_1 = color;
            // Always Some: the caller's icon if set, otherwise the built-in SVG path markup, so
            // IconButton.Create never receives None for the icon.
            var icon_1 = global::Microsoft.FSharp.Core.FSharpOption<string>.Some(global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(this.icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 18v-2H8V4h2L7 1 4 4h2v2H2v2h4v8c0 1.1.9 2 2 2h8v2h-2l3 3 3-3h-2v-2h4zM10 8h6v6h2V8c0-1.1-.9-2-2-2h-6v2z\"/>"));
            var size_1 = size;
            var vertical_1 = vertical;
            // A non-positive id forces the button disabled whatever the caller set; for example,
            // id 0 or -3 gives true, id 5 with disabled None gives false, and id 5 with Some true
            // gives true.
            var disabled_1 = toolDuploId > 0 ? global::Microsoft.FSharp.Core.Operators.DefaultArg<bool>(disabled, false) : true;
            // The fragment is built synchronously and wrapped in an already completed task;
            // iconOnly is forwarded unchanged and the ninth argument is left at its default, which
            // is None.
            return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(global::LanriNor.Client.Share.BasicControls.IconButton.Create(onMounted, label_1, variant_1, color_1, icon_1, size_1, vertical_1, global::Microsoft.FSharp.Core.FSharpOption<bool>.Some(disabled_1), default, iconOnly));
      }
    }

    /// <summary>
    /// Holds every option for one button so Invoke can write the component into the render tree
    /// later.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class IconButtonComponentBuilder {
      /// <summary>
      /// The only option that is not wrapped in an FSharpOption; IconButtonHook uses it to decide
      /// whether the button is enabled.
      /// </summary>
      public int toolDuploId;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onClose;
      public global::Microsoft.FSharp.Core.FSharpOption<int> selectedLocationId;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> locationPlacePickOnly;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Microsoft.FSharp.Core.FSharpOption<string> dialogTitle;
      public global::Microsoft.FSharp.Core.FSharpOption<string> icon;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> iconOnly;
      public global::Microsoft.FSharp.Core.FSharpOption<string> label;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> vertical;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color> color;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> disabled;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size;

      public IconButtonComponentBuilder(int toolDuploId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onClose, global::Microsoft.FSharp.Core.FSharpOption<int> selectedLocationId, global::Microsoft.FSharp.Core.FSharpOption<bool> locationPlacePickOnly, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Microsoft.FSharp.Core.FSharpOption<string> dialogTitle, global::Microsoft.FSharp.Core.FSharpOption<string> icon, global::Microsoft.FSharp.Core.FSharpOption<bool> iconOnly, global::Microsoft.FSharp.Core.FSharpOption<string> label, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant, global::Microsoft.FSharp.Core.FSharpOption<bool> vertical, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color> color, global::Microsoft.FSharp.Core.FSharpOption<bool> disabled, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size) {
        this.toolDuploId = toolDuploId;
        this.onClose = onClose;
        this.selectedLocationId = selectedLocationId;
        this.locationPlacePickOnly = locationPlacePickOnly;
        this.onPlaceSelected = onPlaceSelected;
        this.dialogTitle = dialogTitle;
        this.icon = icon;
        this.iconOnly = iconOnly;
        this.label = label;
        this.variant = variant;
        this.vertical = vertical;
        this.color = color;
        this.disabled = disabled;
        this.size = size;
      }

      /// <summary>
      /// Returns the next free sequence number. For example, with index 10 the component opens at
      /// 10 and the key fragment starts at 11. RenderFn goes at whatever index the key fragment
      /// returns, say 12, and IsStatic at 13, so 14 is returned.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IComponentHook>>(index);
        var index_1 = index + 1;
        // The key string contains a new GUID on each call, so no two renders pass the same key
        // value.
        var a_ = new global::Fun.Blazor.AttrRenderFragment(new KeySetter("DIComponent-" + global::System.Guid.NewGuid().ToString()).Invoke);
        var index_2 = a_.Invoke(comp, builder, index_1);
        // A new hook is created on every render, holding the builder's current option values.
        builder.AddAttribute(index_2, "RenderFn", new IconButtonHook(toolDuploId, onClose, selectedLocationId, locationPlacePickOnly, onPlaceSelected, dialogTitle, icon, iconOnly, label, variant, vertical, color, disabled, size));
        var index_3 = index_2 + 1;
        builder.AddAttribute(index_3, "IsStatic", false);
        var index_4 = index_3 + 1;
        builder.CloseComponent();
        return index_4;
      }
    }
  }
}
