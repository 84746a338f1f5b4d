/*
 * Builds the Fun.Blazor render fragments for a delete button and a save button that act on tool
 * duplo records. Each is a closure object whose Invoke method writes frames into a Blazor
 * RenderTreeBuilder. An attribute closure wraps an inner AttrRenderFragment, lets it write first,
 * adds its own attribute at the sequence number the inner one returns, and returns that number
 * plus one, so stacking closures fixes both attribute order and numbering. LoadingStateBinder and
 * LoadingStateSelector turn an item count and the shared isLoading flag into an adaptive MudButton
 * whose Disabled state follows both. Click closures hold the API, hooks, i18n and callbacks, and
 * pass them unchanged to ConfirmDeleteToolDuplo or eye when the button is pressed.
 */
using Fun.Blazor;

namespace ToolDuploColumns {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Runtime;
  using System.Runtime.CompilerServices;
  using System.Threading.Tasks;
  using FSharp.Data.Adaptive;
  using Fun.Blazor.I18n;
  using Microsoft.FSharp.Core;
  using Heron.MudCalendar;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Web;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.AspNetCore.Components.Web.Virtualization;
  using MudBlazor;
  using Blazored.LocalStorage;

  internal static partial class BlazorDslHelpers {

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class ChildContentHolder {
    /// <summary>
    /// Only stores the child fragments handed to the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> childItems;

    public ChildContentHolder(IEnumerable<NodeRenderFragment> childItems) {
      this.childItems = childItems;
    }
  }

  /// <summary>
  /// Turns a NodeRenderFragment into a plain Blazor RenderFragment, which receives only a builder,
  /// by supplying the captured optional component itself.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class OptionalComponentFragment2 {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;

    public OptionalComponentFragment2(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      // DefaultArg turns None into a null component. Numbering restarts at 0 because the fragment
      // writes into its own RenderFragment region.
      this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
    }
  }

  /// <summary>
  /// Appends a DialogContent attribute after the wrapped attributes, so the dialog component
  /// receives the node fragment as its body.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class DialogContentRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;

    public DialogContentRender(AttrRenderFragment render, NodeRenderFragment fragment) {
      this.render = render;
      this.fragment = fragment;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // The wrapped attributes write first, and the index they return is where DialogContent goes.
      var next = this.render.Invoke(comp, builder, index);
      // comp is wrapped in Some here, so the inner fragment later renders with this same component
      // rather than null.
      builder.AddAttribute(
        next, 
        "DialogContent", 
        new RenderFragment(new BlazorDslHelpers.OptionalComponentFragment2(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke)
      );
      // Returns the next free sequence number. For example, if the wrapped attributes return 4,
      // DialogContent takes 4 and 5 is returned.
      return next + 1;
    }
  }

  /// <summary>
  /// Leaf attribute that writes only Disabled at the given index and wraps nothing, so it sits
  /// innermost in a stack of wrappers.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class DisabledAttributeRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDisabled;

