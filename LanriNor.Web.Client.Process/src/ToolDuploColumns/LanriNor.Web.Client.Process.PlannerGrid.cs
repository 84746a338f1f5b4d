/*
 * Builds parts of a Blazor render tree for a MudBlazor data grid of Allocation rows, its columns
 * and an error tooltip, using small classes that hold captured values. Each Invoke(comp, builder,
 * index) writes frames starting at sequence number index and returns the next unused number, which
 * the caller must pass on so that numbers stay distinct. Most attribute classes run the
 * AttrRenderFragment they wrap and then append one fixed attribute, so nesting them chains
 * attributes onto the component the caller opened. Invoker classes wrap a NodeRenderFragment as a
 * RenderFragment for ChildContent or TooltipContent, where numbering restarts at 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Microsoft.FSharp.Core;
using Fun.Css;
using Fun.Blazor;
using LanriNor.Client.Process.MachiningToolLean;

namespace ToolDuploColumns
{
    internal static partial class AllocationColumns2
    {
        /// <summary>
        /// Writes the grid's root attributes, an inline style and the rows, and keys the component
        /// so that it can be rebuilt on demand.
        /// </summary>
        internal sealed class ItemsGridFragment
        {
            /// <summary>
            /// Used as the Blazor key of the open component; a new value makes the diff treat it as
            /// a different instance, dropping the old one's state instead of updating it.
            /// </summary>
            public string gridRefreshKey;
            /// <summary>
            /// Passed as is to the Items attribute; the sequence is not enumerated or copied here.
            /// </summary>
            public IEnumerable<Allocation> Items;

            public ItemsGridFragment(string gridRefreshKey, IEnumerable<Allocation> items)
            {
                this.gridRefreshKey = gridRefreshKey;
                Items = items;
            }

            /// <summary>
            /// Uses two sequence numbers, index for style and index + 1 for Items, and returns
            /// index + 2; for index 5 it writes 5 and 6 and returns 7.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The builder is taken from stringBuilderPool, so the finally block hands it back
                // even when adding the attribute throws.
                StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    style.Append("flex").Append(": ").Append("1").Append("; ");
                    style.Append("height").Append(": ").Append("100%").Append("; ");
                    style.Append("width").Append(": ").Append("100%").Append("; ");
                    style.Append("position").Append(": ").Append("relative").Append("; ");
                    style.Append("overflow-x").Append(": ").Append("hidden").Append("; ");
                    style.Append("overflow-y").Append(": ").Append("auto").Append("; ");
                    // Both overflow properties are declared twice; under CSS the later declaration
                    // of a property in one style wins, so both axes end up as auto.
                    style.Append("overflow-x").Append(": ").Append("auto").Append("; ");
                    style.Append("overflow-y").Append(": ").Append("auto").Append("; ");
                    builder.AddAttribute(index, "style", style.ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }
                int next = index + 1;
                // SetKey takes no sequence number, so next is not advanced for it; the key
                // attaches to the element or component currently open in the builder, which is the
                // caller's.
                builder.SetKey(gridRefreshKey);
                builder.AddAttribute(next, "Items", (object)Items);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends FixedHeader = true after the wrapped attributes, at the number the wrapped
        /// fragment returns; if that fragment ends at 7, this writes at 7 and returns 8.
        /// </summary>
        internal sealed class FixedHeaderFragment
        {
            public AttrRenderFragment render;

            public FixedHeaderFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped chain runs first, so its attributes keep the lower numbers and this
                // flag follows them.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        internal sealed class HoverFragment
        {
            public AttrRenderFragment render;

            public HoverFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Hover", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets Elevation to 0, boxed because AddAttribute is given an object.
        /// </summary>
        internal sealed class ElevationFragment
        {
            public AttrRenderFragment render;

            public ElevationFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Elevation", (object)0);
                return next + 1;
            }
        }

        internal sealed class DenseFragment
        {
            public AttrRenderFragment render;

            public DenseFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Carries the loading flag as it was when the fragment was created; a later change in the
        /// caller's state needs a new fragment to be shown.
        /// </summary>
        internal sealed class LoadingFragment
        {
            public bool isLoading;
            public AttrRenderFragment render;

            public LoadingFragment(bool isLoading, AttrRenderFragment render)
            {
                this.isLoading = isLoading;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Loading", isLoading);
                return next + 1;
            }
        }

        internal sealed class StripedFragment
        {
            public AttrRenderFragment render;

            public StripedFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Striped", true);
                return next + 1;
            }
        }

        internal sealed class BorderedFragment
        {
            public AttrRenderFragment render;

            public BorderedFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Bordered", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the same FixedHeader = true attribute as FixedHeaderFragment, in the same
        /// position after the wrapped attributes.
        /// </summary>
        internal sealed class FixedHeaderToggleFragment
        {
            public AttrRenderFragment render;

            public FixedHeaderToggleFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// The filter mode, case sensitivity, reordering and resize classes follow the same
        /// wrap-then-append pattern, each adding one fixed MudBlazor value boxed as object.
        /// </summary>
        internal sealed class FilterModeFragment
        {
            public AttrRenderFragment render;

            public FilterModeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FilterMode", (object)MudBlazor.DataGridFilterMode.ColumnFilterRow);
                return next + 1;
            }
        }

        internal sealed class FilterCaseSensitivityFragment
        {
            public AttrRenderFragment render;

            public FilterCaseSensitivityFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FilterCaseSensitivity", (object)MudBlazor.DataGridFilterCaseSensitivity.CaseInsensitive);
                return next + 1;
            }
        }

        internal sealed class ColumnsPanelReorderingFragment
        {
            public AttrRenderFragment render;

            public ColumnsPanelReorderingFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnsPanelReordering", true);
                return next + 1;
            }
        }

        internal sealed class ColumnResizeModeFragment
        {
            public AttrRenderFragment render;

            public ColumnResizeModeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnResizeMode", (object)MudBlazor.ResizeMode.Container);
                return next + 1;
            }
        }

        /// <summary>
        /// Unlike the wrapping classes, it wraps nothing: it writes the column's Property at index
        /// and returns index + 1, so it can only be the innermost fragment of a chain.
        /// </summary>
        internal sealed class PropertyExpressionFragment
        {
            /// <summary>
            /// Held as an expression tree rather than a compiled delegate, so the receiving column
            /// can inspect which member it selects as well as evaluate it.
            /// </summary>
            public Expression<Func<Allocation, int>> Selector;

            public PropertyExpressionFragment(Expression<Func<Allocation, int>> selector)
            {
                Selector = selector;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)Selector);
                return index + 1;
            }
        }

        /// <summary>
        /// Labels the column with the literal "#" after the wrapped attributes.
        /// </summary>
        internal sealed class TitleFragment
        {
            public AttrRenderFragment render;

            public TitleFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)"#");
                return next + 1;
            }
        }

        /// <summary>
        /// Renders a span holding the location's placeId; the element takes index and its text
        /// takes index + 1, and closing takes no number, so it returns index + 2.
        /// </summary>
        internal sealed class LocationSpanFragment
        {
            public LocationPlace Location;

            public LocationSpanFragment(LocationPlace location)
            {
                Location = location;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                int placeId = Location.placeId;
                // The int is boxed, and AddContent writes it as a text frame.
                builder.AddContent(contentIndex, (object)placeId);
                int next = contentIndex + 1;
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Adds a single text frame from whatever object was captured and uses one sequence number.
        /// </summary>
        internal sealed class ContentFragment
        {
            public object Content;

            public ContentFragment(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate; the fragment writes
        /// into the builder given at render time starting at sequence 0, because that content is
        /// numbered on its own.
        /// </summary>
        internal sealed class NodeFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg unwraps comp, giving null when the option is None.
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Supplies TooltipContent as a RenderFragment built from the captured node fragment and
        /// the component passed to Invoke, wrapped in Some.
        /// </summary>
        internal sealed class TooltipContentFragment
        {
            public NodeRenderFragment fragment;

            public TooltipContentFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                // Creates a new invoker and delegate on each call; the tooltip content is written
                // later, when the receiving component renders the fragment, not during this
                // Invoke.
                builder.AddAttribute(index, "TooltipContent", (object)new RenderFragment(new NodeFragmentInvoker(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Reverses the usual order: writes Arrow at index and Placement.Top at index + 1 before
        /// the wrapped attributes, which start at index + 2, and returns whatever number the
        /// wrapped fragment returns.
        /// </summary>
        internal sealed class TooltipArrowFragment
        {
            public AttrRenderFragment render;

            public TooltipArrowFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Arrow", true);
                int next = index + 1;
                builder.AddAttribute(next, "Placement", (object)MudBlazor.Placement.Top);
                return render.Invoke(comp, builder, next + 1);
            }
        }

        /// <summary>
        /// Sets Color to Error after the wrapped attributes.
        /// </summary>
        internal sealed class ColorFragment
        {
            public AttrRenderFragment render;

            public ColorFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Color", (object)MudBlazor.Color.Error);
                return next + 1;
            }
        }

        /// <summary>
        /// Holds no state, hence static: renders a small MudIcon in the Error color whose Icon is
        /// inline SVG path markup. Numbers run from index for the component through index + 3 for
        /// Size, Color and Icon, and it returns index + 4.
        /// </summary>
        internal static class MudIconFragment2
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudIcon>(index);
                int sizeIndex = index + 1;
                builder.AddAttribute(sizeIndex, "Size", (object)MudBlazor.Size.Small);
                int colorIndex = sizeIndex + 1;
                builder.AddAttribute(colorIndex, "Color", (object)MudBlazor.Color.Error);
                int iconIndex = colorIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>");
                int next = iconIndex + 1;
                // The component is closed only after its attributes, since Blazor accepts
                // attributes on a component only while it is still open.
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Same adapter as NodeFragmentInvoker but holds the component directly instead of as an
        /// option, so it is passed through unchanged.
        /// </summary>
        internal sealed class ChildContentInvoker
        {
            public NodeRenderFragment childContent;
            public IComponent comp;

            public ChildContentInvoker(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudTooltip at index, lets the wrapped attributes write from index + 1, then adds
        /// ChildContent at the number they return and closes it; if the attributes end at 9,
        /// ChildContent takes 9 and the method returns 10.
        /// </summary>
        internal sealed class MudTooltipFragment2
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;

            public MudTooltipFragment2(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTooltip>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                // The child content is rendered with the same component that was given to this
                // Invoke.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Behaves like NodeFragmentInvoker: unwraps the optional component to null when it is None
        /// and renders from sequence 0.
        /// </summary>
        internal sealed class OptionalComponentInvoker
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public OptionalComponentInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class CellTemplateClosure
        {
            public Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// An F# option rather than a plain reference; the invokers above turn None into null
            /// with Operators.DefaultArg before rendering.
            /// </summary>
            public FSharpOption<IComponent> comp;
        }
    }
}
