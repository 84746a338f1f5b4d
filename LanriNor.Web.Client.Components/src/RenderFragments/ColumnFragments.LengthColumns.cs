/*
 * Builds MudBlazor PropertyColumn definitions for a data grid of ToolParts rows: a text column for
 * the part description and two nullable-double columns read from partBrief.Dmc and
 * partBrief.Clength. Each column holder opens the component and then chains small holder objects.
 * Each holder's Invoke writes to the RenderTreeBuilder at the sequence number it is given and
 * returns the next one, so each step starts where the previous one stopped. In the Dmc and length
 * columns the Property expression comes first, then the translated Title, then a CellTemplate, and
 * CloseComponent ends the column. The cell templates turn each row's number into invariant-culture
 * text and wrap it in a RenderFragment that renders it as plain content, carrying the hosting
 * component along as an F# option.
 */
namespace RenderFragments
{
  using System;
  using System.Globalization;
  using System.Linq.Expressions;
  using MudBlazor;

  internal static partial class ColumnFragments
  {
    internal sealed partial class DescriptColumnHolder
    {
      /// <summary>
      /// Renders the description column for a string property and returns the sequence number after
      /// its CellTemplate, so the caller can keep numbering siblings. The title is looked up
      /// through the Translator member on every call, so a changed language shows on the next
      /// render.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The generic value type must match the selector's return type; because the selector
        // travels as an object attribute, a mismatch would only surface at runtime.
        builder.OpenComponent<global::MudBlazor.PropertyColumn<LanriNor.Client.Components.Tool.ToolParts, string>>(index);
        // The component frame itself takes index, so the attributes start one higher.
        int item = index + 1;
        // Kept as an expression tree rather than a compiled delegate, because PropertyColumn takes
        // it as its Property parameter.
        Expression<Func<LanriNor.Client.Components.Tool.ToolParts, string>> selector = x => x.partBrief.Descript;
        global::Fun.Blazor.AttrRenderFragment render = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments.DesignPropertySelector(selector).Invoke);
        string title = this.Translator.tran("WT.Part.txtDescript", global::System.Array.Empty<object>());
        global::Fun.Blazor.AttrRenderFragment titled = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments.DescriptTitledFragment(render, title).Invoke);
        // Runs the property and title fragments in order; next is whatever number they leave, and
        // the CellTemplate uses it.
        int next = titled.Invoke(comp, builder, item);
        // The hosting component is wrapped as Some so the cell template can unwrap it later with
        // DefaultArg.
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // The template is created once per column render, and the grid then calls it for each row
        // with that row's CellContext.
        builder.AddAttribute(next, "CellTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment<CellContext<LanriNor.Client.Components.Tool.ToolParts>>(new ColumnFragments.DescriptCellTemplateFactory(component).Invoke));
        int result = next + 1;
        // Must come after the last attribute; anything added after CloseComponent no longer
        // belongs to the column.
        builder.CloseComponent();
        return result;
      }
    }

    /// <summary>
    /// Holds the Dmc selector so that its Invoke can serve as an AttrRenderFragment. It writes the
    /// Property attribute at the given number and returns the following one.
    /// </summary>
    [Serializable]
    internal sealed class DmcPropertyArg
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Expression<Func<LanriNor.Client.Components.Tool.ToolParts, System.Double?>> Selector;

      public DmcPropertyArg(Expression<Func<LanriNor.Client.Components.Tool.ToolParts, System.Double?>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object)this.Selector);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps another attribute fragment: the wrapped one runs first, and Title takes the number it
    /// returns. Starting at 6 with a one-attribute inner fragment, the inner attribute goes at 6,
    /// Title at 7, and 8 is returned.
    /// </summary>
    [Serializable]
    internal sealed class TitledFragment2
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public TitledFragment2(global::Fun.Blazor.AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int item = this.render(comp, builder, index);
        builder.AddAttribute(item, "Title", (object)this.Title);
        return item + 1;
      }
    }

    /// <summary>
    /// Writes its stored value as a single content frame, using exactly one sequence number.
    /// </summary>
    [Serializable]
    internal sealed class ContentFragment3
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;

      public ContentFragment3(object content)
      {
        this.Content = content;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment, which needs a component and a start number, to the plain
    /// RenderFragment shape, which only receives a builder.
    /// </summary>
    [Serializable]
    internal sealed class ComponentRootFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment render;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public ComponentRootFragment(global::Fun.Blazor.NodeRenderFragment render, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // Numbering starts at 0 inside this fragment, and the returned number is dropped because
        // nothing follows the content. When comp is None, the node fragment receives null as its
        // component.
        int item = this.render(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Produces the per-row cell content for the Dmc column from that row's partBrief.Dmc.
    /// </summary>
    [Serializable]
    internal sealed class DmcCellTemplate
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public DmcCellTemplate(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.comp = comp;
      }

      internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<LanriNor.Client.Components.Tool.ToolParts> ctx)
      {
        // Reading this needs ctx.Item and its partBrief to be non-null; Dmc itself may be null.
        System.Double? value = ctx.Item.partBrief.Dmc;
        object boxed = value;
        string text;
        // A nullable that has a value boxes to a plain double, which is IFormattable; a null
        // nullable boxes to null and goes to the else branch.
        if (boxed is IFormattable formattable)
        {
          // The invariant culture keeps the decimal point fixed: 12.5 renders as "12.5" even where
          // the current culture would write "12,5".
          text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
        }
        else
        {
          // Reached only for a null value, whose ToString gives an empty string, so the cell shows
          // nothing.
          text = value.ToString() ?? "";
        }
        global::Fun.Blazor.NodeRenderFragment render = new global::Fun.Blazor.NodeRenderFragment(new ColumnFragments.ContentFragment3((object)text).Invoke);
        // Unwraps the component, or null for None, and wraps it again, so the root fragment always
        // receives a Some.
        global::Microsoft.AspNetCore.Components.IComponent defaultArg = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent) null);
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(defaultArg);
        return new global::Microsoft.AspNetCore.Components.RenderFragment(new ColumnFragments.ComponentRootFragment(render, comp).Invoke);
      }
    }

    /// <summary>
    /// Column holder for the Dmc value. It takes the same steps as the description column, but
    /// typed double? and with its own title key.
    /// </summary>
    [Serializable]
    internal sealed class DmcColumn
    {
      public Fun.Blazor.I18n.I18n Translator;

      public DmcColumn(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The double? generic argument must match the Dmc selector's return type below.
        builder.OpenComponent<global::MudBlazor.PropertyColumn<LanriNor.Client.Components.Tool.ToolParts, System.Double?>>(index);
        int item = index + 1;
        Expression<Func<LanriNor.Client.Components.Tool.ToolParts, System.Double?>> selector = x => x.partBrief.Dmc;
        global::Fun.Blazor.AttrRenderFragment render = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments.DmcPropertyArg(selector).Invoke);
        string title = this.Translator.tran("WT.PartSearchClass.cmtDMC", global::System.Array.Empty<object>());
        global::Fun.Blazor.AttrRenderFragment titled = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments.TitledFragment2(render, title).Invoke);
        // Worked example with index 5: the component frame is at 5, Property at 6, Title at 7, so
        // next is 8. The CellTemplate then uses 8, and 9 is returned.
        int next = titled.Invoke(comp, builder, item);
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // Each row's cell is rendered by DmcCellTemplate rather than by the column's default
        // display of the value.
        builder.AddAttribute(next, "CellTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment<CellContext<LanriNor.Client.Components.Tool.ToolParts>>(new ColumnFragments.DmcCellTemplate(component).Invoke));
        int result = next + 1;
        builder.CloseComponent();
        return result;
      }
    }

    /// <summary>
    /// Has the same role as DmcPropertyArg, but carries the Clength selector.
    /// </summary>
    [Serializable]
    internal sealed class LengthPropertyArg
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Expression<Func<LanriNor.Client.Components.Tool.ToolParts, System.Double?>> Selector;

      public LengthPropertyArg(Expression<Func<LanriNor.Client.Components.Tool.ToolParts, System.Double?>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object)this.Selector);
        return index + 1;
      }
    }

    /// <summary>
    /// Behaves like TitledFragment2: the inner fragment runs first, and Title takes the number it
    /// returns.
    /// </summary>
    [Serializable]
    internal sealed class TitledLengthFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public TitledLengthFragment(global::Fun.Blazor.AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int item = this.render(comp, builder, index);
        builder.AddAttribute(item, "Title", (object)this.Title);
        return item + 1;
      }
    }

    /// <summary>
    /// Behaves like ContentFragment3: one content frame, one sequence number.
    /// </summary>
    [Serializable]
    internal sealed class LengthContentFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;

      public LengthContentFragment(object content)
      {
        this.Content = content;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Root adapter for length cells. It behaves like ComponentRootFragment: numbering starts at 0,
    /// the returned number is dropped, and None turns into a null component.
    /// </summary>
    [Serializable]
    internal sealed class LengthComponentRootFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment render;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public LengthComponentRootFragment(global::Fun.Blazor.NodeRenderFragment render, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        int item = this.render(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Formats partBrief.Clength for each row. A null length gives an empty cell, and a value such
    /// as 1250.75 gives "1250.75" whatever the current culture.
    /// </summary>
    [Serializable]
    internal sealed class LengthCellTemplate
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public LengthCellTemplate(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.comp = comp;
      }

      internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<LanriNor.Client.Components.Tool.ToolParts> ctx)
      {
        // As in the Dmc template, ctx.Item and its partBrief must be non-null, but Clength may be
        // null.
        System.Double? value = ctx.Item.partBrief.Clength;
        object boxed = value;
        string text;
        // A null Clength boxes to null, fails this test and falls through to the empty-string
        // branch.
        if (boxed is IFormattable formattable)
        {
          text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
        }
        else
        {
          text = value.ToString() ?? "";
        }
        global::Fun.Blazor.NodeRenderFragment render = new global::Fun.Blazor.NodeRenderFragment(new ColumnFragments.LengthContentFragment((object)text).Invoke);
        global::Microsoft.AspNetCore.Components.IComponent defaultArg = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent) null);
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(defaultArg);
        return new global::Microsoft.AspNetCore.Components.RenderFragment(new ColumnFragments.LengthComponentRootFragment(render, comp).Invoke);
      }
    }

    /// <summary>
    /// Builds the length column. Its numbering and step order match DmcColumn, so it uses four
    /// sequence numbers starting at index.
    /// </summary>
    [Serializable]
    internal sealed class LengthColumn
    {
      public Fun.Blazor.I18n.I18n Translator;

      public LengthColumn(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.PropertyColumn<LanriNor.Client.Components.Tool.ToolParts, System.Double?>>(index);
        int item = index + 1;
        Expression<Func<LanriNor.Client.Components.Tool.ToolParts, System.Double?>> selector = x => x.partBrief.Clength;
        global::Fun.Blazor.AttrRenderFragment render = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments.LengthPropertyArg(selector).Invoke);
        // The title is translated on every Invoke, not cached in the holder.
        string title = this.Translator.tran("WT.PartSearchClass.cmtLColl", global::System.Array.Empty<object>());
        global::Fun.Blazor.AttrRenderFragment titled = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments.TitledLengthFragment(render, title).Invoke);
        // Leaves next at index + 3, the slot the CellTemplate attribute needs.
        int next = titled.Invoke(comp, builder, item);
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // LengthCellTemplate receives the same Some-wrapped component that is passed to this
        // Invoke.
        builder.AddAttribute(next, "CellTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment<CellContext<LanriNor.Client.Components.Tool.ToolParts>>(new ColumnFragments.LengthCellTemplate(component).Invoke));
        int result = next + 1;
        builder.CloseComponent();
        return result;
      }
    }
  }
}
