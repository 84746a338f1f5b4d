/*
 * Supplies the pieces of a parts data grid: render fragments, row-selection checks and the small
 * closure objects that F# code invokes. Each renderer writes Blazor frames starting at the
 * sequence index it is given and returns the next free index, so fragments can be chained without
 * overlapping numbers. Shared state sits in the hook's share store under "part-PartsFilter" (the
 * filter) and "part-GridRef" (the grid context). Writes to FSharp.Data.Adaptive ChangeableValues
 * are made through TransactionModule.transact with setter closures. Grid data flows from
 * ServerDataInvoker, bound to the grid's "ServerData" attribute by ServerDataWriter, through
 * LoadPartsData into the context's loadData, which receives a GridDataProvider.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using MudBlazor;
using LanriNor.Share.Tool;
using LanriNor.Share.SitePart;

namespace LanriNor.Client.Components.Part;

[AutoOpen]
public static partial class PartsTable
{
    /// <summary>
    /// Reads the general search text from the shared filter and passes it, with the cell text, to a
    /// HighlightRenderer. A search text of None is passed as an empty string.
    /// </summary>
    internal static NodeRenderFragment RenderHighlight(IComponentHook hook, string txt)
    {
        // Uses the same store key and default as FilterInitializer, so both refer to the same
        // stored filter entry.
        FSharpOption<string> searchText =
            LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<PartFilter>(
                "part-PartsFilter", PartFilter.DefaultValue).Value.generalSearchText;
        // An F# option of None is represented as null, so this null check is how None is detected.
        string queryStr = searchText != null ? searchText.Value : "";

        return new NodeRenderFragment(new HighlightRenderer(txt, queryStr).Invoke);
    }

    /// <summary>
    /// The formatter is curried: it takes a PartBrief and then a SitePartBrief and yields a string.
    /// It is stored with the cell's item in a PartCellContext, whose Invoke does the rendering.
    /// </summary>
    internal static NodeRenderFragment RenderPartCell(
        FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>> fn,
        CellContext<PartBrief> ctx)
    {
        PartBrief part = ctx.Item;

        return new NodeRenderFragment(new PartCellContext(fn, part).Invoke);
    }

    /// <summary>
    /// Hands loadData a GridDataProvider carrying auttoPrint and the hook. That provider, given the
    /// context loadData supplies, makes the call to Hooks.LoadPartGridData.
    /// </summary>
    internal static Task<GridData<PartBrief>> LoadPartsData(
        bool auttoPrint, IComponentHook hook,
        DataGridExtensions.DataGridContext<PartBrief, PartFilter> dataGrid,
        GridState<PartBrief> gridState) => dataGrid.loadData.Invoke(new GridDataProvider(auttoPrint, hook));

    /// <summary>
    /// Linear search of an F# list for value. For value 5 and list [3; 5], head 3 does not match
    /// and the loop moves on, then head 5 matches and it returns true. An empty list returns false
    /// at once.
    /// </summary>
    internal static bool ListContainsId<A>(int value, A e, FSharpList<int> xs1)
    {
        while (true)
        {
            // Only the empty-list node has a null tail, so this is the end test. Testing it before
            // reading the head stops that node's default head of 0 from matching an id of 0.
            if (xs1.TailOrNull == null)
            {
                return false;
            }
            else
            {
                var xs2 = xs1.TailOrNull;
                int x2p = xs1.HeadOrDefault;

                if (value == x2p)
                {
                    return true;
                }
                else
                {
                    // Moving to the tail and looping, instead of recursing, keeps stack use
                    // constant however long the list is.
                    xs1 = xs2;
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Gives the row CSS class "selected" when the part's Id is in selectedIds. With selectedIds
    /// [7; 9], Id 9 gives "selected" and Id 4 gives "".
    /// </summary>
    internal static string GetSelectedRowClass(FSharpList<int> selectedIds, PartBrief x, int rowIndex)
    {
        int matchValue = x.Id;

        return ListContainsId(matchValue, matchValue, selectedIds) ? "selected" : "";
    }

    /// <summary>
    /// Same scan as ListContainsId: it returns true at the first head equal to value and false when
    /// it reaches the empty-list node.
    /// </summary>
    internal static bool ContainsSelectedId<A>(int value, A e, FSharpList<int> xs1)
    {
        while (true)
        {
            if (xs1.TailOrNull == null)
            {
                return false;
            }
            else
            {
                var xs2 = xs1.TailOrNull;
                int x2p = xs1.HeadOrDefault;

                if (value == x2p)
                {
                    return true;
                }
                else
                {
                    xs1 = xs2;
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// The write to gridRef runs inside a transaction, so adaptive values that depend on it are
    /// marked out of date when the transaction ends.
    /// </summary>
    internal static void SetGridReference(
        ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef,
        FSharpOption<MudDataGrid<PartBrief>> fn) =>
        TransactionModule.transact<Unit>(new GridRefSetter2(gridRef, fn));

    /// <summary>
    /// Public entry point. The four flags are captured by the component renderer, and each render
    /// of the fragment invokes that renderer.
    /// </summary>
    public static NodeRenderFragment partsTable(bool enableMutiSelect, bool auttoPrint, bool saveFilterState, bool dialogMode)
    {
        return new NodeRenderFragment(new PartsTableComponentRenderer(enableMutiSelect, auttoPrint, saveFilterState, dialogMode).Invoke);
    }

    [Serializable]
    internal sealed class ComponentKeyRenderer
    {
        public string Key;

        public ComponentKeyRenderer(string key)
        {
            this.Key = key;
        }

        /// <summary>
        /// Sets the Blazor key of the frame that is currently open. SetKey takes no sequence
        /// number, so the index is returned unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    [Serializable]
    internal sealed class GridRefReader : FSharpFunc<Unit, FSharpOption<MudDataGrid<PartBrief>>>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef;

        internal GridRefReader(ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        /// <summary>
        /// Returns the grid reference currently held, which is None until a grid has been stored.
        /// </summary>
        public override FSharpOption<MudDataGrid<PartBrief>> Invoke(Unit unitVar0)
        {
            return gridRef.Value;
        }
    }

    [Serializable]
    internal sealed partial class FilterSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<PartFilter> Target;
        public PartFilter NewFilter;

        /// <summary>
        /// Meant to run inside transact. F# unit is represented as null, hence the null return.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            this.Target.Value = NewFilter;
            return null;
        }
    }

    [Serializable]
    internal sealed class FilterInitializer : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;

        internal FilterInitializer(IComponentHook hook)
        {
            this.hook = hook;
        }

        /// <summary>
        /// Resets the shared filter to PartFilter.DefaultValue inside a transaction. The entry ends
        /// up at the default whether CreateCVal creates it or it already existed.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            ChangeableValue<PartFilter> filter =
                LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<PartFilter>("part-PartsFilter", PartFilter.DefaultValue);
            PartFilter defaultFilter = PartFilter.DefaultValue;
            return TransactionModule.transact<Unit>(new FilterSetter(filter, defaultFilter));
        }
    }

    [Serializable]
    internal sealed class GridRefSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef;
        public FSharpOption<MudDataGrid<PartBrief>> NewGrid;

        internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef, FSharpOption<MudDataGrid<PartBrief>> newGrid)
        {
            this.gridRef = gridRef;
            this.NewGrid = newGrid;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Writes the new grid option. Passing null stores None, which GridRefInitializer uses
            // to clear the reference.
            gridRef.Value = NewGrid;
            return null;
        }
    }

    [Serializable]
    internal sealed partial class GridContextSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>> Target;
        public FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>> NewContext;

        /// <summary>
        /// Same pattern as FilterSetter, for the shared grid context.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            this.Target.Value = NewContext;
            return null;
        }
    }

    [Serializable]
    internal sealed class GridRefInitializer : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;
        public ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef;

        internal GridRefInitializer(IComponentHook hook, ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef)
        {
            this.hook = hook;
            this.gridRef = gridRef;
        }

        /// <summary>
        /// Clears the local grid reference and then the shared "part-GridRef" context, in that
        /// order. Because these are two separate transactions, dependents can briefly see the grid
        /// cleared while the context still holds its old value.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            TransactionModule.transact<Unit>(new GridRefSetter(gridRef, null));
            ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>> contextRef =
                LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>>(
                    "part-GridRef", null);
            return TransactionModule.transact<Unit>(new GridContextSetter(contextRef, null));
        }
    }

    [Serializable]
    internal sealed class GridContextWriter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>> Target;
        public FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>> NewContext;

        internal GridContextWriter(ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>> target, FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>> newContext)
        {
            Target = target;
            NewContext = newContext;
        }

        /// <summary>
        /// Same write as GridContextSetter, but its fields are set by the constructor.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            this.Target.Value = NewContext;
            return null;
        }
    }

    [Serializable]
    internal sealed class HighlightRenderer
    {
        public string txt;
        public string queryStr;

        public HighlightRenderer(string txt, string queryStr)
        {
            this.txt = txt;
            this.queryStr = queryStr;
        }

        /// <summary>
        /// Uses sequence numbers index to index+3 for the component and its three attributes, then
        /// returns index+4 so the next fragment starts after them. With CaseSensitive set to false,
        /// a search of "bolt" also marks "Bolt".
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudHighlighter>(index);
            builder.AddAttribute(index + 1, "Text", txt);
            builder.AddAttribute(index + 2, "HighlightedText", queryStr);
            builder.AddAttribute(index + 3, "CaseSensitive", false);
            builder.CloseComponent();
            return index + 4;
        }
    }

    [Serializable]
    internal static class DividerRenderer
    {
        /// <summary>
        /// An empty MudDivider uses a single sequence number.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDivider>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    [Serializable]
    internal sealed class TextCellRenderer
    {
        public string str;

        public TextCellRenderer(string str)
        {
            this.str = str;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Takes the tag name from the generated Fun.Blazor div element.
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            // Null or empty text is shown as "-", so a blank cell still shows a placeholder. Text
            // "M8" is shown as is.
            builder.AddContent(index + 1, string.IsNullOrEmpty(str) ? "-" : str);
            builder.CloseElement();
            return index + 2;
        }
    }

    [Serializable]
    internal sealed class GapStyleWriter
    {
        public string value;

        public GapStyleWriter(string value)
        {
            this.value = value;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            // Appends one CSS declaration; a value of "8px" gives "gap: 8px; ".
            return sb.Append("gap").Append(": ").Append(value).Append("; ");
        }
    }

    [Serializable]
    internal sealed class FlexStyleWriter
    {
        public Fun.Css.Internal.CombineKeyValue comb;

        public FlexStyleWriter(Fun.Css.Internal.CombineKeyValue comb)
        {
            this.comb = comb;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            // Runs the earlier combinator first and then appends its own text, so declarations
            // build up in order. After GapStyleWriter("8px") the result is "gap: 8px; display:
            // flex; ".
            return comb.Invoke(sb).Append("display").Append(": ").Append("flex").Append("; ");
        }
    }

    [Serializable]
    internal sealed class ColumnStyleWriter
    {
        public Fun.Css.Internal.CombineKeyValue comb;

        public ColumnStyleWriter(Fun.Css.Internal.CombineKeyValue comb)
        {
            this.comb = comb;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            // Chains in the same way as FlexStyleWriter and appends "flex-direction: column; ".
            return comb.Invoke(sb).Append("flex-direction").Append(": ").Append("column").Append("; ");
        }
    }

    [Serializable]
    internal sealed partial class PartCellContext
    {
        /// <summary>
        /// Curried formatter that turns a part and one of its site entries into display text.
        /// </summary>
        public FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>> Formatter;
        public PartBrief part;

        public PartCellContext(FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>> formatter, PartBrief part)
        {
            this.Formatter = formatter;
            this.part = part;
        }
    }

    [Serializable]
    internal sealed class CellFragmentFactory : OptimizedClosures.FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, CellContext<PartBrief>, NodeRenderFragment>
    {
        internal CellFragmentFactory()
        {
        }

        /// <summary>
        /// Accepts both arguments in a single call, so no intermediate closure is built. It
        /// captures nothing, so the shared Instance below is enough.
        /// </summary>
        public override NodeRenderFragment Invoke(FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>> fn, CellContext<PartBrief> ctx)
        {
            return RenderPartCell(fn, ctx);
        }

        internal static readonly CellFragmentFactory Instance = new CellFragmentFactory();
    }

    [Serializable]
    internal sealed class GridDataProvider : FSharpFunc<DataGridExtensions.DataGridContext<PartBrief, PartFilter>, Task<GridData<PartBrief>>>
    {
        public bool auttoPrint;
        public IComponentHook hook;

        internal GridDataProvider(bool auttoPrint, IComponentHook hook)
        {
            this.auttoPrint = auttoPrint;
            this.hook = hook;
        }

        public override Task<GridData<PartBrief>> Invoke(DataGridExtensions.DataGridContext<PartBrief, PartFilter> ctx)
        {
            // Passes Some(auttoPrint) and None (null) for each of the remaining four optional
            // arguments.
            return Hooks.LoadPartGridData(hook, ctx, FSharpOption<bool>.Some(auttoPrint), null, null, null, null);
        }
    }

    [Serializable]
    internal sealed class ServerDataInvoker
    {
        public bool auttoPrint;
        public IComponentHook hook;
        public DataGridExtensions.DataGridContext<PartBrief, PartFilter> dataGrid;

        public ServerDataInvoker(bool auttoPrint, IComponentHook hook, DataGridExtensions.DataGridContext<PartBrief, PartFilter> dataGrid)
        {
            this.auttoPrint = auttoPrint;
            this.hook = hook;
            this.dataGrid = dataGrid;
        }

        internal Task<GridData<PartBrief>> Invoke(GridState<PartBrief> gridState)
        {
            // Called by the grid with its current state, and delegates to LoadPartsData with the
            // captured flag, hook and grid context.
            return LoadPartsData(auttoPrint, hook, dataGrid, gridState);
        }
    }

    [Serializable]
    internal sealed class ServerDataWriter
    {
        public Func<GridState<PartBrief>, Task<GridData<PartBrief>>> value;

        public ServerDataWriter(Func<GridState<PartBrief>, Task<GridData<PartBrief>>> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Adds the loader delegate as the "ServerData" attribute of the component open at this
            // point, using one sequence number.
            builder.AddAttribute(index, "ServerData", value);
            return index + 1;
        }
    }

    [Serializable]
    internal sealed class RefreshableGridRenderer
    {
        public string gridRefreshKey;
        public AttrRenderFragment render2;

        public RefreshableGridRenderer(string gridRefreshKey, AttrRenderFragment render2)
        {
            this.gridRefreshKey = gridRefreshKey;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The StringBuilder comes from a shared pool. The finally block returns it even if
            // building the style string or adding the attribute throws.
            StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                builder.AddAttribute(index, "style", sb
                    .Append("flex: 1; ")
                    .Append("height: 100%; ")
                    .Append("width: 100%; ")
                    .Append("position: relative; ")
                    .Append("overflow-x: hidden; ")
                    .Append("overflow-y: auto; ")
                    .Append("overflow-x: auto; ")
                    .Append("overflow-y: auto; ")
                    .ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            // Keying the grid by gridRefreshKey means that a new key value makes Blazor discard
            // the keyed component and build it anew, not diff it against the old one.
            builder.SetKey(gridRefreshKey);
            // The wrapped fragment continues from index+1, after the style attribute, and its
            // returned index is passed on unchanged.
            return render2.Invoke(comp, builder, index + 1);
        }
    }

    [Serializable]
    internal sealed class HoverRenderer
    {
        public AttrRenderFragment render;

        public HoverRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The wrapped fragment runs first. Hover is then added at the index it returned, the
            // next free sequence number. Blazor accepts attributes only directly after the open
            // frame, so the wrapped fragment must leave the component open without adding child
            // content.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Hover", true);
            return next + 1;
        }
    }
}
