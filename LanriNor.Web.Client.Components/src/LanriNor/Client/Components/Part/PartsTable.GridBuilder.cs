/*
 * Builds the Blazor render frames for a MudBlazor data grid of PartBrief rows as small closure
 * classes, each following one convention: a fragment takes the owning component, the
 * RenderTreeBuilder and a starting sequence number, writes its frames, and returns the next free
 * sequence number, so fragments can be chained by passing one's result to the next. Column
 * fragments open a column component, write its Field, FieldType or property and a Title, then a
 * CellTemplate that renders each cell. The grid fragment writes the grid's attributes and a
 * reference capture that stores the live grid in a shared changeable value. PartsGridBuilder binds
 * the whole grid fragment to the list of selected part ids, so the fragment is rebuilt whenever
 * that list changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Fun.OData.Query;
using FSharp.Data.Adaptive;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Tool;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


namespace LanriNor.Client.Components.Part
{
    public static partial class PartsTable
    {
        internal sealed partial class InsertedDateColumn
        {
            /// <summary>
            /// Renders the inserted-date column as a PropertyColumn over PartBrief.Gdate with a
            /// translated title; the component takes sequence index, its attributes start at index
            /// + 1, and the CellTemplate takes the number the title writer hands back.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<PartBrief, DateTime?>>(index);
                Expression<Func<PartBrief, DateTime?>> property = x => x.Gdate;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new DatePropertyWriter(property).Invoke);
                string title = i18n.tran("WT.Part.cmtInserted");
                AttrRenderFragment titledAttr = new AttrRenderFragment(new TitledWriter(propertyAttr, title).Invoke);
                // The property writer runs first inside the titled writer, so the property
                // attribute comes before Title and next is the first number neither of them used.
                int next = titledAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new ComponentHolder(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // next was taken by CellTemplate, so next + 1 is the first free number for the
                // caller.
                return next + 1;
            }
        }

        /// <summary>
        /// Attribute writer for DynamicColumn that sets the column's field name and field type.
        /// </summary>
        internal sealed class FieldAttributes
        {
            public string fieldName;
            public Type FieldType;

            public FieldAttributes(string fieldName, Type fieldType)
            {
                this.fieldName = fieldName;
                this.FieldType = fieldType;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Field", fieldName);
                builder.AddAttribute(index + 1, "FieldType", FieldType);
                // Two attributes were written, so the caller continues two numbers on; for example
                // index 5 fills 5 and 6 and returns 7.
                return index + 2;
            }
        }

        /// <summary>
        /// Decorator that runs an inner attribute writer and then adds a Title attribute at the
        /// number it returns.
        /// </summary>
        internal sealed class TitledColumnFragment
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledColumnFragment(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner writer must run first because the Title's sequence number depends on
                // how many numbers it used.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders one grid cell as a span whose text is the named property of the row, read by
        /// name through Utils.Obj.getPropertyValue.
        /// </summary>
        internal sealed class PropertyCellFragment
        {
            public string fieldName;
            public CellContext<PartBrief> ctx;
            public FSharpOption<IComponent> comp;

            public PropertyCellFragment(string fieldName, CellContext<PartBrief> ctx, FSharpOption<IComponent> comp)
            {
                this.fieldName = fieldName;
                this.ctx = ctx;
                this.comp = comp;
            }

            /// <summary>
            /// This fragment builds its own child content, so its sequence numbers restart at 0 and
            /// need not follow the outer column's numbering.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.OpenElement(0, "span");
                string value = global::Utils.Obj.getPropertyValue(fieldName, 0, ctx.Item);
                tb.AddContent(1, value);
                tb.CloseElement();
            }
        }

        /// <summary>
        /// CellTemplate for dynamic columns: given each cell's context it returns a fragment that
        /// prints the configured field of that row.
        /// </summary>
        internal sealed class CellTemplateFragment
        {
            public string fieldName;
            public FSharpOption<IComponent> comp;

            public CellTemplateFragment(string fieldName, FSharpOption<IComponent> comp)
            {
                this.fieldName = fieldName;
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<PartBrief> ctx)
            {
                // A None component becomes null here and is wrapped in Some again, so the cell
                // fragment receives Some(null) and not None.
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new PropertyCellFragment(fieldName, ctx, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        /// <summary>
        /// Renders a DynamicColumn for one user-defined field, typed as string, with the heading
        /// built from UserNumber and cells showing that field's value as text.
        /// </summary>
        internal sealed class UserColumnFragment
        {
            public int UserNumber;
            public string fieldName;

            public UserColumnFragment(int userNumber, string fieldName)
            {
                this.UserNumber = userNumber;
                this.fieldName = fieldName;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<LanriNor.Client.Share.Table.DynamicColumn<PartBrief>>(index);
                // FieldAttributes fills two numbers and TitledColumnFragment one more, so with
                // index 10 the component is at 10, Field 11, FieldType 12, Title 13, and next is
                // 14.
                AttrRenderFragment fieldAttr = new AttrRenderFragment(new FieldAttributes(fieldName, typeof(string)).Invoke);
                // With UserNumber 3 the heading reads "User 3"; this text is built directly and
                // does not go through i18n.
                string title = $"User {UserNumber}";
                AttrRenderFragment titledAttr = new AttrRenderFragment(new TitledColumnFragment(fieldAttr, title).Invoke);
                int next = titledAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new CellTemplateFragment(fieldName, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // next was used by CellTemplate, so the following free number is returned.
                return next + 1;
            }
        }

        /// <summary>
        /// Holds a sequence of node fragments so they can be passed on as one value.
        /// </summary>
        internal sealed class FragmentsHolder
        {
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Adapts a node fragment to a plain RenderFragment so it can be given as a component's
        /// child content.
        /// </summary>
        internal sealed class NodeFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The child content is its own frame scope, so numbering starts at 0; a None
                // component is passed on as null.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the grid's Columns parameter as a RenderFragment that renders the given node
        /// fragment.
        /// </summary>
        internal sealed class ColumnsAttributeFragment
        {
            public NodeRenderFragment fragment;

            public ColumnsAttributeFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Only one attribute frame is written here; the column components themselves are
                // emitted later, when the grid renders Columns.
                builder.AddAttribute(index, "Columns", new RenderFragment(new NodeFragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Chains two attribute writers so that the second starts at the number the first returns,
        /// and returns the number after both.
        /// </summary>
        internal sealed class ChainedFragment2
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public ChainedFragment2(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// F# unit function that stores a fixed grid option into gridRef when invoked.
        /// </summary>
        internal sealed class GridRefSetter2 : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef;
            public FSharpOption<MudDataGrid<PartBrief>> grid;

            internal GridRefSetter2(ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef, FSharpOption<MudDataGrid<PartBrief>> grid)
            {
                this.gridRef = gridRef;
                this.grid = grid;
            }

            public override Unit Invoke(Unit unitVar)
            {
                gridRef.Value = grid;
                // F# represents the unit value as null, so returning null is the normal unit
                // result.
                return null;
            }
        }

        /// <summary>
        /// Callback that wraps a captured grid in Some and hands it to PartsTable.SetGridReference
        /// along with the shared gridRef.
        /// </summary>
        internal sealed class GridRefUpdater : FSharpFunc<MudDataGrid<PartBrief>, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef;

            internal GridRefUpdater(ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override Unit Invoke(MudDataGrid<PartBrief> x)
            {
                PartsTable.SetGridReference(gridRef, FSharpOption<MudDataGrid<PartBrief>>.Some(x));
                return null;
            }
        }

        /// <summary>
        /// Turns the object-typed reference Blazor supplies into the typed grid for the F#
        /// callback.
        /// </summary>
        internal sealed class GridReferenceCallback
        {
            public FSharpFunc<MudDataGrid<PartBrief>, Unit> fn;

            public GridReferenceCallback(FSharpFunc<MudDataGrid<PartBrief>, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(object x)
            {
                // The cast throws InvalidCastException if the captured component is anything other
                // than MudDataGrid<PartBrief>.
                fn.Invoke((MudDataGrid<PartBrief>)x);
            }
        }

        /// <summary>
        /// Writes a component reference capture so that, once the grid instance exists, fn receives
        /// it.
        /// </summary>
        internal sealed class GridReferenceCapture
        {
            public FSharpFunc<MudDataGrid<PartBrief>, Unit> fn;

            public GridReferenceCapture(FSharpFunc<MudDataGrid<PartBrief>, Unit> fn)
            {
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A reference capture takes one sequence number and must follow the component's
                // attributes, since Blazor rejects attributes added after it.
                builder.AddComponentReferenceCapture(index, new Action<object>(new GridReferenceCallback(fn).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Opens the MudDataGrid&lt;PartBrief&gt; component, writes its attributes, then the
        /// post-render frames, and closes it.
        /// </summary>
        internal sealed class DataGridFragment
        {
            public AttrRenderFragment render;
            public PostRenderFragment postRender;

            public DataGridFragment(AttrRenderFragment render, PostRenderFragment postRender)
            {
                this.render = render;
                this.postRender = postRender;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDataGrid<PartBrief>>(index);
                // render runs before postRender so that all attribute frames come before the
                // post-render frames, such as a reference capture; postRender's result is already
                // the next free number, so nothing is added to it.
                int next = postRender.Invoke(comp, builder, render.Invoke(comp, builder, index + 1));
                builder.CloseComponent();
                return next;
            }
        }

        internal sealed partial class SelectionBinder : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool enableMutiSelect;
            public bool auttoPrint;
            public bool dialogMode;
            public IComponentHook hook;
            public ISystemComponent sysComp;
            public I18n i18n;
            public FSharpList<Tuple<int, string>> wearPartTypes;
            public ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef;
            public DataGridExtensions.DataGridContext<PartBrief, PartFilter> dataGrid;
            public string gridRefreshKey;

            internal SelectionBinder(bool enableMutiSelect, bool auttoPrint, bool dialogMode, IComponentHook hook, ISystemComponent sysComp, I18n i18n, FSharpList<Tuple<int, string>> wearPartTypes, ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef, DataGridExtensions.DataGridContext<PartBrief, PartFilter> dataGrid, string gridRefreshKey)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.auttoPrint = auttoPrint;
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.wearPartTypes = wearPartTypes;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
                this.gridRefreshKey = gridRefreshKey;
            }
        }

        /// <summary>
        /// F# function from a grid refresh key to an adaptive grid fragment, holding the grid
        /// settings, hook, i18n, wear part types, grid reference and data-grid context it was built
        /// with.
        /// </summary>
        internal sealed class PartsGridBuilder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool enableMutiSelect;
            public bool auttoPrint;
            public bool dialogMode;
            public IComponentHook hook;
            public ISystemComponent sysComp;
            public I18n i18n;
            public FSharpList<Tuple<int, string>> wearPartTypes;
            public ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef;
            public DataGridExtensions.DataGridContext<PartBrief, PartFilter> dataGrid;

            internal PartsGridBuilder(bool enableMutiSelect, bool auttoPrint, bool dialogMode, IComponentHook hook, ISystemComponent sysComp, I18n i18n, FSharpList<Tuple<int, string>> wearPartTypes, ChangeableValue<FSharpOption<MudDataGrid<PartBrief>>> gridRef, DataGridExtensions.DataGridContext<PartBrief, PartFilter> dataGrid)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.auttoPrint = auttoPrint;
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.wearPartTypes = wearPartTypes;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
            {
                // The selection list is kept in the share store reached through the hook, not in
                // this component's own state.
                IStoreManager storeManager = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
                // Selected ids live under the key "part-SelectedPartIds" with an empty list as the
                // starting value.
                IAdaptiveValue<FSharpList<int>> selectedPartIds = storeManager.CreateCVal<FSharpList<int>>("part-SelectedPartIds", FSharpList<int>.Empty);
                // bind makes the result depend on the selection: each time the selected ids
                // change, SelectionBinder runs again with the new list and its adaptive fragment
                // becomes the grid's content.
                return AValModule.bind<FSharpList<int>, NodeRenderFragment>(
                    new SelectionBinder(enableMutiSelect, auttoPrint, dialogMode, hook, sysComp, i18n, wearPartTypes, gridRef, dataGrid, gridRefreshKey),
                    selectedPartIds);
            }
        }
    }
}
