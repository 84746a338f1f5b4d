/*
 * Builds a list and detail layout as hand-written render-tree fragments. Each Invoke(comp,
 * builder, index) writes its frames from index and returns the next free sequence number, so
 * callers can chain fragments one after another. ListDetailVisibilityState draws the list panel.
 * ListViewParams places that panel in a flex container beside the selected item's header and
 * detail. The ParameterRenderer subclasses and RenderChain append attributes after an earlier
 * fragment. UnsubscribeFunction and UnitAdapter turn the viewport service's unsubscribe call into
 * an F# function that returns unit.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Css.Internal;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace AutocompleteRendering
{
    /// <summary>
    /// The closures of ListDetail and ListDetailBuilder (missing from the first commit; written from
    /// their callers): the list and detail panels, the resize unsubscription and one parameter
    /// writer per builder operation.
    /// </summary>
    internal static class RenderFragments
    {
        /// <summary>
        /// A null style gives an empty string. Otherwise the combinator writes into a fresh
        /// StringBuilder. Callers append the result after their fixed declarations, so a caller's
        /// style overrides them in CSS.
        /// </summary>
        static string css(CombineKeyValue style) => style == null ? "" : style.Invoke(new StringBuilder()).ToString();

        /// <summary>The list panel, hidden while a narrow window shows the detail.</summary>
        internal sealed class ListDetailVisibilityState<T>
        {
            public ListDetail<T> view;
            public bool isListVisible;

            public ListDetailVisibilityState(ListDetail<T> view, bool isListVisible)
            {
                this.view = view;
                this.isListVisible = isListVisible;
            }

            /// <summary>
            /// The div takes index and its style takes index + 1. The list content starts at index
            /// + 2, and the method returns the list's end, or index + 2 when there is no list.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // With ListWidth 300, breakpoint 600 and windowWidth 1200, the panel gets "width:
                // 300px; flex-shrink: 0; ". A windowWidth of 500 or exactly 600 counts as narrow
                // and gives "flex: 1; ".
                var width = view.ListWidth == null || view.windowWidth <= view.breakpoint ? "flex: 1; " : $"width: {view.ListWidth.Value}px; flex-shrink: 0; ";
                // A hidden list is styled with display: none rather than left out, so its content
                // stays in the render tree.
                builder.AddAttribute(index + 1, "style", width + "overflow: auto; " + (isListVisible ? "" : "display: none; ") + css(view.ListStyle));
                int next = view.List == null ? index + 2 : view.List.Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// The container: the list panel on its side and the detail of the selected item (its
        /// title with a back button, then the detail) on the other.
        /// </summary>
        internal sealed class ListViewParams<T>
        {
            public ListDetail<T> view;
            public bool isListVisible;
            public NodeRenderFragment listNode;

            public ListViewParams(ListDetail<T> view, bool isListVisible, NodeRenderFragment listNode)
            {
                this.view = view;
                this.isListVisible = isListVisible;
                this.listNode = listNode;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // A false IsListOnLeft uses row-reverse. The list stays first in the tree but
                // appears on the right.
                builder.AddAttribute(index + 1, "style", $"display: flex; flex-direction: {(view.IsListOnLeft ? "row" : "row-reverse")}; gap: 8px; height: 100%; " + css(view.ContainerStyle));
                int next = listNode.Invoke(comp, builder, index + 2);
                var selected = view.SelectedItem;
                // With no selected item, the container holds only the list panel and next stays at
                // listNode's return value.
                if (selected != null)
                {
                    builder.OpenElement(next, "div");
                    builder.AddAttribute(next + 1, "style", "flex: 1; overflow: auto; display: flex; flex-direction: column; " + css(view.DetailStyle));
                    builder.OpenElement(next + 2, "div");
                    builder.AddAttribute(next + 3, "style", "display: flex; align-items: center; gap: 4px; ");
                    builder.OpenComponent<MudIconButton>(next + 4);
                    builder.AddAttribute(next + 5, "Icon", Icons.Material.Filled.ArrowBack);
                    // UnSelect is called with null, which is the F# unit value.
                    builder.AddAttribute(next + 6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, _ => view.UnSelect.Invoke(null)));
                    builder.CloseComponent();
                    // With no Title, numbering goes on at next + 7. Otherwise the title fragment
                    // is built from the selected value and its end index becomes after.
                    int after = view.Title == null ? next + 7 : view.Title.Invoke(selected.Value).Invoke(comp, builder, next + 7);
                    builder.CloseElement();
                    // The detail comes after the header div closes. Its frames are numbered from
                    // where the title ended.
                    next = view.Detail == null ? after : view.Detail.Invoke(selected.Value).Invoke(comp, builder, after);
                    builder.CloseElement();
                }
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Passes a subscription id to the viewport service's UnsubscribeAsync and returns the
        /// resulting task.
        /// </summary>
        internal sealed class UnsubscribeFunction : FSharpFunc<Guid, Task>
        {
            public IBrowserViewportService service;

            public UnsubscribeFunction(IBrowserViewportService service)
            {
                this.service = service;
            }

            public override Task Invoke(Guid id) => service.UnsubscribeAsync(id);
        }

        /// <summary>
        /// Starts the wrapped call without awaiting its task and returns null as F# unit. This lets
        /// a task-returning unsubscribe be used where a unit-returning function is expected.
        /// </summary>
        internal sealed class UnitAdapter : FSharpFunc<Guid, Unit>
        {
            public FSharpFunc<Guid, Task> fn;

            public UnitAdapter(FSharpFunc<Guid, Task> fn)
            {
                this.fn = fn;
            }

            public override Unit Invoke(Guid id)
            {
                _ = fn.Invoke(id);
                return null;
            }
        }

        /// <summary>Writes one parameter after the fragment built so far.</summary>
        internal abstract class ParameterRenderer
        {
            /// <summary>
            /// The fragment built so far. This renderer's attribute is written after it.
            /// </summary>
            public AttrRenderFragment render;
            readonly string name;
            readonly object value;

            protected ParameterRenderer(AttrRenderFragment render, string name, object value)
            {
                this.render = render;
                this.name = name;
                this.value = value;
            }

            /// <summary>
            /// The earlier fragment runs first, and its returned index numbers this attribute. If
            /// render returns 5, the attribute takes 5 and the method returns 6. Wrapping renderers
            /// inside each other therefore writes parameters in the order they were applied.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, value);
                return next + 1;
            }
        }

        /// <summary>
        /// Each subclass fixes one component parameter name. The value is passed boxed as given, so
        /// an option parameter is written as the FSharpOption itself.
        /// </summary>
        internal sealed class ListAttributeRenderer(AttrRenderFragment render, NodeRenderFragment x) : ParameterRenderer(render, "List", x);

        internal sealed class ListWidthRenderer(AttrRenderFragment render, FSharpOption<int> x) : ParameterRenderer(render, "ListWidth", x);

        internal sealed class DetailRenderer<T>(AttrRenderFragment render, FSharpFunc<T, NodeRenderFragment> x) : ParameterRenderer(render, "Detail", x);

        internal sealed class TitleRenderer<T>(AttrRenderFragment render, FSharpFunc<T, NodeRenderFragment> x) : ParameterRenderer(render, "Title", x);

        /// <summary>
        /// Writes the same Title parameter name as TitleRenderer.
        /// </summary>
        internal sealed class TitleAttributeRenderer<T>(AttrRenderFragment render, FSharpFunc<T, NodeRenderFragment> x) : ParameterRenderer(render, "Title", x);

        internal sealed class IsListOnLeftRenderer(AttrRenderFragment render, bool x) : ParameterRenderer(render, "IsListOnLeft", x);

        internal sealed class SelectedItemRenderer<T>(AttrRenderFragment render, FSharpOption<T> x) : ParameterRenderer(render, "SelectedItem", x);

        internal sealed class UnSelectRenderer(AttrRenderFragment render, FSharpFunc<Unit, Unit> x) : ParameterRenderer(render, "UnSelect", x);

        internal sealed class ContainerStyleRenderer(AttrRenderFragment render, CombineKeyValue x) : ParameterRenderer(render, "ContainerStyle", x);

        internal sealed class ListStyleRenderer(AttrRenderFragment render, CombineKeyValue x) : ParameterRenderer(render, "ListStyle", x);

        internal sealed class DetailStyleRenderer(AttrRenderFragment render, CombineKeyValue x) : ParameterRenderer(render, "DetailStyle", x);

        /// <summary>The title as plain text.</summary>
        internal sealed class TextNodeFactory<T> : FSharpFunc<T, NodeRenderFragment>
        {
            public FSharpFunc<T, string> fn;

            public TextNodeFactory(FSharpFunc<T, string> fn)
            {
                this.fn = fn;
            }

            /// <summary>
            /// The text is computed once, when the factory is applied to an item, and not on every
            /// render. The fragment adds one text frame and uses one sequence number.
            /// </summary>
            public override NodeRenderFragment Invoke(T x)
            {
                var text = fn.Invoke(x);
                return (comp, builder, index) =>
                {
                    builder.AddContent(index, text);
                    return index + 1;
                };
            }
        }

        /// <summary>Runs render, then next from where render ended.</summary>
        internal sealed class RenderChain
        {
            public AttrRenderFragment render;
            public AttrRenderFragment next;

            public RenderChain(AttrRenderFragment render, AttrRenderFragment next)
            {
                this.render = render;
                this.next = next;
            }

            /// <summary>
            /// The index returned by render is where next starts, so both fragments share one run
            /// of sequence numbers.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                next.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }
}
