/*
 * Supplies the pieces behind a MudBlazor data grid of LocationPlaceDuplo rows: server-side
 * loading, per-row background styles, a transfer button per cell, and small function objects that
 * write adaptive values. Loading starts at ServerDataDelegate, passes through LoadGridData into
 * the grid context's loadData, and reaches ServerDataLoader, which reads the current filter and
 * calls Hooks.fbg. Filter and grid-context state live in a shared store reached through
 * GetShareStore(hook), under keys that begin with "process-toolduplo-". Every write to a
 * ChangeableValue here is wrapped in TransactionModule.transact. ServerDataAttribute and
 * GridStyleFragment each add attributes at a render-tree index and return the next index to use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using static AppHttpClientExtensions;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Components.DataGridExtensions;
using LanriNor.Client.Process.ToolDuplo;
using static Fun.Blazor.Utils.Internal;


namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        /// <summary>
        /// The GridState argument is not read; loading goes entirely through dataGrid.loadData,
        /// which gets a ServerDataLoader bound to this hook, so the filter is read when the load
        /// runs rather than when this call is made.
        /// </summary>
        internal static Task<GridData<LocationPlaceDuplo>> LoadGridData(
            IComponentHook hook,
            DataGridContext<LocationPlaceDuplo, ToolDuploFilter> dataGrid,
            GridState<LocationPlaceDuplo> _arg1)
        {
            return dataGrid.loadData.Invoke(new ServerDataLoader(hook));
        }

        /// <summary>
        /// Walks the F# list node by node; the terminating empty node is the one whose TailOrNull
        /// is null, so an empty list returns false at once. Matching uses F# generic structural
        /// equality, so a brief equal in value to a list element counts even if it is a different
        /// instance.
        /// </summary>
        internal static bool ContainsRowBrief<T>(
            LocationPlaceDuploRowBrief value,
            T tag,
            FSharpList<LocationPlaceDuploRowBrief> xs1)
        {
            while (xs1.TailOrNull != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(value, xs1.HeadOrDefault))
                {
                    return true;
                }

                xs1 = xs1.TailOrNull;
            }

            return false;
        }

        /// <summary>
        /// The colour is chosen in priority order: a selected row gets the hover palette colour
        /// even if it has a tool duplo, a row with a tool duplo gets an empty value, and any other
        /// row gets a translucent grey. For example, an unselected row whose toolDuplo is null
        /// yields "background-color: rgb(218 218 218 / 20%); ".
        /// </summary>
        internal static string BuildRowStyle(
            FSharpList<LocationPlaceDuploRowBrief> selectedRowBriefs,
            LocationPlaceDuplo row,
            int rowIndex)
        {
            // The builder comes from a shared pool. ToString runs before the finally block returns
            // the builder, so the returned string does not depend on the builder's later reuse.
            StringBuilder builder = stringBuilderPool.Get();
            try
            {
                LocationPlaceDuploRowBrief id = row.Id;
                string color;
                // The row's own Id is passed both as the value to search for and as the tag.
                if (ContainsRowBrief(id, id, selectedRowBriefs))
                {
                    color = "var(--mud-palette-table-hover)";
                }
                else if (row.toolDuplo != null)
                {
                    // An empty colour still produces the text "background-color: ; ".
                    color = string.Empty;
                }
                else
                {
                    color = "rgb(218 218 218 / 20%)";
                }

                return builder.Append("background-color").Append(": ").Append(color).Append("; ").ToString();
            }
            finally
            {
                stringBuilderPool.Return(builder);
            }
        }

        /// <summary>
        /// Uses the same list walk and structural equality as ContainsRowBrief, keyed on the row
        /// brief id.
        /// </summary>
        internal static bool ContainsRowBriefById<T>(
            LocationPlaceDuploRowBrief id,
            T tag,
            FSharpList<LocationPlaceDuploRowBrief> xs1)
        {
            while (xs1.TailOrNull != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(id, xs1.HeadOrDefault))
                {
                    return true;
                }

                xs1 = xs1.TailOrNull;
            }

            return false;
        }

        /// <summary>
        /// In F#, None is represented as null, so the callback runs only when it is Some. The
        /// result is always an already-completed Ok, so awaiting callers never receive an HttpError
        /// from this method.
        /// </summary>
        internal static Task<FSharpResult<Unit, HttpError>> NotifyTransformed(
            FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
            Unit unitVar)
        {
            if (onTransformed != null)
            {
                onTransformed.Value.Invoke(null);
            }

            return Task.FromResult(FSharpResult<Unit, HttpError>.NewOk(null));
        }

        /// <summary>
        /// Returns a one-element sequence holding the transfer dialog button for the row. When the
        /// row has no place, the place segment of the title is empty.
        /// </summary>
        internal static IEnumerable<NodeRenderFragment> BuildTransferButton(
            IComponentHook hook,
            bool hasAllWriteRightsForEditDuplo,
            bool hasATransferRightsForDuplo,
            CellContext<LocationPlaceDuplo> ctx,
            LocationPlaceDuplo row,
            Unit unitVar)
        {
            string placeName = row.place != null ? row.place.Value.placeName : string.Empty;
            int toolDuploId = row.ToolDuploOrDefault.Id;
            // After a transfer, the dialog is given a ToolDuploInitializer bound to this hook to
            // run.
            var onTransformed = FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ToolDuploInitializer(hook));
            // The title formats as location/place, then the tool number, then "#" and the duplo number.
            var title = FSharpOption<string>.Some(PrintfModule.PrintFormatToStringThen<string>(
                new PrintfFormat<string, Unit, string, string, Tuple<string, string, int, int>>(
                    "%P()/%P() %P()#%P()",
                    new object[] { row.location.Name, placeName, row.ToolDuploOrDefault.ToolNrNavigation.ToolNumber, row.ToolDuploOrDefault.DuploNr },
                    null)));
            var icon = FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 18v-2H8V4h2L7 1 4 4h2v2H2v2h4v8c0 1.1.9 2 2 2h8v2h-2l3 3 3-3h-2v-2h4zM10 8h6v6h2V8c0-1.1-.9-2-2-2h-6v2z\"/>");
            var variant = FSharpOption<Variant>.Some(Variant.Text);
            // The button is disabled when the cell item has no tool duplo, or when the user holds
            // neither right. For example, a row with a tool duplo, write rights false and transfer
            // rights true gives disabled = false.
            var disabled = ctx.Item.toolDuplo == null || !hasAllWriteRightsForEditDuplo && !hasATransferRightsForDuplo;
            return SeqModule.Singleton(
                ToolDuploTransferDialog.Btn(toolDuploId, onTransformed, null, null, null,
                    title, icon, null, null, variant, null, null,
                    FSharpOption<bool>.Some(disabled),
                    FSharpOption<Size>.Some(Size.Medium)));
        }

        /// <summary>
        /// Passes gridRef and the new option to GridRefSetter2 and runs it inside an adaptive
        /// transaction.
        /// </summary>
        internal static void SetGridRef(
            ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef,
            FSharpOption<MudDataGrid<LocationPlaceDuplo>> fn)
        {
            TransactionModule.transact(new GridRefSetter2(gridRef, fn));
        }

        internal sealed class GridProvider : FSharpFunc<Unit, FSharpOption<MudDataGrid<LocationPlaceDuplo>>>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef;

            internal GridProvider(ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            /// <summary>
            /// Returns whatever grid is stored at the moment of the call, which is None (null)
            /// before a grid is registered or after GridInitializer clears it.
            /// </summary>
            public override FSharpOption<MudDataGrid<LocationPlaceDuplo>> Invoke(Unit unitVar0)
            {
                return gridRef.Value;
            }
        }

        internal sealed partial class FilterSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<ToolDuploFilter> @this;
            public ToolDuploFilter x;

            internal FilterSetter(ChangeableValue<ToolDuploFilter> @this, ToolDuploFilter x)
            {
                this.@this = @this;
                this.x = x;
            }

            /// <summary>
            /// Overwrites the captured filter cell with x. TransformHandler calls this only from
            /// inside transact.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                @this.Value = x;
                return null;
            }
        }

        internal sealed class TransformHandler : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal TransformHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Resets the shared filter to ToolDuploFilter.DefaultValue. It looks up the cell under
            /// the same store key that FilterGetter and ServerDataLoader read, so the next load
            /// uses the default filter.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                ChangeableValue<ToolDuploFilter> filter =
                    ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook))
                    .CreateCVal<ToolDuploFilter>(
                        string.Concat("process-toolduplo-", "ToolDuploFilter"), ToolDuploFilter.DefaultValue);
                ToolDuploFilter defaultFilter = ToolDuploFilter.DefaultValue;
                return TransactionModule.transact(new FilterSetter(filter, defaultFilter));
            }
        }

        internal sealed class GridRefAssigner : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef;
            public FSharpOption<MudDataGrid<LocationPlaceDuplo>> x;

            internal GridRefAssigner(
                ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef,
                FSharpOption<MudDataGrid<LocationPlaceDuplo>> x)
            {
                this.gridRef = gridRef;
                this.x = x;
            }

            /// <summary>
            /// Stores the captured grid option. GridInitializer passes null here, which is the None
            /// case.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                gridRef.Value = x;
                return null;
            }
        }

        internal sealed partial class DataGridContextSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>> @this;
            public FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>> x;

            internal DataGridContextSetter(ChangeableValue<FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>> @this, FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>> x)
            {
                this.@this = @this;
                this.x = x;
            }

            /// <summary>
            /// Writes the captured grid-context option into the cell; GridInitializer passes null,
            /// meaning None.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                @this.Value = x;
                return null;
            }
        }

        internal sealed class GridInitializer : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;
            public ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef;

            internal GridInitializer(
                IComponentHook hook,
                ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef)
            {
                this.hook = hook;
                this.gridRef = gridRef;
            }

            /// <summary>
            /// Clears the grid reference first and the shared context stored under
            /// "process-toolduplo-GridRef" second. These are two separate transactions, so between
            /// them an observer can see the grid reference as None while the context is still set.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                TransactionModule.transact(new GridRefAssigner(gridRef, null));
                ChangeableValue<FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>> context =
                    ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook))
                    .CreateCVal<FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>>(
                        string.Concat("process-toolduplo-", "GridRef"), null);
                return TransactionModule.transact(new DataGridContextSetter(context, null));
            }
        }

        internal sealed partial class GridRefSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>> @this;
            public FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>> x;

            /// <summary>
            /// Follows the same write pattern for the grid-context option. Both fields must be
            /// assigned before Invoke runs, or the write goes to a null cell.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                @this.Value = x;
                return null;
            }
        }

        internal sealed class FilterGetter : FSharpFunc<Unit, ToolDuploFilter>
        {
            public IComponentHook hook;

            internal FilterGetter(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Reads the filter each time it is invoked instead of capturing a snapshot, so fbg
            /// sees the latest filter whenever it calls this function.
            /// </summary>
            public override ToolDuploFilter Invoke(Unit unitVar0)
            {
                return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook))
                    .CreateCVal<ToolDuploFilter>(
                        string.Concat("process-toolduplo-", "ToolDuploFilter"),
                        ToolDuploFilter.DefaultValue).Value;
            }
        }

        internal sealed class ServerDataLoader
            : FSharpFunc<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>, Task<GridData<LocationPlaceDuplo>>>
        {
            public IComponentHook hook;

            internal ServerDataLoader(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Task<GridData<LocationPlaceDuplo>> Invoke(DataGridContext<LocationPlaceDuplo, ToolDuploFilter> ctx)
            {
                FSharpOption<int> locationTypeId =
                    ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook))
                    .CreateCVal<ToolDuploFilter>(
                        string.Concat("process-toolduplo-", "ToolDuploFilter"),
                        ToolDuploFilter.DefaultValue)
                    .Value.locationTypeId;
                // The flag is false only when locationTypeId is Some 5. None, or Some 3, gives
                // true. It is passed to fbg wrapped in Some.
                bool flag = !(locationTypeId != null && locationTypeId.Value == 5);

                return LanriNor.Client.Process.ToolDuplo.Hooks.fbg(
                    hook, new FilterGetter(hook), ctx, null, FSharpOption<bool>.Some(flag));
            }
        }

        internal sealed class ServerDataDelegate
        {
            public IComponentHook hook;
            public DataGridContext<LocationPlaceDuplo, ToolDuploFilter> dataGrid;

            public ServerDataDelegate(IComponentHook hook, DataGridContext<LocationPlaceDuplo, ToolDuploFilter> dataGrid)
            {
                this.hook = hook;
                this.dataGrid = dataGrid;
            }

            /// <summary>
            /// Adapts the stored hook and grid context into the Func&lt;GridState,
            /// Task&lt;GridData&gt;&gt; shape that ServerDataAttribute carries.
            /// </summary>
            internal Task<GridData<LocationPlaceDuplo>> Invoke(GridState<LocationPlaceDuplo> delegateArg0)
            {
                return LoadGridData(hook, dataGrid, delegateArg0);
            }
        }

        internal sealed class ServerDataAttribute
        {
            public Func<GridState<LocationPlaceDuplo>, Task<GridData<LocationPlaceDuplo>>> value;

            public ServerDataAttribute(Func<GridState<LocationPlaceDuplo>, Task<GridData<LocationPlaceDuplo>>> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Adds a single ServerData attribute at the given sequence index and returns index +
            /// 1, so the next fragment in the chain writes at the following index.
            /// </summary>
            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "ServerData", value);
                return index + 1;
            }
        }

        internal sealed class GridStyleFragment
        {
            public string gridRefreshKey;
            public AttrRenderFragment render2;

            public GridStyleFragment(string gridRefreshKey, AttrRenderFragment render2)
            {
                this.gridRefreshKey = gridRefreshKey;
                this.render2 = render2;
            }

            /// <summary>
            /// Adds the grid container's inline style at index, keys the element with
            /// gridRefreshKey, and then hands index + 1 to render2. Under Blazor key semantics, a
            /// new key value makes the element be rebuilt rather than reused. The pooled builder is
            /// returned in finally after its text has been copied out by ToString.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                StringBuilder style = stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style",
                        style.Append("flex").Append(": ").Append("1").Append("; ")
                            .Append("height").Append(": ").Append("100%").Append("; ")
                            .Append("width").Append(": ").Append("100%").Append("; ")
                            .Append("position").Append(": ").Append("relative").Append("; ")
                            .Append("overflow-x").Append(": ").Append("hidden").Append("; ")
                            .Append("overflow-y").Append(": ").Append("auto").Append("; ")
                            .Append("overflow-x").Append(": ").Append("auto").Append("; ")
                            .Append("overflow-y").Append(": ").Append("auto").Append("; ")
                            .ToString());
                }
                finally
                {
                    stringBuilderPool.Return(style);
                }

                builder.SetKey(gridRefreshKey);
                return render2.Invoke(comp, builder, index + 1);
            }
        }

        internal sealed partial class SelectedRowStyler
        {
            /// <summary>
            /// Holds the selected briefs as an F# list, the same list type that BuildRowStyle
            /// searches with ContainsRowBrief.
            /// </summary>
            public FSharpList<LocationPlaceDuploRowBrief> selectedRowBriefs;
        }
    }
}
