/*
 * Builds Blazor render-tree fragments for an inline photo and for a full-screen dialog that shows
 * the same photo with pan and zoom. ImageComponentRenderer renders a MudImage by chaining small
 * attribute renderers; each renderer writes its own attributes and returns the next free sequence
 * number to the next one. A click on the image opens a dialog through OpenDialogHandler and
 * DialogPropsFunc. That dialog is drawn by PhotoDialogRenderer2, which puts a close button in the
 * title and a scrollable panzoom view in the body. A load error on the image swaps in the fallback
 * URL through the supplied setter.
 */
using System;
using System.Text;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using MudBlazor;
namespace AutocompleteRendering {
    internal static partial class ComponentFragments {
        internal sealed partial class CloseButtonRenderer {
            /// <summary>
            /// Uses four consecutive sequence numbers and returns the fifth; with index 10, the
            /// component opens at 10, style goes at 11, Icon at 12 and OnClick at 13, and the
            /// method returns 14. Every attribute is added before CloseComponent, because Blazor
            /// only accepts attributes while their component frame is still open.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudIconButton>(index);
                int next = index + 1;
                // The builder comes from a shared pool and goes back in the finally block, so it
                // is returned even if AddAttribute throws; ToString copies the text out before the
                // builder can be reused.
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    sb.Append("position").Append(": ").Append("absolute").Append("; ");
                    sb.Append("top").Append(": ").Append(0).Append("px; ");
                    sb.Append("right").Append(": ").Append(0).Append("px; ");
                    sb.Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");
                    builder.AddAttribute(next, "style", sb.ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                next++;
                builder.AddAttribute(next, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                next++;
                // The callback is bound to comp, so the click is dispatched through that
                // component. The mouse arguments go to a handler built from onClose.
                builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                next++;
                builder.CloseComponent();
                return next;
            }
        }

        internal sealed class ContentInvoker {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Fragments run inside a child RenderFragment start their sequence numbers again at 0.
            /// DefaultArg unwraps the captured owner, and passes null only when the option is None.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class TitleContentRenderer {
            public NodeRenderFragment fragment;

            public TitleContentRenderer(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }

            /// <summary>
            /// Adds a single attribute and returns index + 1. The wrapped fragment does not run
            /// now: it runs when MudDialog renders its TitleContent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new ContentInvoker(fragment, owner).Invoke));
                return index + 1;
            }
        }

        internal sealed class AttrFragmentForwarder {
            public AttrRenderFragment render2;

            public AttrFragmentForwarder(AttrRenderFragment render2) {
                this.render2 = render2;
            }

            /// <summary>
            /// Passes every argument straight through, so the returned sequence number is the
            /// wrapped fragment's own.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return render2.Invoke(comp, builder, index);
            }
        }

        internal sealed class PanzoomImageRenderer {
            public string imgSrc;

            public PanzoomImageRenderer(string imgSrc) {
                this.imgSrc = imgSrc;
            }

