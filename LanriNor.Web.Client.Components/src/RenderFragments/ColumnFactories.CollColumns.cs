/*
 * Builds MudBlazor PropertyColumn entries for a grid of ToolLists rows, one column each for
 * CLength, RColl and LColl on the row's toolNrNavigation. Each column class opens a PropertyColumn
 * and chains small attribute writers: a property writer adds the Property expression, and a title
 * writer wraps it to add the localized Title. Each writer takes a sequence number and returns the
 * next free one. The column then attaches a CellTemplate whose per-row callback formats the float
 * value as text and returns a RenderFragment that writes that text through a text renderer. The
 * RColl and LColl classes mirror each other and differ only in the projected property and the
 * localization key.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.ToolList;

namespace RenderFragments;

internal static partial class ColumnFactories
{
    internal sealed partial class CLengthColumn
    {
        /// <summary>
        /// Opens the column at index and passes index + 1 to the title wrapper, which runs the
        /// property writer before adding the title. CellTemplate goes on the number the wrapper
        /// returns, and the result is one past that, so the caller can continue the sequence.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolLists, float?>>(index);
            Expression<Func<ToolLists, float?>> property = item => item.toolNrNavigation.CLength;
            var propertyAttr = new AttrRenderFragment(new FloatPropertyExpression(property).Invoke);
            var name = Localizer.tran("WT.Tool.cmtCLength", Array.Empty<object>());
            var titledAttr = new AttrRenderFragment(new TitleFragment(propertyAttr, name).Invoke);
            var next = titledAttr.Invoke(comp, builder, index + 1);
            // The calling component is wrapped in Some so the cell factory receives it as an F#
            // option.
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "CellTemplate",
                (object)new RenderFragment<CellContext<ToolLists>>(new LengthCellFactory(owner).Invoke));
            builder.CloseComponent();

            return next + 1;
        }
    }

    internal sealed class RCollPropertyAttribute
    {
        public Expression<Func<ToolLists, float?>> Projection;

        public RCollPropertyAttribute(Expression<Func<ToolLists, float?>> projection)
        {
            Projection = projection;
        }

        /// <summary>
        /// Adds the stored expression as the column's Property parameter at the given sequence
        /// number, using exactly one number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The cast to object selects the AddAttribute overload that takes an object value, so
            // the expression tree itself becomes the parameter value.
            builder.AddAttribute(index, "Property", (object)Projection);
            return index + 1;
        }
    }

    internal sealed class RCollTitleAttribute
    {
        public AttrRenderFragment render;
        public string Title;

        public RCollTitleAttribute(AttrRenderFragment render, string title)
        {
            this.render = render;
            Title = title;
        }

        /// <summary>
        /// Runs the wrapped writer first, then adds Title on the number it returned. With index 11
        /// and a one-attribute inner writer, Property lands on 11, Title on 12, and 13 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    internal sealed class RCollTextRenderer
    {
        public object Content;

        public RCollTextRenderer(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Adds the value as a single content frame, using one sequence number.
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed class RCollCellFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public RCollCellFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// Unwraps the option, passing null when it is None. Numbering starts at 0 because the
        /// frames of a RenderFragment are numbered within that fragment.
        /// </summary>
        internal void Invoke(RenderTreeBuilder builder)
        {
            render.Invoke(Operators.DefaultArg<IComponent>(comp, null), builder, 0);
        }
    }

    internal sealed class RCollCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public RCollCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Called once per row to build that row's cell content from the row's RColl value.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolLists> ctx)
        {
            float? value = ctx.Item.toolNrNavigation.RColl;
            // A null RColl shows as an empty cell. Any other value uses general format with the
            // invariant culture, so 2.5 renders as "2.5" whatever the user's culture.
            object text = value?.ToString(null, CultureInfo.InvariantCulture) ?? "";
            var render = new NodeRenderFragment(new RCollTextRenderer(text).Invoke);
            // The stored option is unwrapped and wrapped again in Some, so the cell fragment
            // always receives Some, holding null when the template was built with None.
            var owner = FSharpOption<IComponent>.Some(Operators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new RCollCellFragment(render, owner).Invoke);
        }
    }

    internal sealed class RCollColumn
    {
        public Fun.Blazor.I18n.I18n Localizer;

        public RCollColumn(Fun.Blazor.I18n.I18n localizer)
        {
            Localizer = localizer;
        }

        /// <summary>
        /// With index 10, the column opens at 10, Property is added at 11, Title at 12 and
        /// CellTemplate at 13, and 14 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolLists, float?>>(index);
            Expression<Func<ToolLists, float?>> property = item => item.toolNrNavigation.RColl;
            var propertyAttr = new AttrRenderFragment(new RCollPropertyAttribute(property).Invoke);
            // The title is looked up on every render through the localizer given to the
            // constructor, using the key WT.Tool.cmtRColl.
            var name = Localizer.tran("WT.Tool.cmtRColl", Array.Empty<object>());
            var titledAttr = new AttrRenderFragment(new RCollTitleAttribute(propertyAttr, name).Invoke);
            var next = titledAttr.Invoke(comp, builder, index + 1);
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "CellTemplate",
                (object)new RenderFragment<CellContext<ToolLists>>(new RCollCellTemplate(owner).Invoke));
            // All three attributes must be added before this call, since Blazor accepts attributes
            // only while the component frame is open and before any other frames.
            builder.CloseComponent();

            return next + 1;
        }
    }

    internal sealed class LCollPropertyAttribute
    {
        public Expression<Func<ToolLists, float?>> Projection;

        public LCollPropertyAttribute(Expression<Func<ToolLists, float?>> projection)
        {
            Projection = projection;
        }

        /// <summary>
        /// Same writer as RCollPropertyAttribute, used for the LColl column; it adds one attribute
        /// and returns index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Projection);
            return index + 1;
        }
    }

    internal sealed class LCollTitleAttribute
    {
        public AttrRenderFragment render;
        public string Title;

        public LCollTitleAttribute(AttrRenderFragment render, string title)
        {
            this.render = render;
            Title = title;
        }

        /// <summary>
        /// Same layering as RCollTitleAttribute: the inner attributes come first, then Title goes
        /// on the number they return.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    internal sealed class LCollTextRenderer
    {
        public object Content;

        public LCollTextRenderer(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed class LCollCellFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public LCollCellFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder)
        {
            // Unwraps the owner option to null when it is None and writes the text starting at
            // sequence 0 within this fragment.
            render.Invoke(Operators.DefaultArg<IComponent>(comp, null), builder, 0);
        }
    }

    internal sealed class LCollCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public LCollCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Builds the per-row LColl cell the same way RCollCellTemplate does: null becomes an empty
        /// string, and other values are formatted with the invariant culture.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolLists> ctx)
        {
            float? value = ctx.Item.toolNrNavigation.LColl;
            object text = value?.ToString(null, CultureInfo.InvariantCulture) ?? "";
            var render = new NodeRenderFragment(new LCollTextRenderer(text).Invoke);
            var owner = FSharpOption<IComponent>.Some(Operators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new LCollCellFragment(render, owner).Invoke);
        }
    }

    internal sealed partial class CollColumnFragment
    {
        /// <summary>
        /// Holds the localizer passed to the constructor for use by this class's members.
        /// </summary>
        public Fun.Blazor.I18n.I18n Localizer;

        public CollColumnFragment(Fun.Blazor.I18n.I18n localizer)
        {
            Localizer = localizer;
        }
    }
}
