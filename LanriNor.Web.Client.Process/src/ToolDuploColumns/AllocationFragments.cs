/*
 * Keeps a page's adaptive state in FSharp.Data.Adaptive changeable values and changes it through
 * small function objects: the allocation list's loading state, the selected job, a transfer target
 * location id and an optional MudDataGrid reference. Each setter class captures the changeable
 * value, and any new value, when it is built, and writes only when Invoke runs. The Transact
 * methods build a setter and run it through transact, so the write happens inside a transaction
 * and dependents see one change. The two load-state classes compute the next state from the
 * current one, so a reset undoes a reload start.
 */
using System;
using System.Diagnostics;


namespace ToolDuploColumns
{
  internal static partial class AllocationFragments
  {
    /// <summary>
    /// The unit argument is ignored. The reset reads and writes the state inside the same
    /// transaction. Reloading(list) becomes Loaded(list), so a list that was already loaded
    /// survives a cancelled reload, and Loading becomes NotStartYet.
    /// </summary>
    internal static void TransactAllocations(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, Microsoft.FSharp.Core.Unit unitVar0) =>
      FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AllocationFragments.AllocationLoadStateReset(allocations));

    /// <summary>
    /// Despite its name, fn is the new option value itself and is stored as given. Passing None
    /// clears the selected job.
    /// </summary>
    internal static void TransactJob(FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job> fn) =>
      FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AllocationFragments.JobValueSetter(job, fn));

    /// <summary>
    /// The int option replaces the target outright, and None clears it. No check is made against
    /// the current value.
    /// </summary>
    internal static void TransactTransferTarget(FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, Microsoft.FSharp.Core.FSharpOption<int> fn) =>
      FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AllocationFragments.TransferTargetSetter(transferTargetLoc, fn));

    /// <summary>
    /// Stores the given grid option, so None drops the reference to the grid.
    /// </summary>
    internal static void TransactGrid(FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>> fn) =>
      FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AllocationFragments.GridRefResetter(gridRef, fn));

    /// <summary>
    /// Returns a constant piece of SVG path markup, always wrapped in Some and never None.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpOption<string> GetSortIconSvg(Microsoft.FSharp.Core.Unit _arg9) => Microsoft.FSharp.Core.FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 17.01V10h-2v7.01h-3L15 21l4-3.99h-3zM9 3L5 6.99h3V14h2V6.99h3L9 3z\"/>");

    /// <summary>
    /// Maps an optional job to an optional tool cart id, taking the first id that is present.
    /// </summary>
    [Serializable]
    internal sealed class JobIdSelector : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>, Microsoft.FSharp.Core.FSharpOption<int>>
    {
      [DebuggerNonUserCode]
      internal JobIdSelector()
      {
      }

      public override Microsoft.FSharp.Core.FSharpOption<int> Invoke(
        Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job> option)
      {
        Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job> fsharpOption1 = option;
        // F# represents None as null, so this is the no-job case, and None comes back without
        // reading any location.
        if (fsharpOption1 == null)
          return null;
        Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job> fsharpOption2 = fsharpOption1;
        // Safe to read Value here because the null check above has ruled out None.
        LanriNor.Client.Process.MachiningToolLean.Job job = fsharpOption2.Value;
        Microsoft.FSharp.Core.FSharpOption<int> toolCartId = job.toolCartId;
        // The tool cart id wins whenever it is present. The location's tool cart is used only when
        // the job has no cart id, and it may be None too.
        return toolCartId != null ? toolCartId : job.mlocation.ToolCartId;
      }

      /// <summary>
      /// The selector holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly AllocationFragments.JobIdSelector Instance = new AllocationFragments.JobIdSelector();
    }

    /// <summary>
    /// Wraps the grid reference so a unit-taking callback can read the reference as it stands when
    /// called.
    /// </summary>
    [Serializable]
    internal sealed class GridRefGetter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

      [DebuggerNonUserCode]
      internal GridRefGetter(
        FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef)
      {
        this.gridRef = gridRef;
      }

      public override Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>> Invoke(
        Microsoft.FSharp.Core.Unit _arg2)
      {
        // Returns whatever option is stored at call time: None until a grid has been set.
        return this.gridRef.Value;
      }
    }

    /// <summary>
    /// Undoes a load that is in progress, using the load state current when Invoke runs.
    /// </summary>
    [Serializable]
    internal sealed class AllocationLoadStateReset : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

      [DebuggerNonUserCode]
      internal AllocationLoadStateReset(
        FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations)
      {
        this.allocations = allocations;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations1 = this.allocations;
        // The state is read at Invoke time, not at construction. Under TransactAllocations, the
        // decision therefore uses the value current inside that transaction.
        Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> loadingState1 = this.allocations.Value;
        Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> value;
        // Example: Reloading([a; b]) becomes Loaded([a; b]), keeping the previously loaded list.
        if (loadingState1.IsReloading)
          value = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewLoaded(((Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading) loadingState1).Item);
        else
          value = !loadingState1.IsLoading ? loadingState1 : Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NotStartYet;
        allocations1.Value = value;
        // F# unit is represented as null, so this is the normal return value.
        return null;
      }
    }

    /// <summary>
    /// Marks the allocation list as being fetched, keeping any data that is already loaded.
    /// </summary>
    [Serializable]
    internal sealed class AllocationStartReload : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

      [DebuggerNonUserCode]
      internal AllocationStartReload(
        FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations)
      {
        this.allocations = allocations;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations1 = this.allocations;
        Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> loadingState1 = this.allocations.Value;
        // Loaded(list) becomes Reloading(list), and Reloading(list) stays Reloading with the same
        // list. Any other state becomes Loading. Example: Loaded([a]) gives Reloading([a]), and a
        // later reset turns it back into Loaded([a]).
        Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> loadingState2 = loadingState1.IsReloading ? Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewReloading(((Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading) loadingState1).Item) : (!loadingState1.IsLoaded ? Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loading : Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewReloading(((Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loaded) loadingState1).Item));
        allocations1.Value = loadingState2;
        return null;
      }
    }

    /// <summary>
    /// Writes a fixed job option, captured at construction, into the job value. TransactJob runs it
    /// inside a transaction.
    /// </summary>
    [Serializable]
    internal sealed class JobValueSetter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job> NewValue;

      [DebuggerNonUserCode]
      internal JobValueSetter(
        FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job,
        Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job> fn)
      {
        this.job = job;
        this.NewValue = fn;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        // This is a plain assignment. It depends on the caller having opened a transaction, as
        // TransactJob does.
        this.job.Value = this.NewValue;
        return null;
      }
    }

    /// <summary>
    /// Callback that takes a bare Job and selects it. It can only set a job, never clear one.
    /// </summary>
    [Serializable]
    internal sealed class JobSelectionSetter : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Job, Microsoft.FSharp.Core.Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

      [DebuggerNonUserCode]
      internal JobSelectionSetter(
        FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job)
      {
        this.job = job;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(LanriNor.Client.Process.MachiningToolLean.Job x)
      {
        // Wraps the job in Some and goes through TransactJob, so each call opens its own
        // transaction.
        AllocationFragments.TransactJob(this.job, Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>.Some(x));
        return null;
      }
    }

    /// <summary>
    /// Writes a captured location id option into the transfer target, and is run by
    /// TransactTransferTarget.
    /// </summary>
    [Serializable]
    internal sealed class TransferTargetSetter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpOption<int> Value;

      [DebuggerNonUserCode]
      internal TransferTargetSetter(
        FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc,
        Microsoft.FSharp.Core.FSharpOption<int> fn)
      {
        this.transferTargetLoc = transferTargetLoc;
        this.Value = fn;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        // A None value clears the target. No comparison is made with the old value.
        this.transferTargetLoc.Value = this.Value;
        return null;
      }
    }

    /// <summary>
    /// Replaces the whole allocation load state with a state captured at construction. Unlike the
    /// reset and reload-start classes, it ignores the current state.
    /// </summary>
    [Serializable]
    internal sealed class AllocationsValueSetter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> arg;

      [DebuggerNonUserCode]
      internal AllocationsValueSetter(
        FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations,
        Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> arg)
      {
        this.allocations = allocations;
        this.arg = arg;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        // The assignment is bare, so a transaction must already be open when Invoke runs.
        this.allocations.Value = this.arg;
        return null;
      }
    }

    /// <summary>
    /// Also overwrites the allocation load state with a captured value, for example Loaded(list)
    /// once a fetch has returned.
    /// </summary>
    [Serializable]
    internal sealed class AllocationsValueWriter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> NewLoadState;

      [DebuggerNonUserCode]
      internal AllocationsValueWriter(
        FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations,
        Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> x)
      {
        this.allocations = allocations;
        this.NewLoadState = x;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        // Whatever state was there before, Reloading included, is replaced outright.
        this.allocations.Value = this.NewLoadState;
        return null;
      }
    }
  }
}
