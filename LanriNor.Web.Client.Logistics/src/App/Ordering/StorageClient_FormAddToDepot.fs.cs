/*
 * Renders the panel that links sites to one user role. RoleSitesContext lays out a MudGrid of two
 * half-width MudItem cells, filled by RoleSiteList.UsedSites and RoleSiteList.AvailableSitesList.
 * The table builders here draw the sites linked to a role, each with an unlink button, and the
 * loaded sites not linked to it, each with a link button and a delete button. Every fragment step
 * takes a component, a RenderTreeBuilder and a starting sequence number and returns the next free
 * number, so steps chain in order. The two list renderers read SitesHook's loading state, map it
 * to a plain list and bind it to a builder that redraws the table when that state changes. Row
 * buttons carry the hook and the row's site and role values into handlers that call the confirm
 * functions in Hooks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Site;
using LanriNor.Client.Logistics.StorageClient;
using static LanriNor.Client.Share.Dialogs;
using static LanriNor.Client.Logistics.StorageClient.Hooks;
using Hooks = LanriNor.Client.Logistics.StorageClient.Hooks;
namespace App.Ordering.CostCenterViews
{
  internal static partial class RenderFragments
  {
    /// <summary>
    /// Attribute step that sets the key of the component being built. It adds no frame of its own,
    /// so it returns the index it was given and the next attribute reuses that sequence number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class KeyedFragment
    {
      /// <summary>
      /// The key value; when DiComponentFragment builds this step, it is a new string on every
      /// render.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;
      public KeyedFragment(string key)
      {
        this.Key = key;
      }
      /// <summary>
      /// SetKey keys the frame opened just before it, which is why callers run this step directly
      /// after OpenComponent and before any attribute.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) this.Key);
        return index;
      }
    }

    /// <summary>
    /// Node step that writes one content frame at the given index and uses up that number, so it
    /// returns index + 1. SiteListRenderer uses it for the translated header title.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;
      public ContentFragment(object content)
      {
        this.Content = content;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Builds the dialog body for ShowDialog. It creates a SiteDialog from a new SiteCuo value and
    /// wires it to the Close callback of the dialog props. It keeps no state, so one shared
    /// Instance serves every click.
    /// </summary>
    [Serializable]
    internal sealed class SiteDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
    {
      [DebuggerNonUserCode]
      internal SiteDialogFactory()
      {
      }
      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        return SiteDialog.Create(new SiteCuo(0, ""), ctx.Close, null);
      }
      internal static readonly SiteDialogFactory Instance = new SiteDialogFactory();
    }

    /// <summary>
    /// Click handler for the add button in the header. Through the component hook, it opens the
    /// site dialog at large size and full width.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class OpenSiteDialogHandler
    {
      public IComponentHook hook;
      public OpenSiteDialogHandler(IComponentHook hook)
      {
        this.hook = hook;
      }
      internal void Invoke(MouseEventArgs args)
      {
        IComponentHook hook = this.hook;
        // MaxWidth and FullWidth are nullable options. Set together, they let the dialog stretch
        // across the page up to the large width.
        DialogOptions options = new DialogOptions();
        options.MaxWidth = new MaxWidth?(MaxWidth.Large);
        options.FullWidth = new bool?(true);
        LanriNor.Client.Share.Dialogs.ShowDialog(hook, options, (FSharpFunc<FunDialogProps, NodeRenderFragment>) SiteDialogFactory.Instance);
      }
    }

    /// <summary>
    /// Small MudIconButton in the header of the available-sites name column; isDisabled turns it
    /// off, and a click opens the site dialog. Each attribute takes the next sequence number: at
    /// index 10 the component takes 10, Icon 11, Size 12, Disabled 13, OnClick 14 and style 15, and
    /// the step returns 16.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ToolbarButtonFragment
    {
      public IComponentHook hook;
      public bool isDisabled;
      public ToolbarButtonFragment(IComponentHook hook, bool isDisabled)
      {
        this.hook = hook;
        this.isDisabled = isDisabled;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int iconIndex = index + 1;
        // Icon takes inline SVG markup rather than an icon name, and the string goes to MudBlazor
        // unchanged.
        builder.AddAttribute(iconIndex, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>");
        int sizeIndex = iconIndex + 1;
        builder.AddAttribute(sizeIndex, "Size", (object) Size.Small);
        int disabledIndex = sizeIndex + 1;
        builder.AddAttribute(disabledIndex, "Disabled", this.isDisabled);
        int clickIndex = disabledIndex + 1;
        // The callback is created against comp, so the click runs through that component's event
        // handling. A new handler object captures the hook for this render.
        builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new OpenSiteDialogHandler(this.hook).Invoke)));
        int styleIndex = clickIndex + 1;
        // The StringBuilder comes from a shared pool. The style string is made with ToString
        // before the finally block returns the builder, because a returned builder can go to
        // another caller.
        StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Produces "margin: -4px; ", a negative margin that pulls the button into the space
          // around it.
          builder.AddAttribute(styleIndex, "style", styleBuilder.Append("margin").Append(": ").Append(-4).Append("px; ")?.ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int nextIndex = styleIndex + 1;
        // CloseComponent adds no numbered frame, so the caller continues from the index computed
        // above.
        builder.CloseComponent();
        return nextIndex;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class NodesFragment
    {
      /// <summary>
      /// The pieces rendered in order; when built by SiteListRenderer, these are the translated
      /// title and then the add button.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;
      public NodesFragment(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }

        /// <summary>
        /// Passes the whole list to LoadingFragments.Sequence with the same component, builder and
        /// start index, and returns the index it reports.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    /// <summary>
    /// Maps a SiteBrief to its Nr. It keeps no state, so a single Instance is shared.
    /// </summary>
    [Serializable]
    internal sealed class SiteNumberSelector : FSharpFunc<SiteBrief, int>
    {
      [DebuggerNonUserCode]
      internal SiteNumberSelector()
      {
      }
      public override int Invoke(SiteBrief x)
      {
        return x.Nr;
      }
      internal static readonly FSharpFunc<SiteBrief, int> Instance = (FSharpFunc<SiteBrief, int>) new SiteNumberSelector();
    }

    /// <summary>
    /// Tests whether a role link points at the captured site by comparing the link's siteNr2 with
    /// the site's Nr.
    /// </summary>
    [Serializable]
    internal sealed class SiteMatchPredicate : FSharpFunc<SiteUserRoleLink, bool>
    {
      public SiteBrief Site;
      [DebuggerNonUserCode]
      internal SiteMatchPredicate(SiteBrief site)
      {
        this.Site = site;
      }
      public override bool Invoke(SiteUserRoleLink x)
      {
        return x.siteNr2 == this.Site.Nr;
      }
    }

    /// <summary>
    /// Keeps a site only when no link of the role has a siteNr2 equal to the site's Nr. With links
    /// to 3 and 5 and sites numbered 3, 4 and 5, only site 4 passes. A role with no links lets
    /// every site through.
    /// </summary>
    [Serializable]
    internal sealed class SiteNotInRolePredicate : FSharpFunc<SiteBrief, bool>
    {
      public Hooks.RoleWithSites roleSites;
      [DebuggerNonUserCode]
      internal SiteNotInRolePredicate(Hooks.RoleWithSites roleSites)
      {
        this.roleSites = roleSites;
      }
      public override bool Invoke(SiteBrief s)
      {
        // Exists stops at the first match, but a site with no match scans the whole link list.
        // Filtering therefore costs up to sites × links comparisons.
        return !ListModule.Exists<SiteUserRoleLink>((FSharpFunc<SiteUserRoleLink, bool>) new SiteMatchPredicate(s), this.roleSites.siteUserRoleLinks);
      }
    }

    /// <summary>
    /// Writes a site's name as a single content frame and returns index + 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class TextFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;
      public TextFragment(object content)
      {
        this.Content = content;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Cell builder for the name column of the available-sites table. For each row it makes one
    /// text fragment from site.Name.
    /// </summary>
    [Serializable]
    internal sealed class SiteNameFragmentFactory : FSharpFunc<SiteBrief, NodeRenderFragment>
    {
      [DebuggerNonUserCode]
      internal SiteNameFragmentFactory()
      {
      }
      public override NodeRenderFragment Invoke(SiteBrief site)
      {
        object x = (object) site.Name;
        return new NodeRenderFragment(new TextFragment(x).Invoke);
      }
      internal static readonly FSharpFunc<SiteBrief, NodeRenderFragment> Instance = (FSharpFunc<SiteBrief, NodeRenderFragment>) new SiteNameFragmentFactory();
    }

    /// <summary>
    /// Click handler of the link button in the available-sites table. Through the hook, it passes
    /// the row's site Nr, the role's userRoleId and its userRole to Hooks.ConfirmAddSiteToRole.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SiteRoleClickHandler
    {
      public Hooks.RoleWithSites roleSites;
      public IComponentHook hook;
      public SiteBrief site;
      public SiteRoleClickHandler(Hooks.RoleWithSites roleSites, IComponentHook hook, SiteBrief site)
      {
        this.roleSites = roleSites;
        this.hook = hook;
        this.site = site;
      }
      internal void Invoke(MouseEventArgs args)
      {
        Hooks.ConfirmAddSiteToRole(this.hook, this.site.Nr, this.roleSites.userRoleId, this.roleSites.userRole);
      }
    }

    /// <summary>
    /// Small icon button in inherited color for one available site. At index 20 it uses 20 for the
    /// component, 21 for Icon, 22 for Size, 23 for Color, 24 for Disabled and 25 for OnClick, and
    /// returns 26.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SiteRoleButtonFragment
    {
      public Hooks.RoleWithSites roleSites;
      public IComponentHook hook;
      public bool isDisabled;
      public SiteBrief site;
      public SiteRoleButtonFragment(Hooks.RoleWithSites roleSites, IComponentHook hook, bool isDisabled, SiteBrief site)
      {
        this.roleSites = roleSites;
        this.hook = hook;
        this.isDisabled = isDisabled;
        this.site = site;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int iconIndex = index + 1;
        builder.AddAttribute(iconIndex, "Icon", (object) "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M2,12c0,5.52,4.48,10,10,10c5.52,0,10-4.48,10-10S17.52,2,12,2C6.48,2,2,6.48,2,12z M20,12c0,4.42-3.58,8-8,8 c-4.42,0-8-3.58-8-8s3.58-8,8-8C16.42,4,20,7.58,20,12z M8,12l4-4l1.41,1.41L11.83,11H16v2h-4.17l1.59,1.59L12,16L8,12z\"/></g>");
        int sizeIndex = iconIndex + 1;
        builder.AddAttribute(sizeIndex, "Size", (object) Size.Small);
        int colorIndex = sizeIndex + 1;
        builder.AddAttribute(colorIndex, "Color", (object) Color.Inherit);
        int disabledIndex = colorIndex + 1;
        builder.AddAttribute(disabledIndex, "Disabled", this.isDisabled);
        int clickIndex = disabledIndex + 1;
        // A new SiteRoleClickHandler for each row keeps each button tied to its own site.
        builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new SiteRoleClickHandler(this.roleSites, this.hook, this.site).Invoke)));
        int nextIndex = clickIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }

    /// <summary>
    /// Cell builder for the second column of the available-sites table. It carries the role, the
    /// hook and the disabled flag, and makes a button fragment for each row's site.
    /// </summary>
    [Serializable]
    internal sealed class SiteRoleButtonFactory : FSharpFunc<SiteBrief, NodeRenderFragment>
    {
      public Hooks.RoleWithSites roleSites;
      public IComponentHook hook;
      public bool isDisabled;
      [DebuggerNonUserCode]
      internal SiteRoleButtonFactory(Hooks.RoleWithSites roleSites, IComponentHook hook, bool isDisabled)
      {
        this.roleSites = roleSites;
        this.hook = hook;
        this.isDisabled = isDisabled;
      }
      public override NodeRenderFragment Invoke(SiteBrief site)
      {
        return new NodeRenderFragment(new SiteRoleButtonFragment(this.roleSites, this.hook, this.isDisabled, site).Invoke);
      }
    }

    /// <summary>
    /// Click handler of the delete button in the available-sites table. It passes only the site's
    /// Nr to Hooks.ConfirmDeleteSite, so it does not depend on the role.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SiteClickHandler
    {
      public IComponentHook hook;
      public SiteBrief site;
      public SiteClickHandler(IComponentHook hook, SiteBrief site)
      {
        this.hook = hook;
        this.site = site;
      }
      internal void Invoke(MouseEventArgs args)
      {
        Hooks.ConfirmDeleteSite(this.hook, this.site.Nr);
      }
    }

    /// <summary>
    /// Third-column button of the available-sites table. Here OnClick is added before Disabled, but
    /// the numbers still rise by one per attribute: component at index, Icon +1, Size +2, Color +3,
    /// OnClick +4, Disabled +5. The step returns index + 6.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SiteButtonFragment
    {
      public IComponentHook hook;
      public bool isDisabled;
      public SiteBrief site;
      public SiteButtonFragment(IComponentHook hook, bool isDisabled, SiteBrief site)
      {
        this.hook = hook;
        this.isDisabled = isDisabled;
        this.site = site;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int iconIndex = index + 1;
        builder.AddAttribute(iconIndex, "Icon", (object) "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>");
        int sizeIndex = iconIndex + 1;
        builder.AddAttribute(sizeIndex, "Size", (object) Size.Small);
        int colorIndex = sizeIndex + 1;
        builder.AddAttribute(colorIndex, "Color", (object) Color.Inherit);
        int clickIndex = colorIndex + 1;
        builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new SiteClickHandler(this.hook, this.site).Invoke)));
        int disabledIndex = clickIndex + 1;
        builder.AddAttribute(disabledIndex, "Disabled", this.isDisabled);
        int nextIndex = disabledIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }

    /// <summary>
    /// Cell builder for the delete column. Every row shares the hook and the disabled flag, and
    /// each row gets its own site.
    /// </summary>
    [Serializable]
    internal sealed class SiteButtonFactory : FSharpFunc<SiteBrief, NodeRenderFragment>
    {
      public IComponentHook hook;
      public bool isDisabled;
      [DebuggerNonUserCode]
      internal SiteButtonFactory(IComponentHook hook, bool isDisabled)
      {
        this.hook = hook;
        this.isDisabled = isDisabled;
      }
      public override NodeRenderFragment Invoke(SiteBrief site)
      {
        return new NodeRenderFragment(new SiteButtonFragment(this.hook, this.isDisabled, site).Invoke);
      }
    }

    /// <summary>
    /// Style step for the available-sites table. It appends "background-color:
    /// var(--mud-palette-background); " to the pooled builder and returns it, so the table uses the
    /// theme's background color.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class BackgroundStyleAppender
    {
      internal static StringBuilder Invoke(StringBuilder x)
      {
        return x.Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");
      }
    }

    [Serializable]
    internal sealed partial class SiteListBinder : FSharpFunc<FSharpList<SiteBrief>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Role whose links decide which sites count as available; it is also passed to the
      /// link-button factory.
      /// </summary>
      public Hooks.RoleWithSites roleSites;
      public IComponentHook hook;
      public bool isDisabled;
      /// <summary>
      /// Header of the name column, built by SiteListRenderer: the title text followed by the add
      /// button.
      /// </summary>
      public NodeRenderFragment headerContent;
      [DebuggerNonUserCode]
      internal SiteListBinder(Hooks.RoleWithSites roleSites, IComponentHook hook, bool isDisabled, NodeRenderFragment headerContent)
      {
        this.roleSites = roleSites;
        this.hook = hook;
        this.isDisabled = isDisabled;
        this.headerContent = headerContent;
      }
      /// <summary>
      /// The sites not yet linked to the role, one row each: name (under the header with the
      /// add-site button), a button linking it to the role and a button deleting the site.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<SiteBrief> sites)
      {
        // Runs for every new site list and rebuilds the table from the filtered rows. An empty
        // list, which LoadingStateSitesSelector gives before sites are loaded, produces a table
        // with no rows.
        FSharpList<SiteBrief> available = ListModule.Filter<SiteBrief>(new SiteNotInRolePredicate(this.roleSites), sites);
        NodeRenderFragment empty = LanriNor.Client.Logistics.LoadingFragments.Empty;
        // Each column pairs a header fragment with a cell builder. Only the first column has a
        // real header; the other two use the Empty fragment.
        var columns = new Tuple<NodeRenderFragment, FSharpFunc<SiteBrief, NodeRenderFragment>>[]
        {
          Tuple.Create(this.headerContent, SiteNameFragmentFactory.Instance),
          Tuple.Create(empty, (FSharpFunc<SiteBrief, NodeRenderFragment>) new SiteRoleButtonFactory(this.roleSites, this.hook, this.isDisabled)),
          Tuple.Create(empty, (FSharpFunc<SiteBrief, NodeRenderFragment>) new SiteButtonFactory(this.hook, this.isDisabled)),
        };
        // The result is a constant adaptive value, so the view changes only when the bound site
        // list changes and this binder runs again.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SiteTableFragment<SiteBrief>(available, columns, BackgroundStyleAppender.Invoke).Invoke));
      }
    }

    /// <summary>
    /// Turns the sites loading state into a plain list: the item carried by Reloading or Loaded,
    /// otherwise an empty list. Because the old list is kept while Reloading, the table keeps its
    /// rows during a refresh.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStateSitesSelector : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>
    {
      [DebuggerNonUserCode]
      internal LoadingStateSitesSelector()
      {
      }
      public override FSharpList<SiteBrief> Invoke(LoadingState<FSharpList<SiteBrief>> x)
      {
        // Reloading is checked first and Loaded second. Any other state gives None, which
        // DefaultArg replaces with FSharpList.Empty.
        FSharpOption<FSharpList<SiteBrief>> defaultArg = x.IsReloading ? FSharpOption<FSharpList<SiteBrief>>.Some(((LoadingState<FSharpList<SiteBrief>>.Reloading) x).Item) : (x.IsLoaded ? FSharpOption<FSharpList<SiteBrief>>.Some(((LoadingState<FSharpList<SiteBrief>>.Loaded) x).Item) : (FSharpOption<FSharpList<SiteBrief>>) null);
        return Operators.DefaultArg<FSharpList<SiteBrief>>(defaultArg, FSharpList<SiteBrief>.Empty);
      }
      internal static readonly FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>> Instance = (FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>) new LoadingStateSitesSelector();
    }

    /// <summary>
    /// RenderFn of the available-sites DIComponent. It receives the hook and the share store,
    /// builds the column header and returns an adaptive view of the table. The task is already
    /// complete when returned, because nothing here awaits.
    /// </summary>
    [Serializable]
    internal sealed class SiteListRenderer : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
      public Hooks.RoleWithSites roleSites;
      public FSharpOption<bool> isDisabled;
      [DebuggerNonUserCode]
      internal SiteListRenderer(Hooks.RoleWithSites roleSites, FSharpOption<bool> isDisabled)
      {
        this.roleSites = roleSites;
        this.isDisabled = isDisabled;
      }
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
      {
        IComponentHook hook = x.Item1;
        IShareStore store = x.Item2;
        // If no isDisabled value is given, the buttons are enabled.
        bool disabled = Operators.DefaultArg<bool>(this.isDisabled, false);
        // Reads the store's I18n value once, so the header title is translated at the moment
        // RenderFn runs.
        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
        NodeRenderFragment[] headerNodes = new NodeRenderFragment[2];
        // The translation key is looked up with no format arguments.
        headerNodes[0] = new NodeRenderFragment(new ContentFragment((object) i18n.tran("WTT.SiteForm.SiteForm", new object[0])).Invoke);
        headerNodes[1] = new NodeRenderFragment(new ToolbarButtonFragment(hook, disabled).Invoke);
        NodeRenderFragment headerContent = new NodeRenderFragment(new NodesFragment((IEnumerable<NodeRenderFragment>) headerNodes).Invoke);
        DslAdaptive.AdaptiviewBuilder adaptBuilder = DslAdaptive.adapt;
        SiteListBinder binder = new SiteListBinder(this.roleSites, hook, disabled, headerContent);
        // SitesHook is called with None, and its changeable state is the source the table follows.
        ChangeableValue<LoadingState<FSharpList<SiteBrief>>> sitesState = LanriNor.Client.Components.Hooks_AppBasic.SitesHook(hook, (FSharpOption<bool>) null);
        // sitesState is mapped to a list by LoadingStateSitesSelector, bound to SiteListBinder and
        // run by the adapt builder into one fragment. A change in sitesState reruns the map and
        // then the binder.
        return Task.FromResult<NodeRenderFragment>(adaptBuilder.Run((IAdaptiveValue<NodeRenderFragment>) AValModule.bind<FSharpList<SiteBrief>, NodeRenderFragment>((FSharpFunc<FSharpList<SiteBrief>, IAdaptiveValue<NodeRenderFragment>>) binder, (IAdaptiveValue<FSharpList<SiteBrief>>) AValModule.map<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>((FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>) LoadingStateSitesSelector.Instance, (IAdaptiveValue<LoadingState<FSharpList<SiteBrief>>>) sitesState))));
      }
    }

    /// <summary>
    /// Mounts a DIComponent whose RenderFn is a SiteListRenderer for this role and disabled flag,
    /// with IsStatic set to false.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DiComponentFragment
    {
      public Hooks.RoleWithSites roleSites;
      public FSharpOption<bool> isDisabled;
      public DiComponentFragment(Hooks.RoleWithSites roleSites, FSharpOption<bool> isDisabled)
      {
        this.roleSites = roleSites;
        this.isDisabled = isDisabled;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
        int keyIndex = index + 1;
        // The key is a new GUID each time this step runs, so it never matches the previous key.
        // Each parent render therefore drops the old DIComponent and creates a new one, which runs
        // RenderFn again.
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment keyFragment = new AttrRenderFragment(new KeyedFragment(key).Invoke);
        // The key step adds no frame and returns keyIndex unchanged, so RenderFn takes index + 1,
        // IsStatic index + 2, and the step returns index + 3.
        int renderFnIndex = keyFragment.Invoke(comp, builder, keyIndex);
        builder.AddAttribute(renderFnIndex, "RenderFn", (object) new SiteListRenderer(this.roleSites, this.isDisabled));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object) false);
        int nextIndex = isStaticIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }

    /// <summary>
    /// Behaves like KeyedFragment: it keys the component just opened and returns the index
    /// unchanged. DiComponentKeyedFragment uses it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentKeyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;
      public ComponentKeyFragment(string key)
      {
        this.Key = key;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) this.Key);
        return index;
      }
    }

    /// <summary>
    /// Site test used when resolving a link: true when the site's Nr equals the captured link's
    /// siteNr2.
    /// </summary>
    [Serializable]
    internal sealed class SiteIdMatcher : FSharpFunc<SiteBrief, bool>
    {
      public SiteUserRoleLink Link;
      [DebuggerNonUserCode]
      internal SiteIdMatcher(SiteUserRoleLink link)
      {
        this.Link = link;
      }
      public override bool Invoke(SiteBrief s)
      {
        return s.Nr == this.Link.siteNr2;
      }
    }

    /// <summary>
    /// Finds the site a role link points to within the loaded list. TryFind returns the first site
    /// with that Nr, so if two sites share a number the earlier one is used. A link with no loaded
    /// site gives None, and Choose leaves it out.
    /// </summary>
    [Serializable]
    internal sealed class SiteLinkFinder : FSharpFunc<SiteUserRoleLink, FSharpOption<Tuple<SiteBrief, SiteUserRoleLink>>>
    {
      public FSharpList<SiteBrief> sites;
      [DebuggerNonUserCode]
      internal SiteLinkFinder(FSharpList<SiteBrief> sites)
      {
        this.sites = sites;
      }
      public override FSharpOption<Tuple<SiteBrief, SiteUserRoleLink>> Invoke(SiteUserRoleLink x)
      {
        FSharpOption<SiteBrief> fsharpOption = SeqModule.TryFind<SiteBrief>((FSharpFunc<SiteBrief, bool>) new SiteIdMatcher(x), (IEnumerable<SiteBrief>) this.sites);
        // TryFind reports no match as a null option, which is None.
        if (fsharpOption == null)
          return (FSharpOption<Tuple<SiteBrief, SiteUserRoleLink>>) null;
        SiteBrief site = fsharpOption.Value;
        return FSharpOption<Tuple<SiteBrief, SiteUserRoleLink>>.Some(new Tuple<SiteBrief, SiteUserRoleLink>(site, x));
      }
    }

    /// <summary>
    /// Maps a role link to the siteNr2 it points to. One shared Instance is used, since it keeps no
    /// state.
    /// </summary>
    [Serializable]
    internal sealed class LinkSiteIdSelector : FSharpFunc<SiteUserRoleLink, int>
    {
      [DebuggerNonUserCode]
      internal LinkSiteIdSelector()
      {
      }
      public override int Invoke(SiteUserRoleLink x)
      {
        return x.siteNr2;
      }
      internal static readonly FSharpFunc<SiteUserRoleLink, int> Instance = (FSharpFunc<SiteUserRoleLink, int>) new LinkSiteIdSelector();
    }

    /// <summary>
    /// Writes the site name of a linked-sites row as one content frame and returns index + 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class LabelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;
      public LabelFragment(object content)
      {
        this.Content = content;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Name cell of the linked-sites table. It reads only the site half of the (site, link) pair.
    /// </summary>
    [Serializable]
    internal sealed class SiteLinkLabelFactory : FSharpFunc<Tuple<SiteBrief, SiteUserRoleLink>, NodeRenderFragment>
    {
      [DebuggerNonUserCode]
      internal SiteLinkLabelFactory()
      {
      }
      public override NodeRenderFragment Invoke(Tuple<SiteBrief, SiteUserRoleLink> pair)
      {
        SiteBrief site = pair.Item1;
        object x = (object) site.Name;
        return new NodeRenderFragment(new LabelFragment(x).Invoke);
      }
      internal static readonly FSharpFunc<Tuple<SiteBrief, SiteUserRoleLink>, NodeRenderFragment> Instance = (FSharpFunc<Tuple<SiteBrief, SiteUserRoleLink>, NodeRenderFragment>) new SiteLinkLabelFactory();
    }

    /// <summary>
    /// Click handler for unlinking. It passes the site Nr and the userRoleId of the row's own link,
    /// not the one on the role record, to Hooks.ConfirmRemoveSiteFromRole.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SiteLinkClickHandler
    {
      public IComponentHook hook;
      public SiteBrief site;
      public SiteUserRoleLink item;
      public SiteLinkClickHandler(IComponentHook hook, SiteBrief site, SiteUserRoleLink item)
      {
        this.hook = hook;
        this.site = site;
        this.item = item;
      }
      internal void Invoke(MouseEventArgs args)
      {
        Hooks.ConfirmRemoveSiteFromRole(this.hook, this.site.Nr, this.item.userRoleId);
      }
    }

    /// <summary>
    /// Button in each linked-sites row. It numbers frames the same way as SiteButtonFragment:
    /// component at index, then Icon, Size, Color, OnClick and Disabled, returning index + 6.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SiteLinkButtonFragment
    {
      public IComponentHook hook;
      public bool isDisabled;
      public SiteBrief site;
      public SiteUserRoleLink item;
      public SiteLinkButtonFragment(IComponentHook hook, bool isDisabled, SiteBrief site, SiteUserRoleLink item)
      {
        this.hook = hook;
        this.isDisabled = isDisabled;
        this.site = site;
        this.item = item;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int iconIndex = index + 1;
        builder.AddAttribute(iconIndex, "Icon", (object) "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M22,12c0-5.52-4.48-10-10-10C6.48,2,2,6.48,2,12s4.48,10,10,10C17.52,22,22,17.52,22,12z M4,12c0-4.42,3.58-8,8-8 c4.42,0,8,3.58,8,8s-3.58,8-8,8C7.58,20,4,16.42,4,12z M16,12l-4,4l-1.41-1.41L12.17,13H8v-2h4.17l-1.59-1.59L12,8L16,12z\"/></g>");
        int sizeIndex = iconIndex + 1;
        builder.AddAttribute(sizeIndex, "Size", (object) Size.Small);
        int colorIndex = sizeIndex + 1;
        builder.AddAttribute(colorIndex, "Color", (object) Color.Inherit);
        int clickIndex = colorIndex + 1;
        builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new SiteLinkClickHandler(this.hook, this.site, this.item).Invoke)));
        int disabledIndex = clickIndex + 1;
        builder.AddAttribute(disabledIndex, "Disabled", this.isDisabled);
        int nextIndex = disabledIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }

    /// <summary>
    /// Cell builder for the button column. It splits the pair and gives its site and link to a new
    /// button fragment for each row.
    /// </summary>
    [Serializable]
    internal sealed class SiteLinkButtonFactory : FSharpFunc<Tuple<SiteBrief, SiteUserRoleLink>, NodeRenderFragment>
    {
      public IComponentHook hook;
      public bool isDisabled;
      [DebuggerNonUserCode]
      internal SiteLinkButtonFactory(IComponentHook hook, bool isDisabled)
      {
        this.hook = hook;
        this.isDisabled = isDisabled;
      }
      public override NodeRenderFragment Invoke(Tuple<SiteBrief, SiteUserRoleLink> pair)
      {
        SiteBrief site = pair.Item1;
        SiteUserRoleLink item = pair.Item2;
        return new NodeRenderFragment(new SiteLinkButtonFragment(this.hook, this.isDisabled, site, item).Invoke);
      }
    }

    /// <summary>
    /// Content step for the linked-sites header: writes the role's userRole value as one frame and
    /// returns index + 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ValueFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;
      public ValueFragment(object content)
      {
        this.Content = content;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Style step for the linked-sites table. It appends the same background-color declaration as
    /// BackgroundStyleAppender.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class SurfaceStyleAppender
    {
      internal static StringBuilder Invoke(StringBuilder x)
      {
        return x.Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");
      }
    }

    [Serializable]
    internal sealed partial class SiteListContext : FSharpFunc<FSharpList<SiteBrief>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Role whose links are listed; its userRole value becomes the header of the name column.
      /// </summary>
      public Hooks.RoleWithSites roleSites;
      public IComponentHook hook;
      public bool isDisabled;
      /// <summary>
      /// Translation object read from the share store by SiteListTaskRenderer and kept with the
      /// rest of this builder's state.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;
      [DebuggerNonUserCode]
      internal SiteListContext(Hooks.RoleWithSites roleSites, IComponentHook hook, bool isDisabled, Fun.Blazor.I18n.I18n i18n)
      {
        this.roleSites = roleSites;
        this.hook = hook;
        this.isDisabled = isDisabled;
        this.i18n = i18n;
      }
      /// <summary>
      /// The sites linked to the role, one row each under the role's name: the site name and a
      /// button unlinking it. Links to sites that are not (or no longer) loaded are not shown.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<SiteBrief> sites)
      {
        // Rows follow the order of the role's links, not of the site list. A link that appears
        // twice in the list gives two rows.
        FSharpList<Tuple<SiteBrief, SiteUserRoleLink>> used = ListModule.Choose<SiteUserRoleLink, Tuple<SiteBrief, SiteUserRoleLink>>(new SiteLinkFinder(sites), this.roleSites.siteUserRoleLinks);
        // Two columns: the site name under the role header, then the unlink button under an Empty
        // header.
        var columns = new Tuple<NodeRenderFragment, FSharpFunc<Tuple<SiteBrief, SiteUserRoleLink>, NodeRenderFragment>>[]
        {
          Tuple.Create(new NodeRenderFragment(new ValueFragment((object) this.roleSites.userRole).Invoke), SiteLinkLabelFactory.Instance),
          Tuple.Create(LanriNor.Client.Logistics.LoadingFragments.Empty, (FSharpFunc<Tuple<SiteBrief, SiteUserRoleLink>, NodeRenderFragment>) new SiteLinkButtonFactory(this.hook, this.isDisabled)),
        };
        // A constant value; the table is rebuilt only when the bind in SiteListTaskRenderer calls
        // this again with a new list.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SiteTableFragment<Tuple<SiteBrief, SiteUserRoleLink>>(used, columns, SurfaceStyleAppender.Invoke).Invoke));
      }
    }

    /// <summary>A dense MudTable of the rows with the given columns (header, cell) and background style.</summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SiteTableFragment<T>
    {
      /// <summary>
      /// Rows of the table, passed to MudTable as Items.
      /// </summary>
      public IEnumerable<T> items;
      /// <summary>
      /// Columns in display order, each a header fragment paired with a cell builder that is called
      /// once per row.
      /// </summary>
      public IEnumerable<Tuple<NodeRenderFragment, FSharpFunc<T, NodeRenderFragment>>> columns;
      /// <summary>
      /// Appends style declarations to a pooled StringBuilder and returns that builder.
      /// </summary>
      public Func<StringBuilder, StringBuilder> style;
      public SiteTableFragment(IEnumerable<T> items, IEnumerable<Tuple<NodeRenderFragment, FSharpFunc<T, NodeRenderFragment>>> columns, Func<StringBuilder, StringBuilder> style)
      {
        this.items = items;
        this.columns = columns;
        this.style = style;
      }
      /// <summary>
      /// Uses fixed offsets: component at index, Items at +1, Dense at +2, Elevation at +3, style
      /// at +4, and the columns start at index + 5. The step returns whatever Table.WithColumns
      /// returns, so at index 0 the columns begin at 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTable<T>>(index);
        builder.AddAttribute(index + 1, "Items", this.items);
        builder.AddAttribute(index + 2, "Dense", true);
        // Elevation 0 draws the table flat, with no shadow.
        builder.AddAttribute(index + 3, "Elevation", 0);
        StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // ToString runs inside the try block, so the style string exists before the builder goes
          // back to the pool.
          builder.AddAttribute(index + 4, "style", this.style(styleBuilder).ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        // WithColumns gets null as its first argument and an attribute step that adds nothing and
        // returns its index unchanged.
        int next = LanriNor.Client.Share.Table.WithColumns<T>(null, new AttrRenderFragment((c, b, i) => i), this.columns).Invoke(comp, builder, index + 5);
        builder.CloseComponent();
        return next;
      }
    }

    /// <summary>
    /// Same mapping as LoadingStateSitesSelector (the list from Reloading or Loaded, otherwise
    /// empty), used by SiteListTaskRenderer.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStateSitesSelectorAlt : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>
    {
      [DebuggerNonUserCode]
      internal LoadingStateSitesSelectorAlt()
      {
      }
      public override FSharpList<SiteBrief> Invoke(LoadingState<FSharpList<SiteBrief>> x)
      {
        FSharpOption<FSharpList<SiteBrief>> defaultArg = x.IsReloading ? FSharpOption<FSharpList<SiteBrief>>.Some(((LoadingState<FSharpList<SiteBrief>>.Reloading) x).Item) : (x.IsLoaded ? FSharpOption<FSharpList<SiteBrief>>.Some(((LoadingState<FSharpList<SiteBrief>>.Loaded) x).Item) : (FSharpOption<FSharpList<SiteBrief>>) null);
        return Operators.DefaultArg<FSharpList<SiteBrief>>(defaultArg, FSharpList<SiteBrief>.Empty);
      }
      internal static readonly FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>> Instance = (FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>) new LoadingStateSitesSelectorAlt();
    }

    /// <summary>
    /// RenderFn for the linked-sites table. Like SiteListRenderer, it follows SitesHook's state,
    /// but it builds no header button and binds the list to SiteListContext.
    /// </summary>
    [Serializable]
    internal sealed class SiteListTaskRenderer : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
      public Hooks.RoleWithSites roleSites;
      public FSharpOption<bool> isDisabled;
      [DebuggerNonUserCode]
      internal SiteListTaskRenderer(Hooks.RoleWithSites roleSites, FSharpOption<bool> isDisabled)
      {
        this.roleSites = roleSites;
        this.isDisabled = isDisabled;
      }
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
      {
        IComponentHook hook = x.Item1;
        IShareStore store = x.Item2;
        // If no isDisabled value is given, the unlink buttons are enabled.
        bool disabled = Operators.DefaultArg<bool>(this.isDisabled, false);
        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
        DslAdaptive.AdaptiviewBuilder adaptBuilder = DslAdaptive.adapt;
        SiteListContext binder = new SiteListContext(this.roleSites, hook, disabled, i18n);
        ChangeableValue<LoadingState<FSharpList<SiteBrief>>> sitesState = LanriNor.Client.Components.Hooks_AppBasic.SitesHook(hook, (FSharpOption<bool>) null);
        // A change to sitesState passes through the Alt selector into SiteListContext, which
        // rebuilds the table.
        return Task.FromResult<NodeRenderFragment>(adaptBuilder.Run((IAdaptiveValue<NodeRenderFragment>) AValModule.bind<FSharpList<SiteBrief>, NodeRenderFragment>((FSharpFunc<FSharpList<SiteBrief>, IAdaptiveValue<NodeRenderFragment>>) binder, (IAdaptiveValue<FSharpList<SiteBrief>>) AValModule.map<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>((FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>) LoadingStateSitesSelectorAlt.Instance, (IAdaptiveValue<LoadingState<FSharpList<SiteBrief>>>) sitesState))));
      }
    }

    /// <summary>
    /// Mounts the linked-sites DIComponent. Like DiComponentFragment, it uses a new GUID key on
    /// every run, so each parent render replaces the instance. RenderFn takes index + 1, IsStatic
    /// index + 2, and the step returns index + 3.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DiComponentKeyedFragment
    {
      public Hooks.RoleWithSites roleSites;
      public FSharpOption<bool> isDisabled;
      public DiComponentKeyedFragment(Hooks.RoleWithSites roleSites, FSharpOption<bool> isDisabled)
      {
        this.roleSites = roleSites;
        this.isDisabled = isDisabled;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
        int keyIndex = index + 1;
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment keyFragment = new AttrRenderFragment(new ComponentKeyFragment(key).Invoke);
        int renderFnIndex = keyFragment.Invoke(comp, builder, keyIndex);
        builder.AddAttribute(renderFnIndex, "RenderFn", (object) new SiteListTaskRenderer(this.roleSites, this.isDisabled));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object) false);
        int nextIndex = isStaticIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }

    /// <summary>
    /// Attribute step that gives a MudItem xs = 6, half of MudGrid's twelve columns, at the given
    /// index; returns index + 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class ExtraSmallColumn
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object) 6);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a node fragment to Blazor's RenderFragment delegate. A RenderFragment starts its own
    /// sequence numbering, so the child starts at 0 and the index it returns is not needed.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RenderFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment child;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public RenderFragmentInvoker(NodeRenderFragment child, IComponent comp)
      {
        this.child = child;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.child.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Wraps a child in a MudItem. The attribute step writes from index + 1, and ChildContent goes
    /// at the index it returns. With ExtraSmallColumn at index 0: MudItem at 0, xs at 1,
    /// ChildContent at 2, result 3.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MudItemFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment child;
      public MudItemFragment(AttrRenderFragment attributes, NodeRenderFragment child)
      {
        this.attributes = attributes;
        this.child = child;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int index1 = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new RenderFragmentInvoker(this.child, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    /// <summary>
    /// Same as ExtraSmallColumn; this one is used for the second grid cell.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class ExtraSmallColumnAttributes
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object) 6);
        return index + 1;
      }
    }

    /// <summary>
    /// Same adapter as RenderFragmentInvoker, used by MudItemWrapperFragment; the child starts at
    /// sequence 0.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ChildRenderInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment child;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public ChildRenderInvoker(NodeRenderFragment child, IComponent comp)
      {
        this.child = child;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.child.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Same layout as MudItemFragment, used for the second grid cell, so for the same index it uses
    /// the same sequence numbers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MudItemWrapperFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment child;
      public MudItemWrapperFragment(AttrRenderFragment attributes, NodeRenderFragment child)
      {
        this.attributes = attributes;
        this.child = child;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int index1 = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new ChildRenderInvoker(this.child, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class RendersFragment
    {
      /// <summary>
      /// The grid cells in display order; RoleSitesContext passes the used cell first and the
      /// available cell second.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> renders;
      public RendersFragment(IEnumerable<NodeRenderFragment> renders)
      {
        this.renders = renders;
      }

        /// <summary>
        /// Passes the cells to LoadingFragments.Sequence from the given index and returns the index
        /// it reports.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
    }

    /// <summary>
    /// RenderFragment adapter that takes the component as an option; None becomes a null component.
    /// The fragment starts at sequence 0 in its own numbering.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class OptionalComponentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
      public OptionalComponentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class RoleSitesContext
    {
      /// <summary>
      /// Role shown in both grid cells.
      /// </summary>
      public Hooks.RoleWithSites roleSites;
      /// <summary>
      /// Plain flag, already resolved from its option by RoleSitesTaskFactory.
      /// </summary>
      public bool isDisabled;
      public RoleSitesContext(Hooks.RoleWithSites roleSites, bool isDisabled)
      {
        this.roleSites = roleSites;
        this.isDisabled = isDisabled;
      }
      /// <summary>
      /// Two half-width columns of a MudGrid: the role's sites on the left (each can be unlinked,
      /// arrow right) and the other sites on the right (each can be linked, arrow left).
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The flag is wrapped back into an option because the column builders take
        // FSharpOption<bool>.
        FSharpOption<bool> disabled = FSharpOption<bool>.Some(this.isDisabled);
        NodeRenderFragment used = new NodeRenderFragment(new MudItemFragment(new AttrRenderFragment(ExtraSmallColumn.Invoke), RoleSiteList.UsedSites(this.roleSites, disabled)).Invoke);
        NodeRenderFragment available = new NodeRenderFragment(new MudItemWrapperFragment(new AttrRenderFragment(ExtraSmallColumnAttributes.Invoke), RoleSiteList.AvailableSitesList(this.roleSites, disabled)).Invoke);
        NodeRenderFragment items = new NodeRenderFragment(new RendersFragment(new NodeRenderFragment[] { used, available }).Invoke);
        builder.OpenComponent<MudGrid>(index);
        // The grid sits at index and its ChildContent at index + 1, so the step returns index + 2.
        // comp is wrapped in Some, so the cells receive the real component.
        builder.AddAttribute(index + 1, "ChildContent", (MulticastDelegate) new RenderFragment(new OptionalComponentInvoker(items, FSharpOption<IComponent>.Some(comp)).Invoke));
        builder.CloseComponent();
        return index + 2;
      }
    }

    /// <summary>
    /// RenderFn of the outer DIComponent. It resolves the disabled flag (false if absent) and
    /// returns an already completed task holding a RoleSitesContext fragment; its Unit argument is
    /// ignored.
    /// </summary>
    [Serializable]
    internal sealed class RoleSitesTaskFactory : FSharpFunc<Unit, Task<NodeRenderFragment>>
    {
      public Hooks.RoleWithSites roleSites;
      public FSharpOption<bool> isDisabled;
      [DebuggerNonUserCode]
      internal RoleSitesTaskFactory(Hooks.RoleWithSites roleSites, FSharpOption<bool> isDisabled)
      {
        this.roleSites = roleSites;
        this.isDisabled = isDisabled;
      }
      public override Task<NodeRenderFragment> Invoke(Unit x)
      {
        bool item = Operators.DefaultArg<bool>(this.isDisabled, false);
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new RoleSitesContext(this.roleSites, item).Invoke));
      }
    }

    /// <summary>
    /// Mounts the outer DIComponent for a role, keyed by the roleSites value so that a different
    /// role value gives a new component instance. IsStatic is set to true.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RoleSitesComponentFragment
    {
      public Hooks.RoleWithSites roleSites;
      public FSharpOption<bool> isDisabled;
      public RoleSitesComponentFragment(Hooks.RoleWithSites roleSites, FSharpOption<bool> isDisabled)
      {
        this.roleSites = roleSites;
        this.isDisabled = isDisabled;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Unit>>(index);
        int renderFnIndex = index + 1;
        // SetKey keys the component opened just above and adds no frame, so RenderFn keeps index +
        // 1, IsStatic takes index + 2, and the step returns index + 3.
        builder.SetKey((object) this.roleSites);
        builder.AddAttribute(renderFnIndex, "RenderFn", (object) new RoleSitesTaskFactory(this.roleSites, this.isDisabled));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object) true);
        int nextIndex = isStaticIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }
  }
}
