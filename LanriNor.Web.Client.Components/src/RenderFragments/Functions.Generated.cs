/*
 * Renders a site picker for the cost center charts as a Blazor render tree: a div capped at 200px
 * wide holding a MudSelect of optional SiteBrief values, whose options come from the user's loaded
 * sites. The node and attribute fragments share one rule: each takes the sequence index to start
 * at and returns the next free index, so fragments chain by passing results along. Attribute
 * fragments wrap one another, and each runs the one it wraps before adding its own attribute, so
 * the innermost is emitted first. Picking a site writes a ChangeableValue inside a transaction;
 * CostCenterBinding maps and binds that value so the picker and the cost center loading fragment
 * are rebuilt with the new selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Logistics;

namespace RenderFragments
{
  internal static partial class CostCenterCharts
  {
    internal partial class SelectedSiteChangeAttr
    {
      /// <summary>
      /// Runs the wrapped attribute chain first, then adds ValueChanged at the index it returned,
      /// so this callback lands after label, value and variant; it returns one past its own slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render.Invoke(comp, builder, index);
        // The F# setter is adapted to an Action through SiteSelectedCallback, and comp is passed
        // as the EventCallback receiver, so Blazor dispatches the change through that component.
        builder.AddAttribute<FSharpOption<SiteBrief>>(next, "ValueChanged", EventCallback.Factory.Create(comp, new Action<FSharpOption<SiteBrief>>(new CostCenterCharts.SiteSelectedCallback(setSelectedSite).Invoke)));
        return next + 1;
      }
    }
    /// <summary>
    /// Outermost link of the MudSelect attribute chain; it adds Margin.Dense after everything it
    /// wraps.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal class MarginAttr
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      public MarginAttr(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Margin", (object) Margin.Dense);
        return next + 1;
      }
    }
    /// <summary>
    /// Starts an attribute chain rather than wrapping one: it writes Value at the given index, so
    /// index 11 yields the attribute at 11 and a return of 12.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal class ValueAttr
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<SiteBrief> Selection;
      public ValueAttr(FSharpOption<SiteBrief> x)
      {
        this.Selection = x;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Value", (object) this.Selection);
        return index + 1;
      }
    }
    /// <summary>
    /// Text node used as an option's visible label; it takes exactly one sequence index.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal class ContentText
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;
      public ContentText(string x)
      {
        this.Text = x;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }
    /// <summary>
    /// Adapts a NodeRenderFragment to a Blazor RenderFragment by capturing comp, since
    /// RenderFragment only receives a builder.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal class ComponentChildFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public ComponentChildFragment(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        // Sequence numbers restart at 0 because the delegate renders as its own fragment rather
        // than inline with the parent's indices; the returned index is discarded.
        this.content.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// One MudSelectItem: the component frame takes index, attributes start at index + 1, and
    /// ChildContent goes at whatever index they return.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal class SiteOptionFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      public SiteOptionFragment(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudSelectItem<FSharpOption<SiteBrief>>>(index);
        // For an input of 10: component at 10, ValueAttr writes 11 and returns 12, ChildContent at
        // 12, result 13.
        int next = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new RenderFragment(new CostCenterCharts.ComponentChildFragment(this.content, comp).Invoke));
        // Closing the component consumes no sequence index, so the next sibling starts right after
        // ChildContent.
        builder.CloseComponent();
        return next + 1;
      }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal partial class OptionsFragment
    {
      /// <summary>
      /// One SiteOptionFragment per site, in the order of the site list.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> renders;
      public OptionsFragment(IEnumerable<NodeRenderFragment> renders)
      {
        this.renders = renders;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Each fragment continues at the index the one before it returned.
        int next = index;
        foreach (NodeRenderFragment render in this.renders)
          next = render.Invoke(comp, builder, next);
        // With no fragments the input index comes back unchanged and nothing is written.
        return next;
      }
    }
    /// <summary>
    /// Same adapter as ComponentChildFragment, except the component is held as an F# option.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal class ChildContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
      public ChildContentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }
      /// <summary>
      /// DefaultArg yields the held component when Some and null when None; SiteSelectorView always
      /// supplies Some(comp).
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) => this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal class SiteSelectorView
    {
      /// <summary>
      /// Localizer and captured state for one render; a new instance is built each time
      /// SiteSelectorState renders.
      /// </summary>
      public I18n Localizer;
      public LoadingState<FSharpList<SiteBrief>> userSites;
      public FSharpFunc<FSharpOption<SiteBrief>, Unit> setSelectedSite;
      public FSharpOption<SiteBrief> selectedSite;
      public SiteSelectorView(
        I18n i18n,
        LoadingState<FSharpList<SiteBrief>> userSites,
        FSharpFunc<FSharpOption<SiteBrief>, Unit> setSelectedSite,
        FSharpOption<SiteBrief> selectedSite)
      {
        this.Localizer = i18n;
        this.userSites = userSites;
        this.setSelectedSite = setSelectedSite;
        this.selectedSite = selectedSite;
      }
      /// <summary>
      /// Layout by index: div at index, style at index + 1, MudSelect at index + 2, attributes from
      /// index + 3, then ChildContent at the index the attribute chain returns. The return value is
      /// one past ChildContent, since closing frames consume no index.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        int styleIndex = index + 1;
        builder.AddAttribute(styleIndex, "style", "max-width: 200px; ");
        int selectIndex = styleIndex + 1;
        builder.OpenComponent<MudSelect<FSharpOption<SiteBrief>>>(selectIndex);
        int attrIndex = selectIndex + 1;

        // Localized label text, computed on each render so it follows the current culture of the
        // I18n instance.
        string label = this.Localizer.tran("Domain.Logistics.Site", Array.Empty<object>());
        AttrRenderFragment labelAttr = new AttrRenderFragment(new CostCenterCharts.LabelAttributeFragment(label).Invoke);
        // Chain order, innermost first: label, selected value, variant, change callback, margin;
        // calling render emits them in that order.
        AttrRenderFragment selectedAttr = new AttrRenderFragment(new CostCenterCharts.SelectedSiteAttributeFragment(this.selectedSite, labelAttr).Invoke);
        AttrRenderFragment variantAttr = new AttrRenderFragment(new CostCenterCharts.VariantAttributeFragment(selectedAttr).Invoke);
        AttrRenderFragment changeAttr = new AttrRenderFragment(new CostCenterCharts.SelectedSiteChangeAttr(this.setSelectedSite, variantAttr).Invoke);
        AttrRenderFragment render = new AttrRenderFragment(new CostCenterCharts.MarginAttr(changeAttr).Invoke);

        FSharpList<SiteBrief> sites;
        // Only Loaded and Reloading carry a list; any other state renders an empty select, so
        // during reloading the previous sites stay visible.
        if (this.userSites is LoadingState<FSharpList<SiteBrief>>.Loaded loaded)
          sites = loaded.Item;
        else if (this.userSites is LoadingState<FSharpList<SiteBrief>>.Reloading reloading)
          sites = reloading.Item;
        else
          sites = FSharpList<SiteBrief>.Empty;

        // Collects the option fragments into an F# list in site order; Close returns the finished
        // list.
        ListCollector<NodeRenderFragment> listCollector1 = default(ListCollector<NodeRenderFragment>);
        foreach (SiteBrief site in sites) {
          // Options use Some(site) so that None stays free to mean no site selected.
          FSharpOption<SiteBrief> fsharpOption1 = FSharpOption<SiteBrief>.Some(site);
          AttrRenderFragment valueAttr = new AttrRenderFragment(new CostCenterCharts.ValueAttr(fsharpOption1).Invoke);
          NodeRenderFragment text = new NodeRenderFragment(new CostCenterCharts.ContentText(site.Name).Invoke);

          listCollector1.Add(new NodeRenderFragment(new CostCenterCharts.SiteOptionFragment(valueAttr, text).Invoke));
        }
        IEnumerable<NodeRenderFragment> renders = listCollector1.Close();
        NodeRenderFragment fragment = new NodeRenderFragment(new CostCenterCharts.OptionsFragment(renders).Invoke);
        // Attributes are emitted only now, after the options are prepared but before ChildContent,
        // which must follow the component's attributes.
        int childIndex = render.Invoke(comp, builder, attrIndex);
        // Wrapping comp in Some makes ChildContentFragment pass this component, not null, to the
        // option fragments.
        FSharpOption<IComponent> fsharpOption2 = FSharpOption<IComponent>.Some(comp);

        builder.AddAttribute(childIndex, "ChildContent", (object) new RenderFragment(new CostCenterCharts.ChildContentFragment(fragment, fsharpOption2).Invoke));
        int result = childIndex + 1;
        builder.CloseComponent();
        builder.CloseElement();
        return result;
      }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal partial class SiteSelectorState
    {
      public I18n Localizer;
      public LoadingState<FSharpList<SiteBrief>> userSites;
      public FSharpFunc<FSharpOption<SiteBrief>, Unit> setSelectedSite;
      public FSharpOption<SiteBrief> selectedSite;
      /// <summary>
      /// Stores the four values and, on Invoke, hands them to a new SiteSelectorView, so each
      /// render reads the selection and site list captured here.
      /// </summary>
      public SiteSelectorState(
        I18n i18n,
        LoadingState<FSharpList<SiteBrief>> userSites,
        FSharpFunc<FSharpOption<SiteBrief>, Unit> setSelectedSite,
        FSharpOption<SiteBrief> selectedSite)
      {
        this.Localizer = i18n;
        this.userSites = userSites;
        this.setSelectedSite = setSelectedSite;
        this.selectedSite = selectedSite;
      }

      /// <summary>
      /// The site select of the filter bar.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        new CostCenterCharts.SiteSelectorView(this.Localizer, this.userSites, this.setSelectedSite, this.selectedSite).Invoke(comp, builder, index);
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal partial class NodesFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;
      public NodesFragment(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }

      /// <summary>
      /// Renders the cost center loading fragment and then the site selector one after the other,
      /// each starting where the previous stopped.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Each fragment continues at the index the one before it returned.
        int next = index;
        foreach (NodeRenderFragment render in this.nodes)
          next = render.Invoke(comp, builder, next);
        return next;
      }
    }
    /// <summary>
    /// Turns a (selected site, setter) pair into an adaptive node fragment; CostCenterBinding
    /// re-invokes it through AVal.bind whenever the pair changes.
    /// </summary>
    [Serializable]
    internal class SiteSelectorBinding : 
      FSharpFunc<Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Captured from CostCenterBinding; costCenters is fixed for this instance, so a new cost
      /// center state builds a new binding.
      /// </summary>
      public I18n Localizer;
      public LoadingState<FSharpList<SiteBrief>> userSites;
      public LoadingState<FSharpList<CostCenter>> costCenters;
      [DebuggerNonUserCode]
      internal SiteSelectorBinding(
        I18n i18n,
        LoadingState<FSharpList<SiteBrief>> userSites,
        LoadingState<FSharpList<CostCenter>> costCenters)
      {
        this.Localizer = i18n;
        this.userSites = userSites;
        this.costCenters = costCenters;
      }
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(
        Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>> selection)
      {
        FSharpFunc<FSharpOption<SiteBrief>, Unit> setValue = selection.Item2;
        FSharpOption<SiteBrief> value = selection.Item1;
        // Two children in fixed order: the cost center loading view first, then the site selector.
        IEnumerable<NodeRenderFragment> fragments = (IEnumerable<NodeRenderFragment>) new NodeRenderFragment[2]
        {
          new NodeRenderFragment(new CostCenterCharts.CostCenterLoadingFragment(userSites, costCenters).Invoke), 
          new NodeRenderFragment(new CostCenterCharts.SiteSelectorState(Localizer, userSites, setValue, value).Invoke)
        };
        // The result is a constant because everything it needs is already in the tuple; updates
        // arrive through bind calling Invoke again with a new tuple.
        return (FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>) FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new CostCenterCharts.NodesFragment(fragments).Invoke));
      }
    }
    /// <summary>
    /// Thunk run inside a transaction to store one site choice; None clears the selection.
    /// </summary>
    [Serializable]
    internal class SelectSiteAction : FSharpFunc<Unit, Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<SiteBrief>> selectedSite;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<SiteBrief> Site;
      [DebuggerNonUserCode]
      internal SelectSiteAction(FSharp.Data.Adaptive.ChangeableValue<FSharpOption<SiteBrief>> selectedSite, FSharpOption<SiteBrief> x)
      {
        this.selectedSite = selectedSite;
        this.Site = x;
      }
      public override Unit Invoke(Unit unitVar0)
      {
        this.selectedSite.Value = this.Site;
        // Unit is returned as null, which is how F# represents the unit value.
        return (Unit) null;
      }
    }
    /// <summary>
    /// Setter given to the select: each call wraps the write in transact, so dependents of
    /// selectedSite, including the map and bind below, are marked out of date and re-evaluated.
    /// </summary>
    [Serializable]
    internal class SiteSelectionSetter : FSharpFunc<FSharpOption<SiteBrief>, Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<SiteBrief>> selectedSite;
      [DebuggerNonUserCode]
      internal SiteSelectionSetter(FSharp.Data.Adaptive.ChangeableValue<FSharpOption<SiteBrief>> selectedSite) => this.selectedSite = selectedSite;
      public override Unit Invoke(FSharpOption<SiteBrief> x) => FSharp.Data.Adaptive.TransactionModule.transact<Unit>((FSharpFunc<Unit, Unit>) new CostCenterCharts.SelectSiteAction(this.selectedSite, x));
    }
    /// <summary>
    /// Pairs each selected value with the same setter instance, so every emitted tuple carries the
    /// setter that writes back to selectedSite.
    /// </summary>
    [Serializable]
    internal class SiteValueTuple : 
      FSharpFunc<FSharpOption<SiteBrief>, Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpOption<SiteBrief>, Unit> setValue;
      [DebuggerNonUserCode]
      internal SiteValueTuple(FSharpFunc<FSharpOption<SiteBrief>, Unit> setValue) => this.setValue = setValue;
      public override Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>> Invoke(
        FSharpOption<SiteBrief> x)
      {
        return new Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>(x, this.setValue);
      }
    }
    /// <summary>
    /// Entry point for one cost center loading state: it builds the site selector binding and ties
    /// it to the changeable selected site.
    /// </summary>
    [Serializable]
    internal class CostCenterBinding : 
      FSharpFunc<LoadingState<FSharpList<CostCenter>>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n Localizer;
      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<SiteBrief>> selectedSite;
      public LoadingState<FSharpList<SiteBrief>> userSites;
      [DebuggerNonUserCode]
      internal CostCenterBinding(
        I18n i18n,
        FSharp.Data.Adaptive.ChangeableValue<FSharpOption<SiteBrief>> selectedSite,
        LoadingState<FSharpList<SiteBrief>> userSites)
      {
        this.Localizer = i18n;
        this.selectedSite = selectedSite;
        this.userSites = userSites;
      }
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(
        LoadingState<FSharpList<CostCenter>> costCenters)
      {
        CostCenterCharts.SiteSelectorBinding fun = new CostCenterCharts.SiteSelectorBinding(Localizer, userSites, costCenters);
        FSharpFunc<FSharpOption<SiteBrief>, Unit> f = (FSharpFunc<FSharpOption<SiteBrief>, Unit>) new CostCenterCharts.SiteSelectionSetter(this.selectedSite);
        // Data path: selectedSite is mapped to (value, setter), then bound to SiteSelectorBinding;
        // choosing a site runs the setter, updates selectedSite, produces a new tuple and a new
        // fragment.
        return FSharp.Data.Adaptive.AValModule.bind<Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>, NodeRenderFragment>((FSharpFunc<Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>) fun, FSharp.Data.Adaptive.AValModule.map<FSharpOption<SiteBrief>, Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>>((FSharpFunc<FSharpOption<SiteBrief>, Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>>) new CostCenterCharts.SiteValueTuple(f), (FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<SiteBrief>>) this.selectedSite));
      }
    }
    [Serializable]
    internal partial class SiteCostCenterBinding : 
      FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Captured state: the localizer, the changeable selected site shared with the bindings
      /// above, and the component hook.
      /// </summary>
      public I18n Localizer;
      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<SiteBrief>> selectedSite;
      public IComponentHook hook;
    }
  }
}
