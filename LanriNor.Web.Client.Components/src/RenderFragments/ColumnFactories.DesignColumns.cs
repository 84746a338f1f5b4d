/*
 * Builds MudBlazor PropertyColumn components for a grid of ToolLists rows by writing frames into a
 * RenderTreeBuilder. DescriptionColumn, DesignColumn and SortColumn each open a PropertyColumn,
 * chain attribute fragments that take a sequence number and return the next one, add a
 * CellTemplate, then close the component and return the sequence after their last attribute. Each
 * call rebuilds the column's selector from a serialized F# quotation and converts it to a LINQ
 * lambda. The Design and Sort sets mirror each other class for class: the cell template reads one
 * string from the row's toolNrNavigation and renders it as content, with the owning component
 * passed through an option.
 */
using System;
using System.Linq;

namespace RenderFragments;

internal static partial class ColumnFactories
{
    internal sealed partial class DescriptionColumn
    {
        /// <summary>
        /// Returns the sequence number just past the CellTemplate attribute, so a caller can chain
        /// further frames after this column without reusing a sequence number.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // The component frame takes sequence index, and its attributes start at index + 1.
            // Attributes must follow OpenComponent directly, before CloseComponent.
            builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Components.ToolList.ToolLists, string>>(index);

            // The innermost link of the attribute chain is built with a false flag, so it is
            // written before the property and title attributes.
            var hideable = new Fun.Blazor.AttrRenderFragment(new HideableAttributeFragment(new bool?(false)).Invoke);

