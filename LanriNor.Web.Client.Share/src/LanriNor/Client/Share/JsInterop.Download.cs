using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace LanriNor.Client.Share
{
    // The file save the grid export (003 GridExport) needs; the function is in wwwroot/index.js.
    public static partial class JsInterop
    {
        /// <summary>The browser saves text as a file named fileName.</summary>
        public static ValueTask downloadTextFile(IJSRuntime js, string fileName, string text) =>
            js.InvokeVoidAsync("downloadTextFile", fileName, text);
    }
}
