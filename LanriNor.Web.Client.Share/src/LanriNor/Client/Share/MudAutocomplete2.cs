using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Share
{
    /// <summary>
    /// The MudAutocomplete the step inputs and the site selector render (missing from the first
    /// commit): MudBlazor's autocomplete, which a scanner drives through makeScannerSupport.
    /// </summary>
    public class MudAutocomplete2<T> : MudAutocomplete<T>
    {
        // An item taken from the open list (Enter, Tab, a click, makeScannerSupport's first item)
        // is handed on even when it equals the Value, which MudBlazor hands on only when it
        // differs: a step gone back to keeps its text as the Value.
        protected override Task SetValueAsync(T value, bool updateText = true, bool force = false) => base.SetValueAsync(value, updateText, force || Open);
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class AutoCompleteInternalUtils
    {
        /// <summary>
        /// A scanner types its code and then Enter, often before the search has answered: on Enter,
        /// while the input is not ready yet, the first item the search gives for the typed text is
        /// selected.
        /// </summary>
        public static async Task makeScannerSupport<T>(FSharpFunc<Unit, FSharpOption<MudAutocomplete<T>>> getRef, FSharpFunc<MudAutocomplete<T>, bool> isReady, KeyboardEventArgs args)
        {
            if (args.Key != "Enter" && args.Key != "NumpadEnter")
                return;
            var autocomplete = getRef.Invoke(null);
            // Nothing typed (the Enter was the one that took an item, and the step, taken, emptied
            // the input): the search would give every item and the first (the 'book' command) would
            // be taken unasked.
            if (autocomplete == null || isReady.Invoke(autocomplete.Value) || autocomplete.Value.SearchFunc == null || string.IsNullOrEmpty(autocomplete.Value.Text))
                return;
            var found = await autocomplete.Value.SearchFunc(autocomplete.Value.Text ?? "", CancellationToken.None);
            var first = found == null ? null : found.Take(1).ToList();
            if (first != null && first.Count == 1)
                await autocomplete.Value.SelectOptionAsync(first[0]);
        }
    }
}
