/*
 * Builds, from Fun.Blazor render fragments, a MudBlazor dialog for one picked file, with an
 * editable title and an upload button. CreateUploadDialog creates two ChangeableValues, the title
 * seeded from the file name and the error text, and passes them with the upload function and close
 * callback to DialogFragment. DialogFragment lays out a close button in the title bar, an adaptive
 * body and one action button. Each fragment class writes into a RenderTreeBuilder from a given
 * sequence number and returns the next free one, so fragments chain by passing that result on.
 * Nested RenderFragments restart their numbering at 0. DialogRenderFunc and
 * DialogRenderFuncNoError adapt this to FunDialogProps and take close from ctx.Close.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Dialogs;
using FSharpOperators = Microsoft.FSharp.Core.Operators;

namespace AutocompleteRendering;

internal static partial class FileUploadRenderers
{
    /// <summary>
    /// Pins the close button to the top-right corner of the title area. The palette background
    /// colour keeps content behind it from showing through.
    /// </summary>
    private const string CloseButtonStyle = "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";
    /// <summary>
    /// SVG path markup handed to MudIconButton's Icon parameter, which takes its icon as a string.
    /// </summary>
    private const string CloseIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

    /// <summary>
    /// Each call creates new title and error cells, so every dialog instance keeps its own state.
    /// DialogFragment shares these same two cells with the body, which reads them, and the upload
    /// button, which receives them. An empty errorMsg starts the dialog with no error text;
    /// DialogRenderFuncNoError passes exactly that.
    /// </summary>
    internal static NodeRenderFragment CreateUploadDialog(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<string> confirmBtnLabel, InputFileData inputFileData, string errorMsg, FSharpFunc<Unit, Unit> close)
    {
        var title = new ChangeableValue<string>(inputFileData.fileName);
        var error = new ChangeableValue<string>(errorMsg);
        return new NodeRenderFragment(new DialogFragment(upload, confirmBtnLabel, inputFileData, close, title, error).Invoke);
    }

    /// <summary>
    /// Sets the Blazor diff key on the element or component that is currently open.
    /// </summary>
    internal sealed class KeyedFragment
    {
        public string Key;

        public KeyedFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// SetKey adds no frame that uses a sequence number, so the incoming index is returned
        /// unchanged. Blazor only accepts SetKey right after an element or component has been
        /// opened, so this must run first among that item's attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal sealed class CloseClickHandler
    {
        public FSharpFunc<Unit, Unit> close;

        public CloseClickHandler(FSharpFunc<Unit, Unit> close)
        {
            this.close = close;
        }

        /// <summary>
        /// The mouse details are ignored. F# unit is represented as null, so close is invoked with
        /// null.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            close.Invoke(null);
        }
    }

    internal sealed class CloseIconButtonFragment
    {
        public FSharpFunc<Unit, Unit> close;

        public CloseIconButtonFragment(FSharpFunc<Unit, Unit> close)
        {
            this.close = close;
        }

        /// <summary>
        /// Uses four sequence numbers: the component and three attributes. Starting at 0, it writes
        /// the component at 0, style at 1, Icon at 2 and OnClick at 3, then returns 4. The callback
        /// is created against comp so that Blazor re-renders that component after the click.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "style", CloseButtonStyle);
            builder.AddAttribute(index + 2, "Icon", CloseIconSvg);
            builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(close).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Turns a NodeRenderFragment into a plain Blazor RenderFragment. Content in a nested fragment
    /// gets its own sequence space, so numbering starts again at 0.
    /// </summary>
    internal sealed class FragmentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg yields null when comp is None. The shown callers always pass Some(comp).
            fragment.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class TitleContentFragment
    {
        public NodeRenderFragment fragment;

        public TitleContentFragment(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Consumes one sequence number. The title slot renders only the close button fragment it
        /// was given.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new FragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            return index + 1;
        }
    }

    internal sealed class AttrFragmentPassthrough
    {
        public AttrRenderFragment render2;

        public AttrFragmentPassthrough(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        /// <summary>
        /// Forwards to the wrapped fragment unchanged and returns its next index. In DialogFragment
        /// this lets the value unwrapped from AttrRenderFragmentWrapper be used again as an
        /// AttrRenderFragment.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    internal sealed class WidthAttrFragment
    {
        public int? Width;

        public WidthAttrFragment(int? width)
        {
            Width = width;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Width is nullable so that it matches MudImage's parameter type. A null value is
            // passed through as null.
            builder.AddAttribute(index, "Width", Width);
            return index + 1;
        }
    }

    internal sealed class FluidAttrFragment
    {
        public AttrRenderFragment render;

        public FluidAttrFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Runs the inner attributes first, then adds Fluid at the index they returned. For
        /// example, with inner Width starting at 6, Width is written at 6, Fluid at 7, and the
        /// method returns 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Fluid", true);
            return next + 1;
        }
    }

    internal sealed class ImagePreviewFragment
    {
        public InputFileData inputFileData;

        public ImagePreviewFragment(InputFileData inputFileData)
        {
            this.inputFileData = inputFileData;
        }

        /// <summary>
        /// Opens MudImage at index, then writes Width at index+1, Fluid at index+2 and Src at
        /// index+3, and returns index+4. With index 5 that gives 5, 6, 7 and 8, and it returns 9.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudImage>(index);
            var width = new AttrRenderFragment(new WidthAttrFragment(200).Invoke);
            var attrs = new AttrRenderFragment(new FluidAttrFragment(width).Invoke);
            // Embeds the whole file content as a base64 data URI, so the preview needs no separate
            // request. The URI's length grows with the file size.
            string src = "data:image/*;base64," + Convert.ToBase64String(inputFileData.data);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Src", src);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class IdentityAttrFragmentA
    {
        /// <summary>
        /// Adds no attributes and uses no sequence number. It serves as an empty attribute list.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal static class IdentityAttrFragmentB
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed class ValueChangedHandler
    {
        public FSharpFunc<string, Unit> setV;

        public ValueChangedHandler(FSharpFunc<string, Unit> setV)
        {
            this.setV = setV;
        }

        /// <summary>
        /// Adapts an F# function to the Action&lt;string&gt; that EventCallback.Factory expects.
        /// </summary>
        internal void Invoke(string value)
        {
            setV.Invoke(value);
        }
    }

    internal sealed class TextFieldFragment
    {
        public string Value;
        public FSharpFunc<string, Unit> setV;

        public TextFieldFragment(string value, FSharpFunc<string, Unit> setV)
        {
            Value = value;
            this.setV = setV;
        }

        /// <summary>
        /// Binds the field both ways: Value shows the current text, and each change goes to setV.
        /// Writing the value back through setV is what changes the text shown on the next render.
        /// Uses four sequence numbers.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTextField<string>>(index);
            builder.AddAttribute(index + 1, "FullWidth", true);
            builder.AddAttribute(index + 2, "Value", Value);
            builder.AddAttribute<string>(index + 3, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new ValueChangedHandler(setV).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    internal sealed class ChainedAttrFragment
    {
        public NodeRenderFragment render1;
        public NodeRenderFragment render2;

        public ChainedAttrFragment(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // render2 starts at the index that render1 returned. For example, if render1 starts at
            // 0 and uses two numbers, it returns 2, and render2 starts at 2.
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Curried form of ChainedAttrFragment. Given render1, it yields a function that puts render1
    /// before any render2 passed to it.
    /// </summary>
    internal sealed class NodeFragmentCombinator : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        public NodeRenderFragment render1;

        internal NodeFragmentCombinator(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            return new NodeRenderFragment(new ChainedAttrFragment(render1, render2).Invoke);
        }
    }

    internal sealed class AdaptiveNodeMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<NodeRenderFragment> Value;

        internal AdaptiveNodeMapper(IAdaptiveValue<NodeRenderFragment> value)
        {
            Value = value;
        }

        /// <summary>
        /// Produces an adaptive fragment that always renders render1 first and then the current
        /// content of Value. It recomputes whenever Value changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new NodeFragmentCombinator(render1), Value);
        }
    }

    internal sealed partial class InputFileTupleSource : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public InputFileData inputFileData;

        internal InputFileTupleSource(InputFileData inputFileData)
        {
            this.inputFileData = inputFileData;
        }
    }

    /// <summary>
    /// Writes Text into the title cell. It runs inside TitleSetter's transaction, because
    /// FSharp.Data.Adaptive accepts changes to a ChangeableValue only within transact.
    /// </summary>
    internal sealed class SetTitleAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> title;
        public string Text;

        internal SetTitleAction(ChangeableValue<string> title, string text)
        {
            this.title = title;
            Text = text;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            title.Value = Text;
            return null;
        }
    }

    internal sealed class TitleSetter : FSharpFunc<string, Unit>
    {
        public ChangeableValue<string> title;

        internal TitleSetter(ChangeableValue<string> title)
        {
            this.title = title;
        }

        /// <summary>
        /// Wraps every edit in its own transaction, so the change reaches the adaptive values that
        /// depend on title, such as the body editor.
        /// </summary>
        public override Unit Invoke(string x)
        {
            return TransactionModule.transact<Unit>(new SetTitleAction(title, x));
        }
    }

    internal sealed class TitleValuePairer : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
    {
        public FSharpFunc<string, Unit> setValue;

        internal TitleValuePairer(FSharpFunc<string, Unit> setValue)
        {
            this.setValue = setValue;
        }

        /// <summary>
        /// Pairs the current title with the shared setter. The bound builder then gets both the
        /// text to show and a way to write edits back.
        /// </summary>
        public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x)
        {
            return new Tuple<string, FSharpFunc<string, Unit>>(x, setValue);
        }
    }

    internal static class SeverityAttrFragment
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Marks the alert as an error through MudBlazor's Severity. Uses one sequence number.
            builder.AddAttribute(index, "Severity", Severity.Error);
            return index + 1;
        }
    }

    internal sealed class ErrorContentFragment
    {
        public string errorMsg;

        public ErrorContentFragment(string errorMsg)
        {
            this.errorMsg = errorMsg;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Adds the message as text content, which Blazor encodes rather than parsing as
            // markup.
            builder.AddContent(index, errorMsg);
            return index + 1;
        }
    }

    internal sealed class ComponentRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Renders the alert's child content in its own sequence space, starting at 0, and passes
        /// along the same component.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class AlertFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AlertFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Opens MudAlert at index, runs the given attributes from index+1, then adds ChildContent
        /// at the index they return. With no attributes and index 0, ChildContent is written at 1
        /// and the method returns 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudAlert>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class IdentityAttrFragmentC
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class AdaptiveErrorMapper : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        internal AdaptiveErrorMapper()
        {
        }

        /// <summary>
        /// Shared single instance, since the class holds no state.
        /// </summary>
        internal static readonly AdaptiveErrorMapper Instance = new AdaptiveErrorMapper();
    }

    internal sealed class DialogBodyFragment
    {
        public InputFileData inputFileData;
        public ChangeableValue<string> title;
        public ChangeableValue<string> errorMsg;

        public DialogBodyFragment(InputFileData inputFileData, ChangeableValue<string> title, ChangeableValue<string> errorMsg)
        {
            this.inputFileData = inputFileData;
            this.title = title;
            this.errorMsg = errorMsg;
        }

        /// <summary>
        /// Opens a centered column div. The editor built from the title is rendered from index+2,
        /// and the error part goes at the index the editor returns. Because both are built with
        /// adapt over ChangeableValues, a change to title or errorMsg updates just that part.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            builder.AddAttribute(index + 1, "style", "display: flex; flex-direction: column; align-items: center; gap: 12px; ");
            // Mapping keeps the setter attached to each new title value, so the bound content
            // always receives the latest title together with the setter.
            var titleWithSetter = AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(new TitleValuePairer(new TitleSetter(title)), title);
            // bind swaps the whole editor fragment each time the title changes. adapt.Run turns
            // the resulting adaptive value into a NodeRenderFragment that can be placed in the
            // tree.
            var editor = DslAdaptive.adapt.Run(AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(new InputFileTupleSource(inputFileData), titleWithSetter));
            int next = editor.Invoke(comp, builder, index + 2);
            // Bound on errorMsg alone, so changing the error re-runs only this part and leaves the
            // title editor alone.
            int end = DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(AdaptiveErrorMapper.Instance, errorMsg)).Invoke(comp, builder, next);
            builder.CloseElement();
            return end;
        }
    }

    internal sealed class ComponentRenderer2
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentRenderer2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class DialogContentFragment
    {
        public AttrRenderFragment render;
        public NodeRenderFragment fragment;

        public DialogContentFragment(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }

        /// <summary>
        /// Runs the given attributes first and then adds DialogContent after them. The content
        /// fragment gets its own sequence space, starting at 0.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "DialogContent", new RenderFragment(new ComponentRenderer2(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            return next + 1;
        }
    }

    internal sealed class SetErrorAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> errorMsg;
        public string Text;

        internal SetErrorAction(ChangeableValue<string> errorMsg, string text)
        {
            this.errorMsg = errorMsg;
            Text = text;
        }

        /// <summary>
        /// Assigns the new error text. As with SetTitleAction, this must run inside transact to
        /// take effect on a ChangeableValue.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            errorMsg.Value = Text;
            return null;
        }
    }

    internal sealed partial class UploadClickArgs
    {
        /// <summary>
        /// The upload function returns a Result whose Error case carries a message string.
        /// </summary>
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public InputFileData inputFileData;
        public FSharpFunc<Unit, Unit> close;
        public ChangeableValue<string> title;
        public ChangeableValue<string> errorMsg;

        public UploadClickArgs(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, InputFileData inputFileData, FSharpFunc<Unit, Unit> close, ChangeableValue<string> title, ChangeableValue<string> errorMsg)
        {
            this.upload = upload;
            this.inputFileData = inputFileData;
            this.close = close;
            this.title = title;
            this.errorMsg = errorMsg;
        }
    }

    internal sealed class UploadButtonFragment
    {
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public InputFileData inputFileData;
        public FSharpFunc<Unit, Unit> close;
        public ChangeableValue<string> title;
        public ChangeableValue<string> errorMsg;

        public UploadButtonFragment(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, InputFileData inputFileData, FSharpFunc<Unit, Unit> close, ChangeableValue<string> title, ChangeableValue<string> errorMsg)
        {
            this.upload = upload;
            this.inputFileData = inputFileData;
            this.close = close;
            this.title = title;
            this.errorMsg = errorMsg;
        }

        /// <summary>
        /// Uses three sequence numbers. The click handler is asynchronous, a Func returning Task,
        /// so Blazor waits for it and then re-renders comp. The handler object captures the upload
        /// function, the file, close and both cells.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", Color.Primary);
            builder.AddAttribute(index + 1, "Variant", Variant.Filled);
            builder.AddAttribute<MouseEventArgs>(index + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new UploadClickArgs(upload, inputFileData, close, title, errorMsg).Invoke)));
            return index + 3;
        }
    }

    internal sealed class ContentTextFragment
    {
        public string Text;

        public ContentTextFragment(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ComponentRenderer3
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentRenderer3(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class ButtonFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ButtonFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Opens MudButton at index, runs its attributes from index+1, then adds ChildContent. With
        /// UploadButtonFragment's three attributes at index 0, ChildContent is written at 4 and the
        /// method returns 5.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRenderer3(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class FragmentsHolder
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    internal sealed class ActionsFragment
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ActionsFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Renders the dialog actions in their own sequence space, starting at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class DialogFragment
    {
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<string> confirmBtnLabel;
        public InputFileData inputFileData;
        public FSharpFunc<Unit, Unit> close;
        public ChangeableValue<string> title;
        public ChangeableValue<string> errorMsg;

        public DialogFragment(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<string> confirmBtnLabel, InputFileData inputFileData, FSharpFunc<Unit, Unit> close, ChangeableValue<string> title, ChangeableValue<string> errorMsg)
        {
            this.upload = upload;
            this.confirmBtnLabel = confirmBtnLabel;
            this.inputFileData = inputFileData;
            this.close = close;
            this.title = title;
            this.errorMsg = errorMsg;
        }

        /// <summary>
        /// Opens MudDialog at index and writes TitleContent at index+1, DialogContent at index+2
        /// and DialogActions at index+3, then returns index+4. The title attribute runs inside
        /// DialogContentFragment, which is why it comes first.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);
            var closeButton = new NodeRenderFragment(new CloseIconButtonFragment(close).Invoke);
            var wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentFragment(closeButton).Invoke));
            var titleAttr = new AttrRenderFragment(new AttrFragmentPassthrough(wrapper.Item).Invoke);
            var body = new NodeRenderFragment(new DialogBodyFragment(inputFileData, title, errorMsg).Invoke);
            var attrs = new AttrRenderFragment(new DialogContentFragment(titleAttr, body).Invoke);
            var buttonAttrs = new AttrRenderFragment(new UploadButtonFragment(upload, inputFileData, close, title, errorMsg).Invoke);
            // When no label is given, the button text falls back to "Ok".
            var buttonText = new NodeRenderFragment(new ContentTextFragment(FSharpOperators.DefaultArg<string>(confirmBtnLabel, "Ok")).Invoke);
            // The action area holds exactly one button, the upload button.
            IEnumerable<NodeRenderFragment> buttons = new NodeRenderFragment[] { new NodeRenderFragment(new ButtonFragment(buttonAttrs, buttonText).Invoke) };
            var actions = new NodeRenderFragment(new FragmentsHolder(buttons).Invoke);
            // Only the title and content attributes are written here. DialogActions follows at the
            // index they return.
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "DialogActions", new RenderFragment(new ActionsFragment(actions, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class DialogRenderFunc : FSharpFunc<FunDialogProps, NodeRenderFragment>
    {
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<string> confirmBtnLabel;
        public InputFileData data;
        public string ErrorText;

        internal DialogRenderFunc(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<string> confirmBtnLabel, InputFileData data, string errorText)
        {
            this.upload = upload;
            this.confirmBtnLabel = confirmBtnLabel;
            this.data = data;
            ErrorText = errorText;
        }

        /// <summary>
        /// Opens the dialog with an initial error text. The dialog gets close from ctx.Close.
        /// </summary>
        public override NodeRenderFragment Invoke(FunDialogProps ctx)
        {
            return CreateUploadDialog(upload, confirmBtnLabel, data, ErrorText, ctx.Close);
        }
    }

    internal sealed class DialogRenderFuncNoError : FSharpFunc<FunDialogProps, NodeRenderFragment>
    {
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<string> confirmBtnLabel;
        public InputFileData data;

        internal DialogRenderFuncNoError(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<string> confirmBtnLabel, InputFileData data)
        {
            this.upload = upload;
            this.confirmBtnLabel = confirmBtnLabel;
            this.data = data;
        }

        /// <summary>
        /// Same as DialogRenderFunc, but the dialog starts with an empty error text.
        /// </summary>
        public override NodeRenderFragment Invoke(FunDialogProps ctx)
        {
            return CreateUploadDialog(upload, confirmBtnLabel, data, string.Empty, ctx.Close);
        }
    }
}
