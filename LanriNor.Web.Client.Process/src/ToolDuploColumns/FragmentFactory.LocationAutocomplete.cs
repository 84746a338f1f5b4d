/*
 * Builds the location picker for a job form: an `Autocomplete<MlocationDetail>` component whose
 * parameters come from a chain of attribute render fragments. Each fragment renders the one it
 * wraps first, then adds its own attribute, so the parameter order and sequence numbers follow the
 * wrapping order. Adaptive binders nest three levels: the location list and loading flag, then
 * `canEdit`, then the `MlocationId` field with its errors. A change at any level recomputes the
 * fragment. Small list functions filter the locations inside a `LoadingState` and turn that state
 * into a (list, isLoading) pair.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading.Tasks;

using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using LanriNor.Share.Process;

using LocationList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>;
using LocationsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>>;

namespace ToolDuploColumns;

internal static partial class FragmentFactory {
  internal sealed partial class LocationSearch : global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.MlocationDetail>>> {
    /// <summary>
    /// Keeps the list so that every search call hands the same locations to
    /// `FilterLocationsByCode`.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal LocationSearch(
      global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations)
    {
      this.locations = locations;
    }

    /// <summary>
    /// Passes the whole list and the typed text `x` to `FilterLocationsByCode` and wraps the result
    /// in an already-completed task. The autocomplete therefore awaits a search that finishes
    /// without any I/O.
    /// </summary>
    public override global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.MlocationDetail>> Invoke(global::System.String x) {
      return global::System.Threading.Tasks.Task.FromResult<global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.MlocationDetail>>(FilterLocationsByCode(locations, x));
    }
  }

  /// <summary>
  /// Adds the `SearchFunc` parameter after all attributes of the wrapped fragment.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class SearchFuncRenderer2 {
    /// <summary>
    /// The fragment that renders before this one; its returned index becomes this attribute's
    /// sequence number.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.AttrRenderFragment render;

    /// <summary>
    /// The search function handed to the component as its `SearchFunc` parameter.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<
      global::System.String, global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.MlocationDetail>>
      > SearchFunc;

    public SearchFuncRenderer2(
      global::Fun.Blazor.AttrRenderFragment render,
      global::Microsoft.FSharp.Core.FSharpFunc<
        global::System.String, global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.MlocationDetail>>
      > x) {
      this.render = render;
      this.SearchFunc = x;
    }
    /// <summary>
    /// Sequence numbers must strictly increase inside one component. For example, if the inner
    /// fragment returns 17, `SearchFunc` is written at 17 and 18 is returned for the next wrapper.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int i_index = render.Invoke(comp, builder, index);
      builder.AddAttribute(i_index, "SearchFunc", (object)this.SearchFunc); // the FSharpFunc itself (not converted to a delegate)
      return i_index + 1;
    }
  }

  /// <summary>
  /// Turns a location into its display text by returning its `Name` unchanged.
  /// </summary>
  [global::System.Serializable]
  internal sealed class NameSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.MlocationDetail, global::System.String> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal NameSelector()
    {
        ;
    }


    public override global::System.String Invoke(global::LanriNor.Share.Process.MlocationDetail x) {
      return x.Name;
    }

    /// <summary>
    /// Single shared instance, created once by the static constructor. The picker reuses it on
    /// every render instead of allocating a new function.
    /// </summary>
    internal static readonly global::ToolDuploColumns.FragmentFactory.NameSelector Instance;

    static NameSelector()
    {
      global::ToolDuploColumns.FragmentFactory.NameSelector.Instance = new global::ToolDuploColumns.FragmentFactory.NameSelector();
    }
  }

  /// <summary>
  /// Adds the `ToStringFunc` parameter, which decides the text shown for a selected or listed
  /// location, after the wrapped fragment's attributes.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ToStringFuncRenderer2 {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.AttrRenderFragment render;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<
      global::LanriNor.Share.Process.MlocationDetail, global::System.String
      > ToStringFunc;

    public ToStringFuncRenderer2(
      global::Fun.Blazor.AttrRenderFragment render,
      global::Microsoft.FSharp.Core.FSharpFunc<
        global::LanriNor.Share.Process.MlocationDetail, global::System.String
      > x) {
      this.render = render;
      this.ToStringFunc = x;
    }
    /// <summary>
    /// Same index handling as the search renderer: the attribute goes at the index the inner
    /// fragment returns, and that index plus one is passed on.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int i_index = render.Invoke(comp, builder, index);
      builder.AddAttribute(i_index, "ToStringFunc", (object)this.ToStringFunc); // the FSharpFunc itself (its implicit conversion to a Converter delegate is no FSharpFunc)
      return i_index + 1;
    }
  }

  /// <summary>
  /// Sets the component's `Margin` to `Dense` after the wrapped fragment's attributes.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class MarginRenderer2 {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.AttrRenderFragment render;

    public MarginRenderer2(
      global::Fun.Blazor.AttrRenderFragment render) {
      this.render = render;
    }
    /// <summary>
    /// Adds exactly one attribute, so the returned index is one past the one the inner fragment
    /// returned.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int i_index = render.Invoke(comp, builder, index);
      builder.AddAttribute(i_index, "Margin", global::MudBlazor.Margin.Dense);
      return i_index + 1;
    }
  }

  /// <summary>
  /// Renders the whole location autocomplete from captured state, which is read once per `Invoke`.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class LocationAutocompleteRenderer2 {
    /// <summary>
    /// Captured inputs: the translator for the required message, the selectable locations, the
    /// callback that receives a chosen id, the current field errors and the currently selected
    /// location, if any.
    /// </summary>
    public global::Fun.Blazor.I18n.I18n Translator;
    public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations;
    public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setMlocationId;
    public global::Microsoft.FSharp.Collections.FSharpList<global::System.String> errors;
    public global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Share.Process.MlocationDetail> location;

    public LocationAutocompleteRenderer2(
      global::Fun.Blazor.I18n.I18n i18n,
      global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations,
      global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setMlocationId,
      global::Microsoft.FSharp.Collections.FSharpList<global::System.String> errors,
      global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Share.Process.MlocationDetail> location) {
      this.Translator = i18n;
      this.locations = locations;
      this.setMlocationId = setMlocationId;
      this.errors = errors;
      this.location = location;
    }
    /// <summary>
    /// Returns the next free sequence number after the closed component, so a caller can keep
    /// adding frames.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      // The component frame takes `index` itself, so its attributes start at `index + 1`.
      builder.OpenComponent<global::LanriNor.Client.Share.Autocomplete<global::LanriNor.Share.Process.MlocationDetail>>(index);
      int i_index;
      int i_index_1 = index + 1;
      global::Fun.Blazor.AttrRenderFragment variantRender;
      global::Fun.Blazor.AttrRenderFragment toStringFuncRender;
      global::Fun.Blazor.AttrRenderFragment funcComponentRender;
      global::Fun.Blazor.AttrRenderFragment searchFuncRender;
      global::Fun.Blazor.AttrRenderFragment helperText_1Render;
      global::Fun.Blazor.AttrRenderFragment helper_1textRender;
      global::Fun.Blazor.AttrRenderFragment errorRender;
      // Read through `IEnumerable` so the F# sequence and string helpers below can consume the
      // list.
      global::System.Collections.Generic.IEnumerable<global::System.String> errors = this.errors;
      global::Fun.Blazor.AttrRenderFragment render;
      global::MudBlazor.DslCE.FindLocationDsl<global::System.Object> helperText_1 = new global::MudBlazor.DslCE.FindLocationDsl<global::System.Object>();
      global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper helperTextVal;
      global::Fun.Blazor.AttrRenderFragment helperText;
      bool isHelperTextUse;
      // The error flag is true exactly when at least one error message exists; with an empty list
      // the field is not marked as failed.
      isHelperTextUse = !SeqModule.IsEmpty(errors);
      helperText = new global::Fun.Blazor.AttrRenderFragment(new ErrorAttribute(isHelperTextUse).Invoke);
      // Joins all messages into one helper text, for example ["Too far", "Closed"] becomes "Too
      // far, Closed". An empty list gives an empty string.
      global::System.String values = StringModule.Concat(", ", errors);
      helperTextVal = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment(new ErrorTextAttribute(helperText, values).Invoke));
      render = helperTextVal.Item;
      // The error flag and error text form the innermost fragment, so they get the lowest sequence
      // numbers.
      errorRender = new global::Fun.Blazor.AttrRenderFragment(new PassThroughAttributes(render).Invoke);
      helperText_1 = new global::MudBlazor.DslCE.FindLocationDsl<global::System.Object>();
      // Looks up the translated text for the `Validation.Required` key with no format arguments
      // and passes it to the required attribute.
      values = this.Translator.tran("Validation.Required", global::System.Array.Empty<global::System.Object>());
      helperTextVal = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment(new RequiredAttribute(values).Invoke));
      render = helperTextVal.Item;
      // Runs the error attributes first and the required attribute after them, so both stay in one
      // fragment that the next wrappers build on.
      helper_1textRender = new global::Fun.Blazor.AttrRenderFragment(new SequencedAttributes(errorRender, render).Invoke);
      // Binds the current selection; `location` may be `None` when no location is chosen.
      funcComponentRender = new global::Fun.Blazor.AttrRenderFragment(new ValueAttribute(location, helper_1textRender).Invoke);
      // Adds the change handler that reports a chosen location through `setMlocationId`, wrapping
      // everything built so far.
      searchFuncRender = new global::Fun.Blazor.AttrRenderFragment(new LocationValueChangedAttribute(setMlocationId, funcComponentRender).Invoke);
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.MlocationDetail>>> yeah;
      // The search runs over `locations` as captured when this render started, so a later change
      // to the field does not alter an open search.
      yeah = new LocationSearch(locations);
      toStringFuncRender = new global::Fun.Blazor.AttrRenderFragment(new SearchFuncRenderer2(searchFuncRender, yeah).Invoke);
      global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.MlocationDetail, global::System.String> andso;
      andso = NameSelector.Instance;
      // Wraps the search fragment with the display-text function, then the margin wrapper follows.
      // The final order is errors, required, value, change handler, search, display text, margin.
      helperText_1Render = new global::Fun.Blazor.AttrRenderFragment(new ToStringFuncRenderer2(toStringFuncRender, andso).Invoke);
      variantRender = new global::Fun.Blazor.AttrRenderFragment(new MarginRenderer2(helperText_1Render).Invoke);
      // Runs the whole chain starting at `index + 1`; the returned value is the first free
      // sequence number after the chain.
      i_index = variantRender.Invoke(comp, builder, i_index_1);
      // `Variant` is added directly after the chain and takes the next number; the index is then
      // advanced past it.
      builder.AddAttribute(i_index, "Variant", global::MudBlazor.Variant.Outlined);
      i_index = i_index + 1;
      // Closes the frame opened above; every attribute must be added before this call.
      builder.CloseComponent();
      return i_index;
    }
  }

  /// <summary>
  /// Holds one snapshot of the values the location form needs: translator, locations, loading flag,
  /// id setter, errors, current selection and the job-type fragment.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class LocationFormState {
    public global::Fun.Blazor.I18n.I18n Translator;
    public LocationList locations;
    public bool isLoading;
    public FSharpFunc<int, Unit> setMlocationId;
    public FSharpList<string> errors;
    public FSharpOption<MlocationDetail> location;
    public NodeRenderFragment jobType;

    public LocationFormState(global::Fun.Blazor.I18n.I18n i18n, LocationList locations, bool isLoading, FSharpFunc<int, Unit> setMlocationId, FSharpList<string> errors, FSharpOption<MlocationDetail> location, NodeRenderFragment jobType) {
      this.Translator = i18n;
      this.locations = locations;
      this.isLoading = isLoading;
      this.setMlocationId = setMlocationId;
      this.errors = errors;
      this.location = location;
      this.jobType = jobType;
    }
  }

  [Serializable]
  internal sealed partial class LocationFormBinder : FSharpFunc<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>> {
    /// <summary>
    /// Captured from the outer binders; `canEdit` is fixed per instance, so a change in edit
    /// permission produces a new binder.
    /// </summary>
    public global::Fun.Blazor.I18n.I18n Translator;
    public LocationList locations;
    public bool isLoading;
    public bool canEdit;

    [DebuggerNonUserCode]
    internal LocationFormBinder(global::Fun.Blazor.I18n.I18n i18n, LocationList locations, bool isLoading, bool canEdit) {
      this.Translator = i18n;
      this.locations = locations;
      this.isLoading = isLoading;
      this.canEdit = canEdit;
    }
  }

  /// <summary>
  /// Builds the field-level binding for one value of the edit permission.
  /// </summary>
  [Serializable]
  internal sealed class FormBuilder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
    public global::Fun.Blazor.I18n.I18n Translator;
    public AdaptiveForm<JobCuo, string> jobForm;
    public LocationList locations;
    public bool isLoading;

    [DebuggerNonUserCode]
    internal FormBuilder(global::Fun.Blazor.I18n.I18n i18n, AdaptiveForm<JobCuo, string> jobForm, LocationList locations, bool isLoading) {
      this.Translator = i18n;
      this.jobForm = jobForm;
      this.locations = locations;
      this.isLoading = isLoading;
    }

    /// <summary>
    /// `bind` reruns the binder whenever the `MlocationId` field's value, setter or error list
    /// changes. Each new `canEdit` value creates a fresh binder and a fresh binding.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(bool canEdit) {
      return AValModule.bind<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, NodeRenderFragment>(
        new LocationFormBinder(Translator, locations, isLoading, canEdit),
        jobForm.UseFieldWithErrors<int>((Expression<Func<JobCuo, int>>)(x => x.MlocationId)));
    }
  }

  /// <summary>
  /// Outer binder that receives the (locations, isLoading) pair and nests the edit-permission
  /// binding inside it.
  /// </summary>
  [Serializable]
  internal sealed class LocationsCanEditBinder : FSharpFunc<Tuple<LocationList, bool>, IAdaptiveValue<NodeRenderFragment>> {
    public global::Fun.Blazor.I18n.I18n Translator;
    public AdaptiveForm<JobCuo, string> jobForm;
    public IAdaptiveValue<bool> canEdit;

    [DebuggerNonUserCode]
    internal LocationsCanEditBinder(global::Fun.Blazor.I18n.I18n i18n, AdaptiveForm<JobCuo, string> jobForm, IAdaptiveValue<bool> canEdit) {
      this.Translator = i18n;
      this.jobForm = jobForm;
      this.canEdit = canEdit;
    }

    /// <summary>
    /// A new location list or loading flag discards the inner bindings and rebuilds them with the
    /// new pair as captured state.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<LocationList, bool> locationsAndLoading) {
      LocationList locations = locationsAndLoading.Item1;
      bool isLoading = locationsAndLoading.Item2;
      return AValModule.bind<bool, NodeRenderFragment>(new FormBuilder(Translator, jobForm, locations, isLoading), canEdit);
    }
  }

  /// <summary>
  /// Keeps only locations whose `LocationTypeId` equals 3; all others are dropped.
  /// </summary>
  [Serializable]
  internal sealed class LocationTypeFilter : FSharpFunc<MlocationDetail, bool> {
    [DebuggerNonUserCode]
    internal LocationTypeFilter() {
    }

    public override bool Invoke(MlocationDetail x) {
      return x.LocationTypeId == 3;
    }

    /// <summary>
    /// Shared stateless instance, so callers can pass the same predicate every time.
    /// </summary>
    internal static readonly LocationTypeFilter Instance = new LocationTypeFilter();
  }

  /// <summary>
  /// Applies a captured predicate to a location list.
  /// </summary>
  [Serializable]
  internal sealed class LocationFilter : FSharpFunc<LocationList, LocationList> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<MlocationDetail, bool> predicate;

    [DebuggerNonUserCode]
    internal LocationFilter(FSharpFunc<MlocationDetail, bool> predicate) {
      this.predicate = predicate;
    }

    /// <summary>
    /// `ListModule.Filter` keeps the original order and returns an empty list for empty input or
    /// when nothing matches.
    /// </summary>
    public override LocationList Invoke(LocationList list) {
      return ListModule.Filter<MlocationDetail>(predicate, list);
    }
  }

  /// <summary>
  /// Applies a list mapping inside a loading state and keeps the state's case.
  /// </summary>
  [Serializable]
  internal sealed class LoadingStateMapper2 : FSharpFunc<LocationsState, LocationsState> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<LocationList, LocationList> Mapping;

    [DebuggerNonUserCode]
    internal LoadingStateMapper2(FSharpFunc<LocationList, LocationList> fn) {
      this.Mapping = fn;
    }

    /// <summary>
    /// Only `Loaded` and `Reloading` carry a list, so only they call `Mapping`. For example,
    /// `Reloading [a; b]` with a filter that keeps `a` becomes `Reloading [a]`.
    /// </summary>
    public override LocationsState Invoke(LocationsState state) {
      if (state is LocationsState.Loaded loaded) {
        return LocationsState.NewLoaded(Mapping.Invoke(loaded.Item));
      }
      if (state is LocationsState.Reloading reloading) {
        return LocationsState.NewReloading(Mapping.Invoke(reloading.Item));
      }
      // `Loading` has no payload and is returned as is.
      if (state.IsLoading) {
        return LocationsState.Loading;
      }
      // Any other state, including `NotStartYet`, maps to `NotStartYet`.
      return LocationsState.NotStartYet;
    }
  }

  /// <summary>
  /// Turns a loading state into the (list, isLoading) pair the form binders expect, using
  /// `defaultValue` whenever no list is present.
  /// </summary>
  [Serializable]
  internal sealed class LoadingStateUnwrapper2 : FSharpFunc<LocationsState, Tuple<LocationList, bool>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public LocationList defaultValue;

    [DebuggerNonUserCode]
    internal LoadingStateUnwrapper2(LocationList defaultValue) {
      this.defaultValue = defaultValue;
    }

    /// <summary>
    /// `Loaded` gives its list with false. `Reloading` gives its still-usable old list with true,
    /// so the picker keeps showing the previous locations while new data arrives.
    /// </summary>
    public override Tuple<LocationList, bool> Invoke(LocationsState x) {
      if (x is LocationsState.Loaded loaded) {
        return new Tuple<LocationList, bool>(loaded.Item, false);
      }
      if (x is LocationsState.Reloading reloading) {
        return new Tuple<LocationList, bool>(reloading.Item, true);
      }
      // `Loading` has no list yet, so it gives the default list with true.
      if (x.IsLoading) {
        return new Tuple<LocationList, bool>(defaultValue, true);
      }
      // The remaining case, such as `NotStartYet`, gives the default list with false.
      return new Tuple<LocationList, bool>(defaultValue, false);
    }
  }

  /// <summary>
  /// Chains two state functions into one so that a single adaptive map can apply both.
  /// </summary>
  [Serializable]
  internal sealed class LoadingStateComposer : FSharpFunc<LocationsState, Tuple<LocationList, bool>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<LocationsState, LocationsState> func1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<LocationsState, Tuple<LocationList, bool>> func2;

    [DebuggerNonUserCode]
    internal LoadingStateComposer(FSharpFunc<LocationsState, LocationsState> func1, FSharpFunc<LocationsState, Tuple<LocationList, bool>> func2) {
      this.func1 = func1;
      this.func2 = func2;
    }

    /// <summary>
    /// Runs `func1` first and feeds its result to `func2`. For example, with the mapper over the
    /// type filter as `func1` and the unwrapper as `func2`, `Loaded [a; b]` where only `a` has type
    /// 3 yields ([a], false).
    /// </summary>
    public override Tuple<LocationList, bool> Invoke(LocationsState x) {
      return func2.Invoke(func1.Invoke(x));
    }
  }

  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class ToolListRenderer {
    /// <summary>
    /// Captured inputs for rendering a tool list: the tool component, the edit permission, the
    /// current list number and the callback that stores a newly chosen number.
    /// </summary>
    public global::LanriNor.Client.Components.IToolComponent toolComp;
    public bool canEdit;
    public int toolListNr;
    public FSharpFunc<int, Unit> setToolListNr;

    public ToolListRenderer(global::LanriNor.Client.Components.IToolComponent toolComp, bool canEdit, int toolListNr, FSharpFunc<int, Unit> setToolListNr) {
      this.toolComp = toolComp;
      this.canEdit = canEdit;
      this.toolListNr = toolListNr;
      this.setToolListNr = setToolListNr;
    }
  }
}
