/*
 * Renders the "up location" field of a location form as a labelled autocomplete whose value is the
 * form's UpLocationId. LocationFieldBuilder binds that form field and its validation errors to
 * UpLocationLabelBuilder. UpLocationLabelBuilder shows a loader while loading, and otherwise
 * builds a label field whose child is drawn by AutocompleteRenderer. AutocompleteRenderer chains
 * small attribute renderers: each one runs its inner step, adds one attribute at the sequence
 * number that step returned, and returns the next number. Choosing an item turns the selection
 * into an id and writes it back through the field's setter. Search suggestions exclude the
 * location being edited.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Share.Process;
using mudFun = LanriNor.Client.Share.BasicControls;
using UpLocationField = System.Tuple<System.Tuple<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Collections.FSharpList<string>>;

namespace ToolDuploColumns;

internal static partial class LocationDetailComponents
{
    internal sealed partial class ExcludeLocationFilter : FSharpFunc<MlocationDetail, bool>
    {
        /// <summary>
        /// Predicate over candidate up locations that drops the location being edited, so it is
        /// never offered as its own up location.
        /// </summary>
        internal ExcludeLocationFilter(int locationId)
        {
            this.locationId = locationId;
        }

        public override bool Invoke(MlocationDetail x)
        {
            // A locationId of 0 keeps every location. For example, with ids 3 and 7, an id of 0
            // keeps both and an id of 3 keeps only 7.
            if (locationId == 0)
            {
                return true;
            }
            return x.LocationId != locationId;
        }
    }

    /// <summary>
    /// Predicate that is true only for the location whose id equals upLocationId. TryFind uses it
    /// to find the name shown as the label's initial text.
    /// </summary>
    internal sealed class LocationIdMatcher : FSharpFunc<MlocationDetail, bool>
    {
        public int upLocationId;

        internal LocationIdMatcher(int upLocationId)
        {
            this.upLocationId = upLocationId;
        }

        public override bool Invoke(MlocationDetail x)
        {
            return x.LocationId == upLocationId;
        }
    }

    /// <summary>
    /// Innermost step of the attribute chain. It writes only the Error flag at the given sequence
    /// number and returns that number plus one.
    /// </summary>
    internal sealed class ErrorFlagRenderer
    {
        public bool HasError;

        public ErrorFlagRenderer(bool hasError)
        {
            HasError = hasError;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Error", HasError);
            return index + 1;
        }
    }

    internal sealed class ErrorTextRenderer
    {
        public AttrRenderFragment render;
        public string ErrorText;

        public ErrorTextRenderer(AttrRenderFragment render, string errorText)
        {
            this.render = render;
            ErrorText = errorText;
        }

        /// <summary>
        /// The inner step runs first and ErrorText goes at the number it returned, so sequence
        /// numbers keep rising through the chain.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ErrorText", (object)ErrorText);
            return next + 1;
        }
    }

    internal sealed class MarginVariantRenderer
    {
        public AttrRenderFragment render2;

        public MarginVariantRenderer(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        /// <summary>
        /// Unlike the other steps, this one writes Margin and Variant before running its inner
        /// step, at index and index+1, and passes index+2 inward. These two attributes therefore
        /// come first in the emitted order.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            AttrRenderFragment inner = render2;
            builder.AddAttribute(index, "Margin", Margin.Dense);
            int next = index + 1;
            builder.AddAttribute(next, "Variant", Variant.Outlined);
            return inner.Invoke(comp, builder, next + 1);
        }
    }

    /// <summary>
    /// Same test as LocationIdMatcher. AutocompleteRenderer uses it to pick the item bound to the
    /// autocomplete's Value.
    /// </summary>
    internal sealed class UpLocationMatcher : FSharpFunc<MlocationDetail, bool>
    {
        public int upLocationId;

        internal UpLocationMatcher(int upLocationId)
        {
            this.upLocationId = upLocationId;
        }

        public override bool Invoke(MlocationDetail x)
        {
            return x.LocationId == upLocationId;
        }
    }

    internal sealed class ValueRenderer
    {
        public AttrRenderFragment render;
        public FSharpOption<MlocationDetail> Value;

        public ValueRenderer(AttrRenderFragment render, FSharpOption<MlocationDetail> value)
        {
            this.render = render;
            Value = value;
        }

        /// <summary>
        /// Value is None when no location in the list has the current up location id, so the
        /// autocomplete shows no selection.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", (object)Value);
            return next + 1;
        }
    }

    internal sealed class SelectedLocationIdGetter : FSharpFunc<FSharpOption<MlocationDetail>, int>
    {
        internal SelectedLocationIdGetter()
        {
        }

        /// <summary>
        /// An F# None option is null at runtime, which is why the result is compared with null. A
        /// cleared selection, or one that TryGetLocationId gives no id for, maps to 0.
        /// </summary>
        public override int Invoke(FSharpOption<MlocationDetail> x)
        {
            FSharpOption<int> locationId = TryGetLocationId(x);
            if (locationId == null)
            {
                return 0;
            }
            return locationId.Value;
        }

        internal static readonly SelectedLocationIdGetter Instance = new SelectedLocationIdGetter();
    }

    internal sealed class SelectedIdChangeHandler : FSharpFunc<FSharpOption<MlocationDetail>, Unit>
    {
        public FSharpFunc<int, Unit> setUpLocationId;
        public FSharpFunc<FSharpOption<MlocationDetail>, int> getLocationId;

        internal SelectedIdChangeHandler(FSharpFunc<int, Unit> setUpLocationId, FSharpFunc<FSharpOption<MlocationDetail>, int> getLocationId)
        {
            this.setUpLocationId = setUpLocationId;
            this.getLocationId = getLocationId;
        }

        /// <summary>
        /// Turns the selected option into an id and passes it to the form field's setter. Clearing
        /// the selection therefore writes 0 to UpLocationId.
        /// </summary>
        public override Unit Invoke(FSharpOption<MlocationDetail> x)
        {
            return setUpLocationId.Invoke(getLocationId.Invoke(x));
        }
    }

    internal sealed class CallbackInvoker
    {
        public FSharpFunc<FSharpOption<MlocationDetail>, Unit> Callback;

        public CallbackInvoker(FSharpFunc<FSharpOption<MlocationDetail>, Unit> callback)
        {
            Callback = callback;
        }

        /// <summary>
        /// Adapts the F# callback to the Action that EventCallback.Factory.Create expects.
        /// </summary>
        internal void Invoke(FSharpOption<MlocationDetail> value)
        {
            Callback.Invoke(value);
        }
    }

    internal sealed class ValueChangedRenderer
    {
        public AttrRenderFragment render;
        public FSharpFunc<FSharpOption<MlocationDetail>, Unit> ValueChangedCallback;

        public ValueChangedRenderer(AttrRenderFragment render, FSharpFunc<FSharpOption<MlocationDetail>, Unit> valueChangedCallback)
        {
            this.render = render;
            ValueChangedCallback = valueChangedCallback;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // comp is passed as the callback's receiver, so Blazor treats that component as the
            // one handling the event after a selection changes.
            builder.AddAttribute<FSharpOption<MlocationDetail>>(next, "ValueChanged",
                EventCallback.Factory.Create<FSharpOption<MlocationDetail>>(comp, new Action<FSharpOption<MlocationDetail>>(new CallbackInvoker(ValueChangedCallback).Invoke)));
            return next + 1;
        }
    }

    internal sealed class MlocationTextFilter : FSharpFunc<MlocationDetail, bool>
    {
        public string SearchText;

        internal MlocationTextFilter(string searchText)
        {
            SearchText = searchText;
        }

        /// <summary>
        /// Case-insensitive substring match on Name. For example, "nor" matches "North Dock".
        /// </summary>
        public override bool Invoke(MlocationDetail x)
        {
            return x.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
        }
    }

    internal sealed class LocationSearchFunc : FSharpFunc<string, Task<IEnumerable<MlocationDetail>>>
    {
        public IEnumerable<MlocationDetail> filteredLocations;

        internal LocationSearchFunc(IEnumerable<MlocationDetail> filteredLocations)
        {
            this.filteredLocations = filteredLocations;
        }

        public override Task<IEnumerable<MlocationDetail>> Invoke(string x)
        {
            // The search is synchronous, so its result is wrapped in an already completed Task to
            // fit the autocomplete's SearchFunc shape. It searches filteredLocations, so the
            // excluded location never appears in suggestions.
            return Task.FromResult<IEnumerable<MlocationDetail>>(FilterLocationsByText(filteredLocations, x));
        }
    }

    internal sealed class SearchFuncRenderer
    {
        public AttrRenderFragment render;
        public FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> SearchFunc;

        public SearchFuncRenderer(AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> searchFunc)
        {
            this.render = render;
            SearchFunc = searchFunc;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "SearchFunc", (object)SearchFunc);
            return next + 1;
        }
    }

    internal sealed class LocationNameSelector : FSharpFunc<MlocationDetail, string>
    {
        internal LocationNameSelector()
        {
        }

        /// <summary>
        /// Used as ToStringFunc, so each item's text in the autocomplete is its Name.
        /// </summary>
        public override string Invoke(MlocationDetail x)
        {
            return x.Name;
        }

        internal static readonly LocationNameSelector Instance = new LocationNameSelector();
    }

    internal sealed class AutocompleteRenderer
    {
        public FSharpList<MlocationDetail> locations;
        public int upLocationId;
        public FSharpFunc<int, Unit> setUpLocationId;
        public FSharpList<string> errors;
        public IEnumerable<MlocationDetail> filteredLocations;

        public AutocompleteRenderer(FSharpList<MlocationDetail> locations, int upLocationId, FSharpFunc<int, Unit> setUpLocationId, FSharpList<string> errors, IEnumerable<MlocationDetail> filteredLocations)
        {
            this.locations = locations;
            this.upLocationId = upLocationId;
            this.setUpLocationId = setUpLocationId;
            this.errors = errors;
            this.filteredLocations = filteredLocations;
        }

        /// <summary>
        /// Builds the attribute chain from the inside out. With index 0, the component opens at 0
        /// and the attributes land at: Margin 1, Variant 2, Error 3, ErrorText 4, Value 5,
        /// ValueChanged 6, SearchFunc 7 and ToStringFunc 8. The method then returns 9.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<LanriNor.Client.Share.Autocomplete<MlocationDetail>>(index);
            IEnumerable<string> errorList = errors;

            // The Error flag is on whenever there is at least one validation message.
            AttrRenderFragment withError = new AttrRenderFragment(new ErrorFlagRenderer(!SeqModule.IsEmpty<string>(errorList)).Invoke);
            // Messages are joined with ", ". For example, ["Required"; "Too long"] gives
            // "Required, Too long", and an empty list gives an empty string.
            AttrRenderFragment withErrorText = new AttrRenderFragment(new ErrorTextRenderer(withError, StringModule.Concat(", ", errorList)).Invoke);
            AttrRenderFragment withStyle = new AttrRenderFragment(new MarginVariantRenderer(withErrorText).Invoke);

            // The current value is looked up in the full list, not the filtered one. A stored id
            // that equals the edited location's own id still resolves here.
            FSharpOption<MlocationDetail> upLocation = SeqModule.TryFind<MlocationDetail>(new UpLocationMatcher(upLocationId), locations);
            AttrRenderFragment withValue = new AttrRenderFragment(new ValueRenderer(withStyle, upLocation).Invoke);

            FSharpFunc<FSharpOption<MlocationDetail>, Unit> onValueChanged = new SelectedIdChangeHandler(setUpLocationId, SelectedLocationIdGetter.Instance);
            AttrRenderFragment withValueChanged = new AttrRenderFragment(new ValueChangedRenderer(withValue, onValueChanged).Invoke);

            FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> searchFunc = new LocationSearchFunc(filteredLocations);
            AttrRenderFragment withSearch = new AttrRenderFragment(new SearchFuncRenderer(withValueChanged, searchFunc).Invoke);

            // The chain starts at index+1 because OpenComponent took index. ToStringFunc then goes
            // at the number the chain returns.
            int next = withSearch.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ToStringFunc", (object)LocationNameSelector.Instance);
            builder.CloseComponent();
            // Returns the number after the last attribute used, so the caller can keep numbering
            // from there.
            return next + 1;
        }
    }

    internal sealed class UpLocationLabelBuilder : FSharpFunc<UpLocationField, IAdaptiveValue<NodeRenderFragment>>
    {
        public Fun.Blazor.I18n.I18n I18n;
        public bool canEdit;
        public FSharpList<MlocationDetail> locations;
        public bool isLoading;
        public int locationId;

        internal UpLocationLabelBuilder(Fun.Blazor.I18n.I18n i18n, bool canEdit, FSharpList<MlocationDetail> locations, bool isLoading, int locationId)
        {
            I18n = i18n;
            this.canEdit = canEdit;
            this.locations = locations;
            this.isLoading = isLoading;
            this.locationId = locationId;
        }

        /// <summary>
        /// The bound field arrives as ((value, setter), errors) and is unpacked into the current
        /// id, its setter and the error list.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(UpLocationField _arg11)
        {
            int upLocationId = _arg11.Item1.Item1;
            FSharpFunc<int, Unit> setUpLocationId = _arg11.Item1.Item2;
            FSharpList<string> errors = _arg11.Item2;
            // The filter is built even when loading. Seq.filter is lazy, so nothing is enumerated
            // until a search runs.
            IEnumerable<MlocationDetail> filteredLocations = SeqModule.Filter<MlocationDetail>(new ExcludeLocationFilter(locationId), locations);

            // While loading, a constant loader is returned and the field value and errors are
            // ignored.
            if (isLoading)
            {
                return AValModule.constant<NodeRenderFragment>(LanriNor.Client.Share.Loader.linearLoader);
            }

            FSharpOption<string> label = FSharpOption<string>.Some(I18n.tran("Domain.Location.UpLocation", Array.Empty<object>()));

            FSharpOption<MlocationDetail> upLocation = SeqModule.TryFind<MlocationDetail>(new LocationIdMatcher(upLocationId), locations);
            // An id with no matching location gives an empty initial text.
            string initialText = upLocation != null ? upLocation.Value.Name : string.Empty;

            FSharpOption<NodeRenderFragment> children = FSharpOption<NodeRenderFragment>.Some(
                new NodeRenderFragment(new AutocompleteRenderer(locations, upLocationId, setUpLocationId, errors, filteredLocations).Invoke));

            // The field is marked required when editing is not allowed or the edited location's id
            // is 1. For example, canEdit true with id 5 gives false, and with id 1 gives true.
            bool required = !canEdit || locationId == 1;

            // The result is a constant. Fresh output comes from AVal.bind rerunning this builder
            // when the bound field changes.
            return AValModule.constant<NodeRenderFragment>(mudFun.LabelField.Create(
                label,
                null,
                FSharpOption<object>.Some(initialText),
                null,
                children,
                FSharpOption<bool>.Some(required),
                FSharpOption<string>.Some("80px"),
                null,
                null,
                null));
        }
    }

    /// <summary>
    /// <para xml:lang="zh">地点详情</para>
    /// </summary>
    internal sealed class LocationFieldBuilder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<LocationCuo, string> locationForm;
        public Fun.Blazor.I18n.I18n I18n;
        public bool canEdit;
        public FSharpList<MlocationDetail> locations;
        public bool isLoading;

        internal LocationFieldBuilder(AdaptiveForm<LocationCuo, string> locationForm, Fun.Blazor.I18n.I18n i18n, bool canEdit, FSharpList<MlocationDetail> locations, bool isLoading)
        {
            this.locationForm = locationForm;
            I18n = i18n;
            this.canEdit = canEdit;
            this.locations = locations;
            this.isLoading = isLoading;
        }

        /// <summary>
        /// Each change to UpLocationId or its errors reruns UpLocationLabelBuilder. The other
        /// inputs are fixed when this builder is created.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(int locationId)
        {
            return AValModule.bind<UpLocationField, NodeRenderFragment>(
                new UpLocationLabelBuilder(I18n, canEdit, locations, isLoading, locationId),
                locationForm.UseFieldWithErrors<int>(x => x.UpLocationId));
        }
    }
}
