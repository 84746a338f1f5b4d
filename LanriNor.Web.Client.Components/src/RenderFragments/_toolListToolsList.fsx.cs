/*
 * Builds parts of a Blazor render tree for a MudBlazor data grid whose rows are ToolLists. It does
 * this through small objects whose Invoke methods add frames to a RenderTreeBuilder starting at a
 * given sequence number and return the next free one. Column builders open a PropertyColumn, add a
 * property selector and a translated title, then attach a per-row cell template that writes a
 * formatted value as text. Other types chain fragments in order, wrap a node fragment as the
 * grid's Columns parameter, and store the rendered grid instance in a shared changeable value
 * inside a transaction. The sequence number returned by one call must be the start of the next, so
 * every frame in a block gets its own stable number.
 */
namespace RenderFragments;

internal static partial class ColumnFactories
{
    internal sealed partial class I18nCarrier
    {
        /// <summary>
        /// Renders one PropertyColumn for nullable float values of ToolLists rows. The component
        /// frame itself takes index, the attributes start at index + 1, and the returned number is
        /// the first one left unused.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // The component frame stays open until CloseComponent below, so every attribute added
            // in between is a parameter of this column.
            builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Components.ToolList.ToolLists, global::System.Nullable<float>>>(index);
            int num;
            // This is the first free number after the component frame, and the attribute fragments
            // start here.
            int num2 = index + 1;
            global::Fun.Blazor.AttrRenderFragment item, item3;
            // The property selector is rebuilt at run time from a serialized F# quotation and
            // converted into a LINQ expression tree. That is the form PropertyColumn's Property
            // parameter takes. The type array supplies the types that the serialized data refers
            // to by position.
            global::System.Linq.Expressions.Expression<global::System.Func<
                global::LanriNor.Client.Components.ToolList.ToolLists, global::System.Nullable<float>>> property =
                global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<
                    global::System.Func<global::LanriNor.Client.Components.ToolList.ToolLists,
                        global::System.Nullable<float>>>(
                    global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<
                        global::LanriNor.Client.Components.ToolList.ToolLists,
                        global::System.Nullable<float>>>(
                        global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::RenderFragments.ColumnFactories),
                            new global::System.Type[]
                            {
                                typeof(global::LanriNor.Client.Components.ToolList.ToolLists),
                                typeof(global::LanriNor.Share.Tool.ToolBrief),
                                typeof(global::System.Func<, >), typeof(global::System.Nullable<>), typeof(float),
                                typeof(global::System.Tuple<, >), typeof(string),
                                typeof(global::System.Tuple<, , , , >), typeof(int)
                            }, global::System.Array.Empty<global::System.Type>(),
                            global::System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(),
                            new byte[]
                            {
                                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 1, 80, 1, 16, 84,
                                111, 111, 108, 78,
                                114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1,
                                56, 1, 10, 68, 101,
                                98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92,
                                100, 101, 118, 92, 68,
                                111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115,
                                115, 92, 102, 115, 104,
                                97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105,
                                101, 110, 116, 46, 67,
                                111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116,
                                92, 84, 111, 111, 108,
                                76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 225,
                                5, 0, 33, 1, 1, 2, 0,
                                1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0,
                                0, 0, 4, 6, 1, 7,
                                0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1,
                                1, 2, 11, 1, 1, 1,
                                2, 10, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0,
                                0, 0, 0, 1, 0, 12,
                                13, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 12, 1,
                                0, 1, 1, 2, 12, 1,
                                0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1,
                                0, 20, 129, 110, 1,
                                1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 129, 110, 1, 1,
                                2, 12, 1, 0, 0, 0, 1,
                                0, 20, 75, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
                            })));
            // The expression is wrapped as an attribute fragment, which is then passed into the
            // title fragment and runs through it rather than on its own.
            item3 = new global::Fun.Blazor.AttrRenderFragment(new global::RenderFragments.ColumnFactories.ArcPropertyExpressionFragment(property).Invoke);
            // The header text is looked up by key through the translation service each time this
            // column renders.
            string value = I18n.tran("WT.Tool.cmtP");
            item = new global::Fun.Blazor.AttrRenderFragment(new global::RenderFragments.ColumnFactories.ArcTitledFragment(item3, value).Invoke);
            // Running the combined fragment adds its attributes from num2 onward and yields the
            // next free number, which the cell template uses.
            int num3 = item.Invoke(comp, builder, num2);
            var tb = builder;
            var seq = num3;
            var Msg = "CellTemplate";
            // The cell template is a generic fragment evaluated once per row with that row's
            // CellContext. The owning component is captured as an option so each cell renders with
            // the same component.
            var cellTemplate = (object) new global::Microsoft.AspNetCore.Components.RenderFragment<
                global::MudBlazor.CellContext<global::LanriNor.Client.Components.ToolList.ToolLists>>(
                new global::RenderFragments.ColumnFactories.ArcCellTemplate(global::Microsoft.FSharp.Core.FSharpOption<
                    global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke);
            tb.AddAttribute(seq, Msg, cellTemplate);
            // CellTemplate used num3, so the next free number is num3 + 1.
            num = num3 + 1;
            // Closing the frame ends the column's parameter list. Returning num lets a caller
            // place the next sibling frame after this column.
            builder.CloseComponent();
            return num;
        }
    }

    /// <summary>
    /// Holds a property selector and, when invoked, passes it to the currently open component as
    /// its Property parameter, using exactly one sequence number.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PropertyExpressionAttribute
    {
        /// <summary>
        /// Expression tree handed unchanged to the component; it is read on each invocation, not
        /// copied.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Linq.Expressions.Expression<
            global::System.Func<global::LanriNor.Client.Components.ToolList.ToolLists, global::System.Nullable<float>>>
            PropertyExpression;

        public PropertyExpressionAttribute(
            global::System.Linq.Expressions.Expression<
                global::System.Func<global::LanriNor.Client.Components.ToolList.ToolLists,
                    global::System.Nullable<float>>> propertyExpression)
        {
            this.PropertyExpression = propertyExpression;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // The cast to object selects the AddAttribute overload that stores an arbitrary value,
            // so the component receives the expression tree itself.
            builder.AddAttribute(index, "Property", (object) PropertyExpression);
            // Only the Property attribute was added, so one number was consumed.
            return index + 1;
        }
    }

    /// <summary>
    /// Runs a wrapped attribute fragment first, then adds a Title parameter directly after whatever
    /// that fragment produced.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TitleAttribute
    {
        /// <summary>
        /// Inner fragment that runs before Title is added; it decides how many numbers are consumed
        /// ahead of Title.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Title;

        public TitleAttribute(global::Fun.Blazor.AttrRenderFragment render, string title)
        {
            this.render = render;
            this.Title = title;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Title goes at whatever number the inner fragment returns. For example, an inner
            // fragment starting at 11 that returns 12 puts Title at 12, and this call returns 13.
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Title", (object) Title);
            return num + 1;
        }
    }

    /// <summary>
    /// Adds the stored value as a single content frame, not as a component parameter, using one
    /// sequence number.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentAttribute
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;

        public ContentAttribute(object content)
        {
            this.Content = content;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // The content frame takes the given index and nothing else, so the caller continues at
            // index + 1.
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment, which needs a component, a builder and a start number, to the plain
    /// RenderFragment shape that receives only a builder.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment render;

        /// <summary>
        /// Owning component to pass to the fragment; None ends up as null at call time.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public NodeRenderer(global::Fun.Blazor.NodeRenderFragment render,
                   global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // The option is unwrapped to the component, or null if it is None. Numbering restarts
            // at 0 because this is a separate delegate with its own frames. The returned next
            // number is dropped because nothing else follows inside this fragment.
            int num = render.Invoke(
                global::Microsoft.FSharp.Core.Operators
                    .DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Per-row cell template that shows a row's Length as text; it holds the owning component so
    /// the returned fragment renders with it.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LengthCellTemplate
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public LengthCellTemplate(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Formats the value for one row and returns a RenderFragment that writes it as plain
        /// content when Blazor renders the cell.
        /// </summary>
        internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(
            global::MudBlazor.CellContext<global::LanriNor.Client.Components.ToolList.ToolLists> ctx)
        {
            // The value is read through the row's toolNrNavigation object, so a null there throws
            // NullReferenceException before any formatting happens.
            global::System.Nullable<float> nullable = ctx.Item.toolNrNavigation.Length;
            // Boxing a nullable float gives null when it has no value and a boxed float otherwise,
            // so the type test below separates the two cases.
            object obj = nullable;
            string text;
            if (obj is global::System.IFormattable formattable)
            {
                // With a value present, invariant culture fixes the decimal separator, so 2.5
                // shows as "2.5" even under a culture that would write "2,5".
                text = formattable.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Reached only when there is no value; ToString on an empty Nullable returns "",
                // so the cell stays blank.
                text = nullable.ToString();
            }

            // Guarantees a non-null string reaches the content frame.
            var item = text ?? "";
            obj = item;
            var func = new global::Fun.Blazor.NodeRenderFragment(new global::RenderFragments.ColumnFactories.ContentAttribute(obj).Invoke);
            // The captured component is unwrapped and wrapped again below, so None becomes
            // Some(null). Either way NodeRenderer ends up passing null as the component.
            var text2 = global::Microsoft.FSharp.Core.Operators
                .DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null);
            return new global::Microsoft.AspNetCore.Components.RenderFragment(
                new global::RenderFragments.ColumnFactories.NodeRenderer(func, global::Microsoft.FSharp.Core.FSharpOption<
                    global::Microsoft.AspNetCore.Components.IComponent>.Some(text2)).Invoke);
        }
    }

    /// <summary>
    /// Builds the grid column for the nullable float Length value, with a translated header and the
    /// invariant-culture cell template from LengthCellTemplate.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LengthColumnFragment
    {
        public global::Fun.Blazor.I18n.I18n I18n;

        public LengthColumnFragment(global::Fun.Blazor.I18n.I18n i18n)
        {
            this.I18n = i18n;
        }

        /// <summary>
        /// Worked numbers: with index 10, the component opens at 10, Property goes at 11, Title at
        /// 12 and CellTemplate at 13, and the method returns 14 for the next sibling.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Components.ToolList.ToolLists, global::System.Nullable<float>>>(index);
            int num;
            int num2 = index + 1;
            global::Fun.Blazor.AttrRenderFragment item, item3;
            // The selector is rebuilt from its serialized form on every render of this column, in
            // the same way as in I18nCarrier.
            global::System.Linq.Expressions.Expression<global::System.Func<
                global::LanriNor.Client.Components.ToolList.ToolLists, global::System.Nullable<float>>> property =
                global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<
                    global::System.Func<
                        global::LanriNor.Client.Components.ToolList.ToolLists,
                        global::System.Nullable<float>>>(
                    global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<
                        global::LanriNor.Client.Components.ToolList.ToolLists,
                        global::System.Nullable<float>>>(
                        global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::RenderFragments.ColumnFactories),
                            new global::System.Type[]
                            {
                                typeof(global::LanriNor.Client.Components.ToolList.ToolLists),
                                typeof(global::LanriNor.Share.Tool.ToolBrief),
                                typeof(global::System.Func<, >), typeof(global::System.Nullable<>), typeof(float),
                                typeof(global::System.Tuple<, >), typeof(string),
                                typeof(global::System.Tuple<, , , , >), typeof(int)
                            }, global::System.Array.Empty<global::System.Type>(),
                            global::System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(),
                            new byte[]
                            {
                                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 6, 76, 101, 110,
                                103, 116, 104, 1, 16, 84,
                                111, 111, 108, 78,
                                114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1,
                                56, 1, 10, 68, 101,
                                98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92,
                                100, 101, 118, 92, 68,
                                111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115,
                                115, 92, 102, 115, 104,
                                97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105,
                                101, 110, 116, 46, 67,
                                111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116,
                                92, 84, 111, 111, 108,
                                76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 225,
                                5, 0, 33, 1, 1, 2, 0,
                                1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0,
                                0, 0, 4, 6, 1, 7,
                                0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1,
                                1, 2, 11, 1, 1, 1,
                                2, 10, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0,
                                0, 0, 0, 1, 0, 12,
                                13, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 12, 1,
                                0, 1, 1, 2, 12, 1,
                                0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1,
                                0, 20, 129, 115, 1,
                                1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 129, 115, 1, 1,
                                2, 12, 1, 0, 0, 0, 1,
                                0, 20, 80, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
                            })));
            // PropertyExpressionAttribute adds Property first. TitleAttribute then runs it and
            // places Title at the number it returned.
            item3 = new global::Fun.Blazor.AttrRenderFragment(new global::RenderFragments.ColumnFactories.PropertyExpressionAttribute(property).Invoke);
            // The header key is resolved through the translation service at render time, so a
            // language change shows on the next render.
            string value = I18n.tran("WT.Tool.cmtLength");
            item = new global::Fun.Blazor.AttrRenderFragment(new global::RenderFragments.ColumnFactories.TitleAttribute(item3, value).Invoke);
            int num3 = item.Invoke(comp, builder, num2);
            var tb = builder;
            var seq = num3;
            var Msg = "CellTemplate";
            // Supplying CellTemplate makes the column render each cell through LengthCellTemplate
            // instead of its own default output.
            var cellTemplate = (object) new global::Microsoft.AspNetCore.Components.RenderFragment<
                global::MudBlazor.CellContext<global::LanriNor.Client.Components.ToolList.ToolLists>>(
                new global::RenderFragments.ColumnFactories.LengthCellTemplate(global::Microsoft.FSharp.Core.FSharpOption<
                    global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke);
            tb.AddAttribute(seq, Msg, cellTemplate);
            // CellTemplate consumed num3, so the column's frames end at num3 and num3 + 1 is
            // returned.
            num = num3 + 1;
            builder.CloseComponent();
            return num;
        }
    }

    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)
    ]
    internal sealed class FragmentListHolder
    {
        /// <summary>
        /// Fragments rendered in enumeration order; the sequence is enumerated again on every call.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;

        public FragmentListHolder(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }

        /// <summary>
        /// The fragments one after the other, each starting at the index the one before returned.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Starting at 5, with fragments that use 2 and then 3 numbers, next becomes 7 and then
            // 10, and 10 is returned. An empty sequence returns index unchanged.
            int next = index;
            foreach (global::Fun.Blazor.NodeRenderFragment fragment in this.fragments)
                next = fragment.Invoke(comp, builder, next);
            return next;
        }
    }

    /// <summary>
    /// Adapts a node fragment to a plain RenderFragment for child content, carrying the owning
    /// component as an option.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public ChildFragmentRenderer(global::Fun.Blazor.NodeRenderFragment fragment,
                   global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // Like NodeRenderer, this starts at 0 inside its own delegate and ignores the returned
            // number; a None component becomes null.
            int num = fragment.Invoke(
                global::Microsoft.FSharp.Core.Operators
                    .DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Passes a node fragment to the open component as its Columns parameter, so the columns render
    /// later as that component's child content.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ColumnsAttribute
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        public ColumnsAttribute(global::Fun.Blazor.NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            var tb = builder;
            var seq = index;
            var Msg = "Columns";
            // The fragment is not run now. It is wrapped so the grid runs it when rendering its
            // Columns, with the current component already captured.
            var value = (object) new global::Microsoft.AspNetCore.Components.RenderFragment(
                new global::RenderFragments.ColumnFactories.ChildFragmentRenderer(fragment, global::Microsoft.FSharp.Core.FSharpOption<
                    global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke);
            tb.AddAttribute(seq, Msg, value);
            // Only the attribute itself takes a number here, because the frames inside the wrapped
            // fragment are numbered from 0 on their own.
            return index + 1;
        }
    }

    /// <summary>
    /// Combines two attribute fragments so they act as one, which lets larger parameter lists be
    /// built up pairwise.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SequenceFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render2;

        public SequenceFragment(global::Fun.Blazor.AttrRenderFragment render,
                   global::Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // render runs first, and the number it returns is where render2 starts; swapping the
            // two would change the frame order and numbers.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Function object from int to unit that carries the services and shared state needed by
    /// ConfirmDeleteTool, so it can be passed wherever an F# function taking an int is expected.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ToolListLoader : global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>
    {
        public int toolListNr;

        public global::LanriNor.Client.Components.ToolApi toolApi;

        public global::MudBlazor.IDialogService dialog;

        public global::Fun.Blazor.I18n.I18n I18n;

        /// <summary>
        /// Shared changeable loading state holding the list of ToolLists rows shown by the grid.
        /// </summary>
        public global::FSharp.Data.Adaptive.ChangeableValue<
            global::Fun.Result.LoadingState<
                global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>>
            toolLists;

        /// <summary>
        /// Grid context passed through unchanged to ConfirmDeleteTool.
        /// </summary>
        public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<
            global::LanriNor.Client.Components.ToolList.ToolLists, object> dataGrid;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ToolListLoader(int toolListNr, global::LanriNor.Client.Components.ToolApi toolApi,
                     global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n,
                     global::FSharp.Data.Adaptive.ChangeableValue<
                         global::Fun.Result.LoadingState<
                             global::Microsoft.FSharp.Collections.FSharpList<
                                 global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists,
                     global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<
                         global::LanriNor.Client.Components.ToolList.ToolLists, object> dataGrid)
        {
            this.toolListNr = toolListNr;
            this.toolApi = toolApi;
            this.dialog = dialog;
            this.I18n = i18n;
            this.toolLists = toolLists;
            this.dataGrid = dataGrid;
        }

        /// <summary>
        /// Each call forwards every captured value plus the argument x to ConfirmDeleteTool. F#
        /// unit is represented by null, hence the return value.
        /// </summary>
        public override global::Microsoft.FSharp.Core.Unit Invoke(int x)
        {
            global::RenderFragments.ColumnFactories.ConfirmDeleteTool(toolListNr, toolApi, dialog, I18n, toolLists, dataGrid, x);
            return null;
        }
    }

    /// <summary>
    /// Body run inside a transaction, as an F# function from unit to unit, that stores the captured
    /// grid option into the shared grid reference.
    /// </summary>
    [global::System.Serializable]
    internal sealed class GridRefSetter :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
        public global::FSharp.Data.Adaptive.ChangeableValue<
                global::Microsoft.FSharp.Core.FSharpOption<
                    global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>> gridRef;

        /// <summary>
        /// Grid instance wrapped as Some, ready to be written.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<
            global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>> Grid;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal GridRefSetter(
            global::FSharp.Data.Adaptive.ChangeableValue<
                global::Microsoft.FSharp.Core.FSharpOption<
                    global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>> gridRef,
            global::Microsoft.FSharp.Core.FSharpOption<
                global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>> grid)
        {
            this.gridRef = gridRef;
            this.Grid = grid;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(
            global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            // Assigning Value replaces the stored option and marks anything that depends on
            // gridRef as out of date.
            gridRef.Value = Grid;
            return null;
        }
    }

    /// <summary>
    /// Receives the component instance Blazor reports through reference capture and publishes it
    /// into the shared changeable value.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class GridRefCapture
    {
        public global::FSharp.Data.Adaptive.ChangeableValue<
                global::Microsoft.FSharp.Core.FSharpOption<
                    global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>>
            gridRef;

        public GridRefCapture(
            global::FSharp.Data.Adaptive.ChangeableValue<
                    global::Microsoft.FSharp.Core.FSharpOption<
                        global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>>
                gridRef)
        {
            this.gridRef = gridRef;
        }

        internal void Invoke(object component)
        {
            // The cast throws InvalidCastException unless the captured component is a MudDataGrid
            // of ToolLists, so this capture must only be attached to such a grid.
            var mudDataGrid = (global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>) component;
            var grid =
                global::Microsoft.FSharp.Core.FSharpOption<
                    global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>.Some(
                    mudDataGrid);
            // The write goes through transact so FSharp.Data.Adaptive applies the change and
            // notifies dependents as a single transaction.
            global::FSharp.Data.Adaptive.TransactionModule.transact(
                new global::RenderFragments.ColumnFactories.GridRefSetter(gridRef, grid));
        }
    }

    /// <summary>
    /// Adds a component reference capture to the open component, so that its instance is written
    /// into gridRef once Blazor creates it.
    /// </summary>
    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class GridRefCaptureAttribute
    {
        public global::FSharp.Data.Adaptive.ChangeableValue<
                global::Microsoft.FSharp.Core.FSharpOption<
                    global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>>
            gridRef;

        public GridRefCaptureAttribute(
            global::FSharp.Data.Adaptive.ChangeableValue<
                    global::Microsoft.FSharp.Core.FSharpOption<
                        global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>>
                gridRef)
        {
            this.gridRef = gridRef;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Blazor calls the action with the component instance; the capture frame takes one
            // number like an attribute.
            builder.AddComponentReferenceCapture(index, new global::System.Action<object>(
                new global::RenderFragments.ColumnFactories.GridRefCapture(gridRef).Invoke));
            return index + 1;
        }
    }

    [global::System.Serializable,
     global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class DataGridRenderClosure
    {
        /// <summary>
        /// Attribute fragment kept for the grid's rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment _arg1_0;

        /// <summary>
        /// Post-render fragment kept alongside the attribute fragment.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.PostRenderFragment _arg1_1;

        public DataGridRenderClosure(global::Fun.Blazor.AttrRenderFragment _arg1_0, global::Fun.Blazor.PostRenderFragment _arg1_1)
        {
            this._arg1_0 = _arg1_0;
            this._arg1_1 = _arg1_1;
        }
    }
}
