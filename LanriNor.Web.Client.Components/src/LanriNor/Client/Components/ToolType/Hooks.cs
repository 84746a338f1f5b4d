/*
 * Derives a cascading three-level class selection for tool types. The loaded first-level groups
 * combine with the shared store's SelectedClass1 cell to give the second-level list. That list
 * combines with SelectedClass2 to give the third-level list. Each selection mapper matches the
 * stored choice against the current list by Number and writes the matching instance, or none,
 * back. It then re-resolves or clears the next level's stored choice, so a reload or a vanished
 * parent leaves no stale lower selection. SelectedItems calls SelectedSubgroups itself, so both
 * chains read and write the same named store cells.
 */
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.ToolType
{
    public static class Hooks
    {
        /// <summary>
        /// Reloading still carries the previous list, so it counts as loaded. Any other state
        /// yields None (null), which the caller turns into an empty list.
        /// </summary>
        internal static FSharpOption<FSharpList<ClassGroups1Cuo>> TryGetLoadedGroups(LoadingState<FSharpList<ClassGroups1Cuo>> x)
        {
            switch (x)
            {
                case LoadingState<FSharpList<ClassGroups1Cuo>>.Reloading c:
                    return FSharpOption<FSharpList<ClassGroups1Cuo>>.Some(c.Item);
                case LoadingState<FSharpList<ClassGroups1Cuo>>.Loaded c:
                    return FSharpOption<FSharpList<ClassGroups1Cuo>>.Some(c.Item);
                default:
                    return null;
            }
        }

        public static IAdaptiveValue<FSharpList<ClassGroups2Cuo>> SelectedSubgroups(IComponentHook hook)
        {
            var value = Hooks_AppBasic.ToolTypesHook(hook, null);
            // Flattens the loading state to a plain list, so while the first load is pending,
            // downstream selections see an empty list instead of a loading state.
            var types = AValModule.map(
                FuncConvert.FromFunc((LoadingState<FSharpList<ClassGroups1Cuo>> x) =>
                {
                    var loaded = TryGetLoadedGroups(x);
                    return loaded != null ? loaded.Value : FSharpList<ClassGroups1Cuo>.Empty;
                }),
                (IAdaptiveValue<LoadingState<FSharpList<ClassGroups1Cuo>>>)value);

            // Nested bind: a change to either the group list or the stored SelectedClass1 reruns
            // Group1SelectionMapper and swaps in the adaptive value it returns.
            return AValModule.bind(
                FuncConvert.FromFunc((FSharpList<ClassGroups1Cuo> groups) =>
                    AValModule.bind(
                        FuncConvert.FromFunc((FSharpOption<ClassGroups1Cuo> selected) => Group1SelectionMapper(hook, groups, selected)),
                        (IAdaptiveValue<FSharpOption<ClassGroups1Cuo>>)Store(hook).CreateCVal<FSharpOption<ClassGroups1Cuo>>("SelectedClass1", null))),
                types);
        }

        public static IAdaptiveValue<FSharpList<ClassGroups3Cuo>> SelectedItems(IComponentHook hook)
        {
            // Same shape one level down, fed by SelectedSubgroups and keyed on the stored
            // SelectedClass2.
            return AValModule.bind(
                FuncConvert.FromFunc((FSharpList<ClassGroups2Cuo> groups) =>
                    AValModule.bind(
                        FuncConvert.FromFunc((FSharpOption<ClassGroups2Cuo> selected) => Group2SelectionMapper(hook, groups, selected)),
                        (IAdaptiveValue<FSharpOption<ClassGroups2Cuo>>)Store(hook).CreateCVal<FSharpOption<ClassGroups2Cuo>>("SelectedClass2", null))),
                SelectedSubgroups(hook));
        }

        private static IStoreManager Store(IComponentHook hook)
        {
            // The shared store is cast to IStoreManager so typed CreateCVal calls can be made on
            // it.
            return (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
        }

        private static IAdaptiveValue<FSharpList<ClassGroups2Cuo>> Group1SelectionMapper(IComponentHook hook, FSharpList<ClassGroups1Cuo> types, FSharpOption<ClassGroups1Cuo> selected)
        {
            // With no stored choice there are no subgroups, and this branch leaves the lower
            // selection untouched.
            if (selected == null)
            {
                return AValModule.constant(FSharpList<ClassGroups2Cuo>.Empty);
            }

            var parent = selected.Value;
            // Matching by Number instead of by reference picks the equivalent item from a freshly
            // loaded list. For example, a stored group with Number 5 resolves to the new list's
            // entry with Number 5, or to None if that entry was removed.
            var match = SeqModule.TryFind(FuncConvert.FromFunc((ClassGroups1Cuo x) => x.Number == parent.Number), types);
            var selectedClass1 = Store(hook).CreateCVal<FSharpOption<ClassGroups1Cuo>>("SelectedClass1", null);
            // Writing the match back replaces a stale instance, or clears the selection when the
            // group has disappeared.
            TransactionModule.transact(FuncConvert.FromAction(() => selectedClass1.Value = match));

            var selectedClass2 = Store(hook).CreateCVal<FSharpOption<ClassGroups2Cuo>>("SelectedClass2", null);
            if (match != null)
            {
                var group = match.Value;
                TransactionModule.transact(FuncConvert.FromAction(() =>
                {
                    var current = selectedClass2.Value;
                    // A stored second-level choice survives only if a subgroup with the same
                    // Number exists in the matched group's ClassGroups2.
                    selectedClass2.Value = current == null
                        ? null
                        : SeqModule.TryFind(FuncConvert.FromFunc((ClassGroups2Cuo c) => c.Number == current.Value.Number), group.ClassGroups2);
                }));
                return AValModule.constant(group.ClassGroups2);
            }

            // The parent is gone, so the child selection is cleared as well.
            TransactionModule.transact(FuncConvert.FromAction(() => selectedClass2.Value = null));
            return AValModule.constant(FSharpList<ClassGroups2Cuo>.Empty);
        }

        private static IAdaptiveValue<FSharpList<ClassGroups3Cuo>> Group2SelectionMapper(IComponentHook hook, FSharpList<ClassGroups2Cuo> types, FSharpOption<ClassGroups2Cuo> selected)
        {
            if (selected == null)
            {
                return AValModule.constant(FSharpList<ClassGroups3Cuo>.Empty);
            }

            var parent = selected.Value;
            // Mirrors Group1SelectionMapper: it resolves SelectedClass2 against the subgroup list,
            // then re-resolves SelectedClass3 within the matched subgroup's Classes or clears it.
            var match = SeqModule.TryFind(FuncConvert.FromFunc((ClassGroups2Cuo x) => x.Number == parent.Number), types);
            var selectedClass2 = Store(hook).CreateCVal<FSharpOption<ClassGroups2Cuo>>("SelectedClass2", null);
            TransactionModule.transact(FuncConvert.FromAction(() => selectedClass2.Value = match));

            var selectedClass3 = Store(hook).CreateCVal<FSharpOption<ClassGroups3Cuo>>("SelectedClass3", null);
            if (match != null)
            {
                var group = match.Value;
                TransactionModule.transact(FuncConvert.FromAction(() =>
                {
                    var current = selectedClass3.Value;
                    selectedClass3.Value = current == null
                        ? null
                        : SeqModule.TryFind(FuncConvert.FromFunc((ClassGroups3Cuo c) => c.Number == current.Value.Number), group.Classes);
                }));
                return AValModule.constant(group.Classes);
            }

            TransactionModule.transact(FuncConvert.FromAction(() => selectedClass3.Value = null));
            return AValModule.constant(FSharpList<ClassGroups3Cuo>.Empty);
        }
    }
}
