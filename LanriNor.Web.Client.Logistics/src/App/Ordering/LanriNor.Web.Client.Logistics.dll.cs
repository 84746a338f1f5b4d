/*
 * Builds a dialog for editing one site: a MudDialog with a close icon in its title, one validated
 * name text field as its content, and a Save button as its only action. SiteDialogHost opens a
 * DIComponent keyed on the site and hands it SiteDialogRenderFn, which creates the adaptive form,
 * registers the required and max-length validators on the name, and returns SiteDialogFragment.
 * Every render piece is a small object whose Invoke takes the owning component, the
 * RenderTreeBuilder and a start sequence number, and returns the next free number, so pieces can
 * be chained. The name field and the Save button are adaptive: they are rebuilt from the form's
 * value, error and has-changes values. Clicking Save sets a shared isSaving flag, writes the site
 * through the app HTTP client, and on success clears the flag and calls onSaved, then onClose.
 */
namespace App.Ordering.CostCenterViews
{
  using System;
  using System.Collections.Generic;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using System.Linq.Expressions;
  using Fun.Blazor;
  using LanriNor.Share.Site;
  using MudBlazor;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.AspNetCore.Components.Web;
  using FSharp.Data.Adaptive;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core.CompilerServices;
  using System.Runtime.CompilerServices;
  using System.Text;
  using System.Threading.Tasks;
  using Microsoft.FSharp.Linq.RuntimeHelpers;
  using Microsoft.FSharp.Quotations;
  using System.Diagnostics;

  internal static partial class SiteDialogBuilders
  {
    /// <summary>
    /// Validator the form calls with itself and the current name value. It hands
    /// Validators.required the message captured at construction and returns its F# list of
    /// messages. The rest of this file treats an empty list as meaning the value passes.
    /// </summary>
    [Serializable]
    internal sealed class RequiredValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<SiteCuo, string>, string, FSharpList<string>>
    {
      /// <summary>
      /// Text translated once in SiteDialogRenderFn before this validator is built, so it does not
      /// follow a later language change unless a new validator is created.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string error;

      [DebuggerNonUserCode]
      internal RequiredValidator(string error)
      {
        this.error = error;
      }

      /// <summary>
      /// The OptimizedClosures base lets the form pass both the form and the value in one call
      /// instead of applying them one at a time.
      /// </summary>
      public override FSharpList<string> Invoke(AdaptiveForm<SiteCuo, string> form, string value)
      {
        return Validators.required<string, SiteCuo>(this.error, form, value);
      }
    }

    /// <summary>
    /// Message factory for the length rule. It keeps the I18n instance rather than a finished
    /// string, so the text is produced when validation runs and can include the limit.
    /// </summary>
    [Serializable]
    internal sealed class MaxLengthMessage : FSharpFunc<int, string>
    {
      /// <summary>
      /// Shared translation service from the share store, the same instance used for the label, the
      /// required text and the Save caption.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal MaxLengthMessage(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      public override string Invoke(int x)
      {
        // The limit is passed as the only format argument, so the localized "Validation.MaxLength"
        // text must use a single placeholder for it.
        return i18n.tran("Validation.MaxLength", 
        new object[] {
          x
        });
      }
    }

    /// <summary>
    /// Second validator on the name. It passes the fixed limit and the message function to
    /// Validators.maxLength, which supplies the limit to the function when it builds the text.
    /// </summary>
    [Serializable]
    internal sealed class MaxLengthValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<SiteCuo, string>, string, FSharpList<string>>
    {
      /// <summary>
      /// Message function rather than a string. In this file it is always a MaxLengthMessage.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> error;

      [DebuggerNonUserCode]
      internal MaxLengthValidator(FSharpFunc<int, string> error)
      {
        this.error = error;
      }

      public override FSharpList<string> Invoke(AdaptiveForm<SiteCuo, string> form, string value)
      {
        // The limit of 25 is passed here and is also the number handed to the message function, so
        // changing it changes both the rule and the text shown under the field.
        return Validators.maxLength<string, SiteCuo>(25, this.error, form, value);
      }
    }

