/*
 * Builds the cost-center (account) field of a location detail form out of small function objects
 * and render callbacks. LoadingStateSplitter2 turns a loading state into a pair of cost centers
 * and a loading flag. LocationCostCenterFormBuilder filters that list with
 * CostCenterAccountFilter, sorts it by caption and binds the form's AccountNr field to
 * AccountFieldFactory. The factory shows either a loader or a labelled field whose edit view is a
 * MudBlazor autocomplete. The autocomplete's attributes come from a chain of renderers: each one
 * calls the renderer it wraps, adds its own attribute at the returned sequence number, and hands
 * back the next free number.
 */
namespace ToolDuploColumns;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using Fun.Result;
using System;
using System.Collections.Generic;
using static System.StringComparison;
using System.Linq;
using System.Threading.Tasks;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using BasicControls = LanriNor.Client.Share.BasicControls.LabelField;
using LanriNor.Share.Process;
using I18n = Fun.Blazor.I18n.I18n;
using Unit = Microsoft.FSharp.Core.Unit;

internal static partial class LocationDetailComponents
{
    internal sealed partial class AccountNrMatcher : FSharpFunc<CostCenter, bool>
    {
        public override bool Invoke(CostCenter x)
        {
            // A missing account number (F# None, which is null here) matches no cost center, so
            // TryFind then yields None.
            return accountNr != null && accountNr.Value == x.Nr;
        }
    }

    internal sealed class ClearAccountNrHandler : FSharpFunc<Unit, Unit>
    {
        public FSharpFunc<FSharpOption<int>, Unit> setAccountNr;

        internal ClearAccountNrHandler(FSharpFunc<FSharpOption<int>, Unit> setAccountNr)
        {
            this.setAccountNr = setAccountNr;
        }

        public override Unit Invoke(Unit _)
        {
            // Passing null sends F# None, so clicking the clear button sets the form's account
            // number to none.
            return setAccountNr.Invoke(null);
        }
    }

    internal sealed class ClearableTextRenderer
    {
        public FSharpFunc<Unit, Unit> ClearHandler;

        public ClearableTextRenderer(FSharpFunc<Unit, Unit> clearHandler)
        {
            ClearHandler = clearHandler;
        }

