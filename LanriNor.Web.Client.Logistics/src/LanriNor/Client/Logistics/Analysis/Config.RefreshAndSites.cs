/*
 * Renders the analysis configuration's refresh-period numeric field and its site selector as
 * Fun.Blazor render fragments over MudBlazor components, with each class acting as a closure whose
 * Invoke fits a fragment delegate. Every Invoke of the (comp, builder, index) shape writes at
 * sequence number index and returns the first number it did not use. Callers chain fragments by
 * passing one result into the next call. The factories turn a form field binding (a current value
 * paired with its F# setter) into a constant adaptive fragment, and SitesFormRenderer rebuilds the
 * site fragment whenever the SiteNr binding changes. LoadingStateSitesConverter reduces a loading
 * state of the site list to a plain list.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Fun.Blazor.I18n;
using MudBlazor;
using LanriNor.Share;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using SiteBinding = System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.Unit>>;
using IntBinding = System.Tuple<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>;

namespace LanriNor.Client.Logistics.Analysis;

public static partial class Config
{
    /// <summary>
    /// Holds a translator and the refresh-period binding so that Invoke can serve as a
    /// NodeRenderFragment for one MudNumericField&lt;int&gt;.
    /// </summary>
    internal sealed class RefreshPeriodFieldRenderer
    {
        public I18n i18n;
        public IntBinding binding;

        public RefreshPeriodFieldRenderer(I18n i18n, IntBinding binding)
        {
            this.i18n = i18n;
            this.binding = binding;
        }

        /// <summary>
        /// Worked example with index 10 and a label that uses one number: the field opens at 10,
        /// the label takes 11, Value goes at 12 and ValueChanged at 13, and the method returns 14.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudNumericField<int>>(index);
            // Looks up the label text by translation key, with no format arguments.
            string labelText = i18n.tran("Widgets.Analysis.RefreshPeriod", Array.Empty<object>());
            AttrRenderFragment label = new AttrRenderFragment(new LabelFragment(labelText).Invoke);
            int value = binding.Item1;
            FSharpFunc<int, Unit> setValue = binding.Item2;
            // The label's attributes take numbers from index + 1, and Value and ValueChanged
            // continue from the label's result, so no two attributes share a sequence number.
            int next = label.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Value", (object)value);
            // The EventCallback is created with comp as its receiver, so the component handles the
            // change when the field invokes the setter.
            builder.AddAttribute<int>(next + 1, "ValueChanged", EventCallback.Factory.Create<int>(comp, new Action<int>(new IntCallbackInvoker(setValue).Invoke)));
            builder.CloseComponent();
            // next and next + 1 were used by Value and ValueChanged, and CloseComponent consumes
            // no number.
            return next + 2;
        }
    }

    /// <summary>
    /// Maps an int binding to an adaptive fragment, so it can be passed wherever an F# function
    /// from binding to fragment is expected.
    /// </summary>
    internal sealed class RefreshPeriodFieldFactory : FSharpFunc<IntBinding, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;

        internal RefreshPeriodFieldFactory(I18n i18n)
        {
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(IntBinding binding)
        {
            // The value is constant, so a fragment reflects only the binding it was built from,
            // and a new binding needs another call to Invoke.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RefreshPeriodFieldRenderer(i18n, binding).Invoke));
        }
    }

    /// <summary>
    /// Attribute-only fragment that sets the component's Label and uses exactly one sequence
    /// number.
    /// </summary>
    internal sealed class LabelAttribute
    {
        public string label;

        public LabelAttribute(string label)
        {
            this.label = label;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", (object)label);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts an F# callback to an Action, as EventCallback.Factory requires, and discards the Unit
    /// result.
    /// </summary>
    internal sealed class OptionIntCallback
    {
        public FSharpFunc<FSharpOption<int>, Unit> Callback;

        public OptionIntCallback(FSharpFunc<FSharpOption<int>, Unit> callback)
        {
            Callback = callback;
        }

        internal void Invoke(FSharpOption<int> value)
        {
            Callback.Invoke(value);
        }
    }

    /// <summary>
    /// Two-way binding pair for an optional int component: it writes the current value and the
    /// change handler that passes new values to the F# setter.
    /// </summary>
    internal sealed class OptionIntValueBinding
    {
        public FSharpOption<int> value;
        public FSharpFunc<FSharpOption<int>, Unit> Callback;

        public OptionIntValueBinding(FSharpOption<int> value, FSharpFunc<FSharpOption<int>, Unit> callback)
        {
            this.value = value;
            Callback = callback;
        }

        /// <summary>
        /// Uses index for Value and index + 1 for ValueChanged, then returns index + 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)value);
            builder.AddAttribute<FSharpOption<int>>(index + 1, "ValueChanged", EventCallback.Factory.Create<FSharpOption<int>>(comp, new Action<FSharpOption<int>>(new OptionIntCallback(Callback).Invoke)));
            return index + 2;
        }
    }

    internal sealed class SequencedRenderFragment
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public SequencedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// The second fragment starts where the first stopped. For example, if render starts at 5
        /// and uses three numbers, render2 starts at 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    internal sealed class OptionValueAttribute
    {
        public FSharpOption<object> value;

        public OptionValueAttribute(FSharpOption<object> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Passes the option itself as Value, not its contents, to match select items typed as
            // FSharpOption<object>.
            builder.AddAttribute(index, "Value", (object)value);
            return index + 1;
        }
    }

    internal static class Separator
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Writes a fixed separator text at one sequence number.
            builder.AddContent(index, "---");
            return index + 1;
        }
    }

    /// <summary>
    /// Child-content closure that replays a node fragment for the captured component.
    /// </summary>
    internal sealed class ObjectSelectItemContent
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ObjectSelectItemContent(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Starts at 0 because a RenderFragment delegate writes its own content sequence,
            // separate from the numbers of the parent builder.
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class ObjectSelectItemFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ObjectSelectItemFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Opens a select item, applies the given attributes from index + 1, and adds ChildContent
        /// at the number those attributes return, which is why the result is next + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelectItem<FSharpOption<object>>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ObjectSelectItemContent(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class OptionIntValueAttribute
    {
        public FSharpOption<int> value;

        public OptionIntValueAttribute(FSharpOption<int> value)
        {
            this.value = value;
        }

        /// <summary>
        /// Same single Value attribute as OptionValueAttribute, but typed for optional int items.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)value);
            return index + 1;
        }
    }

    internal sealed class TextContent
    {
        public string text;

        public TextContent(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Adds plain text content and uses one sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    internal sealed class NodeContentClosure
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public NodeContentClosure(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Also starts at 0, for the same reason as ObjectSelectItemContent: the content
            // belongs to the child's own sequence.
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class OptionIntSelectItemFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public OptionIntSelectItemFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Same layout as ObjectSelectItemFragment, for items whose value is an optional int.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelectItem<FSharpOption<int>>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new NodeContentClosure(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class RenderSequence
    {
        public IEnumerable<NodeRenderFragment> renders;

        public RenderSequence(IEnumerable<NodeRenderFragment> renders)
        {
            this.renders = renders;
        }

        /// <summary>
        /// Passes the whole sequence and the current index to LoadingFragments.Sequence and returns
        /// its result as the next free number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
    }

    internal sealed class OptionalComponentFragment
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // When comp is None, DefaultArg supplies null, so the fragment receives a null
            // component.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class SitesBindingState
    {
        /// <summary>
        /// Captures the translator, the site list and the SiteNr binding, so that Invoke can be
        /// wrapped as the node fragment built in SitesBindingRenderFactory.
        /// </summary>
        public I18n i18n;
        public FSharpList<SiteBrief> sites;
        public SiteBinding binding;

        public SitesBindingState(I18n i18n, FSharpList<SiteBrief> sites, SiteBinding binding)
        {
            this.i18n = i18n;
            this.sites = sites;
            this.binding = binding;
        }
    }

    /// <summary>
    /// Captures the translator and the site list once, then builds a fragment for each SiteNr
    /// binding it is given.
    /// </summary>
    internal sealed class SitesBindingRenderFactory : FSharpFunc<SiteBinding, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;
        public FSharpList<SiteBrief> sites;

        internal SitesBindingRenderFactory(I18n i18n, FSharpList<SiteBrief> sites)
        {
            this.i18n = i18n;
            this.sites = sites;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(SiteBinding binding)
        {
            // Each call creates a new state object, so a changed binding always produces a fresh
            // fragment instead of mutating an old one.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SitesBindingState(i18n, sites, binding).Invoke));
        }
    }

    internal sealed class SitesFormRenderer : FSharpFunc<FSharpList<SiteBrief>, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;
        public AdaptiveForm<AnalysisConfig, string> configForm;

        internal SitesFormRenderer(I18n i18n, AdaptiveForm<AnalysisConfig, string> configForm)
        {
            this.i18n = i18n;
            this.configForm = configForm;
        }

        /// <summary>
        /// Produces the site-selector fragment for one list of sites.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<SiteBrief> sites)
        {
            // AValModule.bind re-runs the factory each time the adaptive SiteNr field binding
            // changes, and the result follows the latest constant fragment.
            return AValModule.bind<SiteBinding, NodeRenderFragment>(
                new SitesBindingRenderFactory(i18n, sites),
                configForm.UseField<FSharpOption<int>>(x => x.SiteNr));
        }
    }

    internal sealed partial class LoadingStateSitesConverter : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>
    {
        internal LoadingStateSitesConverter()
        {
        }

        /// <summary>
        /// Gives the site list for states that carry data and an empty list for all others, so
        /// callers never need to inspect the loading state.
        /// </summary>
        public override FSharpList<SiteBrief> Invoke(LoadingState<FSharpList<SiteBrief>> state)
        {
            switch (state)
            {
                case LoadingState<FSharpList<SiteBrief>>.Loaded loaded:
                    return loaded.Item;
                // Reloading still carries the previously loaded list, so the sites stay available
                // while a refresh is running.
                case LoadingState<FSharpList<SiteBrief>>.Reloading reloading:
                    return reloading.Item;
                default:
                    // Any other state yields an empty list, so the selector shows no sites.
                    return FSharpList<SiteBrief>.Empty;
            }
        }
    }
}
