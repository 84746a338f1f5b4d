/*
 * Builds the tool-type edit dialog and the buttons that open it, using Fun.Blazor render delegates
 * over MudBlazor components. A render delegate takes the component, the render tree builder and a
 * starting sequence number, writes its frames or attributes and returns the next free number, so
 * small renderers chain by feeding each result into the next call. ShowToolDialog opens the dialog
 * through DialogFactory, which hands the dialog's close callback to ToolTypeEditor.Dialog. Inside
 * the dialog, ToolTypeRenderFunction resolves services, builds the adaptive form and produces
 * ToolDialogRenderer, which lays out the title, a name field and delete/save actions. The two
 * DIComponent renderers wrap these in dependency-injected components keyed by a fresh Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolType;
using LanriNor.Client.Share;
using LanriNor.Share;
using FsOperators = Microsoft.FSharp.Core.Operators;
using Translator = Fun.Blazor.I18n.I18n;
using ToolTypeForm = Fun.Blazor.AdaptiveForm<LanriNor.Client.dna<string>, string>;
using FormValidator = Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.AdaptiveForm<LanriNor.Client.dna<string>, string>, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Collections.FSharpList<string>>>;
using UnitFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>;

namespace RenderFragments;

internal static partial class ToolTypeDialogs
{
    /// <summary>
    /// Icon markup passed as the Icon parameter of the dialog's close button in both title layouts.
    /// </summary>
    private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
    /// <summary>
    /// Pins the close button to the dialog's top-right corner over the palette background colour,
    /// so it stays visible above the title.
    /// </summary>
    private const string CloseButtonStyle = "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";

    /// <summary>
    /// Opens the tool-type dialog with full width up to the Large breakpoint; nr, name and level
    /// are passed unchanged to the dialog content through DialogFactory. The trailing Unit
    /// parameter is ignored, and callers pass null.
    /// </summary>
    internal static void ShowToolDialog(FSharpOption<UnitFunc> onChanged, int nr, string name, ToolTypeLevel level, IDialogService dialog, Unit unit)
    {
        var options = new DialogOptions
        {
            FullWidth = true,
            MaxWidth = MaxWidth.Large
        };
        // DialogFactory runs when the dialog service asks for content and supplies the dialog's
        // own close function at that point.
        Dialogs.ShowFunDialog(dialog, options, new DialogFactory(onChanged, nr, name, level));
    }

    /// <summary>
    /// Sets the Blazor key on the component opened just before it and writes nothing else.
    /// </summary>
    internal sealed class KeySetter
    {
        public string Key;

        public KeySetter(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Returns the index unchanged because SetKey adds no frame and uses no sequence number; it
        /// must run right after OpenComponent, before any attribute.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// F# unit function that does nothing, used as the default when no change callback is supplied
    /// to the dialog content.
    /// </summary>
    internal sealed class NoOpUnitAction : UnitFunc
    {
        internal static readonly NoOpUnitAction Instance = new NoOpUnitAction();

        internal NoOpUnitAction()
        {
        }

        /// <summary>
        /// F# represents the unit value as null, so returning null is the normal unit result.
        /// </summary>
        public override Unit Invoke(Unit arg)
        {
            return null;
        }
    }

    /// <summary>
    /// Two-argument form validator that reports the captured message when the value is empty,
    /// delegating the check to Fun.Blazor's required validator.
    /// </summary>
    internal sealed class RequiredValidator : OptimizedClosures.FSharpFunc<ToolTypeForm, string, FSharpList<string>>
    {
        public string error;

        internal RequiredValidator(string error)
        {
            this.error = error;
        }

        /// <summary>
        /// Returns the list of error strings for the field value; an empty list means the value
        /// passed.
        /// </summary>
        public override FSharpList<string> Invoke(ToolTypeForm form, string value)
        {
            return Fun.Blazor.Validators.required<string, dna<string>>(error, form, value);
        }
    }

    /// <summary>
    /// Bridges a Blazor mouse-click callback to the F# close function, discarding the event
    /// arguments.
    /// </summary>
    internal sealed class CloseClickHandler
    {
        public UnitFunc onClose;

        public CloseClickHandler(UnitFunc onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Renders a lone close button, used as the whole title when the translated title text is
    /// empty.
    /// </summary>
    internal sealed class CloseIconRenderer
    {
        public UnitFunc onClose;

        public CloseIconRenderer(UnitFunc onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Uses four sequence numbers: the component at index, then style, Icon and OnClick at
        /// index + 1 to index + 3. Example: index 5 writes at 5 to 8 and returns 9.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "style", CloseButtonStyle);
            builder.AddAttribute(index + 2, "Icon", CloseIcon);
            builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain Blazor RenderFragment so it can be passed as a
    /// component parameter.
    /// </summary>
    internal sealed class FragmentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The child fragment renders into its own builder scope, so numbering restarts at 0;
            // comp is always Some here, so the null default is not reached.
            fragment.Invoke(FsOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Adds the TitleContent attribute for the title layout that holds only the close button.
    /// </summary>
    internal sealed class TitleContentRenderer
    {
        public NodeRenderFragment fragment;

        public TitleContentRenderer(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Consumes one sequence number for the single attribute it adds.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new FragmentRenderer(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Forwards the call to the wrapped attribute renderer unchanged, keeping its sequence result.
    /// </summary>
    internal sealed class AttrPassthrough
    {
        public AttrRenderFragment render;

        public AttrPassthrough(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Writes one content frame with the captured value, used for the translated title text.
    /// </summary>
    internal sealed class ContentRenderer
    {
        public object Content;

        public ContentRenderer(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Click handler for the close button in the title layout that has text; it calls the close
    /// function with the unit value.
    /// </summary>
    internal sealed class DialogCloseHandler
    {
        public UnitFunc onClose;

        public DialogCloseHandler(UnitFunc onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Renders the text title in a div with class dialog-title, followed by the close button.
    /// </summary>
    internal sealed class DialogTitleRenderer
    {
        public UnitFunc onClose;
        public NodeRenderFragment title;

        public DialogTitleRenderer(UnitFunc onClose, NodeRenderFragment title)
        {
            this.onClose = onClose;
            this.title = title;
        }

        /// <summary>
        /// Everything is wrapped in a region, so the numbers inside start again at 0 and cannot
        /// clash with the caller's numbering; the region itself takes one outer number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dialog-title");
            // The title fragment starts at 2 after the div (0) and its class (1); its return value
            // places the close button after whatever the title wrote.
            var next = title.Invoke(comp, builder, 2);
            builder.CloseElement();
            // The button is opened after the div closes, so it is a sibling of the title div and
            // not inside it.
            builder.OpenComponent<MudIconButton>(next);
            builder.AddAttribute(next + 1, "style", CloseButtonStyle);
            builder.AddAttribute(next + 2, "Icon", CloseIcon);
            builder.AddAttribute(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseHandler(onClose).Invoke)));
            builder.CloseComponent();
            builder.CloseRegion();
            // Returns sequence + 1 whatever the region used inside, because the outer sequence
            // only sees the one region frame.
            return sequence + 1;
        }
    }

    /// <summary>
    /// Same adapter as FragmentRenderer, used by the titled layout's TitleContent.
    /// </summary>
    internal sealed class TitleFragmentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public TitleFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FsOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Adds TitleContent for the layout with translated text plus close button.
    /// </summary>
    internal sealed class TitleSectionRenderer
    {
        public NodeRenderFragment fragment;

        public TitleSectionRenderer(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new TitleFragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Forwards to the wrapped attribute renderer for the titled layout, keeping its sequence
    /// result.
    /// </summary>
    internal sealed class WrapperPassthrough
    {
        public AttrRenderFragment render;

        public WrapperPassthrough(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Adds the ReadOnly parameter to the text field; the caller passes the negation of the modify
    /// right.
    /// </summary>
    internal sealed class ReadOnlyRenderer
    {
        public bool IsReadOnly;

        public ReadOnlyRenderer(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "ReadOnly", IsReadOnly);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped renderer first, then adds Label at the number it returned.
    /// </summary>
    internal sealed class LabelRenderer
    {
        public AttrRenderFragment render;
        public string Label;

        public LabelRenderer(AttrRenderFragment render, string label)
        {
            this.render = render;
            Label = label;
        }

        /// <summary>
        /// Example: if the wrapped renderer starts at 2 and returns 3, Label goes at 3 and 4 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Label", Label);
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts the F# setter from the form field to a Blazor Action so it can back an EventCallback.
    /// </summary>
    internal sealed class StringCallbackInvoker
    {
        public FSharpFunc<string, Unit> fn;

        public StringCallbackInvoker(FSharpFunc<string, Unit> fn)
        {
            this.fn = fn;
        }

        internal void Invoke(string value)
        {
            fn.Invoke(value);
        }
    }

    /// <summary>
    /// Binds the text field's Value and ValueChanged pair to the form field's current value and
    /// setter.
    /// </summary>
    internal sealed class ValueBinding
    {
        public string value;
        public FSharpFunc<string, Unit> fn;

        public ValueBinding(string value, FSharpFunc<string, Unit> fn)
        {
            this.value = value;
            this.fn = fn;
        }

        /// <summary>
        /// Uses two sequence numbers; ValueChanged forwards each edit to the form's setter, which
        /// feeds the adaptive form and the values that depend on it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            // The callback is created for comp so Blazor can re-render that component after the
            // value changes.
            builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackInvoker(fn).Invoke)));
            return index + 2;
        }
    }

    /// <summary>
    /// Composes two attribute renderers, running first and then second from the number first
    /// returned.
    /// </summary>
    internal sealed class ChainedRenderer
    {
        public AttrRenderFragment first;
        public AttrRenderFragment second;

        public ChainedRenderer(AttrRenderFragment first, AttrRenderFragment second)
        {
            this.first = first;
            this.second = second;
        }

        /// <summary>
        /// Example: first starts at 1 and returns 3, second starts at 3 and returns 5, so 5 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return second.Invoke(comp, builder, first.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Adds the Error flag to the text field; true when the field has any validation errors.
    /// </summary>
    internal sealed class ErrorRenderer
    {
        public bool HasError;

        public ErrorRenderer(bool hasError)
        {
            HasError = hasError;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Error", HasError);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped renderer, then adds ErrorText at the next number.
    /// </summary>
    internal sealed class ErrorTextRenderer
    {
        public AttrRenderFragment render;
        public string ErrorText;

        public ErrorTextRenderer(AttrRenderFragment render, string errorText)
        {
            this.render = render;
            ErrorText = errorText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ErrorText", ErrorText);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the name text field from the form field's value, setter and current error list, with
    /// editing allowed only when the user holds the modify right.
    /// </summary>
    internal sealed class TextFieldRenderer
    {
        public Translator i18n;
        public bool hasRights;
        public FSharpList<string> errors;
        public Tuple<string, FSharpFunc<string, Unit>> binding;

        public TextFieldRenderer(Translator i18n, bool hasRights, FSharpList<string> errors, Tuple<string, FSharpFunc<string, Unit>> binding)
        {
            this.i18n = i18n;
            this.hasRights = hasRights;
            this.errors = errors;
            this.binding = binding;
        }

        /// <summary>
        /// Attributes start at index + 1 because the component frame itself takes index.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTextField<string>>(index);
            // The read-only and label renderers are chained, so ReadOnly comes before Label.
            var readOnly = new AttrRenderFragment(new ReadOnlyRenderer(!hasRights).Invoke);
            var label = new AttrRenderFragment(new LabelRenderer(readOnly, i18n.tran("WTUS.ClassEditForm.ClassEditForm")).Invoke);
            var value = new AttrRenderFragment(new ValueBinding(binding.Item1, binding.Item2).Invoke);
            var attributes = new AttrRenderFragment(new ChainedRenderer(label, value).Invoke);
            // SeqModule.IsEmpty on the F# list: an empty list gives Error false.
            var error = new AttrRenderFragment(new ErrorRenderer(!SeqModule.IsEmpty(errors)).Invoke);
            // Messages are joined with ", ": errors ["A", "B"] give "A, B"; no errors give an
            // empty string.
            var errorText = new AttrRenderFragment(new ErrorTextRenderer(error, string.Join(", ", errors)).Invoke);
            // Runs the ReadOnly, Label, Value, ValueChanged chain from index + 1, then Error and
            // ErrorText from the number it returns. Example: index 0 gives 1 to 4 and then 5 and
            // 6, so 7 is returned.
            var next = errorText.Invoke(comp, builder, attributes.Invoke(comp, builder, index + 1));
            builder.CloseComponent();
            return next;
        }
    }

    /// <summary>
    /// Maps one snapshot of the field (value and setter, plus errors) to a constant adaptive
    /// fragment; it is applied through AVal.bind, so each change to the field or its errors builds
    /// a new text field fragment.
    /// </summary>
    internal sealed class TextFieldAdaptive : FSharpFunc<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public Translator i18n;
        public bool hasRights;

        internal TextFieldAdaptive(Translator i18n, bool hasRights)
        {
            this.i18n = i18n;
            this.hasRights = hasRights;
        }

        /// <summary>
        /// Item1 of the tuple is the value/setter pair and Item2 the error list, matching the
        /// constructor's argument order.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>> field)
        {
            return AValModule.constant(new NodeRenderFragment(new TextFieldRenderer(i18n, hasRights, field.Item2, field.Item1).Invoke));
        }
    }

    internal sealed partial class FragmentSequence
    {
        /// <summary>
        /// Fragments rendered as the container's child content; here it holds only the name field.
        /// </summary>
        public IEnumerable<NodeRenderFragment> Fragments;

        public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
        {
            Fragments = fragments;
        }
    }

    /// <summary>
    /// Adapts the container's node fragment to a Blazor RenderFragment for ChildContent, restarting
    /// numbering at 0.
    /// </summary>
    internal sealed class ContainerFragmentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ContainerFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FsOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Renders a MudContainer whose child content is the captured fragments.
    /// </summary>
    internal sealed class ContainerRenderer
    {
        public IEnumerable<NodeRenderFragment> Fragments;

        public ContainerRenderer(IEnumerable<NodeRenderFragment> fragments)
        {
            Fragments = fragments;
        }

        /// <summary>
        /// Uses two numbers: the component and its ChildContent attribute.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudContainer>(index);
            var content = new NodeRenderFragment(new FragmentSequence(Fragments).Invoke);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new ContainerFragmentInvoker(content, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Adapts the dialog body fragment to a Blazor RenderFragment for the DialogContent parameter.
    /// </summary>
    internal sealed class DialogFragmentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DialogFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FsOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Adds the title attributes first, then DialogContent at the number they return.
    /// </summary>
    internal sealed class DialogContentRenderer
    {
        public AttrRenderFragment render;
        public NodeRenderFragment fragment;

        public DialogContentRenderer(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }

        /// <summary>
        /// The title renderer adds one attribute, so DialogContent lands at index + 1 and index + 2
        /// is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "DialogContent", new RenderFragment(new DialogFragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            return next + 1;
        }
    }

    /// <summary>
    /// Async F# function handed to DeleteBtn.Create; it calls DeleteAndClose with the captured
    /// record number, level, API and callbacks.
    /// </summary>
    internal sealed class DeleteAction : FSharpFunc<Unit, Task<Unit>>
    {
        public int nr;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public ToolApi toolApi;
        public UnitFunc onChanged;

        internal DeleteAction(int nr, ToolTypeLevel level, UnitFunc onClose, ToolApi toolApi, UnitFunc onChanged)
        {
            this.nr = nr;
            this.level = level;
            this.onClose = onClose;
            this.toolApi = toolApi;
            this.onChanged = onChanged;
        }

        /// <summary>
        /// The trailing null is the unit argument of DeleteAndClose.
        /// </summary>
        public override Task<Unit> Invoke(Unit arg)
        {
            return DeleteAndClose(onClose, nr, level, toolApi, onChanged, null);
        }
    }

    /// <summary>
    /// Click handler attached to the save button; despite its name it calls SaveAndClose with the
    /// form so the edited values are submitted.
    /// </summary>
    internal sealed class DeleteClickHandler
    {
        public int nr;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public ToolApi toolApi;
        public UnitFunc onChanged;
        public ToolTypeForm toolTypeForm;

        public DeleteClickHandler(int nr, ToolTypeLevel level, UnitFunc onClose, ToolApi toolApi, UnitFunc onChanged, ToolTypeForm toolTypeForm)
        {
            this.nr = nr;
            this.level = level;
            this.onClose = onClose;
            this.toolApi = toolApi;
            this.onChanged = onChanged;
            this.toolTypeForm = toolTypeForm;
        }

        /// <summary>
        /// Returns the task from SaveAndClose so Blazor can await it and re-render when it
        /// finishes.
        /// </summary>
        internal Task Invoke(MouseEventArgs args)
        {
            return SaveAndClose(onClose, nr, level, toolApi, onChanged, toolTypeForm, null);
        }
    }

    /// <summary>
    /// Adds the save button's OnClick, Filled variant, Primary colour and Disabled flag.
    /// </summary>
    internal sealed class SaveButtonRenderer
    {
        public int nr;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public ToolApi toolApi;
        public UnitFunc onChanged;
        public ToolTypeForm toolTypeForm;
        public bool Disabled;

        public SaveButtonRenderer(int nr, ToolTypeLevel level, UnitFunc onClose, ToolApi toolApi, UnitFunc onChanged, ToolTypeForm toolTypeForm, bool disabled)
        {
            this.nr = nr;
            this.level = level;
            this.onClose = onClose;
            this.toolApi = toolApi;
            this.onChanged = onChanged;
            this.toolTypeForm = toolTypeForm;
            Disabled = disabled;
        }

        /// <summary>
        /// Uses four sequence numbers from index and returns index + 4; the click handler is built
        /// once per render.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new DeleteClickHandler(nr, level, onClose, toolApi, onChanged, toolTypeForm).Invoke)));
            builder.AddAttribute(index + 1, "Variant", Variant.Filled);
            builder.AddAttribute(index + 2, "Color", Color.Primary);
            builder.AddAttribute(index + 3, "Disabled", Disabled);
            return index + 4;
        }
    }

    /// <summary>
    /// Writes the translated save label as one content frame.
    /// </summary>
    internal sealed class TextContentRenderer
    {
        public string Text;

        public TextContentRenderer(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts the button label fragment to a RenderFragment for ChildContent; the component is
    /// stored directly rather than as an option.
    /// </summary>
    internal sealed class ActionFragmentInvoker
    {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public ActionFragmentInvoker(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Renders a MudButton from an attribute renderer and a child content fragment.
    /// </summary>
    internal sealed class ButtonRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public ButtonRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// ChildContent goes after all attributes, at the number the attribute renderer returns.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            var next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ActionFragmentInvoker(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Builds the save button for one combination of the has-changes flag and the current form
    /// errors.
    /// </summary>
    internal sealed class SaveButtonAdaptive : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
    {
        public int nr;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public ToolApi toolApi;
        public Translator i18n;
        public UnitFunc onChanged;
        public bool hasRights;
        public ToolTypeForm toolTypeForm;
        public bool hasChanges;

        internal SaveButtonAdaptive(int nr, ToolTypeLevel level, UnitFunc onClose, ToolApi toolApi, Translator i18n, UnitFunc onChanged, bool hasRights, ToolTypeForm toolTypeForm, bool hasChanges)
        {
            this.nr = nr;
            this.level = level;
            this.onClose = onClose;
            this.toolApi = toolApi;
            this.i18n = i18n;
            this.onChanged = onChanged;
            this.hasRights = hasRights;
            this.toolTypeForm = toolTypeForm;
            this.hasChanges = hasChanges;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> errors)
        {
            // Save is enabled only when there are changes, no errors and the modify right.
            // Example: changes true, errors empty, rights true gives false; with no changes, any
            // error, or no right it is true.
            var disabled = !(hasChanges && errors.IsEmpty) || !hasRights;
            var attributes = new AttrRenderFragment(new SaveButtonRenderer(nr, level, onClose, toolApi, onChanged, toolTypeForm, disabled).Invoke);
            var text = new NodeRenderFragment(new TextContentRenderer(i18n.tran("Common.BtnSave")).Invoke);
            return AValModule.constant(new NodeRenderFragment(new ButtonRenderer(attributes, text).Invoke));
        }
    }

    /// <summary>
    /// Outer step of the save button's adaptive chain, driven by the form's has-changes flag.
    /// </summary>
    internal sealed class SaveAdaptive : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public int nr;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public ToolApi toolApi;
        public Translator i18n;
        public UnitFunc onChanged;
        public bool hasRights;
        public ToolTypeForm toolTypeForm;

        internal SaveAdaptive(int nr, ToolTypeLevel level, UnitFunc onClose, ToolApi toolApi, Translator i18n, UnitFunc onChanged, bool hasRights, ToolTypeForm toolTypeForm)
        {
            this.nr = nr;
            this.level = level;
            this.onClose = onClose;
            this.toolApi = toolApi;
            this.i18n = i18n;
            this.onChanged = onChanged;
            this.hasRights = hasRights;
            this.toolTypeForm = toolTypeForm;
        }

        /// <summary>
        /// Each has-changes value rebinds to the form's error list, so the button updates when
        /// either value changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
        {
            // bind takes the mapping function first and the adaptive source second.
            return AValModule.bind<FSharpList<string>, NodeRenderFragment>(
                new SaveButtonAdaptive(nr, level, onClose, toolApi, i18n, onChanged, hasRights, toolTypeForm, hasChanges),
                toolTypeForm.UseErrors());
        }
    }

    internal sealed partial class ActionsHolder
    {
        /// <summary>
        /// Action fragments for the dialog footer: the delete button when nr is nonzero, then the
        /// save button.
        /// </summary>
        public IEnumerable<NodeRenderFragment> fragments;

        public ActionsHolder(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    /// <summary>
    /// Adapts the actions fragment to a RenderFragment for the DialogActions parameter.
    /// </summary>
    internal sealed class ActionsFragmentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ActionsFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FsOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Renders the whole MudDialog for one form instance: title with close button, name field in a
    /// container, and footer actions.
    /// </summary>
    internal sealed class ToolDialogRenderer
    {
        public int nr;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public ToolApi toolApi;
        public Translator i18n;
        public UnitFunc onChanged;
        public bool hasRights;
        public ToolTypeForm toolTypeForm;

        public ToolDialogRenderer(int nr, ToolTypeLevel level, UnitFunc onClose, ToolApi toolApi, Translator i18n, UnitFunc onChanged, bool hasRights, ToolTypeForm toolTypeForm)
        {
            this.nr = nr;
            this.level = level;
            this.onClose = onClose;
            this.toolApi = toolApi;
            this.i18n = i18n;
            this.onChanged = onChanged;
            this.hasRights = hasRights;
            this.toolTypeForm = toolTypeForm;
        }

        /// <summary>
        /// The MudDialog frame uses index; its attributes begin at index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);

            // The same translation key is used as the name field's label.
            var title = i18n.tran("WTUS.ClassEditForm.ClassEditForm");
            AttrRenderFragment titleContent;
            // An empty translation leaves only the close button in TitleContent; otherwise the
            // text and close button are rendered together in the dialog-title layout.
            if (string.IsNullOrEmpty(title))
            {
                var closeIcon = new NodeRenderFragment(new CloseIconRenderer(onClose).Invoke);
                var section = new AttrRenderFragment(new TitleContentRenderer(closeIcon).Invoke);
                titleContent = new AttrRenderFragment(new AttrPassthrough(section).Invoke);
            }
            else
            {
                var text = new NodeRenderFragment(new ContentRenderer(title).Invoke);
                var dialogTitle = new NodeRenderFragment(new DialogTitleRenderer(onClose, text).Invoke);
                var section = new AttrRenderFragment(new TitleSectionRenderer(dialogTitle).Invoke);
                titleContent = new AttrRenderFragment(new WrapperPassthrough(section).Invoke);
            }

            // adapt.Run turns the adaptive value into a node fragment, so only the name field
            // re-renders when its value or errors change.
            var nameField = DslAdaptive.adapt.Run(
                AValModule.bind<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, NodeRenderFragment>(
                    new TextFieldAdaptive(i18n, hasRights),
                    toolTypeForm.UseFieldWithErrors<string>(x => x.Name)));
            // The container holds exactly one item, the name field.
            IEnumerable<NodeRenderFragment> containerItems = new[] { nameField };
            var container = new NodeRenderFragment(new ContainerRenderer(containerItems).Invoke);
            var attributes = new AttrRenderFragment(new DialogContentRenderer(titleContent, container).Invoke);

            var actions = new List<NodeRenderFragment>();
            // The delete button is added only when nr is nonzero; with nr 0 the footer holds only
            // the save button.
            if (nr != 0)
            {
                actions.Add(DeleteBtn.Create(
                    new DeleteAction(nr, level, onClose, toolApi, onChanged),
                    null,
                    null,
                    FSharpOption<bool>.Some(!hasRights),
                    null,
                    FSharpOption<Color>.Some(Color.Default),
                    null,
                    FSharpOption<Variant>.Some(Variant.Text),
                    FSharpOption<bool>.Some(true),
                    null,
                    null));
            }
            // The save button is added in every case, after the delete button when that exists.
            actions.Add(DslAdaptive.adapt.Run(
                AValModule.bind<bool, NodeRenderFragment>(
                    new SaveAdaptive(nr, level, onClose, toolApi, i18n, onChanged, hasRights, toolTypeForm),
                    toolTypeForm.UseHasChanges())));
            // The footer actions are rendered from the list through ActionsHolder.
            var dialogActions = new NodeRenderFragment(new ActionsHolder(actions).Invoke);

            // Title and content attributes come first; DialogActions uses the next number and the
            // renderer returns the one after it.
            var next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "DialogActions", new RenderFragment(new ActionsFragmentInvoker(dialogActions, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Render function passed to the dialog's DI component: given the component hook and ToolApi,
    /// it prepares translations, rights and the form, then returns the dialog renderer.
    /// </summary>
    internal sealed class ToolTypeRenderFunction : FSharpFunc<Tuple<IComponentHook, ToolApi>, Task<NodeRenderFragment>>
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public FSharpOption<UnitFunc> onChanged;

        internal ToolTypeRenderFunction(int nr, string name, ToolTypeLevel level, UnitFunc onClose, FSharpOption<UnitFunc> onChanged)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onClose = onClose;
            this.onChanged = onChanged;
        }

        /// <summary>
        /// Returns a completed task; nothing here awaits.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, ToolApi> services)
        {
            var hook = services.Item1;
            var toolApi = services.Item2;
            var i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // Missing change callbacks fall back to the no-op, so later code can call doChange
            // without checking.
            var doChange = FsOperators.DefaultArg<UnitFunc>(onChanged, NoOpUnitAction.Instance);
            // The modify right drives the name field's read-only state, the save button's Disabled
            // flag and the argument passed to DeleteBtn.Create.
            var hasRights = Stores.HasRights(LanriNor.Client.Share.Hooks.GetShareStore(hook), new[] { SystemRight.RightToolTypeModify });

            // The form starts from the given name, and the Name field gets one required validator
            // with the translated message; an empty name therefore yields an error and keeps save
            // disabled.
            var toolTypeForm =
                AdaptiveFormExtensions.UseAdaptiveForm<dna<string>, string>(hook, new dna<string>(name))
                    .AddValidators<string>(x => x.Name, false, ListModule.Singleton<FormValidator>(new RequiredValidator(i18n.tran("Validation.Required"))));

            // The form is created through the hook, and the same form instance is shared by the
            // name field, the has-changes and error bindings, and the save handler.
            return Task.FromResult(new NodeRenderFragment(new ToolDialogRenderer(nr, level, onClose, toolApi, i18n, doChange, hasRights, toolTypeForm).Invoke));
        }
    }

    /// <summary>
    /// Hosts ToolTypeRenderFunction in a DIComponent so the hook and ToolApi are resolved from
    /// dependency injection.
    /// </summary>
    internal sealed class ToolTypeDiRenderer
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public UnitFunc onClose;
        public FSharpOption<UnitFunc> onChanged;

        public ToolTypeDiRenderer(int nr, string name, ToolTypeLevel level, UnitFunc onClose, FSharpOption<UnitFunc> onChanged)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onClose = onClose;
            this.onChanged = onChanged;
        }

        /// <summary>
        /// Uses the component number, then the key (no number), then RenderFn and IsStatic,
        /// returning next + 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, ToolApi>>>(index);
            // A new Guid is created on each render, so the key differs each time; Blazor then
            // treats the DIComponent as a new instance and discards the old one with its state.
            var key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
            var next = new KeySetter(key).Invoke(comp, builder, index + 1);
            // The render function is rebuilt with the captured values on each render.
            builder.AddAttribute(next, "RenderFn", new ToolTypeRenderFunction(nr, name, level, onClose, onChanged));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// Sets the component key for the button's DIComponent; it writes no frame and returns the
    /// index unchanged.
    /// </summary>
    internal sealed class ComponentKeySetter
    {
        public string Key;

        public ComponentKeySetter(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// No-op unit function used by DialogFactory when the caller gave no change callback.
    /// </summary>
    internal sealed class NoOpUnitHandler : UnitFunc
    {
        internal static readonly NoOpUnitHandler Instance = new NoOpUnitHandler();

        internal NoOpUnitHandler()
        {
        }

        public override Unit Invoke(Unit arg)
        {
            return null;
        }
    }

    /// <summary>
    /// Produces the dialog body when the dialog service renders it, passing the dialog's close
    /// function along as onClose.
    /// </summary>
    internal sealed class DialogFactory : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
        public FSharpOption<UnitFunc> onChanged;
        public int nr;
        public string name;
        public ToolTypeLevel level;

        internal DialogFactory(FSharpOption<UnitFunc> onChanged, int nr, string name, ToolTypeLevel level)
        {
            this.onChanged = onChanged;
            this.nr = nr;
            this.name = name;
            this.level = level;
        }

        public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
        {
            // onChanged is always passed as Some, defaulting to the no-op, so the editor always
            // gets a callback.
            return ToolTypeEditor.Dialog(nr, name, level, ctx.Close, FSharpOption<UnitFunc>.Some(FsOperators.DefaultArg<UnitFunc>(onChanged, NoOpUnitHandler.Instance)));
        }
    }

    /// <summary>
    /// Click handler for the icon-only button; it opens the dialog with the captured values.
    /// </summary>
    internal sealed class ToolButtonClickHandler
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public FSharpOption<UnitFunc> onChanged;
        public IDialogService dialog;

        public ToolButtonClickHandler(int nr, string name, ToolTypeLevel level, FSharpOption<UnitFunc> onChanged, IDialogService dialog)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onChanged = onChanged;
            this.dialog = dialog;
        }

        internal void Invoke(MouseEventArgs args)
        {
            ShowToolDialog(onChanged, nr, name, level, dialog, null);
        }
    }

    /// <summary>
    /// Renders an icon-only MudIconButton that opens the tool-type dialog when clicked.
    /// </summary>
    internal sealed class ToolIconButtonRenderer
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public FSharpOption<UnitFunc> onChanged;
        public IDialogService dialog;
        public Size Size;
        public string icon;
        public Color Color;
        public Variant variant;

        public ToolIconButtonRenderer(int nr, string name, ToolTypeLevel level, FSharpOption<UnitFunc> onChanged, IDialogService dialog, Size size, string icon, Color color, Variant variant)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onChanged = onChanged;
            this.dialog = dialog;
            Size = size;
            this.icon = icon;
            Color = color;
            this.variant = variant;
        }

        /// <summary>
        /// Uses six sequence numbers: the component and five attributes, returning index + 6.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "Size", Size);
            builder.AddAttribute(index + 2, "Icon", icon);
            builder.AddAttribute(index + 3, "Color", Color);
            builder.AddAttribute(index + 4, "Variant", variant);
            builder.AddAttribute(index + 5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ToolButtonClickHandler(nr, name, level, onChanged, dialog).Invoke)));
            builder.CloseComponent();
            return index + 6;
        }
    }

    /// <summary>
    /// Adds size, start icon, colour, variant and full-width attributes for the labelled button.
    /// </summary>
    internal sealed class ButtonAttributesRenderer
    {
        public Size Size;
        public string icon;
        public Color Color;
        public Variant variant;
        public bool FullWidth;

        public ButtonAttributesRenderer(Size size, string icon, Color color, Variant variant, bool fullWidth)
        {
            Size = size;
            this.icon = icon;
            Color = color;
            this.variant = variant;
            FullWidth = fullWidth;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Size", Size);
            builder.AddAttribute(index + 1, "StartIcon", icon);
            builder.AddAttribute(index + 2, "Color", Color);
            builder.AddAttribute(index + 3, "Variant", variant);
            builder.AddAttribute(index + 4, "FullWidth", FullWidth);
            return index + 5;
        }
    }

    /// <summary>
    /// Click handler for the labelled button; it opens the dialog in the same way as the icon
    /// button.
    /// </summary>
    internal sealed class IconClickHandler
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public FSharpOption<UnitFunc> onChanged;
        public IDialogService dialog;

        public IconClickHandler(int nr, string name, ToolTypeLevel level, FSharpOption<UnitFunc> onChanged, IDialogService dialog)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onChanged = onChanged;
            this.dialog = dialog;
        }

        internal void Invoke(MouseEventArgs args)
        {
            ShowToolDialog(onChanged, nr, name, level, dialog, null);
        }
    }

    /// <summary>
    /// Adds OnClick after the wrapped attributes, at the number they return.
    /// </summary>
    internal sealed class ClickableRenderer
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public FSharpOption<UnitFunc> onChanged;
        public IDialogService dialog;
        public AttrRenderFragment render;

        public ClickableRenderer(int nr, string name, ToolTypeLevel level, FSharpOption<UnitFunc> onChanged, IDialogService dialog, AttrRenderFragment render)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onChanged = onChanged;
            this.dialog = dialog;
            this.render = render;
        }

        /// <summary>
        /// Example: attributes from 1 return 6, so OnClick goes at 6 and 7 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new IconClickHandler(nr, name, level, onChanged, dialog).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the translated button label as one content frame.
    /// </summary>
    internal sealed class TextNodeRenderer
    {
        public string Text;

        public TextNodeRenderer(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts the label fragment to a RenderFragment for the labelled button's ChildContent.
    /// </summary>
    internal sealed class ButtonFragmentInvoker
    {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public ButtonFragmentInvoker(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Renders a MudButton with the chained attributes and the label as child content.
    /// </summary>
    internal sealed class ButtonWithChildRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public ButtonWithChildRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            var next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ButtonFragmentInvoker(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Render function for the opener button: resolves the dialog service and share store, fills in
    /// defaults, and picks the icon button or the labelled button.
    /// </summary>
    internal sealed class ToolDiRenderFunction : FSharpFunc<Tuple<IDialogService, IShareStore>, Task<NodeRenderFragment>>
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public FSharpOption<UnitFunc> onChanged;
        public FSharpOption<Size> size;
        public FSharpOption<string> icon;
        public FSharpOption<Variant> variant;
        public FSharpOption<Color> color;
        public FSharpOption<string> label;
        public FSharpOption<bool> fullwidth;

        internal ToolDiRenderFunction(int nr, string name, ToolTypeLevel level, FSharpOption<UnitFunc> onChanged, FSharpOption<Size> size, FSharpOption<string> icon, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> label, FSharpOption<bool> fullwidth)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onChanged = onChanged;
            this.size = size;
            this.icon = icon;
            this.variant = variant;
            this.color = color;
            this.label = label;
            this.fullwidth = fullwidth;
        }

        /// <summary>
        /// Defaults apply only to missing options: Medium size, Edit icon, Primary colour and Text
        /// variant.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IDialogService, IShareStore> services)
        {
            var dialog = services.Item1;
            var store = services.Item2;
            var i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
            var buttonSize = FsOperators.DefaultArg(size, Size.Medium);
            var buttonIcon = FsOperators.DefaultArg(icon, Icons.Material.Filled.Edit);
            var buttonColor = FsOperators.DefaultArg(color, Color.Primary);
            var buttonVariant = FsOperators.DefaultArg(variant, Variant.Text);

            NodeRenderFragment result;
            // F# None is null, so a missing label selects the icon-only button; any label selects
            // a full MudButton.
            if (label == null)
            {
                result = new NodeRenderFragment(new ToolIconButtonRenderer(nr, name, level, onChanged, dialog, buttonSize, buttonIcon, buttonColor, buttonVariant).Invoke);
            }
            else
            {
                // Full width defaults to true only for the labelled button; the icon button has no
                // FullWidth parameter.
                var fullwidthBinding = FsOperators.DefaultArg(fullwidth, true);
                var render = new AttrRenderFragment(new ButtonAttributesRenderer(buttonSize, buttonIcon, buttonColor, buttonVariant, fullwidthBinding).Invoke);
                var clickable = new AttrRenderFragment(new ClickableRenderer(nr, name, level, onChanged, dialog, render).Invoke);
                // The label is a translation key, looked up in the share store's i18n before
                // rendering.
                var text = new NodeRenderFragment(new TextNodeRenderer(i18n.tran(label.Value)).Invoke);
                result = new NodeRenderFragment(new ButtonWithChildRenderer(clickable, text).Invoke);
            }
            return Task.FromResult(result);
        }
    }

    /// <summary>
    /// Hosts ToolDiRenderFunction in a DIComponent so the dialog service and share store are
    /// injected.
    /// </summary>
    internal sealed class ToolDiComponent
    {
        public int nr;
        public string name;
        public ToolTypeLevel level;
        public FSharpOption<UnitFunc> onChanged;
        public FSharpOption<Size> size;
        public FSharpOption<string> icon;
        public FSharpOption<Variant> variant;
        public FSharpOption<Color> color;
        public FSharpOption<string> label;
        public FSharpOption<bool> fullwidth;

        public ToolDiComponent(int nr, string name, ToolTypeLevel level, FSharpOption<UnitFunc> onChanged, FSharpOption<Size> size, FSharpOption<string> icon, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> label, FSharpOption<bool> fullwidth)
        {
            this.nr = nr;
            this.name = name;
            this.level = level;
            this.onChanged = onChanged;
            this.size = size;
            this.icon = icon;
            this.variant = variant;
            this.color = color;
            this.label = label;
            this.fullwidth = fullwidth;
        }

        /// <summary>
        /// Same layout as ToolTypeDiRenderer: component, key, RenderFn, IsStatic, returning next +
        /// 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IDialogService, IShareStore>>>(index);
            // A fresh Guid key on each render makes Blazor recreate this component whenever the
            // parent re-renders.
            var key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
            var next = new ComponentKeySetter(key).Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", new ToolDiRenderFunction(nr, name, level, onChanged, size, icon, variant, color, label, fullwidth));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
