using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;

namespace LanriNor.Client.Share;

/// <summary>
/// The camera QR code reader (missing from the first commit; written from the simple scanner,
/// its caller): the shipped html5-qrcode reads the camera into this component's element, and each
/// code read is handed to OnQrcodeExtracted. A camera that cannot start shows its error text.
/// </summary>
public class QrcodeScanner : ComponentBase, IAsyncDisposable
{
    [Inject] public IJSRuntime JS { get; set; }

    [Parameter] public FSharpFunc<string, Unit> OnQrcodeExtracted { get; set; }

    readonly string id = "qrcode-scanner-" + Guid.NewGuid().ToString("N");
    DotNetObjectReference<QrcodeScanner> selfRef;
    string error = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", id);
        builder.AddAttribute(2, "style", "width: 100%; max-width: 480px; margin: auto; ");
        builder.CloseElement();
        if (error != "")
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mud-error-text");
            builder.AddContent(5, error);
            builder.CloseElement();
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender) return;
        selfRef = DotNetObjectReference.Create(this);
        error = await JS.InvokeAsync<string>("qrcodeScanner.start", selfRef, id);
        if (error != "") StateHasChanged();
    }

    [JSInvokable]
    public void Extracted(string code) => OnQrcodeExtracted?.Invoke(code);

    public async ValueTask DisposeAsync()
    {
        try { await JS.InvokeVoidAsync("qrcodeScanner.stop", id); } catch (JSDisconnectedException) { }
        selfRef?.Dispose();
    }
}
