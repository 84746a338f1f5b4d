/*
 * Assembles the job data grid for one refresh key. A chain of attribute fragments starts from a
 * server-side data loader and is wrapped layer by layer with display options, then handed to
 * BuildDataGrid with the shared hook and grid reference. The result is combined with twelve column
 * fragments and a post-render step that stores the grid instance in gridRef. Since the result is a
 * constant adaptive value, a different fragment appears only when Invoke runs again for another
 * key.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Process.Job;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns
{
    // The job grid's render body (lost from the first commit; written from the attribute and column
    // closures of JobColumns*.cs and JobBrief.AllInOne.Odata.cs): the grid loads its rows from the
    // server page by page, is built anew whenever its refresh key changes, and remembers itself.
    internal static partial class JobColumns
    {
        internal sealed partial class JobGridClosure
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
            {
                // Innermost layer: for each page of JobBrief rows, the grid passes its GridState
                // to GridDataLoadHandler, which is bound to the same hook and dataGrid used
                // further down.
                AttrRenderFragment attrs = new AttrRenderFragment(new ServerDataRenderer(new Func<GridState<JobBrief>, Task<GridData<JobBrief>>>(new GridDataLoadHandler(hook, dataGrid).Invoke)).Invoke);
                // Each wrapper takes the chain built so far and stands in its place, so the
                // wrapper built last is the outermost.
                attrs = new AttrRenderFragment(new HoverRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new ElevationRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new DenseRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new RowClickRenderer(hook, attrs).Invoke);
                attrs = new AttrRenderFragment(new StripedRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new BorderedRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new FixedHeaderRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new BreakpointRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new FilterModeRenderer(attrs).Invoke);
                attrs = new AttrRenderFragment(new ColumnsPanelReorderingWrapper(attrs).Invoke);
                attrs = new AttrRenderFragment(new ResizeModeWrapper(attrs).Invoke);
                // Inside this method, the refresh key reaches the grid only through this wrapper.
                attrs = new AttrRenderFragment(new KeyedStyleRenderer(gridRefreshKey, attrs).Invoke);
                // BuildDataGrid adds its layer on top of the whole option chain and gets the hook
                // and dataGrid that the load handler also holds.
                attrs = LanriNor.Client.Components.DataGridExtensions.BuildDataGrid(null, attrs, hook, dataGrid, null);
                // The array order is the order in which the columns are rendered, so moving an
                // entry moves that column.
                var columns = new NodeRenderFragment[]
                {
                    new NodeRenderFragment(IdColumnBuilder.Invoke),
                    new NodeRenderFragment(new OrderNoColumnBuilder(hook, Translator).Invoke),
                    new NodeRenderFragment(new StatusColumnBuilder(hook, Translator).Invoke),
                    new NodeRenderFragment(new ToolListColumnBuilder(Translator).Invoke),
                    new NodeRenderFragment(new ToolListColumnRenderer(toolComp, Translator).Invoke),
                    new NodeRenderFragment(new NcFolderColumnRenderer(Translator).Invoke),
                    new NodeRenderFragment(new NcFolderButtonColumnState(hideNCFolderBtn, cncComp, Translator).Invoke),
                    new NodeRenderFragment(new QuantityColumnBuilder(Translator).Invoke),
                    new NodeRenderFragment(new PrepDateColumnBuilder(Translator).Invoke),
                    new NodeRenderFragment(new EndDateColumnBuilder(Translator).Invoke),
                    new NodeRenderFragment(new RecordedColumnBuilder(Translator).Invoke),
                    new NodeRenderFragment(new ModifiedColumnBuilder(Translator).Invoke),
                };
                // FragmentSequence renders the columns one after another, and the result becomes a
                // single attribute fragment.
                AttrRenderFragment columnsAttr = new AttrRenderFragment(new ColumnsAttributeRenderer(new NodeRenderFragment(new FragmentSequence(columns).Invoke)).Invoke);
                AttrRenderFragment all = new AttrRenderFragment(new CombinedRenderFragment(attrs, columnsAttr).Invoke);
                // Runs after render and gives the grid instance to GridRefSetter, so gridRef
                // points at the live component.
                PostRenderFragment capture = new PostRenderFragment(new GridReferenceCapture(new GridRefSetter(gridRef)).Invoke);
                return AValModule.constant(new NodeRenderFragment(new DataGridComponent(all, capture).Invoke));
            }
        }
    }
}
