using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;

namespace LanriNor.Client.Share
{
    // The JS calls of JsInterop the first commit lacks; the functions are in wwwroot/index.js and
    // wwwroot/image-zoom.js.
    public static partial class JsInterop
    {
        /// <summary>The light app runs on the server, where the JS runtime is not in-process.</summary>
        public static bool IsLightApp(IJSRuntime js) => !IsInProcessRuntime(js);

        /// <summary>Pan and zoom on the photo viewer's image, driven by its three buttons.</summary>
        public static ValueTask<bool> gwn(IJSRuntime js, ElementReference img, ElementReference zoomIn, ElementReference zoomOut, ElementReference reset) =>
            js.InvokeAsync<bool>("imageZoom.init", img, zoomIn, zoomOut, reset);

        /// <summary>Dragging the element moves its placed container and reports it to bar.Moved.</summary>
        public static ValueTask MakeMovedBarByRef<T>(IJSRuntime js, DotNetObjectReference<T> bar, ElementReference element) where T : class =>
            js.InvokeVoidAsync("moveOrResize.moved", bar, element);

        /// <summary>Dragging the element resizes its placed container and reports it to bar.Resized.</summary>
        public static ValueTask MakeResizedBarByRef<T>(IJSRuntime js, DotNetObjectReference<T> bar, ElementReference element) where T : class =>
            js.InvokeVoidAsync("moveOrResize.resized", bar, element);

        /// <summary>The images matching selector (all images for None) open zoomed on a click.</summary>
        public static ValueTask highlight(IJSRuntime js, FSharpOption<string> selector) =>
            js.InvokeVoidAsync("highlight", selector == null ? "img" : selector.Value);
    }
}
