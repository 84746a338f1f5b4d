/*
 * Writes MudBlazor PropertyColumn components for a grid of SitePartMinStockBrief rows straight
 * into a RenderTreeBuilder. Each column builder opens a column at the sequence number it is given
 * and passes a selector object that adds the "Property" expression at the next number. It then
 * adds a localized "Title", closes the column and returns the next free sequence number so calls
 * can be chained. The Active column instead gets a per-cell template: ActiveIndicatorCell builds a
 * RenderFragment from a bool indicator, and RenderAction adapts it to Blazor's single-argument
 * delegate.
 */
using System;


namespace App.Ordering
{
    internal static partial class ColumnFactory
    {
        internal sealed partial class DescriptionColumnBuilder
        {
            /// <summary>
            /// Renders the description column and returns the first sequence number after it, so
            /// the caller can pass that to the next column builder.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The generic arguments fix the row type and the value type, and the expression on
                // the next line must return exactly that value type (string here).
                builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>>(index);
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>> property = x => x.Part.Descript;
                global::Fun.Blazor.AttrRenderFragment render = new global::Fun.Blazor.AttrRenderFragment(new StringPropertyFragment(property).Invoke);
                // The title is looked up from its key on every Invoke, with no format arguments,
                // so it follows the localizer's current language each time the grid renders.
                string _title = Localizer.tran("WT.Part.txtDescript", Array.Empty<object>());
                // The fragment runs while the component is still open, so the attribute it adds
                // lands on this column and not on the parent.
                int renderFragment = render.Invoke(comp, builder, 1 + index);
                // Title takes the sequence number the fragment returned rather than a fixed
                // offset, so numbers stay distinct however many attributes the fragment wrote.
                builder.AddAttribute(renderFragment, "Title", (object)_title);
                int returnVal = renderFragment + 1;
                // Closing must come after every AddAttribute, because Blazor only accepts
                // attributes on a component that is still open.
                builder.CloseComponent();
                return returnVal;
            }

        }

        /// <summary>
        /// Holds one row-to-nullable-double expression so that it can be bound later as a fragment
        /// that sets a column's "Property" parameter.
        /// </summary>
        [Serializable]
        internal sealed class DmcSelector
        {
            /// <summary>
            /// Hidden from debugger variable views; this has no effect on rendering.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> Selector;

            public DmcSelector(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> x)
                : base()
            {
                this.Selector = x;
            }

            /// <summary>
            /// Always writes exactly one attribute, so for index 11 it writes at 11 and returns 12.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)this.Selector);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the column bound to Part.Dmc, titled through the localizer given to the
        /// constructor.
        /// </summary>
        [Serializable]
        internal sealed class DmcColumnBuilder
        {
            public global::Fun.Blazor.I18n.I18n Localizer;

            /// <summary>
            /// The localizer is stored as given and only used later, when Invoke asks it for the
            /// title.
            /// </summary>
            public DmcColumnBuilder(global::Fun.Blazor.I18n.I18n i18n)
                : base()
            {
                this.Localizer = i18n;
            }

            /// <summary>
            /// Traced for index 10: the column opens at 10, DmcSelector writes Property at 11 and
            /// returns 12, Title goes at 12, and 13 is returned. Each such column therefore uses
            /// three sequence numbers.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>>(index);
                // The nullable double matches the PropertyColumn's second type argument; a
                // non-nullable selector would not fit the DmcSelector field.
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> property = x => x.Part.Dmc;
                global::Fun.Blazor.AttrRenderFragment render = new global::Fun.Blazor.AttrRenderFragment(new DmcSelector(property).Invoke);
                string _title = Localizer.tran("WT.PartSearchClass.cmtDMC", Array.Empty<object>());
                int renderFragment = render.Invoke(comp, builder, 1 + index);
                builder.AddAttribute(renderFragment, "Title", (object)_title);
                int returnVal = renderFragment + 1;
                builder.CloseComponent();
                return returnVal;
            }
        }

        /// <summary>
        /// Same shape as DmcSelector, with its own type for the LColl column; it adds the stored
        /// expression as "Property" and nothing else.
        /// </summary>
        [Serializable]
        internal sealed class LCollSelector
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> Selector;

            public LCollSelector(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> x)
                : base()
            {
                this.Selector = x;
            }

            /// <summary>
            /// Writes one attribute at index and returns index + 1.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)this.Selector);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the LColl column, whose values come from Part.Clength.
        /// </summary>
        [Serializable]
        internal sealed class LCollColumnBuilder
        {
            public global::Fun.Blazor.I18n.I18n Localizer;

            public LCollColumnBuilder(global::Fun.Blazor.I18n.I18n i18n)
                : base()
            {
                this.Localizer = i18n;
            }

