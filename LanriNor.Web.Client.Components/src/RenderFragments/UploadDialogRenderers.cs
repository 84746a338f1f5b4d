/*
 * Builds the Blazor render tree for a tool upload flow in MudBlazor: a click handler that opens a
 * dialog, and the dialog itself with a title and close button, a file picker and a save button.
 * Most small classes capture their inputs in fields and expose an Invoke matching a Fun.Blazor
 * node or attribute fragment, which writes frames starting at a given sequence number and returns
 * the next free one, so builders chain by handing that number on. The picked file lives in one
 * ChangeableValue per dialog run, created empty by DialogRenderFunc; the picker writes it through
 * a transaction, and an adaptive binding rebuilds the save button, which stays disabled while
 * nothing is picked. A click on save passes the file, tool number, services and callbacks to
 * UploadSelectedFile.
 */
namespace RenderFragments;

using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Client.Share;

internal static partial class UploadDialogRenderers
{
    /// <summary>
    /// Inline CSS for the dialog close button: absolute positioning with zero offsets pins it to
    /// the top right corner of its positioned container, and the palette background variable gives
    /// it the theme background color. CloseIconButton and DialogTitleBuilder both use it.
    /// </summary>
    private const string CloseButtonStyle =
        "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";

    /// <summary>
    /// SVG path markup passed as the Icon parameter of the MudIconButton close buttons, since
    /// MudBlazor takes icons as such strings.
    /// </summary>
    private const string CloseIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

    /// <summary>
    /// SVG path markup given to the MudIcon drawn above the select-file text in UploadLabelBuilder.
    /// </summary>
    private const string ImageIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M21 19V5c0-1.1-.9-2-2-2H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zM8.5 13.5l2.5 3.01L14.5 12l4.5 6H5l3.5-4.5z\"/>";

    /// <summary>
    /// Stores a selection, Some file or None, into the shared changeable value by running
    /// FileClearAction inside a FSharp.Data.Adaptive transaction, so values bound to file, such as
    /// the save button, are marked out of date once the transaction ends. FileSelectedHandler calls
    /// it with Some(file).
    /// </summary>
    internal static void SetFileValue(ChangeableValue<FSharpOption<IBrowserFile>> file, FSharpOption<IBrowserFile> selection)
    {
        TransactionModule.transact<Unit>(new FileClearAction(file, selection));
    }

    /// <summary>
    /// Attribute fragment that only sets the Blazor diff key of the enclosing component. It returns
    /// index unchanged because SetKey annotates the current frame and uses no sequence number.
    /// </summary>
    internal sealed class KeySetter
    {
        public string Key;

