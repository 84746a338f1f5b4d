/*
 * Builds Blazor render fragments for a root-location picker and for the attribute chain of a
 * bundle grid. Adaptive values drive them, so the output is rebuilt when an input changes.
 * LocationPageComponent reads the locations loading state from a hook, and LoadingStateMapper
 * turns it into a list and a loading flag. SortedLocationsRenderer filters and sorts that list and
 * binds it to the shared rootLocation cell. LocationListRenderer then joins a loading region with
 * an autocomplete, which writes back through RootLocationSetter inside a transaction. Each
 * attribute fragment runs the fragment it wraps first, then adds one attribute at the sequence
 * number that fragment returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using static Microsoft.FSharp.Collections.ListModule;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Data.UnitSystems.SI.UnitNames;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Css;
using Fun.Blazor.Utils;
using MudBlazor;
using MudBlazor.DslCE;
using MudBlazor.Utilities;
using MudBlazor.Charts;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using State = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>>;

namespace ToolDuploColumns {
  static partial class PredictNewDuplosRenderers {
    
    /// <summary>
    /// Turns the current root id and its setter into an adaptive fragment. isLoading and locations
    /// are fixed when the renderer is built, and SortedLocationsRenderer.Invoke makes a new
    /// instance each time it runs, so fresh data arrives through a new renderer rather than through
    /// changes to these fields.
    /// </summary>
    [Serializable]
    internal sealed class LocationListRenderer : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
      internal Fun.Blazor.I18n.I18n i18n;
      
      internal bool isLoading;
      
      /// <summary>
      /// The filtered and sorted sequence from SortedLocationsRenderer. It is lazy, so every
      /// enumeration repeats the filter and the sort.
      /// </summary>
      internal System.Collections.Generic.IEnumerable<MlocationDetail> locations;
      
      internal LocationListRenderer(Fun.Blazor.I18n.I18n i18n, bool isLoading, System.Collections.Generic.IEnumerable<MlocationDetail> locations) {
        this.i18n = i18n;
        this.isLoading = isLoading;
        this.locations = locations;
      }
      
      public override IAdaptiveValue<NodeRenderFragment> Invoke(
        Tuple<int, FSharpFunc<int, Unit>> selection) {
        var rootLocationId = selection.Item1;
        var setRootLocation = selection.Item2;
        // Both pieces are constants. The bind hands the loading region to
        // AdaptiveNodeFragmentMapper, which also holds the autocomplete, so the result changes
        // only when this Invoke is called again with a new selection.
        var
          loadingRegion = AValModule.constant(
            new NodeRenderFragment(new LoadingRegionFragment(isLoading).Invoke));
        var autocomplete = AValModule.constant(new NodeRenderFragment(new RootLocationAutocomplete(i18n, locations, rootLocationId, setRootLocation).Invoke));
        return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new AdaptiveNodeFragmentMapper(autocomplete), loadingRegion);
      }
    }
    
    /// <summary>
    /// Writes a captured id into rootLocation. FSharp.Data.Adaptive requires changeable values to
    /// be set inside a transaction, which is why RootLocationSetter runs this action through
    /// transact instead of assigning the value directly.
    /// </summary>
    [Serializable]
    internal sealed class SetRootLocationAction : FSharpFunc<Unit, Unit> {
      internal FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int x;
      
      internal SetRootLocationAction(FSharp.Data.Adaptive.ChangeableValue<int> rootLocation, int x) {
        this.rootLocation = rootLocation;
        this.x = x;
      }
      
      public override Unit Invoke(Unit unitVar0) {
        // Dependents of rootLocation are marked out of date when the transaction that runs this
        // action completes.
        rootLocation.Value = x;
        // F# unit is represented as null, so null is the unit result.
        return null;
      }
    }
    
    [Serializable]
    internal sealed class RootLocationSetter : FSharpFunc<int, Unit> {
      internal FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
      
      internal RootLocationSetter(FSharp.Data.Adaptive.ChangeableValue<int> rootLocation) {
        this.rootLocation = rootLocation;
      }
      
      /// <summary>
      /// Each call opens its own transaction around a single write. One selection in the
      /// autocomplete therefore triggers one round of recomputation for everything bound to
      /// rootLocation.
      /// </summary>
      public override Unit Invoke(int x) {
        return TransactionModule.transact(new SetRootLocationAction(rootLocation, x));
      }
    }
    
    [Serializable]
    internal sealed class PairWithSetter : FSharpFunc<int, Tuple<int, FSharpFunc<int, Unit>>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpFunc<int, Unit> setValue;
      
      internal PairWithSetter(FSharpFunc<int, Unit> setValue) {
        this.setValue = setValue;
      }
      
      /// <summary>
      /// Pairs each new rootLocation value with the same setter, so LocationListRenderer gets both
      /// the current id and the way to change it. For id 7 the result is (7, setter).
      /// </summary>
      public override Tuple<int, FSharpFunc<int, Unit>> Invoke(int x) {
        return Tuple.Create(x, setValue);
      }
    }
    
    [Serializable]
    internal sealed class SortedLocationsRenderer : FSharpFunc<Tuple<FSharpList<MlocationDetail>, bool>, IAdaptiveValue<NodeRenderFragment>> {
      internal Fun.Blazor.I18n.I18n i18n;
      
      internal FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
      
      internal SortedLocationsRenderer(Fun.Blazor.I18n.I18n i18n, FSharp.Data.Adaptive.ChangeableValue<int> rootLocation) {
        this.i18n = i18n;
        this.rootLocation = rootLocation;
      }
      
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<MlocationDetail>, bool> state) {
        var
          locations = state.Item1; var isLoading = state.Item2;
        // Keeps only the locations accepted by IsRootTypeLocation, then orders them by the key
        // from LocationIdSelector. Both Seq steps are lazy, so no work happens here. An empty list
        // simply gives an empty sequence.
        var
          sortedLocations = SeqModule.SortBy<MlocationDetail, int>(
            LocationIdSelector.Instance,
            SeqModule.Filter<MlocationDetail>(IsRootTypeLocation.Instance, locations));
        // current refers to the same cell, not to a snapshot of its value. The setter and the map
        // below therefore both act on the live rootLocation.
        var current = rootLocation;
        FSharpFunc<int, Unit> setRootLocation =
          new RootLocationSetter(current);
        FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
          renderList = new LocationListRenderer(i18n, isLoading, sortedLocations);
        // This is the inner bind on rootLocation. Whenever the id changes, map pairs it with the
        // setter and bind rebuilds the list fragment, keeping the same sorted sequence and loading
        // flag from this call.
        return
          AValModule.bind(
            renderList,
            AValModule.map<int, Tuple<int, FSharpFunc<int, Unit>>>(
              new PairWithSetter(setRootLocation),
              current));
      }
    }
    
    [Serializable]
    internal sealed class LoadingStateMapper : FSharpFunc<State, Tuple<FSharpList<MlocationDetail>, bool>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpList<MlocationDetail> defaultValue;
      
      internal LoadingStateMapper(FSharpList<MlocationDetail> defaultValue) {
        this.defaultValue = defaultValue;
      }
      
      public override Tuple<FSharpList<MlocationDetail>, bool> Invoke(State x) {
        // Reloading keeps showing the list already held while setting the loading flag to true.
        if (x is Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Reloading reloading) {
         return Tuple.Create(reloading.Item, true);
        } else if (x is Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Loaded loaded) {
         // Loaded shows its list with the loading flag set to false.
         return Tuple.Create(loaded.Item, false);
        } else {
         // Any other state carries no list, so the default is shown instead. LocationPageComponent
         // passes an empty list as that default. The state's own IsLoading value becomes the flag.
         return Tuple.Create(defaultValue, x.IsLoading);
        }
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LocationPageComponent {
      internal Fun.Blazor.I18n.I18n i18n;
      
      internal IComponentHook hook;
      
      /// <summary>
      /// The same cell is handed to SortedLocationsRenderer and from there to RootLocationSetter,
      /// so a choice made in the autocomplete is written back into it.
      /// </summary>
      internal FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodeRenderFragment render1;
      
      public LocationPageComponent(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharp.Data.Adaptive.ChangeableValue<int> rootLocation, NodeRenderFragment render1) {
        this.hook = hook;
        this.i18n = i18n;
        this.rootLocation = rootLocation;
        this.render1 = render1;
      }
      
      /// <summary>
      /// Renders render1 first and continues from the sequence number it returns, so the location
      /// section's frames follow without reusing numbers.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var
          next = render1.Invoke(comp, builder, index);
        var
          adapt = DslAdaptive.adapt;
        // LocationsHook is called with this component's hook every time this fragment renders.
        FSharp.Data.Adaptive.ChangeableValue<State>
          locationsState = LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(hook,
            null);
        var
          emptyLocations = ListModule.Empty<MlocationDetail>();
        var
          renderLocations = new SortedLocationsRenderer(i18n, rootLocation);
        // The outer adaptive step turns the loading state into (list, isLoading). For example,
        // Reloading of [a; b] becomes ([a; b], true).
        var
          mapped =
          AValModule.map<State, Tuple<FSharpList<MlocationDetail>, bool>>(
            new LoadingStateMapper(emptyLocations), locationsState);
        // adapt.Run turns the nested adaptive fragment into a plain node fragment that is written
        // starting at next. Its return value is the next free sequence number for the caller.
        return
          adapt.Run(
            AValModule.bind<Tuple<FSharpList<MlocationDetail>, bool>, NodeRenderFragment>(renderLocations,
              mapped))
            .Invoke(comp, builder, next);
      }
    }
    
    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as
    /// ChildContent.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildContentFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodeRenderFragment content;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IComponent comp;
      
      public ChildContentFragment(NodeRenderFragment content, IComponent comp) {
        this.content = content;
        this.comp = comp;
      }
      
      internal void Invoke(RenderTreeBuilder tb) {
        // Numbering restarts at 0 inside the child content. The final number is dropped because
        // nothing follows it in this delegate.
        var next = content.Invoke(comp, tb, 0);
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PaperFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment attributes;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodeRenderFragment content;
      
      public PaperFragment(AttrRenderFragment attributes, NodeRenderFragment content) {
        this.attributes = attributes;
        this.content = content;
      }
      
      /// <summary>
      /// Opens a MudPaper at index, writes its attributes from index + 1, then sets ChildContent at
      /// the number the attributes return, before the component is closed. For example, index 4
      /// with two attributes gives the component at 4, attributes at 5 and 6, ChildContent at 7,
      /// and a return value of 8.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudBlazor.MudPaper>(index);
        var next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentFragment(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpFragment {
      /// <summary>
      /// Adds no frames and returns i unchanged. It can start or end a chain without using a
      /// sequence number.
      /// </summary>
      internal static int Invoke(IComponent component, RenderTreeBuilder builder, int i) {
        return i;
      }
    }
    
    [Serializable]
    internal sealed partial class LoadingStateView : FSharpFunc<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>> {
      internal Fun.Blazor.I18n.I18n i18n;
      
      /// <summary>
      /// Stores only the translator. Its base type maps a loading state of predicted bundle lists
      /// to an adaptive fragment.
      /// </summary>
      internal LoadingStateView(Fun.Blazor.I18n.I18n i18n) {
        this.i18n = i18n;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class BundleViewState {
      internal Fun.Blazor.IComponentHook hook;
      
      internal Fun.Blazor.I18n.I18n i18n;
      
      /// <summary>
      /// Holds the loading state of the predicted bundle lists. targetTime and rootLocation are the
      /// other inputs, also kept as changeable cells, so anything bound to them updates when they
      /// are set.
      /// </summary>
      internal FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
      
      internal FSharp.Data.Adaptive.ChangeableValue<DateTime> targetTime;
      
      internal FSharp.Data.Adaptive.ChangeableValue<int> rootLocation;
      
      public BundleViewState(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, FSharp.Data.Adaptive.ChangeableValue<DateTime> targetTime, FSharp.Data.Adaptive.ChangeableValue<int> rootLocation) {
        this.hook = hook;
        this.i18n = i18n;
        this.bundles = bundles;
        this.targetTime = targetTime;
        this.rootLocation = rootLocation;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BundleGridFragment {
      internal string gridRefreshKey;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> x;
      
      public BundleGridFragment(string gridRefreshKey, IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> x) {
        this.gridRefreshKey = gridRefreshKey;
        this.x = x;
      }
      
      /// <summary>
      /// Writes the style attribute at index, sets the key, then writes Items at index + 1 and
      /// returns index + 2. For example, index 3 gives style at 3, Items at 4 and a return value of
      /// 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var next = index + 1;
        var
          attrIndex = default(int); StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        // The StringBuilder is taken from a shared pool and handed back in finally, so it returns
        // to the pool even if AddAttribute throws. The style string is built before the builder is
        // returned, so later reuse of the builder cannot change it.
        try { builder.AddAttribute(index, "style", ((object) style.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("overflow-x").Append(": ").Append("auto").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ")).ToString()); } finally { Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style); }
        // A key tells Blazor to discard and rebuild the keyed component when gridRefreshKey
        // changes, instead of diffing it against the previous render.
        builder.SetKey(gridRefreshKey);
        attrIndex = next;
        builder.AddAttribute(attrIndex, "Items", x);
        return attrIndex + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LoadingAttributeFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool x;
      
      public LoadingAttributeFragment(AttrRenderFragment render, bool x) {
        this.render = render;
        this.x = x;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Runs the wrapped attribute chain first, then adds Loading at the number it returns,
        // which keeps the attributes in increasing order. If render returns 6, Loading goes at 6
        // and 7 is returned.
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Loading", x);
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HoverAttributeFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
      
      public HoverAttributeFragment(AttrRenderFragment render) {
        this.render = render;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var
          next = render.Invoke(comp, builder, index);
        // Same pattern as the Loading fragment, with Hover set to true.
        builder.AddAttribute(next, "Hover", true);
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ElevationAttributeFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
      
      public ElevationAttributeFragment(AttrRenderFragment render) {
        this.render = render;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var
          next = render.Invoke(comp, builder, index);
        // Same pattern, with Elevation passed as the boxed int 0.
        builder.AddAttribute(next, "Elevation", (object) 0);
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DenseAttributeFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
      
      public DenseAttributeFragment(AttrRenderFragment render) {
        this.render = render;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var
          next = render.Invoke(comp, builder, index);
        // Same pattern, with Dense set to true.
        builder.AddAttribute(next, "Dense", true);
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BorderedAttributeFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
      
      public BorderedAttributeFragment(AttrRenderFragment render) {
        this.render = render;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var
          next = render.Invoke(comp, builder, index);
        // Same pattern, with Bordered set to true.
        builder.AddAttribute(next, "Bordered", true);
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StripedAttributeFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
      
      public StripedAttributeFragment(AttrRenderFragment render) {
        this.render = render;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var
          next = render.Invoke(comp, builder, index);
        // Same pattern, with Striped set to true.
        builder.AddAttribute(next, "Striped", true);
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FixedHeaderAttributeFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
      
      public FixedHeaderAttributeFragment(AttrRenderFragment render) {
        this.render = render;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var
          next = render.Invoke(comp, builder, index);
        // Same pattern, with FixedHeader set to true. Each fragment in the chain uses exactly one
        // sequence number.
        builder.AddAttribute(next, "FixedHeader", true);
        return next + 1;
      }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class FilterModeFragment {
      /// <summary>
      /// Holds the attribute chain that this fragment extends, as the other attribute fragments do.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AttrRenderFragment render;
    }
  }
}
