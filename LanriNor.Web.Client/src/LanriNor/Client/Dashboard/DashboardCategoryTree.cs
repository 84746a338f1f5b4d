/*
 * Builds a Blazor render fragment for a tree of dashboard categories and their dashboards,
 * assembled from small closure classes whose Invoke methods write frames into a RenderTreeBuilder
 * and return the next free sequence number. dashboardCategoryTree opens a DI component that
 * supplies the share store and navigation manager to CategoryTreeFactory. CategoryTreeFactory
 * reads the "DashboardCategories" loading state from the store and binds it adaptively, so the
 * tree output follows that state as it changes. Per-item renderers join attribute fragments (click
 * handlers, CSS class, stop-propagation) with content fragments. The click and expand handlers
 * either report the chosen item through the optional onSelect callback or, when it is absent,
 * navigate to a category's default dashboard.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Dashboard
{

  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class DashboardCategoryTree
  {
    /// <summary>
    /// Entry point. selectedItem is the adaptive current dashboard selection and onSelect is an
    /// optional callback. The handlers below navigate only when onSelect is None, which compiled F#
    /// represents as null.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static NodeRenderFragment dashboardCategoryTree(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect)
    {
      // Passes the renderer's Invoke as the fragment delegate, so both arguments stay captured for
      // every later render.
      return new NodeRenderFragment(new CategoryTreeComponentRenderer(selectedItem, onSelect).Invoke);
    }

    /// <summary>
    /// Attribute writer that adds nothing and returns the index unchanged, so the next writer
    /// reuses the same sequence number.
    /// </summary>
    [Serializable]
    internal static class NoOpRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    /// <summary>
    /// Sets a component's Severity parameter to Warning and uses exactly one sequence number.
    /// </summary>
    [Serializable]
    internal static class SeverityRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", (object)MudBlazor.Severity.Warning);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes a fixed notice as text content and consumes one sequence number, so index 4 returns
    /// 5.
    /// </summary>
    [Serializable]
    internal static class EmptyCategoryNotice
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, "No categries created");
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a node fragment and its owning component into a plain Blazor RenderFragment for use
    /// as child content.
    /// </summary>
    [Serializable]
    internal sealed class CategoryContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public CategoryContentRenderer(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      /// <summary>
      /// Child content is a separate fragment with its own sequence numbering, so it starts at 0
      /// rather than continuing the parent's index.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Holds an attribute fragment and a node fragment together: what goes on an element and what
    /// goes inside it.
    /// </summary>
    [Serializable]
    internal sealed class AttrNodePair
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public AttrNodePair(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }
    }

    /// <summary>
    /// Sort key selector that returns a category's Order. It carries no state, so the single shared
    /// Instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class CategoryOrderSelector : FSharpFunc<LanriNor.Share.Dashboard.DashboardCategory, int>
    {
      [DebuggerNonUserCode]
      internal CategoryOrderSelector() { }

      public override int Invoke(LanriNor.Share.Dashboard.DashboardCategory x) => x.Order;

      internal static readonly CategoryOrderSelector Instance = new CategoryOrderSelector();
    }

    /// <summary>
    /// Writes a "Title" parameter holding the captured string, using one sequence number.
    /// </summary>
    [Serializable]
    internal sealed class TitleAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public TitleAttribute(string title) => this.Title = title;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Title", (object)Title);
        return index + 1;
      }
    }

    /// <summary>
    /// Click handler for a category element, built fresh with the callback and category it reports.
    /// </summary>
    [Serializable]
    internal sealed class CategoryClickHandler
    {
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public LanriNor.Share.Dashboard.DashboardCategory category;

      public CategoryClickHandler(FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, LanriNor.Share.Dashboard.DashboardCategory category)
      {
        this.onSelect = onSelect;
        this.category = category;
      }

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        // F# compiles None as null, so when there is no onSelect callback the click is ignored.
        if (onSelect == null)
        {
        }
        else
        {
          FSharpOption<FSharpFunc<AndOrEditItem, Unit>> fn = onSelect;
          // Reports the category as the selection by wrapping it in Some inside the Category case
          // of AndOrEditItem.
          fn.Value.Invoke(AndOrEditItem.NewCategory(FSharpOption<LanriNor.Share.Dashboard.DashboardCategory>.Some(category)));
        }
      }
    }

    /// <summary>
    /// Attribute writer that first runs the wrapped attribute fragment and then appends an
    /// "onclick" handler at the index that fragment returns.
    /// </summary>
    [Serializable]
    internal sealed class ClickableCategoryRenderer
    {
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public LanriNor.Share.Dashboard.DashboardCategory category;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ClickableCategoryRenderer(FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, LanriNor.Share.Dashboard.DashboardCategory category, AttrRenderFragment render)
      {
        this.onSelect = onSelect;
        this.category = category;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Using render's result as the next index avoids a sequence collision. If render writes
        // two attributes starting at index 2, it returns 4, so onclick goes at 4 and 5 is
        // returned.
        int num2 = render.Invoke(comp, builder, index);
        // A new CategoryClickHandler is created on each render. Binding the callback to comp makes
        // comp the receiver that Blazor notifies after the click.
        builder.AddAttribute<MouseEventArgs>(num2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CategoryClickHandler(onSelect, category).Invoke)));
        return num2 + 1;
      }
    }

    /// <summary>
    /// Handles a category's ExpandedChanged event. It navigates only when there is no selection
    /// callback.
    /// </summary>
    [Serializable]
    internal sealed class CategoryExpandHandler
    {
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public NavigationManager nav;
      public LanriNor.Share.Dashboard.DashboardCategory category;

      public CategoryExpandHandler(FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, NavigationManager nav, LanriNor.Share.Dashboard.DashboardCategory category)
      {
        this.onSelect = onSelect;
        this.nav = nav;
        this.category = category;
      }

      internal void Invoke(bool delegateArg0)
      {
        // Only expansion (true) acts; a collapse returns immediately.
        if (delegateArg0)
        {
        }
        else
        {
          return;
        }
        // When onSelect is present, expansion does nothing here. Navigation happens only when no
        // selection callback was supplied.
        if (onSelect == null)
        {
          FSharpOption<int> defaultDashboardId = category.DefaultDashboardId;
          // A category without a default dashboard just expands and does not navigate.
          if (defaultDashboardId != null)
          {
          }
          else
          {
            return;
          }
          int dashboardId = defaultDashboardId.Value;
          // Builds a relative URI from the id, so id 7 gives "dashboard/7". With both flags false,
          // the app navigates without a full page reload and adds a history entry instead of
          // replacing the current one.
          nav.NavigateTo($"dashboard/{dashboardId}", false, false);
        }
      }
    }

    /// <summary>
    /// Uses the same chaining as ClickableCategoryRenderer, but appends a bool ExpandedChanged
    /// callback that drives CategoryExpandHandler.
    /// </summary>
    [Serializable]
    internal sealed class ExpandableCategoryRenderer
    {
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public NavigationManager nav;
      public LanriNor.Share.Dashboard.DashboardCategory category;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ExpandableCategoryRenderer(FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, NavigationManager nav, LanriNor.Share.Dashboard.DashboardCategory category, AttrRenderFragment render)
      {
        this.onSelect = onSelect;
        this.nav = nav;
        this.category = category;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num2 = render.Invoke(comp, builder, index);
        builder.AddAttribute<bool>(num2, "ExpandedChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new CategoryExpandHandler(onSelect, nav, category).Invoke)));
        return num2 + 1;
      }
    }

    /// <summary>
    /// Sort key selector that returns a dashboard's Order. It is stateless, so one shared Instance
    /// is enough.
    /// </summary>
    [Serializable]
    internal sealed class DashboardOrderSelector : FSharpFunc<LanriNor.Share.Dashboard.Dashboard, int>
    {
      [DebuggerNonUserCode]
      internal DashboardOrderSelector() { }

      public override int Invoke(LanriNor.Share.Dashboard.Dashboard x) => x.Order;

      internal static readonly DashboardOrderSelector Instance = new DashboardOrderSelector();
    }

    /// <summary>
    /// Writes an "Href" parameter holding the captured string, using one sequence number.
    /// </summary>
    [Serializable]
    internal sealed class HrefAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Href;

      public HrefAttribute(string href) => this.Href = href;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Href", (object)Href);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the captured text as content, using one sequence number.
    /// </summary>
    [Serializable]
    internal sealed class TextContent
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;

      public TextContent(string text) => this.Text = text;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    /// <summary>
    /// Same child-content adapter as CategoryContentRenderer: it renders the node starting at
    /// sequence 0.
    /// </summary>
    [Serializable]
    internal sealed class DashboardContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public DashboardContentRenderer(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Attribute and content pair with the same shape as AttrNodePair.
    /// </summary>
    [Serializable]
    internal sealed class RenderPair
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public RenderPair(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }
    }

    /// <summary>
    /// Click handler for a dashboard entry. Here Handler is a plain function rather than an option,
    /// so every click calls it.
    /// </summary>
    [Serializable]
    internal sealed class DashboardClickHandler
    {
      public LanriNor.Share.Dashboard.DashboardCategory category;
      public LanriNor.Share.Dashboard.Dashboard dashboard;
      public FSharpFunc<AndOrEditItem, Unit> Handler;

      public DashboardClickHandler(LanriNor.Share.Dashboard.DashboardCategory category, LanriNor.Share.Dashboard.Dashboard dashboard, FSharpFunc<AndOrEditItem, Unit> handler)
      {
        this.category = category;
        this.dashboard = dashboard;
        this.Handler = handler;
      }

      /// <summary>
      /// The selection carries the parent category's Id together with the dashboard, which ties the
      /// dashboard to the category it was listed under.
      /// </summary>
      internal void Invoke(MouseEventArgs delegateArg0) => Handler.Invoke(AndOrEditItem.NewDashboard(category.Id, FSharpOption<LanriNor.Share.Dashboard.Dashboard>.Some(dashboard)));
    }

    /// <summary>
    /// Writes the attributes of one dashboard entry: a click callback and a CSS class.
    /// </summary>
    [Serializable]
    internal sealed class DashboardItemRenderer
    {
      public LanriNor.Share.Dashboard.DashboardCategory category;
      public LanriNor.Share.Dashboard.Dashboard dashboard;
      public FSharpFunc<AndOrEditItem, Unit> Handler;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string CssClass;

      public DashboardItemRenderer(LanriNor.Share.Dashboard.DashboardCategory category, LanriNor.Share.Dashboard.Dashboard dashboard, FSharpFunc<AndOrEditItem, Unit> handler, string cssClass)
      {
        this.category = category;
        this.dashboard = dashboard;
        this.Handler = handler;
        this.CssClass = cssClass;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute<MouseEventArgs>(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DashboardClickHandler(category, dashboard, Handler).Invoke)));
        int num2 = index + 1;
        // The writer uses two sequence numbers. With index 3, OnClick takes 3, class takes 4, and
        // 5 is returned.
        builder.AddAttribute(num2, "class", CssClass);
        return num2 + 1;
      }
    }

    /// <summary>
    /// Wraps an attribute fragment and adds stopPropagation for onclick at the next index. A click
    /// on this element then does not bubble to onclick handlers on enclosing elements.
    /// </summary>
    [Serializable]
    internal sealed class StopPropagationRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public StopPropagationRenderer(AttrRenderFragment render) => this.render = render;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num2 = render.Invoke(comp, builder, index);
        WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, num2, "onclick", true);
        return num2 + 1;
      }
    }

    /// <summary>
    /// Writes the captured name as content, using one sequence number.
    /// </summary>
    [Serializable]
    internal sealed class NameContent
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Name;

      public NameContent(string name) => this.Name = name;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Name);
        return index + 1;
      }
    }

    /// <summary>
    /// Child-content adapter for a dashboard entry's content. It starts numbering at 0.
    /// </summary>
    [Serializable]
    internal sealed class ItemContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ItemContentRenderer(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    internal sealed partial class ItemRenderPair
    {
      /// <summary>
      /// Attribute and content halves of one dashboard entry, as assembled by DashboardItemFactory.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public ItemRenderPair(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }
    }

    /// <summary>
    /// For one dashboard, maps the current selection to that dashboard's rendered entry.
    /// </summary>
    [Serializable]
    internal sealed class DashboardItemFactory : FSharpFunc<FSharpOption<LanriNor.Share.Dashboard.Dashboard>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public LanriNor.Share.Dashboard.DashboardCategory category;
      public LanriNor.Share.Dashboard.Dashboard dashboard;
      public FSharpFunc<AndOrEditItem, Unit> Handler;

      [DebuggerNonUserCode]
      internal DashboardItemFactory(LanriNor.Share.Dashboard.DashboardCategory category, LanriNor.Share.Dashboard.Dashboard dashboard, FSharpFunc<AndOrEditItem, Unit> handler)
      {
        this.category = category;
        this.dashboard = dashboard;
        this.Handler = handler;
      }

      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<LanriNor.Share.Dashboard.Dashboard> item)
      {
        string result;
        // Compares the selection with Some dashboard using F# generic equality. A None selection
        // never matches, so in that case the entry gets an empty class.
        if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<LanriNor.Share.Dashboard.Dashboard>>(item, FSharpOption<LanriNor.Share.Dashboard.Dashboard>.Some(dashboard)))
        {
          result = "active";
        }
        else
        {
          result = "";
        }
        // Builds the attribute chain. DashboardItemRenderer writes OnClick and class, then
        // StopPropagationRenderer appends after them. Starting at index 0, OnClick takes 0, class
        // 1 and stopPropagation 2, and 3 is returned.
        AttrRenderFragment clickAttrs = new AttrRenderFragment(new DashboardItemRenderer(category, dashboard, Handler, result).Invoke);
        AttrRenderFragment attrs = new AttrRenderFragment(new StopPropagationRenderer(clickAttrs).Invoke);
        NodeRenderFragment content = new NodeRenderFragment(new NameContent(dashboard.Name).Invoke);
        // The entry is wrapped in a constant adaptive value, so it changes only when this function
        // is invoked again with a new selection.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ItemRenderPair(attrs, content).Invoke));
      }
    }

    /// <summary>
    /// Attribute writer that adds nothing and returns index as is.
    /// </summary>
    [Serializable]
    internal static class IdentityRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    internal sealed partial class DashboardItemClosure : FSharpFunc<bool, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// State captured for a function from a bool to an adaptive dashboard entry: the selection,
      /// the optional callback, and the category and dashboard it renders.
      /// </summary>
      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem;
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public LanriNor.Share.Dashboard.DashboardCategory category;
      public LanriNor.Share.Dashboard.Dashboard dashboard;

      [DebuggerNonUserCode]
      internal DashboardItemClosure(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, LanriNor.Share.Dashboard.DashboardCategory category, LanriNor.Share.Dashboard.Dashboard dashboard)
      {
        this.selectedItem = selectedItem;
        this.onSelect = onSelect;
        this.category = category;
        this.dashboard = dashboard;
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments.
    /// </summary>
    [Serializable]
    internal sealed class NodeSequence
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;

      public NodeSequence(IEnumerable<NodeRenderFragment> nodes) => this.nodes = nodes;
    }

    /// <summary>
    /// Adapts a node fragment and its component into a RenderFragment, starting that fragment's
    /// numbering at 0.
    /// </summary>
    [Serializable]
    internal sealed class ComponentNodeInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public ComponentNodeInvoker(IComponent comp, NodeRenderFragment node)
      {
        this.comp = comp;
        this.node = node;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Per-category state: the selection, the callback, the store, the navigation manager and the
    /// category itself.
    /// </summary>
    [Serializable]
    internal sealed class CategoryTreeState
    {
      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem;
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public IShareStore store;
      public NavigationManager nav;
      public LanriNor.Share.Dashboard.DashboardCategory category;

      public CategoryTreeState(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, IShareStore store, NavigationManager nav, LanriNor.Share.Dashboard.DashboardCategory category)
      {
        this.selectedItem = selectedItem;
        this.onSelect = onSelect;
        this.store = store;
        this.nav = nav;
        this.category = category;
      }
    }

    /// <summary>
    /// State for rendering the category list, together with the component that receives event
    /// callbacks.
    /// </summary>
    [Serializable]
    internal sealed class CategoryListState
    {
      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem;
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public IShareStore store;
      public NavigationManager nav;
      public FSharpList<LanriNor.Share.Dashboard.DashboardCategory> categories;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public CategoryListState(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, IShareStore store, NavigationManager nav, FSharpList<LanriNor.Share.Dashboard.DashboardCategory> categories, IComponent comp)
      {
        this.selectedItem = selectedItem;
        this.onSelect = onSelect;
        this.store = store;
        this.nav = nav;
        this.categories = categories;
        this.comp = comp;
      }
    }

    /// <summary>
    /// The same state as CategoryListState, without the component.
    /// </summary>
    [Serializable]
    internal sealed class CategoryListContext
    {
      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem;
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public IShareStore store;
      public NavigationManager nav;
      public FSharpList<LanriNor.Share.Dashboard.DashboardCategory> categories;

      public CategoryListContext(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, IShareStore store, NavigationManager nav, FSharpList<LanriNor.Share.Dashboard.DashboardCategory> categories)
      {
        this.selectedItem = selectedItem;
        this.onSelect = onSelect;
        this.store = store;
        this.nav = nav;
        this.categories = categories;
      }
    }

    /// <summary>
    /// Runs two node fragments in order and threads the sequence number between them. Starting at
    /// index 0, render1 might use 0 to 2 and return 3, and render2 then starts at 3.
    /// </summary>
    [Serializable]
    internal sealed class SequentialRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render2;

      public SequentialRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
    }

    /// <summary>
    /// Curried half of the combination: given render1, it returns a function that places any
    /// render2 after it.
    /// </summary>
    [Serializable]
    internal sealed class NodeCombiner : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerNonUserCode]
      internal NodeCombiner(NodeRenderFragment render1) => this.render1 = render1;

      public override NodeRenderFragment Invoke(NodeRenderFragment render2) => new NodeRenderFragment(new SequentialRenderer(render1, render2).Invoke);
    }

    /// <summary>
    /// Combines a fixed node with an adaptive one. The result follows Second, placing render1
    /// before each new value of Second.
    /// </summary>
    [Serializable]
    internal sealed class NodeMapper : FSharpFunc<NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Second;

      [DebuggerNonUserCode]
      internal NodeMapper(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> second) => this.Second = second;

      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1) => AValModule.map<NodeRenderFragment, NodeRenderFragment>(new NodeCombiner(render1), Second);
    }

    [Serializable]
    internal sealed partial class LoadingStateMapper : FSharpFunc<LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Inputs captured for turning a category loading state into an adaptive fragment. The store
      /// and nav come from the DI component.
      /// </summary>
      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem;
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;
      public IShareStore store;
      public NavigationManager nav;

      [DebuggerNonUserCode]
      internal LoadingStateMapper(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect, IShareStore store, NavigationManager nav)
      {
        this.selectedItem = selectedItem;
        this.onSelect = onSelect;
        this.store = store;
        this.nav = nav;
      }
    }

    /// <summary>
    /// Render function passed to the DI component. It receives the injected store and navigation
    /// manager and yields the tree fragment.
    /// </summary>
    [Serializable]
    internal sealed class CategoryTreeFactory : FSharpFunc<Tuple<IShareStore, NavigationManager>, Task<NodeRenderFragment>>
    {
      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem;
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;

      [DebuggerNonUserCode]
      internal CategoryTreeFactory(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect)
      {
        this.selectedItem = selectedItem;
        this.onSelect = onSelect;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, NavigationManager> x)
      {
        IShareStore store = x.Item1;
        NavigationManager nav = x.Item2;
        // Gets a changeable value from the store under the key "DashboardCategories", with
        // NotStartYet as its initial state. It is then viewed as a read-only adaptive value.
        FSharp.Data.Adaptive.IAdaptiveValue<LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>> categories = (FSharp.Data.Adaptive.IAdaptiveValue<LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>>)((IStoreManager)store).CreateCVal<LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>>("DashboardCategories", LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>.NotStartYet);
        // bind makes the rendered tree follow the loading state: each new state goes to
        // LoadingStateMapper, and its fragment replaces the previous one. adapt.Run turns the
        // adaptive fragment into a node fragment, and the task completes at once because nothing
        // is awaited.
        return Task.FromResult<NodeRenderFragment>(DslAdaptive.adapt.Run(AValModule.bind<LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>, NodeRenderFragment>(new LoadingStateMapper(selectedItem, onSelect, store, nav), categories)));
      }
    }

    /// <summary>
    /// Writes the DI component that supplies the store and navigation manager to
    /// CategoryTreeFactory.
    /// </summary>
    [Serializable]
    internal sealed class CategoryTreeComponentRenderer
    {
      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem;
      public FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect;

      public CategoryTreeComponentRenderer(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<LanriNor.Share.Dashboard.Dashboard>> selectedItem, FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onSelect)
      {
        this.selectedItem = selectedItem;
        this.onSelect = onSelect;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Uses three sequence numbers. Starting at index 0, the component frame takes 0, RenderFn
        // takes 1 and IsStatic takes 2, and 3 is returned.
        builder.OpenComponent<DIComponent<Tuple<IShareStore, NavigationManager>>>(index);
        int next = index + 1;
        // Keying the component by selectedItem makes Blazor create a fresh component when a
        // different selectedItem value is passed, instead of reusing the old one with new
        // parameters.
        builder.SetKey(selectedItem);
        builder.AddAttribute(next, "RenderFn", (object)new CategoryTreeFactory(selectedItem, onSelect));
        next = next + 1;
        builder.AddAttribute(next, "IsStatic", (object)true);
        next = next + 1;
        builder.CloseComponent();
        return next;
      }
    }
  }
}
