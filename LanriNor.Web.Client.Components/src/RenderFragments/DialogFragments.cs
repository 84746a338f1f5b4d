/*
 * Builds the Blazor render tree for a selection dialog from small Fun.Blazor fragment objects.
 * Each Invoke takes a component, a RenderTreeBuilder and a sequence number, and returns the next
 * free number, so fragments chain by passing one result into the next. SelectDialogComponent hosts
 * a DIComponent whose RenderFn, SelectDialogFactory, reads the translator for each hook, may
 * subscribe to the stored list of selected numbers, and hands its values to SelectDialogState. A
 * chosen number reaches onSelect either through that subscription or through the confirm button
 * built by SelectButtonFactory, whose click also calls onClose.
 */
namespace RenderFragments {
  using System;
  using System.Threading.Tasks;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.AspNetCore.Components.Web;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using FSharp.Data.Adaptive;
  using Fun.Blazor;

  internal static partial class DialogFragments {
    /// <summary>
    /// An empty list gives None, so callers never see an exception for nothing selected. Example:
    /// [4; 9] gives Some 4.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpOption<int> FirstOrNone(global::Microsoft.FSharp.Collections.FSharpList<int> source) {
      // The F# list is cast to IEnumerable<int> so Seq.tryHead applies; it gives Some of the head
      // or None, and the rest of the list is not looked at.
      return global::Microsoft.FSharp.Collections.SeqModule.TryHead<int>(((global::System.Collections.Generic.IEnumerable<int>)source));
    }
    /// <summary>
    /// Together with FirstOrNone this turns an optional number into at most one onSelect call;
    /// SelectionHandler uses the pair on every change of the stored list.
    /// </summary>
    internal static void SelectIfPresent(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect, global::Microsoft.FSharp.Core.FSharpOption<int> option) {
      // An F# None is held as null, so this null test is the None check and onSelect never runs
      // without a value.
      if ((object)option != null) {
        // option.Value is read only after the null test, because reading it on None would fail.
        onSelect.Invoke(option.Value);
      }
    }
    /// <summary>
    /// Attribute fragment that sets the Blazor key of the component or element currently open in
    /// the builder; Blazor compares keys to decide whether to reuse a child across renders.
    /// </summary>
    internal sealed class KeySetter {
      public string Key;
      public KeySetter(string key) {
        this.Key = key;
      }
      /// <summary>
      /// Must run while the target frame is open, since SetKey acts on the most recently opened
      /// frame; SelectDialogComponent calls it straight after OpenComponent.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.SetKey((object)Key);
        return index;
      }
    }
    /// <summary>
    /// F# function value from a list of numbers to unit, registered by SelectDialogFactory as the
    /// lazy callback on the stored selection list.
    /// </summary>
    internal sealed class SelectionHandler : FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<int>,global::Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// The caller's selection callback, called with a single number, never with the whole list.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect;
      internal SelectionHandler(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect)
        : base() {
        this.onSelect = onSelect;
      }
      /// <summary>
      /// In multi-select only the head of the list is forwarded; the other numbers are dropped.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Collections.FSharpList<int> x) {
        // Example: [3; 5] gives Some 3 from FirstOrNone, so onSelect gets 3; [] gives None and
        // onSelect is not called.
        DialogFragments.SelectIfPresent(this.onSelect, DialogFragments.FirstOrNone(x));
        // An F# unit result is held as null.
        return null;
      }
    }
    /// <summary>
    /// Adapts a Blazor mouse click to the F# close callback; the mouse event data is not used.
    /// </summary>
    internal sealed class CloseHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public CloseHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose) {
        this.onClose = onClose;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) {
        // F# unit is represented as null, so passing null is how the unit argument is given.
        onClose.Invoke((global::Microsoft.FSharp.Core.Unit)null);
      }
    }
    /// <summary>
    /// Node fragment that renders a MudIconButton pinned to the top right corner, which calls
    /// onClose when clicked.
    /// </summary>
    internal sealed class CloseIconButton {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public CloseIconButton(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose) {
        this.onClose = onClose;
      }
      /// <summary>
      /// Takes four sequence numbers, index to index + 3, and returns index + 4 as the next free
      /// one.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The start index is used by the component frame itself, so its attributes take the
        // following numbers. Example: called with 10, the component takes 10, style 11, Icon 12,
        // OnClick 13, and 14 is returned.
        builder.OpenComponent<global::MudBlazor.MudIconButton>(index);
        var styleIndex = index + 1;
        // The pooled builder is returned in finally so it goes back to the pool even if adding the
        // attribute throws.
        var styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        // The style string is built inside try so that the finally block always runs once the
        // builder has been taken from the pool.
        try {
          // Absolute position pins the button to the top right of its positioned parent; the
          // background colour keeps content behind it from showing through.
          builder.AddAttribute(styleIndex, "style", styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ")
            .Append("top")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("right")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("background-color")
            .Append(": ")
            .Append("var(--mud-palette-background)")
            .Append("; ")
            .ToString());
        }
        finally {
          // The builder goes back to the pool only after ToString has produced the string, so the
          // attribute value does not depend on the builder afterwards.
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        var iconIndex = styleIndex + 1;
        // MudIconButton takes its icon as SVG path markup in a string, boxed as object to pick the
        // general AddAttribute overload.
        builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        var clickIndex = iconIndex + 1;
        // comp is the callback receiver, so Blazor dispatches the click through that component and
        // can re-render it afterwards; a new CloseHandler is created on each render.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new CloseHandler(onClose).Invoke)));
        var nextIndex = clickIndex + 1;
        // Closes the frame opened at the start; the attributes above must all be added before this
        // call, because attributes can only follow an open frame.
        builder.CloseComponent();
        // Returns one past the OnClick number so the caller's next frame does not reuse a number.
        return nextIndex;
      }
    }
    /// <summary>
    /// Adapts a Fun.Blazor NodeRenderFragment, which needs a component and a start index, to a
    /// plain Blazor RenderFragment, which gets only a builder, by holding the component in this
    /// object.
    /// </summary>
    internal sealed class ComponentFragment {
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp;
      public ComponentFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      /// <summary>
      /// Numbering restarts at 0 because a RenderFragment builds its own frame sequence apart from
      /// the parent's.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) {
        // A missing component is passed on as null.
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }
    /// <summary>
    /// Attribute fragment that gives the open component a TitleContent parameter built from the
    /// title fragment; it takes one sequence number.
    /// </summary>
    internal sealed class TitleContentSetter {
      public NodeRenderFragment fragment;
      public TitleContentSetter(global::Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The fragment renders with this component as owner, so event callbacks inside the title
        // bind to it.
        builder.AddAttribute(index, "TitleContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragment(fragment, global::Microsoft.FSharp.Core.FSharpOption<IComponent>.Some(comp)).Invoke));
        // Exactly one number is used, for the TitleContent attribute.
        return index + 1;
      }
    }
    /// <summary>
    /// Forwards to the wrapped attribute fragment unchanged, so it can be handed on as a new
    /// delegate.
    /// </summary>
    internal sealed class AttrRenderWrapper {
      public AttrRenderFragment render2;
      public AttrRenderWrapper(global::Fun.Blazor.AttrRenderFragment render2) {
        this.render2 = render2;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The next index is whatever the wrapped fragment returns, so its numbering passes through
        // as is.
        return render2.Invoke(comp, builder, index);
      }
    }
    /// <summary>
    /// Node fragment that writes one object as content; Blazor renders its text form.
    /// </summary>
    internal sealed class ContentSetter {
      public object Content;
      public ContentSetter(object content) {
        this.Content = content;
      }
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, this.Content);
        // One frame is added, so the next free number is index + 1.
        return index + 1;
      }
    }
    /// <summary>
    /// Same behaviour as CloseHandler; DialogHeader builds its click callback from this one.
    /// </summary>
    internal sealed class DialogCloseHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public DialogCloseHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose) {
        this.onClose = onClose;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) {
        onClose.Invoke((global::Microsoft.FSharp.Core.Unit)null);
      }
    }
    /// <summary>
    /// Node fragment for a dialog header: a div with class dialog-title holding the title, followed
    /// by the same pinned close button as CloseIconButton.
    /// </summary>
    internal sealed class DialogHeader {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public global::Fun.Blazor.NodeRenderFragment title;
      public DialogHeader(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose, global::Fun.Blazor.NodeRenderFragment title) {
        this.onClose = onClose;
        this.title = title;
      }
      /// <summary>
      /// Example: called with 5 and a title that uses 2 and 3, the region opens at 5; inside it the
      /// div is 0, class 1, the button 4, style 5, Icon 6, OnClick 7; 6 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
        // The region gives the title and button their own sequence numbers, so the caller's
        // counter moves by exactly one however many frames the title emits.
        builder.OpenRegion(sequence);
        // The element name is read from Fun.Blazor's div builder rather than written as a literal.
        builder.OpenElement(0, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
        builder.AddAttribute(1, "class", "dialog-title");
        // The title fragment starts at 2 and returns the next free sequence number, which the
        // close button then uses.
        var buttonIndex = title.Invoke(comp, builder, 2);
        // The div is closed before the button opens, so the button is a sibling of the title div,
        // not inside it.
        builder.CloseElement();
        // The button opens at whatever number the title fragment returned, so numbering inside the
        // region keeps rising after the title.
        builder.OpenComponent<global::MudBlazor.MudIconButton>(buttonIndex);
        var styleIndex = buttonIndex + 1;
        // Same pooled-builder pattern as in CloseIconButton: the builder is returned in finally
        // even if the attribute call throws.
        var styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(styleIndex, "style", styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ")
            .Append("top")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("right")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("background-color")
            .Append(": ")
            .Append("var(--mud-palette-background)")
            .Append("; ")
            .ToString());
        }
        finally {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        var iconIndex = styleIndex + 1;
        builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        var clickIndex = iconIndex + 1;
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new DialogCloseHandler(onClose).Invoke)));
        // The component is closed before the region, the reverse of the opening order, as the
        // builder requires nested frames to close innermost first.
        builder.CloseComponent();
        builder.CloseRegion();
        // The result is sequence + 1 because everything inside the region is numbered on its own.
        return sequence + 1;
      }
    }
    /// <summary>
    /// Same behaviour as ComponentFragment; TitleContentFragmentSetter uses it to turn the title
    /// into a RenderFragment.
    /// </summary>
    internal sealed class ComponentFragmentInvoker {
      public NodeRenderFragment fragment;
      public global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp;
      public ComponentFragmentInvoker(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      /// <summary>
      /// Starts at 0 because the RenderFragment numbers its own frames; an absent component is
      /// passed as null.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }
    /// <summary>
    /// Same behaviour as TitleContentSetter: one TitleContent attribute, index + 1 returned.
    /// </summary>
    internal sealed class TitleContentFragmentSetter {
      public NodeRenderFragment fragment;
      public TitleContentFragmentSetter(global::Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "TitleContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentInvoker(fragment, global::Microsoft.FSharp.Core.FSharpOption<IComponent>.Some(comp)).Invoke));
        return index + 1;
      }
    }
    /// <summary>
    /// Same behaviour as AttrRenderWrapper: forwards to the wrapped fragment and returns its
    /// result.
    /// </summary>
    internal sealed class AttrRenderPassthrough {
      public AttrRenderFragment render2;
      public AttrRenderPassthrough(global::Fun.Blazor.AttrRenderFragment render2) {
        this.render2 = render2;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, index);
      }
    }
    /// <summary>
    /// Static because it captures nothing; it is an attribute fragment that adds one style
    /// attribute.
    /// </summary>
    internal static class FlexColumnStyle {
      /// <summary>
      /// Column flex with overflow hidden makes children fill the height and leaves any scrolling
      /// to inner elements.
      /// </summary>
      internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        // Taken from the pool and returned in finally, as in the other style builders here.
        var styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(index, "style", styleBuilder.Append("height").Append(": ").Append("100%").Append("; ")
            .Append("display")
            .Append(": ")
            .Append("flex")
            .Append("; ")
            .Append("flex-direction")
            .Append(": ")
            .Append("column")
            .Append("; ")
            .Append("align-items")
            .Append(": ")
            .Append("stretch")
            .Append("; ")
            .Append("overflow")
            .Append(": ")
            .Append("hidden")
            .Append("; ")
            .ToString());
        }
        finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        // Only the style attribute is added, so one number is used.
        return index + 1;
      }
    }
    /// <summary>
    /// Node fragment that renders the Explorer component with multi-select set by the caller.
    /// </summary>
    internal sealed class ExplorerOptions {
      /// <summary>
      /// Passed to Explorer as its second Props argument.
      /// </summary>
      public bool enableMutiSelect;
      public ExplorerOptions(bool enableMutiSelect) {
        this.enableMutiSelect = enableMutiSelect;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Only the multi-select flag comes from the caller; the other Explorer settings are fixed
        // here.
        return global::LanriNor.Client.Components.ToolList.Explorer.create(new global::LanriNor.Client.Components.ToolList.Explorer.Props(false, this.enableMutiSelect, false, true)).Invoke(comp, builder, index);
      }
    }
    /// <summary>
    /// Like ComponentFragment but holds the component directly instead of as an option, so no null
    /// fallback is needed.
    /// </summary>
    internal sealed class ChildContentFragment {
      public NodeRenderFragment childContent;
      public IComponent comp;
      public ChildContentFragment(global::Fun.Blazor.NodeRenderFragment childContent, IComponent comp) {
        this.childContent = childContent;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb) {
        // The child content starts at 0 within its own RenderFragment.
        childContent.Invoke(comp, tb, 0);
      }
    }
    /// <summary>
    /// Node fragment that renders a MudPaper with caller attributes and the given child content.
    /// </summary>
    internal sealed class PaperContainer {
      public AttrRenderFragment attrs;
      public NodeRenderFragment childContent;
      public PaperContainer(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment childContent) {
        this.attrs = attrs;
        this.childContent = childContent;
      }
      /// <summary>
      /// Example: called with 20 and attributes that use 21 and 22 and return 23, ChildContent
      /// takes 23 and 24 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::MudBlazor.MudPaper>(index);
        // Caller attributes go first, then ChildContent at the number they return, so the sequence
        // stays strictly increasing.
        var contentIndex = attrs.Invoke(comp, builder, index + 1);
        // The cast to MulticastDelegate selects the delegate overload of AddAttribute for the
        // RenderFragment.
        builder.AddAttribute(contentIndex, "ChildContent", (global::System.MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new ChildContentFragment(childContent, comp).Invoke));
        builder.CloseComponent();
        return contentIndex + 1;
      }
    }
    /// <summary>
    /// Same behaviour as ComponentFragment; DialogContentBuilder uses it to turn the dialog body
    /// into a RenderFragment.
    /// </summary>
    internal sealed class DialogContentFragment {
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp;
      public DialogContentFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }
    /// <summary>
    /// Attribute fragment that opens no frame; it adds the caller's attributes and a DialogContent
    /// parameter to whatever component the caller has open.
    /// </summary>
    internal sealed class DialogContentBuilder {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public DialogContentBuilder(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.NodeRenderFragment fragment) {
        this.render = render;
        this.fragment = fragment;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The caller's attributes start at the given index, and their result is the number for
        // DialogContent.
        var contentIndex = render.Invoke(comp, builder, index);
        // DialogContent takes the number after the caller's attributes, and the result is one past
        // it.
        builder.AddAttribute(contentIndex, "DialogContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new DialogContentFragment(fragment, global::Microsoft.FSharp.Core.FSharpOption<IComponent>.Some(comp)).Invoke));
        return contentIndex + 1;
      }
    }
    /// <summary>
    /// Attribute fragment that styles the confirm button; Disabled comes from whether a selection
    /// exists.
    /// </summary>
    internal sealed class ButtonStyleAttributes {
      public bool Disabled;
      public ButtonStyleAttributes(bool disabled) {
        this.Disabled = disabled;
      }
      /// <summary>
      /// Takes three sequence numbers for colour, variant and disabled state.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Enum values are boxed to object, so the general AddAttribute overload carries them as
        // component parameters.
        builder.AddAttribute(index, "Color", (object)global::MudBlazor.Color.Primary);
        var variantIndex = index + 1;
        builder.AddAttribute(variantIndex, "Variant", (object)global::MudBlazor.Variant.Filled);
        var disabledIndex = variantIndex + 1;
        // The bool overload is used; since the open frame is a component, the value is passed even
        // when it is false.
        builder.AddAttribute(disabledIndex, "Disabled", this.Disabled);
        // Example: index 4 gives Color 4, Variant 5, Disabled 6, and 7 is returned.
        return disabledIndex + 1;
      }
    }
    /// <summary>
    /// Click handler for the confirm button, holding the selection the button was built with.
    /// </summary>
    internal sealed class SelectButtonClick {
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      /// <summary>
      /// Fixed when the button is built, so a click sends that value and not one chosen after this
      /// render.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> selectedNr;
      public SelectButtonClick(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<int> selectedNr) {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.selectedNr = selectedNr;
      }
      /// <summary>
      /// The confirm click always closes the dialog, with or without a choice. onSelect runs first
      /// so the choice is delivered before onClose.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) {
        // F# None is null, so this test skips onSelect when nothing is selected.
        if ((object)selectedNr != null) {
          onSelect.Invoke(selectedNr.Value);
        }
        onClose.Invoke((global::Microsoft.FSharp.Core.Unit)null);
      }
    }
    /// <summary>
    /// Attribute fragment that adds the style attributes and then an OnClick parameter for the
    /// confirm button.
    /// </summary>
    internal sealed class SelectButton {
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public global::Microsoft.FSharp.Core.FSharpOption<int> selectedNr;
      public global::Fun.Blazor.AttrRenderFragment render;
      public SelectButton(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<int> selectedNr, global::Fun.Blazor.AttrRenderFragment render) {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.selectedNr = selectedNr;
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The style attributes run first and return the number for OnClick.
        var clickIndex = render.Invoke(comp, builder, index);
        // A new SelectButtonClick holding the current selection is created on each render; comp is
        // the receiver, as for the close buttons.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new SelectButtonClick(onSelect, onClose, selectedNr).Invoke)));
        // One number is used after the style attributes, for OnClick.
        return clickIndex + 1;
      }
    }
    /// <summary>
    /// Node fragment that writes one string as text content and takes one number.
    /// </summary>
    internal sealed class TextContent {
      public string Text;
      public TextContent(string text) {
        this.Text = text;
      }
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }
    /// <summary>
    /// Same behaviour as ChildContentFragment; ButtonContainer uses it for the button label.
    /// </summary>
    internal sealed class ChildFragment {
      public NodeRenderFragment childContent;
      public IComponent comp;
      public ChildFragment(global::Fun.Blazor.NodeRenderFragment childContent, IComponent comp) {
        this.childContent = childContent;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb) {
        childContent.Invoke(comp, tb, 0);
      }
    }
    /// <summary>
    /// Node fragment that renders a MudButton with caller attributes and child content, numbered as
    /// in PaperContainer.
    /// </summary>
    internal sealed class ButtonContainer {
      public AttrRenderFragment attrs;
      public NodeRenderFragment childContent;
      public ButtonContainer(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment childContent) {
        this.attrs = attrs;
        this.childContent = childContent;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::MudBlazor.MudButton>(index);
        // Attributes start at index + 1 because index itself was used to open the component.
        var contentIndex = attrs.Invoke(comp, builder, index + 1);
        // The cast to MulticastDelegate selects the delegate overload, as in PaperContainer.
        builder.AddAttribute(contentIndex, "ChildContent", (global::System.MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new ChildFragment(childContent, comp).Invoke));
        builder.CloseComponent();
        return contentIndex + 1;
      }
    }
    /// <summary>
    /// F# function from the current selection to an adaptive value holding the confirm button
    /// fragment.
    /// </summary>
    internal sealed class SelectButtonFactory : FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<int>,IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public global::Fun.Blazor.I18n.I18n i18n;
      internal SelectButtonFactory(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose, global::Fun.Blazor.I18n.I18n i18n)
        : base() {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.i18n = i18n;
      }
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<int> selectedNr) {
        // A None selection disables the button, which is how the confirm stays inactive until
        // something is chosen. Example: None gives Disabled true, Some 7 gives Disabled false and
        // a click sends 7.
        bool isNone = (object)selectedNr == null;
        // isNone becomes the Disabled value, so the button is enabled only when a number is
        // present.
        var styleAttrs = new global::Fun.Blazor.AttrRenderFragment(new ButtonStyleAttributes(isNone).Invoke);
        // Style attributes come first and return the number used for OnClick; ButtonContainer then
        // adds the label as ChildContent.
        var fragment = new global::Fun.Blazor.AttrRenderFragment(new SelectButton(onSelect, onClose, selectedNr, styleAttrs).Invoke);
        // The label is translated whenever the button is rebuilt, so it uses the language current
        // at that time.
        string text = i18n.tran("Common.BtnSelect", System.Array.Empty<object>());
        // The translated label becomes the button's child content through TextContent.
        var fragment2 = new global::Fun.Blazor.NodeRenderFragment(new TextContent(text).Invoke);
        // The button is wrapped as a constant adaptive value, so it changes only when the factory
        // is called again with a new selection.
        return AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new ButtonContainer(fragment, fragment2).Invoke));
      }
    }
    /// <summary>
    /// F# function value with the same logic as FirstOrNone, taking the head of a list if there is
    /// one. Example: [8; 2] gives Some 8, [] gives None.
    /// </summary>
    internal sealed class FirstItemSelector : FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<int>,global::Microsoft.FSharp.Core.FSharpOption<int>> {
      internal FirstItemSelector()
        : base() {}
      public override global::Microsoft.FSharp.Core.FSharpOption<int> Invoke(global::Microsoft.FSharp.Collections.FSharpList<int> source) {
        return global::Microsoft.FSharp.Collections.SeqModule.TryHead<int>(((global::System.Collections.Generic.IEnumerable<int>)source));
      }

      /// <summary>
      /// One shared instance is enough because the selector holds no state.
      /// </summary>
      internal static readonly FirstItemSelector Instance = new FirstItemSelector();
    }
    internal sealed partial class FragmentsHolder {
      /// <summary>
      /// The sequence is stored as given; nothing here enumerates it.
      /// </summary>
      public global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments;
      public FragmentsHolder(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments) {
        this.fragments = fragments;
      }
    }
    /// <summary>
    /// Same behaviour as ComponentFragment: a RenderFragment adapter that starts at 0 and uses null
    /// for an absent component.
    /// </summary>
    internal sealed class ComponentFragmentHolder {
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp;
      public ComponentFragmentHolder(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }
    internal sealed partial class SelectDialogState {
      /// <summary>
      /// The caller's callback for a chosen number, kept so the dialog render can pass it on.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      /// <summary>
      /// The multi-select flag, kept for the dialog render.
      /// </summary>
      public bool enableMutiSelect;
      /// <summary>
      /// The hook of the hosting DIComponent instance that created this state.
      /// </summary>
      public Fun.Blazor.IComponentHook hook;
      /// <summary>
      /// The translator read when the hook was created.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// The resolved flag, true when the option was None, not the raw option.
      /// </summary>
      public bool autoSelect;
      public SelectDialogState(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose, bool enableMutiSelect, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool autoSelect) {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.enableMutiSelect = enableMutiSelect;
        this.hook = hook;
        this.i18n = i18n;
        this.autoSelect = autoSelect;
      }
    }
    /// <summary>
    /// RenderFn for the hosted DIComponent: called with the component's hook, it sets up
    /// auto-select and returns the dialog fragment.
    /// </summary>
    internal sealed class SelectDialogFactory : FSharpFunc<Fun.Blazor.IComponentHook,global::System.Threading.Tasks.Task<NodeRenderFragment>> {
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public bool enableMutiSelect;
      /// <summary>
      /// Optional here; Invoke resolves it to a plain bool.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<bool> autoSelect;
      internal SelectDialogFactory(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose, bool enableMutiSelect, global::Microsoft.FSharp.Core.FSharpOption<bool> autoSelect)
        : base() {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }
      /// <summary>
      /// Runs once for each hook instance; since SelectDialogComponent gives a new key on every
      /// render, that is once per parent render.
      /// </summary>
      public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(Fun.Blazor.IComponentHook hook) {
        // The translator is read once when the hook is created; later setting changes reach this
        // dialog only through a new hook instance.
        Fun.Blazor.I18n.I18n i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // A missing option counts as true, so callers must pass Some false to turn auto-select
        // off.
        bool autoSelectEnabled = global::Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.autoSelect, true);
        // When this is false no subscription is made, so store changes never call onSelect
        // directly and selection comes only from the confirm button.
        if (autoSelectEnabled) {
          // Runs only when auto-select is on, which is the default when no option is given. Each
          // later change of the stored list calls onSelect with its first number; an empty list
          // calls nothing. The subscription is handed to the hook for disposal, so it ends with
          // the component.
          hook.AddDispose(global::Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<global::Microsoft.FSharp.Collections.FSharpList<int>>((global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Collections.FSharpList<int>>)((Fun.Blazor.IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Collections.FSharpList<int>>(string.Concat("toolist-", "SelectedToolListNrs"), global::Microsoft.FSharp.Collections.FSharpList<int>.Empty), new SelectionHandler(this.onSelect)));
        }
        // Nothing is awaited, so a completed task is returned; the fragment renders through
        // SelectDialogState with the values gathered here.
        return global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new SelectDialogState(onSelect, onClose, enableMutiSelect, hook, i18n, autoSelectEnabled).Invoke));
      }
    }
    /// <summary>
    /// Node fragment that hosts the selection dialog in a Fun.Blazor DIComponent with a hook.
    /// </summary>
    internal sealed class SelectDialogComponent {
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose;
      public bool enableMutiSelect;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> autoSelect;
      public SelectDialogComponent(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> onSelect, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit> onClose, bool enableMutiSelect, global::Microsoft.FSharp.Core.FSharpOption<bool> autoSelect) {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }
      /// <summary>
      /// Example: called with 0, the component takes 0, the key uses none, RenderFn takes 1,
      /// IsStatic 2, and 3 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The component frame takes index, so its attributes start one higher.
        builder.OpenComponent<global::Fun.Blazor.DIComponent<Fun.Blazor.IComponentHook>>(index);
        var keyIndex = index + 1;
        // A fresh key on every render means Blazor treats the hosted component as new each time
        // the parent re-renders, so the hook, its store subscription and the auto-select callback
        // are torn down and created again rather than kept.
        string key = string.Concat("DIComponent-", System.Guid.NewGuid().ToString());
        var keyAttr = new global::Fun.Blazor.AttrRenderFragment(new KeySetter(key).Invoke);
        // SetKey takes no sequence number, so the key setter returns the same index it receives.
        var renderFnIndex = keyAttr.Invoke(comp, builder, keyIndex);
        // A new factory holding the caller's callbacks and options is passed as RenderFn on each
        // render; DIComponent calls it with its hook.
        builder.AddAttribute(renderFnIndex, "RenderFn", (object)new SelectDialogFactory(this.onSelect, this.onClose, this.enableMutiSelect, this.autoSelect));
        var isStaticIndex = renderFnIndex + 1;
        // IsStatic false lets the hosted fragment update on later renders instead of being fixed
        // after the first one.
        builder.AddAttribute(isStaticIndex, "IsStatic", (object)false);
        var nextIndex = isStaticIndex + 1;
        // Closes the DIComponent frame after its key and parameters have all been set.
        builder.CloseComponent();
        return nextIndex;
      }
    }
  }
}
