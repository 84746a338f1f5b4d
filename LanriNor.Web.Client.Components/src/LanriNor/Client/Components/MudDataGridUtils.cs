/*
 * Builds a MudDataGrid TemplateColumn that shows a check box per row, bound to a list of row keys.
 * The column reads the key list and the current selection from adaptive values when it renders. It
 * writes changes back only through setSelected, so the caller owns the selection state.
 * Single-select mode drops the header box, and a row's box then replaces the whole selection.
 */
using System;
using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components
{
    /// <summary>
    /// Data-grid column helpers the tables call; missing from the first commit.
    /// </summary>
    public static class MudDataGridUtils
    {
        /// <summary>
        /// A check-box column bound to a selection of row keys: the header box selects all keys
        /// (or none), each row's box adds or removes its key. With singleSelect a row's box makes
        /// it the only selection and the header has no box.
        /// </summary>
        public static NodeRenderFragment SelectableColumn<TKey, TItem>(FSharpFunc<TItem, TKey> key, IAdaptiveValue<FSharpList<TKey>> allKeys, IAdaptiveValue<FSharpList<TKey>> selected, FSharpFunc<FSharpList<TKey>, Unit> setSelected, [OptionalArgument] FSharpOption<bool> singleSelect)
        {
            // A None or Some false singleSelect means multi-select.
            bool single = singleSelect != null && singleSelect.Value;
            // The column's attributes take index to index + 4, and the method returns index + 5.
            return (comp, builder, index) =>
            {
                builder.OpenComponent<TemplateColumn<TItem>>(index);
                builder.AddAttribute(index + 1, "Sortable", false);
                builder.AddAttribute(index + 2, "Filterable", false);
                builder.AddAttribute(index + 3, "HeaderTemplate", (RenderFragment<HeaderContext<TItem>>)(_ => tb =>
                {
                    // In single-select mode the header renders nothing, so there is no select-all
                    // box.
                    if (single) { return; }
                    // Both values are read with AdaptiveToken.Top, which gives the current value
                    // without registering a dependency.
                    var all = allKeys.GetValue(AdaptiveToken.Top);
                    var current = selected.GetValue(AdaptiveToken.Top);
                    // The box is ticked only when there is at least one key and every key is
                    // selected. For example, keys [1;2] with selection [2;1;3] give true. An empty
                    // key list gives false, whatever the selection.
                    bool allSelected = !all.IsEmpty && all.All(k => current.Contains(k));
                    tb.OpenComponent<MudCheckBox<bool>>(0);
                    tb.AddAttribute(1, "Value", allSelected);
                    // Ticking selects every key as they stand at click time, and unticking clears
                    // the selection.
                    tb.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(v =>
                        setSelected.Invoke(v ? allKeys.GetValue(AdaptiveToken.Top) : FSharpList<TKey>.Empty))));
                    tb.CloseComponent();
                }));
                builder.AddAttribute(index + 4, "CellTemplate", (RenderFragment<CellContext<TItem>>)(ctx => tb =>
                {
                    // The row's key comes from the caller's key function, and the box is ticked
                    // when the selection contains it.
                    TKey k = key.Invoke(ctx.Item);
                    var current = selected.GetValue(AdaptiveToken.Top);
                    tb.OpenComponent<MudCheckBox<bool>>(0);
                    tb.AddAttribute(1, "Value", current.Contains(k));
                    tb.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(v =>
                    {
                        // The selection is re-read at click time, so changes made since this cell
                        // rendered are kept.
                        var now = selected.GetValue(AdaptiveToken.Top);
                        // Every other key except this row's is kept, compared with Equals. This
                        // also removes duplicate entries of the row's key.
                        var others = ListModule.Filter(FuncConvert.FromFunc<TKey, bool>(x => !Equals(x, k)), now);
                        // Unticking gives the others. Ticking in single mode gives just [k], and
                        // in multi mode puts k in front of the others. For example, with [3;5] and
                        // row 5 being ticked, the result is [5;3] and never holds 5 twice.
                        setSelected.Invoke(!v ? others : single ? FSharpList<TKey>.Cons(k, FSharpList<TKey>.Empty) : FSharpList<TKey>.Cons(k, others));
                    })));
                    tb.CloseComponent();
                }));
                builder.CloseComponent();
                return index + 5;
            };
        }
    }
}
