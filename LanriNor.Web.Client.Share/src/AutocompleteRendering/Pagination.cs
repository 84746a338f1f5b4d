/*
 * Builds Blazor render-tree fragments for a MudBlazor pagination bar and for menu, button-group,
 * paper and responsive hidden wrappers. Each fragment receives the current component, the
 * RenderTreeBuilder and a starting sequence number, and returns the next free sequence number.
 * Callers must carry that returned number forward. Attribute wrappers nest: the outer one runs the
 * inner fragment first, then appends its own attribute at the number it got back. Child content is
 * handed to MudBlazor components as a RenderFragment, and those runners start numbering again at
 * 0.
 */
using System;
using System.Collections.Generic;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace AutocompleteRendering
{
    /// <summary>
    /// Small closure classes. Each exposes an Invoke whose signature matches an attribute or node
    /// fragment delegate, and the pagination render is composed from them.
    /// </summary>
    internal static class RenderHelpers
    {
        /// <summary>
        /// Sets the render-tree key on the frame that was opened just before it runs. SetKey uses
        /// no sequence number, so Invoke returns index unchanged.
        /// </summary>
        internal sealed class KeyedFragment
        {
            public int Key;

            public KeyedFragment(int key)
            {
                Key = key;
            }

            /// <summary>
            /// Must run directly after OpenComponent, before any attributes, so the key applies to
            /// that component frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Wraps an inner attribute fragment and then adds "Count". MiddleCount, BoundaryCount and
        /// Selected below follow the same pattern, each using exactly one sequence number after the
        /// inner fragment's.
        /// </summary>
        internal sealed class CountAttributeFragment
        {
            public AttrRenderFragment render;
            public int Count;

            public CountAttributeFragment(AttrRenderFragment render, int count)
            {
                this.render = render;
                Count = count;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment runs first, so attributes appear in nesting order, innermost
                // first.
                var next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Count", Count);
                return next + 1;
            }
        }

        /// <summary>
        /// Fixes MiddleCount at 3 for the pagination bar.
        /// </summary>
        internal sealed class MiddleCountAttributeFragment
        {
            public AttrRenderFragment render;

            public MiddleCountAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "MiddleCount", 3);
                return next + 1;
            }
        }

        /// <summary>
        /// Fixes BoundaryCount at 1.
        /// </summary>
        internal sealed class BoundaryCountAttributeFragment
        {
            public AttrRenderFragment render;

            public BoundaryCountAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "BoundaryCount", 1);
                return next + 1;
            }
        }

        /// <summary>
        /// Passes the current page, taken from the bundle, as "Selected".
        /// </summary>
        internal sealed class SelectedAttributeFragment
        {
            public AttrRenderFragment render;
            public int Selected;

            public SelectedAttributeFragment(AttrRenderFragment render, int selected)
            {
                this.render = render;
                Selected = selected;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Selected", Selected);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# int -&gt; unit function to an Action&lt;int&gt;, so it can back a Blazor
        /// EventCallback&lt;int&gt;.
        /// </summary>
        internal sealed class CallbackInvoker
        {
            public FSharpFunc<int, Unit> Callback;

            public CallbackInvoker(FSharpFunc<int, Unit> callback)
            {
                Callback = callback;
            }

            internal void Invoke(int value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Renders one MudPagination component from a PaginationBundle snapshot.
        /// </summary>
        internal sealed class PaginationRender
        {
            public PaginationBundle bundle;

            public PaginationRender(PaginationBundle bundle)
            {
                this.bundle = bundle;
            }

            /// <summary>
            /// Sequence trace with index 10: component opened at 10, key set, Count 11, MiddleCount
            /// 12, BoundaryCount 13, Selected 14, SelectedChanged 15, return 16.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPagination>(index);
                // A fresh random key on each render makes the diff see a different key, so Blazor
                // replaces the MudPagination instance instead of updating the existing one.
                var count = Random.Shared.Next();
                var keyed = new AttrRenderFragment(new KeyedFragment(count).Invoke);
                // Page count rounds up in floating point. Example: total 45 with pageSize 10 gives
                // 4.5, which becomes 5 pages. A total of 0 gives 0 pages.
                var NumberOfPages = (int)Math.Ceiling((double)bundle.total / (double)bundle.pageSize);
                var counted = new AttrRenderFragment(new CountAttributeFragment(keyed, NumberOfPages).Invoke);
                var middle = new AttrRenderFragment(new MiddleCountAttributeFragment(counted).Invoke);
                var boundary = new AttrRenderFragment(new BoundaryCountAttributeFragment(middle).Invoke);
                var selected = new AttrRenderFragment(new SelectedAttributeFragment(boundary, bundle.page).Invoke);
                var setPage = bundle.setPage;
                // Attribute numbering begins at index + 1 because index itself was used by
                // OpenComponent.
                var next = selected.Invoke(comp, builder, index + 1);
                // The callback is created with comp as its receiver, so a page selection is
                // dispatched through that component and then calls the bundle's setPage.
                builder.AddAttribute(next, "SelectedChanged",
                    EventCallback.Factory.Create<int>(comp, new Action<int>(new CallbackInvoker(setPage).Invoke)));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// F# function object turning a bundle into a constant adaptive node. When AVal.bind uses
        /// it, each new bundle value yields a freshly built pagination fragment.
        /// </summary>
        internal sealed class PaginationNodeFactory : FSharpFunc<PaginationBundle, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The function holds no state, so one shared instance is enough.
            /// </summary>
            internal static readonly PaginationNodeFactory Instance = new PaginationNodeFactory();

            internal PaginationNodeFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(PaginationBundle bundle)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new PaginationRender(bundle).Invoke));
            }
        }

        /// <summary>
        /// Renders a centered flex div with vertical padding, holding the pagination bar. The bar
        /// follows the adaptive bundle.
        /// </summary>
        internal sealed class BundleDivFragment
        {
            public IAdaptiveValue<PaginationBundle> bundle;

            public BundleDivFragment(IAdaptiveValue<PaginationBundle> bundle)
            {
                this.bundle = bundle;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The tag name comes from the DSL's div element builder.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                var styleIndex = index + 1;
                builder.AddAttribute(styleIndex, "style",
                    "display: flex; justify-content: center; padding-top: 10px; padding-bottom: 10px; ");
                // Binding makes the rendered content depend on the bundle. A new bundle value
                // re-runs PaginationNodeFactory and swaps in its node.
                var adaptive = AValModule.bind<PaginationBundle, NodeRenderFragment>(PaginationNodeFactory.Instance, bundle);
                // The adaptive node starts after the style attribute, at index + 2. Its returned
                // number is passed back as-is after the element closes.
                var next = DslAdaptive.adapt.Run(adaptive).Invoke(comp, builder, styleIndex + 1);
                builder.CloseElement();
                return next;
            }
        }
    }

    internal static partial class MenuRenderers
    {
        internal sealed partial class ItemsHolder
        {
            /// <summary>
            /// Items shown inside the MudPaper. This holder's Invoke serves as the paper's content
            /// fragment.
            /// </summary>
            public IEnumerable<NodeRenderFragment> items;

            public ItemsHolder(IEnumerable<NodeRenderFragment> items)
            {
                this.items = items;
            }
        }

        /// <summary>
        /// Turns a node fragment into a plain RenderFragment for ChildContent. If the component
        /// option is None, null is passed as the component.
        /// </summary>
        internal sealed class PaperChildRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public PaperChildRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering restarts at 0 because this fragment is rendered as the child content
                // of a separate component.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudPaper with elevation 2: a wrapping horizontal flex row with 5px padding and
        /// gaps, on the theme's tertiary background color.
        /// </summary>
        internal sealed class PaperFragment
        {
            public IEnumerable<NodeRenderFragment> items;

            public PaperFragment(IEnumerable<NodeRenderFragment> items)
            {
                this.items = items;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPaper>(index);
                var content = new NodeRenderFragment(new ItemsHolder(items).Invoke);
                builder.AddAttribute(index + 1, "style",
                    "padding: 5px; gap: 5px; display: flex; flex-wrap: wrap; flex-direction: row; align-items: center; background-color: var(--mud-palette-tertiary); ");
                builder.AddAttribute(index + 2, "Elevation", 2);
                builder.AddAttribute(index + 3, "ChildContent",
                    new RenderFragment(new PaperChildRunner(content, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Four sequence numbers are used: the component at index and three attributes. So
                // the next free number is index + 4.
                return index + 4;
            }
        }

        /// <summary>
        /// Attribute fragment that sets Breakpoint to SmAndDown and uses one sequence number. Its
        /// signature fits the attrs slot of HiddenFragment.
        /// </summary>
        internal static class BreakpointFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Breakpoint", Breakpoint.SmAndDown);
                return index + 1;
            }
        }

        internal sealed partial class MenuItemsHolder
        {
            /// <summary>
            /// Menu entries for the button group. This holder's Invoke serves as the group's child
            /// content.
            /// </summary>
            public IEnumerable<NodeRenderFragment> menues;

            public MenuItemsHolder(IEnumerable<NodeRenderFragment> menues)
            {
                this.menues = menues;
            }
        }

        /// <summary>
        /// Same adapter as PaperChildRunner, used for button-group content: None becomes a null
        /// component and numbering starts at 0.
        /// </summary>
        internal sealed class ButtonGroupChildRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ButtonGroupChildRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Renders a filled MudButtonGroup with no elevation, using the given color and size,
        /// around the menu entries.
        /// </summary>
        internal sealed class ButtonGroupFragment
        {
            public IEnumerable<NodeRenderFragment> menues;
            public Color ButtonColor;
            public Size ButtonSize;

            public ButtonGroupFragment(IEnumerable<NodeRenderFragment> menues, Color color, Size size)
            {
                this.menues = menues;
                ButtonColor = color;
                ButtonSize = size;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButtonGroup>(index);
                var content = new NodeRenderFragment(new MenuItemsHolder(menues).Invoke);
                builder.AddAttribute(index + 1, "Variant", Variant.Filled);
                builder.AddAttribute(index + 2, "Size", ButtonSize);
                builder.AddAttribute(index + 3, "Color", ButtonColor);
                builder.AddAttribute(index + 4, "DisableElevation", true);
                builder.AddAttribute(index + 5, "ChildContent",
                    new RenderFragment(new ButtonGroupChildRunner(content, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Six numbers are used: the open at index and five attributes.
                return index + 6;
            }
        }

        /// <summary>
        /// Child-content adapter that receives the component directly rather than as an option.
        /// </summary>
        internal sealed class HiddenChildFragment
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public HiddenChildFragment(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders MudHidden. The caller-supplied attributes are written first and ChildContent is
        /// placed at the number they return.
        /// </summary>
        internal sealed class HiddenFragment
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment child;

            public HiddenFragment(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudHidden>(index);
                // The attribute fragment starts at index + 1 and decides how many numbers it uses.
                // ChildContent takes the next one.
                var next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new HiddenChildFragment(child, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class MenuChildHolder
        {
            public IEnumerable<NodeRenderFragment> menues;
            public FSharpOption<IComponent> comp;

            public MenuChildHolder(IEnumerable<NodeRenderFragment> menues, FSharpOption<IComponent> comp)
            {
                this.menues = menues;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Standalone RenderFragment for a MudMenu that shows an icon and whose children come from
        /// MenuChildHolder. Because it is its own fragment, it uses fixed sequence numbers 0 to 5.
        /// </summary>
        internal sealed class MenuFragment
        {
            public IEnumerable<NodeRenderFragment> menues;
            public Color Color;
            public Size Size;
            public FSharpOption<IComponent> comp;

            public MenuFragment(IEnumerable<NodeRenderFragment> menues, Color color, Size size, FSharpOption<IComponent> comp)
            {
                this.menues = menues;
                Color = color;
                Size = size;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None component turns into null here. It is then re-wrapped as Some for the
                // child holder, so that holder can receive Some(null).
                var component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
                tb.OpenComponent<MudMenu>(0);
                tb.AddAttribute(1, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 8c1.1 0 2-.9 2-2s-.9-2-2-2-2 .9-2 2 .9 2 2 2zm0 2c-1.1 0-2 .9-2 2s.9 2 2 2 2-.9 2-2-.9-2-2-2zm0 6c-1.1 0-2 .9-2 2s.9 2 2 2 2-.9 2-2-.9-2-2-2z\"/>");
                tb.AddAttribute(2, "Color", Color.Inherit);
                tb.AddAttribute(3, "Size", Size);
                tb.AddAttribute(4, "Color", Color);
                tb.AddAttribute(5, "ChildContent",
                    new RenderFragment(new MenuChildHolder(menues, FSharpOption<IComponent>.Some(component)).Invoke));
                tb.CloseComponent();
            }
        }

        /// <summary>
        /// Renders MudHidden at the MdAndUp breakpoint around the MudMenu. Together with SmAndDown
        /// in BreakpointFragment, this splits screen sizes between two layouts.
        /// </summary>
        internal sealed class HiddenBreakpointFragment
        {
            public IEnumerable<NodeRenderFragment> menues;
            public Color Color;
            public Size Size;

            public HiddenBreakpointFragment(IEnumerable<NodeRenderFragment> menues, Color color, Size size)
            {
                this.menues = menues;
                Color = color;
                Size = size;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudHidden>(index);
                builder.AddAttribute(index + 1, "Breakpoint", Breakpoint.MdAndUp);
                builder.AddAttribute(index + 2, "ChildContent",
                    new RenderFragment(new MenuFragment(menues, Color, Size, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Three numbers are used: the component and two attributes.
                return index + 3;
            }
        }

        /// <summary>
        /// Holds a sequence of node fragments for later rendering.
        /// </summary>
        internal sealed class NodesHolder
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodesHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }
    }
}
