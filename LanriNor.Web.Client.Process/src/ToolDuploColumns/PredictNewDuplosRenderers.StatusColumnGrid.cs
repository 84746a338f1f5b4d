/*
 * Builds parts of the Blazor render tree for a MudDataGrid whose rows are
 * PredictedFactoryNewDuploBundle values. Each part is a small closure class whose Invoke takes a
 * component, a RenderTreeBuilder and a sequence index, writes frames, and returns the next free
 * index, so parts can be chained by passing one part's result into the next. StatusColumnRenderer
 * opens a PropertyColumn, runs a chain of wrapped attribute fragments, adds a CellTemplate and
 * closes the column. ColumnsRenderer, SequencedRenderer, GridReferenceCapture and DataGridRenderer
 * put fragments together in order inside the grid component. GridRefGetter, GridRefSetter and
 * GridRefCapture read and write one shared ChangeableValue that holds the grid instance as an
 * option.
 */
namespace ToolDuploColumns {
    using Fun.Blazor;
    using Fun.Blazor.I18n;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Linq;
    using Microsoft.FSharp.Linq.RuntimeHelpers;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Quotations;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Rendering;
    using System.Linq;
    using System.Linq.Expressions;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using MudBlazor;
    using LanriNor.Client.Components;
    using LanriNor.Client.Process.PredictNewDuplos;
    using Fun.Result;
    using Microsoft.AspNetCore.Components;
    using FSharp.Data.Adaptive;
    internal static partial class PredictNewDuplosRenderers {
        internal sealed partial class StatusColumnRenderer {
            /// <summary>
            /// Writes one complete PropertyColumn and returns the sequence number after its last
            /// attribute. The column frame takes index itself, and every attribute goes at index +
            /// 1 or later. All of them must be written before CloseComponent, because the builder
            /// attaches attributes to the most recently opened frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The column is typed to read an int from each bundle, which matches the
                // Func<PredictedFactoryNewDuploBundle, int> expression built below. The two must
                // stay the same type, or the cast further down fails.
                builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, int>>(index);
                int tb;
                int ix = index + 1;
                // These bytes are a serialized F# quotation that is read back on the next
                // statement. The type array passed with them belongs to the same encoding, so the
                // bytes and that array can only be changed together.
                byte[] bytes = new byte[]
                {
                    1,
                    1,
                    50,
                    1,
                    0,
                    1,
                    1,
                    48,
                    1,
                    1,
                    51,
                    1,
                    1,
                    120,
                    1,
                    1,
                    49,
                    1,
                    6,
                    83,
                    116,
                    97,
                    116,
                    117,
                    115,
                    1,
                    3,
                    74,
                    111,
                    98,
                    1,
                    1,
                    52,
                    1,
                    1,
                    53,
                    1,
                    1,
                    54,
                    1,
                    10,
                    68,
                    101,
                    98,
                    117,
                    103,
                    82,
                    97,
                    110,
                    103,
                    101,
                    1,
                    93,
                    67,
                    58,
                    92,
                    85,
                    115,
                    101,
                    114,
                    115,
                    92,
                    100,
                    101,
                    118,
                    92,
                    68,
                    111,
                    99,
                    117,
                    109,
                    101,
                    110,
                    116,
                    115,
                    92,
                    67,
                    111,
                    100,
                    101,
                    92,
                    83,
                    119,
                    105,
                    115,
                    115,
                    92,
                    102,
                    115,
                    104,
                    97,
                    114,
                    112,
                    92,
                    83,
                    114,
                    99,
                    92,
                    84,
                    111,
                    111,
                    108,
                    105,
                    110,
                    103,
                    46,
                    67,
                    108,
                    105,
                    101,
                    110,
                    116,
                    46,
                    80,
                    114,
                    111,
                    99,
                    101,
                    115,
                    115,
                    92,
                    80,
                    114,
                    101,
                    100,
                    105,
                    99,
                    116,
                    78,
                    101,
                    119,
                    68,
                    117,
                    112,
                    108,
                    111,
                    115,
                    92,
                    84,
                    97,
                    98,
                    108,
                    101,
                    46,
                    102,
                    115,
                    0,
                    128,
                    219,
                    5,
                    0,
                    33,
                    1,
                    1,
                    2,
                    0,
                    1,
                    1,
                    1,
                    2,
                    2,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    0,
                    0,
                    1,
                    2,
                    4,
                    1,
                    2,
                    2,
                    1,
                    0,
                    0,
                    0,
                    4,
                    5,
                    1,
                    6,
                    0,
                    1,
                    0,
                    4,
                    2,
                    1,
                    7,
                    0,
                    1,
                    1,
                    0,
                    0,
                    0,
                    0,
                    1,
                    0,
                    8,
                    1,
                    1,
                    2,
                    8,
                    1,
                    1,
                    1,
                    2,
                    9,
                    1,
                    0,
                    1,
                    1,
                    2,
                    10,
                    1,
                    1,
                    1,
                    2,
                    9,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    0,
                    0,
                    0,
                    1,
                    0,
                    12,
                    11,
                    1,
                    1,
                    2,
                    9,
                    1,
                    0,
                    0,
                    0,
                    1,
                    0,
                    8,
                    1,
                    1,
                    2,
                    10,
                    1,
                    1,
                    1,
                    2,
                    9,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    0,
                    0,
                    1,
                    0,
                    12,
                    12,
                    1,
                    1,
                    2,
                    9,
                    1,
                    0,
                    0,
                    0,
                    1,
                    0,
                    20,
                    129,
                    60,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    0,
                    0,
                    1,
                    0,
                    20,
                    40,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    0,
                    0,
                    1,
                    0,
                    20,
                    129,
                    60,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    0,
                    0,
                    1,
                    0,
                    20,
                    63,
                    1,
                    1,
                    2,
                    3,
                    1,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0
                };
                // Rebuilds the quotation. The first argument is the type used to resolve
                // references, the array is the table of referenced types, and the two empty arrays
                // mean no type splices and no expression splices.
                FSharpExpr quotation = FSharpExpr.Deserialize40(typeof(PredictNewDuplosRenderers), new Type[]
                {
                    typeof(PredictedFactoryNewDuploBundle),
                    typeof(JobBrief),
                    typeof(Func<,>),
                    typeof(int),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>)
                }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), bytes);
                // Cast checks that the quotation really has type
                // Func<PredictedFactoryNewDuploBundle, int> and throws if it does not. The
                // converter then turns it into a LINQ expression tree. IntPropertyClosure receives
                // the tree, not a compiled delegate.
                Expression<Func<PredictedFactoryNewDuploBundle, int>> predicate = LeafExpressionConverter.QuotationToLambdaExpression<Func<PredictedFactoryNewDuploBundle, int>>(FSharpExpr.Cast<Func<PredictedFactoryNewDuploBundle, int>>(quotation));
                // Each fragment below wraps the previous one, so invoking render3 once runs the
                // whole chain, and each link continues from the index the inner one returns.
                AttrRenderFragment render = new AttrRenderFragment(new IntPropertyClosure(predicate).Invoke);
                // The column header is looked up through the translator by key. The empty array
                // means no format arguments are supplied.
                string header = this.Translator.tran("Domain.Job.Status", Array.Empty<object>());
                AttrRenderFragment render2 = new AttrRenderFragment(new TitledRowClosure(render, header).Invoke);
                // A nullable bool that is explicitly false, not null, is handed to
                // FilterableClosure.
                bool? sort = false;
                AttrRenderFragment render3 = new AttrRenderFragment(new FilterableClosure(render2, sort).Invoke);
                // The chain starts at ix, one past the column frame. For example, with index 10
                // the column is opened at 10, the chain starts at 11, and if it returns 14,
                // CellTemplate is written at 14 and the method returns 15.
                int increased = render3.Invoke(comp, builder, ix);
                RenderTreeBuilder RenderTree__builder = builder;
                int RenderTree__index = increased;
                string RenderTree__attr = "CellTemplate";
                // The component is wrapped in Some because the template factory takes it as an
                // FSharpOption.
                FSharpOption<IComponent> RenderTree__comp = FSharpOption<IComponent>.Some(comp);
                // CellTemplate is a RenderFragment over CellContext, so the grid calls the factory
                // once for each cell it renders, not once here. The factory keeps the translator
                // and the component for those later calls.
                RenderTree__builder.AddAttribute(RenderTree__index, RenderTree__attr, (object)new RenderFragment<CellContext<PredictedFactoryNewDuploBundle>>(new JobTypeTemplateFactory(this.Translator, RenderTree__comp).Invoke));
                // One number is reserved for the CellTemplate attribute, so tb points just past
                // it.
                tb = increased + 1;
                builder.CloseComponent();
                return tb;
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed partial class FragmentList {
            /// <summary>
            /// Holds a sequence of node fragments exactly as given. The sequence is neither copied
            /// nor enumerated here.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;
            public FragmentList(IEnumerable<NodeRenderFragment> fragments) {
                this.fragments = fragments;
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class FragmentRenderer {
            /// <summary>
            /// The fragment that is run later, when Blazor invokes the adapted RenderFragment.
            /// </summary>
            public NodeRenderFragment fragment;
            /// <summary>
            /// Captured when the adapter is built. It is None only if the creator passed None, and
            /// in that case Invoke falls back to null.
            /// </summary>
            public FSharpOption<IComponent> comp;
            public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            /// <summary>
            /// Adapts a NodeRenderFragment to Blazor's RenderFragment signature, which supplies
            /// only a builder. The captured component is filled in, or null when comp is None.
            /// Numbering starts again at 0 because a RenderFragment writes into its own frame
            /// sequence. The returned index is discarded because RenderFragment returns nothing.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int _unused = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ColumnsRenderer {
            /// <summary>
            /// The inner fragment that becomes the value of the grid's Columns attribute.
            /// </summary>
            public NodeRenderFragment fragment;
            public ColumnsRenderer(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
            /// <summary>
            /// Adds a single Columns attribute whose value is a RenderFragment. The inner frames
            /// are written only when the receiving component renders that fragment, so this call
            /// always takes exactly one sequence number and returns index + 1, however many columns
            /// the inner fragment emits.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                RenderTreeBuilder RenderTree__builder = builder;
                int RenderTree__index = index;
                // The current comp is captured now, as Some, so the fragment still has it when it
                // runs later under its own builder.
                RenderFragment RenderFragment__built = new RenderFragment(new FragmentRenderer(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
                RenderTreeBuilder RenderTree__attrb_builder = RenderTree__builder;
                int RenderTree__attrb_index = RenderTree__index;
                RenderFragment RenderTree__attrb_item = RenderFragment__built;
                RenderTreeBuilder RenderTree__attrb_builder_1 = RenderTree__attrb_builder;
                int RenderTree__attrb_index_1 = RenderTree__attrb_index;
                string RenderTree__attrb_name = "Columns";
                RenderFragment RenderTree__attrb_value = RenderTree__attrb_item;
                // The value is cast to object because AddAttribute's general overload is used.
                // Blazor still sees a RenderFragment at render time.
                RenderTree__attrb_builder_1.AddAttribute(RenderTree__attrb_index_1, RenderTree__attrb_name, (object)RenderTree__attrb_value);
                return index + 1;
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class SequencedRenderer {
            /// <summary>
            /// Runs first. Its returned index is where render2 begins.
            /// </summary>
            public AttrRenderFragment render;
            public AttrRenderFragment render2;
            public SequencedRenderer(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// Runs render first and then render2, starting at the index render returned. For
            /// example, if render starts at 3 and returns 6, render2 starts at 6. Swapping the two
            /// changes the order of the frames and so the attribute order in the tree.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        internal sealed class GridRefGetter : FSharpFunc<Unit, FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> {
            /// <summary>
            /// The shared cell that holds the current grid instance as an option. GridRefSetter and
            /// GridRefCapture write the same cell through their own fields.
            /// </summary>
            public ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef;
            [DebuggerNonUserCodeAttribute]
            internal GridRefGetter(ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef) {
                this.gridRef = gridRef;
            }
            /// <summary>
            /// Returns whatever option the shared cell holds at the moment of the call. The unit
            /// argument is ignored.
            /// </summary>
            public override FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>> Invoke(Unit unitVar) {
                return this.gridRef.Value;
            }
        }
        [Serializable]
        internal sealed class GridRefSetter : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef;
            /// <summary>
            /// The option that Invoke writes into gridRef. It is fixed when the setter is
            /// constructed.
            /// </summary>
            public FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>> Grid;
            [DebuggerNonUserCodeAttribute]
            internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef, FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>> grid) {
                this.gridRef = gridRef;
                this.Grid = grid;
            }
            /// <summary>
            /// Replaces the cell's value with the stored Grid, which may be None. It then returns
            /// null, the runtime form of F# unit.
            /// </summary>
            public override Unit Invoke(Unit unitVar0) {
                this.gridRef.Value = this.Grid;
                Unit unit = null;
                return unit;
            }
        }
        [Serializable]
        internal sealed class GridRefCapture : FSharpFunc<MudDataGrid<PredictedFactoryNewDuploBundle>, Unit> {
            public ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef;
            [DebuggerNonUserCodeAttribute]
            internal GridRefCapture(ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef) {
                this.gridRef = gridRef;
            }
            /// <summary>
            /// Called with the captured grid instance. It wraps the grid in Some and hands it, with
            /// the shared cell, to SetGridOption. The null return is F# unit.
            /// </summary>
            public override Unit Invoke(MudDataGrid<PredictedFactoryNewDuploBundle> x) {
                PredictNewDuplosRenderers.SetGridOption(this.gridRef, FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>.Some(x));
                return null;
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class GridCallback {
            /// <summary>
            /// The F# function that receives the grid once Blazor has cast the captured reference.
            /// </summary>
            public FSharpFunc<MudDataGrid<PredictedFactoryNewDuploBundle>, Unit> Callback;
            public GridCallback(FSharpFunc<MudDataGrid<PredictedFactoryNewDuploBundle>, Unit> callback) {
                this.Callback = callback;
            }
            /// <summary>
            /// Blazor hands over the captured component as object. The cast throws
            /// InvalidCastException if the capture is attached to anything other than this
            /// MudDataGrid type.
            /// </summary>
            internal void Invoke(object x) {
                FSharpFunc<MudDataGrid<PredictedFactoryNewDuploBundle>, Unit> arg00 = this.Callback;
                arg00.Invoke((MudDataGrid<PredictedFactoryNewDuploBundle>)x);
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class GridReferenceCapture {
            public FSharpFunc<MudDataGrid<PredictedFactoryNewDuploBundle>, Unit> Callback;
            public GridReferenceCapture(FSharpFunc<MudDataGrid<PredictedFactoryNewDuploBundle>, Unit> callback) {
                this.Callback = callback;
            }
            /// <summary>
            /// Adds a component reference capture that feeds the grid instance to Callback through
            /// GridCallback, and uses one sequence number. Blazor accepts attribute frames only
            /// directly after a component frame, so this capture has to be written after all of the
            /// grid's attributes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddComponentReferenceCapture(index, new Action<object>(new GridCallback(this.Callback).Invoke));
                return index + 1;
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class DataGridRenderer {
            /// <summary>
            /// Writes the grid's attributes starting at index + 1.
            /// </summary>
            public AttrRenderFragment render;
            /// <summary>
            /// Runs after render, starting at the index render returned. It is the place for frames
            /// that must follow the attributes.
            /// </summary>
            public PostRenderFragment postRender;
            public DataGridRenderer(AttrRenderFragment render, PostRenderFragment postRender) {
                this.render = render;
                this.postRender = postRender;
            }
            /// <summary>
            /// Opens the MudDataGrid at index, runs render and then postRender in that order,
            /// closes the component, and returns postRender's result. For example, with index 0:
            /// the grid opens at 0, render starts at 1 and returns 5, postRender starts at 5 and
            /// returns 6, and the method returns 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudDataGrid<PredictedFactoryNewDuploBundle>>(index);
                int tb;
                int ix = index + 1;
                tb = postRender.Invoke(comp, builder, render.Invoke(comp, builder, ix));
                builder.CloseComponent();
                return tb;
            }
        }
        [Serializable]
        internal sealed partial class BundlesFragmentFactory : FSharpFunc<LoadingState<FSharpList<PredictedFactoryNewDuploBundle>>, IAdaptiveValue<NodeRenderFragment>> {
            /// <summary>
            /// Everything the factory needs is kept in public fields set once by the constructor.
            /// This is how the state reaches the fragments it builds for a given LoadingState of
            /// bundles.
            /// </summary>
            public IComponentHook hook;
            public ProcessApi processApi;
            public ToolApi toolApi;
            public ISystemComponent coreComp;
            public I18n Translator;
            /// <summary>
            /// The same kind of shared grid cell that the getter, setter and capture closures read
            /// and write.
            /// </summary>
            public ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef;
            /// <summary>
            /// The adaptive loading state that holds the list of bundles.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<PredictedFactoryNewDuploBundle>>> bundles0;
            /// <summary>
            /// Adaptive cells for a target time and a root location, kept alongside the bundle
            /// state.
            /// </summary>
            public ChangeableValue<DateTime> targetTime;
            public ChangeableValue<int> rootLocation;
            /// <summary>
            /// A grid context from the DataGridExtensions of the client components, typed to the
            /// bundle row type with object as its second parameter.
            /// </summary>
            public LanriNor.Client.Components.DataGridExtensions.DataGridContext<PredictedFactoryNewDuploBundle, object> dataGrid;
            /// <summary>
            /// A string key that is stored as given and never checked or changed here.
            /// </summary>
            public string gridRefreshKey;
            [DebuggerNonUserCodeAttribute]
            internal BundlesFragmentFactory(IComponentHook hook, ProcessApi processApi, ToolApi toolApi, ISystemComponent coreComp, I18n translator, ChangeableValue<FSharpOption<MudDataGrid<PredictedFactoryNewDuploBundle>>> gridRef, ChangeableValue<LoadingState<FSharpList<PredictedFactoryNewDuploBundle>>> bundles0, ChangeableValue<DateTime> targetTime, ChangeableValue<int> rootLocation, LanriNor.Client.Components.DataGridExtensions.DataGridContext<PredictedFactoryNewDuploBundle, object> dataGrid, string gridRefreshKey) {
                // Each argument is copied into its field as given, with no null checks. A null
                // service or cell only fails later, at the point where it is used.
                this.hook = hook;
                this.processApi = processApi;
                this.toolApi = toolApi;
                this.coreComp = coreComp;
                this.Translator = translator;
                this.gridRef = gridRef;
                this.bundles0 = bundles0;
                this.targetTime = targetTime;
                this.rootLocation = rootLocation;
                this.dataGrid = dataGrid;
                this.gridRefreshKey = gridRefreshKey;
            }
        }
    }
}
