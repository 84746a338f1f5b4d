/*
 * Supports a view over predicted duplo bundles, a location picker and a data grid, all driven by
 * FSharp.Data.Adaptive ChangeableValue cells. SearchLocations and LocationNameOf feed the picker,
 * and SetGridOption and GridRefReader write and read the grid reference. The bundle loading state
 * is changed only through small function objects, which are run inside adaptive transactions.
 * BundleStateUpdater keeps already-loaded rows visible while a reload runs, and BundleStateSetter
 * and BundleStateAssigner replace the state outright. When the date or root location changes,
 * DateTimeSyncHandler and RootLocationChangedCallback start ReloadBundles without waiting for it,
 * and it reads every input from the shared cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Blazored.LocalStorage;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css;
using Fun.Result;
using Heron.MudCalendar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using static AppHttpClientExtensions;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process;
using LanriNor.Client.Share;
using LanriNor.Share.Process;
using PredictNewDuplos = LanriNor.Client.Process.PredictNewDuplos;
namespace ToolDuploColumns
{
    internal static partial class PredictNewDuplosRenderers
    {

        /// <summary>
        /// Returns an already-completed task, so callers can await it although no work is
        /// asynchronous. A null or empty query returns every location, and any other query keeps
        /// only the locations that LocationNameFilter accepts. Seq.filter and Seq.map are lazy, so
        /// the filter runs again each time the result is enumerated.
        /// </summary>
        internal static Task<IEnumerable<FSharpOption<MlocationDetail>>> SearchLocations(IEnumerable<MlocationDetail> locations, string q)
        {
            LocationOptionMapper toOption = LocationOptionMapper.Instance;
            IEnumerable<MlocationDetail> matches;
            if (string.IsNullOrEmpty(q))
            {
                matches = locations;
            }
            else
            {
                matches = SeqModule.Filter<MlocationDetail>(new LocationNameFilter(q), locations);
            }
            // Each match is wrapped by LocationOptionMapper, so the result holds the same number
            // of items as matches.
            return Task.FromResult<IEnumerable<FSharpOption<MlocationDetail>>>(SeqModule.Map<MlocationDetail, FSharpOption<MlocationDetail>>(toOption, matches));
        }
        /// <summary>
        /// Projects a selected location to the text the picker shows. F# represents None as null,
        /// so a None input returns None.
        /// </summary>
        internal static FSharpOption<string> LocationNameOf(FSharpOption<MlocationDetail> option)
        {
            if (option == null)
            {
                return null;
            }
            FSharpOption<MlocationDetail> v = option;
            MlocationDetail location = v.Value;
            // A location whose Name is null still comes back as Some(null), not None.
            return FSharpOption<string>.Some(location.Name);
        }
        /// <summary>
        /// FSharp.Data.Adaptive allows a ChangeableValue to be written only inside a transaction.
        /// Running the write through transact also marks any dependents of gridRef as changed once
        /// the transaction ends.
        /// </summary>
        internal static void SetGridOption(ChangeableValue<FSharpOption<MudDataGrid<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> gridRef, FSharpOption<MudDataGrid<PredictNewDuplos.PredictedFactoryNewDuploBundle>> fn)
        {
            TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new GridRefSetter(gridRef, fn));
        }
        /// <summary>
        /// Reads gridRef when Invoke is called, not when the object is built, so each call sees
        /// whichever grid was stored most recently.
        /// </summary>
        [Serializable]
        internal sealed class GridRefReader : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpOption<MudDataGrid<PredictNewDuplos.PredictedFactoryNewDuploBundle>>>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> gridRef;
            [DebuggerNonUserCode]
            internal GridRefReader(ChangeableValue<FSharpOption<MudDataGrid<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> gridRef)
            {
                this.gridRef = gridRef;
            }
            public override FSharpOption<MudDataGrid<PredictNewDuplos.PredictedFactoryNewDuploBundle>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                return gridRef.Value;
            }
        }
        /// <summary>
        /// Moves the bundle state into a loading state before new data arrives, without dropping
        /// rows that are already shown.
        /// </summary>
        [Serializable]
        internal sealed class BundleStateUpdater : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            [DebuggerNonUserCode]
            internal BundleStateUpdater(ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles)
            {
                this.bundles = bundles;
            }
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> target = bundles;
                LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>> current = bundles.Value;
                LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>> next;
                // For example, Loaded [a; b] becomes Reloading [a; b], Reloading [a] stays
                // Reloading [a], and any other state becomes Loading with no data.
                switch (current)
                {
                    case LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>.Loaded loaded:
                        next = LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>.NewReloading(loaded.Item);
                        break;
                    case LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>.Reloading reloading:
                        next = LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>.NewReloading(reloading.Item);
                        break;
                    default:
                        next = LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>.Loading;
                        break;
                }
                // Writes the cell's Value directly, so Invoke has to run inside a transaction such
                // as one opened by transact.
                target.Value = next;
                // Returns null, which is how F# represents the unit value.
                return null;
            }
        }
        /// <summary>
        /// Has no state, so the single shared Instance is reused instead of building a new selector
        /// for each use.
        /// </summary>
        [Serializable]
        internal sealed class JobIdSelector : FSharpFunc<PredictedFactoryNewDuploResultItem, int>
        {
            [DebuggerNonUserCode]
            internal JobIdSelector()
            {
            }
            public override int Invoke(PredictedFactoryNewDuploResultItem x)
            {
                return x.JobId;
            }
            internal static readonly JobIdSelector Instance = new JobIdSelector();
        }
        /// <summary>
        /// Passes each int straight to clo1 and returns its string unchanged, adding no behaviour
        /// of its own.
        /// </summary>
        [Serializable]
        internal sealed class IntToStringAdapter : FSharpFunc<int, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> clo1;
            [DebuggerNonUserCode]
            internal IntToStringAdapter(FSharpFunc<int, string> clo1)
            {
                this.clo1 = clo1;
            }
            public override string Invoke(int arg10)
            {
                return clo1.Invoke(arg10);
            }
        }
        /// <summary>
        /// Pairs a list of result items with an OData "or" filter builder. Both fields are public
        /// and can be reassigned after construction.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), Serializable]
        internal sealed class FilterSnapshot
        {
            public FSharpList<PredictedFactoryNewDuploResultItem> results;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> Filter;
            public FilterSnapshot(FSharpList<PredictedFactoryNewDuploResultItem> results, Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> @base)
            {
                this.results = results;
                Filter = @base;
            }
        }
        /// <summary>
        /// Like JobIdSelector, it has no state and is shared through Instance, but it picks ToolNr.
        /// </summary>
        [Serializable]
        internal sealed class ToolNrSelector : FSharpFunc<PredictedFactoryNewDuploResultItem, int>
        {
            [DebuggerNonUserCode]
            internal ToolNrSelector()
            {
            }
            public override int Invoke(PredictedFactoryNewDuploResultItem x)
            {
                return x.ToolNr;
            }
            internal static readonly ToolNrSelector Instance = new ToolNrSelector();
        }
        /// <summary>
        /// Forwards to clo1 in the same way as IntToStringAdapter.
        /// </summary>
        [Serializable]
        internal sealed class IntToStringMapper : FSharpFunc<int, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> clo1;
            [DebuggerNonUserCode]
            internal IntToStringMapper(FSharpFunc<int, string> clo1)
            {
                this.clo1 = clo1;
            }
            public override string Invoke(int arg10)
            {
                return clo1.Invoke(arg10);
            }
        }
        /// <summary>
        /// Has the same shape as FilterSnapshot, a result list together with an OData "or" filter
        /// builder.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), Serializable]
        internal sealed class ResultFilterSnapshot
        {
            public FSharpList<PredictedFactoryNewDuploResultItem> results;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> Filter;
            public ResultFilterSnapshot(FSharpList<PredictedFactoryNewDuploResultItem> results, Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> @base)
            {
                this.results = results;
                Filter = @base;
            }
        }
        /// <summary>
        /// Captures one result item and tests job briefs against it by id alone. Briefs that share
        /// a jobId all match, even if their other fields differ.
        /// </summary>
        [Serializable]
        internal sealed class JobMatchPredicate : FSharpFunc<PredictNewDuplos.JobBrief, bool>
        {
            public PredictedFactoryNewDuploResultItem ResultItem;
            [DebuggerNonUserCode]
            internal JobMatchPredicate(PredictedFactoryNewDuploResultItem r)
            {
                this.ResultItem = r;
            }
            public override bool Invoke(PredictNewDuplos.JobBrief x)
            {
                // Compares the jobId of the brief with the JobId of the captured item, as a plain
                // int comparison.
                return x.jobId == ResultItem.JobId;
            }
        }
        /// <summary>
        /// Does the same for tool briefs, matching toolNr against the ToolNr of the captured item.
        /// </summary>
        [Serializable]
        internal sealed class ToolMatchPredicate : FSharpFunc<PredictNewDuplos.ToolBrief, bool>
        {
            public PredictedFactoryNewDuploResultItem ResultItem;
            [DebuggerNonUserCode]
            internal ToolMatchPredicate(PredictedFactoryNewDuploResultItem r)
            {
                this.ResultItem = r;
            }
            public override bool Invoke(PredictNewDuplos.ToolBrief x)
            {
                return x.toolNr == ResultItem.ToolNr;
            }
        }
        /// <summary>
        /// Replaces the bundle state with arg whatever the current state is. arg is fixed when the
        /// object is built, so running it twice writes the same value twice.
        /// </summary>
        [Serializable]
        internal sealed class BundleStateSetter : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>> arg;
            [DebuggerNonUserCode]
            internal BundleStateSetter(ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>> arg)
            {
                this.bundles = bundles;
                this.arg = arg;
            }
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Needs an open transaction, like every write to a ChangeableValue.
                bundles.Value = arg;
                return null;
            }
        }
        /// <summary>
        /// Behaves the same as BundleStateSetter. It stores the new state in State and writes it to
        /// bundles without checking the current value.
        /// </summary>
        [Serializable]
        internal sealed class BundleStateAssigner : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>> State;
            [DebuggerNonUserCode]
            internal BundleStateAssigner(ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>> x)
            {
                this.bundles = bundles;
                this.State = x;
            }
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                bundles.Value = State;
                return null;
            }
        }
        /// <summary>
        /// Holds both API clients and the three shared cells, so a date-change callback can start a
        /// reload with nothing more than the new date.
        /// </summary>
        [Serializable]
        internal sealed class DateTimeSyncHandler : FSharpFunc<DateTime, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// These are the same client and cell instances the caller passed in, so any writes
            /// that ReloadBundles makes to bundles are seen by everything else holding that cell.
            /// </summary>
            public ProcessApi processApi;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            public ChangeableValue<DateTime> targetTime;
            public ChangeableValue<int> rootLocation;
            [DebuggerNonUserCode]
            internal DateTimeSyncHandler(ProcessApi processApi, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, ChangeableValue<DateTime> targetTime, ChangeableValue<int> rootLocation)
            {
                this.processApi = processApi;
                this.toolApi = toolApi;
                this.bundles = bundles;
                this.targetTime = targetTime;
                this.rootLocation = rootLocation;
            }
            public override Microsoft.FSharp.Core.Unit Invoke(DateTime x)
            {
                // The returned task is never awaited here, so the handler returns at once and the
                // reload runs in the background. The new date is not passed in, so ReloadBundles has to read
                // it from targetTime, which already holds the changed value when this runs.
                Task<Microsoft.FSharp.Core.Unit> task = PredictNewDuplosRenderers.ReloadBundles(processApi, toolApi, bundles, targetTime, rootLocation, null);
                return null;
            }
        }
        /// <summary>
        /// Plays the same role for the root location that DateTimeSyncHandler plays for the date.
        /// Its int argument is ignored, because ReloadBundles reads the location from rootLocation
        /// instead.
        /// </summary>
        [Serializable]
        internal sealed class RootLocationChangedCallback : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
        {
            public ProcessApi processApi;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            public ChangeableValue<DateTime> targetTime;
            public ChangeableValue<int> rootLocation;
            [DebuggerNonUserCode]
            internal RootLocationChangedCallback(ProcessApi processApi, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles, ChangeableValue<DateTime> targetTime, ChangeableValue<int> rootLocation)
            {
                this.processApi = processApi;
                this.toolApi = toolApi;
                this.bundles = bundles;
                this.targetTime = targetTime;
                this.rootLocation = rootLocation;
            }
            public override Microsoft.FSharp.Core.Unit Invoke(int x)
            {
                // Starts the reload and returns at once without awaiting it. If changes come
                // quickly, several reloads can be running together, each reading the cells as they
                // are at its own start.
                Task<Microsoft.FSharp.Core.Unit> task = PredictNewDuplosRenderers.ReloadBundles(processApi, toolApi, bundles, targetTime, rootLocation, null);
                return null;
            }
        }
        [Serializable]
        internal sealed partial class PredictNewDuplosSubscriber : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Keeps the component hook together with the same API clients and cells that the two
            /// change handlers capture.
            /// </summary>
            public IComponentHook hook;
            public ProcessApi processApi;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<PredictNewDuplos.PredictedFactoryNewDuploBundle>>> bundles;
            public ChangeableValue<DateTime> targetTime;
            public ChangeableValue<int> rootLocation;
        }
    }
}
