/*
 * Renders a vertical, selectable list into a Blazor RenderTreeBuilder, and a text-filtered version
 * of that list with a search field above it. Every fragment has the shape (component, builder,
 * index) → next index: it writes sequence numbers starting at the index it is given and returns
 * the first one it left free. FilterableItemsFunc maps an adaptive item list through the current
 * filter text, builds a FilterableListState over the items it keeps, and puts a MudTextField
 * first. FilterTupleFactory pairs that text with a setter. TransactStringSetter writes new text
 * into a ChangeableValue inside a transaction, so views that depend on it are recomputed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace AutocompleteRendering
{
    /// <summary>
    /// The closures of ListView (missing from the first commit; written from ListView.cs): the
    /// list itself, and the text filter above it.
    /// </summary>
    internal static class ItemRenderers
    {
        /// <summary>
        /// Header, then one row per item (left actions, content, right actions; a click selects the
        /// item, a selected row is highlighted), then the actions.
        /// </summary>
        internal sealed class FilterableListState<T>
        {
            /// <summary>
            /// Enumerated once per render, and its enumeration order is the row order.
            /// </summary>
            public ICollection<T> items;
            public FSharpFunc<T, NodeRenderFragment> itemContent;
            public FSharpOption<FSharpFunc<T, bool>> itemSelected;
            /// <summary>
            /// When this is present it wins over itemSelected, and the rows follow changes to the
            /// adaptive flag.
            /// </summary>
            public FSharpOption<FSharpFunc<T, IAdaptiveValue<bool>>> itemSelectedVal;
            public FSharpOption<FSharpFunc<T, NodeRenderFragment>> leftItemActions;
            public FSharpOption<FSharpFunc<T, NodeRenderFragment>> rightItemActions;
            public FSharpOption<NodeRenderFragment> headerContent;
            public FSharpOption<NodeRenderFragment> actionsContent;
            public FSharpOption<FSharpFunc<T, Unit>> onSelect;
            /// <summary>
            /// Applied by invoking it on a fresh StringBuilder and appending the text after the
            /// fixed flex-column style. For example, if it writes "height: 200px; ", the div gets
            /// "display: flex; flex-direction: column; height: 200px; ".
            /// </summary>
            public FSharpOption<CombineKeyValue> containerStyle;

            public FilterableListState(ICollection<T> items, FSharpFunc<T, NodeRenderFragment> itemContent, FSharpOption<FSharpFunc<T, bool>> itemSelected, FSharpOption<FSharpFunc<T, IAdaptiveValue<bool>>> itemSelectedVal, FSharpOption<FSharpFunc<T, NodeRenderFragment>> leftItemActions, FSharpOption<FSharpFunc<T, NodeRenderFragment>> rightItemActions, FSharpOption<NodeRenderFragment> headerContent, FSharpOption<NodeRenderFragment> actionsContent, FSharpOption<FSharpFunc<T, Unit>> onSelect, FSharpOption<CombineKeyValue> containerStyle)
            {
                this.items = items;
                this.itemContent = itemContent;
                this.itemSelected = itemSelected;
                this.itemSelectedVal = itemSelectedVal;
                this.leftItemActions = leftItemActions;
                this.rightItemActions = rightItemActions;
                this.headerContent = headerContent;
                this.actionsContent = actionsContent;
                this.onSelect = onSelect;
                this.containerStyle = containerStyle;
            }

            /// <summary>
            /// Numbering goes as follows: the container div takes index, style takes index+1, class
            /// takes index+2, and the header starts at index+3. With index 0 and no header, the
            /// first row's wrapper div is 3 and its row starts at 4. Each later step takes the
            /// number the previous one returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                var style = "display: flex; flex-direction: column; ";
                // An F# None is null, so this null test is the IsNone check; the same holds for
                // every option field here.
                if (containerStyle != null)
                    style += containerStyle.Value.Invoke(new StringBuilder()).ToString();
                builder.AddAttribute(index + 1, "style", style);
                builder.AddAttribute(index + 2, "class", "list-view");
                int next = headerContent == null ? index + 3 : headerContent.Value.Invoke(comp, builder, index + 3);
                foreach (var item in items)
                {
                    builder.OpenElement(next, "div");
                    // Not static: a row at the same place shows the item now there (a reloaded
                    // list may come in another order).
                    if (itemSelectedVal != null)
                        next = new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(false), null).Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(selected => row(item, selected)), itemSelectedVal.Value.Invoke(item))).Invoke(comp, builder, next + 1);
                    else
                        next = row(item, itemSelected != null && itemSelected.Value.Invoke(item)).Invoke(comp, builder, next + 1);
                    builder.CloseElement();
                }
                // Actions go after the last row and stay inside the container div, which closes
                // only after them.
                next = actionsContent == null ? next : actionsContent.Value.Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }

            /// <summary>
            /// Inside a row, the div takes index, class takes index+1, style takes index+2 and
            /// onclick takes index+3. index+3 is used up even without onSelect, so left actions
            /// always start at index+4. With index 10 and no left actions, the content wrapper is
            /// 14, its style is 15 and the item content starts at 16.
            /// </summary>
            NodeRenderFragment row(T item, bool selected) => (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "class", selected ? "list-view-item mud-theme-primary" : "list-view-item");
                builder.AddAttribute(index + 2, "style", "display: flex; align-items: center; gap: 4px; padding: 4px 8px; cursor: pointer; ");
                if (onSelect != null)
                    builder.AddAttribute(index + 3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, _ => onSelect.Value.Invoke(item)));
                int next = leftItemActions == null ? index + 4 : leftItemActions.Value.Invoke(item).Invoke(comp, builder, index + 4);
                // flex: 1 lets the content take the spare width, which pushes the right actions to
                // the row's end.
                builder.OpenElement(next, "div");
                builder.AddAttribute(next + 1, "style", "flex: 1; ");
                next = itemContent.Invoke(item).Invoke(comp, builder, next + 2);
                builder.CloseElement();
                next = rightItemActions == null ? next : rightItemActions.Value.Invoke(item).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            };
        }

        /// <summary>The filter field with the list of the items filterFn keeps for its text.</summary>
        internal sealed class FilterableItemsFunc<T> : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<FSharpList<T>> items;
            /// <summary>
            /// Curried: the filter text yields a predicate once per recomputation, and that
            /// predicate is then applied to each item.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<T, bool>> filterFn;
            public FSharpFunc<T, NodeRenderFragment> itemView;
            public FSharpOption<FSharpFunc<T, bool>> itemSelected;
            public FSharpOption<FSharpFunc<T, IAdaptiveValue<bool>>> itemSelectedVal;
            /// <summary>
            /// Passed as the rightItemActions argument of FilterableListState, so these actions
            /// render after the content.
            /// </summary>
            public FSharpOption<FSharpFunc<T, NodeRenderFragment>> itemActions;
            public FSharpOption<FSharpFunc<T, NodeRenderFragment>> leftItemActions;
            public FSharpOption<NodeRenderFragment> headerContent;
            public FSharpOption<NodeRenderFragment> actionsContent;
            public FSharpOption<FSharpFunc<T, Unit>> onSelect;
            public FSharpOption<CombineKeyValue> containerStyle;

            public FilterableItemsFunc(IAdaptiveValue<FSharpList<T>> items, FSharpFunc<string, FSharpFunc<T, bool>> filterFn, FSharpFunc<T, NodeRenderFragment> itemView, FSharpOption<FSharpFunc<T, bool>> itemSelected, FSharpOption<FSharpFunc<T, IAdaptiveValue<bool>>> itemSelectedVal, FSharpOption<FSharpFunc<T, NodeRenderFragment>> itemActions, FSharpOption<FSharpFunc<T, NodeRenderFragment>> leftItemActions, FSharpOption<NodeRenderFragment> headerContent, FSharpOption<NodeRenderFragment> actionsContent, FSharpOption<FSharpFunc<T, Unit>> onSelect, FSharpOption<CombineKeyValue> containerStyle)
            {
                this.items = items;
                this.filterFn = filterFn;
                this.itemView = itemView;
                this.itemSelected = itemSelected;
                this.itemSelectedVal = itemSelectedVal;
                this.itemActions = itemActions;
                this.leftItemActions = leftItemActions;
                this.headerContent = headerContent;
                this.actionsContent = actionsContent;
                this.onSelect = onSelect;
                this.containerStyle = containerStyle;
            }

            /// <summary>
            /// The filter text is fixed for each call, and the returned value tracks only items. A
            /// changed text therefore takes a new call with a new tuple.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> filter) =>
                AValModule.map(FuncConvert.FromFunc<FSharpList<T>, NodeRenderFragment>(all =>
                {
                    // For example, with text "ab" and a filter that keeps items containing it,
                    // [abc, xyz] becomes [abc]. What an empty text keeps depends only on filterFn.
                    var keep = filterFn.Invoke(filter.Item1);
                    // ToList takes a snapshot, so the list renders the items kept at this
                    // recomputation even if the source moves on.
                    var shown = all.Where(x => keep.Invoke(x)).ToList();
                    // A new list state is built each time items change, and the method group
                    // becomes the NodeRenderFragment.
                    NodeRenderFragment list = new FilterableListState<T>(shown, itemView, itemSelected, itemSelectedVal, leftItemActions, itemActions, headerContent, actionsContent, onSelect, containerStyle).Invoke;
                    return (comp, builder, index) =>
                    {
                        // The text field takes index, its six attributes take index+1 to index+6,
                        // and the list starts at index+7.
                        builder.OpenComponent<MudTextField<string>>(index);
                        builder.AddAttribute(index + 1, "Value", filter.Item1);
                        builder.AddAttribute(index + 2, "ValueChanged", EventCallback.Factory.Create<string>(comp, x => filter.Item2.Invoke(x)));
                        // Immediate makes MudTextField raise ValueChanged on each keystroke rather
                        // than on blur, so the filter follows the typing.
                        builder.AddAttribute(index + 3, "Immediate", true);
                        builder.AddAttribute(index + 4, "Adornment", Adornment.Start);
                        builder.AddAttribute(index + 5, "AdornmentIcon", Icons.Material.Filled.Search);
                        builder.AddAttribute(index + 6, "Margin", Margin.Dense);
                        builder.CloseComponent();
                        return list.Invoke(comp, builder, index + 7);
                    };
                }), items);
        }

        internal sealed class TransactStringSetter : FSharpFunc<string, Unit>
        {
            public ChangeableValue<string> filter;

            public TransactStringSetter(ChangeableValue<string> filter)
            {
                this.filter = filter;
            }

            /// <summary>
            /// The write runs inside transact, which FSharp.Data.Adaptive requires for changing a
            /// ChangeableValue. Dependents are marked out of date when the transaction ends.
            /// </summary>
            public override Unit Invoke(string x) =>
                TransactionModule.transact(FuncConvert.FromFunc(() => { filter.Value = x; return (Unit)null; }));
        }

        internal sealed class FilterTupleFactory : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<string, Unit> setFilter;

            public FilterTupleFactory(FSharpFunc<string, Unit> setFilter)
            {
                this.setFilter = setFilter;
            }

            /// <summary>
            /// Every tuple shares the same setter and only the text differs; for example, "ab"
            /// gives ("ab", setFilter).
            /// </summary>
            public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x) => Tuple.Create(x, setFilter);
        }
    }
}
