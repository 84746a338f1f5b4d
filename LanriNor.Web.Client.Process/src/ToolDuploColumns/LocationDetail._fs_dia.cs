/*
 * Builds the Blazor render fragments for a location detail form as Fun.Blazor closure classes.
 * LocationDetailFormComponent emits a keyed DIComponent whose render function,
 * LocationDetailRenderFn, receives the component hook, the shared store and the process API. That
 * function works out whether editing is allowed and builds four adaptive fragments, which it
 * stores with the form in a LocationDetailState. The adapter classes turn node fragments, which
 * take a component, a builder and a sequence index and return the next free index, into plain
 * RenderFragment delegates or wrap them in a MudItem, passing the sequence counter along. The
 * remaining closures hold a validation message or a shared loading flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using LanriNor.Share;
using LanriNor.Share.Process;
using LanriNor.Client.Share;
namespace ToolDuploColumns
{
  internal static partial class LocationDetailComponents
  {
    internal sealed partial class LocationFormFactory2 : FSharpFunc<string, FSharpFunc<IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>>, FSharpFunc<int, FSharpFunc<FSharpList<int>, NodeRenderFragment>>>>
    {
      /// <summary>
      /// Takes the string as the last argument to CreateLocationFormFragment, along with the form,
      /// hook and edit flag held by this closure, and returns the remaining curried function.
      /// </summary>
      public override FSharpFunc<IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>>, FSharpFunc<int, FSharpFunc<FSharpList<int>, NodeRenderFragment>>> Invoke(string arg00)
      {
        // The built function's last parameter is IEnumerable<int>, but this closure must return
        // one whose last parameter is FSharpList<int>. AdaptiveNodeFragmentFactory wraps it to
        // give that signature.
        FSharpFunc<IAdaptiveValue<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>>, FSharpFunc<int, FSharpFunc<IEnumerable<int>, NodeRenderFragment>>> a = LocationDetailComponents.CreateLocationFormFragment(locationForm, hook, canEdit, arg00);
        return new LocationDetailComponents.AdaptiveNodeFragmentFactory(a);
      }
    }

    /// <summary>
    /// Captures a node fragment and the owning component so that the pair can be handed to Blazor
    /// as an ordinary RenderFragment.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public FragmentRenderer(NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      /// <summary>
      /// Matches the RenderFragment delegate shape, so a method reference to it can be passed
      /// wherever Blazor expects child content.
      /// </summary>
      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // A child content delegate gets its own builder frame, so sequence numbering restarts at 0
        // and the returned next index is not needed.
        int _ = this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudItem whose attributes come from one fragment and whose child content comes from
    /// another.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudItemWrapper(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// Example: with index 5 the MudItem takes sequence 5 and the attributes start at 6. If they
      /// use 6 and 7 they return 8, ChildContent goes at 8, and the method returns 9.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudItem>(index);
        int num = this.attributes.Invoke(comp, builder, index + 1);
        // The content fragment runs later, inside MudItem's own render, through a FragmentRenderer
        // bound to the same component.
        builder.AddAttribute(num, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new LocationDetailComponents.FragmentRenderer(this.content, comp).Invoke));
        builder.CloseComponent();
        // ChildContent used sequence num, so the next free one is num + 1.
        return num + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class RenderSequence
    {
      /// <summary>
      /// The fragments are held as given; the sequence is not copied here.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> renders;
      public RenderSequence(IEnumerable<NodeRenderFragment> renders)
      {
        this.renders = renders;
      }
    }

    /// <summary>
    /// Like FragmentRenderer, but the owning component is optional.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalComponentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // When the option is None, the fragment receives a null component, so the fragment must
        // not rely on one being present.
        int _ = this.fragment.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsNone(this.comp) ? null! : this.comp.Value, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class LocationDetailState
    {
      /// <summary>
      /// The four fragments below are built by LocationDetailRenderFn, which stores them here in
      /// the order it passes them to the constructor.
      /// </summary>
      public AdaptiveForm<LocationCuo, string> locationForm;
      public IComponentHook hook;
      public I18n i18n;
      public bool canEdit;
      public NodeRenderFragment imageField;
      public NodeRenderFragment upLocationSelector;
      public NodeRenderFragment locationTypeSelector;
      public NodeRenderFragment costCenterSelector;

      public LocationDetailState(AdaptiveForm<LocationCuo, string> locationForm, IComponentHook hook, I18n i18n, bool canEdit, NodeRenderFragment imageField, NodeRenderFragment upLocationSelector, NodeRenderFragment locationTypeSelector, NodeRenderFragment costCenterSelector)
      {
        this.locationForm = locationForm;
        this.hook = hook;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.imageField = imageField;
        this.upLocationSelector = upLocationSelector;
        this.locationTypeSelector = locationTypeSelector;
        this.costCenterSelector = costCenterSelector;
      }
    }

    /// <summary>
    /// The render function that the DIComponent calls with the services it resolves. All the
    /// fragments it builds share the one locationForm.
    /// </summary>
    [Serializable]
    internal sealed class LocationDetailRenderFn : FSharpFunc<Tuple<IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.ProcessApi>, Task<NodeRenderFragment>>
    {
      public AdaptiveForm<LocationCuo, string> locationForm;
      public FSharpOption<bool> allowEdit;
      [DebuggerNonUserCode]
      internal LocationDetailRenderFn(AdaptiveForm<LocationCuo, string> locationForm, FSharpOption<bool> allowEdit)
      {
        this.locationForm = locationForm;
        this.allowEdit = allowEdit;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.ProcessApi> x)
      {
        IComponentHook a = x.Item1;
        Fun.Blazor.IShareStore b = x.Item2;
        LanriNor.Client.Components.ProcessApi c = x.Item3;
        // Reads the current value of the shared store's I18n once; this function does not follow
        // later changes to it.
        I18n d = LanriNor.Client.Share.ShareStore.GetI18n(b).Value;
        // An absent allowEdit counts as true, so only an explicit false blocks editing at this
        // step.
        bool e = FSharpOption<bool>.get_IsNone(this.allowEdit) || this.allowEdit.Value;
        bool s;
        // Editing is allowed only when the user holds this single system right and the step above
        // also allows it. Otherwise the flag is false whatever allowEdit says.
        if (LanriNor.Client.Components.Stores.HasRights(b, new LanriNor.Share.SystemRight[] { (LanriNor.Share.SystemRight)57}))
          s = e;
        else
          s = false;
        bool f = s;
        // Rebuilds this fragment through PlacesEditorFactory each time the form's LocationId
        // changes.
        NodeRenderFragment i = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<int, NodeRenderFragment>((new LocationDetailComponents.PlacesEditorFactory(a, c, d, f)), this.locationForm.UseFieldValue<int>(location => location.LocationId)));
        DslAdaptive.AdaptiviewBuilder t = Fun.Blazor.DslAdaptive.adapt;
        var v = new LocationFormRenderer(this.locationForm, d, f);
        NodeRenderFragment j;
        // The loading state of the locations hook is mapped to a pair of the location list and a
        // flag. The empty list is given to the mapper, and LocationFormRenderer then builds the
        // fragment from that pair.
        FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>> k = LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(a, (FSharpOption<bool>) null);
        FSharpList<LanriNor.Share.Process.MlocationDetail> n = FSharpList<LanriNor.Share.Process.MlocationDetail>.Empty;
        j = t.Run(FSharp.Data.Adaptive.AValModule.bind<Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>, NodeRenderFragment>(v, FSharp.Data.Adaptive.AValModule.map<LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>, Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>>(new LoadingStateToTuple(n), k)));
        DslAdaptive.AdaptiviewBuilder y = Fun.Blazor.DslAdaptive.adapt;
        var @as = new LocationDetailsLoader(this.locationForm, a, d, f);
        // The hook is called again so that this second fragment, built by LocationDetailsLoader,
        // has its own adaptive source with the same mapping shape.
        k = LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(a, (FSharpOption<bool>)null);
        n = FSharpList<LanriNor.Share.Process.MlocationDetail>.Empty;
        NodeRenderFragment q = y.Run(FSharp.Data.Adaptive.AValModule.bind<Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>, NodeRenderFragment>(@as, FSharp.Data.Adaptive.AValModule.map<LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>, Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>>(new LocationDetailLoadingMapper(n), k)));
        // Rebuilds through LocationFormFactory whenever the form's LocationTypeId changes.
        NodeRenderFragment r = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<int, NodeRenderFragment>((new LocationFormFactory(this.locationForm, a, d, f)), this.locationForm.UseFieldValue<int>(location => location.LocationTypeId)));
        // All four adaptive fragments are passed in a fixed order that matches the constructor's
        // field order in LocationDetailState.
        NodeRenderFragment z = new NodeRenderFragment(new LocationDetailState(this.locationForm, a, d, f, i, j, q, r).Invoke);
        // Nothing here awaits, so the task is already completed when returned.
        return System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(z);
      }
    }

    /// <summary>
    /// Emits the DI-backed component that hosts the whole location detail form.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LocationDetailFormComponent
    {
      public AdaptiveForm<LocationCuo, string> locationForm;
      public FSharpOption<bool> allowEdit;
      public LocationDetailFormComponent(AdaptiveForm<LocationCuo, string> locationForm, FSharpOption<bool> allowEdit)
      {
        this.locationForm = locationForm;
        this.allowEdit = allowEdit;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Sequence numbers: the component takes index, RenderFn index + 1 and IsStatic index + 2,
        // and the method returns index + 3.
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.ProcessApi>>>(index);
        int a;
        int b = index + 1;
        // SetKey uses no sequence number. The fixed key lets Blazor match this component to the
        // same instance across renders.
        builder.SetKey("location-detail-form");
        int c = b;
        builder.AddAttribute(c, "RenderFn", new LocationDetailRenderFn(this.locationForm, this.allowEdit));
        int d = c + 1;
        builder.AddAttribute(d, "IsStatic", true);
        a = d + 1;
        builder.CloseComponent();
        return a;
      }
    }

    /// <summary>
    /// A node fragment that only sets a render key on the element or component currently open.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentKeyRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;
      public ComponentKeyRenderer(string Key)
      {
        this.Key = Key;
      }

      /// <summary>
      /// Returns the index unchanged because setting a key adds no attribute frame.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey(this.Key);
        return index;
      }
    }

    /// <summary>
    /// A two-argument closure that checks a form value against the captured error message.
    /// </summary>
    [Serializable]
    internal sealed class RequiredFieldValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<LocationCuo, string>, string, FSharpList<string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string error;
      [DebuggerNonUserCode]
      internal RequiredFieldValidator(string error)
      {
        this.error = error;
      }

      /// <summary>
      /// Returns the list of error messages that Validators.required produces for the form and
      /// value.
      /// </summary>
      public override FSharpList<string> Invoke(AdaptiveForm<LocationCuo, string> a, string value)
      {
        FSharpList<string> _ = Validators.required<string, LocationCuo>(this.error, a, value);
        return _;
      }
    }

    /// <summary>
    /// Marks loading as started by writing true into the shared changeable cell, which adaptive
    /// views that read it will see.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStarter : FSharpFunc<Unit, Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;
      [DebuggerNonUserCode]
      internal LoadingStarter(FSharp.Data.Adaptive.ChangeableValue<bool> isLoading)
      {
        this.isLoading = isLoading;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.isLoading.Value = true;
        // F# represents the unit value as null.
        return null;
      }
    }

    [Serializable]
    internal sealed partial class LoadingFlag : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// Holds the same kind of shared loading cell as LoadingStarter.
      /// </summary>
      public FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;
      [DebuggerNonUserCode]
      internal LoadingFlag(FSharp.Data.Adaptive.ChangeableValue<bool> isLoading)
      {
        this.isLoading = isLoading;
      }
    }
  }
}
