/*
 * Builds the parts grid's wear-part column and the renderers around it. The column is a
 * PropertyColumn over PartBrief.WearPart whose cells show the wear part's type name. Its filter
 * template state holds the list of (id, name) types, and select-box pieces turn such a list into
 * MudSelect items. The column builder chains attribute renderers like the other columns, each
 * writing after the number its inner renderer returned, then adds FilterTemplate and CellTemplate.
 * The (id, name) list is captured when the column is built and searched per cell, so an id missing
 * from it shows as empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Share;
using LanriNor.Share.SitePart;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Part;

public static partial class PartsTable
{
    internal sealed partial class ClearButtonFragment
    {
        /// <summary>
        /// Adds OnClearButtonClick after the wrapped attributes; the callback has comp as its
        /// receiver and runs ClearFilterHandler for the captured ctx.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearFilterHandler(ctx).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Wrapper that always sets Clearable to true after the wrapped attributes.
    /// </summary>
    internal sealed class ClearableFragment
    {
        public AttrRenderFragment render;

        public ClearableFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Clearable", true);
            return next + 1;
        }
    }

    internal sealed class ValueFragment
    {
        public int? Value;

        public ValueFragment(int? value)
        {
            Value = value;
        }

        /// <summary>
        /// Chain start: writes Value boxed, so a null int? is passed as null, and returns index +
        /// 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)Value);
            return index + 1;
        }
    }

    internal sealed class TypeNameContent
    {
        public string typeName;

        public TypeNameContent(string typeName)
        {
            this.typeName = typeName;
        }

        /// <summary>
        /// Writes a single text frame with the type name and no element around it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, typeName);
            return index + 1;
        }
    }

    internal sealed class NodeFragmentHolder
    {
        public IComponent comp;
        public NodeRenderFragment fragment;

        public NodeFragmentHolder(IComponent comp, NodeRenderFragment fragment)
        {
            this.comp = comp;
            this.fragment = fragment;
        }

        /// <summary>
        /// Renders the held fragment with a fixed component at sequence 0; used as each select
        /// item's ChildContent.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed class OptionItemsHolder
    {
        public IEnumerable<Tuple<int, string>> items;

        public OptionItemsHolder(IEnumerable<Tuple<int, string>> items)
        {
            this.items = items;
        }

        /// <summary>One select item per (id, name), showing the name.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Each item gets a region opened at the same index, so the inner numbers 0, 1 and 2
            // are reused per item without clashing; three types give three regions all numbered
            // index.
            foreach (Tuple<int, string> item in items)
            {
                builder.OpenRegion(index);
                builder.OpenComponent<MudSelectItem<int?>>(0);
                // The id is passed as int? to match the MudSelect<int?> value type.
                builder.AddAttribute(1, "Value", (int?)item.Item1);
                builder.AddAttribute(2, "ChildContent", new RenderFragment(new NodeFragmentHolder(comp, new NodeRenderFragment(new TypeNameContent(item.Item2).Invoke)).Invoke));
                builder.CloseComponent();
                builder.CloseRegion();
            }
            // The return is index + 1 whatever the count, also for an empty list, when nothing is
            // written.
            return index + 1;
        }
    }

    internal sealed class ComponentNodeFragment
    {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public ComponentNodeFragment(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed class SelectComponentFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment fragment;

        public SelectComponentFragment(AttrRenderFragment attrs, NodeRenderFragment fragment)
        {
            this.attrs = attrs;
            this.fragment = fragment;
        }

        /// <summary>
        /// Opens a MudSelect&lt;int?&gt; at index, lets attrs write from index + 1, adds
        /// ChildContent at the number attrs returned and returns the one after it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelect<int?>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentNodeFragment(fragment, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class DefaultComponentRender
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public DefaultComponentRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Same root pattern as the other cell renderers: sequence 0, and a null component when
            // comp is None.
            render.Invoke(Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    internal sealed partial class WearPartTypesState
    {
        /// <summary>
        /// State captured for the FilterTemplate: the (id, name) types and the owning component.
        /// </summary>
        public FSharpList<Tuple<int, string>> wearPartTypes;
        public FSharpOption<IComponent> comp;

        public WearPartTypesState(FSharpList<Tuple<int, string>> wearPartTypes, FSharpOption<IComponent> comp)
        {
            this.wearPartTypes = wearPartTypes;
            this.comp = comp;
        }
    }

    internal sealed class FilterTemplateFragment
    {
        public FSharpList<Tuple<int, string>> wearPartTypes;
        public AttrRenderFragment render;

        public FilterTemplateFragment(FSharpList<Tuple<int, string>> wearPartTypes, AttrRenderFragment render)
        {
            this.wearPartTypes = wearPartTypes;
            this.render = render;
        }

        /// <summary>
        /// Adds FilterTemplate after the wrapped attributes; each call creates a fresh
        /// WearPartTypesState owning comp.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "FilterTemplate", (object)new RenderFragment<FilterContext<PartBrief>>(new WearPartTypesState(wearPartTypes, owner).Invoke));
            return next + 1;
        }
    }

    /// <summary>
    /// Matches an (id, name) option by id against the row's wear part. It reads WearPart.Value,
    /// which throws for a row with no wear part, so it is called only after WearPartSpan has
    /// checked HasValue.
    /// </summary>
    internal sealed class WearPartMatcher : FSharpFunc<Tuple<int, string>, bool>
    {
        public CellContext<PartBrief> ctx;

        internal WearPartMatcher(CellContext<PartBrief> ctx)
        {
            this.ctx = ctx;
        }

        public override bool Invoke(Tuple<int, string> option)
        {
            return option.Item1 == ctx.Item.WearPart.Value;
        }
    }

    internal sealed class WearPartSpan
    {
        public FSharpList<Tuple<int, string>> wearPartTypes;
        public CellContext<PartBrief> ctx;
        public FSharpOption<IComponent> comp;

        public WearPartSpan(FSharpList<Tuple<int, string>> wearPartTypes, CellContext<PartBrief> ctx, FSharpOption<IComponent> comp)
        {
            this.wearPartTypes = wearPartTypes;
            this.ctx = ctx;
            this.comp = comp;
        }

        /// <summary>
        /// Always writes one span, with text only when the row has a wear part.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            tb.OpenElement(0, "span");
            int? wearPart = ctx.Item.WearPart;
            if (wearPart.HasValue)
            {
                // TryFind takes the first option with that id, so with duplicate ids the earlier
                // name wins. E.g. with types [(1, A); (2, B)] and WearPart 2, the span holds "B",
                // and WearPart 9 gives empty text.
                FSharpOption<Tuple<int, string>> found = SeqModule.TryFind(new WearPartMatcher(ctx), wearPartTypes);
                string typeName = found != null ? found.Value.Item2 : string.Empty;
                tb.AddContent(1, typeName);
            }
            tb.CloseElement();
        }
    }

    internal sealed class CellTemplateFactory2
    {
        public FSharpList<Tuple<int, string>> wearPartTypes;
        public FSharpOption<IComponent> comp;

        public CellTemplateFactory2(FSharpList<Tuple<int, string>> wearPartTypes, FSharpOption<IComponent> comp)
        {
            this.wearPartTypes = wearPartTypes;
            this.comp = comp;
        }

        /// <summary>
        /// Per-cell factory: unwraps the captured component and builds a WearPartSpan for this
        /// row's context.
        /// </summary>
        internal RenderFragment Invoke(CellContext<PartBrief> ctx)
        {
            IComponent owner = Operators.DefaultArg(comp, null);
            return new RenderFragment(new WearPartSpan(wearPartTypes, ctx, FSharpOption<IComponent>.Some(owner)).Invoke);
        }
    }

    internal sealed class WearPartColumn
    {
        public I18n i18n;
        public FSharpList<Tuple<int, string>> wearPartTypes;

        public WearPartColumn(I18n i18n, FSharpList<Tuple<int, string>> wearPartTypes)
        {
            this.i18n = i18n;
            this.wearPartTypes = wearPartTypes;
        }

        /// <summary>
        /// Opens the column at index, runs the chain from index + 1, gives CellTemplate the number
        /// the chain returned and returns the one after. The chain runs from the WearPart Property
        /// through the title to FilterTemplate. If each link writes one attribute, index 0 gives
        /// column 0, Property 1, Title 2, FilterTemplate 3 and CellTemplate 4, and 5 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, int?>>(index);
            Expression<Func<PartBrief, int?>> property = x => x.WearPart;
            AttrRenderFragment propertyAttr = new AttrRenderFragment(new ValuePropertyFragment(property).Invoke);
            string title = i18n.tran("WT.Part.lblWearPart", Array.Empty<object>());
            AttrRenderFragment titled = new AttrRenderFragment(new ValueTitledBodyFragment(propertyAttr, title).Invoke);
            AttrRenderFragment filtered = new AttrRenderFragment(new FilterTemplateFragment(wearPartTypes, titled).Invoke);
            int next = filtered.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<PartBrief>>(new CellTemplateFactory2(wearPartTypes, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class PropertyExpressionFragment
    {
        public Expression<Func<PartBrief, int>> Expression;

        public PropertyExpressionFragment(Expression<Func<PartBrief, int>> expression)
        {
            Expression = expression;
        }

        /// <summary>
        /// Chain start for an int property: writes Property at index and returns index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Expression);
            return index + 1;
        }
    }

    internal sealed class TitleFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public TitleFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            Title = title;
        }

        /// <summary>
        /// Adds Title after the wrapped renderer and returns the next free number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    internal sealed class FilterableFragment2
    {
        public AttrRenderFragment render;
        public bool? Filterable;

        public FilterableFragment2(AttrRenderFragment render, bool? filterable)
        {
            this.render = render;
            Filterable = filterable;
        }

        /// <summary>
        /// Adds Filterable after the wrapped renderer and returns the next free number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Filterable", (object)Filterable);
            return next + 1;
        }
    }

    internal sealed class SortableFragment2
    {
        public AttrRenderFragment render;
        public bool? Sortable;

        public SortableFragment2(AttrRenderFragment render, bool? sortable)
        {
            this.render = render;
            Sortable = sortable;
        }

        /// <summary>
        /// Adds Sortable after the wrapped renderer and returns the next free number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Sortable", (object)Sortable);
            return next + 1;
        }
    }

    /// <summary>
    /// Predicate that picks the site whose SiteId equals the captured site part's SiteNr.
    /// </summary>
    internal sealed class SitePartMatcher : FSharpFunc<SiteBrief, bool>
    {
        public SitePartBrief SitePart;

        internal SitePartMatcher(SitePartBrief sitePart)
        {
            SitePart = sitePart;
        }

        public override bool Invoke(SiteBrief x)
        {
            return x.SiteId == SitePart.SiteNr;
        }
    }
}
