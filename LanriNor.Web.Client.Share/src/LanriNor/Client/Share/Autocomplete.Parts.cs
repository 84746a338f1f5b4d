using System;
using System.Linq;
using System.Threading.Tasks;
using AutocompleteRendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share;

// The parts of Autocomplete the first commit lacks: its constructor (the F# self reference and
// the defaults its closures name) and the menu handlers its input calls.
public partial class Autocomplete<T>
{
    internal FSharpRef<Autocomplete<T>> @this;

    public Autocomplete()
    {
        @this = new FSharpRef<Autocomplete<T>>(this);
        keySeed = Random.Shared.Next(1000000);
        currentValue = "";
        items = Array.Empty<T>();
        maxHeight = 300;
        searchFunc = FuncConvert.FromFunc<string, Task<System.Collections.Generic.IEnumerable<T>>>(_ => Task.FromResult(Enumerable.Empty<T>()));
        onClearButtonClick = FuncConvert.FromAction(() => { });
        toStringFunc = AutocompleteClosures.ToStringFormatter<T>.Instance;
        key = AutocompleteClosures.BoxingFunc<T>.Instance;
        itemTemplate = new AutocompleteClosures.ItemFragmentFactory<T> { Owner = this };
    }

    /// <summary>Opens the menu with every item the search gives for an empty text.</summary>
    public async Task<Unit> OpenMenu()
    {
        items = (await SearchFunc.Invoke("")).ToArray();
        isMenuOpen = true;
        StateHasChanged();
        await ScrollToCurrent();
        return null;
    }

    /// <summary>Typing searches with the text and shows the result in the open menu.</summary>
    public async Task<Unit> OnTextChanged(string text)
    {
        currentValue = text ?? "";
        items = (await SearchFunc.Invoke(currentValue)).ToArray();
        isMenuOpen = true;
        StateHasChanged();
        return null;
    }

    /// <summary>Arrows move through the menu (down opens it), Enter selects, Escape closes.</summary>
    public async Task<Unit> OnInputKeyUp(KeyboardEventArgs e)
    {
        switch (e.Key)
        {
            case "ArrowDown":
                if (!isMenuOpen)
                    await OpenMenu();
                else
                    SelectNext(FSharpOption<bool>.Some(true));
                break;
            case "ArrowUp":
                SelectNext(FSharpOption<bool>.Some(false));
                break;
            case "Enter":
            case "NumpadEnter":
                isMenuOpen = false;
                SelectCurrent();
                break;
            case "Escape":
                CloseMenu();
                break;
            default:
                return null;
        }
        StateHasChanged();
        return null;
    }

    /// <summary>Scrolls the menu to the item whose text is in the input.</summary>
    internal async Task ScrollToCurrent()
    {
        var index = SeqModule.TryFindIndex(new AutocompleteClosures.ItemMatchPredicate<T>(this), items);
        if (index != null && ScrollManager != null)
            await ScrollManager.ScrollToListItemAsync(MakeItemId(index.Value));
    }
}
