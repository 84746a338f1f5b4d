/*
 * Builds the adaptive render fragment for the per-site cost center settings of the general config
 * form, as a chain of adaptive binds. A site list and its loading flag enter SiteBriefsRenderer,
 * which reads the cost center list from a hook and reduces its loading state to a list and a flag.
 * CostCentersLoadedFragment then keeps the selected site in a changeable value that starts at the
 * first site. SelectedSiteFragment combines that selection with the form's SiteCostCenterConfig
 * field and hands everything to SiteCostCentersFragment. Each stage captures its inputs in fields,
 * so a change upstream re-runs every stage below it, while CostCenterSection and
 * CostCenterToSiteConfig render the IFH row and build the updated config.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics.SmartBooker;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

public static partial class GeneralConfigView
{
    internal sealed partial class CostCenterToSiteConfig : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        /// <summary>
        /// Captures the site config that every later pick is copied from; the captured value is
        /// never refreshed, so each site config needs its own instance.
        /// </summary>
        internal CostCenterToSiteConfig(SiteCostCenterConfig siteCostCenter)
        {
            this.siteCostCenter = siteCostCenter;
        }

        /// <summary>
        /// Returns a new config equal to the captured one except for the final constructor
        /// argument, which takes the picked cost center's Nr; e.g. picking center 4711 on site 2's
        /// config yields site 2's values with 4711 in that last slot.
        /// </summary>
        public override SiteCostCenterConfig Invoke(CostCenter x)
        {
            return new SiteCostCenterConfig(
                siteCostCenter.siteNr,
                siteCostCenter.costCenterSpent,
                siteCostCenter.costCenterScrap,
                siteCostCenter.costCenterToolStore,
                siteCostCenter.costCenterRackStore,
                siteCostCenter.costCenterInspection,
                siteCostCenter.costCenterNotBookable,
                siteCostCenter.enableIfh,
                x.Nr);
        }
    }

    /// <summary>
    /// Holds everything one IFH cost center row needs, captured at construction, and renders that
    /// row only when IFH is enabled for the site.
    /// </summary>
    internal sealed class CostCenterSection
    {
        public bool isDisabled;
        public I18n i18n;
        public FSharpList<CostCenter> allCostCenters;
        public FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters;
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;
        public int siteNr;
        public SiteCostCenterConfig siteCostCenter;
        public bool enableIFH;

        public CostCenterSection(
            bool isDisabled,
            I18n i18n,
            FSharpList<CostCenter> allCostCenters,
            FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters,
            FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters,
            int siteNr,
            SiteCostCenterConfig siteCostCenter,
            bool enableIFH)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
            this.allCostCenters = allCostCenters;
            this.setSiteCostCenters = setSiteCostCenters;
            this.siteCostCenters = siteCostCenters;
            this.siteNr = siteNr;
            this.siteCostCenter = siteCostCenter;
            this.enableIFH = enableIFH;
        }

        /// <summary>
        /// Follows the render-tree convention of taking the next free sequence number and returning
        /// the one after what it used.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            // The region gives the row its own sequence numbering, so the row can start at 0 below
            // without clashing with the caller's numbers.
            builder.OpenRegion(sequence);
            // With IFH off the region stays empty, but it is still opened and closed, so the
            // caller's sequence numbering is the same in both cases.
            if (enableIFH)
            {
                // The row shows the site's current costCenterIfh value and uses
                // CostCenterToSiteConfig to build the replacement config when a cost center is
                // picked.
                SiteCostCenterRow(
                    isDisabled, i18n, allCostCenters, setSiteCostCenters, siteCostCenters,
                    siteNr, siteCostCenter, "CostCenterIFH", 1, siteCostCenter.costCenterIfh,
                    new CostCenterToSiteConfig(siteCostCenter)).Invoke(comp, builder, 0);
            }
            builder.CloseRegion();
            // A region takes up one sequence number in the caller, so the next free number is one
            // more, e.g. 7 in gives 8 out.
            return sequence + 1;
        }
    }

    internal sealed class NodeFragments
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeFragments(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Hands all nodes to LoadingFragments.Sequence with the caller's index and returns
        /// whatever next index it reports.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    internal sealed partial class SiteCostCentersFragment
        : FSharpFunc<Tuple<FSharpList<SiteCostCenterConfig>, FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public IComponentHook hook;
        public I18n i18n;
        public FSharpList<SiteBrief> sites;
        public bool isLoadingSites;
        public bool isLoadingAllCostCenters;
        public FSharpList<CostCenter> allCostCenters;
        public FSharpFunc<FSharpOption<int>, Unit> setSelectedSiteNr;
        public FSharpOption<int> selectedSiteNr;

        internal SiteCostCentersFragment(
            bool isDisabled,
            IComponentHook hook,
            I18n i18n,
            FSharpList<SiteBrief> sites,
            bool isLoadingSites,
            bool isLoadingAllCostCenters,
            FSharpList<CostCenter> allCostCenters,
            FSharpFunc<FSharpOption<int>, Unit> setSelectedSiteNr,
            FSharpOption<int> selectedSiteNr)
        {
            this.isDisabled = isDisabled;
            this.hook = hook;
            this.i18n = i18n;
            this.sites = sites;
            this.isLoadingSites = isLoadingSites;
            this.isLoadingAllCostCenters = isLoadingAllCostCenters;
            this.allCostCenters = allCostCenters;
            this.setSelectedSiteNr = setSelectedSiteNr;
            this.selectedSiteNr = selectedSiteNr;
        }
    }

    internal sealed class SelectedSiteFragment
        : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public AdaptiveForm<GeneralConfig, string> configForm;
        public IComponentHook hook;
        public I18n i18n;
        public FSharpList<SiteBrief> sites;
        public bool isLoadingSites;
        public bool isLoadingAllCostCenters;
        public FSharpList<CostCenter> allCostCenters;

        internal SelectedSiteFragment(
            bool isDisabled,
            AdaptiveForm<GeneralConfig, string> configForm,
            IComponentHook hook,
            I18n i18n,
            FSharpList<SiteBrief> sites,
            bool isLoadingSites,
            bool isLoadingAllCostCenters,
            FSharpList<CostCenter> allCostCenters)
        {
            this.isDisabled = isDisabled;
            this.configForm = configForm;
            this.hook = hook;
            this.i18n = i18n;
            this.sites = sites;
            this.isLoadingSites = isLoadingSites;
            this.isLoadingAllCostCenters = isLoadingAllCostCenters;
            this.allCostCenters = allCostCenters;
        }

        /// <summary>
        /// Splits the selection pair and binds SiteCostCentersFragment over the form's
        /// SiteCostCenterConfig field, so the section is rebuilt when the stored configs change as
        /// well as when the selection changes through the outer bind.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> selection)
        {
            var setSelectedSiteNr = selection.Item2;
            var selectedSiteNr = selection.Item1;
            return AValModule.bind(
                new SiteCostCentersFragment(isDisabled, hook, i18n, sites, isLoadingSites, isLoadingAllCostCenters, allCostCenters, setSelectedSiteNr, selectedSiteNr),
                configForm.UseField<FSharpList<SiteCostCenterConfig>>(config => config.SiteCostCenterConfig));
        }
    }

    internal sealed partial class SetSelectedSiteValue : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<int>> @this;
        public FSharpOption<int> x;

        /// <summary>
        /// Performs the actual write; it runs inside the transaction opened by SelectedSiteSetter,
        /// since FSharp.Data.Adaptive expects changeable values to be set within transact.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            @this.Value = x;
            // F# unit is represented as null at runtime, so null is the unit result.
            return null;
        }
    }

    internal sealed partial class SelectedSiteSetter : FSharpFunc<FSharpOption<int>, Unit>
    {
        public ChangeableValue<FSharpOption<int>> @this;

        public override Unit Invoke(FSharpOption<int> x)
        {
            // Wrapping the write in transact lets any event handler call the setter directly, and
            // dependents of the value are marked out of date when the transaction ends.
            return TransactionModule.transact(new SetSelectedSiteValue(@this, x));
        }
    }

    internal sealed class PairWithSetter
        : FSharpFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>
    {
        public FSharpFunc<FSharpOption<int>, Unit> setValue;

        internal PairWithSetter(FSharpFunc<FSharpOption<int>, Unit> setValue)
        {
            this.setValue = setValue;
        }

        /// <summary>
        /// Pairs every new selection with the same setter, so the next stage receives both from one
        /// adaptive value.
        /// </summary>
        public override Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> Invoke(FSharpOption<int> x)
        {
            return new Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(x, setValue);
        }
    }

    internal sealed class CostCentersLoadedFragment
        : FSharpFunc<Tuple<FSharpList<CostCenter>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public AdaptiveForm<GeneralConfig, string> configForm;
        public IComponentHook hook;
        public I18n i18n;
        public FSharpList<SiteBrief> sites;
        public bool isLoadingSites;

        internal CostCentersLoadedFragment(
            bool isDisabled,
            AdaptiveForm<GeneralConfig, string> configForm,
            IComponentHook hook,
            I18n i18n,
            FSharpList<SiteBrief> sites,
            bool isLoadingSites)
        {
            this.isDisabled = isDisabled;
            this.configForm = configForm;
            this.hook = hook;
            this.i18n = i18n;
            this.sites = sites;
            this.isLoadingSites = isLoadingSites;
        }

        /// <summary>
        /// Builds the selection state for the loaded cost centers and returns the section fragment
        /// that follows the current site selection.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<CostCenter>, bool> costCentersState)
        {
            var isLoadingAllCostCenters = costCentersState.Item2;
            var allCostCenters = costCentersState.Item1;
            var selectedSiteFragment = new SelectedSiteFragment(isDisabled, configForm, hook, i18n, sites, isLoadingSites, isLoadingAllCostCenters, allCostCenters);

            // The selection starts at the first site's Nr, or None when the site list is empty.
            var firstSite = SeqModule.TryHead(sites);
            var firstSiteNr = firstSite == null ? null : FSharpOption<int>.Some(firstSite.Value.Nr);
            // A new ChangeableValue is created on every run of this method, so any change in the
            // sites or cost centers feeding it resets the selection to the first site.
            var selectedSiteNr = new ChangeableValue<FSharpOption<int>>(firstSiteNr);
            // The setter is the only path to change the selection, and it always goes through a
            // transaction.
            FSharpFunc<FSharpOption<int>, Unit> setSelectedSiteNr = new SelectedSiteSetter(selectedSiteNr);

            // Maps the selection to a (value, setter) pair and binds it, so SelectedSiteFragment
            // runs again on each selection change.
            return AValModule.bind(
                selectedSiteFragment,
                AValModule.map(new PairWithSetter(setSelectedSiteNr), selectedSiteNr));
        }
    }

    internal sealed class CostCentersLoadingState
        : FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>
    {
        public FSharpList<CostCenter> defaultValue;

        internal CostCentersLoadingState(FSharpList<CostCenter> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Reduces a loading state to a list and a busy flag, so stages downstream never switch on
        /// the state themselves.
        /// </summary>
        public override Tuple<FSharpList<CostCenter>, bool> Invoke(LoadingState<FSharpList<CostCenter>> x)
        {
            switch (x)
            {
                // Loaded gives its list and false.
                case LoadingState<FSharpList<CostCenter>>.Loaded loaded:
                    return new Tuple<FSharpList<CostCenter>, bool>(loaded.Item, false);
                // Reloading keeps showing the previous list but reports true, so the UI can show
                // data while a refresh runs.
                case LoadingState<FSharpList<CostCenter>>.Reloading reloading:
                    return new Tuple<FSharpList<CostCenter>, bool>(reloading.Item, true);
                // Any other state has no list to show, so the default is used, with the flag taken
                // from IsLoading.
                default:
                    return new Tuple<FSharpList<CostCenter>, bool>(defaultValue, x.IsLoading);
            }
        }
    }

    internal sealed class SiteBriefsRenderer
        : FSharpFunc<Tuple<FSharpList<SiteBrief>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public AdaptiveForm<GeneralConfig, string> configForm;
        public IComponentHook hook;
        public I18n i18n;

        internal SiteBriefsRenderer(
            bool isDisabled,
            AdaptiveForm<GeneralConfig, string> configForm,
            IComponentHook hook,
            I18n i18n)
        {
            this.isDisabled = isDisabled;
            this.configForm = configForm;
            this.hook = hook;
            this.i18n = i18n;
        }

        /// <summary>
        /// Sites arrive already reduced to a list and a loading flag, matching what
        /// LoadingStateToSiteBriefs produces.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<SiteBrief>, bool> sitesState)
        {
            var sites = sitesState.Item1;
            var isLoadingSites = sitesState.Item2;
            var costCentersLoaded = new CostCentersLoadedFragment(isDisabled, configForm, hook, i18n, sites, isLoadingSites);
            // The cost center list comes from the component hook as an adaptive loading state.
            var allCostCenters = Hooks_AppBasic.CostCentersHook(hook, FSharpOption<bool>.None);
            // The empty list is the fallback until cost centers are loaded; the bind re-runs
            // CostCentersLoadedFragment whenever the cost center state changes.
            return AValModule.bind(
                costCentersLoaded,
                AValModule.map(new CostCentersLoadingState(FSharpList<CostCenter>.Empty), allCostCenters));
        }
    }

    internal sealed class LoadingStateToSiteBriefs
        : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, Tuple<FSharpList<SiteBrief>, bool>>
    {
        public FSharpList<SiteBrief> defaultValue;

        internal LoadingStateToSiteBriefs(FSharpList<SiteBrief> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Same reduction as CostCentersLoadingState, applied to the site list: Loaded gives false,
        /// Reloading keeps its list with true, and other states give the default list with the flag
        /// from IsLoading.
        /// </summary>
        public override Tuple<FSharpList<SiteBrief>, bool> Invoke(LoadingState<FSharpList<SiteBrief>> x)
        {
            switch (x)
            {
                case LoadingState<FSharpList<SiteBrief>>.Loaded loaded:
                    return new Tuple<FSharpList<SiteBrief>, bool>(loaded.Item, false);
                case LoadingState<FSharpList<SiteBrief>>.Reloading reloading:
                    return new Tuple<FSharpList<SiteBrief>, bool>(reloading.Item, true);
                default:
                    return new Tuple<FSharpList<SiteBrief>, bool>(defaultValue, x.IsLoading);
            }
        }
    }
}
