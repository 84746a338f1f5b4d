/*
 * Builds the parts of a Blazor photo dialog through Fun.Blazor: a centred image view, zoom-in,
 * zoom-out and reset buttons, a close handler, and two helpers that size an image URL and update
 * an adaptive photo value. PhotoDialogHost mounts a DIComponent whose PhotoDialogRenderer creates
 * four empty reference cells and subscribes FirstRenderInitializer to the first after-render
 * event. It then returns a PhotoDialogState fragment built on those cells. During rendering the
 * builders register setters that store each captured ElementReference into its cell, and the
 * initializer later reads all four cells and passes them to a JS interop call. Each builder takes
 * the next free render-tree sequence number and returns the one after the last number it used, so
 * builders can be chained.
 */
namespace AutocompleteRendering
{
    using System;
    using System.Text;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.JSInterop;
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using MudBlazor;

    internal static partial class ComponentFragments
    {
        /// <summary>
        /// Adds width and height query parameters to an image URL. A null src throws at the
        /// Contains call.
        /// </summary>
        internal static string BuildSizedUrl(int w, int h, string src)
        {
            string withSeparator;
            // A URL that already has a query string gets "&" so the new parameters extend it.
            // Otherwise "?" starts the query. For example, "a.png" becomes "a.png?" and
            // "a.png?v=1" becomes "a.png?v=1&".
            if (src.Contains("?"))
            {
                withSeparator = src + "&";
            }
            else
            {
                withSeparator = src + "?";
            }
            var prefix = withSeparator;
            // The format takes the prefix, then width, then height, in that order. With prefix
            // "a.png?", w = 100 and h = 50 it spells "a.png?width=100&height=50".
            var format = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>>, Unit, string, string, Tuple<string, int, int>>("%swidth=%d&height=%d"));
            // The arguments are passed in the same order as the format placeholders: the string
            // first, then w, then h.
            return FSharpFunc<string, int>.InvokeFast<int, string>(new FirstArgStringFunc(format), prefix, w, h);
        }

        /// <summary>
        /// Runs PhotoResetter inside an adaptive transaction. FSharp.Data.Adaptive needs changes to
        /// a ChangeableValue to happen within transact, and dependents are notified when the
        /// transaction ends.
        /// </summary>
        internal static void SetPhoto(ChangeableValue<FSharpOption<byte[]>> photo, FSharpOption<byte[]> fn)
        {
            TransactionModule.transact<Unit>(new PhotoResetter(photo, fn));
        }

        /// <summary>
        /// Captures every argument in a PhotoDialogState2 and exposes its Invoke as the render
        /// fragment, so the dialog is built each time the fragment renders.
        /// </summary>
        internal static NodeRenderFragment CreatePhotoDialog(FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<string> a, LanriNor.Client.Share.Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<byte[]>> photo, ChangeableValue<string> titleStr, FSharpList<string> availableNCFileImageTypes, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid, FSharpFunc<Unit, Unit> onClose)
        {
            return new NodeRenderFragment(new PhotoDialogState2(onSelect, a, notification, useFilePicker, photo, titleStr, availableNCFileImageTypes, photoType, ignoreTitleInput, isTitleValid, onClose).Invoke);
        }

        /// <summary>
        /// Subscribed to the first after-render event by PhotoDialogRenderer, it hands the four
        /// captured element references to JS interop once they exist in the DOM.
        /// </summary>
        [Serializable]
        internal sealed class FirstRenderInitializer : FSharpFunc<Unit, Unit>
        {
            public IJSRuntime JsRuntime;

            /// <summary>
            /// The four cells are the same instances the render-time setters write to, which is how
            /// the references reach this callback after rendering.
            /// </summary>
            public FSharpRef<FSharpOption<ElementReference>> imgRef;

            public FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef;

            public FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef;

            public FSharpRef<FSharpOption<ElementReference>> resetBtnRef;

            internal FirstRenderInitializer(IJSRuntime js, FSharpRef<FSharpOption<ElementReference>> imgRef, FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef, FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef, FSharpRef<FSharpOption<ElementReference>> resetBtnRef)
            {
                this.JsRuntime = js;
                this.imgRef = imgRef;
                this.zoomInBtnRef = zoomInBtnRef;
                this.zoomOutBtnRef = zoomOutBtnRef;
                this.resetBtnRef = resetBtnRef;
            }

