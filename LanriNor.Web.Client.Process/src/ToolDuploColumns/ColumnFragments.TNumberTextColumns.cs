/*
 * Builds MudBlazor PropertyColumn components for a grid of LocationPlaceDuplo rows: a numeric
 * column, a unique-text column and a remark column. Each column renderer opens a component at the
 * given sequence number and chains small attribute writers. Each writer adds its attribute at the
 * sequence it receives and returns the next free one. The renderer then adds a CellTemplate at the
 * returned sequence, closes the component and returns one past it. The Property expression feeds
 * the column's sorting and filtering, while the cell template factories build per-row fragments
 * that render the shown text in a span.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed partial class NullableIntColumnRenderer
        {
            /// <summary>
            /// The component is opened at index and the attribute chain starts at index + 1. The
            /// caller gets back the sequence one past the CellTemplate attribute, so it can
            /// continue numbering from there.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, int?>>(index);
                // The column reads the tool's T number but substitutes 0 when it is null, so a missing
                // amount sorts and filters as zero rather than as empty.
                Expression<Func<LocationPlaceDuplo, int?>> property = x => x.ToolDuploOrDefault.toolNrNavigation.TNumber ?? 0;
                // Each AttrRenderFragment wraps an Invoke that writes attributes from a starting
                // sequence and returns the next unused sequence.
                var propertyFragment = new AttrRenderFragment(new DuploNrPropertyWriter(property).Invoke);
                string title = i18n.tran("PCS.FindToolDuplo.colT", Array.Empty<object>());
                var titleFragment = new AttrRenderFragment(new DuploNrTitledFragment(propertyFragment, title).Invoke);
                // The title fragment runs the wrapped property fragment before adding its own
                // attribute, so next already counts both.
                int next = titleFragment.Invoke(comp, builder, index + 1);
                // The owning component is wrapped in an F# option because the cell template
                // factories take it in that form.
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<LocationPlaceDuplo>>(new DuploNrCellTemplate(owner).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class PropertyBindingWriter
        {
            /// <summary>
            /// PropertyColumn takes its Property parameter as an expression tree, so the lambda is
            /// stored as an Expression rather than a compiled Func.
            /// </summary>
            public Expression<Func<LocationPlaceDuplo, string>> PropertyExpression;

            public PropertyBindingWriter(Expression<Func<LocationPlaceDuplo, string>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            /// <summary>
            /// Exactly one attribute is written, so the result is always index + 1; called at 11,
            /// it writes Property at 11 and returns 12.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        internal sealed class TitledColumnRenderer
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledColumnRenderer(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            /// <summary>
            /// The wrapped fragment runs first, so Title lands right after whatever it wrote. If
            /// render writes at 11 and returns 12, Title goes at 12 and 13 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        internal sealed class DztCellTemplate
        {
            public CellContext<LocationPlaceDuplo> Cell;
            public FSharpOption<IComponent> comp;

            public DztCellTemplate(CellContext<LocationPlaceDuplo> cell, FSharpOption<IComponent> comp)
            {
                Cell = cell;
                this.comp = comp;
            }

            /// <summary>
            /// The span and its text use sequence numbers 0 and 1, which are local to this
            /// fragment's own frame range, not the column's.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.OpenElement(0, "span");
                // toolDuplo is an F# option, where null stands for None, so a row without one
                // renders an empty span.
                var toolDuplo = Cell.Item.toolDuplo;
                string text = string.Empty;
                if (toolDuplo != null)
                {
                    // A present option with null uniqueText also renders as empty text.
                    text = toolDuplo.Value.uniqueText ?? "";
                }
                tb.AddContent(1, text);
                tb.CloseElement();
            }
        }

        internal sealed class DztCellTemplateFactory
        {
            public FSharpOption<IComponent> comp;

            public DztCellTemplateFactory(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// This runs once per cell, wrapping that row's context in a fresh template.
            /// </summary>
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> cell)
            {
                // A null option (None) becomes a null owner, which is then wrapped in Some.
                IComponent owner = comp != null ? comp.Value : null;
                return new RenderFragment(new DztCellTemplate(cell, FSharpOption<IComponent>.Some(owner)).Invoke);
            }
        }

        internal sealed class UniqueTextColumnRenderer
        {
            public Fun.Blazor.I18n.I18n i18n;

            public UniqueTextColumnRenderer(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
                // The expression yields the same text the cell template shows, with an empty
                // string when the option or its text is missing, so sorting and filtering match
                // what is displayed.
                Expression<Func<LocationPlaceDuplo, string>> property = x => x.toolDuplo != null ? (x.toolDuplo.Value.uniqueText ?? "") : "";
                var propertyFragment = new AttrRenderFragment(new PropertyBindingWriter(property).Invoke);
                string title = i18n.tran("PCS.frmToolDuplos.lblUniqueText", Array.Empty<object>());
                var titleFragment = new AttrRenderFragment(new TitledColumnRenderer(propertyFragment, title).Invoke);
                // With index 10, the component opens at 10, Property is written at 11 and Title at
                // 12. The call returns 13, CellTemplate goes at 13 and this method returns 14.
                int next = titleFragment.Invoke(comp, builder, index + 1);
                var owner = FSharpOption<IComponent>.Some(comp);
                // CellTemplate replaces the column's default cell rendering with the span built by
                // DztCellTemplate for each row.
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<LocationPlaceDuplo>>(new DztCellTemplateFactory(owner).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class ColumnPropertyBindingWriter
        {
            public Expression<Func<LocationPlaceDuplo, string>> PropertyExpression;

            public ColumnPropertyBindingWriter(Expression<Func<LocationPlaceDuplo, string>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            /// <summary>
            /// Like PropertyBindingWriter, this writes one Property attribute and returns index +
            /// 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        internal sealed class RemarkTitleWriter
        {
            public AttrRenderFragment render;
            public string Title;

            public RemarkTitleWriter(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            /// <summary>
            /// Property is written by render first, then Title at the returned sequence, which is
            /// incremented once more.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        internal sealed class SecondaryCellTemplate
        {
            public CellContext<LocationPlaceDuplo> Cell;
            public FSharpOption<IComponent> comp;

            public SecondaryCellTemplate(CellContext<LocationPlaceDuplo> cell, FSharpOption<IComponent> comp)
            {
                Cell = cell;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.OpenElement(0, "span");
                var toolDuplo = Cell.Item.toolDuplo;
                string text = string.Empty;
                if (toolDuplo != null)
                {
                    // A null remark renders as empty text, as does a row whose option is None.
                    text = toolDuplo.Value.how ?? "";
                }
                tb.AddContent(1, text);
                tb.CloseElement();
            }
        }

        internal sealed class SecondaryCellTemplateFactory
        {
            public FSharpOption<IComponent> comp;

            public SecondaryCellTemplateFactory(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// A new SecondaryCellTemplate is built for each cell context the grid passes in.
            /// </summary>
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> cell)
            {
                IComponent owner = comp != null ? comp.Value : null;
                return new RenderFragment(new SecondaryCellTemplate(cell, FSharpOption<IComponent>.Some(owner)).Invoke);
            }
        }

        internal sealed class RemarkColumnRenderer
        {
            public Fun.Blazor.I18n.I18n i18n;

            public RemarkColumnRenderer(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
                // This uses the same null handling as the remark cell template, so an empty remark
                // sorts and filters as an empty string.
                Expression<Func<LocationPlaceDuplo, string>> property = x => x.toolDuplo != null ? (x.toolDuplo.Value.how ?? "") : "";
                var propertyFragment = new AttrRenderFragment(new ColumnPropertyBindingWriter(property).Invoke);
                string title = i18n.tran("Widgets.DuplicatesManager.Remark", Array.Empty<object>());
                var titleFragment = new AttrRenderFragment(new RemarkTitleWriter(propertyFragment, title).Invoke);
                // Numbering follows the same pattern as the unique-text column: Property at index
                // + 1, Title at index + 2, and next is index + 3.
                int next = titleFragment.Invoke(comp, builder, index + 1);
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<LocationPlaceDuplo>>(new SecondaryCellTemplateFactory(owner).Invoke));
                builder.CloseComponent();
                // Returning next + 1 accounts for the CellTemplate attribute written at next.
                return next + 1;
            }
        }
    }
}
