using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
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
                hook.AddDispose(new VideoStream { js = js, videoRef = videoRef });
                _ = start();
                return null;
            }

            async Task start()
            {
                var error = await js.InvokeAsync<string>("ioUtils.startVideo", videoRef.contents.Value);
                if (!string.IsNullOrEmpty(error))
                    TransactionModule.transact(new ErrorMessageSetter(errorMsg, FSharpOption<string>.Some(error)));
            }
        }

        /// <summary>Takes the video's current frame (drawn on the canvas) as JPEG bytes.</summary>
        internal static async Task gqj(FSharpFunc<byte[], Unit> onPhotoTaken, IJSRuntime js, FSharpRef<FSharpOption<ElementReference>> videoRef, FSharpRef<FSharpOption<ElementReference>> canvasRef, Unit _arg)
        {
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
                NodeRenderFragment field = new TextFieldFragment(tupledArg.Item1, tupledArg.Item2).Invoke;
                NodeRenderFragment preview = (inputFileData.contentType ?? "").StartsWith("image/")
                    ? new ImagePreviewFragment(inputFileData).Invoke
                    : IdentityAttrFragmentA.Invoke;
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
                if (step.IsEditing && inputRef.contents != null)
                    _ = inputRef.contents.Value.FocusAsync().AsTask();
                return null;
            }
        }

        internal sealed partial class IdentityTaskFunc<T>
        {
            public override Task<IEnumerable<T>> Invoke(Task<IEnumerable<T>> x) => x;
        }
    }
}
