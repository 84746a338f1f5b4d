using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.MachiningToolLean;
using AllocationsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>;

namespace ToolDuploColumns
{
    // Small pieces of the tool planner that the first commit lost (called by name, defined
    // nowhere): the swap icons, the allocation state after an edit, the grid reference, the job's
    // tool cart, the grid reader and the planner's dialog button.
    internal static partial class AllocationColumns2
    {
        /// <summary>The swap icon (Material "swap_horiz").</summary>
        internal static FSharpOption<string> GetSwapIconPath(Unit _) =>
            FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6.99 11L3 15l3.99 4v-3H14v-2H6.99v-3zM21 9l-3.99-4v3H10v2h7.01v3L21 9z\"/>");

        /// <summary>An edited list is a loaded list again (a reload in progress ends with it).</summary>
        internal static AllocationsState ToLoadedState(AllocationsState state) =>
            state is AllocationsState.Reloading r ? AllocationsState.NewLoaded(r.Item) : state;

        internal static AllocationsState ToLoaded(AllocationsState state) => ToLoadedState(state);

        internal static void SetGridReference(ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef, FSharpOption<MudDataGrid<Allocation>> grid) =>
            TransactionModule.transact(FuncConvert.FromAction(() => gridRef.Value = grid));

        /// <summary>The loaded job's tool cart.</summary>
        internal sealed class JobCartIdSelector : FSharpFunc<FSharpOption<Job>, FSharpOption<int>>
        {
            internal static readonly JobCartIdSelector Instance = new JobCartIdSelector();
            public override FSharpOption<int> Invoke(FSharpOption<Job> job) => job == null ? null : job.Value.ToolCartId;
        }

        /// <summary>The planner grid, once it rendered.</summary>
        internal sealed class GridReader : FSharpFunc<Unit, FSharpOption<MudDataGrid<Allocation>>>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> dataGrid;
            internal GridReader(ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> dataGrid) => this.dataGrid = dataGrid;
            public override FSharpOption<MudDataGrid<Allocation>> Invoke(Unit _) => dataGrid.Value;
        }

        /// <summary>The planner's dialog button (ToolPlanner.DialogBtn): the icon button that opens ToolPlanner.Dialog.</summary>
        internal sealed class HookedComponentRenderer
        {
            readonly NodeRenderFragment button;

            public HookedComponentRenderer(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical, FSharpOption<bool> useRealDuplo, FSharpOption<bool> disableElevation, FSharpOption<bool> disabled, Tuple<int, FSharpOption<bool>> key)
            {
                button = LanriNor.Client.Process.ToolPlanner.IconDialogButton(mlocationId, jobId, onFinished, dialogTitle, label, variant, color, icon, size, vertical, useRealDuplo, disableElevation, disabled);
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) =>
                button.Invoke(comp, builder, index);
        }
    }

    internal static partial class RenderFragments
    {
        /// <summary>The vertical swap icon (Material "swap_vert").</summary>
        internal static string GetSwapVerticalIcon(Unit _) =>
            "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 17.01V10h-2v7.01h-3L15 21l4-3.99h-3zM9 3L5 6.99h3V14h2V6.99h3L9 3z\"/>";

        internal static void SetGridRef(ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef, FSharpOption<MudDataGrid<Allocation>> grid) =>
            TransactionModule.transact(FuncConvert.FromAction(() => gridRef.Value = grid));
    }
}