    public DisabledAttributeRender(bool isDisabled) {
      this.IsDisabled = isDisabled;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Disabled", IsDisabled);
      // One attribute was consumed, so the caller continues at index + 1.
      return index + 1;
    }
  }

  /// <summary>
  /// Holds everything the delete confirmation needs, so a click callback that receives only
  /// MouseEventArgs can reach it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class DeleteClickHandler {
    public FSharpFunc<Unit, Unit> onClose;

    public FSharpOption<FSharpFunc<int, Unit>> onSaved;

    public IComponentHook hook;

    public LanriNor.Client.Components.ProcessApi processApi;

    public I18n i18n;

    public ChangeableValue<bool> isLoading;

    /// <summary>
    /// Passed to ConfirmDeleteToolDuplo as its last argument; LoadingStateSelector fills it from
    /// its item count.
    /// </summary>
    public int RowIndex;

    public DeleteClickHandler(
      FSharpFunc<Unit, Unit> onClose, 
      FSharpOption<FSharpFunc<int, Unit>> onSaved, 
      IComponentHook hook, 
      LanriNor.Client.Components.ProcessApi processApi, 
      I18n i18n, 
      ChangeableValue<bool> isLoading, 
      int rowIndex
    ) {
      this.onClose = onClose;
      this.onSaved = onSaved;
      this.hook = hook;
      this.processApi = processApi;
      this.i18n = i18n;
      this.isLoading = isLoading;
      this.RowIndex = rowIndex;
    }

    internal void Invoke(MouseEventArgs args) {
      // The mouse event data is ignored. The call returns void rather than a Task, so the click
      // callback has nothing to await.
      BlazorDslHelpers.ConfirmDeleteToolDuplo(this.onSaved, this.onClose, this.hook, this.processApi, this.i18n, this.isLoading, this.RowIndex);
    }
  }

  /// <summary>
  /// Adds an OnClick attribute after the wrapped attributes and builds a fresh DeleteClickHandler
  /// from the captured values on every render.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ClickableButtonRender {
    public FSharpFunc<Unit, Unit> onClose;

    public FSharpOption<FSharpFunc<int, Unit>> onSaved;

    public IComponentHook hook;

    public LanriNor.Client.Components.ProcessApi processApi;

    public I18n i18n;

    public ChangeableValue<bool> isLoading;

    /// <summary>
    /// Passed on as the handler's RowIndex.
    /// </summary>
    public int ItemIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public ClickableButtonRender(
      FSharpFunc<Unit, Unit> onClose, 
      FSharpOption<FSharpFunc<int, Unit>> onSaved, 
      IComponentHook hook, 
      LanriNor.Client.Components.ProcessApi processApi,
      I18n i18n, 
      ChangeableValue<bool> isLoading, 
      int itemIndex, 
      AttrRenderFragment render
    ) {
      this.onClose = onClose;
      this.onSaved = onSaved;
      this.hook = hook;
      this.processApi = processApi;
      this.i18n = i18n;
      this.isLoading = isLoading;
      this.ItemIndex = itemIndex;
      this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // The wrapped attributes are written first; in LoadingStateSelector this is the Disabled
      // attribute.
      var next = this.render.Invoke(comp, builder, index);
      // The callback is created with comp as its receiver, so Blazor dispatches the click through
      // that component's event handling.
      builder.AddAttribute(
        next,
        "OnClick",
        EventCallback.Factory.Create(
          comp,
          new Action<MouseEventArgs>(
            new BlazorDslHelpers.DeleteClickHandler(this.onClose, this.onSaved, this.hook, this.processApi, this.i18n, this.isLoading, this.ItemIndex).Invoke
          )
        )
      );
      return next + 1;
    }
  }

  /// <summary>
  /// Adds Variant.Text after the wrapped attributes; in LoadingStateSelector this is the outermost
  /// attribute wrapper.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class VariantRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public VariantRender(AttrRenderFragment render) {
      this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      var next = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Variant", Variant.Text);
      return next + 1;
    }
  }

  /// <summary>
  /// Writes a text node at the given index and uses a single sequence number.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class TextContentRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Text;

    public TextContentRender(string text) {
      this.Text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, this.Text);
      return index + 1;
    }
  }

  /// <summary>
  /// Works like OptionalComponentFragment2 but with a component that is always present;
  /// MudButtonRender uses it for ChildContent.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ContentFragmentRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment childContent;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;

    public ContentFragmentRender(NodeRenderFragment childContent, IComponent comp) {
      this.childContent = childContent;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      // Child content numbering starts at 0 inside its own fragment.
      this.childContent.Invoke(this.comp, tb, 0);
    }
  }

  /// <summary>
  /// Renders a whole MudButton: opens the component, lets the attribute chain write, adds
  /// ChildContent, then closes the component.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MudButtonRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment attributes;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment childContent;

    public MudButtonRender(AttrRenderFragment attributes, NodeRenderFragment childContent) {
      this.attributes = attributes;
      this.childContent = childContent;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // The component frame itself takes index, so the attributes start at index + 1.
      builder.OpenComponent<MudButton>(index);
      // For the delete button with index 0, Disabled gets 1, OnClick 2 and Variant 3, and next is
      // 4.
      var next = this.attributes.Invoke(comp, builder, index + 1);
      // ChildContent must come after the other attributes and before CloseComponent, because
      // Blazor accepts attributes only right after the open component frame.
      builder.AddAttribute(
        next,
        "ChildContent",
        new RenderFragment(new BlazorDslHelpers.ContentFragmentRender(this.childContent, comp).Invoke)
      );
      builder.CloseComponent();
      // Continuing the example, ChildContent took 4, so 5 is returned to the caller.
      return next + 1;
    }
  }

  /// <summary>
  /// Given the current isLoading value, builds the delete button fragment for a fixed item count
  /// and write right.
  /// </summary>
  [Serializable]
  internal sealed class LoadingStateSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
    public FSharpFunc<Unit, Unit> onClose;

    public FSharpOption<FSharpFunc<int, Unit>> onSaved;

    public IComponentHook hook;

    public LanriNor.Client.Components.ProcessApi processApi;

    public I18n i18n;

    /// <summary>
    /// The shared loading flag, passed on to the click handler. The bool argument of Invoke is its
    /// current value, supplied by the bind in LoadingStateBinder.
    /// </summary>
    public ChangeableValue<bool> isLoading0;

    public bool hasAllWriteRight;

    /// <summary>
    /// Drives both the Disabled check and the row index passed to the delete handler.
    /// </summary>
    public int ItemCount;

    [DebuggerNonUserCode]
    internal LoadingStateSelector(
      FSharpFunc<Unit, Unit> onClose, 
      FSharpOption<FSharpFunc<int, Unit>> onSaved, 
      IComponentHook hook, 
      LanriNor.Client.Components.ProcessApi processApi, 
      I18n i18n, 
      ChangeableValue<bool> isLoading0, 
      bool hasAllWriteRight, 
      int itemCount
    ) {
      this.onClose = onClose;
      this.onSaved = onSaved;
      this.hook = hook;
      this.processApi = processApi;
      this.i18n = i18n;
      this.isLoading0 = isLoading0;
      this.hasAllWriteRight = hasAllWriteRight;
      this.ItemCount = itemCount;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading) {
      // Disabled when there are no items, while loading, or without full write right. For example,
      // ItemCount 3, not loading and with the right gives false, while ItemCount 0 gives true
      // whatever the rest.
      var disabledAttr = new AttrRenderFragment(
        new BlazorDslHelpers.DisabledAttributeRender(this.ItemCount <= 0 || isLoading || !this.hasAllWriteRight).Invoke
      );
      // The chain is built inside out: Disabled is innermost, then OnClick, then Variant, so the
      // attributes are written in that order.
      var clickAttr = new AttrRenderFragment(
        new BlazorDslHelpers.ClickableButtonRender(onClose, onSaved, hook, processApi, i18n, isLoading0, this.ItemCount, disabledAttr).Invoke
      );
      var buttonAttrs = new AttrRenderFragment(
        new BlazorDslHelpers.VariantRender(clickAttr).Invoke
      );
      // The caption is translated each time this selector runs. tran gets an empty argument array,
      // so no placeholders are filled.
      var content = new NodeRenderFragment(
        new BlazorDslHelpers.TextContentRender(this.i18n.tran("Common.BtnDelete", new Object[] { })).Invoke
      );
      // The result is a constant; it changes only when the outer bind runs this selector again
      // because isLoading changed.
      return AValModule.constant<NodeRenderFragment>(
        new NodeRenderFragment(new BlazorDslHelpers.MudButtonRender(buttonAttrs, content).Invoke)
      );
    }
  }

  /// <summary>
  /// Entry point for an adaptive item count: for each count it returns a button that also tracks
  /// isLoading.
  /// </summary>
  [Serializable]
  internal sealed class LoadingStateBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>> {
    public FSharpFunc<Unit, Unit> onClose;

    public FSharpOption<FSharpFunc<int, Unit>> onSaved;

    public IComponentHook hook;

    public LanriNor.Client.Components.ProcessApi processApi;

    public I18n i18n;

    public ChangeableValue<bool> isLoading;

    public bool hasAllWriteRight;

    [DebuggerNonUserCode]
    internal LoadingStateBinder(
      FSharpFunc<Unit, Unit> onClose,
      FSharpOption<FSharpFunc<int, Unit>> onSaved,
      IComponentHook hook,
      LanriNor.Client.Components.ProcessApi processApi,
      I18n i18n,
      ChangeableValue<bool> isLoading, 
      bool hasAllWriteRight
    ) {
      this.onClose = onClose;
      this.onSaved = onSaved;
      this.hook = hook;
      this.processApi = processApi;
      this.i18n = i18n;
      this.isLoading = isLoading;
      this.hasAllWriteRight = hasAllWriteRight;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(int itemCount) {
      // bind calls LoadingStateSelector again with the new bool whenever isLoading changes,
      // keeping the same itemCount until this binder is called again.
      return AValModule.bind<bool, NodeRenderFragment>(
        new BlazorDslHelpers.LoadingStateSelector(this.onClose, this.onSaved, hook, processApi, i18n, this.isLoading, this.hasAllWriteRight, itemCount), 
        this.isLoading
      );
    }
  }

  /// <summary>
  /// Sets the element key on the current frame without adding a frame.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class KeyedRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Key;

    public KeyedRender(string key) {
      this.Key = key;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.SetKey(this.Key);
      // SetKey uses no sequence number, so the index is returned unchanged and the next writer
      // reuses it.
      return index;
    }
  }

  /// <summary>
  /// Leaf attribute writer for a filled primary button with a given Disabled state; it writes three
  /// attributes in a fixed order.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ButtonStyleRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDisabledFlag;

    public ButtonStyleRender(bool isDisabledFlag) {
      this.IsDisabledFlag = isDisabledFlag;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Variant", Variant.Filled);
      var colorIndex = index + 1;
      builder.AddAttribute(colorIndex, "Color", Color.Primary);
      var disabledIndex = colorIndex + 1;
      builder.AddAttribute(disabledIndex, "Disabled", this.IsDisabledFlag);
      // Three numbers are used: with index 0, Variant takes 0, Color 1 and Disabled 2, and 3 is
      // returned.
      return disabledIndex + 1;
    }
  }

  /// <summary>
  /// Holds all the values the save action needs and passes them to eye when the button is clicked.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class AsyncClickHandler {
    public FSharpFunc<Unit, Unit> onClose;

    public FSharpOption<FSharpFunc<int, Unit>> onSaved;

    /// <summary>
    /// Optional ids passed to eye as its first two arguments.
    /// </summary>
    public FSharpOption<int> targetPlaceId;

    public FSharpOption<int> targetLocationId;

    public IComponentHook hook;

    public LanriNor.Client.Components.ProcessApi processApi;

    public ChangeableValue<bool> isLoading;

    public bool hasAllWriteRight;

    /// <summary>
    /// Adaptive form over a ToolDuploCuo value, passed on to eye unchanged.
    /// </summary>
    public AdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string> toolDuploForm;

    /// <summary>
    /// A second hook, kept separate from hook and passed to eye as its last argument.
    /// </summary>
    public IComponentHook scopedHook;

    public AsyncClickHandler(
      FSharpFunc<Unit, Unit> onClose, 
      FSharpOption<FSharpFunc<int, Unit>> onSaved, 
      FSharpOption<int> targetPlaceId, 
      FSharpOption<int> targetLocationId, 
      IComponentHook hook, 
      LanriNor.Client.Components.ProcessApi processApi, 
      ChangeableValue<bool> isLoading, 
      bool hasAllWriteRight, 
      AdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string> toolDuploForm, 
      IComponentHook scopedHook
    ) {
      this.onClose = onClose;
      this.onSaved = onSaved;
      this.targetPlaceId = targetPlaceId;
      this.targetLocationId = targetLocationId;
      this.hook = hook;
      this.processApi = processApi;
      this.isLoading = isLoading;
      this.hasAllWriteRight = hasAllWriteRight;
      this.toolDuploForm = toolDuploForm;
      this.scopedHook = scopedHook;
    }

    internal Task Invoke(MouseEventArgs args) {
      // Returns eye's Task so the Blazor callback awaits it. The argument order differs from the
      // field order: the ids come first and onSaved comes before onClose.
      return BlazorDslHelpers.eye(
        this.targetPlaceId,
        this.targetLocationId,
        this.onSaved,
        this.onClose,
        this.hook,
        this.processApi,
        this.isLoading,
        this.hasAllWriteRight,
        this.toolDuploForm,
        this.scopedHook
      );
    }
  }

  /// <summary>
  /// Adds an async OnClick attribute after the wrapped attributes and builds a new
  /// AsyncClickHandler on each render.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class AsyncClickRender {
    public FSharpFunc<Unit, Unit> onClose;

    public FSharpOption<FSharpFunc<int, Unit>> onSaved;

    public FSharpOption<int> targetPlaceId;

    public FSharpOption<int> targetLocationId;

    public IComponentHook hook;

    public LanriNor.Client.Components.ProcessApi processApi;

    public ChangeableValue<bool> isLoading;

    public bool hasAllWriteRight;

    public AdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string> toolDuploForm;

    public IComponentHook scopedHook;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public AsyncClickRender(
      FSharpFunc<Unit, Unit> onClose, 
      FSharpOption<FSharpFunc<int, Unit>> onSaved, 
      FSharpOption<int> targetPlaceId, 
      FSharpOption<int> targetLocationId, 
      IComponentHook hook, 
      LanriNor.Client.Components.ProcessApi processApi, 
      ChangeableValue<bool> isLoading, 
      bool hasAllWriteRight, 
      AdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string> toolDuploForm, 
      IComponentHook scopedHook, 
      AttrRenderFragment render
    ) {
      this.onClose = onClose;
      this.onSaved = onSaved;
      this.targetPlaceId = targetPlaceId;
      this.targetLocationId = targetLocationId;
      this.hook = hook;
      this.processApi = processApi;
      this.isLoading = isLoading;
      this.hasAllWriteRight = hasAllWriteRight;
      this.toolDuploForm = toolDuploForm;
      this.scopedHook = scopedHook;
      this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      var next = this.render.Invoke(comp, builder, index);
      // Uses the Func<MouseEventArgs, Task> overload, so the callback awaits the Task from eye,
      // with comp as the receiver.
      builder.AddAttribute(
        next,
        "OnClick",
        EventCallback.Factory.Create(
          comp,
          new Func<MouseEventArgs, Task>(
            new BlazorDslHelpers.AsyncClickHandler(
              this.onClose,
              this.onSaved,
              this.targetPlaceId,
              this.targetLocationId,
              this.hook,
              this.processApi,
              this.isLoading,
              this.hasAllWriteRight,
              this.toolDuploForm,
              this.scopedHook
            ).Invoke
        )
      )
    );
      return next + 1;
    }
  }

  /// <summary>
  /// Writes any object as content; Blazor converts it to text before rendering.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ObjectContentRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Content;

    public ObjectContentRender(object content) {
      this.Content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, this.Content);
      return index + 1;
    }
  }

  /// <summary>
  /// Behaves like OptionalComponentFragment2: renders the node fragment with the optional
  /// component, or with null when it is None.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class OptionalComponentRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;

    public OptionalComponentRender(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
    }
  }

  }
}
