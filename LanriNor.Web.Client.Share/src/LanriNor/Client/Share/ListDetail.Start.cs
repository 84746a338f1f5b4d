using System;
using System.Threading.Tasks;
using AutocompleteRendering;
using Fun.Blazor;
using Fun.Css.Internal;
using MudBlazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share;

// The start the first commit lacks: ListDetail had no constructor (so @this and initCount were
// never set) and nothing subscribed to the window size its layout reads.
public partial class ListDetail<T>
{
    public ListDetail()
    {
        @this = new FSharpRef<ListDetail<T>>(null);
        @this.contents = this;
        // Below the medium breakpoint the list and the detail take turns instead of standing side
        // by side; until the viewport answers, the window counts as wide.
        breakpoint = 960;
        windowWidth = int.MaxValue;
        listOnLeftFlag = true;
        unSelectAction = FuncConvert.FromAction(() => { });
        containerStyleValue = sb => sb;
        listStyleValue = sb => sb;
        detailStyleValue = sb => sb;
        initCount = 1;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender && ResizeService != null)
        {
            var id = Guid.NewGuid();
            subId = FSharpOption<Guid>.Some(id);
            await ResizeService.SubscribeAsync(id, new Action<BrowserViewportEventArgs>(e => { if (e.BrowserWindowSize != null) setWidth(e.BrowserWindowSize.Width); }), null, true);
        }
    }
}
