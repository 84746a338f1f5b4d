/*
 * Builds MudBlazor PropertyColumn definitions for a grid of ToolLists rows. Each builder opens a
 * PropertyColumn<ToolLists, float?>, passes it a property lambda rebuilt from a serialized F#
 * quotation, a translated Title and a CellTemplate, then closes the component. The small closure
 * classes chain as Fun.Blazor fragments: each takes the next render-tree sequence number and
 * returns the one after it, so a builder threads one counter through all of them. Cell templates
 * read a nullable float from the row's toolNrNavigation, format it with the invariant culture and
 * render it as text through a node fragment started at sequence 0. The owning component travels as
 * an FSharpOption and becomes null when absent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using System;
using System.Diagnostics;
using System.Linq.Expressions;

namespace RenderFragments;

internal static partial class ColumnFactories
{
    internal sealed partial class I18nHolder
    {
        /// <summary>
        /// Writes one column into the caller's builder starting at index and returns the next free
        /// sequence number. The caller must continue from that value so frames in the same builder
        /// keep increasing sequence numbers.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Every attribute below has to be added before CloseComponent, because Blazor accepts
            // attributes only directly after an open frame and before any child content.
            builder.OpenComponent<PropertyColumn<LanriNor.Client.Components.ToolList.ToolLists, float?>>(index);
            int @int;
            // The open frame uses index itself, so attributes start at index + 1.
            int index2 = index + 1;
            // Deserializes the quotation from the type list and byte table, casts it to a
            // Func<ToolLists, float?> quotation and converts it to a LINQ lambda.
            // RadiusExpressionHolder's Invoke becomes the attribute fragment that receives it.
            // This runs on every call, so each render builds a new expression instance.
            Fun.Blazor.AttrRenderFragment attrRenderFragment2 = new Fun.Blazor.AttrRenderFragment(new RadiusExpressionHolder(LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>(FSharpExpr.Cast<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>(FSharpExpr.Deserialize40(typeof(ColumnFactories), new Type[9]
            {
                typeof(LanriNor.Client.Components.ToolList.ToolLists),
                typeof(LanriNor.Share.Tool.ToolBrief),
                typeof(Func<, >),
                typeof(Nullable<>),
                typeof(float),
                typeof(Tuple<, >),
                typeof(string),
                typeof(Tuple<, , , , >),
                typeof(int)
            }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
            {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1,
                51, 1, 1, 52, 1, 1, 120, 1, 1, 49,
                1, 8, 67, 109, 97, 105, 110, 65, 114, 99,
                1, 16, 84, 111, 111, 108, 78, 114, 78, 97,
                118, 105, 103, 97, 116, 105, 111, 110, 1, 1,
                53, 1, 1, 54, 1, 1, 55, 1, 1, 56,
                1, 10, 68, 101, 98, 117, 103, 82, 97, 110,
                103, 101, 1, 100, 67, 58, 92, 85, 115, 101,
                114, 115, 92, 100, 101, 118, 92, 68, 111, 99,
                117, 109, 101, 110, 116, 115, 92, 67, 111, 100,
                101, 92, 83, 119, 105, 115, 115, 92, 102, 115,
                104, 97, 114, 112, 92, 83, 114, 99, 92, 87,
                105, 110, 84, 111, 111, 108, 46, 67, 108, 105,
                101, 110, 116, 46, 67, 111, 109, 112, 111, 110,
                101, 110, 116, 115, 92, 84, 111, 111, 108, 76,
                105, 115, 116, 92, 84, 111, 111, 108, 76, 105,
                115, 116, 84, 111, 111, 108, 115, 76, 105, 115,
                116, 46, 102, 115, 0, 128, 225, 5, 0, 33,
                1, 1, 2, 0, 1, 1, 1, 2, 2, 1,
                0, 1, 1, 2, 3, 1, 1, 1, 2, 4,
                1, 0, 0, 0, 0, 1, 2, 5, 1, 2,
                2, 1, 0, 0, 0, 4, 6, 1, 7, 0,
                1, 0, 4, 2, 1, 8, 0, 1, 1, 0,
                0, 0, 0, 1, 0, 8, 1, 1, 2, 9,
                1, 1, 1, 2, 10, 1, 0, 1, 1, 2,
                11, 1, 1, 1, 2, 10, 1, 0, 1, 1,
                2, 12, 1, 0, 1, 1, 2, 12, 1, 0,
                1, 1, 2, 12, 1, 0, 1, 1, 2, 12,
                1, 0, 0, 0, 0, 1, 0, 12, 13, 1,
                1, 2, 10, 1, 0, 0, 0, 1, 0, 8,
                1, 1, 2, 11, 1, 1, 1, 2, 10, 1,
                0, 1, 1, 2, 12, 1, 0, 1, 1, 2,
                12, 1, 0, 1, 1, 2, 12, 1, 0, 1,
                1, 2, 12, 1, 0, 0, 0, 1, 0, 12,
                14, 1, 1, 2, 10, 1, 0, 0, 0, 1,
                0, 20, 129, 100, 1, 1, 2, 12, 1, 0,
                0, 0, 1, 0, 20, 44, 1, 1, 2, 12,
                1, 0, 0, 0, 1, 0, 20, 129, 100, 1,
                1, 2, 12, 1, 0, 0, 0, 1, 0, 20,
                82, 1, 1, 2, 12, 1, 0, 0, 0, 0,
                0, 0
            })))).Invoke);
            object[] array = Array.Empty<object>();
            // Resolves the column header from the translation key, with an empty argument array so
            // no placeholders are filled.
            string text = Translator.tran("WT.Tool.cmtCMainArc", array);
            // Combines the property fragment and the header text into one attribute fragment that
            // is invoked once below.
            Fun.Blazor.AttrRenderFragment attrRenderFragment3 = new Fun.Blazor.AttrRenderFragment(new RadiusTitleFragment(attrRenderFragment2, text).Invoke);
            // num is the first free sequence after the combined fragment has written its
            // attributes.
            int num = attrRenderFragment3.Invoke(comp, builder, index2);
            RenderTreeBuilder obj = builder;
            int num2 = num;
            // Captures the component for the cell template, which runs later for each row rather
            // than during this call.
            FSharpOption<Microsoft.AspNetCore.Components.IComponent> value = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The column calls this RenderFragment<CellContext<ToolLists>> per row. It takes the
            // last attribute sequence, num.
            obj.AddAttribute(num2, "CellTemplate", new RenderFragment<CellContext<LanriNor.Client.Components.ToolList.ToolLists>>(new ArcCellContext(value).Invoke));
            // One past the CellTemplate sequence is returned after the column is closed.
            @int = num + 1;
            builder.CloseComponent();
            return @int;
        }
    }

    /// <summary>
    /// Attribute fragment that writes its captured lambda as the column's Property parameter at
    /// index and returns index + 1. The component argument is ignored.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PropertyExpressionFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>? PropertyExpression;

        public PropertyExpressionFragment(Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>? x)
        {
            this.PropertyExpression = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped fragment first and then adds Title at the sequence it returned, so Title
    /// always follows the wrapped attributes. For example, with index 1 Property goes to 1, Title
    /// to 2, and 3 is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitledFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment? render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string? Title;

        public TitledFragment(Fun.Blazor.AttrRenderFragment? render, string? x)
        {
            this.render = render;
            this.Title = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The returned value, not index + 1, positions Title, so the wrapped fragment may
            // write any number of attributes.
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Title", Title);
            return num + 1;
        }
    }

    /// <summary>
    /// Node fragment that emits Content as one content frame at index and returns index + 1. The
    /// component argument is not used.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public object? Content;

        public ContentFragment(object? x)
        {
            this.Content = x;
        }

        internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain RenderFragment delegate. Each delegate renders
    /// into its own sequence space, so the fragment always starts at 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DefaultComponentRender
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment? render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp;

        public DefaultComponentRender(Fun.Blazor.NodeRenderFragment? render, FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // get_IsSome is static, so a null option, which is None, yields a null component
            // instead of a dereference.
            render.Invoke(FSharpOption<IComponent>.get_IsSome(comp) ? comp.Value : null, tb, 0);
        }
    }

    /// <summary>
    /// Per-row cell template for the column built by ArcColumnBuilder. It turns a row's value into
    /// a text fragment wrapped for rendering.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MainArcCellTemplate
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp;

        public MainArcCellTemplate(FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<LanriNor.Client.Components.ToolList.ToolLists> ctx)
        {
            // Reads CArc from the row's toolNrNavigation, so both Item and toolNrNavigation must
            // be non-null. The nullable float is boxed as IFormattable and formatted with
            // InvariantCulture, so 2.5 shows as "2.5" in every locale. A missing value shows as an
            // empty string.
            Fun.Blazor.NodeRenderFragment nodeRenderFragment = new Fun.Blazor.NodeRenderFragment(new ContentFragment(((IFormattable?)ctx.Item!.toolNrNavigation.CArc)?.ToString((string?)null, System.Globalization.CultureInfo.InvariantCulture) ?? "").Invoke);
            // Re-wraps the stored component so the option passed on is always Some, holding null
            // when the captured option was None. DefaultComponentRender unwraps it again.
            FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp = FSharpOption<IComponent>.Some(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null);
            // A new fragment and wrapper are built on every cell call. Nothing is cached between
            // rows.
            return new RenderFragment(new DefaultComponentRender(nodeRenderFragment, comp).Invoke);
        }
    }

    /// <summary>
    /// Column builder that holds the translator. Its Invoke writes a complete PropertyColumn into
    /// the caller's builder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ArcColumnBuilder
    {
        public Fun.Blazor.I18n.I18n Translator;

        public ArcColumnBuilder(Fun.Blazor.I18n.I18n i18n)
        {
            this.Translator = i18n;
        }

        /// <summary>
        /// Traced with index 0: the column opens at 0, Property is written at 1 and Title at 2
        /// through TitledFragment, CellTemplate goes to 3, and 4 is returned for the caller's next
        /// frame.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<LanriNor.Client.Components.ToolList.ToolLists, float?>>(index);
            int @int;
            int index2 = index + 1;
            // Rebuilds the lambda from the quotation on every call and hands it to
            // PropertyExpressionFragment, which writes it as the Property attribute.
            Fun.Blazor.AttrRenderFragment attrRenderFragment2 = new Fun.Blazor.AttrRenderFragment(new PropertyExpressionFragment(LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>(FSharpExpr.Cast<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>(FSharpExpr.Deserialize40(typeof(ColumnFactories), new Type[9]
            {
                typeof(LanriNor.Client.Components.ToolList.ToolLists),
                typeof(LanriNor.Share.Tool.ToolBrief),
                typeof(Func<, >),
                typeof(Nullable<>),
                typeof(float),
                typeof(Tuple<, >),
                typeof(string),
                typeof(Tuple<, , , , >),
                typeof(int)
            }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
            {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1,
                51, 1, 1, 52, 1, 1, 120, 1, 1, 49,
                1, 4, 67, 65, 114, 99, 1, 16, 84, 111,
                111, 108, 78, 114, 78, 97, 118, 105, 103, 97,
                116, 105, 111, 110, 1, 1, 53, 1, 1, 54,
                1, 1, 55, 1, 1, 56, 1, 10, 68, 101,
                98, 117, 103, 82, 97, 110, 103, 101, 1, 100,
                67, 58, 92, 85, 115, 101, 114, 115, 92, 100,
                101, 118, 92, 68, 111, 99, 117, 109, 101, 110,
                116, 115, 92, 67, 111, 100, 101, 92, 83, 119,
                105, 115, 115, 92, 102, 115, 104, 97, 114, 112,
                92, 83, 114, 99, 92, 87, 105, 110, 84, 111,
                111, 108, 46, 67, 108, 105, 101, 110, 116, 46,
                67, 111, 109, 112, 111, 110, 101, 110, 116, 115,
                92, 84, 111, 111, 108, 76, 105, 115, 116, 92,
                84, 111, 111, 108, 76, 105, 115, 116, 84, 111,
                111, 108, 115, 76, 105, 115, 116, 46, 102, 115,
                0, 128, 225, 5, 0, 33, 1, 1, 2, 0,
                1, 1, 1, 2, 2, 1, 0, 1, 1, 2,
                3, 1, 1, 1, 2, 4, 1, 0, 0, 0,
                0, 1, 2, 5, 1, 2, 2, 1, 0, 0,
                0, 4, 6, 1, 7, 0, 1, 0, 4, 2,
                1, 8, 0, 1, 1, 0, 0, 0, 0, 1,
                0, 8, 1, 1, 2, 9, 1, 1, 1, 2,
                10, 1, 0, 1, 1, 2, 11, 1, 1, 1,
                2, 10, 1, 0, 1, 1, 2, 12, 1, 0,
                1, 1, 2, 12, 1, 0, 1, 1, 2, 12,
                1, 0, 1, 1, 2, 12, 1, 0, 0, 0,
                0, 1, 0, 12, 13, 1, 1, 2, 10, 1,
                0, 0, 0, 1, 0, 8, 1, 1, 2, 11,
                1, 1, 1, 2, 10, 1, 0, 1, 1, 2,
                12, 1, 0, 1, 1, 2, 12, 1, 0, 1,
                1, 2, 12, 1, 0, 1, 1, 2, 12, 1,
                0, 0, 0, 1, 0, 12, 14, 1, 1, 2,
                10, 1, 0, 0, 0, 1, 0, 20, 129, 105,
                1, 1, 2, 12, 1, 0, 0, 0, 1, 0,
                20, 44, 1, 1, 2, 12, 1, 0, 0, 0,
                1, 0, 20, 129, 105, 1, 1, 2, 12, 1,
                0, 0, 0, 1, 0, 20, 78, 1, 1, 2,
                12, 1, 0, 0, 0, 0, 0, 0
            })))).Invoke);
            object[] array = Array.Empty<object>();
            // The header text comes from the translation key. The empty array means no format
            // arguments are applied.
            string text = Translator.tran("WT.Tool.cmtCArc", array);
            Fun.Blazor.AttrRenderFragment attrRenderFragment3 = new Fun.Blazor.AttrRenderFragment(new TitledFragment(attrRenderFragment2, text).Invoke);
            // TitledFragment runs the property fragment and then adds Title, so num is index2 + 2.
            int num = attrRenderFragment3.Invoke(comp, builder, index2);
            RenderTreeBuilder obj = builder;
            int num2 = num;
            // The component is captured as Some even when comp is null. MainArcCellTemplate
            // re-wraps it for each row.
            FSharpOption<Microsoft.AspNetCore.Components.IComponent> value = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The cell template shows CArc for each row through MainArcCellTemplate, at the
            // sequence right after Title.
            obj.AddAttribute(num2, "CellTemplate", new RenderFragment<CellContext<LanriNor.Client.Components.ToolList.ToolLists>>(new MainArcCellTemplate(value).Invoke));
            @int = num + 1;
            // Closes the frame opened above. Without it, later frames from the caller would nest
            // inside this column.
            builder.CloseComponent();
            return @int;
        }
    }

    /// <summary>
    /// Writes the captured lambda as the Property attribute at index and returns index + 1. The
    /// component argument is ignored.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ArcPropertyExpressionFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>? PropertyExpression;

        public ArcPropertyExpressionFragment(Expression<Func<LanriNor.Client.Components.ToolList.ToolLists, float?>>? x)
        {
            this.PropertyExpression = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", PropertyExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Invokes the wrapped attribute fragment first, then adds Title at the sequence it returned,
    /// and returns one past that.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ArcTitledFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment? render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string? Title;

        public ArcTitledFragment(Fun.Blazor.AttrRenderFragment? render, string? x)
        {
            this.render = render;
            this.Title = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // A null render throws here before any attribute is written.
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Title", Title);
            return num + 1;
        }
    }

    /// <summary>
    /// Adds Content as a single content frame at index and returns index + 1.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ArcContentFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public object? Content;

        public ArcContentFragment(object? x)
        {
            this.Content = x;
        }

        internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs its node fragment from sequence 0 with the unwrapped component, or with null when the
    /// option is None.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ArcDefaultComponentRender
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment? render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp;

        public ArcDefaultComponentRender(Fun.Blazor.NodeRenderFragment? render, FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(FSharpOption<IComponent>.get_IsSome(comp) ? comp.Value : null, tb, 0);
        }
    }

    /// <summary>
    /// Per-row cell template that renders one formatted value from the row's toolNrNavigation as
    /// text.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ArcCellTemplate
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp;

        public ArcCellTemplate(FSharpOption<Microsoft.AspNetCore.Components.IComponent>? comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<LanriNor.Client.Components.ToolList.ToolLists> ctx)
        {
            // Reads P, not CArc, from toolNrNavigation, with the same non-null requirement on Item
            // and toolNrNavigation, invariant formatting and empty-string fallback for a missing
            // value.
            Fun.Blazor.NodeRenderFragment nodeRenderFragment = new Fun.Blazor.NodeRenderFragment(new ArcContentFragment(((IFormattable?)ctx.Item!.toolNrNavigation.P)?.ToString((string?)null, System.Globalization.CultureInfo.InvariantCulture) ?? "").Invoke);
            // The option passed on is always Some. It holds null when the stored option was None.
            FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp = FSharpOption<IComponent>.Some(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null);
            return new RenderFragment(new ArcDefaultComponentRender(nodeRenderFragment, comp).Invoke);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class I18nCarrier
    {
        /// <summary>
        /// Holds the translator passed to the constructor. Nothing else is stored.
        /// </summary>
        public Fun.Blazor.I18n.I18n I18n;

        public I18nCarrier(Fun.Blazor.I18n.I18n i18n)
        {
            this.I18n = i18n;
        }
    }
}
