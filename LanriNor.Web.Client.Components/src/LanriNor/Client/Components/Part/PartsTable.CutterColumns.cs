/*
 * Builds MudBlazor grid columns for PartBrief rows out of small classes whose Invoke methods write
 * parameters into a RenderTreeBuilder. Each attribute fragment takes a sequence index, writes its
 * attributes and returns the next free index, so fragments chain: a property fragment writes
 * "Property", a titled wrapper runs it and then writes "Title", and a column builder opens the
 * component, runs that chain, adds "CellTemplate" and closes it. Cell factories turn each row's
 * nullable flag into a boolean indicator fragment that carries the owning component. Filter
 * handlers change the shared FilterContext's FilterDefinition and then start the apply or clear
 * action without awaiting it.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Part;

#nullable enable
public static partial class PartsTable
{
    /// <summary>
    /// Holds the lambda that selects Uactiv, which is passed to the column as its "Property"
    /// parameter.
    /// </summary>
    internal sealed class UactivPropertyFragment
    {
        public Expression<Func<PartBrief, bool?>> PropertyExpression;

        public UactivPropertyFragment(Expression<Func<PartBrief, bool?>> propertyExpression)
        {
            PropertyExpression = propertyExpression;
        }

        /// <summary>
        /// Uses exactly one sequence slot. Called with 1, it writes at 1 and returns 2, so the next
        /// fragment writes at 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Wrapper that runs the inner fragment first and then adds "Title" at whatever index that
    /// fragment returned.
    /// </summary>
    internal sealed class TitledBodyFragment
    {
        public AttrRenderFragment render;
        public string Caption;

        public TitledBodyFragment(AttrRenderFragment render, string caption)
        {
            this.render = render;
            Caption = caption;
        }

        /// <summary>
        /// Example: with index 1, the property fragment writes at 1 and returns 2, Title goes at 2,
        /// and 3 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Caption);
            return next + 1;
        }
    }

    /// <summary>
    /// Deferred render of one indicator node; its Invoke is the method behind a RenderFragment.
    /// </summary>
    internal sealed class UactivIndicatorRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public UactivIndicatorRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg turns a None owner into null. The node's sequence numbers start at 0
            // inside this fragment.
            render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Per-row cell template for the Uactiv column.
    /// </summary>
    internal sealed class UactivCellFactory
    {
        public FSharpOption<IComponent> comp;

        public UactivCellFactory(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<PartBrief> context)
        {
            // GetValueOrDefault shows a null Uactiv as false.
            NodeRenderFragment indicator = BasicControls.boolIndicator(context.Item.Uactiv.GetValueOrDefault());
            // The owner is unwrapped and wrapped again, so a None owner reaches the renderer as
            // Some(null).
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(Operators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new UactivIndicatorRenderer(indicator, owner).Invoke);
        }
    }

    /// <summary>
    /// Emits one complete PropertyColumn&lt;PartBrief, bool?&gt; for Uactiv. Starting from index n:
    /// the component goes at n, Property at n+1, Title at n+2 and CellTemplate at n+3, and n+4 is
    /// returned to the caller.
    /// </summary>
    internal sealed class UactivColumnBuilder
    {
        public Fun.Blazor.I18n.I18n i18n;

        public UactivColumnBuilder(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The component has to be opened before its attributes are added, because AddAttribute
            // applies to the frame that is open. CloseComponent below pairs with this call.
            builder.OpenComponent<PropertyColumn<PartBrief, bool?>>(index);
            Expression<Func<PartBrief, bool?>> property = x => x.Uactiv;
            AttrRenderFragment propertyFragment = new AttrRenderFragment(new UactivPropertyFragment(property).Invoke);
            // The caption is translated from this key on every render, with no format arguments.
            string title = i18n.tran("WT.Part.lblUActiv", Array.Empty<object>());
            AttrRenderFragment titled = new AttrRenderFragment(new TitledBodyFragment(propertyFragment, title).Invoke);
            int next = titled.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            // CellTemplate goes at the index the chain returned, which keeps sequence numbers
            // increasing inside the component.
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<PartBrief>>(new UactivCellFactory(owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Mirrors the Uactiv property fragment, but for the Cutter lambda.
    /// </summary>
    internal sealed class CutterPropertyFragment
    {
        public Expression<Func<PartBrief, bool?>> PropertyExpression;

        public CutterPropertyFragment(Expression<Func<PartBrief, bool?>> propertyExpression)
        {
            PropertyExpression = propertyExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Same chaining as the Uactiv title wrapper: the inner fragment writes first, then Title, and
    /// the index after Title is returned.
    /// </summary>
    internal sealed class CutterTitledBodyFragment
    {
        public AttrRenderFragment render;
        public string Caption;

        public CutterTitledBodyFragment(AttrRenderFragment render, string caption)
        {
            this.render = render;
            Caption = caption;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Caption);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the indicator for one Cutter cell. A None owner is passed on as null.
    /// </summary>
    internal sealed class CutterIndicatorRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public CutterIndicatorRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class CutterCellFactory
    {
        public FSharpOption<IComponent> comp;

        public CutterCellFactory(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<PartBrief> context)
        {
            // A null Cutter is shown as false.
            NodeRenderFragment indicator = BasicControls.boolIndicator(context.Item.Cutter.GetValueOrDefault());
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(Operators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new CutterIndicatorRenderer(indicator, owner).Invoke);
        }
    }

    internal sealed class CutterColumnBuilder
    {
        public Fun.Blazor.I18n.I18n i18n;

        public CutterColumnBuilder(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Same layout as the Uactiv builder, n through n+3, but with the Cutter lambda and its own
        /// translation key.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, bool?>>(index);
            Expression<Func<PartBrief, bool?>> property = x => x.Cutter;
            AttrRenderFragment propertyFragment = new AttrRenderFragment(new CutterPropertyFragment(property).Invoke);
            string title = i18n.tran("WT.DXSearch.Part.Cutter", Array.Empty<object>());
            AttrRenderFragment titled = new AttrRenderFragment(new CutterTitledBodyFragment(propertyFragment, title).Invoke);
            int next = titled.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<PartBrief>>(new CutterCellFactory(owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Property fragment for an int? column. Like the others, it uses one slot and returns index+1.
    /// </summary>
    internal sealed class ValuePropertyFragment
    {
        public Expression<Func<PartBrief, int?>> PropertyExpression;

        public ValuePropertyFragment(Expression<Func<PartBrief, int?>> propertyExpression)
        {
            PropertyExpression = propertyExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Title wrapper for the int? column, chained in the same way as the others.
    /// </summary>
    internal sealed class ValueTitledBodyFragment
    {
        public AttrRenderFragment render;
        public string Caption;

        public ValueTitledBodyFragment(AttrRenderFragment render, string caption)
        {
            this.render = render;
            Caption = caption;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Caption);
            return next + 1;
        }
    }

    /// <summary>
    /// F# predicate over (id, text) pairs. It is true only when Item1 equals the captured filter;
    /// the text is ignored.
    /// </summary>
    internal sealed class IdFilterMatcher : FSharpFunc<Tuple<int, string>, bool>
    {
        public int filter;

        internal IdFilterMatcher(int filter)
        {
            this.filter = filter;
        }

        public override bool Invoke(Tuple<int, string> entry)
        {
            return entry.Item1 == filter;
        }
    }

    /// <summary>
    /// Writes two attributes, Margin at index and Value at index+1, and returns index+2. A null
    /// Value is passed as a null object.
    /// </summary>
    internal sealed class MarginValueFragment
    {
        public int? Value;

        public MarginValueFragment(int? value)
        {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Margin", (object)MudBlazor.Margin.Dense);
            int next = index + 1;
            builder.AddAttribute(next, "Value", (object)Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Reacts to a change in the filter input. A number makes the definition an equality test on
    /// that number and applies it. Null empties the value and clears the filter.
    /// </summary>
    internal sealed class NullableIntFilterHandler
    {
        public FilterContext<PartBrief> ctx;

        public NullableIntFilterHandler(FilterContext<PartBrief> ctx)
        {
            this.ctx = ctx;
        }

        internal void Invoke(int? v)
        {
            if (v.HasValue)
            {
                // The value is set before the operator and before the filter is applied, so the
                // apply action reads a complete definition.
                ctx.FilterDefinition.Value = (object)v.Value;
                ctx.FilterDefinition.Operator = "equals";
                // The returned task is discarded. Filtering may still be running when this
                // returns, and its exceptions are not observed here.
                _ = ctx.Actions.ApplyFilterAsync.Invoke(ctx.FilterDefinition);
                return;
            }
            // Value is reset first, so the definition holds no stale number after it is cleared.
            ctx.FilterDefinition.Value = null;
            _ = ctx.Actions.ClearFilterAsync.Invoke(ctx.FilterDefinition);
        }
    }

    /// <summary>
    /// Wrapper that adds a ValueChanged callback after the inner fragment's attributes.
    /// </summary>
    internal sealed class ValueChangedFragment
    {
        public FilterContext<PartBrief> ctx;
        public AttrRenderFragment render;

        public ValueChangedFragment(FilterContext<PartBrief> ctx, AttrRenderFragment render)
        {
            this.ctx = ctx;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // comp is the callback's receiver, which Blazor notifies after the handler runs so
            // that the component can re-render. Each render creates a new handler over the same
            // ctx.
            builder.AddAttribute<int?>(next, "ValueChanged", EventCallback.Factory.Create<int?>((object)comp, new Action<int?>(new NullableIntFilterHandler(ctx).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Click handler that resets the filter the same way as the null branch above. The mouse
    /// arguments are not used.
    /// </summary>
    internal sealed class ClearFilterHandler
    {
        public FilterContext<PartBrief> ctx;

        public ClearFilterHandler(FilterContext<PartBrief> ctx)
        {
            this.ctx = ctx;
        }

        internal void Invoke(MouseEventArgs args)
        {
            ctx.FilterDefinition.Value = null;
            // The clear task is discarded, as in the value handler.
            _ = ctx.Actions.ClearFilterAsync.Invoke(ctx.FilterDefinition);
        }
    }

    internal sealed partial class ClearButtonFragment
    {
        /// <summary>
        /// Filter context shared with the handlers, and the inner fragment this wrapper chains
        /// after.
        /// </summary>
        public FilterContext<PartBrief> ctx;
        public AttrRenderFragment render;

        public ClearButtonFragment(FilterContext<PartBrief> ctx, AttrRenderFragment render)
        {
            this.ctx = ctx;
            this.render = render;
        }
    }
}
