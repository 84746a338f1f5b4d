/*
 * Holds a set of optional table settings and turns them into one Fun.Blazor dependency-injected
 * component in a Blazor render tree. The constructor stores each setting unchanged. Invoke opens a
 * DIComponent resolving a component hook, a shared store and an IToolComponent, and keys it as the
 * duplo table. It then passes all eight stored settings to a DuploTableRenderer given as the
 * RenderFn parameter. It also sets IsStatic and closes the component, returning the next free
 * sequence number for the caller.
 */
using System;
namespace ToolDuploColumns {
    internal static partial class ColumnFragments {
        internal sealed partial class DuploTableOptions {
            /// <summary>
            /// Every parameter is an F# option, so None stays a valid value for each setting and is
            /// stored as is, with no checks or defaults applied here.
            /// </summary>
            public DuploTableOptions(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Share.Table.DataGridState<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter>, global::LanriNor.Client.Share.Table.DataGridState<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter>>> setInitState, global::Microsoft.FSharp.Core.FSharpOption<int> targetPlaceId, global::Microsoft.FSharp.Core.FSharpOption<int> targetLocationId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onTransformed, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo, global::Microsoft.FSharp.Core.Unit>> onDuploSelected, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.Place, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.Location, global::Microsoft.FSharp.Core.Unit>> onLocationSelected, global::Microsoft.FSharp.Core.FSharpOption<bool> useSavedDataGrid) {
                this.setInitState = setInitState;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.onTransformed = onTransformed;
                this.onDuploSelected = onDuploSelected;
                this.onPlaceSelected = onPlaceSelected;
                this.onLocationSelected = onLocationSelected;
                this.useSavedDataGrid = useSavedDataGrid;
            }

            /// <summary>
            /// Uses three consecutive render-tree sequence numbers starting at index. For example,
            /// index 5 puts the component at 5, RenderFn at 6 and IsStatic at 7, and returns 8.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<global::Fun.Blazor.DIComponent<Tuple<global::Fun.Blazor.IComponentHook, global::Fun.Blazor.IShareStore, global::LanriNor.Client.Components.IToolComponent>>>(index);
                // A fixed key lets Blazor match this component across re-renders rather than
                // rebuilding it when sibling order changes; two tables emitted under the same
                // parent would collide on it.
                builder.SetKey("toolduplos-table");
                string attributeName = "RenderFn";
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Share.Table.DataGridState<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter>, global::LanriNor.Client.Share.Table.DataGridState<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter>>> initState = this.setInitState;
                global::Microsoft.FSharp.Core.FSharpOption<int> placeId = this.targetPlaceId;
                global::Microsoft.FSharp.Core.FSharpOption<int> locationId = this.targetLocationId;
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> transformed = this.onTransformed;
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo, global::Microsoft.FSharp.Core.Unit>> duploSelected = this.onDuploSelected;
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.Place, global::Microsoft.FSharp.Core.Unit>> placeSelected = this.onPlaceSelected;
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.Location, global::Microsoft.FSharp.Core.Unit>> locationSelected = this.onLocationSelected;
                // The renderer receives the settings in the same order as the constructor, with
                // useSavedDataGrid last. Swapping arguments of identical option types would
                // compile but mix up the callbacks or ids.
                builder.AddAttribute(index + 1, attributeName, new global::ToolDuploColumns.ColumnFragments.DuploTableRenderer(initState, placeId, locationId, transformed, duploSelected, placeSelected, locationSelected, this.useSavedDataGrid));
                // The value is the constant true on every render; it is not taken from any
                // setting.
                builder.AddAttribute(index + 1 + 1, "IsStatic", true);
                builder.CloseComponent();
                // Must stay equal to one past the last sequence number used above, or the caller's
                // next frame would reuse a number.
                return index + 3;
            }
        }
    }
}
