/*
 * Builds the location detail dialog with Fun.Blazor and MudBlazor. LocationDetailContent renders a
 * MudDialog whose body holds the location form and whose DialogActions slot holds a list of action
 * fragments. That list depends on flags captured at construction: with allowEdit set, it gets a
 * delete button (only when a location id is present) and then two adaptive fragments keyed on the
 * form's LocationId value and its has-changes flag. UnsavedChangesRenderer is the function behind
 * the has-changes binding, and LocationDetailRenderer captures the dialog's inputs for a function
 * of a hook, share store and process API. The isCreating ref, the isLoading cell and the form are
 * shared by reference across these closures.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns;

internal static partial class LocationDetailComponents
{
  /// <summary>
  /// Maps the form's has-changes flag to an adaptive fragment of action buttons. Every field is a
  /// reference handed over by LocationDetailContent, so both read and write the same isCreating
  /// ref, isLoading cell and form.
  /// </summary>
  [global::System.Serializable]
  internal sealed class UnsavedChangesRenderer : global::Microsoft.FSharp.Core.FSharpFunc<bool, global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
  {
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

    /// <summary>
    /// Optional save callback, passed on unchanged to ActionButtonsFactory.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit>> onSave;

    public global::Fun.Blazor.IComponentHook hook;

    public global::LanriNor.Client.Components.ProcessApi processApi;

    public global::Fun.Blazor.I18n.I18n i18n;

    public bool canEdit;

    /// <summary>
    /// A ref cell rather than a plain bool, so a write through one closure is seen by every closure
    /// holding the same ref.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpRef<bool> isCreating;

    /// <summary>
    /// An adaptive cell, so views that depend on it update when it is set.
    /// </summary>
    public global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;

    public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.LocationCuo, string> locationForm;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnsavedChangesRenderer(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit>> onSave, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::Fun.Blazor.I18n.I18n i18n, bool canEdit, global::Microsoft.FSharp.Core.FSharpRef<bool> isCreating, global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.LocationCuo, string> locationForm)
    {
      this.onClose = onClose;
      this.onSave = onSave;
      this.hook = hook;
      this.processApi = processApi;
      this.i18n = i18n;
      this.canEdit = canEdit;
      this.isCreating = isCreating;
      this.isLoading = isLoading;
      this.locationForm = locationForm;
    }

    /// <summary>
    /// hasChanges arrives from locationForm.UseHasChanges() via the bind in LocationDetailContent.
    /// The inner bind on UseErrors() means a new ActionButtonsFactory is built whenever the error
    /// list changes, with the current hasChanges captured. So the buttons always reflect both the
    /// change flag and the latest errors.
    /// </summary>
    public override global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
    {
      return global::FSharp.Data.Adaptive.AValModule.bind<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Fun.Blazor.NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>) new global::ToolDuploColumns.LocationDetailComponents.ActionButtonsFactory(onClose, onSave, hook, processApi, i18n, canEdit, isCreating, isLoading, locationForm, hasChanges), locationForm.UseErrors());
    }
  }

  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  internal sealed partial class FragmentList
  {
    /// <summary>
    /// The action fragments gathered in LocationDetailContent.Invoke, in order. The sequence is
    /// empty when allowEdit is false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments;

    public FragmentList(global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments)
    {
      this.fragments = fragments;
    }
  }

  /// <summary>
  /// Adapts a NodeRenderFragment, which takes a component, builder and index, into a plain Blazor
  /// RenderFragment that takes only a builder. This lets it be passed as a component parameter.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  internal sealed class FragmentRenderer3
  {
    /// <summary>
    /// The fragment to render, here the FragmentList of dialog actions.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.NodeRenderFragment fragment;

    /// <summary>
    /// The component to render under. None is turned into a null component at render time.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

    public FragmentRenderer3(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
    {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
    {
      // Sequence numbering restarts at 0 because this runs inside a separate child render
      // fragment, and the returned next index is not needed. DefaultArg yields null when comp is
      // None.
      int nextIndex = this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, (Microsoft.AspNetCore.Components.IComponent) null), tb, 0);
    }
  }

  /// <summary>
  /// Renders the full dialog: a MudDialog component whose attributes are the form body and a
  /// DialogActions render fragment.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  internal sealed class LocationDetailContent
  {
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

    public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit>> onSave;

    public global::Fun.Blazor.IComponentHook hook;

    public global::LanriNor.Client.Components.ProcessApi processApi;

    public global::Fun.Blazor.I18n.I18n i18n;

    /// <summary>
    /// Gates whether any action fragment is added at all.
    /// </summary>
    public bool allowEdit;

    /// <summary>
    /// Not used directly here; passed through to LocationIdRenderer and UnsavedChangesRenderer.
    /// </summary>
    public bool canEdit;

    /// <summary>
    /// Some for an existing location. When None, the delete button is left out.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpOption<int> locationId;

    /// <summary>
    /// Passed negated as the fourth option argument of DeleteBtn.Create.
    /// </summary>
    public bool canDelete;

    public global::Microsoft.FSharp.Core.FSharpRef<bool> isCreating;

    public global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;

    public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.LocationCuo, string> locationForm;

    /// <summary>
    /// The callback handed to the delete button.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> delete;

    public LocationDetailContent(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit>> onSave, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, bool canEdit, global::Microsoft.FSharp.Core.FSharpOption<int> locationId, bool canDelete, global::Microsoft.FSharp.Core.FSharpRef<bool> isCreating, global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.LocationCuo, string> locationForm, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> delete)
    {
      this.onClose = onClose;
      this.onSave = onSave;
      this.hook = hook;
      this.processApi = processApi;
      this.i18n = i18n;
      this.allowEdit = allowEdit;
      this.canEdit = canEdit;
      this.locationId = locationId;
      this.canDelete = canDelete;
      this.isCreating = isCreating;
      this.isLoading = isLoading;
      this.locationForm = locationForm;
      this.delete = delete;
    }

    /// <summary>
    /// Opens MudDialog at index, lets the body attributes use index+1 onward, adds DialogActions at
    /// the next free number, closes the component and returns the following number. Example: with
    /// index 5, MudDialog is at 5 and the body starts at 6; if the body returns 9, DialogActions
    /// goes at 9 and the method returns 10.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<global::MudBlazor.MudDialog>(index);
      int nextIndex;
      int bodyIndex = index + 1;
      global::Fun.Blazor.AttrRenderFragment dialogBody;
      global::Fun.Blazor.AttrRenderFragment dialogAttributes;
      // This first fragment re-renders whenever the form's Name field changes, and its content
      // comes from LocationFieldRenderers.Instance. DialogContentRenderer then combines it with
      // onClose.
      global::Fun.Blazor.NodeRenderFragment fragment = global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<string, NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<string, global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>) LocationDetailComponents.LocationFieldRenderers.Instance, this.locationForm.UseFieldValue<string>((global::LanriNor.Share.Process.LocationCuo x) => x.Name)));
      global::Fun.Blazor.AttrRenderFragment wrappedAttributes;
      global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper fragmentWrapper;
      global::Fun.Blazor.NodeRenderFragment contentFragment = new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.DialogContentRenderer(this.onClose, fragment).Invoke);
      // The content is wrapped three times (attribute renderer, wrapper, forwarder) before it
      // becomes dialogAttributes, which DialogBodyRenderer later applies.
      fragmentWrapper = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.DialogAttributeRenderer(contentFragment).Invoke));
      wrappedAttributes = fragmentWrapper.Item;
      dialogAttributes = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.AttrForwarder(wrappedAttributes).Invoke);
      // Reuses the variable for the form fragment itself, inside a constant adaptive value. The
      // earlier Name fragment was already captured by contentFragment, so reassigning here does
      // not change it.
      fragment = new global::Fun.Blazor.DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.None, FSharpOption<bool>.Some(true), FSharpOption<bool>.None).Run(global::FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(global::LanriNor.Client.Process.Location.LocationDetail.Form(this.locationForm, null)));
      dialogBody = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.DialogBodyRenderer(dialogAttributes, fragment).Invoke);
      global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments;
      global::Microsoft.FSharp.Core.CompilerServices.ArrayCollector<global::Fun.Blazor.NodeRenderFragment> arrayCollector;
      // The collector starts empty. If allowEdit is false nothing is added, and Close returns an
      // empty array.
      global::Microsoft.FSharp.Core.CompilerServices.ArrayCollector<global::Fun.Blazor.NodeRenderFragment> emptyCollector = default(global::Microsoft.FSharp.Core.CompilerServices.ArrayCollector<global::Fun.Blazor.NodeRenderFragment>);
      arrayCollector = emptyCollector;
      if (this.allowEdit)
      {
        // A null reference is how FSharpOption represents None, so this checks that a location id
        // was supplied.
        if (this.locationId != null)
          arrayCollector.Add(global::LanriNor.Client.Components.DeleteBtn.Create(this.delete, FSharpOption<string>.None, FSharpOption<global::MudBlazor.Size>.None, FSharpOption<bool>.Some(!this.canDelete), FSharpOption<bool>.None, FSharpOption<global::MudBlazor.Color>.Some(global::MudBlazor.Color.Default), FSharpOption<string>.None, FSharpOption<global::MudBlazor.Variant>.Some(global::MudBlazor.Variant.Text), FSharpOption<bool>.Some(true), FSharpOption<bool>.None, FSharpOption<string>.None));
        // This fragment re-evaluates whenever the form's LocationId value changes and is built by
        // LocationIdRenderer from the save callback, i18n, canEdit and the form.
        arrayCollector.Add(global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<int, NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<int, global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>) new global::ToolDuploColumns.LocationDetailComponents.LocationIdRenderer(this.onSave, this.i18n, this.canEdit, this.locationForm), this.locationForm.UseFieldValue<int>((global::LanriNor.Share.Process.LocationCuo x) => x.LocationId))));
        // Added last, so the action order is: delete, then the LocationId-based fragment, then
        // this one, which rebuilds on each change of the form's has-changes flag.
        arrayCollector.Add(global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<bool, NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<bool, global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>) new global::ToolDuploColumns.LocationDetailComponents.UnsavedChangesRenderer(this.onClose, this.onSave, this.hook, this.processApi, this.i18n, this.canEdit, this.isCreating, this.isLoading, this.locationForm), this.locationForm.UseHasChanges())));
      }
      fragments = arrayCollector.Close();
      // The variable is reused again. The form fragment was already captured by dialogBody, so it
      // is unaffected.
      fragment = new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.FragmentList(fragments).Invoke);
      // The body must be emitted before DialogActions so that sequence numbers keep increasing. It
      // returns the first number it did not use.
      int actionsIndex = dialogBody.Invoke(comp, builder, bodyIndex);
      global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder renderTreeBuilder = builder;
      int sequence = actionsIndex;
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> some;
      string obj = "DialogActions";
      // The actions render under the dialog's own component, so the null fallback in
      // FragmentRenderer3 is not reached from here.
      some = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
      string name = obj;
      FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp1 = some;
      // Converts the actions list into the RenderFragment type that MudDialog takes as its
      // DialogActions parameter.
      RenderFragment renderFragment = new global::Microsoft.AspNetCore.Components.RenderFragment(new global::ToolDuploColumns.LocationDetailComponents.FragmentRenderer3(fragment, comp1).Invoke);
      renderTreeBuilder.AddAttribute(sequence, name, (object) renderFragment);
      // The DialogActions attribute consumes exactly one sequence number.
      nextIndex = actionsIndex + 1;
      // Must follow every AddAttribute call, since attributes can only be added while the
      // component frame is open.
      builder.CloseComponent();
      return nextIndex;
    }
  }

  [global::System.Serializable]
  internal sealed partial class LocationDetailRenderer : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::Fun.Blazor.IShareStore, global::LanriNor.Client.Components.ProcessApi>, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>>
  {
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

    public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit>> onSave;

    /// <summary>
    /// Both ids are FSharpOption values. None is a null reference at runtime, so test against null
    /// as LocationDetailContent does for locationId, or use the option helpers.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpOption<int> upLocationId;

    public global::Microsoft.FSharp.Core.FSharpOption<int> id;

    /// <summary>
    /// Optional as well. None carries no edit permission value and is distinct from Some(false).
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpOption<bool> allowEdit;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal LocationDetailRenderer(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit>> onSave, global::Microsoft.FSharp.Core.FSharpOption<int> upLocationId, global::Microsoft.FSharp.Core.FSharpOption<int> id, global::Microsoft.FSharp.Core.FSharpOption<bool> allowEdit)
    {
      this.onClose = onClose;
      this.onSave = onSave;
      this.upLocationId = upLocationId;
      this.id = id;
      this.allowEdit = allowEdit;
    }
  }
}