            /// <summary>
            /// Uses the same three-slot sequence as the Dmc column: open at index, Property at
            /// index + 1, Title at index + 2, and it returns index + 3.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>>(index);
                // Takes Part.Clength as it stands, null included, and leaves it to the column to
                // show a null value.
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> property = x => x.Part.Clength;
                global::Fun.Blazor.AttrRenderFragment render = new global::Fun.Blazor.AttrRenderFragment(new LCollSelector(property).Invoke);
                string _title = Localizer.tran("WT.PartSearchClass.cmtLColl", Array.Empty<object>());
                int renderFragment = render.Invoke(comp, builder, 1 + index);
                builder.AddAttribute(renderFragment, "Title", (object)_title);
                int returnVal = renderFragment + 1;
                builder.CloseComponent();
                return returnVal;
            }
        }

        /// <summary>
        /// Same shape as DmcSelector, holding the selector for the Length column.
        /// </summary>
        [Serializable]
        internal sealed class LengthSelector
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> Selector;

            public LengthSelector(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> x)
                : base()
            {
                this.Selector = x;
            }

            /// <summary>
            /// Adds the stored expression as "Property" and moves the sequence on by one.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)this.Selector);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the column bound to Part.Length with a localized title.
        /// </summary>
        [Serializable]
        internal sealed class LengthColumnBuilder
        {
            public global::Fun.Blazor.I18n.I18n Localizer;

            public LengthColumnBuilder(global::Fun.Blazor.I18n.I18n i18n)
                : base()
            {
                this.Localizer = i18n;
            }

            /// <summary>
            /// The order open, Property, Title, close matches the other builders; whoever calls it
            /// relies on the returned value being index + 3.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>>(index);
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<double>>> property = x => x.Part.Length;
                global::Fun.Blazor.AttrRenderFragment render = new global::Fun.Blazor.AttrRenderFragment(new LengthSelector(property).Invoke);
                string _title = Localizer.tran("WT.PartSearchClass.cmtLength", Array.Empty<object>());
                int renderFragment = render.Invoke(comp, builder, 1 + index);
                builder.AddAttribute(renderFragment, "Title", (object)_title);
                int returnVal = renderFragment + 1;
                builder.CloseComponent();
                return returnVal;
            }
        }

        /// <summary>
        /// Holds a row-to-nullable-bool expression and adds it as "Property", in the same way as
        /// the double-valued selectors.
        /// </summary>
        [Serializable]
        internal sealed class ActiveSelector
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<bool>>> Selector;

            public ActiveSelector(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, global::System.Nullable<bool>>> x)
                : base()
            {
                this.Selector = x;
            }

            /// <summary>
            /// Writes one attribute at index and returns index + 1.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)this.Selector);
                return index + 1;
            }
        }

        /// <summary>
        /// Pairs any attribute fragment with a fixed title, the same pattern the column builders
        /// follow inline after opening their component.
        /// </summary>
        [Serializable]
        internal sealed class TitledFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Title;

            public TitledFragment(global::Fun.Blazor.AttrRenderFragment render, string x)
                : base()
            {
                this.render = render;
                this.Title = x;
            }

            /// <summary>
            /// Runs the wrapped fragment first and writes Title at whatever number it returns. For
            /// example, a fragment started at 5 that writes one attribute returns 6, Title goes at
            /// 6, and 7 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int renderFragment = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(renderFragment, "Title", (object)this.Title);
                return renderFragment + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment, which takes a component, a builder and a start index, to
        /// Blazor's RenderFragment, which takes only the builder.
        /// </summary>
        [Serializable]
        internal sealed class RenderAction
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public RenderAction(global::Fun.Blazor.NodeRenderFragment render, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
                : base()
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg yields the wrapped component when the option is Some and null
                // otherwise. The fragment always starts at sequence 0 and its returned next index
                // is discarded.
                int invoke = this.render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
            }
        }

        /// <summary>
        /// Cell template for the Active column that shows a bool indicator for each row.
        /// </summary>
        [Serializable]
        internal sealed class ActiveIndicatorCell
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ActiveIndicatorCell(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
                : base()
            {
                this.comp = comp;
            }

            /// <summary>
            /// Called once per cell, and it returns a fresh RenderFragment for that row.
            /// </summary>
            internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief> x)
            {
                // Reads partBrief.Uactiv, not Part. GetValueOrDefault turns a null value into
                // false, so rows with no value show the indicator for false.
                global::Fun.Blazor.NodeRenderFragment boolIndicator = global::LanriNor.Client.Share.BasicControls.boolIndicator(x.Item.partBrief.Uactiv.GetValueOrDefault());
                // Unwrapping and then rewrapping as Some means that a None comp becomes
                // Some(null). RenderAction's DefaultArg then yields null for it, so both cases
                // render the same way.
                global::Microsoft.AspNetCore.Components.IComponent defaultArg = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null);
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> some = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(defaultArg);
                // Binding RenderAction.Invoke as the delegate puts the indicator and the component
                // into the fragment, which Blazor runs later when it draws the cell.
                return new global::Microsoft.AspNetCore.Components.RenderFragment(new RenderAction(boolIndicator, some).Invoke);
            }
        }

        [Serializable]
        internal sealed partial class ActivColumnBuilder
        {
            /// <summary>
            /// Localizer used to resolve this column's title text.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n Localizer;

            public ActivColumnBuilder(global::Fun.Blazor.I18n.I18n i18n)
                : base()
            {
                this.Localizer = i18n;
            }
        }
    }
}
