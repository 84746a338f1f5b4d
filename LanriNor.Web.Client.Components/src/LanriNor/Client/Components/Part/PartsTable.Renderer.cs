/*
 * Renders the parts table as a Blazor component. PartsTableComponentRenderer opens a DIComponent
 * whose RenderFn is a PartsTableRenderer carrying the four flags. When that renderer is given the
 * hook, share store and component, it builds a data grid context whose filter is held in the share
 * store. It then publishes that context into the store and returns an adaptive fragment that
 * PartsGridBuilder rebuilds whenever the grid refresh key changes. The grid reference cell is
 * created first, so the context's initializers and the builder share the same instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Part;

public static partial class PartsTable
{
    /// <summary>
    /// F# function object passed as the RenderFn attribute; the constructor copies the flags into
    /// its fields, and every Invoke reads them from there.
    /// </summary>
    internal sealed class PartsTableRenderer : FSharpFunc<Tuple<IComponentHook, IShareStore, ISystemComponent>, Task<NodeRenderFragment>>
    {
        public bool enableMutiSelect;
        public bool auttoPrint;
        public bool saveFilterState;
        public bool dialogMode;

        internal PartsTableRenderer(bool enableMutiSelect, bool auttoPrint, bool saveFilterState, bool dialogMode)
        {
            this.enableMutiSelect = enableMutiSelect;
            this.auttoPrint = auttoPrint;
            this.saveFilterState = saveFilterState;
            this.dialogMode = dialogMode;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ISystemComponent> x)
        {
            IComponentHook hook = x.Item1;
            IShareStore store = x.Item2;
            ISystemComponent component = x.Item3;

            I18n i18n = ShareStore.GetI18n(store).Value;
            FSharpList<Tuple<int, string>> sortLabels = Hooks_AppBasic.SortLabels(i18n);
            //提供可以修改的实例
            var filterMenuRef = new ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>>(null);
            // When filter state is not saved, the key gets a "-dialog" suffix, giving
            // parts-table-dialog instead of parts-table, so the two variants register under
            // distinct keys.
            string key = "parts-table" + (saveFilterState ? "" : "-dialog");
            IStoreManager storeManager = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            // Null arguments are F# None. Both boolean options are true exactly when
            // saveFilterState is false. The filter cell is stored under part-PartsFilter and
            // starts from PartFilter.DefaultValue.
            DataGridExtensions.DataGridContext<PartBrief, PartFilter> gridRef = DataGridExtensions.CreateDataGridContext<PartBrief, PartFilter>(
                hook,
                key,
                new GridRefReader(filterMenuRef),
                null,
                FSharpOption<ChangeableValue<PartFilter>>.Some(storeManager.CreateCVal<PartFilter>(string.Concat("part-", "PartsFilter"), PartFilter.DefaultValue)),
                FSharpOption<FSharpFunc<Unit, Unit>>.Some(new FilterInitializer(hook)),
                FSharpOption<IEnumerable<string>>.Some(PartBrief.HiddenFields),
                null,
                null,
                null,
                null,
                FSharpOption<bool>.Some(!saveFilterState),
                FSharpOption<bool>.Some(!saveFilterState),
                FSharpOption<FSharpFunc<Unit, Unit>>.Some(new GridRefInitializer(hook, filterMenuRef)),
                null,
                null);
            // The store cell under part-GridRef starts as None; the transaction below replaces it
            // with this render's context.
            ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>> pageCtxVal =
                storeManager.CreateCVal<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>>(string.Concat("part-", "GridRef"), null);
            FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>> someGridRef =
                FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>.Some(gridRef);

            TransactionModule.transact<Unit>(new GridContextWriter(pageCtxVal, someGridRef)); //防止导出时空值

            // AVal.bind reruns PartsGridBuilder each time gridRefreshKey changes, and adapt turns
            // the resulting adaptive value into a node fragment. The task is already completed
            // because nothing is awaited.
            return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(
                new PartsGridBuilder(enableMutiSelect, auttoPrint, dialogMode, hook, component, i18n, sortLabels, filterMenuRef, gridRef),
                gridRef.gridRefreshKey)));
        }
    }

    internal sealed class PartsTableComponentRenderer
    {
        public bool enableMutiSelect;
        public bool auttoPrint;
        public bool saveFilterState;
        public bool dialogMode;

        public PartsTableComponentRenderer(bool enableMutiSelect, bool auttoPrint, bool saveFilterState, bool dialogMode)
        {
            this.enableMutiSelect = enableMutiSelect;
            this.auttoPrint = auttoPrint;
            this.saveFilterState = saveFilterState;
            this.dialogMode = dialogMode;
        }

        /// <summary>
        /// Emits one DIComponent frame and returns the next free sequence number for the caller to
        /// continue from.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent>>>(index);
            int next = index + 1;
            // A new GUID on each call gives the component a key that never matches the previous
            // render, so Blazor's diff drops the old instance and creates a new one, which runs
            // the renderer again with the current flags.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyFragment = new AttrRenderFragment(new ComponentKeyRenderer(key).Invoke);
            // The key fragment writes at next and returns the following sequence number, and the
            // attributes continue from there. For example, index 5 puts the key at 6; if 7 is
            // returned, RenderFn goes at 7, IsStatic at 8, and the result is 9.
            int renderFnIndex = keyFragment.Invoke(comp, builder, next);
            builder.AddAttribute(renderFnIndex, "RenderFn", new PartsTableRenderer(enableMutiSelect, auttoPrint, saveFilterState, dialogMode));
            int isStaticIndex = renderFnIndex + 1;
            builder.AddAttribute(isStaticIndex, "IsStatic", false);
            int result = isStaticIndex + 1;
            builder.CloseComponent();
            return result;
        }
    }
}
