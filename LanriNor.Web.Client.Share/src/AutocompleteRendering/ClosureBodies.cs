/*
 * Supplies the Invoke bodies of partial render and event closures: chart drawing after first
 * render, camera capture and the photo dialog, file upload dialogs and their errors, autocomplete
 * focus, item templates and menu toggling. Render fragments share one convention. Each takes the
 * component, the RenderTreeBuilder and a starting sequence number, writes its frames, and returns
 * the next free number, so fragments chain by passing one result to the next. FragmentSequence
 * applies that chain to lists. Adaptive values from AValModule reach the tree through
 * DslAdaptive.adapt, and state changes go through TransactionModule.transact.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;

// The bodies (Invoke) that closures of the first commit kept their fields for but lost; each
// written from its fields, its callers and the closures beside it. The JS functions are in
// wwwroot/index.js.
namespace AutocompleteRendering
{
    internal static partial class ChartRenderers
    {
        internal sealed partial class AfterRenderChartTask
        {
            /// <summary>Draws the chart into its canvas once, after the canvas is first rendered.</summary>
            public override Task Invoke(bool firstRender) =>
                firstRender ? jsRuntime.InvokeVoidAsync("chartUtils.draw", chartKey, chartConfig).AsTask() : Task.CompletedTask;
        }
    }

    internal static partial class ComponentFragments
    {
        internal sealed partial class PhotoCaptureAction
        {
            /// <summary>
            /// Starts the camera in the video element; a refusal shows as the error text. The
            /// camera stops when the hook's component is disposed.
            /// </summary>
            public override Unit Invoke(Unit _arg1)
            {
                // The VideoStream cleanup is registered with the hook before start is even called,
                // so it is in place whatever start later returns. It carries the same js runtime
                // and video ref that start uses.
                hook.AddDispose(new VideoStream { js = js, videoRef = videoRef });
                // The task is discarded, so Invoke returns unit (null) at once. The only result
                // start passes back is the error text it stores in errorMsg.
                _ = start();
                return null;
            }

            async Task start()
            {
                // videoRef must hold Some element when start runs. A null or empty reply means the
                // camera is running and nothing changes. Any other text is set as Some error
                // inside a transaction, so ErrorMessageFunc, bound to errorMsg, swaps in the
                // alert.
                var error = await js.InvokeAsync<string>("ioUtils.startVideo", videoRef.contents.Value);
                if (!string.IsNullOrEmpty(error))
                    TransactionModule.transact(new ErrorMessageSetter(errorMsg, FSharpOption<string>.Some(error)));
            }
        }

        /// <summary>Takes the video's current frame (drawn on the canvas) as JPEG bytes.</summary>
        internal static async Task gqj(FSharpFunc<byte[], Unit> onPhotoTaken, IJSRuntime js, FSharpRef<FSharpOption<ElementReference>> videoRef, FSharpRef<FSharpOption<ElementReference>> canvasRef, Unit _arg)
        {
            // Both refs must hold Some element when the shutter is pressed. The byte array from
            // takePhoto goes to onPhotoTaken unchanged, and the unit argument is not used.
            var bytes = await js.InvokeAsync<byte[]>("ioUtils.takePhoto", videoRef.contents.Value, canvasRef.contents.Value);
            onPhotoTaken.Invoke(bytes);
        }

        internal sealed partial class ErrorMessageFunc
        {
            /// <summary>An error alert for Some message, nothing for None.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> x) =>
                AValModule.constant<NodeRenderFragment>(x == null
                    ? (comp, builder, index) => index
                    : new FileUploadRenderers.AlertFragment(FileUploadRenderers.SeverityAttrFragment.Invoke, new FileUploadRenderers.ErrorContentFragment(x.Value).Invoke).Invoke);
        }

        internal sealed partial class UploadErrorHandler
        {
            /// <summary>
            /// Only the exception's message is shown through the notification service, with null as
            /// the second argument. The exception is handled here and is not rethrown.
            /// </summary>
            public override Unit Invoke(Exception e)
            {
                notification.DisplayError(e.Message, null);
                return null;
            }
        }
    }

    internal static partial class FileUploadRenderers
    {
        internal sealed partial class InputFileTupleSource
        {
            /// <summary>The picked file's preview (for an image) above the title field.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> tupledArg)
            {
                // The tuple's string and its callback go straight into the text field fragment,
                // which renders below the preview.
                NodeRenderFragment field = new TextFieldFragment(tupledArg.Item1, tupledArg.Item2).Invoke;
                // A null contentType is read as empty text. For example, "image/png" gets the
                // ImagePreviewFragment, while "application/pdf" or null puts IdentityAttrFragmentA
                // in the preview slot.
                NodeRenderFragment preview = (inputFileData.contentType ?? "").StartsWith("image/")
                    ? new ImagePreviewFragment(inputFileData).Invoke
                    : IdentityAttrFragmentA.Invoke;
                // ChainedAttrFragment receives the preview first and the field second. The pair is
                // wrapped as a constant adaptive value because nothing in it changes for this
                // tuple.
                return AValModule.constant<NodeRenderFragment>(new ChainedAttrFragment(preview, field).Invoke);
            }
        }

        internal sealed partial class AdaptiveErrorMapper
        {
            /// <summary>An error alert for a message, nothing for an empty one.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string errorMsg) =>
                AValModule.constant<NodeRenderFragment>(string.IsNullOrEmpty(errorMsg)
                    ? IdentityAttrFragmentB.Invoke
                    : new AlertFragment(SeverityAttrFragment.Invoke, new ErrorContentFragment(errorMsg).Invoke).Invoke);
        }
    }

    internal static partial class StepRenderHelpers
    {
        internal sealed partial class InputRefSetter<T, TReady>
        {
            /// <summary>When the step turns to Editing, the autocomplete takes the focus.</summary>
            public override Unit Invoke(Step<T, TReady> step)
            {
                // contents is null while the ref is still None, before the input has rendered, and
                // then nothing is focused. Steps other than Editing leave the focus alone. The
                // focus task is discarded, so Invoke returns without waiting for it.
                if (step.IsEditing && inputRef.contents != null)
                    _ = inputRef.contents.Value.FocusAsync().AsTask();
                return null;
            }
        }

        internal sealed partial class IdentityTaskFunc<T>
        {
            /// <summary>
            /// Returns the very task it is given, so its items pass through unchanged.
            /// </summary>
            public override Task<IEnumerable<T>> Invoke(Task<IEnumerable<T>> x) => x;
        }
    }

    // The fragment lists the first commit kept without their Invoke: each renders its fragments in
    // order, each starting where the one before it ended.
    internal static class FragmentSequence
    {
        /// <summary>
        /// Each fragment starts at the number the previous one returned, and an empty list returns
        /// index unchanged. Example: starting from 5, fragments writing 2 and 3 frames get 5 and 7,
        /// and 10 is returned.
        /// </summary>
        internal static int Render(IEnumerable<NodeRenderFragment> fragments, IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = index;
            foreach (var fragment in fragments)
                next = fragment.Invoke(comp, builder, next);
            return next;
        }
    }

    internal static partial class FileUploadRenderers
    {
        internal sealed partial class FragmentsHolder
        {
            /// <summary>
            /// The holders below all share this body and differ only in which field holds their
            /// list.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(fragments, comp, builder, index);
        }
    }

    internal static partial class AutocompleteClosures
    {
        internal sealed partial class FragmentsHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(Fragments, comp, builder, index);
        }
    }

    internal static partial class ComponentFragments
    {
        internal sealed partial class NodeListHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(nodes, comp, builder, index);
        }

        internal sealed partial class SelectItemList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(renders, comp, builder, index);
        }

        internal sealed partial class FragmentList2
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(nodes, comp, builder, index);
        }

        internal sealed partial class NodeCollection
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(nodes, comp, builder, index);
        }

        internal sealed partial class PhotoTakerState
        {
            /// <summary>
            /// The live camera picture filling its container, the hidden canvas a photo is drawn
            /// on, the camera error if any, and the shutter button over the picture.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // Some SecondaryOption replaces the default container style entirely. None builds
                // the default style text from the nested style builders into a new StringBuilder
                // on every render.
                string containerStyle = SecondaryOption != null
                    ? SecondaryOption.Value
                    : new LeftZeroStyle(new AbsolutePositionStyle(new FullWidthStyle(new HeightStyle2("100%").Invoke).Invoke).Invoke).Invoke(new StringBuilder()).ToString();
                // The div takes index and its style takes index + 1, so the video starts at index
                // + 2. The canvas, the error region and the button each continue from the number
                // before them.
                builder.AddAttribute(index + 1, "style", containerStyle);
                int next = new VideoElement(videoRef).Invoke(comp, builder, index + 2);
                next = new CanvasElement(canvasRef).Invoke(comp, builder, next);
                // The error region is bound to errorMsg, so the alert follows errorMsg whenever it
                // changes, such as when start stores a camera error.
                next = DslAdaptive.adapt.Run(AValModule.bind(ErrorMessageFunc.Instance, errorMsg)).Invoke(comp, builder, next);
                // The button uses next through next + 5, so next + 6 is returned. For example, if
                // the children end at 20, the button opens at 20, its attributes take 21 to 25,
                // and 26 is returned.
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "Icon", Icons.Material.Filled.PhotoCamera);
                builder.AddAttribute(next + 2, "Color", Color.Primary);
                builder.AddAttribute(next + 3, "Variant", Variant.Filled);
                // Some PrimaryOption replaces the default style, which places the button 16px
                // above the container's bottom, centered horizontally.
                builder.AddAttribute(next + 4, "Style", PrimaryOption != null ? PrimaryOption.Value : "position: absolute; bottom: 16px; left: 50%; transform: translateX(-50%); ");
                // The click handler is a new PhotoClickHandler holding the same refs and callback.
                // comp is the receiver Blazor notifies after the click.
                builder.AddAttribute(next + 5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new PhotoClickHandler(onPhotoTaken, JsRuntime, videoRef, canvasRef).Invoke));
                builder.CloseComponent();
                builder.CloseElement();
                return next + 6;
            }
        }
    }

    internal static partial class MenuRenderers
    {
        internal sealed partial class ItemsHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(items, comp, builder, index);
        }

        internal sealed partial class MenuItemsHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequence.Render(menues, comp, builder, index);
        }

        internal sealed partial class MenuChildHolder
        {
            /// <summary>
            /// The child fragment numbers from 0, and comp None becomes a null receiver. The final
            /// number is dropped because a RenderFragment returns nothing.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) => FragmentSequence.Render(menues, comp == null ? null : comp.Value, tb, 0);
        }
    }

    internal static partial class AutocompleteClosures
    {
        internal sealed partial class ItemBinding<T>
        {
            public ItemBinding(Autocomplete<T> owner, T item)
            {
                Owner = owner;
                Item = item;
            }

            /// <summary>The default item template: the item's text in body2 typography.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                // TypoAttributeRenderer writes the MudText attributes from index + 1 and returns
                // the number where ChildContent goes. The component closes after that, so next + 1
                // is returned.
                int next = TypoAttributeRenderer.Invoke(comp, builder, index + 1);
                // The text is the owner's ToStringFunc applied to this item, computed each time
                // this fragment renders.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRenderer(comp, new TextContentRenderer(Owner.ToStringFunc.Invoke(Item)).Invoke).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class AdornmentClickHandler<T>
        {
            /// <summary>The adornment (the drop-down arrow) opens a closed menu and closes an open one.</summary>
            internal async Task Invoke(MouseEventArgs args)
            {
                // The component is read through the owner's @this ref at click time, so isMenuOpen
                // reflects the current state. CloseMenu runs synchronously; only OpenMenu is
                // awaited.
                var self = Owner.@this.contents;
                if (self.isMenuOpen)
                    self.CloseMenu();
                else
                    await self.OpenMenu();
            }
        }
    }

    internal static partial class ComponentFragments
    {
        internal sealed partial class PhotoDialogState
        {
            /// <summary>The zoom in, zoom out and reset buttons above the zoomable image.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Numbering runs as follows. The outer column div takes index and its style index
                // + 1; the inner row takes index + 2 and its style index + 3; the buttons start at
                // index + 4. The image follows once the row closes, and both divs are closed
                // before returning.
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; flex-direction: column; height: 100%; ");
                builder.OpenElement(index + 2, "div");
                builder.AddAttribute(index + 3, "style", "display: flex; justify-content: center; gap: 4px; ");
                int next = new ZoomInButtonBuilder(zoomInBtnRef).Invoke(comp, builder, index + 4);
                next = new ZoomOutButtonBuilder(zoomOutBtnRef).Invoke(comp, builder, next);
                next = new ResetButtonBuilder(resetBtnRef).Invoke(comp, builder, next);
                builder.CloseElement();
                next = new ImageViewBuilder(ImageSource, imgRef).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class PhotoDialogState2
        {
            /// <summary>
            /// The photo dialog: the subtitle and the close button on top; the camera (or the file
            /// picker), then the photo with its title, and the image type; the retake and select
            /// buttons below.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Each allowed type becomes an extension with a leading dot, joined by commas, so
                // types jpg and png give ".jpg,.png". An empty list gives None, and the type
                // select below is skipped as well.
                var accept = availableNCFileImageTypes.IsEmpty ? null : FSharpOption<string>.Some(string.Join(",", System.Linq.Enumerable.Select(availableNCFileImageTypes, x => "." + x)));
                // The subtitle text, empty for None, takes i. The close button renders from i + 1,
                // and its result is the title's next number.
                NodeRenderFragment title = (c, b, i) =>
                {
                    b.AddContent(i, Subtitle == null ? "" : Subtitle.Value);
                    return new CloseButtonRenderer(onClose).Invoke(c, b, i + 1);
                };
                NodeRenderFragment editor = new PhotoEditor(accept, notification, useFilePicker, photo, titleStr, photoType, ignoreTitleInput, isTitleValid).Invoke;
                // When types exist, the select is bound to photoType, so it redraws with the
                // current type and changes it through PhotoTypeUpdater.
                NodeRenderFragment typeSelect = availableNCFileImageTypes.IsEmpty
                    ? (c, b, i) => i
                    : DslAdaptive.adapt.Run(AValModule.bind(new SelectBindingFactory(availableNCFileImageTypes), AValModule.map(new BindingTupleFactory(new PhotoTypeUpdater(photoType)), photoType)));
                // The editor renders first, and the type select continues from the number the
                // editor returned.
                NodeRenderFragment content = (c, b, i) => typeSelect.Invoke(c, b, editor.Invoke(c, b, i));
                // The action buttons are bound to photo, so they redraw whenever photo changes.
                // They also hold titleStr, photoType, isTitleValid, onSelect and onClose.
                NodeRenderFragment actions = DslAdaptive.adapt.Run(AValModule.bind(new PhotoBinder(onSelect, titleStr, photoType, isTitleValid, onClose), AValModule.map(new PhotoTupleFactory(new PhotoUpdater(photo)), photo)));
                builder.OpenComponent<MudDialog>(index);
                int next = new TitleContentRenderer(title).Invoke(comp, builder, index + 1);
                next = new DialogContentBuilder(content).Invoke(comp, builder, next);
                // DialogActions is its own RenderFragment, so its numbering restarts at 0. It
                // takes next, the component then closes, and next + 1 is returned.
                builder.AddAttribute(next, "DialogActions", new RenderFragment(tb => actions.Invoke(comp, tb, 0)));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }

    internal static partial class FileUploadRenderers
    {
        internal sealed partial class FileUploadArgs
        {
            /// <summary>
            /// Reads the chosen file (at most maxSize bytes) and uploads it; with preview, or when
            /// the upload fails, the upload dialog opens instead (with the error). A failure to read
            /// goes to onError.
            /// </summary>
            internal async Task Invoke(IBrowserFile file)
            {
                // The try covers the read, the upload and the opening of either dialog, so an
                // exception from any of these ends in the catch.
                try
                {
                    // A file larger than maxSize bytes makes the read fail. That failure lands in
                    // the catch and in onError rather than in a dialog.
                    using var stream = file.OpenReadStream(maxSize);
                    // The whole file is buffered in memory before upload, so maxSize also bounds
                    // this buffer.
                    using var memory = new System.IO.MemoryStream();
                    await stream.CopyToAsync(memory);
                    var data = new InputFileData(file.Name, file.ContentType, memory.ToArray());
                    var options = new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true };
                    // With preview, nothing is uploaded here; the dialog receives upload, the
                    // confirm label and the data.
                    if (preview)
                    {
                        Dialogs.ShowFunDialog(dialog, options, new DialogRenderFuncNoError(upload, confirmBtnLabel, data));
                        return;
                    }
                    var result = await upload.Invoke(data);
                    // On Ok nothing more happens. On Error the dialog opens with the same upload
                    // and data plus the error message.
                    if (result.IsError)
                        Dialogs.ShowFunDialog(dialog, options, new DialogRenderFunc(upload, confirmBtnLabel, data, result.ErrorValue));
                }
                catch (Exception e)
                {
                    // With onError None, the exception is dropped and nothing is shown.
                    if (onError != null)
                        onError.Value.Invoke(e);
                }
            }
        }

        internal sealed partial class FileUploadButtonArgs
        {
            /// <summary>The file upload of MudBlazor 7 with the button (or icon button) as its activator.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudFileUpload<IBrowserFile>>(index);
                // containerStyle None falls back to IdentityAttrFragmentA in place of a style
                // fragment.
                AttrRenderFragment style = containerStyle == null ? IdentityAttrFragmentA.Invoke : containerStyle.Value;
                // FilesChangedFragment writes the style attributes and FilesChanged from index + 1
                // and returns the next free number. Disabled and ActivatorContent take next and
                // next + 1, so next + 2 is returned.
                int next = new FilesChangedFragment(upload, onError, confirmBtnLabel, dialog, preview, maxSize, style).Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Disabled", isDisabled);
                // Text is handed to LabelFragmentBuilder.Invoke as the id the activator's for
                // attribute points at. comp goes in as Some so the button's events reach this
                // component.
                builder.AddAttribute(next + 1, "ActivatorContent", new LabelFragmentBuilder(label, startIcon, Size, fullwidth, variant, isDisabled, FSharpOption<IComponent>.Some(comp)).Invoke(Text));
                builder.CloseComponent();
                return next + 2;
            }
        }

        internal sealed partial class UploadClickArgs
        {
            /// <summary>Uploads the file under the edited title; closes on success, else shows the error.</summary>
            internal async Task Invoke(MouseEventArgs args)
            {
                // Only the name changes: the title's current value replaces it, while the content
                // type and bytes stay those of the picked file.
                var result = await upload.Invoke(new InputFileData(title.Value, inputFileData.contentType, inputFileData.data));
                // close receives unit (null). An Error is stored in errorMsg inside a transaction,
                // so the alert bound to it shows the message, and close is not called.
                if (result.IsOk)
                    close.Invoke(null);
                else
                    TransactionModule.transact(new SetErrorAction(errorMsg, result.ErrorValue));
            }
        }
    }
}
