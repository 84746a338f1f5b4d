/*
 * Builds Blazor render fragments for a button that opens a rich document dialog, along with the
 * small delegate objects that this assembly needs. Each fragment has the signature (component,
 * builder, index): it writes frames starting at sequence number index and returns the next unused
 * number, so fragments are chained by feeding one's result into the next. RichDocButtonFragment
 * mounts a DI component whose render function, IconButtonFactory, resolves the dialog service and
 * localisation and creates an icon button. Clicking that button runs OpenRichDocDialog, which
 * builds an adaptive title value and shows a MudDialog. DialogContentFactory and
 * RichDocDialogFragment then render the title bar and the title-dependent content. Setting the
 * title inside an adaptive transaction makes the dialog content and the title editor rebuild.
 */
namespace RenderFragments {
  internal static partial class RenderFragments4 {
    internal static class IdentityFragment {
      /// <summary>
      /// Writes no frames and returns index unchanged, so it can be chained anywhere without using
      /// up a sequence number.
      /// </summary>
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Returning the same index lets the next fragment reuse it.
        return index;
      }
    }
    internal static class EmptyUnitAction {
      /// <summary>
      /// Returns null, which is how F# unit is represented, so this does nothing.
      /// </summary>
      internal static global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit) {
        return null;
      }
    }
    internal static class IgnoreStringAction {
      /// <summary>
      /// Discards the string and returns unit (null).
      /// </summary>
      internal static global::Microsoft.FSharp.Core.Unit Invoke(string value) {
        return null;
      }
    }
    /// <summary>
    /// Forwards every call to the wrapped function and adds no behaviour of its own.
    /// </summary>
    internal sealed class StringFuncWrapper : global::Microsoft.FSharp.Core.FSharpFunc<string, string> {
      /// <summary>
      /// The function that receives every call; it is called without a null check.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<string, string> Inner;
      internal StringFuncWrapper(global::Microsoft.FSharp.Core.FSharpFunc<string, string> inner) {
        this.Inner = inner;
      }
      public override string Invoke(string value) {
        return Inner.Invoke(value);
      }
    }
    internal sealed class KeyedFragment {
      /// <summary>
      /// The integer passed to builder.SetKey; RichDocIframeFragment fills it with the document's
      /// uniqueId.
      /// </summary>
      public int Key;
      public KeyedFragment(int key) {
        this.Key = key;
      }
      /// <summary>
      /// Sets a key on the most recently opened element or component rather than adding a frame, so
      /// index comes back unchanged.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The int is boxed, so Blazor compares keys by value. Two iframes built for the same
        // uniqueId get equal keys.
        builder.SetKey((object)Key);
        return index;
      }
    }
    internal sealed class ImageSourceFragment {
      /// <summary>
      /// The fragment that runs first. Its returned index is where the src attribute is written.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      public string Source;
      public ImageSourceFragment(global::Fun.Blazor.AttrRenderFragment render, string source) {
        this.render = render;
        this.Source = source;
      }
      /// <summary>
      /// Runs the inner fragment and then appends src at the index it returned. Example: if render
      /// is a KeyedFragment called with 5, it returns 5, src takes 5, and 6 is returned.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Must run before the src attribute so that the key is set on the open element before any
        // attribute follows it.
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "src", (object)Source);
        return a + 1;
      }
    }
    internal sealed class RichDocIframeFragment {
      /// <summary>
      /// Supplies the uniqueId used for both the key and the id query value, plus a self reference
      /// whose Method and Attributes feed the iframe.
      /// </summary>
      public global::LanriNor.Client.Components.RichDoc Doc;
      /// <summary>
      /// Placed as-is into the first query slot of the iframe URL.
      /// </summary>
      public string getApi;
      /// <summary>
      /// Placed as-is into the second query slot; it is a string here, not a bool.
      /// </summary>
      public string canEdit;
      public RichDocIframeFragment(global::LanriNor.Client.Components.RichDoc doc, string getApi, string canEdit) {
        this.Doc = doc;
        this.getApi = getApi;
        this.canEdit = canEdit;
      }
      /// <summary>
      /// Opens an iframe at index and fills it in order: key, src, then the document's own
      /// attributes. It returns whatever the last attribute fragment returns.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.iframe).Name);
        // The key fragment is created here but runs inside the source fragment. It must run first
        // so that the key comes before the src attribute.
        global::Fun.Blazor.AttrRenderFragment key = new global::Fun.Blazor.AttrRenderFragment(new KeyedFragment(Doc.uniqueId).Invoke);
        // Reads the component's self reference through F#'s CheckThis guard before taking Method
        // and Attributes from it.
        global::LanriNor.Client.Components.RichDoc self = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<global::LanriNor.Client.Components.RichDoc>(Doc.@this.contents);
        // Fills the five %P() holes in order: getApi, canEdit, uniqueId, the app version cache
        // value, and Method. Example: with getApi "g", canEdit "e", id 7, cache value "c" and
        // method "m", the result is "/wt-rich-doc/index.html?g&e&id=7&c&method=m".
        string url = global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<string>(new global::Microsoft.FSharp.Core.PrintfFormat<string, global::Microsoft.FSharp.Core.Unit, string, string, global::System.Tuple<string, string, int, string, string>>("/wt-rich-doc/index.html?%P()&%P()&id=%P()&%P()&method=%P()", new object[] { (object)getApi, (object)canEdit, (object)Doc.uniqueId, (object)SYS.cacheByAppVersion, (object)self.Method }, (global::System.Type[])null));
        global::Fun.Blazor.AttrRenderFragment source = new global::Fun.Blazor.AttrRenderFragment(new ImageSourceFragment(key, url).Invoke);
        // The key and src run from index+1 (the iframe itself took index). SetKey consumes nothing
        // and src takes index+1, so the document attributes start at index+2.
        int next = self.Attributes.Invoke(comp, builder, source.Invoke(comp, builder, index + 1));
        // Closes the iframe only after all attributes are written, because Blazor requires
        // attributes to follow their element directly.
        builder.CloseElement();
        return next;
      }
    }
    internal static class PassThroughFragment {
      /// <summary>
      /// Like IdentityFragment, this adds nothing and keeps the sequence number.
      /// </summary>
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        return index;
      }
    }
    internal sealed class RichDocSavedHandler {
      /// <summary>
      /// F# represents None as null, so a null here means no save callback was supplied.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onRichDocSaved;
      public RichDocSavedHandler(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onRichDocSaved) {
        this.onRichDocSaved = onRichDocSaved;
      }
      /// <summary>
      /// Calls the optional save callback if it is present and otherwise returns unit (null).
      /// </summary>
      internal global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit) {
        // The null test is the None case of the F# option.
        if ((object)onRichDocSaved == null) {
          return null;
        }
        return onRichDocSaved.Value.Invoke((global::Microsoft.FSharp.Core.Unit)null);
      }
    }
    internal sealed class RichDocSaveFailedHandler {
      /// <summary>
      /// An optional callback that receives the failure text. It is None (null) when no one
      /// listens.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> onRichDocSaveFailed;
      public RichDocSaveFailedHandler(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> onRichDocSaveFailed) {
        this.onRichDocSaveFailed = onRichDocSaveFailed;
      }
      /// <summary>
      /// Passes the failure message x on to the optional callback and returns unit when none is
      /// set.
      /// </summary>
      internal global::Microsoft.FSharp.Core.Unit Invoke(string x) {
        if ((object)onRichDocSaveFailed == null) {
          return null;
        }
        return onRichDocSaveFailed.Value.Invoke(x);
      }
    }
    internal sealed class ComponentFragment {
      /// <summary>
      /// The component type that Blazor instantiates at the given sequence number.
      /// </summary>
      public global::System.Type componentType;
      public global::Fun.Blazor.AttrRenderFragment Attributes;
      public ComponentFragment(global::System.Type componentType, global::Fun.Blazor.AttrRenderFragment attributes) {
        this.componentType = componentType;
        this.Attributes = attributes;
      }
      /// <summary>
      /// Opens a component of componentType at index. Its attribute fragment starts at index+1, and
      /// the component is closed after the attributes. The result of the attribute fragment is the
      /// next free number.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The component takes index itself, which is why the attributes begin one higher.
        builder.OpenComponent(index, componentType);
        int a = Attributes.Invoke(comp, builder, index + 1);
        builder.CloseComponent();
        return a;
      }
    }
    internal sealed class StringKeyFragment {
      /// <summary>
      /// A string key for SetKey. RichDocButtonFragment builds it from a fresh Guid on every
      /// render.
      /// </summary>
      public string Key;
      public StringKeyFragment(string key) {
        this.Key = key;
      }
      /// <summary>
      /// Sets a string key on the open component and consumes no sequence number.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.SetKey((object)Key);
        return index;
      }
    }
    /// <summary>
    /// Turns an F# string-to-unit function into an Action&lt;string&gt;, so that
    /// EventCallback.Factory can use it.
    /// </summary>
    internal sealed class StringCallbackAdapter {
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Callback;
      public StringCallbackAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> callback) {
        this.Callback = callback;
      }
      /// <summary>
      /// Discards the unit result because Action returns void.
      /// </summary>
      internal void Invoke(string value) {
        Callback.Invoke(value);
      }
    }
    internal sealed class BoundValueFragment {
      /// <summary>
      /// The current value, written as the component's Value parameter.
      /// </summary>
      public string value;
      /// <summary>
      /// Called with each new value that the component reports through ValueChanged.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Callback;
      public BoundValueFragment(string value, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> callback) {
        this.value = value;
        this.Callback = callback;
      }
      /// <summary>
      /// Writes a two-way binding pair: Value at index and ValueChanged at index+1, then returns
      /// index+2. Example: index 1 gives Value 1, ValueChanged 2, and a return of 3.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Value", (object)value);
        // The parameter name is joined from "Value" and "Changed" to match Blazor's binding
        // convention. Passing comp as the receiver makes Blazor notify that component after the
        // callback runs.
        builder.AddAttribute<string>(index + 1, string.Concat("Value", "Changed"), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)comp, new global::System.Action<string>(new StringCallbackAdapter(Callback).Invoke)));
        return index + 2;
      }
    }
    internal sealed class WrappedFragment {
      /// <summary>
      /// The fragment that every call is forwarded to, with the same index.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render2;
      public WrappedFragment(global::Fun.Blazor.AttrRenderFragment render2) {
        this.render2 = render2;
      }
      /// <summary>
      /// Forwards to render2 unchanged, so the sequence numbers it uses and returns are its own.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, index);
      }
    }
    internal sealed class LabeledTextFieldFragment {
      /// <summary>
      /// The optional label text. None becomes an empty Label parameter.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<string> label;
      /// <summary>
      /// The current text paired with the function that stores a new text, as produced by
      /// BindingTupleFactory.
      /// </summary>
      public global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding;
      public LabeledTextFieldFragment(global::Microsoft.FSharp.Core.FSharpOption<string> label, global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding) {
        this.label = label;
        this.binding = binding;
      }
      /// <summary>
      /// Renders a MudTextField&lt;string&gt; bound to the pair in binding. Example with index 0:
      /// the component takes 0, Value 1, ValueChanged 2, Label 3, and 4 is returned.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::MudBlazor.MudTextField<string>>(index);
        // Splits the tuple into the value that is shown and the setter called when the user edits.
        global::Fun.Blazor.AttrRenderFragment valueBinding = new global::Fun.Blazor.AttrRenderFragment(new BoundValueFragment(binding.Item1, binding.Item2).Invoke);
        global::Fun.Blazor.AttrRenderFragment attributes = new global::Fun.Blazor.AttrRenderFragment(new WrappedFragment(valueBinding).Invoke);
        // An absent label becomes an empty string, so the Label parameter is always written.
        string labelText = global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(label, string.Empty);
        // Value and ValueChanged take index+1 and index+2, so next is index+3 and Label goes
        // there.
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Label", (object)labelText);
        // Closes after Label so that all three parameters belong to this text field.
        builder.CloseComponent();
        return next + 1;
      }
    }
    /// <summary>
    /// Turns a (value, setter) pair into a constant adaptive fragment. It is used as the bind
    /// function over the mapped title, so each new pair yields a new text field fragment.
    /// </summary>
    internal sealed class BindingToFragmentMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
      /// <summary>
      /// Passed into each LabeledTextFieldFragment as the text field's label.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<string> label;
      internal BindingToFragmentMapper(global::Microsoft.FSharp.Core.FSharpOption<string> label) {
        this.label = label;
      }
      /// <summary>
      /// The result is a constant, so any change comes from the outer bind producing a new pair,
      /// not from this value changing.
      /// </summary>
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding) {
        return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new LabeledTextFieldFragment(label, binding).Invoke));
      }
    }
    internal sealed class TitleSetTransaction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// The shared adaptive title cell that this action writes to.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr;
      public string Title;
      internal TitleSetTransaction(global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr, string title) {
        this.titleStr = titleStr;
        this.Title = title;
      }
      /// <summary>
      /// Stores Title into the changeable value. This runs inside a transaction, so dependents of
      /// titleStr are marked out of date.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit) {
        titleStr.Value = Title;
        return null;
      }
    }
    /// <summary>
    /// A setter passed to the title text field. Each edit opens an adaptive transaction that writes
    /// the new title.
    /// </summary>
    internal sealed class TitleSetter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> {
      public global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr;
      internal TitleSetter(global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr) {
        this.titleStr = titleStr;
      }
      /// <summary>
      /// Wraps the write in TransactionModule.transact, because FSharp.Data.Adaptive changeable
      /// values are updated within a transaction.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(string x) {
        return global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new TitleSetTransaction(titleStr, x));
      }
    }
    /// <summary>
    /// Pairs each title value with the same setter. It is mapped over titleStr, so every title
    /// change yields a new (value, setter) tuple.
    /// </summary>
    internal sealed class BindingTupleFactory : global::Microsoft.FSharp.Core.FSharpFunc<string, global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> {
      /// <summary>
      /// The setter placed into every tuple unchanged; here it is a TitleSetter.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> setValue;
      internal BindingTupleFactory(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> setValue) {
        this.setValue = setValue;
      }
      /// <summary>
      /// x is the current title. The tuple's Item1 becomes the text field Value and Item2 becomes
      /// its ValueChanged handler.
      /// </summary>
      public override global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string x) {
        return new global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>(x, setValue);
      }
    }
    internal sealed class ContentFragment {
      /// <summary>
      /// Any object. Blazor adds it as text content through AddContent.
      /// </summary>
      public object Content;
      public ContentFragment(object content) {
        this.Content = content;
      }
      /// <summary>
      /// Adds one content frame at index and returns index+1. OpenRichDocDialog uses this to show a
      /// fixed title.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddContent(index, Content);
        return index + 1;
      }
    }
    internal sealed class CloseClickHandler {
      /// <summary>
      /// The dialog close function, taken from the dialog props.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close;
      public CloseClickHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close) {
        this.close = close;
      }
      /// <summary>
      /// Ignores the mouse event details and calls close with unit.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs args) {
        close.Invoke((global::Microsoft.FSharp.Core.Unit)null);
      }
    }
    internal sealed class DialogTitleFragment {
      /// <summary>
      /// Renders the title text, either as a fixed text node or as an editable text field, inside
      /// the title div.
      /// </summary>
      public global::Fun.Blazor.NodeRenderFragment titleEditor;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close;
      public DialogTitleFragment(global::Fun.Blazor.NodeRenderFragment titleEditor, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close) {
        this.titleEditor = titleEditor;
        this.close = close;
      }
      /// <summary>
      /// Wraps the title bar in a region, so the numbers used inside start again from 0. To the
      /// caller the whole title bar takes one sequence number.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence) {
        // Because of the region, the literal numbers 0, 1 and 2 below cannot clash with the
        // caller's numbering.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
        builder.AddAttribute(1, "class", "dialog-title");
        // The title editor starts at 2, after the div at 0 and its class at 1, and returns the
        // next free number for the close button.
        int next = titleEditor.Invoke(comp, builder, 2);
        // The div closes before the icon button, so the button is a sibling of the title, not a
        // child.
        builder.CloseElement();
        // The button takes next, and its style, Icon and OnClick take next+1 to next+3.
        builder.OpenComponent<global::MudBlazor.MudIconButton>(next);
        // An absolute position pins the close button to the top-right corner of the title area.
        builder.AddAttribute(next + 1, "style", (object)"position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
        builder.AddAttribute(next + 2, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        // Clicking runs the dialog's close function. The callback is bound to comp, so that
        // component gets Blazor's usual notification after the event.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next + 3, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new CloseClickHandler(close).Invoke)));
        builder.CloseComponent();
        builder.CloseRegion();
        // Returns sequence+1 because the region counts as a single sequence number in the caller's
        // numbering.
        return sequence + 1;
      }
    }
    internal sealed class FragmentInvoker {
      public global::Fun.Blazor.NodeRenderFragment fragment;
      /// <summary>
      /// The owning component as an option. None turns into a null component when the fragment
      /// runs.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
      public FragmentInvoker(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      /// <summary>
      /// Turns a fragment into a plain RenderFragment. Numbering starts at 0 because a
      /// RenderFragment writes into its own sequence space, and the returned index is discarded.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }
    internal sealed class TitleContentFragment {
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public TitleContentFragment(global::Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
      /// <summary>
      /// Writes the MudDialog TitleContent parameter at index and returns index+1. The title
      /// fragment runs later, when MudDialog renders that parameter.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Captures the current component so that the later RenderFragment call gets it, including
        // for the title bar's close button callback.
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        builder.AddAttribute(index, "TitleContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentInvoker(fragment, owner).Invoke));
        return index + 1;
      }
    }
    internal sealed class ForwardingFragment {
      /// <summary>
      /// The fragment that each call is forwarded to without change.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render2;
      public ForwardingFragment(global::Fun.Blazor.AttrRenderFragment render2) {
        this.render2 = render2;
      }
      /// <summary>
      /// Forwards directly, so sequence numbers go in and come out unchanged.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, index);
      }
    }
    internal sealed class SaveAndCloseAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// An optional callback run before closing. None (null) skips it.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;
      /// <summary>
      /// The dialog props. Their Close function is always called last.
      /// </summary>
      public global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx;
      internal SaveAndCloseAction(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx) {
        this.onSaved = onSaved;
        this.ctx = ctx;
      }
      /// <summary>
      /// Runs onSaved first, when present, and then closes the dialog. Close's result is returned,
      /// so the callback always runs before the dialog closes.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit) {
        if ((object)this.onSaved != null) {
          this.onSaved.Value.Invoke((global::Microsoft.FSharp.Core.Unit)null);
        }
        return this.ctx.Close.Invoke((global::Microsoft.FSharp.Core.Unit)null);
      }
    }
    internal sealed class ErrorDialogHandler : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// The dialog service used to show the error message.
      /// </summary>
      public global::MudBlazor.IDialogService dialog;
      /// <summary>
      /// Translates the error title key.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n i18n;
      internal ErrorDialogHandler(global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n) {
        this.dialog = dialog;
        this.i18n = i18n;
      }
      /// <summary>
      /// Shows a message dialog titled with the translated "Common.MsgError" text, with x as the
      /// body and Error severity, and then returns unit.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(string x) {
        global::LanriNor.Client.Share.Dialogs.ShowMessage(this.dialog, this.i18n.tran("Common.MsgError", global::System.Array.Empty<object>()), x, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Severity>.Some(global::MudBlazor.Severity.Error));
        return null;
      }
    }
    internal static class FullSizeStyleFragment {
      /// <summary>
      /// Adds a single style attribute at index that makes the target fill the width and 80% of the
      /// viewport height without scrollbars, and returns index+1.
      /// </summary>
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "style", (object)"width: 100%; height: 80vh; overflow: hidden; ");
        return index + 1;
      }
    }
    internal sealed partial class RichDocDialogContext : global::Microsoft.FSharp.Core.FSharpFunc<string, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
      /// <summary>
      /// These fields hold the whole dialog setup. The type is a string-to-adaptive-fragment
      /// function bound over titleStr in RichDocDialogFragment, so it is called with the current
      /// title each time that title changes.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<string> getApi;
      /// <summary>
      /// An optional function from string to string that is carried into the dialog content
      /// unchanged.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi;
      public global::Microsoft.FSharp.Core.FSharpOption<string> method;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Whether the document may be edited. It is not an option here, because IconButtonFactory
      /// has already defaulted it to true.
      /// </summary>
      public bool canEdit;
      /// <summary>
      /// The props of the open dialog, including the Close function.
      /// </summary>
      public global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx;
      internal RichDocDialogContext(global::Microsoft.FSharp.Core.FSharpOption<string> getApi, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi, global::Microsoft.FSharp.Core.FSharpOption<string> method, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool canEdit, global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx) {
        this.getApi = getApi;
        this.setApi = setApi;
        this.method = method;
        this.onSaved = onSaved;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.ctx = ctx;
      }
    }
    internal sealed class DialogContentInvoker {
      /// <summary>
      /// The adaptive dialog body. Blazor calls it through a RenderFragment delegate.
      /// </summary>
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
      public DialogContentInvoker(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      /// <summary>
      /// Runs the content from sequence 0 in the RenderFragment's own space, passing the captured
      /// component or null when none was given.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }
    internal sealed class RichDocDialogFragment {
      public global::Microsoft.FSharp.Core.FSharpOption<string> getApi;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi;
      public global::Microsoft.FSharp.Core.FSharpOption<string> method;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      public bool canEdit;
      /// <summary>
      /// The title cell created by OpenRichDocDialog. Changing it rebuilds the dialog content.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr;
      /// <summary>
      /// The title display, which is either fixed text or an adaptive text field. It is built once
      /// per opened dialog.
      /// </summary>
      public global::Fun.Blazor.NodeRenderFragment titleEditor;
      public global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx;
      public RichDocDialogFragment(global::Microsoft.FSharp.Core.FSharpOption<string> getApi, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi, global::Microsoft.FSharp.Core.FSharpOption<string> method, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr, global::Fun.Blazor.NodeRenderFragment titleEditor, global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx) {
        this.getApi = getApi;
        this.setApi = setApi;
        this.method = method;
        this.onSaved = onSaved;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.titleStr = titleStr;
        this.titleEditor = titleEditor;
        this.ctx = ctx;
      }
      /// <summary>
      /// Renders a MudDialog at index with TitleContent at index+1 and DialogContent at index+2,
      /// and returns index+3. Example: index 0 uses 0, 1 and 2 and returns 3.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::MudBlazor.MudDialog>(index);
        // Combines the title editor with a close button that calls ctx.Close.
        global::Fun.Blazor.NodeRenderFragment title = new global::Fun.Blazor.NodeRenderFragment(new DialogTitleFragment(this.titleEditor, this.ctx.Close).Invoke);
        // Wraps the TitleContent attribute fragment and takes it straight back out through Item
        // before use.
        global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper titleWrapper = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment(new TitleContentFragment(title).Invoke));
        global::Fun.Blazor.AttrRenderFragment attributes = new global::Fun.Blazor.AttrRenderFragment(new ForwardingFragment(titleWrapper.Item).Invoke);
        // Binds RichDocDialogContext over titleStr, so every title change produces new dialog
        // content. adapt.Run turns the adaptive value into a normal fragment.
        global::Fun.Blazor.NodeRenderFragment content = global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<string, global::Fun.Blazor.NodeRenderFragment>(new RichDocDialogContext(this.getApi, this.setApi, this.method, this.onSaved, this.dialog, this.i18n, this.canEdit, this.ctx), this.titleStr));
        // TitleContent takes index+1 and returns index+2, which becomes next for DialogContent.
        int next = attributes.Invoke(comp, builder, index + 1);
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // The component is captured as Some(comp) so that the content gets it when MudDialog later
        // calls the RenderFragment.
        builder.AddAttribute(next, "DialogContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new DialogContentInvoker(content, owner).Invoke));
        // The component is closed after both parameters, so both belong to this MudDialog.
        builder.CloseComponent();
        return next + 1;
      }
    }
    /// <summary>
    /// Builds the dialog body for given dialog props. The fields hold everything that
    /// RichDocDialogFragment needs apart from ctx, which arrives with each call.
    /// </summary>
    internal sealed class DialogContentFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Share.Dialogs.FunDialogProps, global::Fun.Blazor.NodeRenderFragment> {
      public global::Microsoft.FSharp.Core.FSharpOption<string> getApi;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi;
      public global::Microsoft.FSharp.Core.FSharpOption<string> method;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      public bool canEdit;
      /// <summary>
      /// The same title cell for every call, so the title bar and the content share one title
      /// state.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr;
      public global::Fun.Blazor.NodeRenderFragment titleEditor;
      internal DialogContentFactory(global::Microsoft.FSharp.Core.FSharpOption<string> getApi, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi, global::Microsoft.FSharp.Core.FSharpOption<string> method, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr, global::Fun.Blazor.NodeRenderFragment titleEditor) {
        this.getApi = getApi;
        this.setApi = setApi;
        this.method = method;
        this.onSaved = onSaved;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.titleStr = titleStr;
        this.titleEditor = titleEditor;
      }
      /// <summary>
      /// Each call builds a new fragment for the given props, so a different ctx gives a different
      /// Close target.
      /// </summary>
      public override global::Fun.Blazor.NodeRenderFragment Invoke(global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx) {
        return new global::Fun.Blazor.NodeRenderFragment(new RichDocDialogFragment(this.getApi, this.setApi, this.method, this.onSaved, this.dialog, this.i18n, this.canEdit, this.titleStr, this.titleEditor, ctx).Invoke);
      }
    }
    /// <summary>
    /// The click action of the button. Each call opens a new dialog, with a new title cell seeded
    /// from the configured title.
    /// </summary>
    internal sealed class OpenRichDocDialog : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> {
      public string title;
      public global::Microsoft.FSharp.Core.FSharpOption<string> getApi;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi;
      public global::Microsoft.FSharp.Core.FSharpOption<string> method;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;
      public global::Microsoft.FSharp.Core.FSharpOption<string> label;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Already resolved from an option, defaulting to true, by IconButtonFactory.
      /// </summary>
      public bool canEdit;
      /// <summary>
      /// The title becomes editable only when both this and canEdit are true.
      /// </summary>
      public bool canEditLabel;
      internal OpenRichDocDialog(string title, global::Microsoft.FSharp.Core.FSharpOption<string> getApi, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi, global::Microsoft.FSharp.Core.FSharpOption<string> method, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Microsoft.FSharp.Core.FSharpOption<string> label, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool canEdit, bool canEditLabel) {
        this.title = title;
        this.getApi = getApi;
        this.setApi = setApi;
        this.method = method;
        this.onSaved = onSaved;
        this.label = label;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.canEditLabel = canEditLabel;
      }
      /// <summary>
      /// Builds the title state and the title editor, sets the dialog options, and shows the dialog
      /// through ShowFunDialog. Returns unit.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit) {
        // A new cell on every open, so title edits from one dialog never carry over to the next.
        global::FSharp.Data.Adaptive.ChangeableValue<string> titleStr = new global::FSharp.Data.Adaptive.ChangeableValue<string>(title);
        global::Fun.Blazor.NodeRenderFragment titleEditor;
        // With both flags on, the title is an adaptive text field. Otherwise it is fixed text.
        if (canEdit && canEditLabel) {
          global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> setTitle = new TitleSetter(titleStr);
          // Maps titleStr to (title, setter) pairs and binds each pair to a text field, so typing
          // updates titleStr, which in turn refreshes the field and the content.
          titleEditor = global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::Fun.Blazor.NodeRenderFragment>(new BindingToFragmentMapper(this.label), global::FSharp.Data.Adaptive.AValModule.map<string, global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>(new BindingTupleFactory(setTitle), titleStr)));
        } else {
          // The fixed branch shows the original title string, not titleStr, so this text never
          // changes while the dialog is open.
          titleEditor = new global::Fun.Blazor.NodeRenderFragment(new ContentFragment(title).Invoke);
        }
        global::MudBlazor.DialogOptions options = new global::MudBlazor.DialogOptions();
        // Allows the widest MudBlazor dialog size, and FullWidth below stretches the dialog to
        // that width.
        options.MaxWidth = new global::System.Nullable<global::MudBlazor.MaxWidth>(global::MudBlazor.MaxWidth.ExtraExtraLarge);
        options.FullWidth = new global::System.Nullable<bool>(true);
        // With BackdropClick set to false, clicking outside does not close the dialog, so it
        // closes only through Close, for example from the title bar button.
        options.BackdropClick = new global::System.Nullable<bool>(false);
        global::LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, options, new DialogContentFactory(this.getApi, this.setApi, this.method, this.onSaved, this.dialog, this.i18n, this.canEdit, titleStr, titleEditor));
        return null;
      }
    }
    /// <summary>
    /// The render function of the DI component. It receives the injected dialog service and share
    /// store and returns a completed task holding the icon button fragment.
    /// </summary>
    internal sealed class IconButtonFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::MudBlazor.IDialogService, global::Fun.Blazor.IShareStore>, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>> {
      public string title;
      public global::Microsoft.FSharp.Core.FSharpOption<string> getApi;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi;
      /// <summary>
      /// Optional. None means true once resolved in Invoke.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<bool> canEdit;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> canEditLabel;
      public global::Microsoft.FSharp.Core.FSharpOption<string> method;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;
      public global::Microsoft.FSharp.Core.FSharpOption<string> label;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color> color;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size;
      public global::Microsoft.FSharp.Core.FSharpOption<string> icon;
      /// <summary>
      /// Passed to IconButton.Create unchanged, as the last argument.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<bool> iconOnly;
      internal IconButtonFactory(string title, global::Microsoft.FSharp.Core.FSharpOption<string> getApi, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi, global::Microsoft.FSharp.Core.FSharpOption<bool> canEdit, global::Microsoft.FSharp.Core.FSharpOption<bool> canEditLabel, global::Microsoft.FSharp.Core.FSharpOption<string> method, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Microsoft.FSharp.Core.FSharpOption<string> label, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color> color, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size, global::Microsoft.FSharp.Core.FSharpOption<string> icon, global::Microsoft.FSharp.Core.FSharpOption<bool> iconOnly) {
        this.title = title;
        this.getApi = getApi;
        this.setApi = setApi;
        this.canEdit = canEdit;
        this.canEditLabel = canEditLabel;
        this.method = method;
        this.onSaved = onSaved;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.size = size;
        this.icon = icon;
        this.iconOnly = iconOnly;
      }
      /// <summary>
      /// Resolves localisation and the option defaults, then creates the button. Nothing here
      /// awaits, so the task is already complete.
      /// </summary>
      public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::MudBlazor.IDialogService, global::Fun.Blazor.IShareStore> x) {
        global::MudBlazor.IDialogService a = x.Item1;
        global::Fun.Blazor.IShareStore b = x.Item2;
        // Takes the I18n from the share store's adaptive value at this moment. A later change is
        // not picked up by this button.
        global::Fun.Blazor.I18n.I18n c = global::LanriNor.Client.Share.ShareStore.GetI18n(b).Value;
        // Both edit flags default to true when not given, so an unconfigured button opens an
        // editable dialog with an editable title.
        bool e = global::Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.canEdit, true);
        bool f = global::Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.canEditLabel, true);
        // Color defaults to Info and size to Medium. Both are then always passed as Some.
        global::MudBlazor.Color h = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::MudBlazor.Color>(this.color, global::MudBlazor.Color.Info);
        global::MudBlazor.Size i = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::MudBlazor.Size>(this.size, global::MudBlazor.Size.Medium);
        // When no icon is given, a fixed SVG path markup is used as the default.
        string k = global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(this.icon, "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M3.5,9H5v6H3.5v-2.5h-2V15H0V9h1.5v2h2V9z M17.5,9H13c-0.55,0-1,0.45-1,1v5h1.5v-4.5h1V14H16v-3.51h1V15h1.5v-5 C18.5,9.45,18.05,9,17.5,9z M11,9H6v1.5h1.75V15h1.5v-4.5H11V9z M24,15v-1.5h-2.5V9H20v6H24z\"/></g>");
        // label serves both as the dialog title field label and as the button label. The three
        // nulls pass None for those IconButton options.
        return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(global::LanriNor.Client.Share.BasicControls.IconButton.Create(new OpenRichDocDialog(this.title, this.getApi, this.setApi, this.method, this.onSaved, this.label, a, c, e, f), this.label, this.variant, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color>.Some(h), global::Microsoft.FSharp.Core.FSharpOption<string>.Some(k), global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size>.Some(i), (global::Microsoft.FSharp.Core.FSharpOption<bool>)null, (global::Microsoft.FSharp.Core.FSharpOption<bool>)null, (global::Microsoft.FSharp.Core.FSharpOption<bool>)null, this.iconOnly));
      }
    }
    /// <summary>
    /// Places a DI component into the tree that resolves the dialog service and share store and
    /// renders the rich document button through IconButtonFactory.
    /// </summary>
    internal sealed class RichDocButtonFragment {
      public string title;
      public global::Microsoft.FSharp.Core.FSharpOption<string> getApi;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> canEdit;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> canEditLabel;
      public global::Microsoft.FSharp.Core.FSharpOption<string> method;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;
      public global::Microsoft.FSharp.Core.FSharpOption<string> label;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color> color;
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size;
      public global::Microsoft.FSharp.Core.FSharpOption<string> icon;
      public global::Microsoft.FSharp.Core.FSharpOption<bool> iconOnly;
      /// <summary>
      /// All options are stored as given. Defaults are applied later, in IconButtonFactory.
      /// </summary>
      public RichDocButtonFragment(string title, global::Microsoft.FSharp.Core.FSharpOption<string> getApi, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, string>> setApi, global::Microsoft.FSharp.Core.FSharpOption<bool> canEdit, global::Microsoft.FSharp.Core.FSharpOption<bool> canEditLabel, global::Microsoft.FSharp.Core.FSharpOption<string> method, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Microsoft.FSharp.Core.FSharpOption<string> label, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color> color, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size, global::Microsoft.FSharp.Core.FSharpOption<string> icon, global::Microsoft.FSharp.Core.FSharpOption<bool> iconOnly) {
        this.title = title;
        this.getApi = getApi;
        this.setApi = setApi;
        this.canEdit = canEdit;
        this.canEditLabel = canEditLabel;
        this.method = method;
        this.onSaved = onSaved;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.size = size;
        this.icon = icon;
        this.iconOnly = iconOnly;
      }
      /// <summary>
      /// Opens the DI component at index, keys it, then writes RenderFn and IsStatic. Example:
      /// index 4 gives component 4, RenderFn 5, IsStatic 6, and a return of 7.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::System.Tuple<global::MudBlazor.IDialogService, global::Fun.Blazor.IShareStore>>>(index);
        int b = index + 1;
        string k = "DIComponent-";
        global::Fun.Blazor.AttrRenderFragment c;
        string e;
        // A new Guid on each render gives a new key each time. Under Blazor's keying rules, a
        // different key makes the component be replaced rather than updated.
        global::System.Guid f = global::System.Guid.NewGuid();
        e = string.Concat(k, f.ToString());
        c = new global::Fun.Blazor.AttrRenderFragment(new StringKeyFragment(e).Invoke);
        // SetKey takes no sequence number, so h equals index+1.
        int h = c.Invoke(comp, builder, b);
        // Creates the render function with every option. The DI component calls it with the
        // resolved services.
        builder.AddAttribute(h, "RenderFn", (object)new IconButtonFactory(this.title, this.getApi, this.setApi, this.canEdit, this.canEditLabel, this.method, this.onSaved, this.label, this.variant, this.color, this.size, this.icon, this.iconOnly));
        int i = h + 1;
        // IsStatic false is passed to the DI component as a parameter.
        builder.AddAttribute(i, "IsStatic", (object)false);
        int a = i + 1;
        // Closed after all parameters. The returned a is index+3.
        builder.CloseComponent();
        return a;
      }
    }
  }
}
