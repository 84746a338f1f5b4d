/*
 * Builds a searchable cost-center picker for per-site settings, mostly from small classes that
 * hold captured values and write into a Blazor render tree. Attribute setters wrap an inner
 * AttrRenderFragment. Each one lets the inner fragment write first, then adds its own attribute at
 * the sequence number that came back, and returns the next number, so the setters can be nested in
 * a chain. The search narrows the full cost-center list to the edited site and account type, then
 * by typed text, and sorts by caption. A value change turns the chosen cost center into a new site
 * config and hands it to UpdateSiteCostCenters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Logistics;
namespace LanriNor.Client.Logistics.SmartBooker;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

public static partial class GeneralConfigView
{
    /// <summary>
    /// Adapts a NodeRenderFragment, which needs a component and a start number, into a callback
    /// that takes only a RenderTreeBuilder. It always starts the nodes at sequence 0 and discards
    /// the number they return.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ComponentNodeFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IComponent comp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment nodes;

        public ComponentNodeFragment(IComponent comp, NodeRenderFragment nodes)
        {
            this.comp = comp;
            this.nodes = nodes;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            int num = nodes.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Carries the data an editor section works with: the component hook, the sites, every cost
    /// center, and the per-site configs paired with an integer.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class SiteCostCenterModel
    {
        public IComponentHook hook;

        public FSharpList<SiteBrief> sites;

        public FSharpList<CostCenter> allCostCenters;

        /// <summary>
        /// The integer in each pair is what gets compared with a site number when a config is
        /// replaced, so it names the site that owns the config.
        /// </summary>
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;

        public SiteCostCenterModel(IComponentHook hook, FSharpList<SiteBrief> sites, FSharpList<CostCenter> allCostCenters, FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters)
        {
            this.hook = hook;
            this.sites = sites;
            this.allCostCenters = allCostCenters;
            this.siteCostCenters = siteCostCenters;
        }
    }

    /// <summary>
    /// Same adapter shape as ComponentNodeFragment. MudSelectBuilder uses it to turn its child
    /// nodes into the select's ChildContent, bound to the given component.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ChildContentBinder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment nodes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IComponent comp;

        public ChildContentBinder(NodeRenderFragment nodes, IComponent comp)
        {
            this.nodes = nodes;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            int num = nodes.Invoke(comp, tb, 0);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class MudSelectBuilder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment attrs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment nodes;

        public MudSelectBuilder(AttrRenderFragment attrs, NodeRenderFragment nodes)
        {
            this.attrs = attrs;
            this.nodes = nodes;
        }

        /// <summary>
        /// Writes one MudSelect frame. The component opens at index, its attributes follow from
        /// index + 1, and ChildContent takes the number the attributes returned. Example: index 10
        /// with two attributes gives the component 10, the attributes 11 and 12, ChildContent 13,
        /// and a result of 14 for the next sibling.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelect<FSharpOption<int>>>(index);
            int num = attrs.Invoke(comp, builder, index + 1);
            // A new RenderFragment is made on each call, capturing comp, so the child nodes are
            // written later into the select's own content.
            builder.AddAttribute(num, "ChildContent", new RenderFragment(new ChildContentBinder(nodes, comp).Invoke));
            // ChildContent must be added before this close, because Blazor accepts attribute
            // frames only directly after the opening frame or after other attributes.
            builder.CloseComponent();
            return num + 1;
        }
    }

    /// <summary>
    /// A mapping function that returns newValue for every pair whose site number equals siteNr and
    /// keeps the existing config otherwise, producing a plain config list. Example: [(1, a), (2,
    /// b)] with siteNr 2 gives [a, newValue]. If two pairs share site 2, both are replaced; if none
    /// match, the configs come back unchanged.
    /// </summary>
    [Serializable]
    internal sealed class SiteCostCenterReplacer : FSharpFunc<Tuple<int, SiteCostCenterConfig>, SiteCostCenterConfig>
    {
        public int siteNr;

        public SiteCostCenterConfig newValue;

        [DebuggerNonUserCode]
        internal SiteCostCenterReplacer(int siteNr, SiteCostCenterConfig newValue)
        {
            this.siteNr = siteNr;
            this.newValue = newValue;
        }

        public override SiteCostCenterConfig Invoke(Tuple<int, SiteCostCenterConfig> tupledArg)
        {
            int item = tupledArg.Item1;
            SiteCostCenterConfig item2 = tupledArg.Item2;
            if (item == siteNr)
            {
                return newValue;
            }

            return item2;
        }
    }

    /// <summary>
    /// A predicate that is true only for a cost center whose Nr equals Number exactly.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterNrFilter : FSharpFunc<CostCenter, bool>
    {
        public int Number;

        [DebuggerNonUserCode]
        internal CostCenterNrFilter(int number)
        {
            this.Number = number;
        }

        public override bool Invoke(CostCenter x)
        {
            return x.Nr == Number;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class KeyAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<string, int> Key;

        public KeyAttributeSetter(Tuple<string, int> key)
        {
            this.Key = key;
        }

        /// <summary>
        /// SetKey tags the frame that is currently open with Key for diffing and adds no frame of
        /// its own, so the sequence number goes back unchanged. Tuple equality compares the items,
        /// so a new Tuple with the same text and number on a later render counts as the same key.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class LabelAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Label;

        public LabelAttributeSetter(AttrRenderFragment render, string label)
        {
            this.render = render;
            this.Label = label;
        }

        /// <summary>
        /// Inner attributes are written first, then Label takes the number they returned. Example:
        /// if the inner chain returns 5, Label goes at 5 and 6 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Label", (object)Label);
            return num + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class AdornmentAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        public AdornmentAttributeSetter(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            // The adornment position is fixed to Start for every picker built with this setter.
            builder.AddAttribute(num, "Adornment", Adornment.Start);
            return num + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class AdornmentIconAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        public AdornmentIconAttributeSetter(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            // The icon markup is a fixed string, added with the same write-then-add step as the
            // other setters.
            builder.AddAttribute(num, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
            return num + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class DisabledAttributeSetter
    {
        /// <summary>
        /// Copied in when the setter is built, so a change takes effect only when a new setter is
        /// made.
        /// </summary>
        public bool isDisabled;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        public DisabledAttributeSetter(bool isDisabled, AttrRenderFragment render)
        {
            this.isDisabled = isDisabled;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Disabled", isDisabled);
            return num + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ErrorAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool Error;

        public ErrorAttributeSetter(AttrRenderFragment render, bool error)
        {
            this.render = render;
            this.Error = error;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            // Error is a fixed flag captured at construction and placed at the number the inner
            // chain returned.
            builder.AddAttribute(num, "Error", Error);
            return num + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ValueAttributeSetter
    {
        public FSharpOption<CostCenter> currentValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        public ValueAttributeSetter(FSharpOption<CostCenter> currentValue, AttrRenderFragment render)
        {
            this.currentValue = currentValue;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            // An empty F# option is null at runtime, so None reaches the component as a null
            // value.
            builder.AddAttribute(num, "Value", (object)currentValue);
            return num + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class CostCenterSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters;

        /// <summary>
        /// A snapshot of the pairs taken when the handler was built; the update is computed from
        /// this list, not from any newer one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;

        public int siteNr;

        public FSharpFunc<CostCenter, SiteCostCenterConfig> setter;

        public CostCenterSetter(FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters, FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters, int siteNr, FSharpFunc<CostCenter, SiteCostCenterConfig> setter)
        {
            this.setSiteCostCenters = setSiteCostCenters;
            this.siteCostCenters = siteCostCenters;
            this.siteNr = siteNr;
            this.setter = setter;
        }

        internal void Invoke(FSharpOption<CostCenter> delegateArg0)
        {
            // Reads the chosen cost center out of the option, builds the site's new config with
            // setter, and passes it to UpdateSiteCostCenters with siteNr, the snapshot pairs and
            // the state setter.
            GeneralConfigView.UpdateSiteCostCenters(this.setSiteCostCenters, this.siteCostCenters, this.siteNr, this.setter.Invoke(delegateArg0.Value));
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ValueChangedAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;

        public int siteNr;

        public FSharpFunc<CostCenter, SiteCostCenterConfig> setter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        public ValueChangedAttributeSetter(FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters, FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters, int siteNr, FSharpFunc<CostCenter, SiteCostCenterConfig> setter, AttrRenderFragment render)
        {
            this.setSiteCostCenters = setSiteCostCenters;
            this.siteCostCenters = siteCostCenters;
            this.siteNr = siteNr;
            this.setter = setter;
            this.render = render;
        }

        /// <summary>
        /// Adds ValueChanged as an EventCallback whose receiver is comp. Blazor routes the event
        /// through that component, and a ComponentBase re-renders after the handler, so the new
        /// selection shows.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            // A fresh CostCenterSetter is built on each call from the captured fields, so the
            // callback always updates from the pairs this setter holds.
            builder.AddAttribute<FSharpOption<CostCenter>>(num, "ValueChanged", EventCallback.Factory.Create<FSharpOption<CostCenter>>(comp, new Action<FSharpOption<CostCenter>>(new CostCenterSetter(setSiteCostCenters, siteCostCenters, siteNr, setter).Invoke)));
            return num + 1;
        }
    }

    [Serializable]
    internal sealed class SiteCostCenterMatcher : FSharpFunc<CostCenter, bool>
    {
        public SiteCostCenterConfig siteCostCenter;

        public int costCenterType;

        [DebuggerNonUserCode]
        internal SiteCostCenterMatcher(SiteCostCenterConfig siteCostCenter, int costCenterType)
        {
            this.siteCostCenter = siteCostCenter;
            this.costCenterType = costCenterType;
        }

        /// <summary>
        /// True only when the account type equals costCenterType and the site number equals that of
        /// the edited config. Cost centers of another type or another site never pass, whatever the
        /// search text.
        /// </summary>
        public override bool Invoke(CostCenter x)
        {
            if (x.AccountTypeNr == costCenterType)
            {
                return x.SiteNr == siteCostCenter.siteNr;
            }

            return false;
        }
    }

    /// <summary>
    /// A shared stateless instance that CostCenterSearchFunc uses as its sort key.
    /// </summary>
    [Serializable]
    internal sealed class CaptionSelector : FSharpFunc<CostCenter, string>
    {
        [DebuggerNonUserCode]
        internal CaptionSelector()
        {
        }

        public override string Invoke(CostCenter x)
        {
            return x.Caption;
        }

        internal static readonly CaptionSelector Instance = new CaptionSelector();
    }

    [Serializable]
    internal sealed class CaptionContainsFilter : FSharpFunc<CostCenter, bool>
    {
        public string SearchText;

        [DebuggerNonUserCode]
        internal CaptionContainsFilter(string searchText)
        {
            this.SearchText = searchText;
        }

        public override bool Invoke(CostCenter x)
        {
            // A case-insensitive ordinal substring test on Caption. For example, "ware" matches
            // "Warehouse", and any caption contains the empty string.
            return x.Caption.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Serializable]
    internal sealed class CostCenterSearchFunc : FSharpFunc<string, Task<IEnumerable<CostCenter>>>
    {
        public FSharpList<CostCenter> allCostCenters;

        public SiteCostCenterConfig siteCostCenter;

        public int costCenterType;

        [DebuggerNonUserCode]
        internal CostCenterSearchFunc(FSharpList<CostCenter> allCostCenters, SiteCostCenterConfig siteCostCenter, int costCenterType)
        {
            this.allCostCenters = allCostCenters;
            this.siteCostCenter = siteCostCenter;
            this.costCenterType = costCenterType;
        }

        /// <summary>
        /// Works in three steps: keep the cost centers of the edited site and type, narrow them by
        /// caption if the query has text, then sort by caption. A null or empty query returns every
        /// site-and-type match. Whitespace is not trimmed, so " " keeps only captions that contain
        /// a space.
        /// </summary>
        public override Task<IEnumerable<CostCenter>> Invoke(string q)
        {
            // Seq filters are lazy, so this runs when the picker enumerates the result, against
            // the allCostCenters list captured at construction.
            IEnumerable<CostCenter> source = SeqModule.Filter<CostCenter>(new SiteCostCenterMatcher(siteCostCenter, costCenterType), allCostCenters);
            CaptionSelector sortKeyFunction = CaptionSelector.Instance;
            IEnumerable<CostCenter> source2;
            if (string.IsNullOrEmpty(q))
            {
                source2 = source;
            }
            else
            {
                source2 = SeqModule.Filter<CostCenter>(new CaptionContainsFilter(q), source);
            }

            // Task.FromResult returns a task that has already completed, so the search never
            // waits. F# string comparison is ordinal, so "Zeta" sorts before "alpha".
            return Task.FromResult<IEnumerable<CostCenter>>(SeqModule.SortBy<CostCenter, string>(sortKeyFunction, source2));
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class SearchFuncAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Task<IEnumerable<CostCenter>>> SearchFunc;

        public SearchFuncAttributeSetter(AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchFunc)
        {
            this.render = render;
            this.SearchFunc = searchFunc;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Same write-then-add step as the other setters, placing SearchFunc at the number the
            // inner chain returned.
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "SearchFunc", (object)SearchFunc);
            return num + 1;
        }
    }

    /// <summary>
    /// A shared instance that maps a cost center to its Caption, suited to ToStringFunc so the
    /// field shows captions.
    /// </summary>
    [Serializable]
    internal sealed class CaptionStringSelector : FSharpFunc<CostCenter, string>
    {
        [DebuggerNonUserCode]
        internal CaptionStringSelector()
        {
        }

        public override string Invoke(CostCenter x)
        {
            return x.Caption;
        }

        internal static readonly CaptionStringSelector Instance = new CaptionStringSelector();
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ToStringFuncAttributeSetter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CostCenter, string> ToStringFunc;

        public ToStringFuncAttributeSetter(AttrRenderFragment render, FSharpFunc<CostCenter, string> toStringFunc)
        {
            this.render = render;
            this.ToStringFunc = toStringFunc;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            // ToStringFunc takes the number after the inner chain, and the returned number moves
            // one past it.
            builder.AddAttribute(num, "ToStringFunc", (object)ToStringFunc);
            return num + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed partial class CostCenterEditorState
    {
        /// <summary>
        /// Holds one editor's captured values. Their names and types match the constructor
        /// arguments of the setters above, such as currentValue for ValueAttributeSetter and setter
        /// for CostCenterSetter.
        /// </summary>
        public bool isDisabled;

        public I18n i18n;

        public FSharpList<CostCenter> allCostCenters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;

        /// <summary>
        /// siteNr is passed on as the site key when an update is made. siteCostCenter.siteNr is the
        /// value SiteCostCenterMatcher compares cost centers against.
        /// </summary>
        public int siteNr;

        public SiteCostCenterConfig siteCostCenter;

        public string label;

        /// <summary>
        /// Matched against each cost center's AccountTypeNr during the search.
        /// </summary>
        public int costCenterType;

        /// <summary>
        /// Turns a chosen cost center into the site's new config when the selection changes.
        /// </summary>
        public FSharpFunc<CostCenter, SiteCostCenterConfig> setter;

        public FSharpOption<CostCenter> currentValue;
    }
}
