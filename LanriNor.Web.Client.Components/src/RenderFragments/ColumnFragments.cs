/*
 * Keeps a tool's part list for a data grid in an adaptive ChangeableValue that holds a loading
 * state. LoadToolParts first marks the state as loading or reloading in one transaction. It then
 * fetches the tool with its ordered parts expanded, and stores the loaded list, or an empty list
 * on failure, in a second transaction. RefreshToolParts and UpdateToolPart post or delete one part
 * on the server, and only on success do they reload through LoadToolParts. Each write to a
 * ChangeableValue runs inside TransactionModule.transact through a small FSharpFunc class, and the
 * grid reference is kept and read back the same way.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Fun.OData.Query;
using LanriNor.Client.Components;
using System.Collections.Generic;
using System.Linq;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Tool;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
using PartsLoading = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Tool.ToolParts>>;

namespace RenderFragments;

internal static partial class ColumnFragments
{
    /// <summary>
    /// Wraps the write in a ToolPartsSetter so it runs inside a transaction. The whole state is
    /// replaced with fn, whatever it held before.
    /// </summary>
    internal static void SetToolParts(ChangeableValue<PartsLoading> toolParts, PartsLoading fn)
    {
        TransactionModule.transact(new ToolPartsSetter(toolParts, fn));
    }

    /// <summary>
    /// Stores the grid reference, or None to clear it, inside a transaction, so readers such as
    /// GridRefReader see the change through the adaptive system.
    /// </summary>
    /// <summary>
    /// Loads the parts of the tool (with each part) into toolParts: Reloading (or Loading) while
    /// it runs, then Loaded; a failed request leaves an empty list.
    /// </summary>
    internal static async Task<Unit> LoadToolParts(int toolNr, ToolApi toolApi, ChangeableValue<PartsLoading> toolParts, DataGridExtensions.DataGridContext<ToolParts, object> dataGrid, Unit unitVar)
    {
        // Runs before the await, so that while the request is out the grid shows Loading or keeps
        // its old list as Reloading.
        TransactionModule.transact(new ToolPartsReloader(toolParts));
        // The part with its release history and site stock, so every field of its brief is there.
        FSharpList<Query> partFields = FSharpList<Query>.Cons(Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("Rcparts", FSharpList<Query>.Empty), Tuple.Create("SiteParts", FSharpList<Query>.Empty) })), FSharpList<Query>.Empty);
        // Parts of the tool are sorted by Pos, and each one expands its Part with partFields.
        FSharpList<Query> partsOfTool = FSharpList<Query>.Cons(Query.NewOrderBy("Pos"), FSharpList<Query>.Cons(
            Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(Tuple.Create("Part", partFields), FSharpList<Tuple<string, FSharpList<Query>>>.Empty)),
            FSharpList<Query>.Empty));
        // The nesting gives tool, then ToolParts ordered by Pos, then Part, then Rcparts and
        // SiteParts, all in one request.
        FSharpList<Query> queries = FSharpList<Query>.Cons(
            Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(Tuple.Create("ToolParts", partsOfTool), FSharpList<Tuple<string, FSharpList<Query>>>.Empty)),
            FSharpList<Query>.Empty);
        FSharpResult<ToolWithParts, AppHttpClientExtensions.HttpError> result = await toolApi.GetById<ToolWithParts>(toolNr, FSharpOption<FSharpList<Query>>.Some(queries));
        // On failure the error is dropped and the state becomes Loaded with an empty list, so it
        // never stays stuck in Loading or Reloading.
        if (result.IsOk)
            new ToolPartsLoadedHandler(toolParts).Invoke(result.ResultValue.ToolParts);
        else
            SetToolParts(toolParts, PartsLoading.NewLoaded(FSharpList<ToolParts>.Empty));
        // F# represents unit as null, so null is the completed result.
        return null;
    }

    /// <summary>
    /// Adds the part to the tool (the server gives it the next position), then loads the tool's
    /// parts again.
    /// </summary>
    internal static async Task<Unit> RefreshToolParts(int toolNr, ToolApi toolApi, ChangeableValue<PartsLoading> toolParts, DataGridExtensions.DataGridContext<ToolParts, object> dataGrid, int partId)
    {
        // The request callback does nothing. On an error result no reload happens and toolParts
        // keeps whatever it held.
        FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await toolApi.http.Post($"/api/v1/Tools/{toolNr}/Parts/{partId}", FuncConvert.FromAction<System.Net.Http.HttpRequestMessage>(_ => { }), null, null);
        if (result.IsOk)
            await LoadToolParts(toolNr, toolApi, toolParts, dataGrid, null);
        return null;
    }

    /// <summary>
    /// Removes the part at its position from the tool, then loads the tool's parts again.
    /// </summary>
    internal static async Task<Unit> UpdateToolPart(int toolNr, ToolApi toolApi, ChangeableValue<PartsLoading> toolParts, DataGridExtensions.DataGridContext<ToolParts, object> dataGrid, int partId, int position)
    {
        // Both the part id and its position go into the path. Only an Ok result triggers the
        // reload; an error leaves toolParts as it was.
        FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await toolApi.http.Delete($"/api/v1/Tools/{toolNr}/Parts/{partId}/Pos/{position}", null, null);
        if (result.IsOk)
            await LoadToolParts(toolNr, toolApi, toolParts, dataGrid, null);
        return null;
    }

    /// <summary>
    /// Follows the same transaction pattern as SetToolParts, applied to the grid reference.
    /// </summary>
    internal static void SetGridRef(ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> gridRef, FSharpOption<MudDataGrid<ToolParts>> fn)
    {
        TransactionModule.transact(new GridOptionAssigner(gridRef, fn));
    }

    /// <summary>
    /// Passes each string straight to Inner and returns its result unchanged, as
    /// StringFuncForwarder does.
    /// </summary>
    internal sealed class StringFuncWrapper : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> Inner;

        internal StringFuncWrapper(FSharpFunc<string, string> inner)
        {
            Inner = inner;
        }

        public override string Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Yields every hidden field of a part, prefixed with "Part.".
    /// </summary>
    internal sealed class PartPrefixSequence : IEnumerable<string>
    {
        internal PartPrefixSequence()
        {
        }

        /// <summary>
        /// The form the generated sequence is created in (state and current item); the names are
        /// computed on each enumeration, so neither is kept.
        /// </summary>
        internal PartPrefixSequence(int pc, string current)
        {
        }

        public IEnumerator<string> GetEnumerator()
        {
            // The sequence is rebuilt on every GetEnumerator call, so each enumeration reads
            // HiddenFields afresh. For example, a field Name yields Part.Name.
            return LanriNor.Share.Tool.PartBrief.HiddenFields
                .Select(field => $"Part.{field}")
                .GetEnumerator();
        }

        /// <summary>
        /// Non-generic enumeration goes through the same generic enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Passes each string straight to Inner and returns its result unchanged.
    /// </summary>
    internal sealed class StringFuncForwarder : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> Inner;

        internal StringFuncForwarder(FSharpFunc<string, string> inner)
        {
            Inner = inner;
        }

        public override string Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Reads the current value without a transaction. It gives whatever was last stored through
    /// SetGridRef or GridRefSetter.
    /// </summary>
    internal sealed class GridRefReader : FSharpFunc<Unit, FSharpOption<MudDataGrid<ToolParts>>>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> gridRef;

        internal GridRefReader(ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        public override FSharpOption<MudDataGrid<ToolParts>> Invoke(Unit unit)
        {
            return gridRef.Value;
        }
    }

    /// <summary>
    /// Does a bare assignment, so it has to be invoked inside transact, as SetGridRef and
    /// GridRefClearer do.
    /// </summary>
    internal sealed class GridRefSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> gridRef;
        public FSharpOption<MudDataGrid<ToolParts>> value;

        internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> gridRef, FSharpOption<MudDataGrid<ToolParts>> value)
        {
            this.gridRef = gridRef;
            this.value = value;
        }

        public override Unit Invoke(Unit unit)
        {
            // Overwrites any stored grid reference; a None value clears it.
            gridRef.Value = value;
            return null;
        }
    }

    internal sealed class GridRefClearer : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> gridRef;

        internal GridRefClearer(ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        /// <summary>
        /// Opens its own transaction, so callers need not be inside one. It stores None through
        /// GridRefSetter.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            return TransactionModule.transact(new GridRefSetter(gridRef, FSharpOption<MudDataGrid<ToolParts>>.None));
        }
    }

    internal sealed class ToolPartsReloader : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<PartsLoading> toolParts;

        internal ToolPartsReloader(ChangeableValue<PartsLoading> toolParts)
        {
            this.toolParts = toolParts;
        }

        /// <summary>
        /// Keeps existing data visible while reloading. Loaded [a; b] becomes Reloading [a; b], and
        /// a second reload keeps Reloading [a; b]. Any other state becomes Loading, which carries
        /// no list.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            var current = toolParts.Value;
            // Read and write happen in the same transaction, so the new state is derived from the
            // value current at that moment.
            toolParts.Value = current switch
            {
                PartsLoading.Loaded loaded => PartsLoading.NewReloading(loaded.Item),
                PartsLoading.Reloading reloading => PartsLoading.NewReloading(reloading.Item),
                _ => PartsLoading.Loading
            };
            return null;
        }
    }

    internal sealed class ToolPartsSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<PartsLoading> toolParts;
        public PartsLoading fn;

        internal ToolPartsSetter(ChangeableValue<PartsLoading> toolParts, PartsLoading fn)
        {
            this.toolParts = toolParts;
            this.fn = fn;
        }

        public override Unit Invoke(Unit unit)
        {
            // Replaces the state outright, with no check of what it held before. It has to run
            // inside transact, which SetToolParts provides.
            toolParts.Value = fn;
            return null;
        }
    }

    internal sealed class ToolPartsLoadedHandler : FSharpFunc<FSharpList<ToolParts>, Unit>
    {
        public ChangeableValue<PartsLoading> toolParts;

        internal ToolPartsLoadedHandler(ChangeableValue<PartsLoading> toolParts)
        {
            this.toolParts = toolParts;
        }

        /// <summary>
        /// LoadToolParts calls this with the ToolParts list of a successful response. The list is
        /// stored as Loaded through SetToolParts, which opens its own transaction.
        /// </summary>
        public override Unit Invoke(FSharpList<ToolParts> items)
        {
            SetToolParts(toolParts, PartsLoading.NewLoaded(items));
            return null;
        }
    }
}
