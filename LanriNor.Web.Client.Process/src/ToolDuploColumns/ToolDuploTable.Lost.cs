/*
 * Supplies the pieces the duplo table's columns are built from. Attribute writers add Property,
 * Title, InputType, ReadOnly and Value to a column or input. Other pieces are a cell template
 * showing the tool's T number, updaters for a place's default duplo number, and cell templates
 * that draw a place editor only on rows with a place. Writers chain by index: each takes the next
 * free sequence number, writes its attributes and returns the number after them, and titled
 * writers run their inner writer first. The third-dimension column combines these pieces into a
 * PropertyColumn.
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
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    // The duplo table's column writers, cell templates and constructors that the first commit
    // lost, written from the column types that use them and their sibling columns (the place
    // dimension editors, the tool number and duplo number columns).
    internal static partial class ColumnFragments
    {
        internal sealed partial class NullableIntColumnRenderer
        {
            public I18n i18n;

            public NullableIntColumnRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
        }

        internal sealed class DuploNrPropertyWriter
        {
            public Expression<Func<LocationPlaceDuplo, int?>> PropertyExpression;

            public DuploNrPropertyWriter(Expression<Func<LocationPlaceDuplo, int?>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Takes a single sequence number; the expression tells the column which value to
                // read from each row.
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        internal sealed class DuploNrTitledFragment
        {
            public AttrRenderFragment render;
            public string Title;

            public DuploNrTitledFragment(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The title goes at the number the inner writer returns. Example: called at 1
                // around a Property writer, Property lands at 1, Title at 2, and 3 is returned.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        internal sealed class DuploNrCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public DuploNrCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>The T number of the tool of the duplo in the place; blank without one.</summary>
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                FSharpOption<LanriNor.Client.Process.ToolDuplo.ToolDuplo> toolDuplo = ctx.Item.toolDuplo;
                // A row without a duplo gives null here, which is drawn as an empty span. The
                // number is printed with the invariant culture, so no locale formatting applies.
                int? t = toolDuplo != null ? toolDuplo.Value.toolNrNavigation.TNumber : null;
                return new RenderFragment(tb =>
                {
                    tb.OpenElement(0, "span");
                    tb.AddContent(1, t.HasValue ? t.Value.ToString(CultureInfo.InvariantCulture) : string.Empty);
                    tb.CloseElement();
                });
            }
        }

        internal sealed partial class DescriptionPropertyAttr
        {
            public Expression<Func<LocationPlaceDuplo, string>> Selector;

            public DescriptionPropertyAttr(Expression<Func<LocationPlaceDuplo, string>> selector)
            {
                Selector = selector;
            }
        }

        internal sealed class ExpressionPropertyWriter
        {
            public Expression<Func<LocationPlaceDuplo, int?>> PropertyExpression;

            public ExpressionPropertyWriter(Expression<Func<LocationPlaceDuplo, int?>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        internal sealed class TitleAttributeRenderer
        {
            public AttrRenderFragment render;
            public string Title;

            public TitleAttributeRenderer(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Same chaining as DuploNrTitledFragment: the inner writer runs first, then Title,
                // then one past it is returned.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        /// <summary>Number input, read-only without the right to edit places (as the dimension editors).</summary>
        internal sealed class DisabledAttributeRenderer
        {
            public bool IsReadOnly;

            public DisabledAttributeRenderer(bool isReadOnly)
            {
                IsReadOnly = isReadOnly;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Writes two attributes, the number input type and the read-only flag, so index+2
                // is returned.
                builder.AddAttribute(index, "InputType", InputType.Number);
                builder.AddAttribute(index + 1, "ReadOnly", IsReadOnly);
                return index + 2;
            }
        }

        internal sealed class NullableValueWithRenderWriter
        {
            public AttrRenderFragment render;
            public int? Value;

            public NullableValueWithRenderWriter(AttrRenderFragment render, int? value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Value follows the inner writer's attributes; a null Value is passed on as null.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", Value);
                return next + 1;
            }
        }

        /// <summary>The place record with its default duplo number replaced (a cleared box is 0).</summary>
        internal sealed class DefToolUpdater : OptimizedClosures.FSharpFunc<LocationPlaceCuo, int?, LocationPlaceCuo>
        {
            internal DefToolUpdater()
            {
            }

            public override LocationPlaceCuo Invoke(LocationPlaceCuo x, int? v)
            {
                // Every other field is copied from x, and only the last argument changes. Example:
                // a cleared box gives v null, stored as 0, while v 4 stores 4.
                return new LocationPlaceCuo(x.Id, x.LocationId, x.Dim1, x.Dim2, x.Dim3, x.Name, x.DefTool, v.HasValue ? v.Value : 0);
            }

            internal static readonly DefToolUpdater Instance = new DefToolUpdater();
        }

        internal sealed class DefDuploNrSetter : FSharpFunc<int?, Unit>
        {
            public Place place;

            internal DefDuploNrSetter(Place place)
            {
                this.place = place;
            }

            public override Unit Invoke(int? v)
            {
                // Mutates the given place object directly; unlike DefToolUpdater, a null stays
                // null here.
                place.DefDuploNr = v;
                return null;
            }
        }

        internal sealed class PlaceDuploValueChangeHandler : FSharpFunc<int?, Unit>
        {
            public IComponentHook hook;
            public LocationPlaceDuplo placeAndDuplo;
            public FSharpFunc<LocationPlaceCuo, FSharpFunc<int?, LocationPlaceCuo>> map;
            public FSharpFunc<int?, Unit> finish;

            internal PlaceDuploValueChangeHandler(IComponentHook hook, LocationPlaceDuplo placeAndDuplo, FSharpFunc<LocationPlaceCuo, FSharpFunc<int?, LocationPlaceCuo>> map, FSharpFunc<int?, Unit> finish)
            {
                this.hook = hook;
                this.placeAndDuplo = placeAndDuplo;
                this.map = map;
                this.finish = finish;
            }

            public override Unit Invoke(int? value)
            {
                // Hands the hook, the row, the record mapper, the finishing callback and the new
                // value to Hooks.fbj, and returns null as F# unit.
                Hooks.fbj(hook, placeAndDuplo, map, finish, value);
                return null;
            }
        }

        // The editable place cells: a row with a place gets its input, a bare location nothing.

        internal sealed partial class CellTemplateRenderer
        {
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                FSharpOption<Place> place = ctx.Item.place;
                NodeRenderFragment render = place != null
                    ? new NodeRenderFragment(new PlaceInputRenderer(hook, hasRightsForEditPlace, ctx, place.Value).Invoke)
                    : new NodeRenderFragment(NoOpRenderFragment.Invoke);
                // DefaultArg turns a None comp into null, which is then wrapped in Some, so the
                // renderer always receives Some, possibly of null.
                return new RenderFragment(new DefaultComponentRenderer(render, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class EditCellTemplate
        {
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                FSharpOption<Place> place = ctx.Item.place;
                NodeRenderFragment render = place != null
                    ? new NodeRenderFragment(new EditableInputBuilder(hook, hasRightsForEditPlace, ctx, place.Value).Invoke)
                    : new NodeRenderFragment(PassThroughRenderer2.Invoke);
                // Same shape as CellTemplateRenderer, with EditableInputBuilder as the place
                // editor and PassThroughRenderer2 for rows without a place.
                return new RenderFragment(new NodeRenderer(render, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class CellTemplateState
        {
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                FSharpOption<Place> place = ctx.Item.place;
                NodeRenderFragment render = place != null
                    ? new NodeRenderFragment(new Dim1EditorFragment(hook, hasRightsForEditPlace, ctx, place.Value).Invoke)
                    : new NodeRenderFragment(NoOpFragment.Invoke);
                // Same shape again, using Dim1EditorFragment for rows that have a place.
                return new RenderFragment(new OptionalComponentRenderer(render, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class ColumnRenderer
        {
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                FSharpOption<Place> place = ctx.Item.place;
                NodeRenderFragment render = place != null
                    ? new NodeRenderFragment(new Dim1EditorState(hook, hasRightsForEditPlace, ctx, place.Value).Invoke)
                    : new NodeRenderFragment(IdentityRenderer.Invoke);
                // Same shape, using Dim1EditorState, with IdentityRenderer for bare locations.
                return new RenderFragment(new NodeRenderer2(render, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class RenderState
        {
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                FSharpOption<Place> place = ctx.Item.place;
                NodeRenderFragment render = place != null
                    ? new NodeRenderFragment(new PlaceInputRenderer2(hook, hasRightsForEditPlace, ctx, place.Value).Invoke)
                    : new NodeRenderFragment(IdentityRenderer2.Invoke);
                // Same shape, using PlaceInputRenderer2; this template backs the third-dimension
                // column below.
                return new RenderFragment(new NodeRenderer22(render, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class PlaceDim3ColumnFragment
        {
            /// <summary>The third dimension of the row's place, editable as the first two.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Sequence: the column at index, Property at index+1, Title at index+2 and
                // CellTemplate at index+3; index+4 is returned.
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, int?>>(index);
                Expression<Func<LocationPlaceDuplo, int?>> property = x => x.PlaceOrDefault.Dim3;
                // The title is the translated PCS.frmPlaces.Dim3 key, written after the Property
                // attribute by the titled writer.
                var titled = new AttrRenderFragment(new TitledAttr(new AttrRenderFragment(new ColumnPropertyAttr(property).Invoke), i18n.tran("PCS.frmPlaces.Dim3", Array.Empty<object>())).Invoke);
                int next = titled.Invoke(comp, builder, index + 1);
                // The cell template gets this component as Some(comp), together with the hook and
                // the edit right, so each cell's editor is bound to the column's component.
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<LocationPlaceDuplo>>(new RenderState(hook, hasRightsForEditPlace, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
