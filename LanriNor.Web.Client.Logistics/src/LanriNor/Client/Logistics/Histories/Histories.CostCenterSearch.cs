/*
 * Builds the pieces of a transaction history grid as small closure objects: a wear-part column
 * whose cells turn a part's optional wear-part value into a label, and the handlers for a cost
 * center autocomplete that filters a column by caption. The renderer types follow one convention:
 * Invoke receives a render-tree sequence index, writes what it needs, and returns the next free
 * index, so wrappers can be nested and each one appends its attribute after the inner one.
 * Predicates, selectors and lookups over CostCenter records are FSharpFunc subclasses that F# list
 * and option code can call, and an F# None is a null reference throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics.Histories
{
    using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record
    public static partial class Histories
    {
        /// <summary>
        /// Renders a single span holding a wear-part label for one grid row. The label stays empty
        /// when the row has no partInfo, its wearPartValue is null, or no wear-part type entry is
        /// found.
        /// </summary>
        internal sealed class WearPartSpanRenderer
        {
            public FSharpList<Tuple<int, string>> wearPartTypes;
            public CellContext<TransactionItem> ctx;
            public FSharpOption<IComponent> comp;

            public WearPartSpanRenderer(FSharpList<Tuple<int, string>> wearPartTypes, CellContext<TransactionItem> ctx, FSharpOption<IComponent> comp)
            {
                this.wearPartTypes = wearPartTypes;
                this.ctx = ctx;
                this.comp = comp;
            }

            /// <summary>
            /// The sequence numbers 0 and 1 are fixed because they only need to be unique within
            /// this fragment. The label is the string half (Item2) of the first wearPartTypes entry
            /// that PartFilterPredicate accepts for this row's PartInfo.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.OpenElement(0, "span");
                string wearPartRender = string.Empty;
                FSharpOption<PartInfo> partInfo = ctx.Item.partInfo;
                if (partInfo != null && partInfo.Value.wearPartValue.HasValue)
                {
                    FSharpOption<Tuple<int, string>> found = SeqModule.TryFind(new PartFilterPredicate(partInfo.Value), wearPartTypes);
                    if (found != null)
                    {
                        wearPartRender = found.Value.Item2;
                    }
                }
                tb.AddContent(1, wearPartRender);
                tb.CloseElement();
            }
        }

        /// <summary>
        /// Turns a CellContext into a RenderFragment, so a new span renderer is made for each row
        /// with the row's context.
        /// </summary>
        internal sealed class WearPartCellFragment
        {
            public FSharpList<Tuple<int, string>> wearPartTypes;
            public FSharpOption<IComponent> comp;

            public WearPartCellFragment(FSharpList<Tuple<int, string>> wearPartTypes, FSharpOption<IComponent> comp)
            {
                this.wearPartTypes = wearPartTypes;
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<TransactionItem> ctx)
            {
                // Unwraps the optional component and wraps it again so the span renderer gets it
                // as an option.
                IComponent component = comp != null ? comp.Value : null;
                return new RenderFragment(new WearPartSpanRenderer(wearPartTypes, ctx, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        /// <summary>
        /// Adds a PropertyColumn over TransactionItem with an int? wear-part value, a translated
        /// title, a filter template built from wearPartTypes, and the per-row cell template.
        /// </summary>
        internal sealed class WearPartColumnRenderer
        {
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpList<Tuple<int, string>> wearPartTypes;

            public WearPartColumnRenderer(Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> wearPartTypes)
            {
                this.i18n = i18n;
                this.wearPartTypes = wearPartTypes;
            }

            /// <summary>
            /// The component opens at index and its attributes start at index + 1. Each attribute
            /// fragment returns the index after its last write, and CellTemplate uses that returned
            /// value. For index 10, if the filter template chain returns 14, CellTemplate goes at
            /// 14 and the method returns 15.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<TransactionItem, int?>>(index);
                // A null partInfo option gives a null property value, so rows without part info
                // have an empty column value.
                Expression<Func<TransactionItem, int?>> property = x => x.partInfo != null ? x.partInfo.Value.wearPartValue : null;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new PropertyExpressionAttribute(property).Invoke);
                string title = i18n.tran("WT.Part.lblWearPart", Array.Empty<object>());
                // The wrappers nest: the property expression sits inside the title fragment, and
                // both sit inside the filter template fragment, so one Invoke writes all three.
                AttrRenderFragment titled = new AttrRenderFragment(new TitledFragment(propertyAttr, title).Invoke);
                AttrRenderFragment filterTemplate = new AttrRenderFragment(new FilterTemplateFragment(wearPartTypes, titled).Invoke);
                int next = filterTemplate.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<TransactionItem>>(new WearPartCellFragment(wearPartTypes, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Gives a sequence of node fragments the same (component, builder, index) render
        /// signature, so it can be passed wherever a single fragment is expected.
        /// </summary>
        internal sealed class NodeList
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeList(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        /// <summary>
        /// Selects the caption of a cost center. One shared instance is enough because the selector
        /// holds no state.
        /// </summary>
        internal sealed class CaptionSelector : FSharpFunc<CostCenter, string>
        {
            internal static readonly CaptionSelector Instance = new CaptionSelector();

            internal CaptionSelector()
            {
            }

            public override string Invoke(CostCenter x)
            {
                return x.Caption;
            }
        }

        /// <summary>
        /// Matches cost centers whose SiteNr equals the captured site number.
        /// </summary>
        internal sealed class SiteNrMatcher : FSharpFunc<CostCenter, bool>
        {
            public int siteNr;

            internal SiteNrMatcher(int siteNr)
            {
                this.siteNr = siteNr;
            }

            public override bool Invoke(CostCenter x)
            {
                return x.SiteNr == siteNr;
            }
        }

        /// <summary>
        /// Matches cost centers by Nr.
        /// </summary>
        internal sealed class CostCenterIdPredicate : FSharpFunc<CostCenter, bool>
        {
            public int Nr;

            internal CostCenterIdPredicate(int nr)
            {
                Nr = nr;
            }

            public override bool Invoke(CostCenter c)
            {
                return c.Nr == Nr;
            }
        }

        /// <summary>
        /// Keeps a cost center when its Caption contains the filter text, ignoring case with
        /// ordinal comparison, and drops it otherwise. A filter of "ware" matches a caption of
        /// "Warehouse".
        /// </summary>
        internal sealed class CaptionContainsSearch : FSharpFunc<CostCenter, FSharpOption<CostCenter>>
        {
            public string Filter;

            internal CaptionContainsSearch(string filter)
            {
                Filter = filter;
            }

            /// <summary>
            /// Returning null here is the F# None, so the item is left out when the result is
            /// collected.
            /// </summary>
            public override FSharpOption<CostCenter> Invoke(CostCenter x)
            {
                if (x.Caption.Contains(Filter, StringComparison.OrdinalIgnoreCase))
                {
                    return FSharpOption<CostCenter>.Some(x);
                }
                return null;
            }
        }

        /// <summary>
        /// Adapts caption filtering over a pre-sorted cost center list to an asynchronous search
        /// signature.
        /// </summary>
        internal sealed class SearchCostCentersAsync : FSharpFunc<string, Task<IEnumerable<CostCenter>>>
        {
            public FSharpList<CostCenter> sortedCostCenters;

            internal SearchCostCentersAsync(FSharpList<CostCenter> sortedCostCenters)
            {
                this.sortedCostCenters = sortedCostCenters;
            }

            /// <summary>
            /// The filtering runs synchronously, and the result is handed back as a task that is
            /// already completed.
            /// </summary>
            public override Task<IEnumerable<CostCenter>> Invoke(string x)
            {
                return Task.FromResult<IEnumerable<CostCenter>>(FilterCostCentersByCaption(sortedCostCenters, x));
            }
        }

        /// <summary>
        /// Matches cost centers by Nr. This is the same test as CostCenterIdPredicate.
        /// </summary>
        internal sealed class CostCenterIdFinder : FSharpFunc<CostCenter, bool>
        {
            public int Nr;

            internal CostCenterIdFinder(int nr)
            {
                Nr = nr;
            }

            public override bool Invoke(CostCenter c)
            {
                return c.Nr == Nr;
            }
        }

        /// <summary>
        /// Maps an optional cost center number to its optional caption by finding the center in the
        /// captured list and then reading its caption.
        /// </summary>
        internal sealed class NrToCaptionLookup : FSharpFunc<FSharpOption<int>, FSharpOption<string>>
        {
            public FSharpList<CostCenter> costCenters;

            internal NrToCaptionLookup(FSharpList<CostCenter> costCenters)
            {
                this.costCenters = costCenters;
            }

            public override FSharpOption<string> Invoke(FSharpOption<int> x)
            {
                return GetCostCenterCaption(FindCostCenterById(costCenters, x));
            }
        }

        /// <summary>
        /// Unwraps an option, falling back to the captured value when the option is None (null).
        /// </summary>
        internal sealed class OptionOrDefault : FSharpFunc<FSharpOption<string>, string>
        {
            public string value;

            internal OptionOrDefault(string value)
            {
                this.value = value;
            }

            public override string Invoke(FSharpOption<string> option)
            {
                if (option == null)
                {
                    return value;
                }
                return option.Value;
            }
        }

        /// <summary>
        /// Composes two functions: func1 runs first and func2 is applied to its result. Chaining
        /// NrToCaptionLookup with OptionOrDefault this way turns an optional number into a caption,
        /// or into the default string when no center matches.
        /// </summary>
        internal sealed class ComposedFunction : FSharpFunc<FSharpOption<int>, string>
        {
            public FSharpFunc<FSharpOption<int>, FSharpOption<string>> func1;
            public FSharpFunc<FSharpOption<string>, string> func2;

            internal ComposedFunction(FSharpFunc<FSharpOption<int>, FSharpOption<string>> func1, FSharpFunc<FSharpOption<string>, string> func2)
            {
                this.func1 = func1;
                this.func2 = func2;
            }

            public override string Invoke(FSharpOption<int> x)
            {
                return func2.Invoke(func1.Invoke(x));
            }
        }

        /// <summary>
        /// Writes one content node at the given index and reserves exactly one sequence number.
        /// </summary>
        internal sealed class ContentFragment
        {
            public object Content;

            public ContentFragment(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns an optional cost center number into a text node using the string that func1
        /// produces.
        /// </summary>
        internal sealed class NodeFragmentMapper : FSharpFunc<FSharpOption<int>, NodeRenderFragment>
        {
            public FSharpFunc<FSharpOption<int>, string> func1;

            internal NodeFragmentMapper(FSharpFunc<FSharpOption<int>, string> func1)
            {
                this.func1 = func1;
            }

            public override NodeRenderFragment Invoke(FSharpOption<int> x)
            {
                return RenderText(func1.Invoke(x));
            }
        }

        /// <summary>
        /// Matches a caption exactly, with case-sensitive ordinal equality. This matches the
        /// "equals" operator that ApplyCaptionFilterAction sets when a cost center is chosen.
        /// </summary>
        internal sealed class CaptionEqualsPredicate : FSharpFunc<CostCenter, bool>
        {
            public string filter;

            internal CaptionEqualsPredicate(string filter)
            {
                this.filter = filter;
            }

            public override bool Invoke(CostCenter x)
            {
                return string.Equals(x.Caption, filter);
            }
        }

        /// <summary>
        /// Supplies the autocomplete's SearchFunc and current Value attributes, taking two
        /// consecutive sequence numbers. For index 5 it writes at 5 and 6 and returns 7.
        /// </summary>
        internal sealed class SearchAutocompleteRenderer
        {
            public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;
            public FSharpOption<CostCenter> SelectedCostCenter;

            public SearchAutocompleteRenderer(FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, FSharpOption<CostCenter> selectedCostCenter)
            {
                this.searchCostCenter = searchCostCenter;
                SelectedCostCenter = selectedCostCenter;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "SearchFunc", (object)searchCostCenter);
                int next = index + 1;
                builder.AddAttribute(next, "Value", (object)SelectedCostCenter);
                return next + 1;
            }
        }

        /// <summary>
        /// Applies the autocomplete selection to the column's filter.
        /// </summary>
        internal sealed class ApplyCaptionFilterAction
        {
            public Column<TransactionItem> ctx;

            public ApplyCaptionFilterAction(Column<TransactionItem> ctx)
            {
                this.ctx = ctx;
            }

            /// <summary>
            /// The filter definition is updated before it is passed to the action, because the
            /// apply and clear calls receive that same definition object. The returned tasks are
            /// discarded, so this method returns before filtering finishes and does not observe any
            /// errors from it.
            /// </summary>
            internal void Invoke(FSharpOption<CostCenter> selected)
            {
                if (selected != null)
                {
                    ctx.FilterContext.FilterDefinition.Value = selected.Value.Caption;
                    ctx.FilterContext.FilterDefinition.Operator = "equals";
                    _ = ctx.FilterContext.Actions.ApplyFilterAsync(ctx.FilterContext.FilterDefinition);
                    return;
                }
                // Clearing the selection (None) resets the value and removes the filter instead of
                // applying an empty one.
                ctx.FilterContext.FilterDefinition.Value = null;
                _ = ctx.FilterContext.Actions.ClearFilterAsync(ctx.FilterContext.FilterDefinition);
            }
        }

        /// <summary>
        /// Runs the wrapped fragment first and then adds ValueChanged at the index it returned,
        /// which keeps sequence numbers ascending.
        /// </summary>
        internal sealed class SelectedValueChangedRenderer
        {
            public Column<TransactionItem> ctx;
            public AttrRenderFragment render;

            public SelectedValueChangedRenderer(Column<TransactionItem> ctx, AttrRenderFragment render)
            {
                this.ctx = ctx;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The callback is created with comp as its receiver, so the event is dispatched
                // through that component.
                builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<FSharpOption<CostCenter>>(comp, new Action<FSharpOption<CostCenter>>(new ApplyCaptionFilterAction(ctx).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Clears the column filter as an F# unit-to-unit function, matching the clear path of
        /// ApplyCaptionFilterAction.
        /// </summary>
        internal sealed class ClearFilterAction : FSharpFunc<Unit, Unit>
        {
            public Column<TransactionItem> ctx;

            internal ClearFilterAction(Column<TransactionItem> ctx)
            {
                this.ctx = ctx;
            }

            public override Unit Invoke(Unit unitVar)
            {
                ctx.FilterContext.FilterDefinition.Value = null;
                _ = ctx.FilterContext.Actions.ClearFilterAsync(ctx.FilterContext.FilterDefinition);
                // Null is how F# represents the unit value.
                return null;
            }
        }

        /// <summary>
        /// Appends an OnClearButtonClick attribute after the wrapped fragment, passing the F#
        /// function object as it is.
        /// </summary>
        internal sealed class ClearButtonRenderer
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Unit> ClearHandler;

            public ClearButtonRenderer(AttrRenderFragment render, FSharpFunc<Unit, Unit> clearHandler)
            {
                this.render = render;
                ClearHandler = clearHandler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "OnClearButtonClick", (object)ClearHandler);
                return next + 1;
            }
        }

        /// <summary>
        /// Selects the caption of a cost center, like CaptionSelector, as a shared stateless
        /// instance.
        /// </summary>
        internal sealed class CaptionNameSelector : FSharpFunc<CostCenter, string>
        {
            internal static readonly CaptionNameSelector Instance = new CaptionNameSelector();

            internal CaptionNameSelector()
            {
            }

            public override string Invoke(CostCenter x)
            {
                return x.Caption;
            }
        }

        /// <summary>
        /// Appends a ToStringFunc attribute after the wrapped fragment so the autocomplete can
        /// display each cost center through the given selector.
        /// </summary>
        internal sealed class ToStringFuncRenderer
        {
            public AttrRenderFragment render;
            public FSharpFunc<CostCenter, string> Selector;

            public ToStringFuncRenderer(AttrRenderFragment render, FSharpFunc<CostCenter, string> selector)
            {
                this.render = render;
                Selector = selector;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ToStringFunc", (object)Selector);
                return next + 1;
            }
        }
    }
}