            // The F# quotation is deserialized against the listed types and cast to a typed
            // function. It is then turned into an Expression<Func<ToolLists,string>>, which is the
            // form the column's Property attribute accepts. This work is repeated on every render.
            System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>> property =
                Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>>(
                    Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<LanriNor.Client.Components.ToolList.ToolLists, string>>(
                        Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(
                            typeof(ColumnFactories),
                            new Type[] { typeof(LanriNor.Client.Components.ToolList.ToolLists), typeof(LanriNor.Share.Tool.ToolBrief), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) },
                            Array.Empty<Type>(),
                            Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(),
                            new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 8, 68, 101, 115, 99, 114, 105, 112, 116, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 41, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 129, 41, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 82, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })));

            // The property fragment wraps the hideable fragment, so invoking it writes the
            // hideable attribute first and then the selector.
            var withProperty = new Fun.Blazor.AttrRenderFragment(new PropertyAttributeFragment(hideable, property).Invoke);
            // The title is looked up through the translator on each call, so it reflects whatever
            // the translator returns at render time.
            string title = Translator.tran("WT.Tool.cmtDescript", Array.Empty<object>());
            var withTitle = new Fun.Blazor.AttrRenderFragment(new TitleStringAttributeFragment(withProperty, title).Invoke);

            // Running the outermost fragment writes the whole chain in order. It returns the first
            // free sequence, which the CellTemplate then uses.
            int next = withTitle.Invoke(comp, builder, index + 1);
            var owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The owning component is wrapped in Some so that each cell's fragment can hand it to
            // the content it renders.
            builder.AddAttribute(next, "CellTemplate", (object)new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<LanriNor.Client.Components.ToolList.ToolLists>>(new ComponentHolder(owner).Invoke));
            // Computed before CloseComponent because the close frame takes no sequence number; the
            // next free number is still next + 1.
            int result = next + 1;
            // Must pair with the OpenComponent above; a missing close would leave the builder's
            // frame stack unbalanced for later siblings.
            builder.CloseComponent();
            return result;
        }
    }

    /// <summary>
    /// The innermost attribute link for the Design column. It writes only the selector and consumes
    /// one sequence number.
    /// </summary>
    internal sealed class DesignPropertyFragment
    {
        /// <summary>
        /// Hidden from debugger variable views. It holds the lambda that PropertyColumn uses to
        /// read and sort the column value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>> Selector;

        public DesignPropertyFragment(System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>> selector)
        {
            this.Selector = selector;
        }

        /// <summary>
        /// Writes Property at index and returns index + 1. For example, with index 6 the attribute
        /// lands on 6 and the result is 7.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)this.Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps a previous attribute fragment and appends a Title after it, so the order of attributes
    /// follows the nesting order.
    /// </summary>
    internal sealed class DesignTitleFragment
    {
        /// <summary>
        /// The inner fragment, run first; its returned sequence decides where Title goes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;
        /// <summary>
        /// The translated column header text.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Title;

        public DesignTitleFragment(Fun.Blazor.AttrRenderFragment render, string title)
        {
            this.render = render;
            this.Title = title;
        }

        /// <summary>
        /// With the property fragment as render and index 6, Property lands on 6 and Title on 7,
        /// and the method returns 8.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int next = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)this.Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Holds one value to be written as a content frame inside a cell; it does not use the
    /// component it is given.
    /// </summary>
    internal sealed class DesignContentFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;

        public DesignContentFragment(object content)
        {
            this.Content = content;
        }

        /// <summary>
        /// Writes a single content frame at the given sequence and returns the next one. Inside a
        /// cell this starts from 0.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent _arg7, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, this.Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment, which needs a component, a builder and a start sequence, to the
    /// single-argument RenderFragment that Blazor calls for each cell.
    /// </summary>
    internal sealed class DesignNodeFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render;
        /// <summary>
        /// Optional owner passed to the wrapped fragment. When it holds no value, null is passed
        /// instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

        public DesignNodeFragment(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// The returned sequence is discarded because this fragment is the whole content of its own
        /// RenderFragment and nothing follows it.
        /// </summary>
        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // DefaultArg unwraps the option, giving the component or null when it is None. The
            // sequence starts at 0 because each RenderFragment gets its own frame range.
            this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }

    /// <summary>
    /// Produces the per-row cell content for the Design column. The PropertyColumn calls it once
    /// per rendered row.
    /// </summary>
    internal sealed class DesignCellTemplate
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

        public DesignCellTemplate(Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Returns a new RenderFragment per row, capturing that row's value at the time the
        /// template is invoked.
        /// </summary>
        internal Microsoft.AspNetCore.Components.RenderFragment Invoke(MudBlazor.CellContext<LanriNor.Client.Components.ToolList.ToolLists> ctx)
        {
            // Requires ctx.Item and its toolNrNavigation to be non-null, since both are
            // dereferenced directly.
            string design = ctx.Item.toolNrNavigation.Design;
            var content = new Fun.Blazor.NodeRenderFragment(new DesignContentFragment(design).Invoke);
            // Unwrapping and rewrapping gives Some(component) or Some(null). Either way, the node
            // fragment passes the same component, or null, to the content.
            var owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null));
            // The node fragment runs only when Blazor renders the cell, and it writes the captured
            // Design string as text.
            return new Microsoft.AspNetCore.Components.RenderFragment(new DesignNodeFragment(content, owner).Invoke);
        }
    }

    /// <summary>
    /// Column builder for the Design field; it follows the same shape as DescriptionColumn but uses
    /// the Design fragment classes.
    /// </summary>
    internal sealed class DesignColumn
    {
        /// <summary>
        /// Provides the localized title; it must be set before Invoke is called.
        /// </summary>
        public Fun.Blazor.I18n.I18n Translator;

        public DesignColumn(Fun.Blazor.I18n.I18n translator)
        {
            this.Translator = translator;
        }

        /// <summary>
        /// With index 5, the PropertyColumn opens on 5, Property lands on 6, Title on 7 and
        /// CellTemplate on 8, and the method returns 9.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Opens the column component at index. The attribute chain starts at index + 1, so no
            // two frames share a sequence number.
            builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Components.ToolList.ToolLists, string>>(index);

            // The quotation is rebuilt from its serialized form on every call and converted to the
            // Expression type that the Property attribute requires.
            System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>> property =
                Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>>(
                    Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<LanriNor.Client.Components.ToolList.ToolLists, string>>(
                        Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(
                            typeof(ColumnFactories),
                            new Type[] { typeof(LanriNor.Client.Components.ToolList.ToolLists), typeof(LanriNor.Share.Tool.ToolBrief), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) },
                            Array.Empty<Type>(),
                            Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(),
                            new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 6, 68, 101, 115, 105, 103, 110, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 57, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 129, 57, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 80, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })));

            // The first link of the chain writes only the selector.
            var withProperty = new Fun.Blazor.AttrRenderFragment(new DesignPropertyFragment(property).Invoke);
            // Translated header for the Design column, looked up once per render.
            string title = Translator.tran("WT.Tool.cmtDesign", Array.Empty<object>());
            var withTitle = new Fun.Blazor.AttrRenderFragment(new DesignTitleFragment(withProperty, title).Invoke);

            // Writes Property, then Title, and returns the sequence that CellTemplate will use.
            int next = withTitle.Invoke(comp, builder, index + 1);
            var owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The cell template receives the owning component in Some, so each row's content is
            // rendered with the same component context.
            builder.AddAttribute(next, "CellTemplate", (object)new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<LanriNor.Client.Components.ToolList.ToolLists>>(new DesignCellTemplate(owner).Invoke));
            int result = next + 1;
            // Ends the PropertyColumn frame opened at index. It must come after all of its
            // attributes.
            builder.CloseComponent();
            return result;
        }
    }

    /// <summary>
    /// Same as DesignPropertyFragment but used by the Sort column. It writes Property at index and
    /// returns index + 1.
    /// </summary>
    internal sealed class SortPropertyFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>> Selector;

        public SortPropertyFragment(System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>> selector)
        {
            this.Selector = selector;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)this.Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped fragment first, then writes Title at the sequence it returned and gives
    /// back the one after.
    /// </summary>
    internal sealed class SortTitleFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Title;

        public SortTitleFragment(Fun.Blazor.AttrRenderFragment render, string title)
        {
            this.render = render;
            this.Title = title;
        }

        /// <summary>
        /// For example, with index 6 and the sort property fragment as render, Title lands on 7 and
        /// 8 is returned.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int next = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)this.Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Single content value for a Sort cell. The component argument is ignored.
    /// </summary>
    internal sealed class SortContentFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;

        public SortContentFragment(object content)
        {
            this.Content = content;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent _arg7, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, this.Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Bridges the sort content fragment to a plain RenderFragment, passing the unwrapped owner, or
    /// null, and starting at sequence 0.
    /// </summary>
    internal sealed class SortNodeFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

        public SortNodeFragment(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// Any sequence the inner fragment returns is dropped, since nothing else is written into
        /// this cell fragment.
        /// </summary>
        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }

    /// <summary>
    /// Builds each row's Sort cell; like DesignCellTemplate, it captures the owner option given at
    /// column build time.
    /// </summary>
    internal sealed class SortCellTemplate
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

        public SortCellTemplate(Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Called once per displayed row, and returns a fresh fragment bound to that row's value.
        /// </summary>
        internal Microsoft.AspNetCore.Components.RenderFragment Invoke(MudBlazor.CellContext<LanriNor.Client.Components.ToolList.ToolLists> ctx)
        {
            // Requires both the row and its toolNrNavigation to be non-null.
            string sort = ctx.Item.toolNrNavigation.Sort;
            var content = new Fun.Blazor.NodeRenderFragment(new SortContentFragment(sort).Invoke);
            var owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null));
            return new Microsoft.AspNetCore.Components.RenderFragment(new SortNodeFragment(content, owner).Invoke);
        }
    }

    /// <summary>
    /// Column builder for the Sort field. Its sequence use matches DesignColumn, so with index 5 it
    /// returns 9.
    /// </summary>
    internal sealed class SortColumn
    {
        public Fun.Blazor.I18n.I18n Translator;

        public SortColumn(Fun.Blazor.I18n.I18n translator)
        {
            this.Translator = translator;
        }

        /// <summary>
        /// Opens the PropertyColumn at index, writes Property and Title from index + 1, adds
        /// CellTemplate, closes the column and returns the next free sequence.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Components.ToolList.ToolLists, string>>(index);

            // Converts the deserialized quotation into the typed LINQ selector that the column
            // uses for reading and sorting values.
            System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>> property =
                Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Client.Components.ToolList.ToolLists, string>>(
                    Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<LanriNor.Client.Components.ToolList.ToolLists, string>>(
                        Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(
                            typeof(ColumnFactories),
                            new Type[] { typeof(LanriNor.Client.Components.ToolList.ToolLists), typeof(LanriNor.Share.Tool.ToolBrief), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) },
                            Array.Empty<Type>(),
                            Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(),
                            new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 4, 83, 111, 114, 116, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 62, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 129, 62, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 78, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })));

            var withProperty = new Fun.Blazor.AttrRenderFragment(new SortPropertyFragment(property).Invoke);
            string title = Translator.tran("WT.Tool.cmtSort", Array.Empty<object>());
            var withTitle = new Fun.Blazor.AttrRenderFragment(new SortTitleFragment(withProperty, title).Invoke);

            // Writes the chained attributes starting at index + 1; the returned value is where
            // CellTemplate goes.
            int next = withTitle.Invoke(comp, builder, index + 1);
            var owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            builder.AddAttribute(next, "CellTemplate", (object)new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<LanriNor.Client.Components.ToolList.ToolLists>>(new SortCellTemplate(owner).Invoke));
            int result = next + 1;
            builder.CloseComponent();
            return result;
        }
    }

    /// <summary>
    /// Property-attribute link for a column whose value type is a nullable float instead of string.
    /// </summary>
    internal sealed class NumericPropertyFragment
    {
        /// <summary>
        /// The selector's result type must match the second type argument of the PropertyColumn
        /// that receives this attribute.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, System.Nullable<float>>> Selector;

        public NumericPropertyFragment(System.Linq.Expressions.Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, System.Nullable<float>>> selector)
        {
            this.Selector = selector;
        }

        /// <summary>
        /// Writes the nullable-float selector as Property at index and returns index + 1, consuming
        /// exactly one sequence number.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)this.Selector);
            return index + 1;
        }
    }
}