    /// <summary>
    /// Click handler for the title's close icon. A new instance is created each time the icon
    /// renders, and it holds nothing but onClose.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseButtonClick
    {
      /// <summary>
      /// Callback from the dialog's caller. The same function is also called at the end of a
      /// successful save.
      /// </summary>
      public FSharpFunc<Unit, Unit> onClose;

      public CloseButtonClick(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(MouseEventArgs args)
      {
        // Click arguments are ignored and onClose is called with unit, so every click closes the
        // dialog the same way.
        this.onClose.Invoke(null);
      }
    }

    /// <summary>
    /// Renders the MudIconButton shown in the dialog title. Apart from the component's own number
    /// it uses three sequence numbers, for style, Icon and OnClick.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseIconButton
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      /// <summary>
      /// Worked trace: with index 5 the button opens at 5, style takes 6, Icon 7 and OnClick 8, and
      /// 9 is returned to the caller.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Sequence numbers run from index: style, then Icon, then OnClick. The returned value is
        // one past the last one, so the next sibling does not collide.
        builder.OpenComponent<MudIconButton>(index);
        int next;
        int styleSeq = index + 1;
        int clickSeq, iconSeq;
        // The StringBuilder comes from a shared pool and must be returned in the finally block,
        // even if building the style throws, so the pool is never drained.
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          RenderTreeBuilder target = builder;
          int seq = styleSeq;
          string name = "style";
          StringBuilder withTop;
          StringBuilder withPosition =
          sb
            .Append("position")
            .Append(": ")
            .Append("absolute")
            .Append("; ");
          // These inline styles pin the close button to the top-right corner of the dialog title.
          // The background colour is taken from the theme palette so the button covers any title
          // text beneath it.
          withTop = withPosition.Append("top").Append(": ").Append(0).Append("px; ");
          // The finished attribute string is "position: absolute; top: 0px; right: 0px;
          // background-color: var(--mud-palette-background); ", built piece by piece in the pooled
          // builder before ToString copies it out.
          target.AddAttribute(
            seq,
            name,
            withTop
            .Append("right")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("background-color")
            .Append(": ")
            .Append("var(--mud-palette-background)")
            .Append("; ").ToString()
          );
        }

        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        iconSeq = styleSeq + 1;
        // The Icon parameter takes raw SVG path markup, not a name or URL.
        builder.AddAttribute(
          iconSeq,
          "Icon",
          "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>"
        );
        clickSeq = iconSeq + 1;
        // The callback is created with comp as its receiver, so Blazor treats comp as the
        // component that handled the event once onClose has run.
        builder.AddAttribute<MouseEventArgs>(
          clickSeq,
          "OnClick",
          EventCallback
          .Factory
          .Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SiteDialogBuilders.CloseButtonClick(this.onClose).Invoke))
        );
        next = clickSeq + 1;
        builder.CloseComponent();
        return next;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as a
    /// component parameter. The index it returns is dropped because nothing else is added to that
    /// child builder.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Child fragments always start their own sequence at 0, because each RenderFragment has a
        // separate sequence space. An absent component is passed as null.
        int next =
        this.fragment.Invoke(
          FSharpOption<IComponent>.get_IsNone(this.comp) ?
          null :
          this.comp.Value, 
          tb, 
          0
        );
      }
    }

    /// <summary>
    /// Sets MudDialog's TitleContent parameter to the close-icon fragment, using exactly one
    /// sequence number.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentFragment(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// Worked trace: with index 1, TitleContent is added at 1 and 2 is returned, which is where
      /// DialogContent then goes.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int seq = index;
        string name = "TitleContent";
        FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
        // The title fragment is wrapped in Some(comp), so event callbacks created inside it bind
        // to the owning component.
        target.AddAttribute(seq, name, new RenderFragment(new SiteDialogBuilders.ComponentFragmentInvoker(this.fragment, someComp).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Pass-through fragment. It forwards comp, builder and index unchanged to the wrapped one and
    /// returns that fragment's result. The dialog wraps the title attribute with it.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrFragmentWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttrFragmentWrapper(AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }

    /// <summary>
    /// Adds the text field's Label from a string the caller has already translated, using one
    /// sequence number.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LabelAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public LabelAttribute(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(
          index,
          "Label",
          this.x
        );
        return index + 1;
      }
    }

    /// <summary>
    /// Bridges an F# string-to-unit function to Action&lt;string&gt; so that it can back an
    /// EventCallback&lt;string&gt;. The unit result is discarded.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StringCallbackInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> Handler;

      public StringCallbackInvoker(FSharpFunc<string, Unit> handler)
      {
        this.Handler = handler;
      }

      internal void Invoke(string value)
      {
        this.Handler.Invoke(value);
      }
    }

    /// <summary>
    /// Emits the field's two-way binding: the current value held by the form and the setter the
    /// form supplied for it.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ValueBinding
    {
      /// <summary>
      /// Value at the time this fragment was built. A new ValueBinding is made whenever the
      /// adaptive field input changes, so this is never updated in place.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string value;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> ChangeHandler;

      public ValueBinding(string value, FSharpFunc<string, Unit> changeHandler)
      {
        this.value = value;
        this.ChangeHandler = changeHandler;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(
          index,
          "Value",
          this.value
        );
        // Each ValueChanged event runs the form's setter through a callback bound to comp. Typing
        // therefore updates the form, and that rebuilds this field through its adaptive value.
        builder.AddAttribute<string>(
          index + 1,
          "ValueChanged",
          EventCallback.Factory.Create<string>(comp, new Action<string>(new SiteDialogBuilders.StringCallbackInvoker(this.ChangeHandler).Invoke))
        );
        // Value and ValueChanged use two sequence numbers, index and index+1, so the next free one
        // is index+2.
        return index + 2;
      }
    }

    /// <summary>
    /// Runs two attribute fragments one after the other. Traced with start 1: the Label fragment
    /// writes at 1 and returns 2, ValueBinding writes at 2 and 3 and returns 4, and the chain
    /// returns 4.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChainedAttrFragments
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public ChainedAttrFragments(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Runs the first fragment, then feeds its returned next index into the second, so the
        // attributes get consecutive, non-overlapping sequence numbers.
        return
        this.render2.Invoke(
          comp,
          builder,
          this.render.Invoke(comp, builder, index)
        );
      }
    }

    /// <summary>
    /// Wraps another attribute fragment and writes Immediate at the number it returns, so the
    /// wrapped attributes always come first.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ImmediateAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ImmediateAttribute(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Immediate is set to true, so the text field pushes ValueChanged on each keystroke.
      /// Validation and the Save button's enabled state then update while typing.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Worked trace: if the wrapped Label and Value chain starts at 1 it returns 4. Immediate
        // is then written at 4, and 5 is returned.
        int next = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(
          next,
          "Immediate",
          true
        );
        return next + 1;
      }
    }

    /// <summary>
    /// Sets the field's Error flag from a bool computed before this fragment is built, using one
    /// sequence number.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ErrorAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool x;

      public ErrorAttribute(bool x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(
          index,
          "Error",
          this.x
        );
        return index + 1;
      }
    }

    /// <summary>
    /// Runs the wrapped fragment first, which is the Error flag in this file, then writes ErrorText
    /// at the next number. With an empty error list the joined text is an empty string and Error is
    /// false.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ErrorTextAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public ErrorTextAttribute(AttrRenderFragment render, string x)
      {
        this.render = render;
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(
          next,
          "ErrorText",
          this.x
        );
        return next + 1;
      }
    }

    /// <summary>
    /// Same composition as ChainedAttrFragments. Here it joins the Label, Value and Immediate group
    /// to the Error and ErrorText group.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrChainBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttrChainBuilder(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return
        this.render2.Invoke(
          comp,
          builder,
          this.render.Invoke(comp, builder, index)
        );
      }
    }

    /// <summary>
    /// Sets the MudBlazor field's own Required and RequiredError parameters. The list shown through
    /// Error and ErrorText is produced separately, by the validators registered on the form.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RequiredAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public RequiredAttribute(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(
          index,
          "Required",
          true
        );
        int next = index + 1;
        // RequiredError is added right after Required, at index+1, so this fragment uses two
        // sequence numbers.
        builder.AddAttribute(
          next,
          "RequiredError",
          this.x
        );
        return next + 1;
      }
    }

    /// <summary>
    /// Renders the MudTextField for the site name from one snapshot of the value, its setter and
    /// the current error messages.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NameFieldBuilder
    {
      public Fun.Blazor.I18n.I18n i18n;

      /// <summary>
      /// Messages produced by the form's validators for the name at the time of this snapshot.
      /// Empty when the name passes.
      /// </summary>
      public FSharpList<string> errors;

      /// <summary>
      /// Item1 is the current name and Item2 the setter that writes a new name back into the form.
      /// </summary>
      public Tuple<string, FSharpFunc<string, Unit>> binding;

      public NameFieldBuilder(
        Fun.Blazor.I18n.I18n i18n,
        FSharpList<string> errors,
        Tuple<string, FSharpFunc<string, Unit>> binding
      )
      {
        this.i18n = i18n;
        this.errors = errors;
        this.binding = binding;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int next;
        // Worked trace with index 0: the field opens at 0, then Label 1, Value 2, ValueChanged 3,
        // Immediate 4, Error 5, ErrorText 6, Required 7 and RequiredError 8, and 9 is returned.
        int start = index + 1;
        AttrRenderFragment attrs, withImmediate, chained, fragment;
        // The label and validation texts are fetched each time the field is rebuilt, so they
        // follow the current localization.
        string text = this.i18n.tran("CYVOVO.SiteForm.lblName", new object[] {});
        fragment = new AttrRenderFragment(new SiteDialogBuilders.LabelAttribute(text).Invoke);
        // The text variable is reused here. The label string has already been captured by the
        // Label fragment, so overwriting it with the current value is harmless.
        text = this.binding.Item1;
        AttrRenderFragment valueAttrs;
        FSharpFunc<string, Unit> onChange = this.binding.Item2;
        valueAttrs = new AttrRenderFragment(new SiteDialogBuilders.ValueBinding(text, onChange).Invoke);
        chained = new AttrRenderFragment(new SiteDialogBuilders.ChainedAttrFragments(fragment, valueAttrs).Invoke);
        withImmediate = new AttrRenderFragment(new SiteDialogBuilders.ImmediateAttribute(chained).Invoke);
        IEnumerable<string> errorList = this.errors;
        Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper;
        // Error shows only when the list is non-empty. The messages are joined with ", " into one
        // ErrorText, so two failures appear as "a, b" under the field.
        bool hasErrors = !SeqModule.IsEmpty<string>(errorList);
        fragment = new AttrRenderFragment(new SiteDialogBuilders.ErrorAttribute(hasErrors).Invoke);
        text = StringModule.Concat(", ", errorList);
        // The wrapper is built and then unwrapped through Item right away, so the fragment used is
        // the same ErrorTextAttribute delegate.
        wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new SiteDialogBuilders.ErrorTextAttribute(fragment, text).Invoke));
        chained = wrapper.Item;
        attrs = new AttrRenderFragment(new SiteDialogBuilders.AttrChainBuilder(withImmediate, chained).Invoke);
        text = this.i18n.tran("Validation.Required", new object[] {});
        wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
          new AttrRenderFragment(new SiteDialogBuilders.RequiredAttribute(text).Invoke)
        );
        // Attributes are emitted in chain order: Label, Value/ValueChanged, Immediate, Error,
        // ErrorText, then Required/RequiredError. Each step starts where the previous one ended.
        next = wrapper.Item.Invoke(comp, builder, attrs.Invoke(comp, builder, start));
        builder.CloseComponent();
        return next;
      }
    }

    /// <summary>
    /// Function given to AVal.bind for the name field. For each new input tuple it returns a
    /// constant adaptive fragment, so the field's render output changes only when the value, the
    /// setter or the errors change.
    /// </summary>
    [Serializable]
    internal sealed class NameFieldAdaptiveFactory : FSharpFunc<
    Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<
    string>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public Fun.Blazor.I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal NameFieldAdaptiveFactory(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(
        Tuple<Tuple<string, FSharpFunc<string, Unit>>,
        FSharpList<string>> input
      )
      {
        // The input tuple's Item1 holds the (value, setter) pair and its Item2 holds the error
        // list, the layout that UseFieldWithErrors produces.
        FSharpList<string> errors = input.Item2;
        Tuple<string, FSharpFunc<string, Unit>> binding = input.Item1;
        return
        AValModule.constant<NodeRenderFragment>(
          new NodeRenderFragment(new SiteDialogBuilders.NameFieldBuilder(this.i18n, errors, binding).Invoke)
        );
      }
    }

    /// <summary>
    /// Same adaptation as ComponentFragmentInvoker, used for the DialogContent parameter. The child
    /// builder starts its own numbering at 0.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogContentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DialogContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next =
        this.fragment.Invoke(
          FSharpOption<IComponent>.get_IsNone(this.comp) ?
          null :
          this.comp.Value, 
          tb, 
          0
        );
      }
    }

    /// <summary>
    /// Runs the wrapped title attribute first, then writes DialogContent at the returned number.
    /// Worked trace with start 1: TitleContent takes 1, DialogContent takes 2, and 3 is returned.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogContentAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public DialogContentAttribute(AttrRenderFragment render, NodeRenderFragment fragment)
      {
        this.render = render;
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);
        RenderTreeBuilder target = builder;
        int seq = next;
        string name = "DialogContent";
        FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(seq, name, new RenderFragment(new SiteDialogBuilders.DialogContentInvoker(this.fragment, someComp).Invoke));
        return next + 1;
      }
    }

    /// <summary>
    /// Sets the Save button's Disabled parameter from the value worked out in SaveButtonAdaptive.
    /// It is the first attribute of that chain.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DisabledAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool x;

      public DisabledAttribute(bool x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(
          index,
          "Disabled",
          this.x
        );
        return index + 1;
      }
    }

    /// <summary>
    /// Adds the Filled variant right after whatever the wrapped fragment wrote, which is Disabled
    /// in this file.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class VariantAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public VariantAttribute(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(
          next,
          "Variant",
          Variant.Filled
        );
        return next + 1;
      }
    }

    /// <summary>
    /// Adds the Primary colour after the wrapped fragment, which is the Variant and Disabled chain,
    /// so Color comes third.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColorAttribute
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ColorAttribute(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(
          next,
          "Color",
          Color.Primary
        );
        return next + 1;
      }
    }

    /// <summary>
    /// Raises the saving flag. It is passed to transact so the write to the ChangeableValue happens
    /// inside an adaptive transaction, as FSharp.Data.Adaptive requires, and anything depending on
    /// it is marked out of date.
    /// </summary>
    [Serializable]
    internal sealed class SetSavingTrue : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> isSaving;

      [DebuggerNonUserCode]
      internal SetSavingTrue(ChangeableValue<bool> isSaving)
      {
        this.isSaving = isSaving;
      }

      public override Unit Invoke(Unit unit)
      {
        this.isSaving.Value = true;
        // F# represents unit as null, so returning null is returning unit.
        return null;
      }
    }

    /// <summary>
    /// Clears the saving flag after a save that returned an error result. The dialog stays open in
    /// that case.
    /// </summary>
    [Serializable]
    internal sealed class ClearSaving : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> isSaving;

      [DebuggerNonUserCode]
      internal ClearSaving(ChangeableValue<bool> isSaving)
      {
        this.isSaving = isSaving;
      }

      public override Unit Invoke(Unit unit)
      {
        this.isSaving.Value = false;
        return null;
      }
    }

    /// <summary>
    /// Clears the saving flag after a successful save. It runs inside its own transaction before
    /// onSaved and onClose are called.
    /// </summary>
    [Serializable]
    internal sealed class ClearSavingAfterSave : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> isSaving;

      [DebuggerNonUserCode]
      internal ClearSavingAfterSave(ChangeableValue<bool> isSaving)
      {
        this.isSaving = isSaving;
      }

      public override Unit Invoke(Unit unit)
      {
        this.isSaving.Value = false;
        return null;
      }
    }

    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct SaveAsyncStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Holds the AsyncTaskMethodBuilder and the result value that is handed to SetResult once the
      /// work is done.
      /// </summary>
      public TaskStateMachineData<Unit> Data;

      /// <summary>
      /// 0 on the first MoveNext call, and 1 after the machine has suspended on an unfinished
      /// awaiter and is being resumed.
      /// </summary>
      public int ResumptionPoint;

      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public ChangeableValue<bool> isSaving;

      /// <summary>
      /// Task returned by Save. It has already started before the machine is started, because an
      /// async method runs up to its first await when called.
      /// </summary>
      public Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> arg;

      public TaskAwaiter<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> awaiter;

      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
      {
        get
        {
          return this.ResumptionPoint;
        }
      }

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get
        {
          return this.Data;
        }
        set
        {
          this.Data = value;
        }
      }

      /// <summary>
      /// Waits for the save request (arg); on success runs onSaved (when given) and closes the
      /// dialog. The saving flag is cleared in both cases.
      /// </summary>
      public void MoveNext()
      {
        try
        {
          if (this.ResumptionPoint == 0)
          {
            this.awaiter = this.arg.GetAwaiter();
            if (!this.awaiter.IsCompleted)
            {
              this.ResumptionPoint = 1;
              // The struct is passed by ref so the builder can box it and call MoveNext again when
              // the awaiter completes. That second call finds ResumptionPoint 1 and goes straight
              // to GetResult.
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter, ref this);
              return;
            }
          }
          // If Save faulted, GetResult rethrows its exception. The catch below then passes it to
          // SetException instead of running either branch.
          FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = this.awaiter.GetResult();
          if (result.IsOk)
          {
            TransactionModule.transact<Unit>(new ClearSavingAfterSave(this.isSaving));
            // F# represents None as null, so this test is true only when the caller supplied an
            // onSaved callback.
            if (this.onSaved != null)
              this.onSaved.Value.Invoke(null);
            this.onClose.Invoke(null);
          }
          else
          {
            TransactionModule.transact<Unit>(new ClearSaving(this.isSaving));
          }
          // Data.Result is never assigned here, so the task completes with the default unit value.
          this.Data.MethodBuilder.SetResult(this.Data.Result);
        }
        catch (Exception e)
        {
          this.Data.MethodBuilder.SetException(e);
        }
      }

      /// <summary>
      /// Forwards to the builder, as the IAsyncStateMachine contract requires when the builder
      /// moves a boxed copy of the struct to the heap.
      /// </summary>
      public void SetStateMachine(IAsyncStateMachine machine)
      {
        this.Data.MethodBuilder.SetStateMachine(machine);
      }
    }

    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class SaveClickState
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      /// <summary>
      /// Supplies the service provider from which the HTTP client is resolved, and is passed on to
      /// SitesHook after a successful write.
      /// </summary>
      public IComponentHook hook;

      public ChangeableValue<bool> isSaving;

      /// <summary>
      /// Form with the validators attached. Its current value is read only at click time, through
      /// GetValue.
      /// </summary>
      public AdaptiveForm<SiteCuo, string> siteForm;

      public SaveClickState(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
        IComponentHook hook,
        ChangeableValue<bool> isSaving,
        AdaptiveForm<SiteCuo, string> siteForm
      )
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.hook = hook;
        this.isSaving = isSaving;
        this.siteForm = siteForm;
      }

      /// <summary>
      /// Sets the saving flag and starts SaveAsyncStateMachine over the save request: a new site
      /// (Nr 0) is posted, an existing one put; a saved site reloads the shared site list.
      /// </summary>
      internal void Invoke(MouseEventArgs args)
      {
        // The flag is raised in its own transaction before the request is created, so it is
        // already true while the request is running.
        TransactionModule.transact<Unit>(new SetSavingTrue(this.isSaving));
        SaveAsyncStateMachine machine = default;
        machine.onClose = this.onClose;
        machine.onSaved = this.onSaved;
        machine.isSaving = this.isSaving;
        // Save is called here and runs until its first await that has not yet completed, so the
        // HTTP request is already under way when the machine starts.
        machine.arg = Save(this.hook, this.siteForm.GetValue());
        machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
        // Start runs the first MoveNext step at once on the current thread. If the task has
        // already finished, the whole success or error branch runs before this method returns.
        machine.Data.MethodBuilder.Start(ref machine);
      }

      /// <summary>
      /// Chooses the HTTP verb from the site number. Nr 0 is posted to the sites collection, while
      /// any other number, for example 42, is put to the item path ending in 42. The int returned
      /// on success is dropped, and an error is passed through unchanged.
      /// </summary>
      static async Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> Save(IComponentHook hook, SiteCuo site)
      {
        AppHttpClientExtensions.AppHttpClient http = DIComponentExtensions.GetMultipleServices<AppHttpClientExtensions.AppHttpClient>(hook.ServiceProvider);
        FSharpResult<int, AppHttpClientExtensions.HttpError> result = site.Nr == 0
          ? await http.Post<SiteCuo, int>("/api/v1/Sites", site, null, null)
          : await http.Put<SiteCuo, int>($"/api/v1/Sites/{site.Nr}", site, null, null);
        if (result.IsError)
          return FSharpResult<Unit, AppHttpClientExtensions.HttpError>.NewError(result.ErrorValue);
        // This line is reached only after a successful write, so a failed save leaves the shared
        // site data untouched.
        LanriNor.Client.Components.Hooks_AppBasic.SitesHook(hook, FSharpOption<bool>.Some(true));
        return FSharpResult<Unit, AppHttpClientExtensions.HttpError>.NewOk(null);
      }
    }

    /// <summary>
    /// Last attribute of the Save button chain. It captures every value the click handler needs and
    /// keeps the Disabled, Variant and Color chain as render.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SaveButtonClick
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public ChangeableValue<bool> isSaving;

      public AdaptiveForm<SiteCuo, string> siteForm;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public SaveButtonClick(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
        IComponentHook hook,
        ChangeableValue<bool> isSaving,
        AdaptiveForm<SiteCuo, string> siteForm,
        AttrRenderFragment render
      )
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.hook = hook;
        this.isSaving = isSaving;
        this.siteForm = siteForm;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);
        // OnClick is added after Disabled, Variant and Color. A new handler state is captured on
        // every rebuild, so the current form and flag are used.
        builder.AddAttribute<MouseEventArgs>(
          next,
          "OnClick",
          EventCallback
          .Factory
          .Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SiteDialogBuilders.SaveClickState(this.onClose, this.onSaved, this.hook, this.isSaving, this.siteForm).Invoke))
        );
        return next + 1;
      }
    }

    /// <summary>
    /// Adds a plain text node at one sequence number. Here it carries the translated Save caption.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContent
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public TextContent(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Child-content adapter that holds comp directly rather than as an option, so comp is passed
    /// on as it is.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ButtonChildContentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ButtonChildContentInvoker(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders the MudButton. Worked trace with index 0: the button opens at 0, Disabled takes 1,
    /// Variant 2, Color 3 and OnClick 4, ChildContent takes 5, and 6 is returned.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SaveButtonFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public SaveButtonFragment(AttrRenderFragment attrs, NodeRenderFragment content)
      {
        this.attrs = attrs;
        this.content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        // Attributes take sequence numbers from index+1. ChildContent takes the next one, and the
        // method returns one past it.
        int next = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(
          next,
          "ChildContent",
          new RenderFragment(new SiteDialogBuilders.ButtonChildContentInvoker(this.content, comp).Invoke)
        );
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Inner bind function for the Save button. It receives whether the error list is empty, while
    /// hasChanges is fixed from the outer bind that created this instance.
    /// </summary>
    [Serializable]
    internal sealed class SaveButtonAdaptive : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isSaving;

      public AdaptiveForm<SiteCuo, string> siteForm;

      /// <summary>
      /// Has-changes value captured when the outer bind ran. A change to it creates a new
      /// SaveButtonAdaptive rather than updating this field.
      /// </summary>
      public bool hasChanges;

      [DebuggerNonUserCode]
      internal SaveButtonAdaptive(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
        IComponentHook hook,
        Fun.Blazor.I18n.I18n i18n,
        ChangeableValue<bool> isSaving,
        AdaptiveForm<SiteCuo, string> siteForm,
        bool hasChanges
      )
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.hook = hook;
        this.i18n = i18n;
        this.isSaving = isSaving;
        this.siteForm = siteForm;
        this.hasChanges = hasChanges;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isErrorsEmpty)
      {
        bool disabled;
        // Save stays disabled while any error exists, and otherwise only while the form has no
        // changes. With no errors and no edits it is disabled, and with no errors after an edit it
        // is enabled.
        if (!isErrorsEmpty)
        {
          disabled = true;
        }
        else
        {
          disabled = !this.hasChanges;
        }
        AttrRenderFragment clickAttrs, colorAttrs, variantAttrs, disabledAttrs;
        bool isDisabled = disabled;
        disabledAttrs = new AttrRenderFragment(new SiteDialogBuilders.DisabledAttribute(isDisabled).Invoke);
        variantAttrs = new AttrRenderFragment(new SiteDialogBuilders.VariantAttribute(disabledAttrs).Invoke);
        colorAttrs = new AttrRenderFragment(new SiteDialogBuilders.ColorAttribute(variantAttrs).Invoke);
        // The attribute chain runs inside out. Disabled comes first, then Variant, then Color, and
        // OnClick is emitted last.
        clickAttrs = new AttrRenderFragment(new SiteDialogBuilders.SaveButtonClick(this.onClose, this.onSaved, this.hook, this.isSaving, this.siteForm, colorAttrs).Invoke);
        NodeRenderFragment content;
        // The caption is translated each time the button is rebuilt, so it follows the current
        // I18n instance held here.
        string text = this.i18n.tran("Common.BtnSave", new object[] {});
        content = new NodeRenderFragment(new SiteDialogBuilders.TextContent(text).Invoke);
        // The constant value is swapped out by the surrounding binds whenever errors or
        // has-changes change. That is how the Disabled state tracks the form.
        return
        AValModule.constant<NodeRenderFragment>(
          new NodeRenderFragment(new SiteDialogBuilders.SaveButtonFragment(clickAttrs, content).Invoke)
        );
      }
    }

    /// <summary>
    /// Turns the form's error list into the bool that the inner Save binding expects.
    /// </summary>
    [Serializable]
    internal sealed class NoErrorsCheck : FSharpFunc<FSharpList<string>, bool>
    {
      [DebuggerNonUserCode]
      internal NoErrorsCheck()
      {
      }

      public override bool Invoke(FSharpList<string> list)
      {
        // An F# list is empty exactly when its tail is null, so this returns true only when there
        // are no validation errors.
        return list.TailOrNull == null;
      }

      /// <summary>
      /// Single shared instance. The check holds no state, so it can be reused for every dialog.
      /// </summary>
      internal static readonly NoErrorsCheck Instance = new NoErrorsCheck();
    }

    /// <summary>
    /// Outer bind function for the Save button. It receives has-changes, then binds the form's
    /// error list mapped to a bool and passes both to SaveButtonAdaptive.
    /// </summary>
    [Serializable]
    internal sealed class HasChangesAdaptive : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isSaving;

      public AdaptiveForm<SiteCuo, string> siteForm;

      [DebuggerNonUserCode]
      internal HasChangesAdaptive(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
        IComponentHook hook,
        Fun.Blazor.I18n.I18n i18n,
        ChangeableValue<bool> isSaving,
        AdaptiveForm<SiteCuo, string> siteForm
      )
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.hook = hook;
        this.i18n = i18n;
        this.isSaving = isSaving;
        this.siteForm = siteForm;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
      {
        // Save-button state depends on two adaptive inputs. This outer bind reacts to the
        // has-changes flag, and the inner one reacts to the error list, so a change in either
        // rebuilds only the button.
        return
        AValModule.bind<bool, NodeRenderFragment>(
          new SiteDialogBuilders.SaveButtonAdaptive(this.onClose, this.onSaved, this.hook, this.i18n, this.isSaving, this.siteForm, hasChanges), 
          AValModule.map<FSharpList<string>, bool>(
            SiteDialogBuilders.NoErrorsCheck.Instance, 
            this.siteForm.UseErrors()
          )
        );
      }
    }

    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class FragmentsHolder
    {
      /// <summary>
      /// In this file this is a one-element array holding the adaptive Save button.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> fragments;

      public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }

        /// <summary>
        /// Hands all the fragments to LoadingFragments.Sequence with the same component, builder
        /// and start number, and returns the number that call yields.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(fragments, comp, builder, index);
    }

    /// <summary>
    /// Same adaptation as ComponentFragmentInvoker, used for the DialogActions parameter.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogActionsInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DialogActionsInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next =
        this.fragment.Invoke(
          FSharpOption<IComponent>.get_IsNone(this.comp) ?
          null :
          this.comp.Value, 
          tb, 
          0
        );
      }
    }

    /// <summary>
    /// Renders the MudDialog from the form, flag and callbacks prepared in SiteDialogRenderFn. It
    /// holds no state of its own beyond those references.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SiteDialogFragment
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isSaving;

      public AdaptiveForm<SiteCuo, string> siteForm;

      public SiteDialogFragment(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
        IComponentHook hook,
        Fun.Blazor.I18n.I18n i18n,
        ChangeableValue<bool> isSaving,
        AdaptiveForm<SiteCuo, string> siteForm
      )
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.hook = hook;
        this.i18n = i18n;
        this.isSaving = isSaving;
        this.siteForm = siteForm;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Worked trace with index 0: the dialog opens at 0, TitleContent takes 1, DialogContent 2
        // and DialogActions 3, and 4 is returned.
        builder.OpenComponent<MudDialog>(index);
        int next;
        int start = index + 1;
        AttrRenderFragment attrs, titleAttrs, titleContent;
        Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper;
        // Close control for the title. It reuses the caller's onClose, so closing here and closing
        // after a save run the same function.
        NodeRenderFragment fragment = new NodeRenderFragment(new SiteDialogBuilders.CloseIconButton(this.onClose).Invoke);
        wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new SiteDialogBuilders.TitleContentFragment(fragment).Invoke));
        titleContent = wrapper.Item;
        titleAttrs = new AttrRenderFragment(new SiteDialogBuilders.AttrFragmentWrapper(titleContent).Invoke);
        // The lambda expression selects the field that the text field binds to. It must stay the
        // same expression used when the validators were registered, so the same field is tracked.
        Expression<Func<SiteCuo, string>> nameSelector = LeafExpressionConverter.QuotationToLambdaExpression<Func<SiteCuo, string>>(
          FSharpExpr.Cast<Func<SiteCuo, string>>(
            FSharpExpr.Deserialize40(
              typeof(SiteDialogBuilders),
              new Type[] {typeof(SiteCuo), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int)},
              new Type[] {},
              new FSharpExpr[] {},
              new byte[] {
                1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 4, 78, 97, 109, 101,
                1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                1, 97, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92,
                68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92,
                102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 80, 114, 111, 100, 117, 99, 116, 46,
                67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92,
                83, 116, 111, 114, 97, 103, 101, 67, 108, 105, 101, 110, 116, 92,
                83, 105, 116, 101, 68, 105, 97, 108, 111, 103, 46, 102, 115,
                0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0,
                1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0,
                1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0,
                1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0,
                1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0,
                1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0,
                1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0,
                1, 0, 20, 33, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 20, 78, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 20, 33, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 20, 95, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0
              }
            )
          )
        );
        // The field's value, setter and current error list are bound as one adaptive value, so the
        // text field is rebuilt whenever the name or its errors change, without re-rendering the
        // whole dialog.
        fragment = DslAdaptive.adapt.Run(
            AValModule.bind<Tuple<Tuple<string, FSharpFunc<string, Unit>>,
            FSharpList<string>>, NodeRenderFragment>(
              new SiteDialogBuilders.NameFieldAdaptiveFactory(this.i18n), 
              this.siteForm.UseFieldWithErrors<string>(nameSelector)
            )
        );
        attrs = new AttrRenderFragment(new SiteDialogBuilders.DialogContentAttribute(titleAttrs, fragment).Invoke);
        // The dialog's action area holds this one adaptive Save button, and the close control sits
        // in the title instead.
        IEnumerable<NodeRenderFragment> actions = new NodeRenderFragment[] {
          DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new SiteDialogBuilders.HasChangesAdaptive(this.onClose, this.onSaved, this.hook, this.i18n, this.isSaving, this.siteForm), this.siteForm.UseHasChanges()))
        };
        // The fragment variable now holds the action area. It held the close icon and then the
        // name field earlier, and both of those have already been captured in attrs.
        fragment = new NodeRenderFragment(new SiteDialogBuilders.FragmentsHolder(actions).Invoke);
        // DialogContent follows TitleContent in sequence, and DialogActions takes the index after
        // both.
        int afterAttrs = attrs.Invoke(comp, builder, start);
        RenderTreeBuilder target = builder;
        int seq = afterAttrs;
        string name = "DialogActions";
        // The actions fragment is given Some(comp), so callbacks created inside it, including the
        // Save click, bind to the dialog's owning component.
        FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(seq, name, new RenderFragment(new SiteDialogBuilders.DialogActionsInvoker(fragment, someComp).Invoke));
        next = afterAttrs + 1;
        builder.CloseComponent();
        return next;
      }
    }

    /// <summary>
    /// Render function for the DIComponent. It runs with that component's hook and builds the form,
    /// the flag and the validators before returning the dialog fragment.
    /// </summary>
    [Serializable]
    internal sealed class SiteDialogRenderFn : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Initial values for the form. The name field edits a copy held by the form, read back
      /// through GetValue when Save is clicked.
      /// </summary>
      public SiteCuo site;

      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      [DebuggerNonUserCode]
      internal SiteDialogRenderFn(
        SiteCuo site,
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onSaved
      )
      {
        this.site = site;
        this.onClose = onClose;
        this.onSaved = onSaved;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        // Takes the current I18n value once. Every text translated in this method is fixed for the
        // validators built here.
        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // The saving flag starts false and belongs to this dialog instance. It is shared by the
        // save handler and the closures that reset it.
        ChangeableValue<bool> isSaving = new ChangeableValue<bool>(false);
        // The form is created from the passed site through the hook, so its lifetime follows the
        // hook component keyed on that site.
        AdaptiveForm<SiteCuo, string> form = AdaptiveFormExtensions.UseAdaptiveForm<SiteCuo, string>(hook, site);
        Expression<Func<SiteCuo, string>> nameSelector = LeafExpressionConverter.QuotationToLambdaExpression<Func<SiteCuo, string>>(
          FSharpExpr.Cast<Func<SiteCuo, string>>(
            FSharpExpr.Deserialize40(
              typeof(SiteDialogBuilders),
              new Type[] {typeof(SiteCuo), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int)},
              new Type[0],
              new FSharpExpr[0],
              new byte[] {
                1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 4, 78, 97, 109, 101,
                1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                1, 97, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92,
                68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92,
                102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 80, 114, 111, 100, 117, 99, 116, 46,
                67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92,
                83, 116, 111, 114, 97, 103, 101, 67, 108, 105, 101, 110, 116, 92,
                83, 105, 116, 101, 68, 105, 97, 108, 111, 103, 46, 102, 115,
                0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0,
                1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0,
                1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0,
                1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0,
                1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0,
                1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0,
                1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0,
                1, 0, 20, 24, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 20, 28, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 20, 24, 1, 1, 2, 8, 1, 0, 0, 0,
                1, 0, 20, 45, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0
              }
            )
          )
        );
        // This flag is passed unchanged to AddValidators for the name field.
        bool flag = false;
        // Only this form, the one returned by AddValidators, is passed on, so the dialog uses the
        // form with both rules attached.
        AdaptiveForm<SiteCuo, string> siteForm;
        // Translated here and captured as a plain string by RequiredValidator, unlike the
        // max-length text, which is built later from the I18n instance.
        string requiredMessage = i18n.tran("Validation.Required", new object[0]);
        FSharpFunc<AdaptiveForm<SiteCuo, string>, FSharpFunc<string, FSharpList<string>>> required = new SiteDialogBuilders.RequiredValidator(requiredMessage);
        FSharpFunc<int, string> maxLengthMessage = new SiteDialogBuilders.MaxLengthMessage(i18n);
        // Validators run in list order, required first, then the 25-character limit. An empty name
        // reports the required message, and a 30-character name reports the max-length message
        // built from 25.
        siteForm = form.AddValidators<string>(nameSelector, flag, FSharpList<FSharpFunc<AdaptiveForm<SiteCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(required, FSharpList<FSharpFunc<AdaptiveForm<SiteCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(new SiteDialogBuilders.MaxLengthValidator(maxLengthMessage), FSharpList<FSharpFunc<AdaptiveForm<SiteCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Empty)));
        // All setup happens synchronously, so an already-completed task is returned.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new SiteDialogBuilders.SiteDialogFragment(this.onClose, this.onSaved, hook, i18n, isSaving, siteForm).Invoke));
      }
    }

    /// <summary>
    /// Entry fragment for the dialog. It places a DIComponent that owns the form state for one site
    /// and gives it the render function.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SiteDialogHost
    {
      public SiteCuo site;

      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public SiteDialogHost(
        SiteCuo site,
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onSaved
      )
      {
        this.site = site;
        this.onClose = onClose;
        this.onSaved = onSaved;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Worked trace with index 0: the DIComponent opens at 0, RenderFn takes 1 and IsStatic 2,
        // and 3 is returned. SetKey uses no sequence number.
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        int next;
        int start = index + 1;
        // Keying on the site makes Blazor discard the hook component and its form state when a
        // different site is shown, instead of reusing the old form with new data.
        builder.SetKey(this.site);
        int renderSeq = start;
        // A new SiteDialogRenderFn is built on every render of this fragment, and it captures the
        // current site and callbacks.
        builder.AddAttribute(
          renderSeq,
          "RenderFn",
          new SiteDialogBuilders.SiteDialogRenderFn(this.site, this.onClose, this.onSaved)
        );
        int staticSeq = renderSeq + 1;
        // IsStatic is set to true, so the hook component is created with RenderFn and is not
        // expected to re-render from parent parameter changes. Live updates come from the adaptive
        // fragments inside it.
        builder.AddAttribute(
          staticSeq,
          "IsStatic",
          true
        );
        next = staticSeq + 1;
        builder.CloseComponent();
        return next;
      }
    }
  }
}
