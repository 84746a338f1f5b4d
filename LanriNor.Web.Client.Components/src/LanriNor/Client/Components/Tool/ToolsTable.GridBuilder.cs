/*
 * Builds the pieces of the tools table's MudDataGrid as small objects whose Invoke methods write
 * into a Blazor RenderTreeBuilder, each taking a sequence index and returning the next free one.
 * ConstantGridRender opens the grid component, and the attribute writers run inside it.
 * ColumnsAttribute hands the column fragment to the grid as its Columns content, and
 * LengthColumnBuilder emits one PropertyColumn for the Length value. GridReferenceCapture,
 * GridCallbackAdapter and the two GridRefSetter classes pass the live grid instance into a shared
 * ChangeableValue, so adaptive code can later read gridRef.
 */
namespace LanriNor.Client.Components.Tool;

using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using System.Collections.Generic;
using LanriNor.Share.Tool;
using Operators = Microsoft.FSharp.Core.Operators;
using System;
using Microsoft.AspNetCore.Components.Rendering;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using System.Globalization;
using System.Linq.Expressions;

public static partial class ToolsTable
{
    internal sealed partial class ComponentHolder2
    {
        public ComponentHolder2(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Renders one Length cell as plain text, wrapping the text node in a NodeWriter with the
        /// stored component.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
        {
            float? length = ctx.Item.Length;
            string text;
            // A boxed float? with a value matches IFormattable and is formatted with the invariant
            // culture, so 2.5 shows as "2.5" even where the UI culture would write "2,5". A null
            // Length fails the match.
            if (length is IFormattable formattable)
            {
                text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            }
            else
            {
                // Reached only when Length is null, and ToString on an empty nullable yields "",
                // so the cell is blank.
                text = length.ToString() ?? "";
            }

            NodeRenderFragment content = new NodeRenderFragment(new ContentWriter(text).Invoke);
            // Unwraps the option to the component or null, then wraps that result in Some again,
            // so NodeWriter always receives Some, possibly holding null.
            IComponent component = Operators.DefaultArg<IComponent>(comp, null);
            FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(component);
            return new RenderFragment(new NodeWriter(content, someComponent).Invoke);
        }
    }

    internal sealed class LengthColumnBuilder
    {
        public I18n i18n;

        public LengthColumnBuilder(I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Opens a PropertyColumn at index and writes its attributes from index + 1 onward. The
        /// title writer chains after the Property expression writer and returns the next free slot.
        /// For example, if titleAttr returns 3, CellTemplate goes at 3 and 4 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
            Expression<Func<ToolBrief, float?>> property = x => x.Length;
            AttrRenderFragment propertyAttr = new AttrRenderFragment(new ExpressionAttributeWriter(property).Invoke);
            // The column title is the localized text for this key, resolved on every render.
            string title = i18n.tran("WT.Tool.cmtLength", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new TitledFragment2(propertyAttr, title).Invoke);
            int next = titleAttr.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(comp);
            // CellTemplate replaces the column's default cell rendering with the invariant-culture
            // text from ComponentHolder2.
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<ToolBrief>>(new ComponentHolder2(someComponent).Invoke));
            int result = next + 1;
            // CloseComponent must follow every attribute, because Blazor rejects attributes added
            // after child content or after closing.
            builder.CloseComponent();
            return result;
        }
    }

