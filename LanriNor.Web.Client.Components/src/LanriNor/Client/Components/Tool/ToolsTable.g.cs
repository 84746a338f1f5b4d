using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using System;
using System.Globalization;
using System.Linq.Expressions;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Tool;

public static partial class ToolsTable
{
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SortNodeRenderer {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
        public SortNodeRenderer(
      global::Fun.Blazor.NodeRenderFragment render,
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
            this.render = render;
            this.comp = comp;
        }
        internal void Invoke(
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          tb) {
            int a = this.render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CellSortTemplate {
        public global::Fun.Blazor.IComponentHook hook;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
        public CellSortTemplate(
      global::Fun.Blazor.IComponentHook hook,
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
            this.hook = hook;
            this.comp = comp;
        }
        internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(
          global::MudBlazor.CellContext<ToolBrief> x) {
            var x_1 = ToolsTable.RenderHighlightedText(this.hook, x.Item.Sort);
            var comp_1 = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null);
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp_2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp_1);
            return new global::Microsoft.AspNetCore.Components.RenderFragment(new ToolsTable.SortNodeRenderer(x_1, comp_2).Invoke);
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SortColumnBuilder {
        public global::Fun.Blazor.IComponentHook hook;
        public global::Fun.Blazor.I18n.I18n Localizer;
        public SortColumnBuilder(
      global::Fun.Blazor.IComponentHook hook,
      global::Fun.Blazor.I18n.I18n i18n) {
            this.hook = hook;
            this.Localizer = i18n;
        }
        internal int Invoke(
          global::Microsoft.AspNetCore.Components.IComponent comp,
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          builder,
          int index) {
            builder.OpenComponent<global::MudBlazor.PropertyColumn<ToolBrief, string>>(index);
            int a;
            int b = index + 1;
            global::Fun.Blazor.AttrRenderFragment c;
            global::Fun.Blazor.AttrRenderFragment e;
            global::System.Linq.Expressions.Expression<global::System.Func<ToolBrief, string>> f = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<ToolBrief, string>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<ToolBrief, string>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(d.o.Client.Components.Tool.ToolsTable), new global::System.Type[]
            {
  typeof (ToolBrief),
  typeof (global::System.Func<,>),
  typeof (string),
  typeof (global::System.Tuple<,>),
  typeof (global::System.Tuple<,,,,>),
  typeof (int),
            }, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 4, 83, 111, 114, 116, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 92, 84, 111, 111, 108, 115, 84, 97, 98, 108, 101, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 128, 164, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 32, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 128, 164, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 49, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0 })));
            e = new global::Fun.Blazor.AttrRenderFragment(new ToolsTable.TextPropertyFragment(f).Invoke);
            string h = this.Localizer.tran("WT.Tool.cmtSort", global::System.Array.Empty<object>());
            c = new global::Fun.Blazor.AttrRenderFragment(new ToolsTable.TextTitleFragment(e, h).Invoke);
            int i = c.Invoke(comp, builder, b);
            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder l = builder;
            int p = i;
            string q = "CellTemplate";
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> k = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            l.AddAttribute(p, q, (object)new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<ToolBrief>>(new ToolsTable.CellSortTemplate(this.hook, k).Invoke));
            a = i + 1;
            builder.CloseComponent();
            return a;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ColumnExpression {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Linq.Expressions.Expression<global::System.Func<ToolBrief, int?>> Expression;
        public ColumnExpression(
      global::System.Linq.Expressions.Expression<global::System.Func<ToolBrief, int?>> x) {
            this.Expression = x;
        }
        internal int Invoke(
          global::Microsoft.AspNetCore.Components.IComponent comp,
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          builder,
          int index) {
            builder.AddAttribute(index, "Property", (object)this.Expression);
            return index + 1;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TitledFragment {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Title;
        public TitledFragment(
      global::Fun.Blazor.AttrRenderFragment render,
      string x) {
            this.render = render;
            this.Title = x;
        }
        internal int Invoke(
          global::Microsoft.AspNetCore.Components.IComponent comp,
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          builder,
          int index) {
            int a = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "Title", (object)this.Title);
            return a + 1;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class OptionalComponentRenderer {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
        public OptionalComponentRenderer(
      global::Fun.Blazor.NodeRenderFragment render,
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
            this.render = render;
            this.comp = comp;
        }
        internal void Invoke(
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          tb) {
            int a = this.render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TNumberCellTemplate {
        public global::Fun.Blazor.IComponentHook hook;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
        public TNumberCellTemplate(
      global::Fun.Blazor.IComponentHook hook,
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
            this.hook = hook;
            this.comp = comp;
        }
        internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(
          global::MudBlazor.CellContext<ToolBrief> ctx) {
            var p = this.hook;
            global::Fun.Blazor.NodeRenderFragment a;
            int? b = ctx.Item.TNumber;
            object c = (object)b;
            global::System.IFormattable
            e = c as global::System.IFormattable;
            global::System.IFormattable
            f;
            string h;
            int? i;
            string
            q;
            if ((object)e != null) {
                f = e;
                h = f.ToString((string)null, (global::System.IFormatProvider)global::System.Globalization.CultureInfo.InvariantCulture);
                if (h == null) {
                    q = "";
                } else {
                    q = h;
                }
            } else {
                i = b;
                h = i.ToString();
                if (h == null) {
                    q = "";
                } else {
                    q = h;
                }
            }
            a = ToolsTable.RenderHighlightedText(p, q);
            var k = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null);
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> l = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(k);
            return new global::Microsoft.AspNetCore.Components.RenderFragment(new ToolsTable.OptionalComponentRenderer(a, l).Invoke);
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TNumberColumnBuilder {
        public global::Fun.Blazor.IComponentHook hook;
        public global::Fun.Blazor.I18n.I18n Localizer;
        public TNumberColumnBuilder(
      global::Fun.Blazor.IComponentHook hook,
      global::Fun.Blazor.I18n.I18n i18n) {
            this.hook = hook;
            this.Localizer = i18n;
        }
        internal int Invoke(
          global::Microsoft.AspNetCore.Components.IComponent comp,
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          builder,
          int index) {
            builder.OpenComponent<global::MudBlazor.PropertyColumn<ToolBrief, int?>>(index);
            int a;
            int b = index + 1;
            global::Fun.Blazor.AttrRenderFragment c;
            global::Fun.Blazor.AttrRenderFragment e;
            global::System.Linq.Expressions.Expression<global::System.Func<ToolBrief, int?>> f = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<ToolBrief, int?>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<ToolBrief, int?>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(d.o.Client.Components.Tool.ToolsTable), new global::System.Type[7]
            {
  typeof (ToolBrief),
  typeof (global::System.Func<,>),
  typeof (global::System.Nullable<>),
  typeof (int),
  typeof (global::System.Tuple<,>),
  typeof (string),
  typeof (global::System.Tuple<,,,,>),
            }, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 7, 84, 78, 117, 109, 98, 101, 114, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 92, 84, 111, 111, 108, 115, 84, 97, 98, 108, 101, 46, 102, 115, 0, 128, 217, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 128, 170, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 32, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 128, 170, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 0 })));
            e = new global::Fun.Blazor.AttrRenderFragment(new ToolsTable.ColumnExpression(f).Invoke);
            string h = this.Localizer.tran("WT.Tool.cmtTNr", global::System.Array.Empty<object>());
            c = new global::Fun.Blazor.AttrRenderFragment(new ToolsTable.TitledFragment(e, h).Invoke);
            int i = c.Invoke(comp, builder, b);
            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder l = builder;
            int p = i;
            string q = "CellTemplate";
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> k = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            l.AddAttribute(p, q, (object)new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<ToolBrief>>(new ToolsTable.TNumberCellTemplate(this.hook, k).Invoke));
            a = i + 1;
            builder.CloseComponent();
            return a;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DateExpression {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Linq.Expressions.Expression<global::System.Func<ToolBrief, global::System.DateTime?>> Expression;
        public DateExpression(
      global::System.Linq.Expressions.Expression<global::System.Func<ToolBrief, global::System.DateTime?>> x) {
            this.Expression = x;
        }
        internal int Invoke(
          global::Microsoft.AspNetCore.Components.IComponent comp,
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          builder,
          int index) {
            builder.AddAttribute(index, "Property", (object)this.Expression);
            return index + 1;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DateTitledFragment {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Title;
        public DateTitledFragment(
      global::Fun.Blazor.AttrRenderFragment render,
      string x) {
            this.render = render;
            this.Title = x;
        }
        internal int Invoke(
          global::Microsoft.AspNetCore.Components.IComponent comp,
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          builder,
          int index) {
            int a = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "Title", (object)this.Title);
            return a + 1;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentFragment {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;
        public ContentFragment(object x) {
            this.Content = x;
        }
        internal int Invoke(
          global::Microsoft.AspNetCore.Components.IComponent _arg7,
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          builder,
          int index) {
            builder.AddContent(index, this.Content);
            return index + 1;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentRenderer {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment render;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
        public ComponentFragmentRenderer(
      global::Fun.Blazor.NodeRenderFragment render,
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
            this.render = render;
            this.comp = comp;
        }
        internal void Invoke(
          global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder
          tb) {
            int a = this.render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class ComponentHolder {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
        public ComponentHolder(
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
            this.comp = comp;
        }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class LocalizerHolder {
        public global::Fun.Blazor.I18n.I18n Localizer;
        public LocalizerHolder(
      global::Fun.Blazor.I18n.I18n i18n) {
            this.Localizer = i18n;
        }
    }
}
