/*
 * Builds the site-related columns of a MudBlazor parts grid and the closures that render their
 * cells. The site-name column opens a PropertyColumn bound to SiteId and chains attribute
 * fragments, each of which writes its attributes and returns the next free sequence number. It
 * then attaches a CellTemplate. Each cell binds the adaptive sites loading state from the
 * component hook and re-renders with a lookup that turns the cell's site-part into a site name, or
 * "-" when no site is known. Small wrapper classes turn Fun.Blazor NodeRenderFragment values into
 * Blazor RenderFragment delegates, numbering from 0 and passing the owning component or null.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.SitePart;
using LanriNor.Share.Tool;
using FSharpOperators = Microsoft.FSharp.Core.Operators;

namespace LanriNor.Client.Components.Part;

public static partial class PartsTable
{
    /// <summary>
    /// Two-argument closure, so it can be passed wherever a curried PartBrief → SitePartBrief →
    /// string formatter is expected; the part argument is ignored.
    /// </summary>
    internal sealed class SiteNameLookup : OptimizedClosures.FSharpFunc<PartBrief, SitePartBrief, string>
    {
        /// <summary>
        /// Sites state captured for one render; SiteStateCell builds a fresh lookup each time the
        /// bound state changes.
        /// </summary>
        public LoadingState<FSharpList<SiteBrief>> sites;

        internal SiteNameLookup(LoadingState<FSharpList<SiteBrief>> sites)
        {
            this.sites = sites;
        }

        public override string Invoke(PartBrief _, SitePartBrief sp)
        {
            // Reloading and Loaded both carry a list, so names stay visible during a reload; every
            // other state gives None.
            FSharpOption<FSharpList<SiteBrief>> loadedSites = sites switch
            {
                LoadingState<FSharpList<SiteBrief>>.Reloading reloading => FSharpOption<FSharpList<SiteBrief>>.Some(reloading.Item),
                LoadingState<FSharpList<SiteBrief>>.Loaded loaded => FSharpOption<FSharpList<SiteBrief>>.Some(loaded.Item),
                _ => null
            };
            // With no loaded list the search runs over an empty list and the method falls through
            // to "-".
            FSharpList<SiteBrief> siteList = loadedSites != null ? loadedSites.Value : FSharpList<SiteBrief>.Empty;
            // Takes the first site that the matcher built from this site-part accepts; later
            // matches are ignored.
            FSharpOption<SiteBrief> site = SeqModule.TryFind<SiteBrief>(new SitePartMatcher(sp), siteList);
            FSharpOption<string> name = site != null ? FSharpOption<string>.Some(site.Value.Name) : null;
            return name != null ? name.Value : "-";
        }
    }

    /// <summary>
    /// Continuation for AVal.bind, called with each new sites loading state.
    /// </summary>
    internal sealed class SiteStateCell : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public CellContext<PartBrief> ctx;

        internal SiteStateCell(CellContext<PartBrief> ctx)
        {
            this.ctx = ctx;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<SiteBrief>> sites)
        {
            // The value is constant because the dependency on sites is carried by the surrounding
            // bind, and a change in sites state rebuilds the whole cell.
            return AValModule.constant<NodeRenderFragment>(RenderPartCell(new SiteNameLookup(sites), ctx));
        }
    }

    internal sealed class ComponentRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public ComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The fragment numbers its frames from 0, and an absent component is passed on as
            // null.
            render.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class SiteCellFragment
    {
        public IComponentHook hook;
        public FSharpOption<IComponent> comp;

        public SiteCellFragment(IComponentHook hook, FSharpOption<IComponent> comp)
        {
            this.hook = hook;
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<PartBrief> ctx)
        {
            // Each cell binds to the sites value from the hook, so a change in loading state
            // re-renders only through this adaptive node.
            NodeRenderFragment cell = DslAdaptive.adapt.Run(
                AValModule.bind<LoadingState<FSharpList<SiteBrief>>, NodeRenderFragment>(
                    new SiteStateCell(ctx),
                    Hooks_AppBasic.SitesHook(hook, null)));
            // The owner is always Some, possibly wrapping null, and ComponentRenderer unwraps it
            // back to null.
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(FSharpOperators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new ComponentRenderer(cell, owner).Invoke);
        }
    }

    internal sealed class SiteNameColumn
    {
        public IComponentHook hook;
        public I18n Localizer;

        public SiteNameColumn(IComponentHook hook, I18n localizer)
        {
            this.hook = hook;
            this.Localizer = localizer;
        }

        /// <summary>
        /// Renders one column component at sequence number index and returns the first number after
        /// everything it wrote.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, int>>(index);
            // The column's property is the numeric SiteId, while the cell template shows the
            // matching site name.
            Expression<Func<PartBrief, int>> property = part => part.SiteId;
            AttrRenderFragment propertyAttr = new AttrRenderFragment(new PropertyExpressionFragment(property).Invoke);
            string title = Localizer.tran("Domain.Site.Name", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new TitleFragment(propertyAttr, title).Invoke);
            AttrRenderFragment filterableAttr = new AttrRenderFragment(new FilterableFragment2(titleAttr, new bool?(false)).Invoke);
            AttrRenderFragment sortableAttr = new AttrRenderFragment(new SortableFragment2(filterableAttr, new bool?(false)).Invoke);
            // Each wrapper runs its inner fragment first, so the property attribute is written
            // first and Sortable last, starting at index + 1. The returned value is the next free
            // number.
            int next = sortableAttr.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            // CellTemplate has to follow the chained attributes and precede CloseComponent,
            // because Blazor expects a component's attributes right after it is opened.
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new SiteCellFragment(hook, owner).Invoke));
            builder.CloseComponent();
            // For example, with index 5 the column opens at 5 and the chain starts at 6. If the
            // chain returns 10, CellTemplate takes 10 and the method returns 11.
            return next + 1;
        }
    }

    internal sealed class ExpressionPropertyRenderer
    {
        public Expression<Func<PartBrief, string>> Expression;

        public ExpressionPropertyRenderer(Expression<Func<PartBrief, string>> expression)
        {
            this.Expression = expression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Writes a single attribute, so it uses exactly one sequence number.
            builder.AddAttribute(index, "Property", Expression);
            return index + 1;
        }
    }

    internal sealed class TitleAttributeRenderer
    {
        public AttrRenderFragment render;
        public string Title;

        public TitleAttributeRenderer(AttrRenderFragment render, string title)
        {
            this.render = render;
            this.Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The inner fragment writes first. If it starts at 3 and returns 4, Title is written
            // at 4 and 5 is returned.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
        }
    }

    internal sealed class SortableAttributeRenderer
    {
        public AttrRenderFragment render;
        public bool? Sortable;

        public SortableAttributeRenderer(AttrRenderFragment render, bool? sortable)
        {
            this.render = render;
            this.Sortable = sortable;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // A null Sortable is still written as an attribute rather than skipped.
            builder.AddAttribute(next, "Sortable", Sortable);
            return next + 1;
        }
    }

    internal sealed class OperatorsAttributeRenderer
    {
        public AttrRenderFragment render;
        public IEnumerable<string> Operators;

        public OperatorsAttributeRenderer(AttrRenderFragment render, IEnumerable<string> operators)
        {
            this.render = render;
            this.Operators = operators;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The sequence is passed to the column as given, without copying or validation.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Operators", Operators);
            return next + 1;
        }
    }

    /// <summary>
    /// Stateless formatter shared through Instance; like SiteNameLookup, it fits the curried part →
    /// site-part → text shape.
    /// </summary>
    internal sealed class PlaceFormatter : OptimizedClosures.FSharpFunc<PartBrief, SitePartBrief, string>
    {
        internal static readonly PlaceFormatter Instance = new PlaceFormatter();

        internal PlaceFormatter()
        {
        }

        public override string Invoke(PartBrief _, SitePartBrief sp)
        {
            // A null or empty place shows as "-", matching the placeholder used for unknown site
            // names.
            if (string.IsNullOrEmpty(sp.Place))
            {
                return "-";
            }
            return sp.Place;
        }
    }

    internal sealed class NodeComponentRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public NodeComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Same unwrapping as ComponentRenderer: sequence numbers start at 0, and an absent
            // component becomes null.
            render.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class CellFragmentFactory2
    {
        public FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> CellRenderer;
        public FSharpOption<IComponent> comp;

        public CellFragmentFactory2(FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> cellRenderer, FSharpOption<IComponent> comp)
        {
            this.CellRenderer = cellRenderer;
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<PartBrief> x)
        {
            // Asks the supplied renderer for this cell's node, then wraps it as a plain
            // RenderFragment bound to the owner.
            NodeRenderFragment cell = CellRenderer.Invoke(x);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(FSharpOperators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new NodeComponentRenderer(cell, owner).Invoke);
        }
    }

    internal sealed partial class PlaceColumn
    {
        public I18n Localizer;
        /// <summary>
        /// Curried factory that takes a two-argument formatter such as PlaceFormatter and returns a
        /// per-cell renderer of the kind CellFragmentFactory2 wraps.
        /// </summary>
        public FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell;

        public PlaceColumn(I18n localizer, FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell)
        {
            this.Localizer = localizer;
            this.sitePartCell = sitePartCell;
        }
    }
}