            /// <summary>
            /// Unwraps every cell with .Value, so each of the image, zoom-in, zoom-out and reset
            /// elements must have been captured by the first render. A cell still holding None is
            /// null and throws here. The interop result is stored but not used.
            /// </summary>
            public override Unit Invoke(Unit _arg1)
            {
                var check = LanriNor.Client.Share.JsInterop.gwn(JsRuntime, imgRef.contents.Value, zoomInBtnRef.contents.Value, zoomOutBtnRef.contents.Value, resetBtnRef.contents.Value);
                // A null return is the F# unit value, which the FSharpFunc<Unit, Unit> signature
                // requires.
                return null;
            }
        }

        /// <summary>
        /// Reference-capture callback for the zoom-in button, registered anew on every render by
        /// ZoomInButtonBuilder.
        /// </summary>
        [Serializable]
        internal sealed class ZoomInRefSetter
        {
            public FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef;

            public ZoomInRefSetter(FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef)
            {
                this.zoomInBtnRef = zoomInBtnRef;
            }

            internal void Invoke(ElementReference x)
            {
                // Overwrites the shared cell on each capture, so it always holds the latest
                // reference Blazor reported.
                zoomInBtnRef.contents = FSharpOption<ElementReference>.Some(x);
            }
        }

        /// <summary>
        /// Renders the zoom-in control as a button element wrapping a MudIconButton and captures
        /// the outer element's reference.
        /// </summary>
        [Serializable]
        internal sealed class ZoomInButtonBuilder
        {
            public FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef;

            public ZoomInButtonBuilder(FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef)
            {
                this.zoomInBtnRef = zoomInBtnRef;
            }

