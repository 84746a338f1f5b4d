/*
 * Builds the Blazor render tree for a MudDataGrid of JobBrief rows out of small render closures,
 * each of which takes the component, the RenderTreeBuilder and a starting sequence number and
 * returns the next free number. Column closures open a PropertyColumn, bind a JobBrief string
 * property and set a translated title. CombinedRenderFragment threads the sequence number from one
 * closure into the next, and ColumnsAttributeRenderer wraps a node fragment as the grid's Columns
 * render fragment. DataGridComponent opens the grid and writes its attributes, then its
 * post-render frames. The grid instance captured by GridReferenceCapture flows through
 * GridCallback and GridRefSetter into a shared ChangeableValue, which SetGridRefAction also
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Job;
using I18n = Fun.Blazor.I18n.I18n;

namespace ToolDuploColumns
{
    internal static partial class JobColumns
    {
        internal sealed partial class I18nHolder
        {
            /// <summary>
            /// Renders the recorded-user column. The PropertyColumn takes sequence number index,
            /// its attributes start at index + 1, and the returned value is one past the Title
            /// attribute. For example, with index 10, if the property fragment is given 11 and
            /// returns 12, Title goes at 12 and 13 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<JobBrief, string>>(index);
                int nextIndex;
                int attrIndex = index + 1;
                AttrRenderFragment fragment;
                Expression<Func<JobBrief, string>> expression = x => x.Guser;
                fragment = new AttrRenderFragment(new TextProperty(expression).Invoke);
                // The title is translated from the Domain.Job.RecordedUser key with no format
                // arguments, on every render of this column.
                string value = this.Translator.tran("Domain.Job.RecordedUser", Array.Empty<object>());
                // The property fragment must run before Title is added, because the index it
                // returns is where Title goes. All attributes come before CloseComponent, because
                // Blazor accepts attributes only directly after the component is opened.
                int titleIndex = fragment.Invoke(comp, builder, attrIndex);
                builder.AddAttribute(titleIndex, "Title", value);
                nextIndex = titleIndex + 1;
                builder.CloseComponent();
                return nextIndex;
            }
        }

        /// <summary>
        /// Holds a property selector and writes it as the column's Property attribute, using
        /// exactly one sequence number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PropertyBinding
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<JobBrief, string>> Expression;

            public PropertyBinding(Expression<Func<JobBrief, string>> expression)
            {
                this.Expression = expression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The expression tree itself is passed, not a compiled delegate, to match the
                // Expression type of the column's Property parameter.
                builder.AddAttribute(index, "Property", this.Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Same shape as the recorded-user column, but it binds Muser through PropertyBinding and
        /// takes its title from Domain.Job.ModifiedUser. Translator is the localizer that the title
        /// is read from.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ModifiedUserColumn
        {
            public I18n Translator;

            public ModifiedUserColumn(I18n translator)
            {
                this.Translator = translator;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<JobBrief, string>>(index);
                int nextIndex;
                int attrIndex = index + 1;
                AttrRenderFragment fragment;
                Expression<Func<JobBrief, string>> expression = x => x.Muser;
                // PropertyBinding uses one number, so with attrIndex 11 the property goes at 11,
                // Title lands at 12 and Invoke returns 13.
                fragment = new AttrRenderFragment(new PropertyBinding(expression).Invoke);
                string value = this.Translator.tran("Domain.Job.ModifiedUser", Array.Empty<object>());
                int titleIndex = fragment.Invoke(comp, builder, attrIndex);
                builder.AddAttribute(titleIndex, "Title", value);
                nextIndex = titleIndex + 1;
                builder.CloseComponent();
                return nextIndex;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FragmentSequence
        {
            /// <summary>
            /// The sequence is stored as passed, without copying or enumerating it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Adapts a node fragment to Blazor's RenderFragment signature so that it can be handed to
        /// a component as content.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FragmentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A RenderFragment renders into its own region, so numbering restarts at 0. When
                // comp is None, DefaultArg passes null as the component.
                this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the wrapped column fragments as the grid's Columns attribute, taking one sequence
        /// number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsAttributeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public ColumnsAttributeRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The current component is captured as Some, so the nested fragment later runs
                // against this component rather than against null.
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "Columns", new RenderFragment(new FragmentInvoker(this.fragment, someComp).Invoke));
                return index + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CombinedRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public CombinedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Runs render first and feeds the index it returns to render2, so the two never
                // reuse a number. For example, if render gets 5 and returns 7, render2 starts at 7
                // and its result is returned.
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Unit-to-unit function that stores a fixed grid option into the shared gridRef.
        /// </summary>
        [Serializable]
        internal sealed class SetGridRefAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<JobBrief>>> gridRef;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<MudDataGrid<JobBrief>> Grid;

            [DebuggerNonUserCode]
            internal SetGridRefAction(ChangeableValue<FSharpOption<MudDataGrid<JobBrief>>> gridRef, FSharpOption<MudDataGrid<JobBrief>> grid)
            {
                this.gridRef = gridRef;
                this.Grid = grid;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Assigning Value replaces the stored option, so adaptive values that depend on
                // gridRef see the new grid.
                this.gridRef.Value = this.Grid;
                // null is how the F# unit value is represented.
                return null;
            }
        }

        [Serializable]
        internal sealed class GridRefSetter : FSharpFunc<MudDataGrid<JobBrief>, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<JobBrief>>> gridRef;

            [DebuggerNonUserCode]
            internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<JobBrief>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override Unit Invoke(MudDataGrid<JobBrief> x)
            {
                // The received grid is wrapped in Some before it is handed to SetGridRef together
                // with the shared gridRef.
                JobColumns.SetGridRef(this.gridRef, FSharpOption<MudDataGrid<JobBrief>>.Some(x));
                return null;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class GridCallback
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<JobBrief>, Unit> Handler;

            public GridCallback(FSharpFunc<MudDataGrid<JobBrief>, Unit> handler)
            {
                this.Handler = handler;
            }

            /// <summary>
            /// Bridges Blazor's untyped reference-capture callback to the typed handler. The cast
            /// throws InvalidCastException if the captured component is not a
            /// MudDataGrid&lt;JobBrief&gt;.
            /// </summary>
            internal void Invoke(object x)
            {
                this.Handler.Invoke((MudDataGrid<JobBrief>)x);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class GridReferenceCapture
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<JobBrief>, Unit> Handler;

            public GridReferenceCapture(FSharpFunc<MudDataGrid<JobBrief>, Unit> handler)
            {
                this.Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Blazor calls this action with the component instance once that instance is
                // created, so the handler receives the live grid. The capture takes one sequence
                // number and must follow the component's attributes.
                builder.AddComponentReferenceCapture(index, new Action<object>(new GridCallback(this.Handler).Invoke));
                return index + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DataGridComponent
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PostRenderFragment postRender;

            public DataGridComponent(AttrRenderFragment render, PostRenderFragment postRender)
            {
                this.render = render;
                this.postRender = postRender;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDataGrid<JobBrief>>(index);
                int nextIndex;
                int attrIndex = index + 1;
                // Attributes from render are written first, starting at index + 1, and postRender
                // continues from the index that render returns. Blazor rejects attributes added
                // after other frames such as a reference capture, so this order is required.
                nextIndex = this.postRender.Invoke(comp, builder, this.render.Invoke(comp, builder, attrIndex));
                builder.CloseComponent();
                return nextIndex;
            }
        }

        [Serializable]
        internal sealed partial class JobGridClosure : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured state for turning a string argument into an adaptive node fragment.
            /// hideNCFolderBtn is None when the caller supplied no value.
            /// </summary>
            public FSharpOption<bool> hideNCFolderBtn;

            public IComponentHook hook;

            public ICNCComponent cncComp;

            public IToolComponent toolComp;

            public I18n Translator;

            /// <summary>
            /// This is the same ChangeableValue that the reference-capture chain writes, so the
            /// rendered grid instance is reachable from this closure.
            /// </summary>
            public ChangeableValue<FSharpOption<MudDataGrid<JobBrief>>> gridRef;

            public LanriNor.Client.Components.DataGridExtensions.DataGridContext<JobBrief, JobFilter> dataGrid;

            [DebuggerNonUserCode]
            internal JobGridClosure(FSharpOption<bool> hideNCFolderBtn, IComponentHook hook, ICNCComponent cncComp, IToolComponent toolComp, I18n translator, ChangeableValue<FSharpOption<MudDataGrid<JobBrief>>> gridRef, LanriNor.Client.Components.DataGridExtensions.DataGridContext<JobBrief, JobFilter> dataGrid)
            {
                this.hideNCFolderBtn = hideNCFolderBtn;
                this.hook = hook;
                this.cncComp = cncComp;
                this.toolComp = toolComp;
                this.Translator = translator;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
            }
        }

        [Serializable]
        internal sealed partial class JobGridInitClosure : FSharpFunc<Tuple<IComponentHook, ICNCComponent, IToolComponent>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured options for the init step, which takes the hook, CNC and tool components as
            /// one tuple and produces the node fragment as a Task. Each option is None when it was
            /// not supplied.
            /// </summary>
            public FSharpOption<bool> hideNCFolderBtn;

            public FSharpOption<bool> useSavedDataGrid;

            /// <summary>
            /// When present, this function maps the initial DataGridState&lt;JobFilter&gt; to the
            /// state the grid starts with.
            /// </summary>
            public FSharpOption<FSharpFunc<LanriNor.Client.Share.Table.DataGridState<JobFilter>, LanriNor.Client.Share.Table.DataGridState<JobFilter>>> setInitState;

            [DebuggerNonUserCode]
            internal JobGridInitClosure(FSharpOption<bool> hideNCFolderBtn, FSharpOption<bool> useSavedDataGrid, FSharpOption<FSharpFunc<LanriNor.Client.Share.Table.DataGridState<JobFilter>, LanriNor.Client.Share.Table.DataGridState<JobFilter>>> setInitState)
            {
                this.hideNCFolderBtn = hideNCFolderBtn;
                this.useSavedDataGrid = useSavedDataGrid;
                this.setInitState = setInitState;
            }
        }
    }
}
