/*
 * Defines the pieces that make read-only MudBlazor grid columns for rows of LocationPlaceDuplo, in
 * Fun.Blazor's attribute-fragment style. A column builder opens a PropertyColumn component and
 * runs a title writer. The title writer first runs the property writer, which adds the Property
 * expression, and then adds the translated Title. The builder then attaches a cell factory as
 * CellTemplate, and the factory makes a cell writer for each row. Each fragment takes the next
 * free sequence number and returns the number after the last one it used, so the steps must run in
 * this order. The cell writers render the number as invariant-culture text in a span, or an empty
 * span when the value is absent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Blazor.I18n.Translations;
using Fun.Blazor.Providers;
using Fun.Blazor.Web;
using Microsoft.FSharp.Core;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns {
internal static partial class ColumnFragments2 {

    /// <summary>
    /// Adds the column's Property attribute, which carries the expression the grid uses to read the
    /// tool number from a row.
    /// </summary>
    internal sealed class ToolNrPropertyWriter {
        public Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;

        public ToolNrPropertyWriter(Expression<Func<LocationPlaceDuplo, int>> propertyExpression) {
            PropertyExpression = propertyExpression;
        }

        /// <summary>
        /// Uses exactly one sequence number, so it returns index + 1 for the next attribute writer.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Property", PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute fragment so that its attributes come first, and then adds Title at
    /// the next free sequence number.
    /// </summary>
    internal sealed class ToolNrTitleWriter {
        public AttrRenderFragment render;
        public string Title;

        public ToolNrTitleWriter(AttrRenderFragment render, string title) {
            this.render = render;
            Title = title;
        }

        /// <summary>
        /// The wrapped fragment's return value becomes the Title's sequence number, which keeps
        /// sequence numbers rising with no gaps across the chain.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders one grid cell for the tool number column, reading the row captured from the cell
    /// context.
    /// </summary>
    internal sealed class ToolNrCellWriter {
        public CellContext<LocationPlaceDuplo> Context;
        public FSharpOption<IComponent> comp;

        public ToolNrCellWriter(CellContext<LocationPlaceDuplo> context, FSharpOption<IComponent> comp) {
            Context = context;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            tb.OpenElement(0, "span");
            FSharpOption<ToolDuplo> toolDuplo = Context.Item.toolDuplo;
            // An F# None option is null at run time, so a row without a duplicate gets empty text
            // rather than the 0 that the column's property expression would give.
            string text = toolDuplo != null
                ? toolDuplo.Value.toolNrNavigation.ToolNumber.ToString(CultureInfo.InvariantCulture)
                : string.Empty;
            tb.AddContent(1, text);
            tb.CloseElement();
        }
    }

    /// <summary>
    /// Holds the parent component so that it can make a fresh cell writer for each row's
    /// CellContext.
    /// </summary>
    internal sealed class ToolNrCellFactory {
        public FSharpOption<IComponent> comp;

        public ToolNrCellFactory(FSharpOption<IComponent> comp) {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> context) {
            // Unwraps the captured component, using null when it is None, and wraps the result in
            // Some again for the cell writer.
            FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null));
            return new RenderFragment(new ToolNrCellWriter(context, component).Invoke);
        }
    }

    internal sealed class ToolNrColumnBuilder {
        public I18n Translator;

        public ToolNrColumnBuilder(I18n translator) {
            Translator = translator;
        }

        /// <summary>
        /// Example with index 5: the component opens at 5, Property takes 6, Title takes 7 and
        /// CellTemplate takes 8, and the method returns 9 for the caller's next frame.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, int>>(index);
            // The expression reads the duplicate through ToolDuploOrDefault (F#'s ToolDuplo'), so
            // a place without a duplicate reads 0; the cell template shows it blank.
            Expression<Func<LocationPlaceDuplo, int>> property = x => x.ToolDuploOrDefault.toolNrNavigation.ToolNumber;
            AttrRenderFragment propertyFragment = new AttrRenderFragment(new ToolNrPropertyWriter(property).Invoke);
            // Looks up the header text through the injected translator on each render of this
            // fragment.
            string title = Translator.tran("Domain.Duplicate.ToolNr", Array.Empty<object>());
            AttrRenderFragment titleFragment = new AttrRenderFragment(new ToolNrTitleWriter(propertyFragment, title).Invoke);
            // Starts at index + 1 because index itself belongs to the OpenComponent frame.
            int next = titleFragment.Invoke(comp, builder, index + 1);
            // Replaces the grid's default rendering of the property value, so a missing duplicate
            // shows blank instead of 0.
            builder.AddAttribute(next, "CellTemplate",
                new RenderFragment<CellContext<LocationPlaceDuplo>>(new ToolNrCellFactory(FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Works like the tool number set, but these writers target the duplicate number field.
    /// </summary>
    internal sealed class DuploNrPropertyWriter {
        public Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;

        public DuploNrPropertyWriter(Expression<Func<LocationPlaceDuplo, int>> propertyExpression) {
            PropertyExpression = propertyExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Property", PropertyExpression);
            return index + 1;
        }
    }

    internal sealed class DuploNrTitleWriter {
        public AttrRenderFragment render;
        public string Title;

        public DuploNrTitleWriter(AttrRenderFragment render, string title) {
            this.render = render;
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
        }
    }

    internal sealed class DuploNrCellWriter {
        public CellContext<LocationPlaceDuplo> Context;
        public FSharpOption<IComponent> comp;

        public DuploNrCellWriter(CellContext<LocationPlaceDuplo> context, FSharpOption<IComponent> comp) {
            Context = context;
            this.comp = comp;
        }

        /// <summary>
        /// Opens the span at sequence 0 with its content at 1, which are numbers local to this cell
        /// fragment and separate from the column builder's.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb) {
            tb.OpenElement(0, "span");
            FSharpOption<ToolDuplo> toolDuplo = Context.Item.toolDuplo;
            // When the row has no duplicate, the cell shows an empty span.
            string text = toolDuplo != null
                ? toolDuplo.Value.duploNr.ToString(CultureInfo.InvariantCulture)
                : string.Empty;
            tb.AddContent(1, text);
            tb.CloseElement();
        }
    }

    internal sealed class DuploNrCellFactory {
        public FSharpOption<IComponent> comp;

        public DuploNrCellFactory(FSharpOption<IComponent> comp) {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> context) {
            FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null));
            return new RenderFragment(new DuploNrCellWriter(context, component).Invoke);
        }
    }

    internal sealed class DuploNrColumnBuilder {
        public I18n Translator;

        public DuploNrColumnBuilder(I18n translator) {
            Translator = translator;
        }

        /// <summary>
        /// The numbering matches the tool number builder: the component opens at index, the
        /// attributes run from index + 1, and the method returns one past CellTemplate.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, int>>(index);
            // Same as the tool number column: the expression reads ToolDuploOrDefault.
            Expression<Func<LocationPlaceDuplo, int>> property = x => x.ToolDuploOrDefault.duploNr;
            AttrRenderFragment propertyFragment = new AttrRenderFragment(new DuploNrPropertyWriter(property).Invoke);
            string title = Translator.tran("Domain.Duplicate.DuploNr", Array.Empty<object>());
            AttrRenderFragment titleFragment = new AttrRenderFragment(new DuploNrTitleWriter(propertyFragment, title).Invoke);
            int next = titleFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate",
                new RenderFragment<CellContext<LocationPlaceDuplo>>(new DuploNrCellFactory(FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Takes a nullable int expression, for a column whose value can be absent on the row's place.
    /// </summary>
    internal sealed class PlaceToolNrPropertyWriter {
        public Expression<Func<LocationPlaceDuplo, int?>> PropertyExpression;

        public PlaceToolNrPropertyWriter(Expression<Func<LocationPlaceDuplo, int?>> propertyExpression) {
            PropertyExpression = propertyExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Property", PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Uses the same chaining as the other title writers: the wrapped fragment runs first, and then
    /// Title goes at the sequence number it returns.
    /// </summary>
    internal sealed class PlaceToolNrTitleWriter {
        public AttrRenderFragment render;
        public string Title;

        public PlaceToolNrTitleWriter(AttrRenderFragment render, string title) {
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
    /// Renders the default tool value of the row's place, not of its duplicate.
    /// </summary>
    internal sealed class PlaceToolNrCellWriter {
        public CellContext<LocationPlaceDuplo> Context;
        public FSharpOption<IComponent> comp;

        public PlaceToolNrCellWriter(CellContext<LocationPlaceDuplo> context, FSharpOption<IComponent> comp) {
            Context = context;
            this.comp = comp;
        }

        /// <summary>
        /// The text stays empty unless a place exists and its default tool value passes the check
        /// below.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb) {
            tb.OpenElement(0, "span");
            FSharpOption<Place> place = Context.Item.place;
            string text = string.Empty;
            if (place != null) {
                Place value = place.Value;
                // Only a positive value is shown: a null value or 0 gives an empty cell, and 12
                // gives "12".
                if (value.defToolValue.HasValue && value.defToolValue.Value > 0) {
                    text = value.defToolValue.Value.ToString(CultureInfo.InvariantCulture);
                }
            }
            tb.AddContent(1, text);
            tb.CloseElement();
        }
    }
}}
