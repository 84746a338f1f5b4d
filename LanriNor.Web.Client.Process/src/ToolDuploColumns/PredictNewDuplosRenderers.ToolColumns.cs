/*
 * Builds the pieces of a MudBlazor data grid over PredictedFactoryNewDuploBundle rows as
 * Fun.Blazor attribute and node fragments, each an object whose fields hold captured values and
 * whose Invoke method is wrapped in a delegate. Attribute fragments chain: each first calls the
 * inner render delegate it holds, then writes its own attribute at the sequence number that call
 * returned, and hands back the next free number. Column builders open a component, run such a
 * chain, add their own attributes and close it. The API clients, i18n and three ChangeableValue
 * cells are passed by reference into every per-row context, so all cells and the reload closure
 * share one grid state.
 */
using System;

namespace ToolDuploColumns
{
    internal static partial class PredictNewDuplosRenderers
    {
        internal sealed partial class FilterModeFragment
        {
            public FilterModeFragment(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            /// <summary>
            /// Runs the wrapped fragment first so its attributes get the lower sequence numbers,
            /// then sets FilterMode to ColumnFilterRow at the number it returned; e.g. if the inner
            /// fragment is given 3 and writes one attribute, it returns 4, FilterMode goes at 4 and
            /// 5 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var nextIndex = render(comp, builder, index);
                builder.AddAttribute(nextIndex, "FilterMode", (object)global::MudBlazor.DataGridFilterMode.ColumnFilterRow);
                return nextIndex + 1;
            }
        }
        [Serializable]
        internal sealed class ReorderableColumnsFragment
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public ReorderableColumnsFragment(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            /// <summary>
            /// Same chaining as the filter-mode fragment: ColumnsPanelReordering = true goes after
            /// the wrapped attributes and one past it is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var nextIndex = render(comp, builder, index);
                builder.AddAttribute(nextIndex, "ColumnsPanelReordering", true);
                return nextIndex + 1;
            }
        }
        [Serializable]
        internal sealed class ColumnResizeModeFragment
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public ColumnResizeModeFragment(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            /// <summary>
            /// Appends ColumnResizeMode = ResizeMode.Container after the wrapped attributes; the
            /// returned number is where the next fragment in the chain must write.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var nextIndex = render(comp, builder, index);
                builder.AddAttribute(nextIndex, "ColumnResizeMode", (object)global::MudBlazor.ResizeMode.Container);
                return nextIndex + 1;
            }
        }
        /// <summary>
        /// Innermost link of the dynamic column's attribute chain: it wraps no other fragment, so
        /// it writes straight from the index it is given and the outer links build on its return
        /// value.
        /// </summary>
        [Serializable]
        internal sealed class ToolImageColumnFragment
        {
            /// <summary>
            /// Boxed as is, so a null here yields a null attribute value and false or true yields
            /// the boxed bool.
            /// </summary>
            public bool? hideable;
            public ToolImageColumnFragment(bool? hideable)
            {
                this.hideable = hideable;
            }
            /// <summary>
            /// Writes Field = "ToolImage" and then Hideable, consuming two sequence numbers, so
            /// given index 1 it writes at 1 and 2 and returns 3.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Field", (object)"ToolImage");
                var nextIndex = index + 1;
                builder.AddAttribute(nextIndex, "Hideable", (object)hideable);
                return nextIndex + 1;
            }
        }
        /// <summary>
        /// Adds Filterable after the wrapped attributes; in the dynamic column it wraps the
        /// tool-image fragment and is itself wrapped by the sortable fragment.
        /// </summary>
        [Serializable]
        internal sealed class FilterableFragment
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public bool? filterable;
            public FilterableFragment(global::Fun.Blazor.AttrRenderFragment render, bool? filterable)
            {
                this.render = render;
                this.filterable = filterable;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var nextIndex = render(comp, builder, index);
                builder.AddAttribute(nextIndex, "Filterable", (object)filterable);
                return nextIndex + 1;
            }
        }
        /// <summary>
        /// Outermost link of the dynamic column's chain, so Sortable is the last chain attribute
        /// before CellTemplate.
        /// </summary>
        [Serializable]
        internal sealed class SortableFragment
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public bool? sortable;
            public SortableFragment(global::Fun.Blazor.AttrRenderFragment render, bool? sortable)
            {
                this.render = render;
                this.sortable = sortable;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var nextIndex = render(comp, builder, index);
                builder.AddAttribute(nextIndex, "Sortable", (object)sortable);
                return nextIndex + 1;
            }
        }
        /// <summary>
        /// Pairs a system component with one bundle row; only these two values are held.
        /// </summary>
        [Serializable]
        internal sealed class CoreRowContext
        {
            public global::LanriNor.Client.Components.ISystemComponent coreComp;
            public global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle row;
            public CoreRowContext(global::LanriNor.Client.Components.ISystemComponent coreComp, global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle row)
            {
                this.coreComp = coreComp;
                this.row = row;
            }
        }
        /// <summary>
        /// An F# unit -&gt; unit function value carrying the two API clients and the three shared
        /// cells, so a caller can start a reload with nothing but a unit argument.
        /// </summary>
        [Serializable]
        internal sealed class LoadBundlesClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            public global::LanriNor.Client.Components.ProcessApi processApi;
            public global::LanriNor.Client.Components.ToolApi toolApi;
            /// <summary>
            /// An adaptive cell: values set on it are seen by every holder of the same reference,
            /// which includes each row context built from it.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime;
            public global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
            internal LoadBundlesClosure(global::LanriNor.Client.Components.ProcessApi processApi, global::LanriNor.Client.Components.ToolApi toolApi, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime, global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation)
            {
                this.processApi = processApi;
                this.toolApi = toolApi;
                this.bundles = bundles;
                this.targetTime = targetTime;
                this.rootLocation = rootLocation;
            }
            /// <summary>
            /// Passes the captured state and the unit argument to ReloadBundles; the result is kept
            /// only in a local and is not awaited or returned, and returning null is how the F#
            /// unit value is represented.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit x)
            {
                var reloadTask = ReloadBundles(processApi, toolApi, bundles, targetTime, rootLocation, x);
                return null;
            }
        }
        [Serializable]
        internal sealed partial class BundleRowContext
        {
            /// <summary>
            /// Everything one grid cell needs for its bundle row: the API clients, the core
            /// component, translations, the shared bundles, targetTime and rootLocation cells, and
            /// the row itself. CellTemplateFactory creates one per cell and uses its Invoke as the
            /// node fragment; the ChangeableValue references are the factory's own, so updates made
            /// through any row reach the whole grid.
            /// </summary>
            public global::LanriNor.Client.Components.ProcessApi processApi;
            public global::LanriNor.Client.Components.ToolApi toolApi;
            public global::LanriNor.Client.Components.ISystemComponent coreComp;
            public global::Fun.Blazor.I18n.I18n i18n;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime;
            public global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
            public global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle row;
            public BundleRowContext(global::LanriNor.Client.Components.ProcessApi processApi, global::LanriNor.Client.Components.ToolApi toolApi, global::LanriNor.Client.Components.ISystemComponent coreComp, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime, global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation, global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle row)
            {
                this.processApi = processApi;
                this.toolApi = toolApi;
                this.coreComp = coreComp;
                this.i18n = i18n;
                this.bundles = bundles;
                this.targetTime = targetTime;
                this.rootLocation = rootLocation;
                this.row = row;
            }
        }
        /// <summary>
        /// Adapts a Fun.Blazor node fragment to a plain Blazor RenderFragment by supplying the
        /// component and a starting sequence number.
        /// </summary>
        [Serializable]
        internal sealed class NodeRenderer
        {
            public global::Fun.Blazor.NodeRenderFragment render;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
            public NodeRenderer(global::Fun.Blazor.NodeRenderFragment render, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg unwraps the option, passing null when it is None. Rendering starts at
                // sequence 0 and the returned next index is dropped, since a RenderFragment has no
                // return value to carry it.
                var nextIndex = render(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Supplies the grid's CellTemplate: MudBlazor calls Invoke with a CellContext for each
        /// cell, and a new render fragment is built for that row from the captured state.
        /// </summary>
        [Serializable]
        internal sealed class CellTemplateFactory
        {
            public global::LanriNor.Client.Components.ProcessApi processApi;
            public global::LanriNor.Client.Components.ToolApi toolApi;
            public global::LanriNor.Client.Components.ISystemComponent coreComp;
            public global::Fun.Blazor.I18n.I18n i18n;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime;
            public global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
            public CellTemplateFactory(global::LanriNor.Client.Components.ProcessApi processApi, global::LanriNor.Client.Components.ToolApi toolApi, global::LanriNor.Client.Components.ISystemComponent coreComp, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime, global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.processApi = processApi;
                this.toolApi = toolApi;
                this.coreComp = coreComp;
                this.i18n = i18n;
                this.bundles = bundles;
                this.targetTime = targetTime;
                this.rootLocation = rootLocation;
                this.comp = comp;
            }
            internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> ctx)
            {
                // ctx.Item is the bundle of the row being rendered; it is the only per-cell value,
                // everything else comes from the factory's fields.
                var row = ctx.Item;
                var rowFragment = new global::Fun.Blazor.NodeRenderFragment((new BundleRowContext(processApi, toolApi, coreComp, i18n, bundles, targetTime, rootLocation, row)).Invoke);
                // The option is unwrapped and rewrapped as Some, so a None comp reaches
                // NodeRenderer as Some(null) and is passed on as null, the same as passing None.
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null);
                var someComponent = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(component);
                return new global::Microsoft.AspNetCore.Components.RenderFragment((new NodeRenderer(rowFragment, someComponent)).Invoke);
            }
        }
        /// <summary>
        /// Renders one DynamicColumn for the tool image, with hiding, filtering and sorting set to
        /// false and each cell drawn by a CellTemplateFactory sharing this builder's state.
        /// </summary>
        [Serializable]
        internal sealed class DynamicColumnBuilder
        {
            public global::LanriNor.Client.Components.ProcessApi processApi;
            public global::LanriNor.Client.Components.ToolApi toolApi;
            public global::LanriNor.Client.Components.ISystemComponent coreComp;
            public global::Fun.Blazor.I18n.I18n i18n;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime;
            public global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
            public DynamicColumnBuilder(global::LanriNor.Client.Components.ProcessApi processApi, global::LanriNor.Client.Components.ToolApi toolApi, global::LanriNor.Client.Components.ISystemComponent coreComp, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, global::FSharp.Data.Adaptive.ChangeableValue<global::System.DateTime> targetTime, global::FSharp.Data.Adaptive.ChangeableValue<int> rootLocation)
            {
                this.processApi = processApi;
                this.toolApi = toolApi;
                this.coreComp = coreComp;
                this.i18n = i18n;
                this.bundles = bundles;
                this.targetTime = targetTime;
                this.rootLocation = rootLocation;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // With index 0 the frames are: component at 0, Field at 1, Hideable at 2,
                // Filterable at 3, Sortable at 4, CellTemplate at 5, and 6 is returned for the
                // next sibling.
                builder.OpenComponent<global::LanriNor.Client.Share.Table.DynamicColumn<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>(index);
                var attrIndex = index + 1;
                // The chain is built inside out: the tool-image fragment is wrapped by filterable,
                // which is wrapped by sortable, so calling the sortable delegate runs them
                // innermost first, and all three values are false.
                var hideableFragment = new global::Fun.Blazor.AttrRenderFragment((new ToolImageColumnFragment(new bool?(false))).Invoke);
                var filterableFragment = new global::Fun.Blazor.AttrRenderFragment((new FilterableFragment(hideableFragment, new bool?(false))).Invoke);
                var sortableFragment = new global::Fun.Blazor.AttrRenderFragment((new SortableFragment(filterableFragment, new bool?(false))).Invoke);
                var templateIndex = sortableFragment(comp, builder, attrIndex);
                // comp is wrapped as Some even when null, so the cell factory always receives an
                // option holding whatever component this builder was given.
                var someComp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // CellTemplate has to use the number the chain returned, otherwise it would reuse
                // a sequence number already taken by a chain attribute.
                builder.AddAttribute(templateIndex, "CellTemplate", (object)(new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>((new CellTemplateFactory(processApi, toolApi, coreComp, i18n, bundles, targetTime, rootLocation, someComp)).Invoke)));
                var nextIndex = templateIndex + 1;
                // Blazor requires every attribute of a component to be added before the component
                // is closed; this ends the frame opened at index.
                builder.CloseComponent();
                return nextIndex;
            }
        }
        /// <summary>
        /// Sets a PropertyColumn's Property attribute to an expression selecting an int from a
        /// bundle; it is the first link in the tool-number column's chain.
        /// </summary>
        [Serializable]
        internal sealed class PropertyExpressionFragment
        {
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>> property;
            public PropertyExpressionFragment(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>> property)
            {
                this.property = property;
            }
            /// <summary>
            /// Writes a single attribute, so it returns index + 1.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)property);
                return index + 1;
            }
        }
        /// <summary>
        /// Renders a PropertyColumn showing each bundle's tool number under a translated title.
        /// </summary>
        [Serializable]
        internal sealed class ToolNrColumnBuilder
        {
            public global::Fun.Blazor.I18n.I18n i18n;
            public ToolNrColumnBuilder(global::Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Given index 0, the component is at 0, Property at 1, Title at 2, and 3 is
                // returned.
                builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>>(index);
                var attrIndex = index + 1;
                // Kept as an expression tree rather than a compiled delegate because
                // PropertyColumn takes an Expression for Property.
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>> property = bundle => bundle.Tool.Nr;
                var propertyFragment = new global::Fun.Blazor.AttrRenderFragment((new PropertyExpressionFragment(property)).Invoke);
                // The title is looked up through i18n on every invocation with the key
                // "Domain.Tool.ToolNr" and no format arguments, so it reflects the translator's
                // current language each time the column renders.
                var title = i18n.tran("Domain.Tool.ToolNr", global::System.Array.Empty<object>());
                // Title is written at the number the property fragment returned, keeping it after
                // Property with no gap or overlap.
                var titleIndex = propertyFragment(comp, builder, attrIndex);
                builder.AddAttribute(titleIndex, "Title", (object)title);
                var nextIndex = titleIndex + 1;
                builder.CloseComponent();
                return nextIndex;
            }
        }
        [Serializable]
        internal sealed class PropertyExpressionColumnFragment
        {
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>> property;
            public PropertyExpressionColumnFragment(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>> property)
            {
                this.property = property;
            }
            /// <summary>
            /// Writes a Property attribute holding its int-valued bundle expression at the given
            /// index and returns index + 1.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)property);
                return index + 1;
            }
        }
        [Serializable]
        internal sealed partial class CountColumnFragment
        {
            /// <summary>
            /// Captures only the i18n instance passed to its constructor.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n i18n;
            public CountColumnFragment(global::Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
        }
    }
}
