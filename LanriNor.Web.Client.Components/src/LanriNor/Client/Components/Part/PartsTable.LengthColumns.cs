/*
 * Builds grid columns for the nullable double fields Dmc, Clength and Length of PartBrief, as
 * MudBlazor PropertyColumn components written into a Blazor RenderTreeBuilder. A column's Invoke
 * opens the component, runs a chain of attribute fragments that add Property and then a translated
 * Title, and adds a CellTemplate before closing the component. Every Invoke takes a sequence index
 * and returns the next free one, so fragments can be chained in order. The cell template turns
 * each row's value into invariant-culture text and hands it to a cell fragment, which renders that
 * text under the captured owning component.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Part;

public static partial class PartsTable
{
    /// <summary>
    /// Adapts a NodeRenderFragment to the plain RenderTreeBuilder callback that RenderFragment
    /// expects, keeping the owning component to pass through.
    /// </summary>
    internal sealed class DmcCellFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public DmcCellFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// DefaultArg unwraps the option, passing null when it is None; numbering restarts at 0
        /// because a RenderFragment writes its own sequence.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb) => render.Invoke(Operators.DefaultArg(comp, null), tb, 0);
    }

    /// <summary>
    /// Creates the per-row cell content for the Dmc column; comp is the component that owned the
    /// column when it was built.
    /// </summary>
    internal sealed class DmcCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public DmcCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<PartBrief> ctx)
        {
            double? value = ctx.Item.Dmc;
            // Invariant culture keeps the decimal point fixed: 12.5 gives "12.5" even under a
            // culture that writes "12,5". A missing value gives an empty cell.
            object text = value.HasValue ? value.Value.ToString(null, CultureInfo.InvariantCulture) : "";
            var content = new NodeRenderFragment(new ContentFragment(text).Invoke);
            // Rewraps the unwrapped owner, so a None owner arrives at the cell fragment as
            // Some(null).
            var owner = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null));
            return new RenderFragment(new DmcCellFragment(content, owner).Invoke);
        }
    }

    internal sealed class DmcColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public DmcColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Writes the whole column at the given index and returns the first sequence number after
        /// its attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, double?>>(index);
            Expression<Func<PartBrief, double?>> property = x => x.Dmc;
            var propertyAttr = new AttrRenderFragment(new NullableDoublePropertyAttr(property).Invoke);
            string title = i18n.tran("WT.PartSearchClass.cmtDMC", Array.Empty<object>());
            var attrs = new AttrRenderFragment(new NullableDoubleTitledFragment(propertyAttr, title).Invoke);
            // The chained fragment adds Property and then Title, starting one past the component's
            // own sequence number.
            int next = attrs.Invoke(comp, builder, index + 1);
            // The template receives the column's owner as Some(comp), so cells render under the
            // same component.
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new DmcCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            // One past the CellTemplate attribute, ready for the caller's next node.
            return next + 1;
        }
    }

    /// <summary>
    /// Adds the column's Property attribute; ClengthColumn uses it for its own expression.
    /// </summary>
    internal sealed class DmcPropertyAttribute
    {
        public Expression<Func<PartBrief, double?>> property;

        public DmcPropertyAttribute(Expression<Func<PartBrief, double?>> property)
        {
            this.property = property;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", property);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute fragment and adds a Title after whatever that fragment wrote.
    /// </summary>
    internal sealed class DmcTitleAttribute
    {
        public AttrRenderFragment render;
        public string title;

        public DmcTitleAttribute(AttrRenderFragment render, string title)
        {
            this.render = render;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Running the inner fragment first places Title after Property and takes its sequence
            // number from the inner result.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", title);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes one fixed content value as a text node and uses up one sequence number.
    /// </summary>
    internal sealed class ClengthContentFragment
    {
        public object content;

        public ClengthContentFragment(object content)
        {
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, content);
            return index + 1;
        }
    }

    /// <summary>
    /// Same adapter as for Dmc cells, driving a Clength content fragment under the owning
    /// component.
    /// </summary>
    internal sealed class ClengthCellFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public ClengthCellFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) => render.Invoke(Operators.DefaultArg(comp, null), tb, 0);
    }

    internal sealed class ClengthCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public ClengthCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Traced with value 3: the content is "3"; with no value it is "", and an empty cell is
        /// still rendered.
        /// </summary>
        internal RenderFragment Invoke(CellContext<PartBrief> ctx)
        {
            double? value = ctx.Item.Clength;
            object text = value.HasValue ? value.Value.ToString(null, CultureInfo.InvariantCulture) : "";
            var content = new NodeRenderFragment(new ClengthContentFragment(text).Invoke);
            var owner = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null));
            return new RenderFragment(new ClengthCellFragment(content, owner).Invoke);
        }
    }

    internal sealed class ClengthColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public ClengthColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// For index 0 the component takes 0, Property 1 and Title 2; CellTemplate goes at 3, and 4
        /// is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, double?>>(index);
            Expression<Func<PartBrief, double?>> property = x => x.Clength;
            // The Dmc-named property and title classes are generic over the expression, so they
            // write Clength's Property and Title here.
            var propertyAttr = new AttrRenderFragment(new DmcPropertyAttribute(property).Invoke);
            string title = i18n.tran("WT.PartSearchClass.cmtLColl", Array.Empty<object>());
            var attrs = new AttrRenderFragment(new DmcTitleAttribute(propertyAttr, title).Invoke);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new ClengthCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the given expression as the Property attribute and returns index + 1; ClengthColumn
    /// above builds on DmcPropertyAttribute instead.
    /// </summary>
    internal sealed class ClengthPropertyAttribute
    {
        public Expression<Func<PartBrief, double?>> property;

        public ClengthPropertyAttribute(Expression<Func<PartBrief, double?>> property)
        {
            this.property = property;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", property);
            return index + 1;
        }
    }

    /// <summary>
    /// Same chaining as DmcTitleAttribute: the inner fragment runs first and Title takes the number
    /// it returns.
    /// </summary>
    internal sealed class ClengthTitleAttribute
    {
        public AttrRenderFragment render;
        public string title;

        public ClengthTitleAttribute(AttrRenderFragment render, string title)
        {
            this.render = render;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", title);
            return next + 1;
        }
    }

    /// <summary>
    /// Adds one content value at the given index for Length cells.
    /// </summary>
    internal sealed class LengthContentFragment
    {
        public object content;

        public LengthContentFragment(object content)
        {
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, content);
            return index + 1;
        }
    }

    /// <summary>
    /// Passes the owning component and sequence 0 to the wrapped fragment when a Length cell
    /// renders.
    /// </summary>
    internal sealed class LengthCellFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public LengthCellFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) => render.Invoke(Operators.DefaultArg(comp, null), tb, 0);
    }

    internal sealed class LengthCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public LengthCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Reads Length for the row and formats it the same way as the other two columns, so a null
        /// value shows an empty cell.
        /// </summary>
        internal RenderFragment Invoke(CellContext<PartBrief> ctx)
        {
            double? value = ctx.Item.Length;
            object text = value.HasValue ? value.Value.ToString(null, CultureInfo.InvariantCulture) : "";
            var content = new NodeRenderFragment(new LengthContentFragment(text).Invoke);
            var owner = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null));
            return new RenderFragment(new LengthCellFragment(content, owner).Invoke);
        }
    }

    internal sealed partial class LengthColumn
    {
        /// <summary>
        /// Translator from which the column's title text is taken.
        /// </summary>
        public Fun.Blazor.I18n.I18n i18n;

        public LengthColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }
    }
}
