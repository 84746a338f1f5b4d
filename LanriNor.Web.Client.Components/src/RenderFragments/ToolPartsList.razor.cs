/*
 * Builds the MudBlazor grid columns that show a tool part's brief id, nullable number and uid,
 * writing them straight into a RenderTreeBuilder. Each column builder opens a PropertyColumn,
 * chains small attribute writers (property selector, then title) that each write one attribute and
 * return the next sequence number, adds a CellTemplate, and closes the component. Cell templates
 * turn a row's CellContext into a RenderFragment that writes the value as text, starting from
 * sequence 0 in its own fragment. The owning component travels as an FSharpOption, unwrapped with
 * ?.Value, so None becomes null.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Tool;

namespace RenderFragments;

internal static partial class ColumnFragments
{
    internal static class IntColumnFragment
    {
        /// <summary>
        /// Opens the column at index, lets the chained attribute writers start at index + 1, puts
        /// CellTemplate at whatever number they return, and returns one past that, so the caller
        /// can place the next column after it.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<PropertyColumn<ToolParts, int>>(index);
            Expression<Func<ToolParts, int>> property = x => x.partBrief.Id;
            var propertyAttr = new AttrRenderFragment(new IntPropertyExpression(property).Invoke);
            var attrs = new AttrRenderFragment(new IndexColumn(propertyAttr).Invoke);
            int next = attrs.Invoke(comp, builder, index + 1);
            var cellTemplate = new RenderFragment<CellContext<ToolParts>>(
                new IdCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke);
            // Attributes must be added before CloseComponent, so the template goes after all
            // chained attributes.
            builder.AddAttribute(next, "CellTemplate", cellTemplate);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the selector for an int? column as the "Property" attribute and uses up exactly one
    /// sequence number.
    /// </summary>
    internal sealed class NullableIntPropertyAttr
    {
        public Expression<Func<ToolParts, int?>> PropertyExpression;

        public NullableIntPropertyAttr(Expression<Func<ToolParts, int?>> propertyExpression) {
            PropertyExpression = propertyExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Property", PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute writer and adds "Title" right after it, so the title always follows
    /// whatever the wrapped writer produced.
    /// </summary>
    internal sealed class TitledFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public TitledFragment(AttrRenderFragment render, string title) {
            this.render = render;
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes one content node at the given sequence number and returns the next.
    /// </summary>
    internal sealed class ContentFragment
    {
        public object Content;

        public ContentFragment(object content) {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a sequence-numbered node writer to the plain RenderFragment shape, so the writer
    /// starts at 0 inside the cell's own fragment.
    /// </summary>
    internal sealed class IntCellContentFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public IntCellContentFragment(NodeRenderFragment render, FSharpOption<IComponent> comp) {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            // When comp is None, F# represents it as null, so ?.Value passes null rather than
            // throwing.
            render.Invoke(comp?.Value, tb, 0);
        }
    }

    /// <summary>
    /// Renders the part's nullable number as text for one grid cell.
    /// </summary>
    internal sealed class NullableIntCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public NullableIntCellTemplate(FSharpOption<IComponent> comp) {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<ToolParts> ctx) {
            int? value = ctx.Item.partBrief.Unr;
            string text;
            // Boxing an int? that has no value gives null, so the pattern fails and the else
            // branch's ToString yields "". A value such as 1234 is boxed as int and formatted
            // invariantly as "1234", with no group separators.
            if ((object)value is IFormattable formattable)
                text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            else
                text = value.ToString() ?? "";
            var content = new NodeRenderFragment(new ContentFragment(text).Invoke);
            // Rewraps the possibly null component as Some, even when the held option was None.
            var component = FSharpOption<IComponent>.Some(comp?.Value);
            return new RenderFragment(new IntCellContentFragment(content, component).Invoke);
        }
    }

    /// <summary>
    /// Adds the column for the nullable number, with a translated title.
    /// </summary>
    internal sealed class NullableIntColumnBuilder
    {
        public I18n Translator;

        public NullableIntColumnBuilder(I18n translator) {
            Translator = translator;
        }

        /// <summary>
        /// Example with index 0: PropertyColumn opens at 0, Property goes at 1, Title at 2 and
        /// CellTemplate at 3, and the call returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<PropertyColumn<ToolParts, int?>>(index);
            Expression<Func<ToolParts, int?>> property = x => x.partBrief.Unr;
            var propertyAttr = new AttrRenderFragment(new NullableIntPropertyAttr(property).Invoke);
            // The title is looked up each time the column is built, so it follows the translator's
            // current language.
            string title = Translator.tran("WT.Part.cmtUNr", Array.Empty<object>());
            var attrs = new AttrRenderFragment(new TitledFragment(propertyAttr, title).Invoke);
            int next = attrs.Invoke(comp, builder, index + 1);
            var cellTemplate = new RenderFragment<CellContext<ToolParts>>(
                new NullableIntCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke);
            builder.AddAttribute(next, "CellTemplate", cellTemplate);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Same single-attribute writer as the int? one, but for string selectors.
    /// </summary>
    internal sealed class StringPropertyAttr
    {
        public Expression<Func<ToolParts, string>> PropertyExpression;

        public StringPropertyAttr(Expression<Func<ToolParts, string>> propertyExpression) {
            PropertyExpression = propertyExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Property", PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Appends "Title" after the wrapped string-property writer, following the same numbering rule
    /// as TitledFragment.
    /// </summary>
    internal sealed class TitledStringFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public TitledStringFragment(AttrRenderFragment render, string title) {
            this.render = render;
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes one content node of any object type and advances the sequence by one.
    /// </summary>
    internal sealed class ObjectContentFragment
    {
        public object Content;

        public ObjectContentFragment(object content) {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the node writer from sequence 0 inside the uid cell's fragment.
    /// </summary>
    internal sealed class StringCellContentFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public StringCellContentFragment(NodeRenderFragment render, FSharpOption<IComponent> comp) {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            render.Invoke(comp?.Value, tb, 0);
        }
    }

    internal sealed class UidCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public UidCellTemplate(FSharpOption<IComponent> comp) {
            this.comp = comp;
        }

        /// <summary>
        /// The uid is passed as object with no formatting, so AddContent renders whatever string it
        /// holds, and null renders nothing.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolParts> ctx) {
            object text = ctx.Item.partBrief.Uid;
            var content = new NodeRenderFragment(new ObjectContentFragment(text).Invoke);
            var component = FSharpOption<IComponent>.Some(comp?.Value);
            return new RenderFragment(new StringCellContentFragment(content, component).Invoke);
        }
    }

    /// <summary>
    /// Adds the uid column, following the same numbering pattern as the nullable number column.
    /// </summary>
    internal sealed class UidColumnBuilder
    {
        public I18n Translator;

        public UidColumnBuilder(I18n translator) {
            Translator = translator;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<PropertyColumn<ToolParts, string>>(index);
            Expression<Func<ToolParts, string>> property = x => x.partBrief.Uid;
            var propertyAttr = new AttrRenderFragment(new StringPropertyAttr(property).Invoke);
            // Uses its own title key; the rest of the column is built in the same way as
            // NullableIntColumnBuilder.
            string title = Translator.tran("WT.Part.cmtUID", Array.Empty<object>());
            var attrs = new AttrRenderFragment(new TitledStringFragment(propertyAttr, title).Invoke);
            int next = attrs.Invoke(comp, builder, index + 1);
            var cellTemplate = new RenderFragment<CellContext<ToolParts>>(
                new UidCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke);
            builder.AddAttribute(next, "CellTemplate", cellTemplate);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class PropertySelectorAttribute
    {
        /// <summary>
        /// Holds a string property selector over ToolParts, stored as an expression so the grid can
        /// inspect which member it targets.
        /// </summary>
        public Expression<Func<ToolParts, string>> PropertyExpression;

        public PropertySelectorAttribute(Expression<Func<ToolParts, string>> propertyExpression) {
            PropertyExpression = propertyExpression;
        }
    }
}
