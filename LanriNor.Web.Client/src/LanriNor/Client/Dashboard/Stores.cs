/*
 * Builds the dashboard's shared client state from named entries in an IShareStore and derives
 * adaptive views from them. Plain accessors create or fetch changeable values under fixed string
 * keys with empty defaults, while derived accessors chain AValModule.bind over the page-form
 * entry. Data flows from the optional page form, through its selected index, to the matching item
 * in the form's item list, and then to the widget definition whose Id equals that item's
 * WidgetGuid. The nested FSharpFunc classes are the closures for these binds and hold what they
 * captured; a None at any step yields a constant None downstream.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using global::LanriNor.Client.Components;
using global::LanriNor.Client.Dashboard;
using global::LanriNor.Client.Widget;
using global::LanriNor.Share.Dashboard;

namespace LanriNor.Client.Dashboard
{
    /// <summary>
    /// Marked as an auto-opened F# module, so F# callers reach these accessors without qualifying
    /// them by the module name.
    /// </summary>
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Stores
    {
        /// <summary>
        /// Map from int to int stored under "WidgetRefreshKeys"; it starts empty when the store has
        /// no entry yet.
        /// </summary>
        public static ChangeableValue<FSharpMap<int, int>> WidgetRefreshKeysValue(IShareStore store)
        {
            return store.CreateCVal<FSharpMap<int, int>>("WidgetRefreshKeys", MapModule.Empty<int, int>());
        }
        
        /// <summary>
        /// Category loading state under "DashboardCategories", starting as NotStartYet so callers
        /// can tell a load that never began from one that is running or finished.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<DashboardCategory>>> CategoriesStateValue(
          IShareStore store)
        {
            return store.CreateCVal<LoadingState<FSharpList<DashboardCategory>>>("DashboardCategories", LoadingState<FSharpList<DashboardCategory>>.NotStartYet);
        }

        /// <summary>
        /// The null default is F# None, meaning no page form is open; the derived values below read
        /// this same "DashboardPageForm" key.
        /// </summary>
        public static ChangeableValue<FSharpOption<DashboardPageForm>> PageFormValue(
          IShareStore store)
        {
            return store.CreateCVal<FSharpOption<DashboardPageForm>>("DashboardPageForm", null);
        }

        /// <summary>
        /// Despite the name, the result is the form's selectedIndex adaptive value, and
        /// SelectedItemLookup compares that number against item Ids. With no form it is a constant
        /// None.
        /// </summary>
        public static IAdaptiveValue<FSharpOption<int>> PageIdValue(
          IShareStore store)
        {
            return AValModule.bind<FSharpOption<DashboardPageForm>, FSharpOption<int>>(PageIdSelector.Instance, (IAdaptiveValue<FSharpOption<DashboardPageForm>>)store.CreateCVal<FSharpOption<DashboardPageForm>>("DashboardPageForm", (FSharpOption<DashboardPageForm>)null));
        }

        /// <summary>
        /// Two nested binds: the outer one reacts to the page form, and the inner one
        /// (SelectedItemSource) reacts to the selected index, so a change to either re-resolves the
        /// selected item.
        /// </summary>
        public static IAdaptiveValue<FSharpOption<DashboardItem>> SelectedItemValue(
          IShareStore store)
        {
            return AValModule.bind<FSharpOption<DashboardPageForm>, FSharpOption<DashboardItem>>(
                new SelectedItemSource(store),
                (IAdaptiveValue<FSharpOption<DashboardPageForm>>)store.CreateCVal<FSharpOption<DashboardPageForm>>("DashboardPageForm", (FSharpOption<DashboardPageForm>)null));
        }
        
        /// <summary>
        /// Pairs the selected item with its widget definition; the result is None when nothing is
        /// selected or when no registered widget matches.
        /// </summary>
        public static IAdaptiveValue<FSharpOption<Tuple<DashboardItem, WidgetDef>>> SelectedItemWidgetValue(
          IShareStore store)
        {
            return AValModule.bind<FSharpOption<DashboardItem>, FSharpOption<Tuple<DashboardItem, WidgetDef>>>(ItemWidgetResolver.Instance, SelectedItemValue(store));
        }

        /// <summary>
        /// Stateless closure, so one shared Instance is reused by every PageIdValue call.
        /// </summary>
        [Serializable]
        internal sealed class PageIdSelector : FSharpFunc<FSharpOption<DashboardPageForm>, IAdaptiveValue<FSharpOption<int>>>
        {
            internal static readonly PageIdSelector Instance = new PageIdSelector();

            internal PageIdSelector()
            {
            }

            public override IAdaptiveValue<FSharpOption<int>> Invoke(FSharpOption<DashboardPageForm> pageForm)
            {
                // A null option is F# None; the constant None keeps the bind's result type while
                // no form exists.
                if (pageForm == null)
                    return AValModule.constant<FSharpOption<int>>((FSharpOption<int>)null);
                return pageForm.Value.selectedIndex;
            }
        }

        /// <summary>
        /// Predicate closure capturing the Id to look for; matching is by Id equality only.
        /// </summary>
        [Serializable]
        internal sealed class ItemIdMatcher : FSharpFunc<DashboardItem, bool>
        {
            public int ItemId;

            internal ItemIdMatcher(int itemId)
            {
                ItemId = itemId;
            }

            public override bool Invoke(DashboardItem x)
            {
                return x.Id == ItemId;
            }
        }

        [Serializable]
        internal sealed class ItemFinderById : FSharpFunc<FSharpList<DashboardItem>, FSharpOption<DashboardItem>>
        {
            public int ItemId;

            internal ItemFinderById(int itemId)
            {
                ItemId = itemId;
            }

            public override FSharpOption<DashboardItem> Invoke(FSharpList<DashboardItem> items)
            {
                // TryFind returns the first item whose Id matches, or None. For Ids [3; 7; 7] and
                // ItemId 7 it returns the first item with Id 7; for ItemId 5 it returns None.
                return SeqModule.TryFind<DashboardItem>(new ItemIdMatcher(ItemId), (IEnumerable<DashboardItem>)items);
            }
        }

        /// <summary>
        /// Closure over the page form captured by the outer bind, invoked with each new selected
        /// index.
        /// </summary>
        [Serializable]
        internal sealed class SelectedItemLookup : FSharpFunc<FSharpOption<int>, IAdaptiveValue<FSharpOption<DashboardItem>>>
        {
            public FSharpOption<DashboardPageForm> dashboard;

            internal SelectedItemLookup(FSharpOption<DashboardPageForm> dashboard)
            {
                this.dashboard = dashboard;
            }

            public override IAdaptiveValue<FSharpOption<DashboardItem>> Invoke(FSharpOption<int> id)
            {
                // Both a form and a selected index are needed; if either is None the lookup falls
                // through to the constant None.
                if (dashboard != null && id != null)
                {
                    int itemId = id.Value;
                    DashboardPageForm pageForm = dashboard.Value;
                    // Maps the form's adaptive item-list field through ItemFinderById, so edits to
                    // the list also refresh the selected item. The field is chosen by a serialized
                    // F# quotation of a function from Dashboard to its item list, converted to a
                    // LINQ expression for UseFieldValue.
                    return AValModule.map<FSharpList<DashboardItem>, FSharpOption<DashboardItem>>(
                        new ItemFinderById(itemId),
                        pageForm.adaptiveForm.UseFieldValue<FSharpList<DashboardItem>>(
                            LeafExpressionConverter.QuotationToLambdaExpression<Func<global::LanriNor.Share.Dashboard.Dashboard, FSharpList<DashboardItem>>>(
                                FSharpExpr.Cast<Func<global::LanriNor.Share.Dashboard.Dashboard, FSharpList<DashboardItem>>>(
                                    FSharpExpr.Deserialize40(typeof(Stores),
                                        new Type[]
                                        {
                                            typeof(global::LanriNor.Share.Dashboard.Dashboard),
                                            typeof(Func<,>),
                                            typeof(FSharpList<>),
                                            typeof(DashboardItem),
                                            typeof(Tuple<,>),
                                            typeof(string),
                                            typeof(Tuple<,,,,>),
                                            typeof(int)
                                        },
                                        Array.Empty<Type>(),
                                        Array.Empty<FSharpExpr>(),
                                        new byte[]
                                        {
                                            1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 14,
                                            68, 97, 115, 104, 98, 111, 97, 114, 100, 73, 116, 101, 109, 115,
                                            1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 10,
                                            68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                                            1, 79,
                                            67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92,
                                            68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
                                            67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92,
                                            102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
                                            87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 92,
                                            68, 97, 115, 104, 98, 111, 97, 114, 100, 92,
                                            83, 116, 111, 114, 101, 115, 46, 102, 115,
                                            0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4,
                                            1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1,
                                            0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1,
                                            2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0,
                                            1, 0, 12, 11, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0,
                                            1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0,
                                            0, 1, 0, 12, 12, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 30, 1, 1, 2, 10, 1, 0, 0, 0,
                                            1, 0, 20, 45, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 30, 1, 1, 2, 10, 1, 0, 0, 0,
                                            1, 0, 20, 72, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0
                                        })))));
                }
                // Reached when the form or the selected index is None.
                return AValModule.constant<FSharpOption<DashboardItem>>((FSharpOption<DashboardItem>)null);
            }
        }

        /// <summary>
        /// Closure capturing the store, so the inner bind can read PageIdValue from the same store.
        /// </summary>
        [Serializable]
        internal sealed class SelectedItemSource : FSharpFunc<FSharpOption<DashboardPageForm>, IAdaptiveValue<FSharpOption<DashboardItem>>>
        {
            public IShareStore store;

            internal SelectedItemSource(IShareStore store)
            {
                this.store = store;
            }

            public override IAdaptiveValue<FSharpOption<DashboardItem>> Invoke(FSharpOption<DashboardPageForm> dashboard)
            {
                // Each new page form value builds a fresh PageIdValue bind and a lookup holding
                // that form.
                return AValModule.bind<FSharpOption<int>, FSharpOption<DashboardItem>>(new SelectedItemLookup(dashboard), PageIdValue(store));
            }
        }

        /// <summary>
        /// Predicate closure capturing the selected item, matching a widget definition whose Id
        /// equals the item's WidgetGuid.
        /// </summary>
        [Serializable]
        internal sealed class WidgetGuidMatcher : FSharpFunc<WidgetDef, bool>
        {
            public DashboardItem item;

            internal WidgetGuidMatcher(DashboardItem item)
            {
                this.item = item;
            }

            public override bool Invoke(WidgetDef x)
            {
                // Uses Equals on the Id value, so the result follows that type's equality rather
                // than reference identity.
                return x.Id.Equals(item.WidgetGuid);
            }
        }

        /// <summary>
        /// Stateless closure shared through Instance by every SelectedItemWidgetValue call.
        /// </summary>
        [Serializable]
        internal sealed class ItemWidgetResolver : FSharpFunc<FSharpOption<DashboardItem>, IAdaptiveValue<FSharpOption<Tuple<DashboardItem, WidgetDef>>>>
        {
            internal static readonly ItemWidgetResolver Instance = new ItemWidgetResolver();

            internal ItemWidgetResolver()
            {
            }

            public override IAdaptiveValue<FSharpOption<Tuple<DashboardItem, WidgetDef>>> Invoke(FSharpOption<DashboardItem> selectedItem)
            {
                if (selectedItem != null)
                {
                    DashboardItem i = selectedItem.Value;
                    // Searches the static Widgets.widgets sequence. It is read once per
                    // selected-item change and is not itself adaptive, so the pair is recomputed
                    // only when the selection changes.
                    FSharpOption<WidgetDef> x1 = SeqModule.TryFind<WidgetDef>(new WidgetGuidMatcher(i), (IEnumerable<WidgetDef>)LanriNor.Client.Widget.Widgets.widgets);
                    // Some (item, widget) on a match; if the item's WidgetGuid matches no
                    // registered widget, the result is None even though an item is selected.
                    return AValModule.constant<FSharpOption<Tuple<DashboardItem, WidgetDef>>>(x1 != null ? FSharpOption<Tuple<DashboardItem, WidgetDef>>.Some(new Tuple<DashboardItem, WidgetDef>(i, x1.Value)) : (FSharpOption<Tuple<DashboardItem, WidgetDef>>)null);
                }
                // No item is selected, so there is no widget to resolve.
                return AValModule.constant<FSharpOption<Tuple<DashboardItem, WidgetDef>>>((FSharpOption<Tuple<DashboardItem, WidgetDef>>)null);
            }
        }
    }
}
