/*
 * Builds the smart booker's general configuration view as nested Blazor render fragments.
 * ConfigHostComponent opens a DI component keyed by the form and gives it ConfigRenderFunc. When
 * called with the component hook, share store and logistics API, ConfigRenderFunc resolves i18n
 * and builds adaptive sections for sites and audios plus a fixed list of barcode entries. It then
 * hands them all to GeneralConfigContent. The small fragment classes hold their inputs in fields
 * and write components and attributes to a RenderTreeBuilder, returning the next free sequence
 * number so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace LanriNor.Client.Logistics.SmartBooker;

public static partial class GeneralConfigView
{
    /// <summary>
    /// Lets a NodeRenderFragment serve as a plain RenderFragment by capturing the component it
    /// should be invoked with.
    /// </summary>
    [Serializable]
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
            // A None component is passed on as null, and the fragment starts at sequence 0 because
            // a RenderFragment writes with its own sequence numbering.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    [Serializable]
    internal sealed class TitleContentFragment
    {
        public NodeRenderFragment fragment;

        public TitleContentFragment(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Adds a single TitleContent attribute at index and returns index + 1, so a call at 4
        /// leaves 5 for the next writer.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
            // The component is wrapped in Some so the inner fragment is later invoked with this
            // same component.
            builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new OptionalComponentFragment(fragment, someComp).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Binds the barcodes fragment to one component so it can be used as a panel's ChildContent.
    /// </summary>
    [Serializable]
    internal sealed class BarcodesConfigFragment
    {
        public NodeRenderFragment barcodesConfig;
        public IComponent comp;

        public BarcodesConfigFragment(NodeRenderFragment barcodesConfig, IComponent comp)
        {
            this.barcodesConfig = barcodesConfig;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            barcodesConfig.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Renders one MudExpansionPanel with caller-supplied attributes and the barcodes fragment as
    /// its body.
    /// </summary>
    [Serializable]
    internal sealed class ExpansionPanelFragment
    {
        public NodeRenderFragment barcodesConfig;
        public AttrRenderFragment attrs;

        public ExpansionPanelFragment(NodeRenderFragment barcodesConfig, AttrRenderFragment attrs)
        {
            this.barcodesConfig = barcodesConfig;
            this.attrs = attrs;
        }

        /// <summary>
        /// Sequence trace: with index 0 the panel opens at 0 and attrs start at 1. If attrs add two
        /// attributes and return 3, ChildContent takes 3 and the method returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudExpansionPanel>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            // ChildContent follows the caller's attributes and is added before CloseComponent,
            // because Blazor only accepts attributes while the component is still open.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new BarcodesConfigFragment(barcodesConfig, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    [Serializable]
    internal sealed partial class FragmentSequence
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }

        /// <summary>
        /// Forwards the held fragments to LoadingFragments.Sequence with the same component,
        /// builder and starting index.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(fragments, comp, builder, index);
    }

    /// <summary>
    /// Plays the same role as OptionalComponentFragment and is used for the panels' child content.
    /// </summary>
    [Serializable]
    internal sealed class ChildContentFragment
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ChildContentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    [Serializable]
    internal sealed class ExpansionPanelsFragment
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public ExpansionPanelsFragment(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }

        /// <summary>
        /// Uses exactly two sequence numbers whatever the fragment count, because the fragments
        /// render inside the child content: index 2 opens the component at 2, puts ChildContent at
        /// 3 and returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudExpansionPanels>(index);
            // The fragment list is first joined into one NodeRenderFragment so
            // ChildContentFragment can invoke it from index 0.
            NodeRenderFragment content = new NodeRenderFragment(new FragmentSequence(fragments).Invoke);
            int next = index + 1;
            FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "ChildContent", (object)new RenderFragment(new ChildContentFragment(content, someComp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    [Serializable]
    internal sealed partial class LogisticsApiCall : FSharpFunc<Unit, Task<Unit>>
    {
        public LogisticsApi logisticsApi;

        internal LogisticsApiCall(LogisticsApi logisticsApi)
        {
            this.logisticsApi = logisticsApi;
        }
    }

    [Serializable]
    internal sealed partial class GeneralConfigContent
    {
        /// <summary>
        /// State captured for the content renderer: the disabled flag and form from the host, plus
        /// the API, i18n and the three section fragments resolved by ConfigRenderFunc.
        /// </summary>
        public bool isDisabled;
        public AdaptiveForm<GeneralConfig, string> configForm;
        public LogisticsApi logisticsApi;
        public Fun.Blazor.I18n.I18n i18n;
        public NodeRenderFragment costCentersConfig;
        public NodeRenderFragment audioesConfig;
        public NodeRenderFragment barcodesConfig;

        public GeneralConfigContent(bool isDisabled, AdaptiveForm<GeneralConfig, string> configForm, LogisticsApi logisticsApi, Fun.Blazor.I18n.I18n i18n, NodeRenderFragment costCentersConfig, NodeRenderFragment audioesConfig, NodeRenderFragment barcodesConfig)
        {
            this.isDisabled = isDisabled;
            this.configForm = configForm;
            this.logisticsApi = logisticsApi;
            this.i18n = i18n;
            this.costCentersConfig = costCentersConfig;
            this.audioesConfig = audioesConfig;
            this.barcodesConfig = barcodesConfig;
        }
    }

    /// <summary>
    /// Render function that DIComponent calls with its resolved services. It builds every section
    /// synchronously and wraps the result in a completed task.
    /// </summary>
    [Serializable]
    internal sealed class ConfigRenderFunc : FSharpFunc<Tuple<IComponentHook, IShareStore, LogisticsApi>, Task<NodeRenderFragment>>
    {
        public bool isDisabled;
        public AdaptiveForm<GeneralConfig, string> configForm;

        internal ConfigRenderFunc(bool isDisabled, AdaptiveForm<GeneralConfig, string> configForm)
        {
            this.isDisabled = isDisabled;
            this.configForm = configForm;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, LogisticsApi> services)
        {
            IComponentHook hook = services.Item1;
            IShareStore store = services.Item2;
            LogisticsApi logisticsApi = services.Item3;
            // Reads the current i18n value once, and this same instance is passed into each
            // section renderer below.
            Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;

            // The hook's site list is mapped to a (list, flag) pair, with an empty list given as
            // the fallback. That pair is bound so SiteBriefsRenderer rebuilds the cost-centers
            // section whenever it changes, and adapt.Run turns the result into a fragment.
            ChangeableValue<LoadingState<FSharpList<SiteBrief>>> siteBriefs = Hooks_AppBasic.SitesHook(hook, null);
            NodeRenderFragment costCentersConfig = DslAdaptive.adapt.Run(
                AValModule.bind<Tuple<FSharpList<SiteBrief>, bool>, NodeRenderFragment>(
                    new SiteBriefsRenderer(isDisabled, configForm, hook, i18n),
                    AValModule.map<LoadingState<FSharpList<SiteBrief>>, Tuple<FSharpList<SiteBrief>, bool>>(
                        new LoadingStateToSiteBriefs(FSharpList<SiteBrief>.Empty),
                        siteBriefs)));

            // Follows the same map-then-bind pattern for audios: UseAudios feeds
            // LoadingStateSplitter, and AudioListBinder rebuilds the audio section when the pair
            // changes.
            NodeRenderFragment audioesConfig = DslAdaptive.adapt.Run(
                AValModule.bind<Tuple<FSharpList<Audio>, bool>, NodeRenderFragment>(
                    new AudioListBinder(isDisabled, configForm, hook, i18n),
                    AValModule.map<LoadingState<FSharpList<Audio>>, Tuple<FSharpList<Audio>, bool>>(
                        new LoadingStateSplitter(FSharpList<Audio>.Empty),
                        Hooks.UseAudios(hook, null))));

            // Seven fixed barcode entries, each pairing a scan text with an i18n key. They are
            // handed to BarcodeFragmentSequence in this order.
            IEnumerable<NodeRenderFragment> barcodeEntries = new NodeRenderFragment[]
            {
                BarcodeEntry(i18n, "[X]pcs", "Widgets.Logistics.BarCodeSetNumber"),
                BarcodeEntry(i18n, "+[X]pcs", "Widgets.Logistics.BarCodeAdd"),
                BarcodeEntry(i18n, "-[X]pcs", "Widgets.Logistics.BarCodeMinus"),
                BarcodeEntry(i18n, "book", "Widgets.Logistics.BarCodeBook"),
                BarcodeEntry(i18n, "cancel", "Widgets.Logistics.BarCodeCancel"),
                BarcodeEntry(i18n, "fresh restart", "Widgets.Logistics.BarCodeFreshRestart"),
                BarcodeEntry(i18n, "log out", "Widgets.Logistics.BarCodeLogOut"),
            };
            NodeRenderFragment barcodesConfig = new NodeRenderFragment(new BarcodeFragmentSequence(barcodeEntries).Invoke);

            // Nothing here is awaited, so the result is returned as an already completed task.
            return Task.FromResult(new NodeRenderFragment(new GeneralConfigContent(isDisabled, configForm, logisticsApi, i18n, costCentersConfig, audioesConfig, barcodesConfig).Invoke));
        }
    }

    [Serializable]
    internal sealed class ConfigHostComponent
    {
        public bool isDisabled;
        public AdaptiveForm<GeneralConfig, string> configForm;

        public ConfigHostComponent(bool isDisabled, AdaptiveForm<GeneralConfig, string> configForm)
        {
            this.isDisabled = isDisabled;
            this.configForm = configForm;
        }

        /// <summary>
        /// Places the DI host for the whole config view. The services it resolves are the tuple
        /// that ConfigRenderFunc expects.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, LogisticsApi>>>(index);
            // Keying on the form instance makes Blazor treat a different form object as a new
            // component instead of reusing the old one with new parameters.
            builder.SetKey(configForm);
            int next = index + 1;
            // A fresh ConfigRenderFunc captures the current disabled flag and form for the DI
            // component to call.
            builder.AddAttribute(next, "RenderFn", (object)new ConfigRenderFunc(isDisabled, configForm));
            next++;
            builder.AddAttribute(next, "IsStatic", true);
            builder.CloseComponent();
            // Uses three sequence numbers: index 5 puts the component at 5, RenderFn at 6 and
            // IsStatic at 7, then returns 8.
            return next + 1;
        }
    }
}