            /// <summary>
            /// Writes two nested divs with the panzoom fragment inside. For index 0 the outer div
            /// is at 0, its style at 1, the inner div at 2, its style at 3, and the panzoom
            /// fragment starts at 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int next = index + 1;
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    sb.Append("overflow").Append(": ").Append("auto").Append("; ");
                    sb.Append("height").Append(": ").Append("100%").Append("; ");
                    builder.AddAttribute(next, "style", sb.ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                next++;
                builder.OpenElement(next, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                next++;
                sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    sb.Append("height").Append(": ").Append("100%").Append("; ");
                    sb.Append("width").Append(": ").Append("100%").Append("; ");
                    builder.AddAttribute(next, "style", sb.ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                next++;
                // The fragment's return value is captured before the two divs are closed, so the
                // caller continues numbering after the last sequence the panzoom content used.
                int result = LanriNor.Client.Share.Photo.Panzoom(imgSrc).Invoke(comp, builder, next);
                builder.CloseElement();
                builder.CloseElement();
                return result;
            }
        }

        internal sealed class DialogContentInvoker {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Runs the same way as ContentInvoker: the body fragment gets the captured owner
            /// component and a fresh sequence count starting at 0.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class PhotoDialogRenderer2 {
            public string imgSrc;
            public FSharpFunc<Unit, Unit> onClose;

            public PhotoDialogRenderer2(string imgSrc, FSharpFunc<Unit, Unit> onClose) {
                this.imgSrc = imgSrc;
                this.onClose = onClose;
            }

            /// <summary>
            /// Renders a MudDialog whose TitleContent holds the close button and whose
            /// DialogContent holds the panzoom image. With index 0 the dialog opens at 0,
            /// TitleContent goes at 1, DialogContent at 2, and the method returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudDialog>(index);
                NodeRenderFragment closeButton = new NodeRenderFragment(new CloseButtonRenderer(onClose).Invoke);
                // The title renderer is wrapped and then forwarded through AttrFragmentForwarder.
                // Either way the result is a fragment with the same signature, which adds only the
                // TitleContent attribute.
                Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentRenderer(closeButton).Invoke));
                AttrRenderFragment title = new AttrRenderFragment(new AttrFragmentForwarder(wrapper.Item).Invoke);
                // The panzoom fragment is handed to the adaptive builder as a constant adaptive
                // value, so its input never changes after it is built.
                NodeRenderFragment content = new Fun.Blazor.DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null)
                    .Run(AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new PanzoomImageRenderer(imgSrc).Invoke)));
                // The title takes the first sequence after the dialog frame. Its return value
                // decides where DialogContent goes, which keeps the two attributes from sharing a
                // sequence number.
                int next = title.Invoke(comp, builder, index + 1);
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "DialogContent", (object)new RenderFragment(new DialogContentInvoker(content, owner).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class KeyedRenderer {
            public string Key;

            public KeyedRenderer(string key) {
                Key = key;
            }

            /// <summary>
            /// Attaches the key to the frame that is currently open and uses no sequence number, so
            /// it returns index unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed class PartialStringFunc : FSharpFunc<int, string> {
            public FSharpFunc<int, string> Inner;

            internal PartialStringFunc(FSharpFunc<int, string> inner) {
                Inner = inner;
            }

            /// <summary>
            /// The last step of the curried chain returns exactly the string the wrapped function
            /// produces.
            /// </summary>
            public override string Invoke(int value) {
                return Inner.Invoke(value);
            }
        }

        internal sealed class SecondArgStringFunc : FSharpFunc<int, FSharpFunc<int, string>> {
            public FSharpFunc<int, FSharpFunc<int, string>> Inner;

            internal SecondArgStringFunc(FSharpFunc<int, FSharpFunc<int, string>> inner) {
                Inner = inner;
            }

            /// <summary>
            /// Each partial application wraps its result again, so applying a string, then an int,
            /// then an int passes through FirstArgStringFunc, SecondArgStringFunc and
            /// PartialStringFunc in that order.
            /// </summary>
            public override FSharpFunc<int, string> Invoke(int value) {
                return new PartialStringFunc(Inner.Invoke(value));
            }
        }

        internal sealed class FirstArgStringFunc : FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> Inner;

            internal FirstArgStringFunc(FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> inner) {
                Inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(string value) {
                return new SecondArgStringFunc(Inner.Invoke(value));
            }
        }

        internal sealed class DialogPropsFunc : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment> {
            public FSharpOption<int> maxWidth;
            public FSharpOption<int> maxHeight;
            public string imgSrc;

            internal DialogPropsFunc(FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, string imgSrc) {
                this.maxWidth = maxWidth;
                this.maxHeight = maxHeight;
                this.imgSrc = imgSrc;
            }

            /// <summary>
            /// Missing size limits fall back to 100. For example, maxWidth None and maxHeight Some
            /// 800 give BuildSizedUrl(100, 800, imgSrc). The dialog's own Close function is passed
            /// on, so the photo view can close the dialog that hosts it.
            /// </summary>
            public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx) {
                string url = BuildSizedUrl(Microsoft.FSharp.Core.Operators.DefaultArg<int>(maxWidth, 100), Microsoft.FSharp.Core.Operators.DefaultArg<int>(maxHeight, 100), imgSrc);
                return LanriNor.Client.Share.Photo.Dialog(url, ctx.Close);
            }
        }

        internal sealed class OpenDialogHandler {
            public FSharpOption<int> maxWidth;
            public FSharpOption<int> maxHeight;
            public IComponentHook hook;
            public string imgSrc;

            public OpenDialogHandler(FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, IComponentHook hook, string imgSrc) {
                this.maxWidth = maxWidth;
                this.maxHeight = maxHeight;
                this.hook = hook;
                this.imgSrc = imgSrc;
            }

            /// <summary>
            /// Ignores the mouse arguments. Every click opens a new full-screen dialog that the
            /// Escape key can close, and the dialog's content is produced by DialogPropsFunc from
            /// the values captured here.
            /// </summary>
            internal void Invoke(MouseEventArgs args) {
                DialogOptions options = new DialogOptions {
                    FullScreen = true,
                    CloseOnEscapeKey = true
                };
                LanriNor.Client.Share.Dialogs.ShowDialog(hook, options, new DialogPropsFunc(maxWidth, maxHeight, imgSrc));
            }
        }

        internal sealed class ImageErrorHandler {
            public string fallbackImageUrl;
            public FSharpFunc<string, Unit> setImgSrc;

            public ImageErrorHandler(string fallbackImageUrl, FSharpFunc<string, Unit> setImgSrc) {
                this.fallbackImageUrl = fallbackImageUrl;
                this.setImgSrc = setImgSrc;
            }

            /// <summary>
            /// Ignores the error details and hands the fallback URL to the setter, which changes
            /// the image source the next render uses.
            /// </summary>
            internal void Invoke(ErrorEventArgs args) {
                setImgSrc.Invoke(fallbackImageUrl);
            }
        }

        internal sealed class ImageEventsRenderer {
            public FSharpOption<int> maxWidth;
            public FSharpOption<int> maxHeight;
            public IComponentHook hook;
            public string fallbackImageUrl;
            public FSharpFunc<string, Unit> setImgSrc;
            public string imgSrc;
            public string CssClass;

            public ImageEventsRenderer(FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, IComponentHook hook, string fallbackImageUrl, FSharpFunc<string, Unit> setImgSrc, string imgSrc, string cssClass) {
                this.maxWidth = maxWidth;
                this.maxHeight = maxHeight;
                this.hook = hook;
                this.fallbackImageUrl = fallbackImageUrl;
                this.setImgSrc = setImgSrc;
                this.imgSrc = imgSrc;
                CssClass = cssClass;
            }

            /// <summary>
            /// Adds onclick, onerror and class in that order, and returns index + 3. maxWidth and
            /// maxHeight are not used on the inline image here; they are only passed on to the
            /// dialog that a click opens.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenDialogHandler(maxWidth, maxHeight, hook, imgSrc).Invoke)));
                int next = index + 1;
                builder.AddAttribute(next, "onerror", EventCallback.Factory.Create<ErrorEventArgs>(comp, new Action<ErrorEventArgs>(new ImageErrorHandler(fallbackImageUrl, setImgSrc).Invoke)));
                next++;
                builder.AddAttribute(next, "class", CssClass);
                return next + 1;
            }
        }

        internal sealed class MaxWidthStyleRenderer {
            public int MaxWidth;
            public AttrRenderFragment render;

            public MaxWidthStyleRenderer(int maxWidth, AttrRenderFragment render) {
                MaxWidth = maxWidth;
                this.render = render;
            }

            /// <summary>
            /// The wrapped renderer runs first, so this style attribute comes after its attributes.
            /// With MaxWidth 240 the style is "max-width: 240px; object-fit: contain; ".
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    sb.Append("max-width").Append(": ").Append(MaxWidth).Append("px; ");
                    sb.Append("object-fit").Append(": ").Append("contain").Append("; ");
                    builder.AddAttribute(next, "style", sb.ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                return next + 1;
            }
        }

        internal sealed class SourceAttributeRenderer {
            public AttrRenderFragment render;
            public string Source;

            public SourceAttributeRenderer(AttrRenderFragment render, string source) {
                this.render = render;
                Source = source;
            }

            /// <summary>
            /// Runs the inner chain first and then adds Src at the sequence number that chain
            /// returned, so the image's attributes keep a fixed order.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Src", (object)Source);
                return next + 1;
            }
        }

        internal sealed class HeightAttributeRenderer {
            public AttrRenderFragment render;
            public int? Height;

            public HeightAttributeRenderer(AttrRenderFragment render, int? height) {
                this.render = render;
                Height = height;
            }

            /// <summary>
            /// Height is boxed as a nullable int. When ImageComponentRenderer builds this renderer
            /// it always passes a value, because that renderer's own Height is a plain int.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Height", (object)Height);
                return next + 1;
            }
        }

        internal sealed class ImageComponentRenderer {
            public int Width;
            public int Height;
            public FSharpOption<int> maxWidth;
            public FSharpOption<int> maxHeight;
            public FSharpOption<int> elevation;
            public FSharpOption<string> imgClass;
            public IComponentHook hook;
            public string fallbackImageUrl;
            public FSharpFunc<string, Unit> setImgSrc;
            public string imgSrc;

            public ImageComponentRenderer(int width, int height, FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, FSharpOption<int> elevation, FSharpOption<string> imgClass, IComponentHook hook, string fallbackImageUrl, FSharpFunc<string, Unit> setImgSrc, string imgSrc) {
                Width = width;
                Height = height;
                this.maxWidth = maxWidth;
                this.maxHeight = maxHeight;
                this.elevation = elevation;
                this.imgClass = imgClass;
                this.hook = hook;
                this.fallbackImageUrl = fallbackImageUrl;
                this.setImgSrc = setImgSrc;
                this.imgSrc = imgSrc;
            }

            /// <summary>
            /// The attribute renderers are nested from the inside out: events, then style, then
            /// source, then height. Invoking the outermost one runs them innermost first. With
            /// index 5, MudImage opens at 5, onclick at 6, onerror at 7, class at 8, style at 9,
            /// Src at 10, Height at 11, Elevation at 12, and the method returns 13.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudImage>(index);
                // A missing CSS class becomes an empty string, so the class attribute is always
                // written.
                string cssClass = Microsoft.FSharp.Core.Operators.DefaultArg<string>(imgClass, "");
                AttrRenderFragment events = new AttrRenderFragment(new ImageEventsRenderer(maxWidth, maxHeight, hook, fallbackImageUrl, setImgSrc, imgSrc, cssClass).Invoke);
                // The inline max-width comes from Width and not from maxWidth; maxWidth only sizes
                // the URL built for the dialog.
                AttrRenderFragment withStyle = new AttrRenderFragment(new MaxWidthStyleRenderer(Width, events).Invoke);
                // The inline image requests its source at the Width and Height it is displayed at.
                // The dialog instead builds its own URL from maxWidth and maxHeight.
                string source = BuildSizedUrl(Width, Height, imgSrc);
                AttrRenderFragment withSource = new AttrRenderFragment(new SourceAttributeRenderer(withStyle, source).Invoke);
                AttrRenderFragment withHeight = new AttrRenderFragment(new HeightAttributeRenderer(withSource, Height).Invoke);
                // A missing elevation becomes 0, so Elevation is always passed explicitly.
                int elevationValue = Microsoft.FSharp.Core.Operators.DefaultArg<int>(elevation, 0);
                int next = withHeight.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Elevation", (object)elevationValue);
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
