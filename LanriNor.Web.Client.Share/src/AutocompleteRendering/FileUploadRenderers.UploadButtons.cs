/*
 * Builds a file upload control: a MudFileUpload whose activator is a MudButton with a caption or,
 * when no label is given, a MudIconButton, each rendered as a label element whose for attribute
 * points at an id. DIComponentFragment hosts a DIComponent whose RenderFn, FileUploadFactory,
 * receives IDialogService, fills in defaults and returns FileUploadButtonArgs as the fragment.
 * Attributes come from chains of small fragments: each calls its inner fragment, adds one
 * attribute at the number returned and returns one more, so the outermost link writes last. A file
 * change runs through FilesChangedFragment into FileUploadArgs, which reads and uploads the file.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using FSharpOperators = Microsoft.FSharp.Core.Operators;

namespace AutocompleteRendering;

internal static partial class FileUploadRenderers
{
    /// <summary>
    /// This is the default icon markup for both button forms, used whenever startIcon is None. It
    /// goes in as StartIcon on the MudButton or as Icon on the MudIconButton.
    /// </summary>
    private const string UploadIconSvg = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M5,10h4v6h6v-6h4l-7-7L5,10z\"/></g>";

    internal static class IdentityAttrFragmentD
    {
        /// <summary>
        /// A no-op attribute fragment that leaves numbering unchanged.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    /// <summary>
    /// Writes nothing itself. It calls the wrapped fragment with the same number and returns that
    /// result, so inserting it into a chain changes no numbering.
    /// </summary>
    internal sealed class AttrFragmentPassthroughA
    {
        public AttrRenderFragment render1;

        public AttrFragmentPassthroughA(AttrRenderFragment render1)
        {
            this.render1 = render1;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render1.Invoke(comp, builder, index);
        }
    }

    internal sealed class AcceptAttrFragment
    {
        public string Accept;
        public AttrRenderFragment render;

        public AcceptAttrFragment(string accept, AttrRenderFragment render)
        {
            Accept = accept;
            this.render = render;
        }

        /// <summary>
        /// Forwards the Accept filter, which limits which files the picker offers, after the inner
        /// attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Accept", Accept);
            return next + 1;
        }
    }

    internal sealed class DisabledAttrFragment
    {
        public bool isDisabled;
        public AttrRenderFragment render;

        public DisabledAttrFragment(bool isDisabled, AttrRenderFragment render)
        {
            this.isDisabled = isDisabled;
            this.render = render;
        }

        /// <summary>
        /// Adds Disabled after the inner attributes, at the number they returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Disabled", isDisabled);
            return next + 1;
        }
    }

    internal sealed class IgnoreExceptionHandler : FSharpFunc<Exception, Unit>
    {
        internal IgnoreExceptionHandler()
        {
        }

        /// <summary>
        /// Swallows the exception and returns unit, so nothing reaches the caller or the UI.
        /// </summary>
        public override Unit Invoke(Exception exception)
        {
            return null;
        }

        internal static readonly IgnoreExceptionHandler Instance = new IgnoreExceptionHandler();
    }

    internal sealed partial class FileUploadArgs
    {
        /// <summary>
        /// upload takes the read file and reports Ok or an Error message. An Error opens the upload
        /// dialog carrying that message.
        /// </summary>
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<FSharpFunc<Exception, Unit>> onError;
        public FSharpOption<string> confirmBtnLabel;
        public IDialogService dialog;
        /// <summary>
        /// When preview is true, every picked file goes to the dialog instead of being uploaded
        /// straight away.
        /// </summary>
        public bool preview;
        /// <summary>
        /// This value is already in bytes, because FileUploadFactory scales the option before it
        /// reaches this class. It is the limit passed to OpenReadStream.
        /// </summary>
        public long maxSize;

        public FileUploadArgs(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<FSharpFunc<Exception, Unit>> onError, FSharpOption<string> confirmBtnLabel, IDialogService dialog, bool preview, long maxSize)
        {
            this.upload = upload;
            this.onError = onError;
            this.confirmBtnLabel = confirmBtnLabel;
            this.dialog = dialog;
            this.preview = preview;
            this.maxSize = maxSize;
        }
    }

    /// <summary>
    /// Carries the same options as FileUploadArgs, plus render, which writes the container
    /// attributes before FilesChanged.
    /// </summary>
    internal sealed class FilesChangedFragment
    {
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<FSharpFunc<Exception, Unit>> onError;
        public FSharpOption<string> confirmBtnLabel;
        public IDialogService dialog;
        public bool preview;
        public long maxSize;
        /// <summary>
        /// Holds either the caller's containerStyle or IdentityAttrFragmentA, as chosen in
        /// FileUploadButtonArgs.Invoke.
        /// </summary>
        public AttrRenderFragment render;

        public FilesChangedFragment(FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<FSharpFunc<Exception, Unit>> onError, FSharpOption<string> confirmBtnLabel, IDialogService dialog, bool preview, long maxSize, AttrRenderFragment render)
        {
            this.upload = upload;
            this.onError = onError;
            this.confirmBtnLabel = confirmBtnLabel;
            this.dialog = dialog;
            this.preview = preview;
            this.maxSize = maxSize;
            this.render = render;
        }

        /// <summary>
        /// Registers the FilesChanged callback after the inner attributes. The callback takes one
        /// IBrowserFile, so this input handles a single file per change. The upload options are
        /// copied into FileUploadArgs when the fragment renders.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // A new FileUploadArgs and callback are made on every render from the current fields,
            // so later option changes take effect on the next render. comp is the receiver Blazor
            // notifies once the handler runs.
            builder.AddAttribute<IBrowserFile>(next, "FilesChanged", EventCallback.Factory.Create<IBrowserFile>(comp, new Func<IBrowserFile, Task>(new FileUploadArgs(upload, onError, confirmBtnLabel, dialog, preview, maxSize).Invoke)));
            return next + 1;
        }
    }

    internal sealed class ForAttrFragment
    {
        /// <summary>
        /// This is the ctx string given to LabelFragmentBuilder.Invoke, which FileUploadButtonArgs
        /// fills with its Text.
        /// </summary>
        public string forId;

        public ForAttrFragment(string forId)
        {
            this.forId = forId;
        }

        /// <summary>
        /// Writes the HTML for attribute. A label tied by id to the file input opens the file
        /// picker when clicked, which is what makes a plain button act as the picker.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // As the first link of the labelled chain, it writes one frame at the number the chain
            // started with.
            builder.AddAttribute(index, "for", forId);
            return index + 1;
        }
    }

    /// <summary>
    /// The same forwarder as AttrFragmentPassthroughA, placed between the for attribute and HtmlTag
    /// in the labelled chain.
    /// </summary>
    internal sealed class AttrFragmentPassthroughB
    {
        public AttrRenderFragment render1;

        public AttrFragmentPassthroughB(AttrRenderFragment render1)
        {
            this.render1 = render1;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render1.Invoke(comp, builder, index);
        }
    }

    internal sealed class LabelTagFragment
    {
        public AttrRenderFragment render;

        public LabelTagFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Makes MudButton render as a label element so that the for attribute set earlier takes
        /// effect.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // HtmlTag is written after for, so it takes the number one above the for attribute.
            builder.AddAttribute(next, "HtmlTag", "label");
            return next + 1;
        }
    }

    /// <summary>
    /// Inner attributes come first, then Size at the number they returned. In the labelled chain
    /// starting from 1, for takes 1 and HtmlTag takes 2, so Size lands on 3 and 4 is returned.
    /// </summary>
    internal sealed class SizeAttrFragment
    {
        public AttrRenderFragment render;
        public MudBlazor.Size Size;

        public SizeAttrFragment(AttrRenderFragment render, MudBlazor.Size size)
        {
            this.render = render;
            Size = size;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Size", Size);
            return next + 1;
        }
    }

    /// <summary>
    /// Sets StartIcon, the icon beside the caption. In the labelled chain it wraps the Size link.
    /// </summary>
    internal sealed class StartIconFragment
    {
        public AttrRenderFragment render;
        public string StartIcon;

        public StartIconFragment(AttrRenderFragment render, string startIcon)
        {
            this.render = render;
            StartIcon = startIcon;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "StartIcon", StartIcon);
            return next + 1;
        }
    }

    /// <summary>
    /// Only the labelled chain uses this link. It wraps StartIcon and is wrapped by Variant.
    /// </summary>
    internal sealed class FullWidthFragment
    {
        public AttrRenderFragment render;
        public bool FullWidth;

        public FullWidthFragment(AttrRenderFragment render, bool fullWidth)
        {
            this.render = render;
            FullWidth = fullWidth;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "FullWidth", FullWidth);
            return next + 1;
        }
    }

    /// <summary>
    /// Sets Variant for the labelled MudButton. DisabledFragment wraps it as the last link.
    /// </summary>
    internal sealed class VariantFragment
    {
        public AttrRenderFragment render;
        public MudBlazor.Variant Variant;

        public VariantFragment(AttrRenderFragment render, MudBlazor.Variant variant)
        {
            this.render = render;
            Variant = variant;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", Variant);
            return next + 1;
        }
    }

    /// <summary>
    /// The outermost link of the labelled chain, so Disabled gets the highest attribute number,
    /// just before ChildContent.
    /// </summary>
    internal sealed class DisabledFragment
    {
        public bool isDisabled;
        public AttrRenderFragment render;

        public DisabledFragment(bool isDisabled, AttrRenderFragment render)
        {
            this.isDisabled = isDisabled;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Disabled", isDisabled);
            return next + 1;
        }
    }

    internal sealed class LabelContentFragment
    {
        public string label;

        public LabelContentFragment(string label)
        {
            this.label = label;
        }

        /// <summary>
        /// Adds the button caption as plain text.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, label);
            return index + 1;
        }
    }

    /// <summary>
    /// Turns a NodeRenderFragment into the delegate ChildContent needs. Numbering restarts at 0
    /// inside the child fragment, the final number is dropped, and the stored comp stays the
    /// receiver for the content.
    /// </summary>
    internal sealed class ComponentRenderer4
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentRenderer4(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class ButtonWithChildFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ButtonWithChildFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Builds the labelled upload button. Attributes start at index + 1, then ChildContent
        /// holds the caption in its own fragment.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            // Example from index 0: the seven labelled attributes take 1 to 7, so attrs returns 8.
            // ChildContent takes 8, the component closes, and 9 is returned.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRenderer4(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Works the same as ForAttrFragment and opens the icon button chain.
    /// </summary>
    internal sealed class ForAttrFragmentB
    {
        public string forId;

        public ForAttrFragmentB(string forId)
        {
            this.forId = forId;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "for", forId);
            return index + 1;
        }
    }

    /// <summary>
    /// Forwards the for link to LabelTagFragmentB without using a number.
    /// </summary>
    internal sealed class AttrFragmentPassthroughC
    {
        public AttrRenderFragment render1;

        public AttrFragmentPassthroughC(AttrRenderFragment render1)
        {
            this.render1 = render1;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render1.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Makes MudIconButton render as a label element, the same way LabelTagFragment does for
    /// MudButton.
    /// </summary>
    internal sealed class LabelTagFragmentB
    {
        public AttrRenderFragment render;

        public LabelTagFragmentB(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "HtmlTag", "label");
            return next + 1;
        }
    }

    /// <summary>
    /// The Size link of the icon chain, which follows HtmlTag.
    /// </summary>
    internal sealed class SizeFragmentB
    {
        public AttrRenderFragment render;
        public MudBlazor.Size Size;

        public SizeFragmentB(AttrRenderFragment render, MudBlazor.Size size)
        {
            this.render = render;
            Size = size;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Size", Size);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes Icon where the MudButton chain writes StartIcon. The icon button has no caption, so
    /// this icon is all it shows.
    /// </summary>
    internal sealed class IconFragment
    {
        public AttrRenderFragment render;
        public string Icon;

        public IconFragment(AttrRenderFragment render, string icon)
        {
            this.render = render;
            Icon = icon;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Icon", Icon);
            return next + 1;
        }
    }

    /// <summary>
    /// The last link of the icon chain; IconButtonFragment.Invoke then adds Disabled directly.
    /// </summary>
    internal sealed class VariantFragmentB
    {
        public AttrRenderFragment render;
        public MudBlazor.Variant Variant;

        public VariantFragmentB(AttrRenderFragment render, MudBlazor.Variant variant)
        {
            this.render = render;
            Variant = variant;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", Variant);
            return next + 1;
        }
    }

    internal sealed class IconButtonFragment
    {
        public FSharpOption<string> startIcon;
        public FSharpOption<MudBlazor.Size> Size;
        public FSharpOption<MudBlazor.Variant> variant;
        public bool isDisabled;
        public string ctx;

        public IconButtonFragment(FSharpOption<string> startIcon, FSharpOption<MudBlazor.Size> size, FSharpOption<MudBlazor.Variant> variant, bool isDisabled, string ctx)
        {
            this.startIcon = startIcon;
            Size = size;
            this.variant = variant;
            this.isDisabled = isDisabled;
            this.ctx = ctx;
        }

        /// <summary>
        /// Builds the icon-only variant, used when no label is given. The chain writes for,
        /// HtmlTag, Size, Icon and Variant in that order, then Disabled last at the returned
        /// number. No FullWidth is written. The defaults are Small size, the upload icon and the
        /// Text variant.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            // The chain is built inside out: each new link wraps the one before. The outermost
            // link, Variant, therefore runs the others first and writes last.
            var forAttr = new AttrRenderFragment(new ForAttrFragmentB(ctx).Invoke);
            var passthrough = new AttrRenderFragment(new AttrFragmentPassthroughC(forAttr).Invoke);
            var labelTag = new AttrRenderFragment(new LabelTagFragmentB(passthrough).Invoke);
            var sized = new AttrRenderFragment(new SizeFragmentB(labelTag, FSharpOperators.DefaultArg<MudBlazor.Size>(Size, MudBlazor.Size.Small)).Invoke);
            var icon = new AttrRenderFragment(new IconFragment(sized, FSharpOperators.DefaultArg<string>(startIcon, UploadIconSvg)).Invoke);
            var attrs = new AttrRenderFragment(new VariantFragmentB(icon, FSharpOperators.DefaultArg<MudBlazor.Variant>(variant, MudBlazor.Variant.Text)).Invoke);
            // From index 0: for takes 1, HtmlTag 2, Size 3, Icon 4 and Variant 5, so next is 6.
            // Disabled takes 6 and 7 is returned.
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Disabled", isDisabled);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class RenderFragmentInvoker
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public RenderFragmentInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// Renders the chosen button with sequence numbers from 0, with the component (or null) as
        /// callback receiver.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            // The number the button returns is discarded, since a RenderFragment returns nothing.
            render.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class LabelFragmentBuilder
    {
        public FSharpOption<string> label;
        public FSharpOption<string> startIcon;
        public FSharpOption<MudBlazor.Size> Size;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<MudBlazor.Variant> variant;
        public bool isDisabled;
        public FSharpOption<IComponent> comp;

        public LabelFragmentBuilder(FSharpOption<string> label, FSharpOption<string> startIcon, FSharpOption<MudBlazor.Size> size, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, bool isDisabled, FSharpOption<IComponent> comp)
        {
            this.label = label;
            this.startIcon = startIcon;
            Size = size;
            this.fullwidth = fullwidth;
            this.variant = variant;
            this.isDisabled = isDisabled;
            this.comp = comp;
        }

        /// <summary>
        /// Picks the button form from the label. A None option is null in F#, so no label gives the
        /// icon button, while a label, even an empty string, gives a MudButton showing that text.
        /// Both forms point for at the given input id; MudBlazor 7 opens the picker on a click in its
        /// ActivatorContent.
        /// </summary>
        internal RenderFragment Invoke(string ctx)
        {
            NodeRenderFragment content;
            if (label == null)
            {
                // The icon form receives ctx directly and has no caption and no FullWidth link.
                content = new NodeRenderFragment(new IconButtonFragment(startIcon, Size, variant, isDisabled, ctx).Invoke);
            }
            else
            {
                // The labelled chain is built inside out, as in IconButtonFragment, with FullWidth
                // and Disabled as extra links.
                var forAttr = new AttrRenderFragment(new ForAttrFragment(ctx).Invoke);
                var passthrough = new AttrRenderFragment(new AttrFragmentPassthroughB(forAttr).Invoke);
                var labelTag = new AttrRenderFragment(new LabelTagFragment(passthrough).Invoke);
                // Default values are Small size, the upload icon, FullWidth false and the Text
                // variant, each used only when its option is None.
                var sized = new AttrRenderFragment(new SizeAttrFragment(labelTag, FSharpOperators.DefaultArg<MudBlazor.Size>(Size, MudBlazor.Size.Small)).Invoke);
                var icon = new AttrRenderFragment(new StartIconFragment(sized, FSharpOperators.DefaultArg<string>(startIcon, UploadIconSvg)).Invoke);
                var fullWidth = new AttrRenderFragment(new FullWidthFragment(icon, FSharpOperators.DefaultArg<bool>(fullwidth, false)).Invoke);
                var variantAttr = new AttrRenderFragment(new VariantFragment(fullWidth, FSharpOperators.DefaultArg<MudBlazor.Variant>(variant, MudBlazor.Variant.Text)).Invoke);
                var attrs = new AttrRenderFragment(new DisabledFragment(isDisabled, variantAttr).Invoke);
                var text = new NodeRenderFragment(new LabelContentFragment(label.Value).Invoke);
                // The labelled form is a MudButton whose attributes come from the chain and whose
                // ChildContent is the caption.
                content = new NodeRenderFragment(new ButtonWithChildFragment(attrs, text).Invoke);
            }
            // Wraps the component, which may be null, back into Some, so the invoker always passes
            // comp or null.
            var owner = FSharpOption<IComponent>.Some(FSharpOperators.DefaultArg<IComponent>(comp, null));
            // A new chain and delegate are built on each call, which happens every time
            // FileUploadButtonArgs renders.
            return new RenderFragment(new RenderFragmentInvoker(content, owner).Invoke);
        }
    }

    internal sealed partial class FileUploadButtonArgs
    {
        /// <summary>
        /// Used as the id for the activator's for attribute, not as the caption; the caption comes
        /// from label.
        /// </summary>
        public string Text;
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<string> label;
        public FSharpOption<string> startIcon;
        public FSharpOption<MudBlazor.Size> Size;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<MudBlazor.Variant> variant;
        public FSharpOption<FSharpFunc<Exception, Unit>> onError;
        public FSharpOption<string> confirmBtnLabel;
        /// <summary>
        /// These attributes are written on the MudFileUpload before FilesChanged; None writes none.
        /// </summary>
        public FSharpOption<AttrRenderFragment> containerStyle;
        public IDialogService dialog;
        /// <summary>
        /// Already resolved from its option. It is written both on the MudFileUpload and on the
        /// activator button.
        /// </summary>
        public bool isDisabled;
        public bool preview;
        /// <summary>
        /// In bytes, as scaled by FileUploadFactory.
        /// </summary>
        public long maxSize;

        public FileUploadButtonArgs(string text, FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<string> label, FSharpOption<string> startIcon, FSharpOption<MudBlazor.Size> size, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, FSharpOption<FSharpFunc<Exception, Unit>> onError, FSharpOption<string> confirmBtnLabel, FSharpOption<AttrRenderFragment> containerStyle, IDialogService dialog, bool isDisabled, bool preview, long maxSize)
        {
            Text = text;
            this.upload = upload;
            this.label = label;
            this.startIcon = startIcon;
            Size = size;
            this.fullwidth = fullwidth;
            this.variant = variant;
            this.onError = onError;
            this.confirmBtnLabel = confirmBtnLabel;
            this.containerStyle = containerStyle;
            this.dialog = dialog;
            this.isDisabled = isDisabled;
            this.preview = preview;
            this.maxSize = maxSize;
        }
    }

    /// <summary>
    /// The RenderFn handed to DIComponent. It keeps isDisabled, maxSize and preview as options
    /// until the dialog service arrives, then resolves them into FileUploadButtonArgs.
    /// </summary>
    internal sealed class FileUploadFactory : FSharpFunc<IDialogService, Task<NodeRenderFragment>>
    {
        public string Text;
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<string> label;
        public FSharpOption<string> startIcon;
        public FSharpOption<MudBlazor.Size> Size;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<MudBlazor.Variant> variant;
        public FSharpOption<FSharpFunc<Exception, Unit>> onError;
        public FSharpOption<bool> isDisabled;
        /// <summary>
        /// Not bytes yet: Invoke multiplies this by 1024 and by 15 before the read limit is
        /// applied.
        /// </summary>
        public FSharpOption<long> maxSize;
        public FSharpOption<bool> preview;
        public FSharpOption<string> confirmBtnLabel;
        public FSharpOption<AttrRenderFragment> containerStyle;

        internal FileUploadFactory(string text, FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<string> label, FSharpOption<string> startIcon, FSharpOption<MudBlazor.Size> size, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, FSharpOption<FSharpFunc<Exception, Unit>> onError, FSharpOption<bool> isDisabled, FSharpOption<long> maxSize, FSharpOption<bool> preview, FSharpOption<string> confirmBtnLabel, FSharpOption<AttrRenderFragment> containerStyle)
        {
            Text = text;
            this.upload = upload;
            this.label = label;
            this.startIcon = startIcon;
            Size = size;
            this.fullwidth = fullwidth;
            this.variant = variant;
            this.onError = onError;
            this.isDisabled = isDisabled;
            this.maxSize = maxSize;
            this.preview = preview;
            this.confirmBtnLabel = confirmBtnLabel;
            this.containerStyle = containerStyle;
        }

        /// <summary>
        /// Resolves the options once, when DIComponent supplies the dialog service. isDisabled and
        /// preview default to false.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(IDialogService dialog)
        {
            bool disabled = FSharpOperators.DefaultArg<bool>(isDisabled, false);
            bool showPreview = FSharpOperators.DefaultArg<bool>(preview, false);
            // maxSize is multiplied by 1024 and then by 15. The default of 1024 gives 1024 × 1024
            // × 15 = 15,728,640 bytes (15 MiB), and maxSize 2 gives 30,720. The product is a long,
            // so only inputs above about 6 × 10^14 leave its range.
            long maxBytes = FSharpOperators.DefaultArg<long>(maxSize, 1024L) * 1024L * 15L;
            // The result is already complete. Task.FromResult only meets the function's Task
            // return type, so nothing is awaited.
            return Task.FromResult(new NodeRenderFragment(new FileUploadButtonArgs(Text, upload, label, startIcon, Size, fullwidth, variant, onError, confirmBtnLabel, containerStyle, dialog, disabled, showPreview, maxBytes).Invoke));
        }
    }

    /// <summary>
    /// Serves as the entry fragment. It keeps every option as given and hands them to a fresh
    /// FileUploadFactory each time it renders.
    /// </summary>
    internal sealed class DIComponentFragment
    {
        public string Text;
        public FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload;
        public FSharpOption<string> label;
        public FSharpOption<string> startIcon;
        public FSharpOption<MudBlazor.Size> Size;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<MudBlazor.Variant> variant;
        public FSharpOption<FSharpFunc<Exception, Unit>> onError;
        public FSharpOption<bool> isDisabled;
        /// <summary>
        /// Holds the same unscaled maxSize that FileUploadFactory later multiplies into bytes.
        /// </summary>
        public FSharpOption<long> maxSize;
        public FSharpOption<bool> preview;
        public FSharpOption<string> confirmBtnLabel;
        public FSharpOption<AttrRenderFragment> containerStyle;

        public DIComponentFragment(string text, FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload, FSharpOption<string> label, FSharpOption<string> startIcon, FSharpOption<MudBlazor.Size> size, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, FSharpOption<FSharpFunc<Exception, Unit>> onError, FSharpOption<bool> isDisabled, FSharpOption<long> maxSize, FSharpOption<bool> preview, FSharpOption<string> confirmBtnLabel, FSharpOption<AttrRenderFragment> containerStyle)
        {
            Text = text;
            this.upload = upload;
            this.label = label;
            this.startIcon = startIcon;
            Size = size;
            this.fullwidth = fullwidth;
            this.variant = variant;
            this.onError = onError;
            this.isDisabled = isDisabled;
            this.maxSize = maxSize;
            this.preview = preview;
            this.confirmBtnLabel = confirmBtnLabel;
            this.containerStyle = containerStyle;
        }

        /// <summary>
        /// Hosts the button in a DIComponent that resolves IDialogService and then calls RenderFn.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IDialogService>>(index);
            // A new Guid on every render gives the DIComponent a new key each time. Blazor then
            // treats it as a different component and rebuilds it on every parent render instead of
            // keeping the old instance and its state.
            var key = new AttrRenderFragment(new KeyedFragment("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
            // The key consumes no sequence number, so next equals index + 1.
            int next = key.Invoke(comp, builder, index + 1);
            // Added as object, so the DIComponent parameter receives the factory itself: a
            // function from IDialogService to a task of fragment.
            builder.AddAttribute(next, "RenderFn", (object)new FileUploadFactory(Text, upload, label, startIcon, Size, fullwidth, variant, onError, isDisabled, maxSize, preview, confirmBtnLabel, containerStyle));
            // IsStatic is false, and two more numbers are used here, so the method returns next +
            // 2.
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