    internal sealed partial class FragmentList
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentList(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    internal sealed class FragmentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Writes the wrapped fragment into its own child builder starting at sequence 0, because
        /// it runs as a separate RenderFragment.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class ColumnsAttribute
    {
        public NodeRenderFragment fragment;

        public ColumnsAttribute(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Adds the fragment as the grid's Columns parameter in a single slot, so it returns index
        /// + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "Columns", new RenderFragment(new FragmentRenderer(fragment, someComponent).Invoke));
            return index + 1;
        }
    }

    internal sealed class SequencedRenderFragment
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public SequencedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// Runs render first and feeds its returned index to render2. Starting at 5 with one
        /// attribute each, the first writes at 5 and the second at 6, and 7 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    internal sealed class GridRefSetter2 : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef;
        public FSharpOption<MudDataGrid<ToolBrief>> fn;

        internal GridRefSetter2(ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef, FSharpOption<MudDataGrid<ToolBrief>> fn)
        {
            this.gridRef = gridRef;
            this.fn = fn;
        }

        /// <summary>
        /// Stores the captured option into gridRef, which notifies anything adapting on it. The
        /// null return is the F# unit value.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            gridRef.Value = fn;
            return null;
        }
    }

    internal sealed class GridRefSetter3 : FSharpFunc<MudDataGrid<ToolBrief>, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef;

        internal GridRefSetter3(ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        /// <summary>
        /// Called with the live grid instance and delegates storing Some(grid) to SetGridRef.
        /// </summary>
        public override Unit Invoke(MudDataGrid<ToolBrief> x)
        {
            ToolsTable.SetGridRef(gridRef, FSharpOption<MudDataGrid<ToolBrief>>.Some(x));
            return null;
        }
    }

    internal sealed class GridCallbackAdapter
    {
        public FSharpFunc<MudDataGrid<ToolBrief>, Unit> fn;

        public GridCallbackAdapter(FSharpFunc<MudDataGrid<ToolBrief>, Unit> fn)
        {
            this.fn = fn;
        }

        /// <summary>
        /// Blazor's reference capture passes an object, so it is cast here. Anything other than a
        /// MudDataGrid&lt;ToolBrief&gt; would throw InvalidCastException.
        /// </summary>
        internal void Invoke(object x)
        {
            fn.Invoke((MudDataGrid<ToolBrief>)x);
        }
    }

    internal sealed class GridReferenceCapture
    {
        public FSharpFunc<MudDataGrid<ToolBrief>, Unit> fn;

        public GridReferenceCapture(FSharpFunc<MudDataGrid<ToolBrief>, Unit> fn)
        {
            this.fn = fn;
        }

        /// <summary>
        /// Uses one sequence slot for the reference capture, which must come after the component's
        /// attributes in the builder.
        /// </summary>
        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddComponentReferenceCapture(index, new Action<object>(new GridCallbackAdapter(fn).Invoke));
            return index + 1;
        }
    }

    internal sealed class ConstantGridRender
    {
        public AttrRenderFragment render;
        public PostRenderFragment postRender;

        public ConstantGridRender(AttrRenderFragment render, PostRenderFragment postRender)
        {
            this.render = render;
            this.postRender = postRender;
        }

        /// <summary>
        /// The grid opens at index and attributes begin at index + 1. postRender continues from
        /// whatever index render returns, and CloseComponent runs after both.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDataGrid<ToolBrief>>(index);
            int result = postRender.Invoke(comp, builder, render.Invoke(comp, builder, index + 1));
            builder.CloseComponent();
            return result;
        }
    }

    internal sealed partial class DataGridFragmentFactory : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// 是否允许多选
        public bool enableMutiSelect;
        /// 是否自动打印
        public bool autoPrint;
        /// 是否打开列表的模态框模式
        public bool dialogMode;
        public IComponentHook hook;
        public ISystemComponent sysComp;
        public I18n i18n;
        /// <summary>
        /// Holds the current grid instance, or None before the grid has rendered and been captured.
        /// </summary>
        public ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef;
        public LanriNor.Client.Components.DataGridExtensions.DataGridContext<ToolBrief, ToolFilter> dataGrid;
        public string gridRefreshKey;

        /// <summary>
        /// Captures the table settings, hooks, localization, grid reference and data context used
        /// when producing the adaptive grid fragment for an int list.
        /// </summary>
        internal DataGridFragmentFactory(bool enableMutiSelect, bool autoPrint, bool dialogMode, IComponentHook hook, ISystemComponent sysComp, I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef, LanriNor.Client.Components.DataGridExtensions.DataGridContext<ToolBrief, ToolFilter> dataGrid, string gridRefreshKey)
        {
            this.enableMutiSelect = enableMutiSelect;
            this.autoPrint = autoPrint;
            this.dialogMode = dialogMode;
            this.hook = hook;
            this.sysComp = sysComp;
            this.i18n = i18n;
            this.gridRef = gridRef;
            this.dataGrid = dataGrid;
            this.gridRefreshKey = gridRefreshKey;
        }
    }
}
