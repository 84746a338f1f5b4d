/*
 * Builds the Blazor render tree for a MudBlazor data grid of SitePartMinStockBrief rows out of
 * small closure objects, most of them exposing Invoke(comp, builder, index). Each such Invoke
 * writes frames starting at the given sequence number and returns the next free one, so fragments
 * chain by passing one result into the next, as SequencedFragments and GridComponentWrapper do.
 * InsertedDateColumn emits a PropertyColumn with a translated title and a cell template.
 * GridComponentWrapper opens the grid, and ColumnsAttributeWriter hands it its Columns content.
 * The grid instance flows from GridReferenceCapture through ReferenceCaptureHandler and
 * GridCapture into a shared ChangeableValue, which GridReader reads and GridRefSetter overwrites.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Components;
using static LanriNor.Client.Components.DataGridExtensions;
using LanriNor.Client.Logistics.Analysis;
using LanriNor.Share.Tool;

namespace App.Ordering
{
    internal static partial class ColumnFactory
    {
        internal sealed partial class TitledDateRenderFragment
        {
            /// <summary>
            /// Runs the wrapped render first, then writes Title at the index it returned. Adding
            /// one reserves that number, so a following writer cannot reuse it; for example, if
            /// render returns 3, Title goes at 3 and 4 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(next2, "Title", (object)Title);
                return next2 + 1;
            }
        }

        [Serializable]
        internal sealed class ContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ContentFragment(object Content)
            {
                this.Content = Content;
            }

            /// <summary>
            /// Writes Content as a single content frame and ignores the component argument, so it
            /// always uses exactly one sequence number: index 4 returns 5.
            /// </summary>
            internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, (object)Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to the Action&lt;RenderTreeBuilder&gt; shape that Blazor's
        /// RenderFragment expects, keeping the owning component as an option.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ComponentFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// A None component becomes null through DefaultArg. Numbering restarts at 0 because a
            /// RenderFragment writes its own independent frame sequence. The returned index is
            /// discarded because RenderFragment returns nothing.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                var _discard =
                  render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        [Serializable]
        internal sealed partial class CellTemplateCapture
        {
            /// <summary>
            /// Holds the owning component for the CellTemplate delegate that InsertedDateColumn
            /// attaches to each cell.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public CellTemplateCapture(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }
        }

        /// <summary>
        /// Emits one grid column of nullable DateTime values whose title comes from the injected
        /// translator.
        /// </summary>
        [Serializable]
        internal sealed class InsertedDateColumn
        {
            public I18n Translator;

            public InsertedDateColumn(I18n Translator)
            {
                this.Translator = Translator;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame takes index, and its attributes continue from index + 1.
                builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, DateTime?>>(index);
                var next = index + 1;
                // The row accessor is rebuilt on every render from embedded quotation data and
                // converted to a LINQ expression tree of type Func<SitePartMinStockBrief,
                // DateTime?>, so the column receives an expression rather than a compiled
                // delegate.
                var expression = LeafExpressionConverter.QuotationToLambdaExpression<Func<SitePartMinStockBrief, DateTime?>>(
                  FSharpExpr.Cast<Func<SitePartMinStockBrief, DateTime?>>(
                    FSharpExpr.Deserialize40(typeof(ColumnFactory), new Type[]
                      {
                        typeof(SitePartMinStockBrief),
                        typeof(PartBrief),
                        typeof(Func<,>),
                        typeof(Nullable<>),
                        typeof(DateTime),
                        typeof(Tuple<,>),
                        typeof(string),
                        typeof(Tuple<,,,,>),
                        typeof(int)
                      },
                      Array.Empty<Type>(),
                      Array.Empty<FSharpExpr>(),
                      new byte[]
                      {
                        1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 5, 71, 100, 97, 116, 101, 1, 4, 80, 97, 114, 116,
                        1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 103, 67, 58, 92, 85,
                        115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83,
                        119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108,
                        105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92, 65, 110, 97, 108, 121, 115, 105, 115, 92, 83, 105,
                        116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116, 111, 99, 107, 84, 97, 98, 108, 101, 46, 102, 115, 0, 128, 225, 5, 0,
                        33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1,
                        7, 0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10,
                        1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0, 1, 0, 12, 13, 1, 1, 2, 10,
                        1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1,
                        2, 12, 1, 0, 0, 0, 1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 128, 239, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 40,
                        1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 128, 239, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 63, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
                      })));
                // DatePropertyHolder turns the expression into an attribute fragment, and the
                // title is looked up by key with no format arguments.
                var expressionFragment = new AttrRenderFragment(new DatePropertyHolder(expression).Invoke);
                var title = Translator.tran("WT.Part.cmtInserted", Array.Empty<object>());
                // The chained fragment writes the expression attribute(s) and then Title,
                // returning the first unused number.
                var titledFragment = new AttrRenderFragment(new TitledDateRenderFragment(expressionFragment, title).Invoke);
                var next2 = titledFragment.Invoke(comp, builder, next);
                // The cell template is attached last among the attributes, at the index the title
                // chain returned, and it carries the current component.
                builder.AddAttribute(next2,
                  "CellTemplate",
                  (object)new RenderFragment<CellContext<SitePartMinStockBrief>>(
                    new CellTemplateCapture(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // With index 0, the column opens at 0, the attribute chain starts at 1, and the
                // returned value is one past the CellTemplate attribute. CloseComponent itself
                // takes no sequence number.
                return next2 + 1;
            }
        }

        [Serializable]
        internal sealed class FragmentList
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentList(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }

            /// <summary>
            /// Delegates the whole list to LoadingFragments.Sequence with the same component,
            /// builder and start index, and returns whatever index that call ends on.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(fragments, comp, builder, index);
        }

        /// <summary>
        /// Same adapter as ComponentFragment. ColumnsAttributeWriter uses it to turn the columns
        /// fragment into a RenderFragment value.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentBody
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ComponentFragmentBody(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                var _discard = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        [Serializable]
        internal sealed class ColumnsAttributeWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public ColumnsAttributeWriter(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Writes a single Columns attribute whose value is a deferred RenderFragment. The
            /// column frames are produced later, when the grid renders that content, not during
            /// this call. Only one sequence number is used here.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var arg00 = index;
                builder.AddAttribute(arg00,
                  (@"Columns"),
                  ((object)new RenderFragment(new ComponentFragmentBody(fragment, FSharpOption<IComponent>.Some(comp))
                    .Invoke)));
                return index + 1;
            }
        }

        [Serializable]
        internal sealed class SequencedFragments
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public SequencedFragments(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The first fragment's returned index becomes the second fragment's start, so
                // render's frames always precede render2's, with no gaps or overlaps.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        [Serializable]
        internal sealed partial class SiteDataLoader : FSharpFunc<CancellationToken, Task<IEnumerable<object>>>
        {
            /// <summary>
            /// Captured values kept together for the grid's data loader, which maps a
            /// CancellationToken to a task of row objects.
            /// </summary>
            public int siteNr;

            public LogisticsApi logisticsApi;

            public DataGridContext<SitePartMinStockBrief, object> dataGrid;

            [DebuggerNonUserCode]
            internal SiteDataLoader(int siteNr, LogisticsApi logisticsApi, DataGridContext<SitePartMinStockBrief, object> dataGrid)
            {
                this.siteNr = siteNr;
                this.logisticsApi = logisticsApi;
                this.dataGrid = dataGrid;
            }
        }

        [Serializable]
        internal sealed class GridReader : FSharpFunc<Unit, FSharpOption<MudDataGrid<SitePartMinStockBrief>>>
        {
            /// <summary>
            /// Shared reactive cell holding the captured grid instance; the same cell type is
            /// written by GridRefSetter and GridCapture.
            /// </summary>
            public ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef;

            [DebuggerNonUserCode]
            internal GridReader(ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override FSharpOption<MudDataGrid<SitePartMinStockBrief>> Invoke(Unit _arg4)
            {
                // Reads the current value directly, without adaptive dependency tracking, and
                // returns either None or Some(grid).
                return gridRef.Value;
            }
        }

        [Serializable]
        internal sealed class GridRefSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<MudDataGrid<SitePartMinStockBrief>> Grid;

            [DebuggerNonUserCode]
            internal GridRefSetter(
              ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef,
              FSharpOption<MudDataGrid<SitePartMinStockBrief>> Grid)
            {
                this.gridRef = gridRef;
                this.Grid = Grid;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Overwrites the cell with Grid. FSharp.Data.Adaptive expects changeable values to
                // be modified inside a transaction, so callers need to run this within one. The
                // null return is F#'s unit.
                gridRef.Value = Grid;
                return null;
            }
        }

        [Serializable]
        internal sealed class GridCapture : FSharpFunc<MudDataGrid<SitePartMinStockBrief>, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef;

            [DebuggerNonUserCode]
            internal GridCapture(ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override Unit Invoke(MudDataGrid<SitePartMinStockBrief> x)
            {
                // Wraps the received grid in Some and routes the update through TransactGridRef
                // rather than assigning the cell directly.
                ColumnFactory.TransactGridRef(gridRef, FSharpOption<MudDataGrid<SitePartMinStockBrief>>.Some(x));
                return null;
            }
        }

        [Serializable]
        internal sealed class ReferenceCaptureHandler
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<SitePartMinStockBrief>, Unit> Handler;

            public ReferenceCaptureHandler(FSharpFunc<MudDataGrid<SitePartMinStockBrief>, Unit> Handler)
            {
                this.Handler = Handler;
            }

            internal void Invoke(object x)
            {
                // Blazor passes the captured component as object. The cast throws
                // InvalidCastException if the referenced component is not a
                // MudDataGrid<SitePartMinStockBrief>.
                Handler.Invoke((MudDataGrid<SitePartMinStockBrief>)x);
            }
        }

        [Serializable]
        internal sealed class GridReferenceCapture
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<SitePartMinStockBrief>, Unit> Handler;

            public GridReferenceCapture(FSharpFunc<MudDataGrid<SitePartMinStockBrief>, Unit> Handler)
            {
                this.Handler = Handler;
            }

            internal int Invoke(IComponent _arg15, RenderTreeBuilder builder, int index)
            {
                // Adds a component-reference-capture frame, through which Blazor passes the
                // rendered component instance to the handler. Blazor rejects attributes after such
                // a frame, so this fragment has to come after every attribute writer for the same
                // component. It uses one sequence number.
                builder.AddComponentReferenceCapture(index,
                  new Action<object>(new ReferenceCaptureHandler(Handler).Invoke));
                return index + 1;
            }
        }

        [Serializable]
        internal sealed class GridComponentWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PostRenderFragment _arg1_1;

            public GridComponentWrapper(AttrRenderFragment render, PostRenderFragment _arg1_1)
            {
                this.render = render;
                this._arg1_1 = _arg1_1;
            }

            /// <summary>
            /// Opens the grid at index, runs the attribute fragment from index + 1, then starts
            /// _arg1_1 at the number render returned. With index 0, the grid takes 0 and render
            /// begins at 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDataGrid<SitePartMinStockBrief>>(index);
                var next2 = index + 1;
                var result = _arg1_1.Invoke(comp, builder, render.Invoke(comp, builder, next2));
                builder.CloseComponent();
                // The post fragment's result is returned unchanged because closing the component
                // consumes no sequence number.
                return result;
            }
        }

        [Serializable]
        internal sealed partial class FragmentFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// State kept together for producing, from a string, an adaptive value holding the
            /// grid's render fragment: the site, hook, API, translator, shared grid cell, grid
            /// context and a generic loadData function.
            /// </summary>
            public int siteNr;

            public IComponentHook hook;

            public LogisticsApi logisticsApi;

            public ISystemComponent coreComp;

            public I18n Translator;

            /// <summary>
            /// The same kind of reactive grid cell that GridCapture fills and GridReader reads.
            /// </summary>
            public ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef;

            public DataGridContext<SitePartMinStockBrief, object> dataGrid;

            public FSharpTypeFunc loadData;

            [DebuggerNonUserCode]
            internal FragmentFactory(
              int siteNr,
              IComponentHook hook,
              LogisticsApi logisticsApi,
              ISystemComponent coreComp,
              I18n Translator,
              ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef,
              DataGridContext<SitePartMinStockBrief, object> dataGrid,
              FSharpTypeFunc loadData)
            {
                this.siteNr = siteNr;
                this.hook = hook;
                this.logisticsApi = logisticsApi;
                this.coreComp = coreComp;
                this.Translator = Translator;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
                this.loadData = loadData;
            }
        }
    }
}