        public KeySetter(string key)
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
    /// Adapts the F# close callback to an Action&lt;MouseEventArgs&gt; for EventCallback; the mouse
    /// arguments are ignored, and unit is passed as null, which is how F# represents unit at
    /// runtime.
    /// </summary>
    internal sealed class CloseClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Node fragment for a lone close button: MudIconButton at index, then style, icon and click
    /// handler on the next three numbers, returning index + 4; at index 5 it uses 5 to 8 and
    /// returns 9.
    /// </summary>
    internal sealed class CloseIconButton
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "style", CloseButtonStyle);
            builder.AddAttribute(index + 2, "Icon", (object)CloseIcon);
            // comp is the callback receiver, so Blazor dispatches the click through the component
            // that is rendering this tree.
            builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Turns a Fun.Blazor node fragment into a plain Blazor RenderFragment for a component
    /// parameter. The fragment writes into whatever builder the child component hands it, so its
    /// numbering starts again at 0.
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
            // TitleContentBuilder always passes Some(comp), so comp?.Value is the rendering
            // component; a None option is null at runtime and would give a null component here.
            fragment.Invoke(comp?.Value, tb, 0);
        }
    }

    /// <summary>
    /// Attribute fragment that passes the wrapped node fragment as MudDialog's TitleContent, taking
    /// one sequence number. UploadDialogBuilder uses it when the localized title is empty, so the
    /// title area holds only the close button.
    /// </summary>
    internal sealed class TitleContentBuilder
    {
        public NodeRenderFragment fragment;

        public TitleContentBuilder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new FragmentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Forwards to the wrapped attribute fragment with the same numbering, so UploadDialogBuilder
    /// can hold either title branch in one AttrRenderFragment variable.
    /// </summary>
    internal sealed class AttrForwarder
    {
        public AttrRenderFragment render2;

        public AttrForwarder(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Writes its object as a content frame at index and takes one number; UploadDialogBuilder uses
    /// it for the localized dialog title text.
    /// </summary>
    internal sealed class ContentAdder
    {
        public object Content;

        public ContentAdder(object content)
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
    /// Same adapter as CloseClickHandler, used by the close button that DialogTitleBuilder renders
    /// next to the title.
    /// </summary>
    internal sealed class DialogCloseHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public DialogCloseHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Title section used when a title text exists: a div with class dialog-title around the title
    /// fragment, followed by the close button.
    /// </summary>
    internal sealed class DialogTitleBuilder
    {
        public FSharpFunc<Unit, Unit> onClose;
        public NodeRenderFragment title;

        public DialogTitleBuilder(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
        {
            this.onClose = onClose;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            // The region gives the inner frames their own numbering, so the title fragment may use
            // any count of numbers while the caller sees one. Example: the title ContentAdder
            // takes 2 and returns 3, the button uses 3 to 6, and the method still returns sequence
            // + 1.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dialog-title");
            // The title starts at 2, after the div at 0 and its class at 1, and the number it
            // returns places the close button after the closed div.
            int next = title.Invoke(comp, builder, 2);
            builder.CloseElement();
            builder.OpenComponent<MudIconButton>(next);
            builder.AddAttribute(next + 1, "style", CloseButtonStyle);
            builder.AddAttribute(next + 2, "Icon", (object)CloseIcon);
            builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseHandler(onClose).Invoke)));
            builder.CloseComponent();
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    /// <summary>
    /// Same bridge as FragmentInvoker, carrying the title section from DialogTitleBuilder into
    /// TitleContent.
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
            fragment.Invoke(comp?.Value, tb, 0);
        }
    }

    /// <summary>
    /// Attribute fragment that passes the title section as TitleContent and takes one number; it is
    /// the non-empty-title counterpart of TitleContentBuilder.
    /// </summary>
    internal sealed class TitleSectionBuilder
    {
        public NodeRenderFragment fragment;

        public TitleSectionBuilder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new TitleFragmentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Pass-through counterpart of AttrForwarder for the non-empty title branch, keeping the
    /// wrapped numbering.
    /// </summary>
    internal sealed class TitleAttrForwarder
    {
        public AttrRenderFragment render2;

        public TitleAttrForwarder(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// F# function that SetFileValue runs inside the transaction; it stores Selection, None (null)
    /// or Some file, into the changeable value and returns null as unit.
    /// </summary>
    internal sealed class FileClearAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<IBrowserFile>> file;
        public FSharpOption<IBrowserFile> Selection;

        internal FileClearAction(ChangeableValue<FSharpOption<IBrowserFile>> file, FSharpOption<IBrowserFile> selection)
        {
            this.file = file;
            Selection = selection;
        }

        public override Unit Invoke(Unit unitVar)
        {
            file.Value = Selection;
            return null;
        }
    }

    /// <summary>
    /// F# callback handed to FileInputBuilder: each picked file is wrapped in Some and stored
    /// through SetFileValue, so a later pick replaces the earlier one.
    /// </summary>
    internal sealed class FileSelectedHandler : FSharpFunc<IBrowserFile, Unit>
    {
        public ChangeableValue<FSharpOption<IBrowserFile>> file;

        internal FileSelectedHandler(ChangeableValue<FSharpOption<IBrowserFile>> file)
        {
            this.file = file;
        }

        public override Unit Invoke(IBrowserFile selected)
        {
            SetFileValue(file, FSharpOption<IBrowserFile>.Some(selected));
            return null;
        }
    }

    /// <summary>
    /// Bridges the F# handler to an Action&lt;IBrowserFile&gt; so EventCallback.Factory can wrap
    /// it.
    /// </summary>
    internal sealed class FileChangedForwarder
    {
        public FSharpFunc<IBrowserFile, Unit> Handler;

        public FileChangedForwarder(FSharpFunc<IBrowserFile, Unit> handler)
        {
            Handler = handler;
        }

        internal void Invoke(IBrowserFile selected)
        {
            Handler.Invoke(selected);
        }
    }

    /// <summary>
    /// Attribute fragment for MudFileUpload&lt;IBrowserFile&gt;: Accept passes the extension list
    /// to the browser file chooser and FilesChanged reports the chosen file. It uses index and
    /// index + 1 and returns index + 2.
    /// </summary>
    internal sealed class FileInputBuilder
    {
        public FSharpFunc<IBrowserFile, Unit> Handler;

        public FileInputBuilder(FSharpFunc<IBrowserFile, Unit> handler)
        {
            Handler = handler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Accept", (object)".png, .jpg, .jpeg, .dxf, .stl");
            // comp is the receiver, so the file change is dispatched through the rendering
            // component.
            builder.AddAttribute<IBrowserFile>(index + 1, "FilesChanged",
                EventCallback.Factory.Create<IBrowserFile>(comp, new Action<IBrowserFile>(new FileChangedForwarder(Handler).Invoke)));
            return index + 2;
        }
    }

    /// <summary>
    /// Attribute fragment writing an HTML for attribute with the stored id at index, taking one
    /// number.
    /// </summary>
    internal sealed class LabelForAttr
    {
        public string inputId;

        public LabelForAttr(string inputId)
        {
            this.inputId = inputId;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "for", inputId);
            return index + 1;
        }
    }

    /// <summary>
    /// Pass-through wrapper around the for attribute fragment, with the same numbering.
    /// </summary>
    internal sealed class InnerAttrForwarder
    {
        public AttrRenderFragment render1;

        public InnerAttrForwarder(AttrRenderFragment render1)
        {
            this.render1 = render1;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render1.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Runs the wrapped attributes, then sets MudButton's HtmlTag to label after them. At start
    /// index 4, the one-number for fragment takes 4, HtmlTag takes 5, and 6 is returned.
    /// </summary>
    internal sealed class LabelTagBuilder
    {
        public AttrRenderFragment render;

        public LabelTagBuilder(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "HtmlTag", (object)"label");
            return next + 1;
        }
    }

    /// <summary>
    /// Node fragment for the picker button's inside: a full-size centered flex column div with the
    /// image icon and the localized select-file text. It uses index to index + 5 and returns index
    /// + 6, so at index 0 it returns 6.
    /// </summary>
    internal sealed class UploadLabelBuilder
    {
        public I18n Localizer;

        public UploadLabelBuilder(I18n localizer)
        {
            Localizer = localizer;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style",
                "height: 100%; width: 100%; display: flex; flex-direction: column; align-items: center; justify-content: center; gap: 4px; ");
            builder.OpenComponent<MudIcon>(index + 2);
            builder.AddAttribute(index + 3, "style", "font-size: 100px; opacity: 0.8; ");
            builder.AddAttribute(index + 4, "Icon", (object)ImageIcon);
            builder.CloseComponent();
            // Text from the localizer key Common.BtnSelectFile, with no format arguments.
            builder.AddContent(index + 5, Localizer.tran("Common.BtnSelectFile", Array.Empty<object>()));
            builder.CloseElement();
            return index + 6;
        }
    }

    /// <summary>
    /// Bridges the label fragment into MudButton's ChildContent, starting at 0 in the button's own
    /// builder.
    /// </summary>
    internal sealed class ChildContentInvoker
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ChildContentInvoker(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Opens a MudButton, lets attrs number from index + 1, puts ChildContent at the number they
    /// return, and returns one past it.
    /// </summary>
    internal sealed class ButtonBuilder
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ButtonBuilder(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentInvoker(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Same bridge as FragmentInvoker, used for the ActivatorContent that FileUploadTemplate
    /// returns.
    /// </summary>
    internal sealed class DefaultFragmentInvoker
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public DefaultFragmentInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(comp?.Value, tb, 0);
        }
    }

    /// <summary>
    /// Builds the RenderFragment given to MudFileUpload as ActivatorContent: a MudButton rendered
    /// as a label element, with the image icon and select-file text inside.
    /// </summary>
    internal sealed class FileUploadTemplate
    {
        public I18n Localizer;
        public FSharpOption<IComponent> comp;

        public FileUploadTemplate(I18n localizer, FSharpOption<IComponent> comp)
        {
            Localizer = localizer;
            this.comp = comp;
        }

        internal RenderFragment Invoke()
        {
            // MudBlazor 7 gives its activator no input id: the upload opens the chooser itself on
            // a click of its activator content, so the label is left without a for id.
            string id = null;
            // The button renders as a label; a click on it opens the file picker.
            var forAttr = new AttrRenderFragment(new LabelForAttr(id).Invoke);
            var innerAttrs = new AttrRenderFragment(new InnerAttrForwarder(forAttr).Invoke);
            var buttonAttrs = new AttrRenderFragment(new LabelTagBuilder(innerAttrs).Invoke);
            var label = new NodeRenderFragment(new UploadLabelBuilder(Localizer).Invoke);
            var button = new NodeRenderFragment(new ButtonBuilder(buttonAttrs, label).Invoke);
            // comp?.Value is null when comp is None; the owner then holds null and the button
            // fragment runs with a null component.
            var owner = FSharpOption<IComponent>.Some(comp?.Value);
            return new RenderFragment(new DefaultFragmentInvoker(button, owner).Invoke);
        }
    }

    /// <summary>
    /// Node fragment for the MudFileUpload&lt;IBrowserFile&gt; picker, wired so every pick lands in
    /// the shared file value.
    /// </summary>
    internal sealed class FileUploadBuilder
    {
        public I18n Localizer;
        public ChangeableValue<FSharpOption<IBrowserFile>> file;

        public FileUploadBuilder(I18n localizer, ChangeableValue<FSharpOption<IBrowserFile>> file)
        {
            Localizer = localizer;
            this.file = file;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudFileUpload<IBrowserFile>>(index);
            // The attribute fragment starts at index + 1, after the component frame.
            // ActivatorContent then uses the number it returns.
            var inputAttrs = new AttrRenderFragment(new FileInputBuilder(new FileSelectedHandler(file)).Invoke);
            int next = inputAttrs.Invoke(comp, builder, index + 1);
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "ActivatorContent",
                (object)new FileUploadTemplate(Localizer, owner).Invoke());
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Attribute fragment that sets Color to Info at index and takes one number.
    /// </summary>
    internal static class ColorAttrBuilder
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", (object)Color.Info);
            return index + 1;
        }
    }

    /// <summary>
    /// Same as ContentAdder but typed to a string, taking one number.
    /// </summary>
    internal sealed class TextContentAdder
    {
        public string Text;

        public TextContentAdder(string text)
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
    /// Bridges text content into MudText's ChildContent, starting at 0 in the child's builder.
    /// </summary>
    internal sealed class TextChildInvoker
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public TextChildInvoker(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Opens a MudText, lets attrs number from index + 1, puts ChildContent at the number they
    /// return, and returns one past it.
    /// </summary>
    internal sealed class TextBuilder
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public TextBuilder(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new TextChildInvoker(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Empty attribute fragment: it adds nothing and returns index, so a chain can include it
    /// without shifting numbers.
    /// </summary>
    internal static class PassThroughRender
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class AdaptiveNodeSelector : FSharpFunc<FSharpOption<IBrowserFile>, IAdaptiveValue<NodeRenderFragment>>
    {
        internal AdaptiveNodeSelector()
        {
        }

        /// <summary>
        /// One shared instance serves as the bind function in AdaptiveFileView, mapping the current
        /// selection to an adaptive node fragment.
        /// </summary>
        internal static readonly AdaptiveNodeSelector Instance = new AdaptiveNodeSelector();
    }

    /// <summary>
    /// Renders a div whose content follows the file value: AVal.bind picks a fragment for each
    /// selection, and adapt turns that into a node fragment that re-renders when file changes.
    /// </summary>
    internal sealed class AdaptiveFileView
    {
        public ChangeableValue<FSharpOption<IBrowserFile>> file;

        public AdaptiveFileView(ChangeableValue<FSharpOption<IBrowserFile>> file)
        {
            this.file = file;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            var view = Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind<FSharpOption<IBrowserFile>, NodeRenderFragment>(AdaptiveNodeSelector.Instance, file));
            // Children start at index + 1, after the div frame; the returned number passes through
            // unchanged because CloseElement takes none.
            int next = view.Invoke(comp, builder, index + 1);
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>
    /// CSS builder step that appends a centered flex column with the given gap; with value "8px" it
    /// appends "display: flex; flex-direction: column; align-items: center; gap: 8px; ".
    /// </summary>
    internal sealed class FlexColumnStyle
    {
        public string value;

        public FlexColumnStyle(string value)
        {
            this.value = value;
        }

        internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
        {
            return sb.Append("display: flex; flex-direction: column; align-items: center; gap: ").Append(value).Append("; ");
        }
    }

    /// <summary>
    /// Runs the earlier combined style first and then appends padding: 20px, so the padding follows
    /// the earlier declarations in the style string.
    /// </summary>
    internal sealed class PaddedStyle
    {
        public Fun.Css.Internal.CombineKeyValue comb;

        public PaddedStyle(Fun.Css.Internal.CombineKeyValue comb)
        {
            this.comb = comb;
        }

        internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
        {
            return comb.Invoke(sb).Append("padding: 20px; ");
        }
    }

    internal sealed partial class UploadContext
    {
        /// <summary>
        /// Localizer for texts in the dialog body.
        /// </summary>
        public I18n Localizer;
        /// <summary>
        /// The dialog's file value, the same instance that the picker writes and the save button
        /// reads.
        /// </summary>
        public ChangeableValue<FSharpOption<IBrowserFile>> file;

        public UploadContext(I18n localizer, ChangeableValue<FSharpOption<IBrowserFile>> file)
        {
            Localizer = localizer;
            this.file = file;
        }
    }

    /// <summary>
    /// Same bridge as FragmentInvoker, carrying the body fragment into DialogContent.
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
            fragment.Invoke(comp?.Value, tb, 0);
        }
    }

    /// <summary>
    /// Runs the title attributes first, then sets DialogContent at the number they return, and
    /// returns one past it.
    /// </summary>
    internal sealed class DialogContentBuilder
    {
        public AttrRenderFragment render;
        public NodeRenderFragment fragment;

        public DialogContentBuilder(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "DialogContent", (object)new RenderFragment(new DialogFragmentInvoker(fragment, owner).Invoke));
            return next + 1;
        }
    }

    /// <summary>
    /// Save button attributes: filled variant, primary color and the Disabled flag, using index to
    /// index + 2 and returning index + 3.
    /// </summary>
    internal sealed class DisabledVariantBuilder
    {
        public bool Disabled;

        public DisabledVariantBuilder(bool disabled)
        {
            Disabled = disabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Variant", (object)Variant.Filled);
            builder.AddAttribute(index + 1, "Color", (object)Color.Primary);
            builder.AddAttribute(index + 2, "Disabled", Disabled);
            return index + 3;
        }
    }

    /// <summary>
    /// Click handler for save that holds everything UploadSelectedFile needs, including the file
    /// value read at click time.
    /// </summary>
    internal sealed class SaveClickHandler
    {
        public int ToolNumber;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public IComponentHook hook;
        public ToolApi toolApi;
        public ISnackbar snack;
        public ChangeableValue<FSharpOption<IBrowserFile>> file;

        public SaveClickHandler(int toolNumber, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<string, Unit>> onUploaded, IComponentHook hook, ToolApi toolApi, ISnackbar snack, ChangeableValue<FSharpOption<IBrowserFile>> file)
        {
            ToolNumber = toolNumber;
            this.onClose = onClose;
            this.onUploaded = onUploaded;
            this.hook = hook;
            this.toolApi = toolApi;
            this.snack = snack;
            this.file = file;
        }

        internal Task Invoke(MouseEventArgs args)
        {
            // Passes the captured values plus null as the last argument and returns the task, so
            // the EventCallback awaits the upload.
            return UploadSelectedFile(onUploaded, onClose, ToolNumber, hook, toolApi, snack, file, null);
        }
    }

    /// <summary>
    /// Runs the variant, color and disabled attributes, then adds OnClick at the number they
    /// return.
    /// </summary>
    internal sealed class SaveButtonBuilder
    {
        public int ToolNumber;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public IComponentHook hook;
        public ToolApi toolApi;
        public ISnackbar snack;
        public ChangeableValue<FSharpOption<IBrowserFile>> file;
        public AttrRenderFragment render;

        public SaveButtonBuilder(int toolNumber, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<string, Unit>> onUploaded, IComponentHook hook, ToolApi toolApi, ISnackbar snack, ChangeableValue<FSharpOption<IBrowserFile>> file, AttrRenderFragment render)
        {
            ToolNumber = toolNumber;
            this.onClose = onClose;
            this.onUploaded = onUploaded;
            this.hook = hook;
            this.toolApi = toolApi;
            this.snack = snack;
            this.file = file;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            var handler = new SaveClickHandler(ToolNumber, onClose, onUploaded, hook, toolApi, snack, file);
            builder.AddAttribute<MouseEventArgs>(next, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(handler.Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the localized save text as content, taking one number.
    /// </summary>
    internal sealed class SaveLabelAdder
    {
        public string Text;

        public SaveLabelAdder(string text)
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
    /// Bridges the save label into MudButton's ChildContent, starting at 0 in the button's builder.
    /// </summary>
    internal sealed class ButtonChildInvoker
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ButtonChildInvoker(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Same shape as ButtonBuilder: MudButton, attrs from index + 1, ChildContent after them, one
    /// past that returned.
    /// </summary>
    internal sealed class ButtonWithChildBuilder
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ButtonWithChildBuilder(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ButtonChildInvoker(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Bind function for the dialog actions: for each selection it builds the save button anew and
    /// returns it as a constant adaptive value, so file is the only adaptive input.
    /// </summary>
    internal sealed class SaveButtonSelector : FSharpFunc<FSharpOption<IBrowserFile>, IAdaptiveValue<NodeRenderFragment>>
    {
        public int ToolNumber;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public IComponentHook hook;
        public ToolApi toolApi;
        public ISnackbar snack;
        public I18n Localizer;
        public ChangeableValue<FSharpOption<IBrowserFile>> file;

        internal SaveButtonSelector(int toolNumber, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<string, Unit>> onUploaded, IComponentHook hook, ToolApi toolApi, ISnackbar snack, I18n localizer, ChangeableValue<FSharpOption<IBrowserFile>> file)
        {
            ToolNumber = toolNumber;
            this.onClose = onClose;
            this.onUploaded = onUploaded;
            this.hook = hook;
            this.toolApi = toolApi;
            this.snack = snack;
            Localizer = localizer;
            this.file = file;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<IBrowserFile> selection)
        {
            // An F# None option is null at runtime, so Disabled is true just while no file is
            // picked.
            var disabledAttrs = new AttrRenderFragment(new DisabledVariantBuilder(selection == null).Invoke);
            var buttonAttrs = new AttrRenderFragment(
                new SaveButtonBuilder(ToolNumber, onClose, onUploaded, hook, toolApi, snack, file, disabledAttrs).Invoke);
            // Save text comes from the localizer key Common.BtnSave.
            var label = new NodeRenderFragment(new SaveLabelAdder(Localizer.tran("Common.BtnSave", Array.Empty<object>())).Invoke);
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ButtonWithChildBuilder(buttonAttrs, label).Invoke));
        }
    }

    /// <summary>
    /// Same bridge as FragmentInvoker, carrying the adaptive actions fragment into DialogActions.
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
            fragment.Invoke(comp?.Value, tb, 0);
        }
    }

    /// <summary>
    /// Node fragment for the whole MudDialog: title, body and actions, all sharing one file value
    /// and the captured callbacks.
    /// </summary>
    internal sealed class UploadDialogBuilder
    {
        public int ToolNumber;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public IComponentHook hook;
        public ToolApi toolApi;
        public ISnackbar snack;
        public I18n Localizer;
        public ChangeableValue<FSharpOption<IBrowserFile>> file;

        public UploadDialogBuilder(int toolNumber, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<string, Unit>> onUploaded, IComponentHook hook, ToolApi toolApi, ISnackbar snack, I18n localizer, ChangeableValue<FSharpOption<IBrowserFile>> file)
        {
            ToolNumber = toolNumber;
            this.onClose = onClose;
            this.onUploaded = onUploaded;
            this.hook = hook;
            this.toolApi = toolApi;
            this.snack = snack;
            Localizer = localizer;
            this.file = file;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);
            // Title text from the key Common.BtnUploadFile; an empty result picks the branch that
            // shows only the close button.
            string title = Localizer.tran("Common.BtnUploadFile", Array.Empty<object>());
            AttrRenderFragment titleAttrs;
            if (string.IsNullOrEmpty(title))
            {
                var closeButton = new NodeRenderFragment(new CloseIconButton(onClose).Invoke);
                var titleContent = new AttrRenderFragment(new TitleContentBuilder(closeButton).Invoke);
                titleAttrs = new AttrRenderFragment(new AttrForwarder(titleContent).Invoke);
            }
            else
            {
                var titleText = new NodeRenderFragment(new ContentAdder(title).Invoke);
                var titleSection = new NodeRenderFragment(new DialogTitleBuilder(onClose, titleText).Invoke);
                var titleContent = new AttrRenderFragment(new TitleSectionBuilder(titleSection).Invoke);
                titleAttrs = new AttrRenderFragment(new TitleAttrForwarder(titleContent).Invoke);
            }

            // Body fragment built from the localizer and the shared file value.
            var content = new NodeRenderFragment(new UploadContext(Localizer, file).Invoke);
            var dialogAttrs = new AttrRenderFragment(new DialogContentBuilder(titleAttrs, content).Invoke);
            // The actions follow file through SaveButtonSelector, so picking a file re-renders the
            // save button enabled without rebuilding the rest of the dialog.
            var actions = Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind<FSharpOption<IBrowserFile>, NodeRenderFragment>(
                    new SaveButtonSelector(ToolNumber, onClose, onUploaded, hook, toolApi, snack, Localizer, file), file));
            // Dialog parameters number from index + 1: at index 0, TitleContent takes 1,
            // DialogContent 2, DialogActions 3, and 4 is returned.
            int next = dialogAttrs.Invoke(comp, builder, index + 1);
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "DialogActions", (object)new RenderFragment(new ActionsFragmentInvoker(actions, owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// RenderFn handed to DIComponent; its input is the same four-service tuple as the component's
    /// type argument, and it returns the dialog fragment as an already completed task.
    /// </summary>
    internal sealed class DialogRenderFunc : FSharpFunc<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>, Task<NodeRenderFragment>>
    {
        public int ToolNumber;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

        internal DialogRenderFunc(int toolNumber, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<string, Unit>> onUploaded)
        {
            ToolNumber = toolNumber;
            this.onClose = onClose;
            this.onUploaded = onUploaded;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar> services)
        {
            var hook = services.Item1;
            var sharedStore = services.Item2;
            var toolApi = services.Item3;
            var snack = services.Item4;
            // The share store's i18n value is read once here and captured by the dialog builder.
            I18n i18n = ShareStore.GetI18n(sharedStore).Value;
            // A fresh changeable value starting at None is made per invocation, so each run of
            // this function starts with no file picked.
            var file = new ChangeableValue<FSharpOption<IBrowserFile>>((FSharpOption<IBrowserFile>)null);
            return Task.FromResult(new NodeRenderFragment(
                new UploadDialogBuilder(ToolNumber, onClose, onUploaded, hook, toolApi, snack, i18n, file).Invoke));
        }
    }

    /// <summary>
    /// Renders a DIComponent over hook, share store, tool API and snackbar, with DialogRenderFunc
    /// as its RenderFn.
    /// </summary>
    internal sealed class UploadDIComponentBuilder
    {
        public int ToolNumber;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

        public UploadDIComponentBuilder(int toolNumber, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<string, Unit>> onUploaded)
        {
            ToolNumber = toolNumber;
            this.onClose = onClose;
            this.onUploaded = onUploaded;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>>>(index);
            // A new GUID key on each call: Blazor's diff matches keyed components by key, so a key
            // that never repeats makes each render replace the component and its state with a new
            // instance.
            var keyAttr = new AttrRenderFragment(new KeySetter("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
            // KeySetter takes no number, so RenderFn lands at index + 1, IsStatic at index + 2,
            // and index + 3 is returned.
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)new DialogRenderFunc(ToolNumber, onClose, onUploaded));
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// Same as KeySetter: sets the diff key and returns index unchanged.
    /// </summary>
    internal sealed class KeyedDIKey
    {
        public string Key;

        public KeyedDIKey(string key)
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
    /// Attribute fragment for a button's size, variant and disabled state, using index to index + 3
    /// and returning index + 4.
    /// </summary>
    internal sealed class SizeVariantBuilder
    {
        public Size Size;
        public Variant Variant;
        public bool Disabled;

        public SizeVariantBuilder(Size size, Variant variant, bool disabled)
        {
            Size = size;
            Variant = variant;
            Disabled = disabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Size", (object)Size);
            builder.AddAttribute(index + 1, "Variant", (object)Variant);
            builder.AddAttribute(index + 2, "Size", (object)Size);
            builder.AddAttribute(index + 3, "Disabled", Disabled);
            return index + 4;
        }
    }

    /// <summary>
    /// Adapter handed to the dialog as Some, so the dialog always gets a callback; it forwards the
    /// string to onUploaded when one is present.
    /// </summary>
    internal sealed class UploadedCallback : FSharpFunc<string, Unit>
    {
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

        internal UploadedCallback(FSharpOption<FSharpFunc<string, Unit>> onUploaded)
        {
            this.onUploaded = onUploaded;
        }

        public override Unit Invoke(string shape)
        {
            // A None option is null at runtime, so with no callback the call does nothing and
            // returns unit as null.
            if (onUploaded == null)
            {
                return null;
            }
            return onUploaded.Value.Invoke(shape);
        }
    }

    /// <summary>
    /// Dialog body factory for ShowFunDialog: it calls ToolShapeUploader.Dialog with the tool
    /// number, the Close function from the dialog props, and the wrapped upload callback.
    /// </summary>
    internal sealed class UploadDialogFactory : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
        public int toolNr;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

        internal UploadDialogFactory(int toolNr, FSharpOption<FSharpFunc<string, Unit>> onUploaded)
        {
            this.toolNr = toolNr;
            this.onUploaded = onUploaded;
        }

        public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
        {
            return ToolShapeUploader.Dialog(toolNr, ctx.Close,
                FSharpOption<FSharpFunc<string, Unit>>.Some(new UploadedCallback(onUploaded)));
        }
    }

    /// <summary>
    /// Click handler that opens the upload dialog through the dialog service.
    /// </summary>
    internal sealed class OpenDialogClickHandler
    {
        public int toolNr;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public IDialogService dialog;

        public OpenDialogClickHandler(int toolNr, FSharpOption<FSharpFunc<string, Unit>> onUploaded, IDialogService dialog)
        {
            this.toolNr = toolNr;
            this.onUploaded = onUploaded;
            this.dialog = dialog;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Escape closes the dialog, and the width is capped at Large while the dialog
            // stretches to that cap.
            var options = new DialogOptions
            {
                CloseOnEscapeKey = true,
                MaxWidth = MaxWidth.Large,
                FullWidth = true
            };
            Dialogs.ShowFunDialog(dialog, options, new UploadDialogFactory(toolNr, onUploaded));
        }
    }

    /// <summary>
    /// Runs the wrapped attributes, then adds the open-dialog OnClick at the number they return,
    /// returning one past it.
    /// </summary>
    internal sealed class OpenDialogButtonBuilder
    {
        public int toolNr;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public IDialogService dialog;
        public AttrRenderFragment render;

        public OpenDialogButtonBuilder(int toolNr, FSharpOption<FSharpFunc<string, Unit>> onUploaded, IDialogService dialog, AttrRenderFragment render)
        {
            this.toolNr = toolNr;
            this.onUploaded = onUploaded;
            this.dialog = dialog;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute<MouseEventArgs>(next, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenDialogClickHandler(toolNr, onUploaded, dialog).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Opens a MudIconButton, lets the shared attributes number from index + 1, sets Icon after
    /// them, and returns one past Icon.
    /// </summary>
    internal sealed class IconButtonBuilder
    {
        public string Icon;
        public AttrRenderFragment sharedBtnAttrs;

        public IconButtonBuilder(string icon, AttrRenderFragment sharedBtnAttrs)
        {
            Icon = icon;
            this.sharedBtnAttrs = sharedBtnAttrs;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            int next = sharedBtnAttrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Icon", (object)Icon);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Attribute fragment: runs the shared attributes from index, then sets StartIcon at the number
    /// they return.
    /// </summary>
    internal sealed class StartIconBuilder
    {
        public string StartIcon;
        public AttrRenderFragment sharedBtnAttrs;

        public StartIconBuilder(string startIcon, AttrRenderFragment sharedBtnAttrs)
        {
            StartIcon = startIcon;
            this.sharedBtnAttrs = sharedBtnAttrs;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = sharedBtnAttrs.Invoke(comp, builder, index);
            builder.AddAttribute(next, "StartIcon", (object)StartIcon);
            return next + 1;
        }
    }

    /// <summary>
    /// Same as PassThroughRender: adds nothing and returns index.
    /// </summary>
    internal static class PassThroughRender2
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    /// <summary>
    /// Bridges text content into MudButton's ChildContent, starting at 0 in the button's builder.
    /// </summary>
    internal sealed class TextFragmentInvoker
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public TextFragmentInvoker(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Opens a MudButton, lets attrs number from index + 1, puts ChildContent after them, and
    /// returns one past it.
    /// </summary>
    internal sealed class ButtonChildBuilder
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ButtonChildBuilder(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new TextFragmentInvoker(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class DIRenderFactory : FSharpFunc<Tuple<IDialogService, IShareStore>, Task<NodeRenderFragment>>
    {
        /// <summary>
        /// Values carried into the rendered button; the four options may each be None, which is
        /// null at runtime.
        /// </summary>
        public int toolNr;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public FSharpOption<Unit> label;
        public FSharpOption<string> icon;
        public FSharpOption<Size> size;
        public FSharpOption<Variant> variant;

        internal DIRenderFactory(int toolNr, FSharpOption<FSharpFunc<string, Unit>> onUploaded, FSharpOption<Unit> label, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Variant> variant)
        {
            this.toolNr = toolNr;
            this.onUploaded = onUploaded;
            this.label = label;
            this.icon = icon;
            this.size = size;
            this.variant = variant;
        }
    }

    /// <summary>
    /// Renders a DIComponent over the dialog service and share store, with a fresh GUID key and
    /// DIRenderFactory holding the captured settings as its RenderFn.
    /// </summary>
    internal sealed class DIDialogBuilder
    {
        public int toolNr;
        public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
        public FSharpOption<Unit> label;
        public FSharpOption<string> icon;
        public FSharpOption<Size> size;
        public FSharpOption<Variant> variant;

        public DIDialogBuilder(int toolNr, FSharpOption<FSharpFunc<string, Unit>> onUploaded, FSharpOption<Unit> label, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Variant> variant)
        {
            this.toolNr = toolNr;
            this.onUploaded = onUploaded;
            this.label = label;
            this.icon = icon;
            this.size = size;
            this.variant = variant;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IDialogService, IShareStore>>>(index);
            var keyAttr = new AttrRenderFragment(new KeyedDIKey("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
            // KeyedDIKey takes no number, so RenderFn lands at index + 1, IsStatic at index + 2,
            // and index + 3 is returned.
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)new DIRenderFactory(toolNr, onUploaded, label, icon, size, variant));
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
