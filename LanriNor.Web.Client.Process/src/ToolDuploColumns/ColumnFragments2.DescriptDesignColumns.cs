/*
 * Builds MudBlazor data-grid columns over LocationPlaceDuplo rows: one for a tool's description
 * text, one for its design text, and a span cell that prints a tool's Dmc number. Each column
 * object opens a PropertyColumn component and then chains small attribute writers. A property
 * writer adds the bound selector, a titled writer runs it and adds a localized header, and the
 * column adds a CellTemplate last. Per row, the cell template wraps a content writer in a node
 * writer and hands it to Blazor as a RenderFragment. The attribute and content writers take the
 * next free sequence number and return the one after their frames, so callers must thread that
 * value through in order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using System;
using System.Globalization;
using System.Linq.Expressions;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Tool;

namespace ToolDuploColumns;

internal static partial class ColumnFragments2
{
    /// <summary>
    /// Writes the Property parameter of a PropertyColumn from a stored expression tree and holds no
    /// other state.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DescriptPropertyAttribute
    {
        /// <summary>
        /// Selector the column binds to, supplied by DescriptColumn from the rebuilt quotation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Expression<global::System.Func<LocationPlaceDuplo, string>> PropertyExpression;
        public DescriptPropertyAttribute(Expression<global::System.Func<LocationPlaceDuplo, string>> x)
        {
            this.PropertyExpression = x;
        }

        /// <summary>
        /// Adds exactly one attribute frame at the given sequence, so a caller passing 5 gets 6
        /// back for the next writer; the comp argument is unused.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Decorates another attribute writer with a header title: the wrapped writer runs first, and
    /// the title goes at the sequence it returned.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DescriptTitledFragment
    {
        /// <summary>
        /// Inner writer whose frames must come before the title; in this file it is the Property
        /// writer.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Fun.Blazor.AttrRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly string Title;
        public DescriptTitledFragment(Fun.Blazor.AttrRenderFragment render, string x)
        {
            this.render = render;
            this.Title = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // With an inner writer that adds one frame and an index of 1, Property lands at 1,
            // Title at 2 and 3 is returned, which keeps sequence numbers rising inside the
            // component.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Adds a plain content frame carrying an arbitrary object, which here is one row's description
    /// text.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DescriptContentFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly object Content;
        public DescriptContentFragment(object x)
        {
            this.Content = x;
        }

        /// <summary>
        /// Only the builder and sequence matter; the returned value is the slot after the single
        /// content frame.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a node writer to Blazor's RenderFragment shape by supplying the optional component
    /// and a start sequence of 0.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DescriptNodeFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Fun.Blazor.NodeRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly FSharpOption<IComponent> comp;
        public DescriptNodeFragment(Fun.Blazor.NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg yields the wrapped component, or null when the option is None; the
            // sequence the writer returns is dropped because nothing else is added to this
            // fragment.
            render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Cell template factory that turns one row context into a RenderFragment showing that row's
    /// tool description.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DescriptCellFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly FSharpOption<IComponent> comp;
        public DescriptCellFragment(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
        {
            Fun.Blazor.NodeRenderFragment content;
            // The text is read when the template runs for the row and is captured in the content
            // writer, so the fragment renders the value taken at this point. It goes through
            // ToolDuploOrDefault rather than the optional toolDuplo field that DmcSpanCell reads.
            string descript = ctx.Item.ToolDuploOrDefault.toolNrNavigation.Descript;
            object value = descript;
            content = new Fun.Blazor.NodeRenderFragment(new ColumnFragments2.DescriptContentFragment(value).Invoke);
            // Unwrapping and then rewrapping keeps the option shape DescriptNodeFragment expects;
            // a None input becomes Some(null), which DefaultArg turns back into null, so the
            // rendered result does not change.
            IComponent component = Operators.DefaultArg<IComponent>(comp, null);
            FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(component);
            return new RenderFragment(new ColumnFragments2.DescriptNodeFragment(content, someComponent).Invoke);
        }
    }

    /// <summary>
    /// Renders the description column as a PropertyColumn over LocationPlaceDuplo with string
    /// values, giving it a bound selector, a localized title and a custom cell template.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DescriptColumn
    {
        /// <summary>
        /// Translator used on each render to resolve the header title.
        /// </summary>
        public readonly Fun.Blazor.I18n.I18n Localizer;
        public DescriptColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.Localizer = i18n;
        }

        /// <summary>
        /// Uses four sequence numbers: the component at index, then Property, Title and
        /// CellTemplate at index+1 to index+3. For example, index 10 gives 10, 11, 12 and 13 and
        /// returns 14.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
            int next;
            int attrIndex = index + 1;
            Fun.Blazor.AttrRenderFragment titled, property;
            // Rebuilds an F# quotation from its serialized form against the listed types and
            // converts it to a LINQ expression tree, because PropertyColumn's Property parameter
            // takes an expression rather than a delegate. This work is repeated on every call to
            // Invoke.
            Expression<global::System.Func<LocationPlaceDuplo, string>> expression = LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<LocationPlaceDuplo, string>>(FSharpExpr.Cast<global::System.Func<LocationPlaceDuplo, string>>(FSharpExpr.Deserialize40(typeof(ColumnFragments2), new global::System.Type[]
            {
                        typeof(LocationPlaceDuplo),
                        typeof(LanriNor.Client.Process.ToolDuplo.ToolDuplo),
                        typeof(ToolBrief),
                        typeof(global::System.Func<,>),
                        typeof(string),
                        typeof(Tuple<,>),
                        typeof(Tuple<,,,,>),
                        typeof(int)
            }, new global::System.Type[0], new FSharpExpr[0], new byte[]{
                    1, 1, 51, 1, 0, 1, 1, 48, 1, 1, 52, 1, 1, 120, 1, 1, 50,
                    1, 8, 68, 101, 115, 99, 114, 105, 112, 116,
                    1, 1, 49,
                    1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110,
                    1, 10, 84, 111, 111, 108, 68, 117, 112, 108, 111,
                    39, 1, 1, 53, 1, 1, 54, 1, 1, 55,
                    1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                    1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
                    67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
                    87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92,
                    84, 111, 111, 108, 68, 117, 112, 108, 111, 92,
                    84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115, 102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115,
                    0, 128, 233, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0,
                    4, 5, 1, 6, 0, 1, 0, 4, 7, 1, 8, 0, 1, 0, 25, 2, 1, 9, 1, 2, 7, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0,
                    1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 3, 1, 0,
                    1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0,
                    1, 0, 12, 13, 1, 1, 2, 3, 1, 0, 0, 0,
                    1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 3, 1, 0,
                    1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 12, 14, 1, 1, 2, 3, 1, 0, 0, 0,
                    1, 0, 20, 129, 127, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 20, 52, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 20, 129, 127, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 20, 101, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
            })));
            // Property has to be written before Title, because the titled writer calls this one
            // first and continues from the sequence it returns.
            property = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.DescriptPropertyAttribute(expression).Invoke);
            // Looks up the header text by key with an empty argument array, fetching it again on
            // each render.
            string title = Localizer.tran("WT.Tool.cmtDescript", new object[] { });
            titled = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.DescriptTitledFragment(property, title).Invoke);
            // Starts at index+1 because index is already taken by the open component frame.
            int templateIndex = titled.Invoke(comp, builder, attrIndex);
            // Wraps the incoming component as Some even when it is null, so the cell template
            // always receives a populated option.
            FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(comp);
            // The grid calls this template once per row, and each call builds a new fragment from
            // that row's CellContext.
            builder.AddAttribute(templateIndex, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new ColumnFragments2.DescriptCellFragment(someComponent).Invoke));
            next = templateIndex + 1;
            // Blazor accepts attribute frames only directly after the open frame, so all three
            // attributes are added before the component is closed.
            builder.CloseComponent();
            return next;
        }
    }

    /// <summary>
    /// Single-frame Property writer holding the selector for the design column, sequenced the same
    /// way as the description one.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DesignPropertyAttribute
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Expression<global::System.Func<LocationPlaceDuplo, string>> PropertyExpression;
        public DesignPropertyAttribute(Expression<global::System.Func<LocationPlaceDuplo, string>> x)
        {
            this.PropertyExpression = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Header writer for the design column: the inner writer runs first, and the title takes the
    /// sequence it returned.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DesignTitledFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Fun.Blazor.AttrRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly string Title;
        public DesignTitledFragment(Fun.Blazor.AttrRenderFragment render, string x)
        {
            this.render = render;
            this.Title = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Content writer for one row's design text; it adds one frame and returns index+1.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DesignContentFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly object Content;
        public DesignContentFragment(object x)
        {
            this.Content = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// RenderFragment adapter for design cells; it starts the inner writer at sequence 0 with the
    /// unwrapped component.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DesignNodeFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Fun.Blazor.NodeRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly FSharpOption<IComponent> comp;
        public DesignNodeFragment(Fun.Blazor.NodeRenderFragment render, FSharpOption<IComponent> comp)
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
    /// Design cell template that, per row, reads the Design text through ToolDuploOrDefault and
    /// returns a fragment emitting it as content.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DesignCellFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly FSharpOption<IComponent> comp;
        public DesignCellFragment(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
        {
            Fun.Blazor.NodeRenderFragment content;
            // Read when the template runs, not when the fragment later renders, so the fragment
            // carries the value captured here.
            string design = ctx.Item.ToolDuploOrDefault.toolNrNavigation.Design;
            object value = design;
            content = new Fun.Blazor.NodeRenderFragment(new ColumnFragments2.DesignContentFragment(value).Invoke);
            IComponent component = Operators.DefaultArg<IComponent>(comp, null);
            // A None input becomes Some(null), and DesignNodeFragment turns that back into null.
            FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(component);
            return new RenderFragment(new ColumnFragments2.DesignNodeFragment(content, someComponent).Invoke);
        }
    }

    /// <summary>
    /// Design column with the same four-frame layout as DescriptColumn; it differs in the quoted
    /// selector, the title key and the cell template.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DesignColumn
    {
        /// <summary>
        /// Translator used on each render for this column's header.
        /// </summary>
        public readonly Fun.Blazor.I18n.I18n Localizer;
        public DesignColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.Localizer = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
            int next;
            int attrIndex = index + 1;
            Fun.Blazor.AttrRenderFragment titled, property;
            // Rebuilt on every render, like the description selector; only the serialized data
            // block differs between the two.
            Expression<global::System.Func<LocationPlaceDuplo, string>> expression = LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<LocationPlaceDuplo, string>>(FSharpExpr.Cast<global::System.Func<LocationPlaceDuplo, string>>(FSharpExpr.Deserialize40(typeof(ColumnFragments2), new global::System.Type[]
            {
                        typeof(LocationPlaceDuplo),
                        typeof(LanriNor.Client.Process.ToolDuplo.ToolDuplo),
                        typeof(ToolBrief),
                        typeof(global::System.Func<,>),
                        typeof(string),
                        typeof(Tuple<,>),
                        typeof(Tuple<,,,,>),
                        typeof(int)
            }, new global::System.Type[0], new FSharpExpr[0], new byte[]{
                    1, 1, 51, 1, 0, 1, 1, 48, 1, 1, 52, 1, 1, 120, 1, 1, 50,
                    1, 6, 68, 101, 115, 105, 103, 110,
                    1, 1, 49,
                    1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110,
                    1, 10, 84, 111, 111, 108, 68, 117, 112, 108, 111,
                    39, 1, 1, 53, 1, 1, 54, 1, 1, 55,
                    1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                    1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
                    67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
                    87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92,
                    84, 111, 111, 108, 68, 117, 112, 108, 111, 92,
                    84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115, 102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115,
                    0, 128, 233, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0,
                    4, 5, 1, 6, 0, 1, 0, 4, 7, 1, 8, 0, 1, 0, 25, 2, 1, 9, 1, 2, 7, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0,
                    1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 3, 1, 0,
                    1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0,
                    1, 0, 12, 13, 1, 1, 2, 3, 1, 0, 0, 0,
                    1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 3, 1, 0,
                    1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 12, 14, 1, 1, 2, 3, 1, 0, 0, 0,
                    1, 0, 20, 129, 133, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 20, 52, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 20, 129, 133, 1, 1, 2, 12, 1, 0, 0, 0,
                    1, 0, 20, 99, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
            })));
            property = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.DesignPropertyAttribute(expression).Invoke);
            // Has its own translation key, so this header is localized separately from the
            // description column.
            string title = Localizer.tran("WT.Tool.cmtDesign", new object[] { });
            titled = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.DesignTitledFragment(property, title).Invoke);
            // With index 0, the component sits at 0, Property at 1 and Title at 2, and 3 comes
            // back here for CellTemplate.
            int templateIndex = titled.Invoke(comp, builder, attrIndex);
            FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(comp);
            // The grid invokes the template per row, with the wrapped component passed along to
            // each cell fragment.
            builder.AddAttribute(templateIndex, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new ColumnFragments2.DesignCellFragment(someComponent).Invoke));
            next = templateIndex + 1;
            builder.CloseComponent();
            // Returns index+4 so a following column starts at a free sequence number.
            return next;
        }
    }

    /// <summary>
    /// Property writer for a nullable float selector, for a column whose values may be absent.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DmcPropertyAttribute
    {
        /// <summary>
        /// Typed as float? so a row without a value can still bind.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Expression<global::System.Func<LocationPlaceDuplo, float?>> PropertyExpression;
        public DmcPropertyAttribute(Expression<global::System.Func<LocationPlaceDuplo, float?>> x)
        {
            this.PropertyExpression = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Header writer for the Dmc column: the inner writer runs first, and the title goes at the
    /// sequence it returns.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DmcTitledFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly Fun.Blazor.AttrRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly string Title;
        public DmcTitledFragment(Fun.Blazor.AttrRenderFragment render, string x)
        {
            this.render = render;
            this.Title = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // With an inner writer that adds one frame and an index of 1, Title lands at 2 and 3
            // is returned.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders one row's Dmc value inside a span, formatting numbers with the invariant culture and
    /// writing an empty string when the row has no tool.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DmcSpanCell
    {
        /// <summary>
        /// Row context captured at construction; its item is read only when Invoke runs.
        /// </summary>
        public readonly CellContext<LocationPlaceDuplo> ctx;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public readonly FSharpOption<IComponent> comp;
        public DmcSpanCell(CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp)
        {
            this.ctx = ctx;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The tag name comes from the span builder's Name; the span opens at sequence 0 and is
            // closed at the end of this method.
            tb.OpenElement(0, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);
            string content;
            FSharpOption<LanriNor.Client.Process.ToolDuplo.ToolDuplo> toolDuplo = ctx.Item.toolDuplo;
            FSharpOption<string> text;
            // A null FSharpOption represents None, so a row without a tool leaves text as None and
            // produces an empty span.
            if (toolDuplo is null)
            {
                text = null;
            }
            else
            {
                LanriNor.Client.Process.ToolDuplo.ToolDuplo duplo = toolDuplo.Value;
                float? dmc = duplo.toolNrNavigation.Dmc;
                object boxed = dmc;
                string formatted;
                // A float? that holds a value boxes to a float, which is IFormattable, so it
                // prints with the invariant culture: 1.5 becomes "1.5" even where the current
                // culture writes "1,5".
                if (boxed is IFormattable formattable)
                {
                    string t = formattable.ToString(null, CultureInfo.InvariantCulture);
                    // A null ToString result becomes an empty string, so the option never carries
                    // null.
                    formatted = t is null ? "" : t;
                }
                else
                {
                    // Reached when Dmc is null, because an empty Nullable boxes to null; ToString
                    // on the empty Nullable gives "".
                    string t = dmc.ToString();
                    formatted = t is null ? "" : t;
                }

                // Wrapped as Some even when the text is empty, so only a missing tool produces
                // None.
                text = FSharpOption<string>.Some(formatted);
            }

            // None becomes string.Empty, so the span always gets a text frame at sequence 1.
            content = text is null ? string.Empty : text.Value;
            tb.AddContent(1, content);
            // Closes the span opened at sequence 0, so the element frames are balanced before the
            // fragment returns.
            tb.CloseElement();
        }
    }
}