            /// <summary>
            /// Uses four sequence numbers. The button element takes index, the reference capture
            /// index+1, the MudIconButton index+2 and its Icon attribute index+3. The method
            /// returns index+4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.button).Name);
                int refIndex = index + 1;
                // Added directly after OpenElement and before the child component opens, so the
                // captured reference is the outer button element, not the MudIconButton.
                builder.AddElementReferenceCapture(refIndex, new Action<ElementReference>(new ZoomInRefSetter(zoomInBtnRef).Invoke));
                int buttonIndex = refIndex + 1;
                builder.OpenComponent<MudIconButton>(buttonIndex);
                int iconIndex = buttonIndex + 1;
                // The Icon attribute receives inline SVG path markup rather than a named icon.
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/><path d=\"M12 10h-2v2H9v-2H7V9h2V7h1v2h2v1z\"/>");
                int next = iconIndex + 1;
                builder.CloseComponent();
                builder.CloseElement();
                // The component closes before the element because the render tree must close
                // frames in reverse order of opening.
                return next;
            }
        }

        /// <summary>
        /// Reference-capture callback for the reset button. It stores each captured reference into
        /// the shared reset cell.
        /// </summary>
        [Serializable]
        internal sealed class ResetRefSetter
        {
            public FSharpRef<FSharpOption<ElementReference>> resetBtnRef;

            public ResetRefSetter(FSharpRef<FSharpOption<ElementReference>> resetBtnRef)
            {
                this.resetBtnRef = resetBtnRef;
            }

            internal void Invoke(ElementReference x)
            {
                resetBtnRef.contents = FSharpOption<ElementReference>.Some(x);
            }
        }

        /// <summary>
        /// Same layout and sequence-number use as ZoomInButtonBuilder, with index through index+3
        /// used and index+4 returned. It differs only in the cell it fills and the SVG markup.
        /// </summary>
        [Serializable]
        internal sealed class ResetButtonBuilder
        {
            public FSharpRef<FSharpOption<ElementReference>> resetBtnRef;

            public ResetButtonBuilder(FSharpRef<FSharpOption<ElementReference>> resetBtnRef)
            {
                this.resetBtnRef = resetBtnRef;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.button).Name);
                int refIndex = index + 1;
                builder.AddElementReferenceCapture(refIndex, new Action<ElementReference>(new ResetRefSetter(resetBtnRef).Invoke));
                int buttonIndex = refIndex + 1;
                builder.OpenComponent<MudIconButton>(buttonIndex);
                int iconIndex = buttonIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 4h3c1.1 0 2 .9 2 2v2h-2V6h-3V4zM4 8V6h3V4H4c-1.1 0-2 .9-2 2v2h2zm16 8v2h-3v2h3c1.1 0 2-.9 2-2v-2h-2zM7 18H4v-2H2v2c0 1.1.9 2 2 2h3v-2zM18 8H6v8h12V8z\"/>");
                int next = iconIndex + 1;
                builder.CloseComponent();
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Reference-capture callback for the zoom-out button. It replaces the zoom-out cell's
        /// contents with Some of the captured reference.
        /// </summary>
        [Serializable]
        internal sealed class ZoomOutRefSetter
        {
            public FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef;

            public ZoomOutRefSetter(FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef)
            {
                this.zoomOutBtnRef = zoomOutBtnRef;
            }

            internal void Invoke(ElementReference x)
            {
                zoomOutBtnRef.contents = FSharpOption<ElementReference>.Some(x);
            }
        }

        /// <summary>
        /// Matches the zoom-in builder in structure and sequence numbers. Only the target cell and
        /// the SVG path differ.
        /// </summary>
        [Serializable]
        internal sealed class ZoomOutButtonBuilder
        {
            public FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef;

            public ZoomOutButtonBuilder(FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef)
            {
                this.zoomOutBtnRef = zoomOutBtnRef;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.button).Name);
                int refIndex = index + 1;
                builder.AddElementReferenceCapture(refIndex, new Action<ElementReference>(new ZoomOutRefSetter(zoomOutBtnRef).Invoke));
                int buttonIndex = refIndex + 1;
                builder.OpenComponent<MudIconButton>(buttonIndex);
                int iconIndex = buttonIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14zM7 9h5v1H7z\"/>");
                int next = iconIndex + 1;
                builder.CloseComponent();
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Groups the three toolbar button cells into one object. No members beyond the fields and
        /// constructor are declared here.
        /// </summary>
        [Serializable]
        internal sealed class ToolbarRefs
        {
            public FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef;

            public FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef;

            public FSharpRef<FSharpOption<ElementReference>> resetBtnRef;

            public ToolbarRefs(FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef, FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef, FSharpRef<FSharpOption<ElementReference>> resetBtnRef)
            {
                this.zoomInBtnRef = zoomInBtnRef;
                this.zoomOutBtnRef = zoomOutBtnRef;
                this.resetBtnRef = resetBtnRef;
            }
        }

        /// <summary>
        /// Reference-capture callback for the img element. It fills the image cell that
        /// FirstRenderInitializer later unwraps.
        /// </summary>
        [Serializable]
        internal sealed class ImageRefSetter
        {
            public FSharpRef<FSharpOption<ElementReference>> imgRef;

            public ImageRefSetter(FSharpRef<FSharpOption<ElementReference>> imgRef)
            {
                this.imgRef = imgRef;
            }

            internal void Invoke(ElementReference x)
            {
                imgRef.contents = FSharpOption<ElementReference>.Some(x);
            }
        }

        /// <summary>
        /// Renders a flex container that centres one img and captures the img element's reference.
        /// </summary>
        [Serializable]
        internal sealed class ImageViewBuilder
        {
            public string ImageSource;

            public FSharpRef<FSharpOption<ElementReference>> imgRef;

            public ImageViewBuilder(string imgSrc, FSharpRef<FSharpOption<ElementReference>> imgRef)
            {
                this.ImageSource = imgSrc;
                this.imgRef = imgRef;
            }

            /// <summary>
            /// Uses six sequence numbers: div at index, its style at index+1, img at index+2, src
            /// at index+3, img style at index+4 and the reference capture at index+5. The method
            /// returns index+6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int styleIndex = index + 1;
                // The StringBuilder is borrowed from a shared pool and returned in finally, so it
                // goes back even if AddAttribute throws.
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    sb.Append("flex: 1; height: 100%; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; ");
                    sb.Append("height: 100%; width: 100%; display: flex; flex-direction: column; align-items: center; justify-content: center; ");
                    // ToString runs before the builder goes back to the pool, so the attribute
                    // holds its own string and not the pooled buffer.
                    builder.AddAttribute(styleIndex, "style", sb.ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                int imgIndex = styleIndex + 1;
                builder.OpenElement(imgIndex, ((IElementBuilder)DslElements_generated.img).Name);
                int srcIndex = imgIndex + 1;
                // The src value is written exactly as given to the constructor.
                builder.AddAttribute(srcIndex, "src", ImageSource);
                int imgStyleIndex = srcIndex + 1;
                sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(imgStyleIndex, "style", sb.Append("max-width: 100%; max-height: 100%; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                int refIndex = imgStyleIndex + 1;
                // The capture follows the img attributes and targets the img, because the div's
                // attributes were closed off when the img element opened.
                builder.AddElementReferenceCapture(refIndex, new Action<ElementReference>(new ImageRefSetter(imgRef).Invoke));
                int next = refIndex + 1;
                // The first CloseElement closes the img and the second closes the containing div.
                builder.CloseElement();
                builder.CloseElement();
                return next;
            }
        }

        [Serializable]
        internal sealed partial class PhotoDialogState
        {
            /// <summary>
            /// Holds the image source and the four shared cells, which the partial Invoke uses to
            /// build the dialog body.
            /// </summary>
            public string ImageSource;

            public FSharpRef<FSharpOption<ElementReference>> imgRef;

            public FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef;

            public FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef;

            public FSharpRef<FSharpOption<ElementReference>> resetBtnRef;

            public PhotoDialogState(string imgSrc, FSharpRef<FSharpOption<ElementReference>> imgRef, FSharpRef<FSharpOption<ElementReference>> zoomInBtnRef, FSharpRef<FSharpOption<ElementReference>> zoomOutBtnRef, FSharpRef<FSharpOption<ElementReference>> resetBtnRef)
            {
                this.ImageSource = imgSrc;
                this.imgRef = imgRef;
                this.zoomInBtnRef = zoomInBtnRef;
                this.zoomOutBtnRef = zoomOutBtnRef;
                this.resetBtnRef = resetBtnRef;
            }
        }

        /// <summary>
        /// Render function for the DIComponent that PhotoDialogHost opens. It receives the
        /// component hook and the JS runtime as one tuple.
        /// </summary>
        [Serializable]
        internal sealed class PhotoDialogRenderer : FSharpFunc<Tuple<IComponentHook, IJSRuntime>, Task<NodeRenderFragment>>
        {
            public string ImageSource;

            internal PhotoDialogRenderer(string imgSrc)
            {
                this.ImageSource = imgSrc;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IJSRuntime> _arg1)
            {
                IComponentHook hook = _arg1.Item1;
                IJSRuntime js = _arg1.Item2;
                // Each cell starts as null, which is F# None, and is filled only when Blazor
                // captures the matching element. Each Invoke creates fresh cells, so separate
                // dialog instances never share references.
                var imgRef = new FSharpRef<FSharpOption<ElementReference>>(null);
                var zoomInBtnRef = new FSharpRef<FSharpOption<ElementReference>>(null);
                var zoomOutBtnRef = new FSharpRef<FSharpOption<ElementReference>>(null);
                var resetBtnRef = new FSharpRef<FSharpOption<ElementReference>>(null);
                // Registers the initializer before returning the fragment. It runs only after the
                // first render, by which time the builders' captures have filled the cells.
                Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new FirstRenderInitializer(js, imgRef, zoomInBtnRef, zoomOutBtnRef, resetBtnRef));
                // The initializer and the fragment get the same four cell instances. The task is
                // already completed because no asynchronous work is needed.
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new PhotoDialogState(ImageSource, imgRef, zoomInBtnRef, zoomOutBtnRef, resetBtnRef).Invoke));
            }
        }

        /// <summary>
        /// Mounts the photo dialog as a keyed DIComponent using PhotoDialogRenderer as its render
        /// function.
        /// </summary>
        [Serializable]
        internal sealed class PhotoDialogHost
        {
            public string ImageSource;

            public string RenderKey;

            public PhotoDialogHost(string imgSrc, string k)
            {
                this.ImageSource = imgSrc;
                this.RenderKey = k;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Uses three sequence numbers: the component at index, RenderFn at index+1 and
                // IsStatic at index+2. The method returns index+3.
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IJSRuntime>>>(index);
                int renderFnIndex = index + 1;
                // Blazor's keyed diffing creates a new component instance when RenderKey changes.
                // That gives it new reference cells and a new first-render callback.
                builder.SetKey(RenderKey);
                builder.AddAttribute(renderFnIndex, "RenderFn", (object)new PhotoDialogRenderer(ImageSource));
                int staticIndex = renderFnIndex + 1;
                builder.AddAttribute(staticIndex, "IsStatic", true);
                int next = staticIndex + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Adapts a mouse click to the parameterless onClose callback.
        /// </summary>
        [Serializable]
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // The mouse event data is ignored. The null argument is the F# unit value.
                onClose.Invoke(null);
            }
        }

        [Serializable]
        internal sealed partial class CloseButtonRenderer
        {
            /// <summary>
            /// The close callback kept for the partial renderer's Invoke, which builds the close
            /// button.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;

            public CloseButtonRenderer(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }
        }
    }
}
