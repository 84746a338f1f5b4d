/*
 * Keeps the state of an allocations view in FSharp.Data.Adaptive ChangeableValue cells owned by
 * the caller: a LoadingState of the allocation list, an optional Job, an optional MudDataGrid
 * reference and an optional target location. Each public helper makes its change inside
 * TransactionModule.transact, so dependents see a single change. The nested FSharpFunc classes act
 * as closures that capture a cell, plus any value to write, and do the write when invoked.
 * Reloading is split in two: StartReloadState moves Loaded or Reloading to Reloading and keeps the
 * current list, and CompleteAllocationsReload turns Reloading back into Loaded. So a finish that
 * is not preceded by a start leaves a Loaded list unchanged.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

using LanriNor.Client.Process.MachiningToolLean;

namespace ToolDuploColumns;
internal static partial class AllocationColumns {
	/// <summary>
	/// Ends a reload in one transaction through FinishReloadState; the unit argument is not used.
	/// </summary>
	internal static void CompleteAllocationsReload(
		ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
		Microsoft.FSharp.Core.Unit unitVar0)
			=>
		TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new FinishReloadState(allocations));

	/// <summary>
	/// Replaces the selected job with fn, which may be Some or None.
	/// </summary>
	internal static void SetJob(ChangeableValue<FSharpOption<Job>> job, FSharpOption<Job> fn)
			=>
		TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new SetJobAction(job, fn));

	/// <summary>
	/// Builds the update from the inside out: a per-allocation function seeded with alloc, lifted
	/// to work on the list, then lifted to work on the LoadingState. That function is handed, with
	/// the cell, to UpdateAllocationsValue in a single transaction.
	/// </summary>
	internal static void UpdateAllocation(
	ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
	Allocation alloc) {
		FSharpFunc<Allocation, Allocation> resetFlag = new ResetAllocationFlag(alloc);
		FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>> mapList = new MapAllocationList(resetFlag);
		FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>> mapState = new MapLoadingState(mapList);
		TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new UpdateAllocationsValue(allocations, mapState));
	}

	/// <summary>
	/// Stores the grid component reference, or None, so that GridAccessor can read it later.
	/// </summary>
	internal static void SetGridRef(
	ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef,
	FSharpOption<MudDataGrid<Allocation>> fn)
			=>
		TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new GridRefSetter(gridRef, fn));

	/// <summary>
	/// Always returns Some with fixed SVG markup, so callers never get None; the first path is an
	/// unfilled 24 by 24 square that sets the icon's box.
	/// </summary>
	internal static FSharpOption<string> GetIconSvgPath(Microsoft.FSharp.Core.Unit _arg8) => Microsoft.FSharp.Core.FSharpOption<string>.Some(
		@"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M16 17.01V10h-2v7.01h-3L15 21l4-3.99h-3zM9 3L5 6.99h3V14h2V6.99h3L9 3z""/>");

	[Serializable]
	internal sealed class JobIdSelector : FSharpFunc<FSharpOption<Job>, FSharpOption<int>> {
		internal JobIdSelector() {
		}
		/// <summary>
		/// A present tool cart id takes precedence; otherwise the job's location id is wrapped.
		/// Example: toolCartId None and LocationId 7 gives Some 7, and toolCartId Some 3 gives Some
		/// 3.
		/// </summary>
		public override FSharpOption<int> Invoke(FSharpOption<Job> option) {
			// F# represents None as null, so this test is the check for Some.
			if (option != null) {

				var job = option.Value;
				var cartId = job.toolCartId;
				if (cartId == null)
					return FSharpOption<int>.Some(job.mlocation.LocationId);
				return cartId;
			}
			return null;
		}
		/// <summary>
		/// The class holds no state, so one shared instance serves every caller.
		/// </summary>
		internal static readonly JobIdSelector Instance = new JobIdSelector();
	}

	[Serializable]
	internal sealed class GridAccessor : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpOption<MudDataGrid<Allocation>>> {
		public ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef;
		internal GridAccessor(ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef) {
			this.gridRef = gridRef;
		}
		/// <summary>
		/// Reads the cell on each call rather than at construction, so a grid stored later through
		/// SetGridRef is still picked up.
		/// </summary>
		public override FSharpOption<MudDataGrid<Allocation>> Invoke(Microsoft.FSharp.Core.Unit _arg2)
				=>
			gridRef.Value;
	}

	[Serializable]
	internal sealed class FinishReloadState : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
		public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
		internal FinishReloadState(ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations) {
			this.allocations = allocations;
		}
		/// <summary>
		/// Example: Reloading [a; b] becomes Loaded [a; b], and Loading becomes NotStartYet because
		/// no list ever arrived; any other state stays as it is.
		/// </summary>
		public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
			var lst = allocations.Value;
			allocations.Value = lst switch {
				LoadingState<FSharpList<Allocation>>.Reloading reloading => LoadingState<FSharpList<Allocation>>.NewLoaded(reloading.Item),
				_ when lst.IsLoading => LoadingState<FSharpList<Allocation>>.NotStartYet,
				_ => lst
			};
			// F# represents unit as null, so every Invoke here returns null.
			return null;
		}
	}

	[Serializable]
	internal sealed class StartReloadState : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
		public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
		internal StartReloadState(ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations) {
			this.allocations = allocations;
		}
		/// <summary>
		/// Keeps the existing items visible while fresh data loads: Loaded or Reloading of a list
		/// becomes Reloading of that same list, and any other state becomes Loading.
		/// </summary>
		public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
			var lst = allocations.Value;
			allocations.Value = lst switch {
				LoadingState<FSharpList<Allocation>>.Loaded loaded => LoadingState<FSharpList<Allocation>>.NewReloading(loaded.Item),
				LoadingState<FSharpList<Allocation>>.Reloading reloading => LoadingState<FSharpList<Allocation>>.NewReloading(reloading.Item),
				_ => LoadingState<FSharpList<Allocation>>.Loading
			};
			return null;
		}
	}

	[Serializable]
	internal sealed class SetJobAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
		public ChangeableValue<FSharpOption<Job>> job;
		public FSharpOption<Job> fn;
		internal SetJobAction(ChangeableValue<FSharpOption<Job>> job, FSharpOption<Job> fn) {
			this.job = job;
			this.fn = fn;
		}
		public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
			job.Value = fn;
			return null;
		}
	}

	/// <summary>
	/// Adapts a callback that takes a Job: it wraps the job in Some and goes through SetJob, so it
	/// opens its own transaction.
	/// </summary>
	[Serializable]
	internal sealed class SelectJobAction : FSharpFunc<Job, Microsoft.FSharp.Core.Unit> {
		public ChangeableValue<FSharpOption<Job>> job;
		internal SelectJobAction(ChangeableValue<FSharpOption<Job>> job) {
			this.job = job;
		}
		public override Microsoft.FSharp.Core.Unit Invoke(Job x) {
			AllocationColumns.SetJob(job, Microsoft.FSharp.Core.FSharpOption<Job>.Some(x));
			return null;
		}
	}

	[Serializable]
	internal sealed class SetTransferTargetAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
		public ChangeableValue<FSharpOption<int>> transferTargetLoc;
		public FSharpOption<int> TargetLocation;
		internal SetTransferTargetAction(ChangeableValue<FSharpOption<int>> transferTargetLoc, FSharpOption<int> targetLocation) {
			this.transferTargetLoc = transferTargetLoc;
			this.TargetLocation = targetLocation;
		}
		/// <summary>
		/// The target is captured at construction and written on Invoke; a None target clears the
		/// cell.
		/// </summary>
		public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
			transferTargetLoc.Value = TargetLocation;
			return null;
		}
	}

	[Serializable]
	internal sealed class AssignAllocationsAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
		public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
		public LoadingState<FSharpList<Allocation>> arg;
		internal AssignAllocationsAction(
			ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
			LoadingState<FSharpList<Allocation>> arg) {
			this.allocations = allocations;
			this.arg = arg;
		}
		/// <summary>
		/// Overwrites the whole state without looking at it, which includes a Reloading still in
		/// progress.
		/// </summary>
		public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
			allocations.Value = arg;
			return null;
		}
	}

	[Serializable]
	internal sealed class AssignAllocationsStateAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
		public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
		public LoadingState<FSharpList<Allocation>> NewState;
		internal AssignAllocationsStateAction(
			ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
			LoadingState<FSharpList<Allocation>> newState) {
			this.allocations = allocations;
			this.NewState = newState;
		}
		/// <summary>
		/// Same overwrite as AssignAllocationsAction; the new state is kept in a public field that
		/// can be read before Invoke runs.
		/// </summary>
		public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
			allocations.Value = NewState;
			return null;
		}
	}
}
