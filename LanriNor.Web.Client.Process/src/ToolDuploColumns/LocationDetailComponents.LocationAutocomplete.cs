/*
 * Builds a Blazor autocomplete field for picking a location out of small F# function objects. Each
 * object either writes one attribute or computes one value. LocationFormBuilder reads the
 * locations hook and turns its loading state into a (list, isLoading) pair with
 * LoadingStateUnwrapper. It binds that pair to LocationFieldBinder, which adds a further bind on
 * the form's LocationTypeId field. LocationLabelBuilder takes the ((locationId, setter), errors)
 * binding tuple and renders either a loader or a LabelField whose editor is the Autocomplete from
 * LocationAutocompleteRenderer. Cost-center caption and account-type filters sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Share;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using LanriNor.Share.Logistics;

namespace ToolDuploColumns
{
  internal static partial class LocationDetailComponents
  {
    internal sealed partial class CallbackRenderer
    {
      /// <summary>
      /// Runs the wrapped fragment first, then writes ValueChanged at the sequence number it
      /// returned and hands back the next free one. This lets another renderer such as
      /// SearchFuncRenderer2 wrap it in turn. The EventCallback is created with comp as its
      /// receiver, so Blazor dispatches the selection through that component.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int idx = this.render.Invoke(comp, builder, index);
        builder.AddAttribute<FSharpOption<MlocationDetail>>(idx, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<FSharpOption<MlocationDetail>>((object) comp, new Action<FSharpOption<MlocationDetail>>(new CallbackInvoker2(this.Callback).Invoke)));
        return idx + 1;
      }
    }

    /// <summary>
    /// Case-insensitive substring test on Name. An empty Query matches every location, because
    /// String.Contains returns true for an empty string.
    /// </summary>
    [Serializable]
    internal sealed class MlocationNameFilter : FSharpFunc<MlocationDetail, bool>
    {
      public string Query;
      [DebuggerNonUserCode]
      internal MlocationNameFilter(string query) => this.Query = query;

      public override bool Invoke(MlocationDetail x) => x.Name.Contains(this.Query, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Search function handed to the Autocomplete. It searches the captured sequence, which
    /// LocationLabelBuilder has already narrowed to the allowed location types.
    /// </summary>
    [Serializable]
    internal sealed class LocationSearchFunc2 : FSharpFunc<string, Task<IEnumerable<MlocationDetail>>>
    {
      public IEnumerable<MlocationDetail> filteredLocations;
      [DebuggerNonUserCode]
      internal LocationSearchFunc2(IEnumerable<MlocationDetail> filteredLocations) => this.filteredLocations = filteredLocations;

      /// <summary>
      /// Task.FromResult returns an already completed task, so the search runs synchronously inside
      /// the call and nothing is scheduled.
      /// </summary>
      public override Task<IEnumerable<MlocationDetail>> Invoke(string x) => Task.FromResult<IEnumerable<MlocationDetail>>(FilterLocationsByName(this.filteredLocations, x));
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class SearchFuncRenderer2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> SearchFunc;
      public SearchFuncRenderer2(AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> searchFunc)
      {
        this.render = render;
        this.SearchFunc = searchFunc;
      }
      /// <summary>
      /// Follows the same contract as CallbackRenderer: inner attributes first, then SearchFunc at
      /// the returned number, then idx + 1. The F# function is passed as a plain object.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int idx = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(idx, "SearchFunc", (object) this.SearchFunc);
        return idx + 1;
      }
    }

    /// <summary>
    /// Stateless Name projection, passed to the Autocomplete as its ToStringFunc.
    /// </summary>
    [Serializable]
    internal sealed class LocationNameSelector2 : FSharpFunc<MlocationDetail, string>
    {
      [DebuggerNonUserCode]
      internal LocationNameSelector2() {}

      public override string Invoke(MlocationDetail x) => x.Name;

      /// <summary>
      /// Shared instance; the selector holds no state, so one object serves every render.
      /// </summary>
      internal static readonly LocationNameSelector2 Instance = new LocationNameSelector2();
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class LocationAutocompleteRenderer
    {
      public FSharpList<MlocationDetail> locations;
      public FSharpFunc<FSharpOption<int>, Unit> setLocationId;
      public FSharpOption<int> locationId;
      public FSharpList<string> errors;
      /// <summary>
      /// Subset offered as search results. The value lookup uses the full locations list instead,
      /// so a stored id outside the allowed types still resolves to its detail.
      /// </summary>
      public IEnumerable<MlocationDetail> filteredLocations;
      public LocationAutocompleteRenderer(FSharpList<MlocationDetail> locations, FSharpFunc<FSharpOption<int>, Unit> setLocationId, FSharpOption<int> locationId, FSharpList<string> errors, IEnumerable<MlocationDetail> filteredLocations)
      {
        this.locations = locations;
        this.setLocationId = setLocationId;
        this.locationId = locationId;
        this.errors = errors;
        this.filteredLocations = filteredLocations;
      }
      /// <summary>
      /// Opens an Autocomplete&lt;MlocationDetail&gt; at index and numbers its attributes from
      /// index + 1. For example, with index 10 the component opens at 10 and attributes start at
      /// 11. Each attribute fragment wraps the one built just before it, so running the outermost
      /// one runs the whole chain. ToStringFunc is then added by hand at the number the chain
      /// returns.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int fieldCounter;
        builder.OpenComponent<Autocomplete<MlocationDetail>>(index);
        int num1 = index + 1;
        IEnumerable<string> errors = this.errors;
        // True when at least one validation error exists; it drives the error attribute fragment.
        bool flag = !SeqModule.IsEmpty<string>(errors);
        AttrRenderFragment errorFlag = new AttrRenderFragment(new ErrorAttributeWriter2(flag).Invoke);
        // Errors are joined for display: ["Required"; "Invalid"] becomes "Required, Invalid", and
        // an empty list gives "".
        string str = StringModule.Concat(", ", errors);
        AttrRenderFragment item = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new ErrorTextRenderer2(errorFlag, str).Invoke)).Item;
        AttrRenderFragment marginFun = new AttrRenderFragment(new MarginVariantRenderer2(item).Invoke);
        // Finds the currently selected detail by locationId in the full list. The result is None
        // when nothing matches.
        FSharpOption<MlocationDetail> optionDetail = SeqModule.TryFind<MlocationDetail>(new LocationIdPredicate2(this.locationId), this.locations);
        AttrRenderFragment valueFun = new AttrRenderFragment(new ValueAttributeRenderer2(marginFun, optionDetail).Invoke);
        FSharpFunc<FSharpOption<MlocationDetail>, Unit> onSelected = new LocationSelectionHandler(this.setLocationId);
        AttrRenderFragment changedFun = new AttrRenderFragment(new CallbackRenderer(valueFun, onSelected).Invoke);
        FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> fSharpFunc = new LocationSearchFunc2(this.filteredLocations);
        AttrRenderFragment toFun3 = new AttrRenderFragment(new SearchFuncRenderer2(changedFun, fSharpFunc).Invoke);
        FSharpFunc<MlocationDetail, string> toStr = LocationNameSelector2.Instance;
        // Runs the chain starting at num1. The returned value is the first unused sequence number,
        // which ToStringFunc then takes.
        fieldCounter = toFun3.Invoke(comp, builder, num1);
        builder.AddAttribute(fieldCounter, "ToStringFunc", (object) toStr);
        ++fieldCounter;
        // CloseComponent must come after every attribute of the component has been added.
        builder.CloseComponent();
        return fieldCounter;
      }
    }

    /// <summary>
    /// Turns a field's binding tuple ((locationId, setLocationId), errors) into a rendered label
    /// field. It works on one snapshot of the location list and loading flag.
    /// </summary>
    [Serializable]
    internal sealed class LocationLabelBuilder : FSharpFunc<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public bool canEdit;
      public string label;
      public IEnumerable<int> locationTypes;
      public FSharpList<MlocationDetail> locations;
      public bool isLoading;
      [DebuggerNonUserCode]
      internal LocationLabelBuilder(bool canEdit, string label, IEnumerable<int> locationTypes, FSharpList<MlocationDetail> locations, bool isLoading)
      {
        this.canEdit = canEdit;
        this.label = label;
        this.locationTypes = locationTypes;
        this.locations = locations;
        this.isLoading = isLoading;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>> args)
      {
        FSharpFunc<FSharpOption<int>, Unit> setLocationId = args.Item1.Item2;
        FSharpOption<int> locationId = args.Item1.Item1;
        FSharpList<string> errors = args.Item2;
        // SeqModule.Filter is lazy, so the type filter runs only when the sequence is enumerated,
        // for example during a search. Nothing is filtered here, and nothing is filtered while
        // loading.
        IEnumerable<MlocationDetail> filteredLocations = SeqModule.Filter<MlocationDetail>(new LocationTypeFilter(this.locationTypes), this.locations);
        // While loading, a linear loader replaces the whole field. This also happens during a
        // reload that still carries items, because LoadingStateUnwrapper flags that case as
        // loading.
        if (this.isLoading)
          return AValModule.constant<NodeRenderFragment>(Loader.linearLoader);
        FSharpOption<MlocationDetail> found = SeqModule.TryFind<MlocationDetail>(new LocationIdMatcher2(locationId), this.locations);
        // With no matching location the shown value is an empty string, not null.
        string name = found != null ? found.Value.Name : string.Empty;
        // The autocomplete is passed as the editor fragment and the read-only flag is the inverse
        // of canEdit. The result is a constant adaptive value, so it changes only when an
        // enclosing bind reruns this function with new inputs.
        return AValModule.constant<NodeRenderFragment>(BasicControls.LabelField.Create(FSharpOption<string>.Some(this.label), (FSharpOption<NodeRenderFragment>) null, FSharpOption<object>.Some((object) name), (FSharpOption<NodeRenderFragment>) null, FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new LocationAutocompleteRenderer(this.locations, setLocationId, locationId, errors, filteredLocations).Invoke)), FSharpOption<bool>.Some(!this.canEdit), FSharpOption<string>.Some("80px"), (FSharpOption<string>) null, (FSharpOption<int>) null, (FSharpOption<Fun.Css.Internal.CombineKeyValue>) null));
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class IndexPassthrough2
    {
      /// <summary>
      /// No-op fragment: writes nothing and returns the sequence number it was given unchanged.
      /// </summary>
      internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) => i;
    }

    [Serializable]
    internal sealed partial class LocationTypeSelector : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
      public bool canEdit;
      public string label;
      public IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>> binding;
      public int forLocationType;
      public IEnumerable<int> locationTypes;
      public FSharpList<MlocationDetail> locations;
      /// <summary>
      /// Snapshot of the location list and loading flag, captured from LocationFieldBinder. A new
      /// selector is built each time either of them changes.
      /// </summary>
      public bool isLoading;
      [DebuggerNonUserCode]
      internal LocationTypeSelector(bool canEdit, string label, IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>> binding, int forLocationType, IEnumerable<int> locationTypes, FSharpList<MlocationDetail> locations, bool isLoading)
      {
        this.canEdit = canEdit;
        this.label = label;
        this.binding = binding;
        this.forLocationType = forLocationType;
        this.locationTypes = locationTypes;
        this.locations = locations;
        this.isLoading = isLoading;
      }
    }

    /// <summary>
    /// Middle stage: receives the (locations, isLoading) pair and ties it to the form's location
    /// type.
    /// </summary>
    [Serializable]
    internal sealed class LocationFieldBinder : FSharpFunc<Tuple<FSharpList<MlocationDetail>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
      public AdaptiveForm<LocationCuo, string> locationForm;
      public bool canEdit;
      public string label;
      public IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>> binding;
      public int forLocationType;
      public IEnumerable<int> locationTypes;
      [DebuggerNonUserCode]
      internal LocationFieldBinder(AdaptiveForm<LocationCuo, string> locationForm, bool canEdit, string label, IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>> binding, int forLocationType, IEnumerable<int> locationTypes)
      {
        this.locationForm = locationForm;
        this.canEdit = canEdit;
        this.label = label;
        this.binding = binding;
        this.forLocationType = forLocationType;
        this.locationTypes = locationTypes;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<MlocationDetail>, bool> state)
      {
        FSharpList<MlocationDetail> locations = state.Item1;
        bool isLoading = state.Item2;
        // Nested bind. The outer value depends on the locations snapshot and the inner one on the
        // form's LocationTypeId, so a change to either rebuilds the field. Each new snapshot
        // creates a fresh LocationTypeSelector that carries it.
        return AValModule.bind<int, NodeRenderFragment>(new LocationTypeSelector(this.canEdit, this.label, this.binding, this.forLocationType, this.locationTypes, locations, isLoading), this.locationForm.UseFieldValue<int>(x => x.LocationTypeId));
      }
    }

    [Serializable]
    internal sealed class LoadingStateUnwrapper : FSharpFunc<LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<MlocationDetail> defaultValue;
      [DebuggerNonUserCode]
      internal LoadingStateUnwrapper(FSharpList<MlocationDetail> defaultValue) => this.defaultValue = defaultValue;

      /// <summary>
      /// Maps union tags to (list, isLoading). Tag 0 gives the empty default with false, and tag 1
      /// gives the default with true. Tag 3 (Reloading) keeps its items with true. Tag 2 (Loaded),
      /// and any other tag, reads Loaded's items with false.
      /// </summary>
      public override Tuple<FSharpList<MlocationDetail>, bool> Invoke(LoadingState<FSharpList<MlocationDetail>> x)
      {
        switch (x.Tag)
        {
          case 0:
            return new Tuple<FSharpList<MlocationDetail>, bool>(this.defaultValue, false);
          case 1:
            return new Tuple<FSharpList<MlocationDetail>, bool>(this.defaultValue, true);
          case 3:
            return new Tuple<FSharpList<MlocationDetail>, bool>(((LoadingState<FSharpList<MlocationDetail>>.Reloading) x).Item, true);
          case 2:
          default:
            return new Tuple<FSharpList<MlocationDetail>, bool>(((LoadingState<FSharpList<MlocationDetail>>.Loaded) x).Item, false);
        }
      }
    }

    /// <summary>
    /// Entry point. It takes a field binding, a location type and the allowed location types, and
    /// produces one NodeRenderFragment.
    /// </summary>
    [Serializable]
    internal sealed class LocationFormBuilder : OptimizedClosures.FSharpFunc<IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>>, int, IEnumerable<int>, NodeRenderFragment>
    {
      public AdaptiveForm<LocationCuo, string> locationForm;
      public IComponentHook hook;
      public bool canEdit;
      public string label;
      [DebuggerNonUserCode]
      internal LocationFormBuilder(AdaptiveForm<LocationCuo, string> locationForm, IComponentHook hook, bool canEdit, string label)
      {
        this.locationForm = locationForm;
        this.hook = hook;
        this.canEdit = canEdit;
        this.label = label;
      }

      public override NodeRenderFragment Invoke(IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>> binding, int forLocationType, IEnumerable<int> locationTypes)
      {
        DslAdaptive.AdaptiviewBuilder adaptiviewBuilder = DslAdaptive.adapt;
        LocationFieldBinder fieldBinder = new LocationFieldBinder(this.locationForm, this.canEdit, this.label, binding, forLocationType, locationTypes);
        // Locations come from the shared hook, with its optional argument left as None. Changes to
        // this value drive every stage below.
        ChangeableValue<LoadingState<FSharpList<MlocationDetail>>> changeableValue = Hooks_AppBasic.LocationsHook(this.hook, (FSharpOption<bool>) null);
        // Empty list used for the tags that carry no items, so the later stages always receive a
        // list rather than null.
        FSharpList<MlocationDetail> empty = FSharpList<MlocationDetail>.Empty;
        FSharpFunc<LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>> fSharpFunc = new LoadingStateUnwrapper(empty);
        IAdaptiveValue<Tuple<FSharpList<MlocationDetail>, bool>> adaptiveValue = AValModule.map<LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>>(fSharpFunc, (IAdaptiveValue<LoadingState<FSharpList<MlocationDetail>>>) changeableValue);
        // The whole adaptive chain is bound here. Run wraps the resulting adaptive fragment into
        // the NodeRenderFragment returned to the caller.
        return adaptiviewBuilder.Run(AValModule.bind<Tuple<FSharpList<MlocationDetail>, bool>, NodeRenderFragment>((FSharpFunc<Tuple<FSharpList<MlocationDetail>, bool>, IAdaptiveValue<NodeRenderFragment>>) fieldBinder, adaptiveValue));
      }
    }

    /// <summary>
    /// Stateless Caption projection, shared through its static Instance.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterCaptionSelector : FSharpFunc<CostCenter, string>
    {
      [DebuggerNonUserCode]
      internal CostCenterCaptionSelector() {}

      public override string Invoke(CostCenter x) => x.Caption;

      internal static readonly CostCenterCaptionSelector Instance = new CostCenterCaptionSelector();
    }

    [Serializable]
    internal sealed class CostCenterAccountFilter : FSharpFunc<CostCenter, bool>
    {
      public int locationTypeId;
      [DebuggerNonUserCode]
      internal CostCenterAccountFilter(int locationTypeId) => this.locationTypeId = locationTypeId;

      /// <summary>
      /// Location type 3 accepts only cost centers with AccountTypeNr 2. Every other type, for
      /// example 1 or 5, accepts only AccountTypeNr 1.
      /// </summary>
      public override bool Invoke(CostCenter x) => this.locationTypeId == 3 ? x.AccountTypeNr == 2 : x.AccountTypeNr == 1;
    }

    [Serializable]
    internal sealed partial class AccountNrMatcher : FSharpFunc<CostCenter, bool>
    {
      /// <summary>
      /// Optional account number captured for comparison against cost centers.
      /// </summary>
      public FSharpOption<int> accountNr;
      [DebuggerNonUserCode]
      internal AccountNrMatcher(FSharpOption<int> accountNr) => this.accountNr = accountNr;
    }
  }
}
