using Microsoft.JSInterop;

namespace LanriNor.Client.Share
{
    public static partial class JsInterop
    {
        /// <summary>The WebAssembly client (the login views' name for an in-process JS runtime).</summary>
        public static bool IsWasm(IJSRuntime js) => IsInProcessRuntime(js);
    }
}
