/*
 * Builds the "Other" settings panel: two folder text fields and two switches bound to an adaptive
 * settings form, plus a home-page logo panel that uploads, previews and removes an image file on
 * disk. Every render piece is a small class whose Invoke takes the component, the render tree
 * builder and a starting sequence number, writes its frames and returns the next free number, so
 * pieces chain by feeding each result into the next. Attribute pieces nest: an outer piece first
 * invokes the inner one it wraps, then appends its own attribute. The logo panel keeps three
 * changeable values (data URL, error list, exists flag), created once per component instance and
 * shared by the loader, the clearer, the file input and the buttons. Logo state changes are
 * applied inside FSharp.Data.Adaptive transactions, and adaptive fragments re-render whenever the
 * form fields, the translator or the logo state change.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using static FSharp.Data.Adaptive.TransactionModule;
using static Fun.Blazor.DslAdaptive;
using I18n = Fun.Blazor.I18n.I18n;
using InputFile = Microsoft.AspNetCore.Components.Forms.InputFile;

namespace LanriNor.Server.Starter.UI;

public static partial class Other
{
    /// <summary>
    /// Refreshes the logo state from SYS.externalLogoFile when that file exists, and does nothing
    /// otherwise. The Unit parameter lets the method act as a callback. When no file is present,
    /// fileBase64 and fileExist keep whatever values they already have; on first load these are ""
    /// and false.
    /// </summary>
    internal static void LoadLogoIfExists(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist, Unit unitVar0)
    {
        if (File.Exists(SYS.externalLogoFile))
        {
            // Running the loader inside transact applies both value changes as a single batch, so
            // dependent adaptive fragments see the new data URL and the exists flag together
            // rather than one at a time.
            transact<Unit>(new LogoLoader(fileBase64, fileExist));
        }
    }

    /// <summary>
    /// Removes the logo file and then resets the shared logo state. When the delete throws, the
    /// clear step is skipped, so the preview and the exists flag stay as they were and only the
    /// message is logged.
    /// </summary>
    internal static void DeleteLogo(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist, Unit unitVar0)
    {
        try
        {
            // The file is deleted before the state is cleared, so the UI reports no logo only
            // after the delete has returned without an exception. If the file is already gone but
            // its folder exists, File.Delete does not throw and the state is still cleared.
            File.Delete(SYS.externalLogoFile);
            transact<Unit>(new LogoClearer(fileBase64, fileExist));
        }
        catch (Exception ex)
        {
            Exception exception = ex;
            // Only the message is logged, not the stack trace; the exception is not rethrown, so
            // the click handler that called this returns normally.
            Common.logError(exception.Message);
        }
    }

    /// <summary>
    /// Exposes the shared OtherFragment value so the settings panel can place the logo section
    /// between the folder fields and the switches.
    /// </summary>
    internal static NodeRenderFragment homePageLogo
    {
        get
        {
            return Other.OtherFragment;
        }
    }

    /// <summary>
    /// Turns an adaptive form field of the shape ((current folder, setter), errors) into a
    /// fragment. Because the field is bound rather than read once, any change to the value, the
    /// setter or the error list rebuilds the text field and its errors through FolderSettingMapper.
    /// </summary>
    internal static NodeRenderFragment BindLocalizedField(I18n i18n, string label, IAdaptiveValue<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>> f)
    {
        return adapt.Run(AValModule.bind<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, NodeRenderFragment>(new FolderSettingMapper(i18n, label), f));
    }

    /// <summary>
    /// Exposes the shared OtherBuilder value, typed as a builder for a DIComponent driven by an
    /// IComponentHook.
    /// </summary>
    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> DIComponentBuilder
    {
        get
        {
            return Other.OtherBuilder;
        }
    }

    /// <summary>
    /// Attribute piece that only sets the Blazor key on the component currently open in the
    /// builder.
    /// </summary>
    internal sealed class KeyAttributeWriter
    {
        public string Key;

        public KeyAttributeWriter(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            // SetKey uses no sequence number, so the index comes back unchanged and the next
            // attribute reuses it.
            return index;
        }
    }

    /// <summary>
    /// Transaction body that reads the logo file and publishes it as a data URL. It runs inside
    /// transact from LoadLogoIfExists.
    /// </summary>
    internal sealed class LogoLoader : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<bool> fileExist;

        internal LogoLoader(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.fileExist = fileExist;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            try
            {
                // The whole file is read into memory and Base64 encoded. For example, a 3-byte
                // file becomes 4 Base64 characters after the prefix. The flag is set only after
                // the read succeeds, so a failed read leaves fileExist unchanged.
                fileBase64.Value = "data:image/png;base64, " + Convert.ToBase64String(File.ReadAllBytes(SYS.externalLogoFile));
                fileExist.Value = true;
            }
            catch (Exception ex)
            {
                // Read or encode failures, for example a file removed between the existence check
                // and the read, are logged and swallowed; the previous state stays in place.
                Common.logExn(ex, "Load home page logo failed");
            }
            // null is how F# Unit is represented, so this is the normal return of a unit function.
            return null;
        }
    }

    /// <summary>
    /// Callback registered for the first after-render event. It forwards to LoadLogoIfExists with
    /// the captured state, so the disk read happens after the first render and not while the
    /// fragment is being built.
    /// </summary>
    internal sealed class LogoLoadHandler : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<bool> fileExist;

        internal LogoLoadHandler(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.fileExist = fileExist;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            LoadLogoIfExists(fileBase64, fileExist, unitVar0);
            return null;
        }
    }

    /// <summary>
    /// Transaction body that replaces the whole error list with NewErrors; it does not append.
    /// Passing an empty list clears all shown errors.
    /// </summary>
    internal sealed class ErrorsSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpList<string>> errors;
        public FSharpList<string> NewErrors;

        internal ErrorsSetter(ChangeableValue<FSharpList<string>> errors, FSharpList<string> newErrors)
        {
            this.errors = errors;
            NewErrors = newErrors;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            errors.Value = NewErrors;
            return null;
        }
    }

    /// <summary>
    /// Transaction body for a successful delete: it hides the remove button by setting fileExist to
    /// false and empties the data URL. Both writes land in the same transaction, so the order of
    /// the two lines is not visible to observers.
    /// </summary>
    internal sealed class LogoClearer : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<bool> fileExist;

        internal LogoClearer(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.fileExist = fileExist;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            fileExist.Value = false;
            fileBase64.Value = "";
            return null;
        }
    }

    /// <summary>
    /// Adapts the InputFile change event to ux, passing the shared logo state together with the
    /// event arguments.
    /// </summary>
    internal sealed class FileChangeHandler
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<FSharpList<string>> errors;
        public ChangeableValue<bool> fileExist;

        public FileChangeHandler(ChangeableValue<string> fileBase64, ChangeableValue<FSharpList<string>> errors, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.errors = errors;
            this.fileExist = fileExist;
        }

        internal void Invoke(InputFileChangeEventArgs args)
        {
            // The value ux returns is discarded, so the event handler returns as soon as the call
            // returns; any later completion of that value is not awaited here.
            _ = ux(fileBase64, errors, fileExist, args);
        }
    }

    /// <summary>
    /// Writes a hidden InputFile component that accepts several files. It has no visible control of
    /// its own and is opened through the label button that targets its id.
    /// </summary>
    internal sealed class FileInputRenderer
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<FSharpList<string>> errors;
        public ChangeableValue<bool> fileExist;

        public FileInputRenderer(ChangeableValue<string> fileBase64, ChangeableValue<FSharpList<string>> errors, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.errors = errors;
            this.fileExist = fileExist;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<InputFile>(index);
            // Sequence numbers run from index to index+4 for the component and its four
            // attributes, so the method returns index+5.
            builder.AddAttribute(index + 1, "hidden", true);
            builder.AddAttribute(index + 2, "multiple", true);
            // The id "fileInput" must match the "for" attribute written by AddFileLabelRenderer;
            // if either string changes alone, clicking the add button no longer opens the file
            // picker.
            builder.AddAttribute(index + 3, "id", "fileInput");
            // The callback is created against comp, so the owning component is the event target
            // when a file is chosen; a new FileChangeHandler is built on each render.
            builder.AddAttribute(index + 4, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(comp, new Action<InputFileChangeEventArgs>(new FileChangeHandler(fileBase64, errors, fileExist).Invoke)));
            builder.CloseComponent();
            return index + 5;
        }
    }

    /// <summary>
    /// Innermost attribute piece of the logo image: a bottom margin, no object fit, centered
    /// position and the given height. It uses four sequence numbers and returns index+4.
    /// </summary>
    internal sealed class ImageStyleRenderer
    {
        public int? Height;

        public ImageStyleRenderer(int? height)
        {
            Height = height;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", "margin-bottom: 10px; ");
            builder.AddAttribute(index + 1, "ObjectFit", ObjectFit.None);
            builder.AddAttribute(index + 2, "ObjectPosition", ObjectPosition.Center);
            builder.AddAttribute(index + 3, "Height", Height);
            return index + 4;
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends Width after it, at the sequence number that piece
    /// returned.
    /// </summary>
    internal sealed class ImageWidthRenderer
    {
        public AttrRenderFragment render;
        public int? Width;

        public ImageWidthRenderer(AttrRenderFragment render, int? width)
        {
            this.render = render;
            Width = width;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Width", Width);
            return next + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends ObjectFit Contain after it. This writes ObjectFit
    /// a second time, after the None written by ImageStyleRenderer.
    /// </summary>
    internal sealed class ImageFitRenderer
    {
        public AttrRenderFragment render;

        public ImageFitRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ObjectFit", ObjectFit.Contain);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the logo as a MudImage with an 80 by 80 size and the given data URL as its source.
    /// </summary>
    internal sealed class LogoImageRenderer
    {
        public string fileBase64;

        public LogoImageRenderer(string fileBase64)
        {
            this.fileBase64 = fileBase64;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudImage>(index);
            // The three pieces nest inside out (style inside width inside fit), so invoking the
            // outer one writes the style attributes first, then Width, then the fit.
            AttrRenderFragment style = new AttrRenderFragment(new ImageStyleRenderer(80).Invoke);
            AttrRenderFragment width = new AttrRenderFragment(new ImageWidthRenderer(style, 80).Invoke);
            AttrRenderFragment attrs = new AttrRenderFragment(new ImageFitRenderer(width).Invoke);
            // Trace for a start index i: the image opens at i, the style attributes use i+1 to
            // i+4, Width takes i+5 and the fit takes i+6, so next is i+7. Src then takes i+7 and
            // the method returns i+8.
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Src", fileBase64);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes no frames and returns the index unchanged, so it can stand wherever a fragment is
    /// required but nothing should render.
    /// </summary>
    internal static class NoOpRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class LogoStringMapper : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Shared stateless instance; the panel binds it to fileBase64, so the logo area is rebuilt
        /// each time the data URL changes.
        /// </summary>
        internal static readonly LogoStringMapper Instance = new LogoStringMapper();

        internal LogoStringMapper()
        {
        }
    }

    /// <summary>
    /// Click handler for the remove button; it ignores the mouse arguments and runs DeleteLogo with
    /// the captured state.
    /// </summary>
    internal sealed class LogoRemoveHandler
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<bool> fileExist;

        public LogoRemoveHandler(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.fileExist = fileExist;
        }

        internal void Invoke(MouseEventArgs args)
        {
            DeleteLogo(fileBase64, fileExist, null);
        }
    }

    /// <summary>
    /// Attribute piece for the remove button: outlined variant, an inline SVG start icon, full
    /// width and a click handler that deletes the logo.
    /// </summary>
    internal sealed class RemoveButtonRenderer
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<bool> fileExist;

        public RemoveButtonRenderer(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.fileExist = fileExist;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The "remove" key, together with the "add" key on the upload button, lets Blazor tell
            // the two buttons apart when one replaces the other in the same place.
            builder.SetKey("remove");
            builder.AddAttribute(index, "Variant", Variant.Outlined);
            // StartIcon receives raw SVG path markup as a string instead of an icon name.
            builder.AddAttribute(index + 1, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 4h-3.5l-1-1h-5l-1 1H5v2h14zM6 7v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6zm8 7v4h-4v-4H8l4-4 4 4h-2z\"/>");
            builder.AddAttribute(index + 2, "FullWidth", true);
            builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new LogoRemoveHandler(fileBase64, fileExist).Invoke)));
            // Four attributes use index to index+3, so the next free number is index+4.
            return index + 4;
        }
    }

    /// <summary>
    /// Writes one text node with the given string and consumes one sequence number.
    /// </summary>
    internal sealed class ContentRenderer
    {
        public string Text;

        public ContentRenderer(string text)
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
    /// Adapts a NodeRenderFragment to the RenderFragment delegate that ChildContent expects,
    /// closing over the owning component.
    /// </summary>
    internal sealed class ButtonContentCapture
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ButtonContentCapture(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child content is rendered into its own builder, so its sequence numbers restart at 0
            // and do not depend on the parent's numbering. The returned index is not needed here.
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Opens a MudButton, lets the attribute piece write from index+1, then attaches content as
    /// ChildContent at the next free number and closes the button.
    /// </summary>
    internal sealed class ButtonRenderer
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ButtonRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ButtonContentCapture(content, comp).Invoke));
            builder.CloseComponent();
            // The result is one past the ChildContent number. For example, with index 10 and a
            // piece that writes four attributes, ChildContent takes 15 and 16 is returned.
            return next + 1;
        }
    }

    /// <summary>
    /// Attribute piece for the upload button. HtmlTag "label" makes MudButton render a label
    /// element, and "for" ties it to the hidden file input, so clicking the button opens the file
    /// picker through standard HTML label behaviour.
    /// </summary>
    internal static class AddFileLabelRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey("add");
            builder.AddAttribute(index, "for", "fileInput");
            builder.AddAttribute(index + 1, "HtmlTag", "label");
            builder.AddAttribute(index + 2, "Variant", Variant.Outlined);
            // StartIcon receives raw SVG path markup as a string, as on the remove button.
            builder.AddAttribute(index + 3, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96zM14 13v4h-4v-4H7l5-5 5 5h-3z\"/>");
            builder.AddAttribute(index + 4, "FullWidth", true);
            // Five attributes use index to index+4, so index+5 is returned.
            return index + 5;
        }
    }

    /// <summary>
    /// Writes one text node with the given string and returns index+1; it follows the same steps as
    /// ContentRenderer.
    /// </summary>
    internal sealed class PlainTextRenderer
    {
        public string Text;

        public PlainTextRenderer(string text)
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
    /// Wraps a node fragment as ChildContent, restarting its sequence numbers at 0, like
    /// ButtonContentCapture.
    /// </summary>
    internal sealed class AttributedButtonContentCapture
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public AttributedButtonContentCapture(NodeRenderFragment content, IComponent comp)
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
    /// Opens a MudButton with the given attributes and child content; it takes the same steps as
    /// ButtonRenderer.
    /// </summary>
    internal sealed class AttributedButtonRenderer
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AttributedButtonRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new AttributedButtonContentCapture(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class FileExistMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Captures the data URL, the exists flag and the translator, for use by the fragment
        /// chosen from the exists flag when the panel binds this mapper to fileExist.
        /// </summary>
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<bool> fileExist0;
        public I18n i18n;

        internal FileExistMapper(ChangeableValue<string> fileBase64, ChangeableValue<bool> fileExist0, I18n i18n)
        {
            this.fileBase64 = fileBase64;
            this.fileExist0 = fileExist0;
            this.i18n = i18n;
        }
    }

    /// <summary>
    /// Stateless mapper that wraps BasicControls.errorView of the current list in a constant. The
    /// reactivity comes from the bind on the errors value in LogoPanelRenderer, not from this
    /// mapper.
    /// </summary>
    internal sealed class ErrorViewMapper : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly ErrorViewMapper Instance = new ErrorViewMapper();

        internal ErrorViewMapper()
        {
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> errors)
        {
            return AValModule.constant<NodeRenderFragment>(BasicControls.errorView(errors));
        }
    }

    /// <summary>
    /// Lays out the logo section in a div with a top margin. In order it writes the hidden file
    /// input, a centered box holding the logo preview, the buttons chosen by fileExist and then the
    /// error list.
    /// </summary>
    internal sealed class LogoPanelRenderer
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<FSharpList<string>> errors;
        public ChangeableValue<bool> fileExist;
        public I18n i18n;

        public LogoPanelRenderer(ChangeableValue<string> fileBase64, ChangeableValue<FSharpList<string>> errors, ChangeableValue<bool> fileExist, I18n i18n)
        {
            this.fileBase64 = fileBase64;
            this.errors = errors;
            this.fileExist = fileExist;
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "margin-top: 20px; ");
            // Trace for a start index i: the outer div takes i and its style i+1. The file input
            // starts at i+2 and returns i+7, which becomes the inner div's number, with its class
            // at i+8 and the logo preview from i+9.
            NodeRenderFragment fileInput = new NodeRenderFragment(new FileInputRenderer(fileBase64, errors, fileExist).Invoke);
            int next = fileInput.Invoke(comp, builder, index + 2);
            builder.OpenElement(next, "div");
            // The preview is bound to fileBase64, so only this part re-renders when a logo is
            // loaded or cleared. It is built before the class attribute, but building it writes no
            // frames, so the attribute order is unchanged.
            NodeRenderFragment logo = adapt.Run(AValModule.bind<string, NodeRenderFragment>(LogoStringMapper.Instance, fileBase64));
            builder.AddAttribute(next + 1, "class", "d-flex justify-center");
            next = logo.Invoke(comp, builder, next + 2);
            builder.CloseElement();
            // The buttons are bound to fileExist alone; the data URL reaches them through the
            // captured state passed to FileExistMapper.
            NodeRenderFragment buttons = adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new FileExistMapper(fileBase64, fileExist, i18n), fileExist));
            next = buttons.Invoke(comp, builder, next);
            next = adapt.Run(AValModule.bind<FSharpList<string>, NodeRenderFragment>(ErrorViewMapper.Instance, errors)).Invoke(comp, builder, next);
            builder.CloseElement();
            // The returned number comes from the error view after both divs are closed; closing an
            // element uses no sequence number.
            return next;
        }
    }

    /// <summary>
    /// Builds the logo panel for the current translator. Because it is bound to the i18n value, a
    /// language change produces a new panel renderer that still shares the same three state values.
    /// </summary>
    internal sealed class LogoPanelFactory : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
    {
        public ChangeableValue<string> fileBase64;
        public ChangeableValue<FSharpList<string>> errors;
        public ChangeableValue<bool> fileExist;

        internal LogoPanelFactory(ChangeableValue<string> fileBase64, ChangeableValue<FSharpList<string>> errors, ChangeableValue<bool> fileExist)
        {
            this.fileBase64 = fileBase64;
            this.errors = errors;
            this.fileExist = fileExist;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new LogoPanelRenderer(fileBase64, errors, fileExist, i18n).Invoke));
        }
    }

    /// <summary>
    /// Render function given to the DI component. It creates the per-instance logo state, schedules
    /// loading of the logo from disk and returns the panel bound to the translator.
    /// </summary>
    internal sealed class PageComponentFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal static readonly PageComponentFactory Instance = new PageComponentFactory();

        internal PageComponentFactory()
        {
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // Each call creates new state, so every component instance starts with an empty data
            // URL, no errors and no logo, until the first-render load fills them in.
            ChangeableValue<string> fileBase64 = new ChangeableValue<string>("");
            ChangeableValue<FSharpList<string>> errors = new ChangeableValue<FSharpList<string>>(FSharpList<string>.Empty);
            ChangeableValue<bool> fileExist = new ChangeableValue<bool>(false);
            // Loading is deferred until after the first render. Until the handler runs and finds
            // the file, the panel shows the state for no logo.
            CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new LogoLoadHandler(fileBase64, fileExist));
            // The translator comes from the shared store reached through the hook, as an adaptive
            // value, so it can change while the panel is shown.
            IAdaptiveValue<I18n> i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook));
            // The fragment is ready synchronously, so it is wrapped in a completed task.
            return Task.FromResult(adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new LogoPanelFactory(fileBase64, errors, fileExist), i18n)));
        }
    }

    /// <summary>
    /// Opens a DIComponent whose render function is PageComponentFactory, which makes the
    /// hook-based logo panel a separate component with its own state.
    /// </summary>
    internal static class DIComponentRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // A fresh Guid is used on every call, so the key differs between renders and Blazor
            // treats the DIComponent as a new component each time this fragment renders, running
            // PageComponentFactory again with new state.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            AttrRenderFragment keyAttr = new AttrRenderFragment(new KeyAttributeWriter(key).Invoke);
            // The key writer returns index+1 unchanged, so RenderFn takes index+1, IsStatic takes
            // index+2 and the method returns index+3.
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)PageComponentFactory.Instance);
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// Attribute piece that writes the given, already translated text as Label and uses one
    /// sequence number.
    /// </summary>
    internal sealed class LabelAttributeRenderer
    {
        public string Label;

        public LabelAttributeRenderer(string label)
        {
            Label = label;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", Label);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends Value after it.
    /// </summary>
    internal sealed class ValueAttributeRenderer
    {
        public AttrRenderFragment render;
        public string Value;

        public ValueAttributeRenderer(AttrRenderFragment render, string value)
        {
            this.render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Converts the text field's string into the option the form setter expects.
    /// </summary>
    internal sealed class FolderChangeHandler
    {
        public FSharpFunc<FSharpOption<string>, Unit> setFolder;

        public FolderChangeHandler(FSharpFunc<FSharpOption<string>, Unit> setFolder)
        {
            this.setFolder = setFolder;
        }

        internal void Invoke(string value)
        {
            // Both null and "" map to None, which is represented as null. For example, clearing
            // the field with its clear button stores None, while "D:\\Reports" stores Some
            // "D:\\Reports". Whitespace-only text is not trimmed and is stored as Some.
            if (string.IsNullOrEmpty(value))
            {
                setFolder.Invoke(null);
                return;
            }
            setFolder.Invoke(FSharpOption<string>.Some(value));
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends a ValueChanged callback that sends edits through
    /// FolderChangeHandler to the form setter.
    /// </summary>
    internal sealed class ValueChangedRenderer
    {
        public FSharpFunc<FSharpOption<string>, Unit> setFolder;
        public AttrRenderFragment render;

        public ValueChangedRenderer(FSharpFunc<FSharpOption<string>, Unit> setFolder, AttrRenderFragment render)
        {
            this.setFolder = setFolder;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new FolderChangeHandler(setFolder).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Renders a clearable MudTextField for one optional folder setting, with the label key
    /// translated at render time.
    /// </summary>
    internal sealed class FolderTextFieldRenderer
    {
        public I18n i18n;
        public string label;
        public FSharpFunc<FSharpOption<string>, Unit> setFolder;
        public FSharpOption<string> folder;

        public FolderTextFieldRenderer(I18n i18n, string label, FSharpFunc<FSharpOption<string>, Unit> setFolder, FSharpOption<string> folder)
        {
            this.i18n = i18n;
            this.label = label;
            this.setFolder = setFolder;
            this.folder = folder;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTextField<string>>(index);
            // tran is called with no format arguments, so the key is translated as is.
            AttrRenderFragment labelAttr = new AttrRenderFragment(new LabelAttributeRenderer(i18n.tran(label, Array.Empty<object>())).Invoke);
            // None is shown as an empty field, which matches FolderChangeHandler turning an empty
            // field back into None.
            AttrRenderFragment valueAttr = new AttrRenderFragment(new ValueAttributeRenderer(labelAttr, Microsoft.FSharp.Core.Operators.DefaultArg<string>(folder, "")).Invoke);
            AttrRenderFragment attrs = new AttrRenderFragment(new ValueChangedRenderer(setFolder, valueAttr).Invoke);
            // Attribute order is Label, Value, ValueChanged, then Clearable. For a start index i
            // they take i+1 to i+4, and the method returns i+5.
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Clearable", true);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Runs two node fragments one after the other, feeding the first's returned number into the
    /// second as its start.
    /// </summary>
    internal sealed class SequenceRenderer
    {
        public NodeRenderFragment render1;
        public NodeRenderFragment render2;

        public SequenceRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Curried step that fixes the first fragment and, given a second one, returns their sequence.
    /// </summary>
    internal sealed class FragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        public NodeRenderFragment render1;

        internal FragmentComposer(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            return new NodeRenderFragment(new SequenceRenderer(render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Given the first fragment, maps the captured adaptive second fragment into their sequence, so
    /// a change to the source rebuilds only the pairing.
    /// </summary>
    internal sealed class FragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<NodeRenderFragment> ValueSource;

        internal FragmentMapper(IAdaptiveValue<NodeRenderFragment> valueSource)
        {
            ValueSource = valueSource;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new FragmentComposer(render1), ValueSource);
        }
    }

    /// <summary>
    /// Turns one form field into a text field followed by its error list.
    /// </summary>
    internal sealed class FolderSettingMapper : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;
        public string label;

        internal FolderSettingMapper(I18n i18n, string label)
        {
            this.i18n = i18n;
            this.label = label;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> field)
        {
            // The field is unpacked by position: Item1.Item1 is the current folder, Item1.Item2
            // its setter and Item2 the validation errors.
            FSharpFunc<FSharpOption<string>, Unit> setFolder = field.Item1.Item2;
            FSharpOption<string> folder = field.Item1.Item1;
            FSharpList<string> errors = field.Item2;
            IAdaptiveValue<NodeRenderFragment> textField = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FolderTextFieldRenderer(i18n, label, setFolder, folder).Invoke));
            IAdaptiveValue<NodeRenderFragment> errorView = AValModule.constant<NodeRenderFragment>(BasicControls.errorView(errors));
            // Both inputs are constants, so the bind and map only pair them; the result renders
            // the text field first and the errors directly below it. Updates come from the outer
            // bind in BindLocalizedField.
            return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new FragmentMapper(errorView), textField);
        }
    }

    /// <summary>
    /// Writes a 300px max width, Inline false and a full-width RootStyle, using three sequence
    /// numbers and returning index+3.
    /// </summary>
    internal static class MaxWidthRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", "max-width: 300px; ");
            builder.AddAttribute(index + 1, "Inline", false);
            builder.AddAttribute(index + 2, "RootStyle", "width: 100%");
            return index + 3;
        }
    }

    /// <summary>
    /// Wraps the given tooltip attribute piece and appends the tooltip's Text.
    /// </summary>
    internal sealed class TooltipTextRenderer
    {
        public AttrRenderFragment toolTipAttr;

        public TooltipTextRenderer(AttrRenderFragment toolTipAttr)
        {
            this.toolTipAttr = toolTipAttr;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = toolTipAttr.Invoke(comp, builder, index);
            // This text is a fixed English string and does not go through i18n, unlike the field
            // labels.
            builder.AddAttribute(next, "Text", "Full path of user reports dir. Use LanriNor desktop settings if this is not set.");
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to the tooltip's ChildContent, restarting its sequence numbers at 0.
    /// </summary>
    internal sealed class TooltipContentCapture
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public TooltipContentCapture(NodeRenderFragment content, IComponent comp)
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
    /// Opens a MudTooltip with the given attributes and wraps content as its child, so the tooltip
    /// appears around that content.
    /// </summary>
    internal sealed class TooltipRenderer
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public TooltipRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTooltip>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new TooltipContentCapture(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Attribute piece that writes the switch's checked state as Value.
    /// </summary>
    internal sealed class CheckedAttributeRenderer
    {
        public bool Checked;

        public CheckedAttributeRenderer(bool isChecked)
        {
            Checked = isChecked;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", Checked);
            return index + 1;
        }
    }

    /// <summary>
    /// Converts the switch's bool into Some value for the form setter. It never sends None, so once
    /// a user toggles the switch the setting always holds an explicit value.
    /// </summary>
    internal sealed class CheckedChangeHandler
    {
        public FSharpFunc<FSharpOption<bool>, Unit> setV;

        public CheckedChangeHandler(FSharpFunc<FSharpOption<bool>, Unit> setV)
        {
            this.setV = setV;
        }

        internal void Invoke(bool value)
        {
            setV.Invoke(FSharpOption<bool>.Some(value));
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends a ValueChanged callback that forwards toggles
    /// through CheckedChangeHandler.
    /// </summary>
    internal sealed class CheckedChangedRenderer
    {
        public FSharpFunc<FSharpOption<bool>, Unit> setV;
        public AttrRenderFragment render;

        public CheckedChangedRenderer(FSharpFunc<FSharpOption<bool>, Unit> setV, AttrRenderFragment render)
        {
            this.setV = setV;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new CheckedChangeHandler(setV).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends Color.Primary.
    /// </summary>
    internal sealed class ColorAttributeRenderer
    {
        public AttrRenderFragment render;

        public ColorAttributeRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", Color.Primary);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the switch for the WindowsLogin setting, with its label translated from a fixed key.
    /// </summary>
    internal sealed class WindowsLoginSwitchRenderer
    {
        public I18n i18n;
        public FSharpOption<bool> Value;
        public FSharpFunc<FSharpOption<bool>, Unit> setV;

        public WindowsLoginSwitchRenderer(I18n i18n, FSharpOption<bool> value, FSharpFunc<FSharpOption<bool>, Unit> setV)
        {
            this.i18n = i18n;
            Value = value;
            this.setV = setV;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSwitch<bool>>(index);
            // An unset value shows as on. For example, None renders checked, while Some false
            // renders unchecked.
            bool isChecked = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(Value, true);
            AttrRenderFragment checkedAttr = new AttrRenderFragment(new CheckedAttributeRenderer(isChecked).Invoke);
            AttrRenderFragment changedAttr = new AttrRenderFragment(new CheckedChangedRenderer(setV, checkedAttr).Invoke);
            AttrRenderFragment attrs = new AttrRenderFragment(new ColorAttributeRenderer(changedAttr).Invoke);
            string label = i18n.tran("Other.WindowsLogin", Array.Empty<object>());
            // Attribute order is Value, ValueChanged, Color, then Label. For a start index i they
            // take i+1 to i+4, and the method returns i+5.
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Label", label);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Turns the form field's (value, setter) pair into a constant switch fragment; the bind in
    /// SettingsPanelRenderer rebuilds it when the field changes.
    /// </summary>
    internal sealed class WindowsLoginSwitchMapper : FSharpFunc<Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;

        internal WindowsLoginSwitchMapper(I18n i18n)
        {
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>> field)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new WindowsLoginSwitchRenderer(i18n, field.Item1, field.Item2).Invoke));
        }
    }

    /// <summary>
    /// Attribute piece that writes the checked state as Value for the Duplo verification switch.
    /// </summary>
    internal sealed class CheckedValueRenderer
    {
        public bool Checked;

        public CheckedValueRenderer(bool isChecked)
        {
            Checked = isChecked;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", Checked);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps the toggled bool in Some for the setter, so this switch never writes None either.
    /// </summary>
    internal sealed class CheckedValueHandler
    {
        public FSharpFunc<FSharpOption<bool>, Unit> setV;

        public CheckedValueHandler(FSharpFunc<FSharpOption<bool>, Unit> setV)
        {
            this.setV = setV;
        }

        internal void Invoke(bool value)
        {
            setV.Invoke(FSharpOption<bool>.Some(value));
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends the ValueChanged callback built from
    /// CheckedValueHandler.
    /// </summary>
    internal sealed class CheckedValueChangedRenderer
    {
        public FSharpFunc<FSharpOption<bool>, Unit> setV;
        public AttrRenderFragment render;

        public CheckedValueChangedRenderer(FSharpFunc<FSharpOption<bool>, Unit> setV, AttrRenderFragment render)
        {
            this.setV = setV;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new CheckedValueHandler(setV).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute piece and appends Color.Primary.
    /// </summary>
    internal sealed class ColorValueRenderer
    {
        public AttrRenderFragment render;

        public ColorValueRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", Color.Primary);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the switch for DisableDuploTransferLocationVerification, with its label translated
    /// from a fixed key.
    /// </summary>
    internal sealed class DuploVerificationSwitchRenderer
    {
        public I18n i18n;
        public FSharpOption<bool> Value;
        public FSharpFunc<FSharpOption<bool>, Unit> setV;

        public DuploVerificationSwitchRenderer(I18n i18n, FSharpOption<bool> value, FSharpFunc<FSharpOption<bool>, Unit> setV)
        {
            this.i18n = i18n;
            Value = value;
            this.setV = setV;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSwitch<bool>>(index);
            // Unlike the WindowsLogin switch, an unset value shows as off: None renders unchecked,
            // so verification is shown as not disabled.
            bool isChecked = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(Value, false);
            AttrRenderFragment checkedAttr = new AttrRenderFragment(new CheckedValueRenderer(isChecked).Invoke);
            AttrRenderFragment changedAttr = new AttrRenderFragment(new CheckedValueChangedRenderer(setV, checkedAttr).Invoke);
            AttrRenderFragment attrs = new AttrRenderFragment(new ColorValueRenderer(changedAttr).Invoke);
            string label = i18n.tran("Other.DisableDuploTransferLocationVerification", Array.Empty<object>());
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Label", label);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Turns the (value, setter) pair into a constant Duplo switch fragment for the bind in
    /// SettingsPanelRenderer.
    /// </summary>
    internal sealed class DuploVerificationSwitchMapper : FSharpFunc<Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;

        internal DuploVerificationSwitchMapper(I18n i18n)
        {
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>> field)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DuploVerificationSwitchRenderer(i18n, field.Item1, field.Item2).Invoke));
        }
    }

    /// <summary>
    /// Lays out the whole settings section as a vertical flex column with an 8px gap, drawing each
    /// part in a fixed order from the settings form.
    /// </summary>
    internal sealed class SettingsPanelRenderer
    {
        public I18n i18n;
        public AdaptiveForm<Setting, string> settingsForm;
        public AttrRenderFragment toolTipAttr;

        public SettingsPanelRenderer(I18n i18n, AdaptiveForm<Setting, string> settingsForm, AttrRenderFragment toolTipAttr)
        {
            this.i18n = i18n;
            this.settingsForm = settingsForm;
            this.toolTipAttr = toolTipAttr;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "display: flex; flex-direction: column; gap: 8px; ");
            AttrRenderFragment tooltipAttrs = new AttrRenderFragment(new TooltipTextRenderer(toolTipAttr).Invoke);
            // UseFieldWithErrors supplies the ((value, setter), errors) shape that
            // BindLocalizedField expects, and the field's fragment becomes the tooltip's child
            // content.
            NodeRenderFragment reportsField = BindLocalizedField(i18n, "Other.UserReportsDir", settingsForm.UseFieldWithErrors<FSharpOption<string>>(x => x.UserReportsDirOverride));
            NodeRenderFragment reportsTooltip = new NodeRenderFragment(new TooltipRenderer(tooltipAttrs, reportsField).Invoke);
            int next = reportsTooltip.Invoke(comp, builder, index + 2);
            NodeRenderFragment dashboardsField = BindLocalizedField(i18n, "Other.UserDashboardsDir", settingsForm.UseFieldWithErrors<FSharpOption<string>>(x => x.UserDashboardsDir));
            next = dashboardsField.Invoke(comp, builder, next);
            // The logo section sits between the folder fields and the switches, and takes its
            // sequence numbers from where the dashboards field stopped.
            next = homePageLogo.Invoke(comp, builder, next);
            // The switches use UseField, which yields only (value, setter), so no validation
            // errors are shown under them.
            NodeRenderFragment windowsLogin = adapt.Run(AValModule.bind<Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>>, NodeRenderFragment>(new WindowsLoginSwitchMapper(i18n), settingsForm.UseField<FSharpOption<bool>>(x => x.WindowsLogin)));
            next = windowsLogin.Invoke(comp, builder, next);
            NodeRenderFragment duploVerification = adapt.Run(AValModule.bind<Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>>, NodeRenderFragment>(new DuploVerificationSwitchMapper(i18n), settingsForm.UseField<FSharpOption<bool>>(x => x.DisableDuploTransferLocationVerification)));
            next = duploVerification.Invoke(comp, builder, next);
            builder.CloseElement();
            // The returned number is the one after the last switch; closing the div uses no
            // sequence number.
            return next;
        }
    }
}
