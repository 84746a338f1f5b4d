/*
 * A MudBlazor input whose bound value is an optional T. It keeps a text buffer (currentValue)
 * apart from Value, plus an items array that the keyboard and selection methods search by
 * position. Selecting an item writes its ToStringFunc text into the buffer and raises ValueChanged
 * with Some item. Closing the menu, committing an empty buffer, or receiving parameters rebuilds
 * the buffer from Value. Rendering is handed to an AutocompleteRenderer that is built around this
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.Blazor;

namespace LanriNor.Client.Share;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public partial class Autocomplete<T> : MudBlazor.MudBaseInput<FSharpOption<T>>
{
    /// <summary>
    /// Supplies the first number of every item id that MakeItemId builds.
    /// </summary>
    internal int keySeed;
    internal bool isMenuOpen;
    /// <summary>
    /// Text shown in the input. It can differ from Value while the user types or moves through
    /// items, until an item is selected or the buffer is rebuilt from Value.
    /// </summary>
    internal string currentValue;
    /// <summary>
    /// Candidate items. The indices used by MakeItemId and SelectNext are positions in this array.
    /// </summary>
    internal T[] items;
    internal FSharpOption<MudBlazor.MudInput<string>> inputRef;
    internal int inputRefreshKey;
    internal bool clearable;
    internal int maxHeight;
    internal FSharpFunc<string, Task<IEnumerable<T>>> searchFunc;
    internal FSharpFunc<Unit, Unit> onClearButtonClick;
    internal FSharpFunc<T, string> toStringFunc;
    internal FSharpFunc<T, object> key;
    internal FSharpFunc<T, NodeRenderFragment> itemTemplate;
    internal MudBlazor.IScrollManager scrollManager;

    /// <summary>
    /// If true, shows clear button
    /// </summary>
    [Parameter]
    public bool Clearable
    {
        get
        {
            return clearable;
        }
        set
        {
            clearable = value;
        }
    }

    [Parameter]
    public int MaxHeight
    {
        get
        {
            return maxHeight;
        }
        set
        {
            maxHeight = value;
        }
    }

    /// <summary>
    /// Search Function
    /// </summary>
    [Parameter]
    public FSharpFunc<string, Task<IEnumerable<T>>> SearchFunc
    {
        get
        {
            return searchFunc;
        }
        set
        {
            searchFunc = value;
        }
    }

    /// <summary>
    /// Callback function for when the clear button is clicked.
    /// </summary>
    [Parameter]
    public FSharpFunc<Unit, Unit> OnClearButtonClick
    {
        get
        {
            return onClearButtonClick;
        }
        set
        {
            onClearButtonClick = value;
        }
    }

    /// <summary>
    /// Default converter
    /// </summary>
    [Parameter]
    public FSharpFunc<T, string> ToStringFunc
    {
        get
        {
            return toStringFunc;
        }
        set
        {
            toStringFunc = value;
        }
    }

    [Parameter]
    public FSharpFunc<T, object> Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
        }
    }

    /// <summary>
    /// Template of selection item
    /// </summary>
    [Parameter]
    public FSharpFunc<T, NodeRenderFragment> ItemTemplate
    {
        get
        {
            return itemTemplate;
        }
        set
        {
            itemTemplate = value;
        }
    }

    [Inject]
    public MudBlazor.IScrollManager ScrollManager
    {
        get
        {
            return scrollManager;
        }
        set
        {
            scrollManager = value;
        }
    }

    public string MakeItemId(int index)
    {
        // Formats keySeed and the index with the F# sprintf pattern. For example, keySeed 3 and
        // index 2 give auto-item-3-2, and index -1 gives auto-item-3--1.
        var makeLenString = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, string>>, Unit, string, string>("auto-item-%d-%d"));
        return FSharpFunc<int, int>.InvokeFast(makeLenString, keySeed, index);
    }

    public string MakeItemId(FSharpOption<T> value)
    {
        // Stays -1 when value is None or when no element of items satisfies the equality predicate
        // built from the value.
        int index = -1;
        if (value != null)
        {
            var itemIndex = SeqModule.TryFindIndex<T>(new AutocompleteRendering.AutocompleteClosures.EqualityPredicate<T>(value.Value), items);
            if (itemIndex != null)
                index = itemIndex.Value;
        }
        return MakeItemId(index);
    }

    public void CloseMenu()
    {
        // Closing throws away the buffer: currentValue is rebuilt from Value (empty for None), so
        // typed text that was never selected is lost.
        isMenuOpen = false;
        var matchValue = Value;
        var toString = ToStringFunc;
        currentValue = matchValue == null ? "" : toString.Invoke(matchValue.Value);
        inputRefreshKey = inputRefreshKey + 1;
    }

    public void OnSelect(T x)
    {
        // The buffer is updated and the menu closed before ValueChanged is raised. The returned
        // task is not awaited, so this method returns before the parent handles the change.
        currentValue = ToStringFunc.Invoke(x);
        isMenuOpen = false;
        var _ = ValueChanged.InvokeAsync(FSharpOption<T>.Some(x));
    }

    public void SelectNext([OptionalArgument] FSharpOption<bool> down = null)
    {
        // Takes the index of the first item that the match predicate built from this instance
        // accepts, or -1 when none does.
        var matchValue = SeqModule.TryFindIndex<T>(new AutocompleteRendering.AutocompleteClosures.ItemMatchPredicate<T>(this), items);
        var index = matchValue == null ? -1 : matchValue.Value;
        int index_1;
        // None keeps the matched index, true moves one down and false moves one up. With items
        // [a,b,c] and a match at 1, down=true picks c and down=false picks a. With no match,
        // down=true picks a and down=false gives -2.
        if (down == null)
            index_1 = index;
        else
            index_1 = down.Value ? index + 1 : index - 1;
        // TryItem returns None for -2 or for any index past the end, so at either end of the list
        // the buffer is left as it is.
        var next = SeqModule.TryItem<T>(index_1, items);
        if (next == null)
            return;
        currentValue = ToStringFunc.Invoke(next.Value);
        // The scroll task is started but not awaited.
        var _ = ScrollToCurrent();
    }

    public void SelectCurrent()
    {
        var text = currentValue;
        // A non-empty buffer commits the first item that the contains-predicate accepts for that
        // text, and with no match the typed text stays. An empty buffer restores the text of Value
        // instead.
        if (!string.IsNullOrEmpty(text))
        {
            var matchValue = SeqModule.TryFind<T>(new AutocompleteRendering.AutocompleteClosures.ItemContainsPredicate<T>(this, text), items);
            if (matchValue != null)
                OnSelect(matchValue.Value);
        }
        else
        {
            var value = Value;
            var toString = ToStringFunc;
            currentValue = value == null ? "" : toString.Invoke(value.Value);
        }
        // Incremented on both branches, including when nothing was selected.
        inputRefreshKey = inputRefreshKey + 1;
    }

    public void OnInputKeyDown(KeyboardEventArgs e)
    {
        var matchValue = e.Key;
        // Only Tab with the menu open is handled. Every other key, and Tab with the menu closed,
        // is ignored.
        if (string.Equals(matchValue, "Tab") && isMenuOpen)
        {
            isMenuOpen = false;
            SelectCurrent();
            return;
        }
    }

    public NodeRenderFragment Render()
    {
        return new NodeRenderFragment(new AutocompleteRendering.AutocompleteClosures.AutocompleteRenderer<T>(this).Invoke);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        int seq;
        // Sequence numbering starts at 0, and the next number returned by the fragment is not
        // used.
        seq = Render().Invoke(this, builder, 0);
    }

    protected override void OnParametersSet()
    {
        // Blazor runs this each time parameters are set, so at that point the buffer is reset to
        // Value's text (empty for None), overwriting any typed text.
        var matchValue = Value;
        var toString = ToStringFunc;
        currentValue = matchValue == null ? "" : toString.Invoke(matchValue.Value);
    }
}