        /// <summary>
        /// Writes four attributes at index to index+3 and returns index+4, so the next renderer in
        /// the chain starts right after them.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Margin", (object)Margin.Dense);
            builder.AddAttribute(index + 1, "Variant", (object)Variant.Outlined);
            builder.AddAttribute(index + 2, "Clearable", (object)true);
            builder.AddAttribute(index + 3, "OnClearButtonClick", (object)ClearHandler);
            return index + 4;
        }
    }

    internal sealed class CostCenterValueRenderer
    {
        public FSharpOption<CostCenter> costCenter;
        public AttrRenderFragment render;

        public CostCenterValueRenderer(FSharpOption<CostCenter> costCenter, AttrRenderFragment render)
        {
            this.costCenter = costCenter;
            this.render = render;
        }

        /// <summary>
        /// Lets the wrapped renderer write its attributes first, then puts the selected cost center
        /// at the number it returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render(comp, builder, index);
            builder.AddAttribute(next, "Value", (object)costCenter);
            return next + 1;
        }
    }

    internal sealed class AccountNrSelector : FSharpFunc<FSharpOption<CostCenter>, Unit>
    {
        public FSharpFunc<FSharpOption<int>, Unit> setAccountNr;

        internal AccountNrSelector(FSharpFunc<FSharpOption<int>, Unit> setAccountNr)
        {
            this.setAccountNr = setAccountNr;
        }

        /// <summary>
        /// Turns the picked cost center, or None when nothing is picked, into an account number and
        /// writes it back through the form's setter.
        /// </summary>
        public override Unit Invoke(FSharpOption<CostCenter> x)
        {
            return setAccountNr.Invoke(TryGetCostCenterNr(x));
        }
    }

    internal sealed class ValueChangedCallbackInvoker
    {
        public FSharpFunc<FSharpOption<CostCenter>, Unit> Handler;

        public ValueChangedCallbackInvoker(FSharpFunc<FSharpOption<CostCenter>, Unit> handler)
        {
            Handler = handler;
        }

        /// <summary>
        /// Adapts the F# handler to an Action so it can be wrapped in a Blazor EventCallback; the
        /// Unit result is dropped.
        /// </summary>
        internal void Invoke(FSharpOption<CostCenter> costCenter)
        {
            Handler.Invoke(costCenter);
        }
    }

    internal sealed class ValueChangedRenderer2
    {
        public AttrRenderFragment render;
        public FSharpFunc<FSharpOption<CostCenter>, Unit> Handler;

        public ValueChangedRenderer2(AttrRenderFragment render, FSharpFunc<FSharpOption<CostCenter>, Unit> handler)
        {
            this.render = render;
            Handler = handler;
        }

        /// <summary>
        /// The callback is created with comp as its receiver, so Blazor dispatches the value change
        /// through that component.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render(comp, builder, index);
            var callback = EventCallback.Factory.Create<FSharpOption<CostCenter>>(
                comp,
                new Action<FSharpOption<CostCenter>>(new ValueChangedCallbackInvoker(Handler).Invoke));
            builder.AddAttribute<FSharpOption<CostCenter>>(next, "ValueChanged", callback);
            return next + 1;
        }
    }

    internal sealed class CaptionContainsFilter : FSharpFunc<CostCenter, bool>
    {
        public string SearchText;

        internal CaptionContainsFilter(string searchText)
        {
            SearchText = searchText;
        }

        public override bool Invoke(CostCenter x)
        {
            // Ordinal, case-insensitive substring match; an empty search text matches every
            // caption.
            return x.Caption.Contains(SearchText, OrdinalIgnoreCase);
        }
    }

    internal sealed class CostCenterSearch : FSharpFunc<string, Task<IEnumerable<CostCenter>>>
    {
        public FSharpList<CostCenter> costCenters;

        internal CostCenterSearch(FSharpList<CostCenter> costCenters)
        {
            this.costCenters = costCenters;
        }

        /// <summary>
        /// The filtering is synchronous, so the result is wrapped in an already-completed task to
        /// fit the autocomplete's asynchronous search signature.
        /// </summary>
        public override Task<IEnumerable<CostCenter>> Invoke(string x)
        {
            return Task.FromResult<IEnumerable<CostCenter>>(FilterCostCenters(costCenters, x));
        }
    }

    internal sealed class SearchFuncRenderer3
    {
        public AttrRenderFragment render;
        public FSharpFunc<string, Task<IEnumerable<CostCenter>>> SearchFunction;

        public SearchFuncRenderer3(AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchFunction)
        {
            this.render = render;
            SearchFunction = searchFunction;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render(comp, builder, index);
            builder.AddAttribute(next, "SearchFunc", (object)SearchFunction);
            return next + 1;
        }
    }

    /// <summary>
    /// One shared instance serves both as the sort key for the list and as the autocomplete's
    /// ToStringFunc.
    /// </summary>
    internal sealed class CaptionSelector : FSharpFunc<CostCenter, string>
    {
        internal static readonly CaptionSelector Instance = new CaptionSelector();

        internal CaptionSelector()
        {
        }

        public override string Invoke(CostCenter x)
        {
            return x.Caption;
        }
    }

    internal sealed class CostCenterAutocompleteRenderer
    {
        public FSharpList<CostCenter> costCenters;
        public FSharpFunc<FSharpOption<int>, Unit> setAccountNr;
        public FSharpOption<CostCenter> costCenter;

        public CostCenterAutocompleteRenderer(FSharpList<CostCenter> costCenters, FSharpFunc<FSharpOption<int>, Unit> setAccountNr, FSharpOption<CostCenter> costCenter)
        {
            this.costCenters = costCenters;
            this.setAccountNr = setAccountNr;
            this.costCenter = costCenter;
        }

        /// <summary>
        /// The component opens at index and its attributes start at index+1. Starting at 0: the
        /// component is at 0, Margin through OnClearButtonClick at 1–4, Value at 5, ValueChanged at
        /// 6, SearchFunc at 7, ToStringFunc at 8, and 9 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<Autocomplete<CostCenter>>(index);

            // The chain is built from the inside out. The clearable settings are innermost, so
            // they are written first, and SearchFunc, the outermost, is written last before
            // ToStringFunc.
            FSharpFunc<Unit, Unit> clearHandler = new ClearAccountNrHandler(setAccountNr);
            var clearable = new AttrRenderFragment(new ClearableTextRenderer(clearHandler).Invoke);
            var withValue = new AttrRenderFragment(new CostCenterValueRenderer(costCenter, clearable).Invoke);
            FSharpFunc<FSharpOption<CostCenter>, Unit> valueChanged = new AccountNrSelector(setAccountNr);
            var withValueChanged = new AttrRenderFragment(new ValueChangedRenderer2(withValue, valueChanged).Invoke);
            FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchFunc = new CostCenterSearch(costCenters);
            var withSearch = new AttrRenderFragment(new SearchFuncRenderer3(withValueChanged, searchFunc).Invoke);

            int next = withSearch(comp, builder, index + 1);
            builder.AddAttribute(next, "ToStringFunc", (object)CaptionSelector.Instance);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class AccountFieldFactory : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;
        public bool canEdit;
        public bool isLoading;
        public FSharpList<CostCenter> costCenters;

        internal AccountFieldFactory(I18n i18n, bool canEdit, bool isLoading, FSharpList<CostCenter> costCenters)
        {
            this.i18n = i18n;
            this.canEdit = canEdit;
            this.isLoading = isLoading;
            this.costCenters = costCenters;
        }

        /// <summary>
        /// Runs again each time the bound AccountNr field changes, receiving the field's current
        /// value paired with its setter.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> field)
        {
            FSharpFunc<FSharpOption<int>, Unit> setAccountNr = field.Item2;
            FSharpOption<int> accountNr = field.Item1;
            // Looks the cost center up in the already filtered and sorted list, so an account
            // number that CostCenterAccountFilter excluded finds no match.
            FSharpOption<CostCenter> costCenter = SeqModule.TryFind<CostCenter>(new AccountNrMatcher(accountNr), costCenters);

            if (isLoading)
            {
                // While loading, a fixed loader is returned and the field value is not shown.
                return AValModule.constant<NodeRenderFragment>(Loader.linearLoader);
            }

            FSharpOption<string> label = FSharpOption<string>.Some(i18n.tran("PCS.frmLocations.lblAccount", Array.Empty<object>()));
            // With no matching cost center, the display text is empty, while the autocomplete's
            // Value gets None.
            string caption = costCenter != null ? costCenter.Value.Caption : string.Empty;
            var replaceView = FSharpOption<NodeRenderFragment>.Some(
                new NodeRenderFragment(new CostCenterAutocompleteRenderer(costCenters, setAccountNr, costCenter).Invoke));

            // The display caption, the autocomplete as the replacement view, the negation of
            // canEdit and the fixed "80px" string are passed to the label field. The result is
            // wrapped in a constant, so it changes only when bind calls this factory again.
            return AValModule.constant<NodeRenderFragment>(
                BasicControls.Create(
                    label,
                    null,
                    FSharpOption<object>.Some(caption),
                    null,
                    replaceView,
                    FSharpOption<bool>.Some(!canEdit),
                    FSharpOption<string>.Some("80px"),
                    null,
                    null,
                    null));
        }
    }

    internal sealed class LocationCostCenterFormBuilder : FSharpFunc<Tuple<FSharpList<CostCenter>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<LocationCuo, string> locationForm;
        public I18n i18n;
        public bool canEdit;
        public int locationTypeId;

        internal LocationCostCenterFormBuilder(AdaptiveForm<LocationCuo, string> locationForm, I18n i18n, bool canEdit, int locationTypeId)
        {
            this.locationForm = locationForm;
            this.i18n = i18n;
            this.canEdit = canEdit;
            this.locationTypeId = locationTypeId;
        }

        /// <summary>
        /// Filters by location type before sorting by caption, so only the kept cost centers are
        /// ordered and offered for search.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<CostCenter>, bool> loaded)
        {
            bool isLoading = loaded.Item2;
            FSharpList<CostCenter> costCenters =
                SeqModule.ToList<CostCenter>(
                    SeqModule.SortBy<CostCenter, string>(
                        CaptionSelector.Instance,
                        SeqModule.Filter<CostCenter>(new CostCenterAccountFilter(locationTypeId), loaded.Item1)));

            // bind rebuilds the field whenever the AccountNr value changes; the list and the
            // loading flag stay fixed for this call.
            return AValModule.bind(
                new AccountFieldFactory(i18n, canEdit, isLoading, costCenters),
                locationForm.UseField<FSharpOption<int>>(loc => loc.AccountNr));
        }
    }

    internal sealed class LoadingStateSplitter2 : FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>
    {
        public FSharpList<CostCenter> defaultValue;

        internal LoadingStateSplitter2(FSharpList<CostCenter> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Loaded gives its list with the flag false. Reloading keeps showing its previous list
        /// with the flag true. Any other state falls back to defaultValue, with the flag taken from
        /// the state's IsLoading.
        /// </summary>
        public override Tuple<FSharpList<CostCenter>, bool> Invoke(LoadingState<FSharpList<CostCenter>> state)
        {
            if (state is LoadingState<FSharpList<CostCenter>>.Loaded loaded)
            {
                return Tuple.Create(loaded.Item, false);
            }

            if (state is LoadingState<FSharpList<CostCenter>>.Reloading reloading)
            {
                return Tuple.Create(reloading.Item, true);
            }

            return Tuple.Create(defaultValue, state.IsLoading);
        }
    }

    internal static class IndexPassThroughRenderer
    {
        /// <summary>
        /// Adds no attributes and returns the index unchanged, so wrapping it leaves the sequence
        /// numbers where they were.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class LocationFormFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// The form, component hook, translator and edit flag are captured here when the factory is
        /// created, and are then available whenever it is invoked with an int.
        /// </summary>
        public AdaptiveForm<LocationCuo, string> locationForm;
        public IComponentHook hook;
        public I18n i18n;
        public bool canEdit;

        internal LocationFormFactory(AdaptiveForm<LocationCuo, string> locationForm, IComponentHook hook, I18n i18n, bool canEdit)
        {
            this.locationForm = locationForm;
            this.hook = hook;
            this.i18n = i18n;
            this.canEdit = canEdit;
        }
    }
}
