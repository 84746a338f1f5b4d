/*
 * Builds MudBlazor data-grid columns for `LocationPlaceDuplo` rows that show nullable float values
 * reached through `ToolDuploOrDefault.toolNrNavigation`. Each column entry opens a
 * `PropertyColumn`, runs a chain of Fun.Blazor attribute fragments that add `Property` and a
 * localized `Title`, then adds a `CellTemplate`. Every fragment takes a sequence number and
 * returns the next free one, so the numbers passed along the chain must stay in step. The cell
 * templates turn the value into invariant-culture text and render it through a small content
 * fragment whose builder starts again at sequence 0.
 */
using System;
using System.Globalization;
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
        internal sealed partial class LocalizerHolder
        {
            /// <summary>
            /// Opens a `PropertyColumn` for `CmainArc` at `index` and starts the attribute chain at
            /// `index + 1`. `CellTemplate` goes at whatever number the title chain returns, and the
            /// method returns one past that. This lets a caller place the next column directly
            /// after this one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, float?>>(index);
                // Passed to the column as an expression tree, not a compiled delegate, because the
                // `Property` attribute is typed as an `Expression`.
                Expression<Func<LocationPlaceDuplo, float?>> property = x => x.ToolDuploOrDefault.toolNrNavigation.CmainArc;
                var propertyFragment = new AttrRenderFragment(new CRadiusPropertyFragment(property).Invoke);
                // The header text is looked up by key on every call. The empty argument array
                // means the localized string gets no format arguments.
                string title = Localizer.tran("WT.Tool.cmtCMainArc", Array.Empty<object>());
                var titledFragment = new AttrRenderFragment(new CRadiusTitleFragment(propertyFragment, title).Invoke);
                int next = titledFragment.Invoke(comp, builder, index + 1);
                // The rendering component is wrapped as `Some` so the cell factory can hand it to
                // the fragments it builds.
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new CmainArcCellFactory(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the stored expression as the `Property` attribute and uses exactly one sequence
        /// slot, so it returns `index + 1`.
        /// </summary>
        internal sealed class PropertyExpression
        {
            public Expression<Func<LocationPlaceDuplo, float?>> Expression;

            public PropertyExpression(Expression<Func<LocationPlaceDuplo, float?>> expression)
            {
                this.Expression = expression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the inner fragment first, then adds `Title` at the number that fragment returns.
        /// For example, with `PropertyExpression` at 1, `Property` takes 1, `Title` takes 2, and
        /// the method returns 3.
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
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes one content node at `index` and returns `index + 1`.
        /// </summary>
        internal sealed class ContentFragment2
        {
            public object Content;

            public ContentFragment2(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a `NodeRenderFragment` to a plain `RenderFragment` for a cell. The cell has its
        /// own builder, so sequence numbering starts at 0 there.
        /// </summary>
        internal sealed class CellRenderFragment
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public CellRenderFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // `DefaultArg` returns the wrapped component, or null when the option is `None`.
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Builds a cell fragment for each row from that row's `CArc` value. It is handed to the
        /// grid as `RenderFragment&lt;CellContext&lt;...&gt;&gt;`, so it is called once per
        /// rendered cell.
        /// </summary>
        internal sealed class CArcCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public CArcCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                float? value = ctx.Item.ToolDuploOrDefault.toolNrNavigation.CArc;
                // Boxing is what makes the pattern test work. A `float?` with a value boxes to a
                // `float`, which is `IFormattable`, so 2.5 becomes "2.5" even under a culture that
                // uses a decimal comma. A null value boxes to null, fails the test, and the
                // fallback `ToString` of an empty nullable gives "".
                object boxed = value;
                string text = boxed is IFormattable formattable
                    ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                    : value.ToString() ?? "";
                var content = new NodeRenderFragment(new ContentFragment2(text).Invoke);
                // Unwraps the option (`None` becomes null) and then wraps it again as `Some` for
                // the cell fragment.
                IComponent owner = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new CellRenderFragment(content, FSharpOption<IComponent>.Some(owner)).Invoke);
            }
        }

        /// <summary>
        /// The `CArc` column, with the same layout as the `CmainArc` one. Starting at 10: the
        /// column opens at 10, `Property` takes 11, `Title` takes 12, `CellTemplate` takes 13, and
        /// the method returns 14.
        /// </summary>
        internal sealed class CArcColumn
        {
            public Fun.Blazor.I18n.I18n Localizer;

            public CArcColumn(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, float?>>(index);
                Expression<Func<LocationPlaceDuplo, float?>> property = x => x.ToolDuploOrDefault.toolNrNavigation.CArc;
                // The property fragment must come first in the chain so that `Title` gets the
                // number right after `Property`.
                var propertyFragment = new AttrRenderFragment(new PropertyExpression(property).Invoke);
                string title = Localizer.tran("WT.Tool.cmtCArc", Array.Empty<object>());
                var titledFragment = new AttrRenderFragment(new TitledColumnFragment(propertyFragment, title).Invoke);
                int next = titledFragment.Invoke(comp, builder, index + 1);
                // The template captures this render's component, so the cells built later render
                // against it.
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new CArcCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Adds its expression as `Property` in one slot, exactly as `PropertyExpression` does.
        /// </summary>
        internal sealed class CArcExpression
        {
            public Expression<Func<LocationPlaceDuplo, float?>> Expression;

            public CArcExpression(Expression<Func<LocationPlaceDuplo, float?>> expression)
            {
                this.Expression = expression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Delegates to the inner fragment and then adds `Title` at the returned number, using one
        /// extra slot.
        /// </summary>
        internal sealed class CArcTitledFragment
        {
            public AttrRenderFragment render;
            public string Title;

            public CArcTitledFragment(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Single content node at `index`. It returns `index + 1`.
        /// </summary>
        internal sealed class PlainContentFragment
        {
            public object Content;

            public PlainContentFragment(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs a node fragment from sequence 0 on the cell's own builder, passing the unwrapped
        /// component or null.
        /// </summary>
        internal sealed class PCellRenderFragment
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public PCellRenderFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Cell template for the `P` value. It uses the same invariant-culture formatting as the
        /// `CArc` template, so a null `P` shows as an empty cell.
        /// </summary>
        internal sealed class PCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public PCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                // Read fresh from the row on every cell render, so the text always follows the
                // current item.
                float? value = ctx.Item.ToolDuploOrDefault.toolNrNavigation.P;
                object boxed = value;
                string text = boxed is IFormattable formattable
                    ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                    : value.ToString() ?? "";
                var content = new NodeRenderFragment(new PlainContentFragment(text).Invoke);
                IComponent owner = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new PCellRenderFragment(content, FSharpOption<IComponent>.Some(owner)).Invoke);
            }
        }

        internal sealed partial class LocalizerHolder2
        {
            /// <summary>
            /// The localizer is kept for header lookups through `tran` by key.
            /// </summary>
            public Fun.Blazor.I18n.I18n Localizer;

            public LocalizerHolder2(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }
        }
    }
}
