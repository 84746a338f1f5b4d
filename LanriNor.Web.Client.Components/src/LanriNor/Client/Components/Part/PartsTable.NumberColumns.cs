/*
 * Builds three MudBlazor data-grid columns for PartBrief rows from small classes that each hold
 * captured state in fields and expose an Invoke matching a render delegate. A column builder opens
 * a PropertyColumn. It chains a property fragment, which adds the "Property" expression, through a
 * titled fragment, which adds the translated "Title". It then adds a "CellTemplate" and closes the
 * component. For each cell the grid asks for, the template turns the row's value into text, hands
 * it to PartsTable.RenderHighlight with the shared hook, and wraps the result in an invoker that
 * replays it with the captured component. Each attribute-writing Invoke uses the sequence number
 * it is given and returns the next free one, so the calls must run in this order between
 * OpenComponent and CloseComponent.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;
using static Microsoft.FSharp.Core.Operators;

namespace LanriNor.Client.Components.Part
{
  public static partial class PartsTable
  {
    internal sealed partial class NullableIdExpression
    {
      public NullableIdExpression(Expression<Func<PartBrief, int?>> propertyExpr)
      {
        this.PropertyExpr = propertyExpr;
      }

      /// <summary>
      /// Writes the stored expression as the column's "Property" parameter and returns index + 1,
      /// so a wrapping fragment can add further attributes after it.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", PropertyExpr);
        return index + 1;
      }
    }

    /// <summary>
    /// Decorates another attribute fragment with a "Title" attribute.
    /// </summary>
    internal sealed class UnrTitledFragment
    {
      /// <summary>
      /// Fragment that writes the attributes preceding the title.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public UnrTitledFragment(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The inner fragment runs first and reports the next free sequence number, so "Property"
        // comes before "Title" and the two never share a number.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", Title);
        return next + 1;
      }
    }

    /// <summary>
    /// Replays a prepared cell node fragment into a row's render tree, passing the component
    /// captured when the column was built.
    /// </summary>
    internal sealed class UnrCellFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public UnrCellFragmentInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // DefaultArg unwraps the option and yields null when it is None. Sequence 0 is used
        // because the fragment fills its own render subtree, whose numbering is separate from the
        // column's.
        render.Invoke(DefaultArg(comp, null!), tb, 0);
      }
    }

    internal sealed class UnrCellTemplateBuilder
    {
      /// <summary>
      /// Shared hook passed to RenderHighlight for every cell this template produces.
      /// </summary>
      public IComponentHook hook;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public UnrCellTemplateBuilder(IComponentHook hook, FSharpOption<IComponent> comp)
      {
        this.hook = hook;
        this.comp = comp;
      }

      /// <summary>
      /// Called by the grid with a row's CellContext. It returns a fragment for that row's cell
      /// rather than rendering immediately.
      /// </summary>
      internal RenderFragment Invoke(CellContext<PartBrief> ctx)
      {
        int? unr = ctx.Item.Unr;
        // A row without a number shows as an empty cell. Invariant culture makes the text
        // independent of the user's number format: -5 becomes "-5" everywhere.
        string text = unr.HasValue ? unr.Value.ToString(CultureInfo.InvariantCulture) : "";

        NodeRenderFragment cell = PartsTable.RenderHighlight(hook, text);
        // The captured component is rewrapped in a new option, so each cell invoker holds its own
        // reference to it.
        FSharpOption<IComponent> owner = new FSharpOption<IComponent>(DefaultArg(comp, null!));
        return new RenderFragment(new UnrCellFragmentInvoker(cell, owner).Invoke);
      }
    }

    internal sealed class UnrColumnBuilder
    {
      /// <summary>
      /// Hook handed on to every cell template this column creates.
      /// </summary>
      public IComponentHook hook;
      /// <summary>
      /// Translator used for the column header.
      /// </summary>
      public I18n i18n;

      public UnrColumnBuilder(IComponentHook hook, I18n i18n)
      {
        this.hook = hook;
        this.i18n = i18n;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // With index = 10, the component opens at 10, Property takes 11, Title 12 and CellTemplate
        // 13, and the method returns 14 for the caller's next frame.
        builder.OpenComponent<PropertyColumn<PartBrief, int?>>(index);
        Expression<Func<PartBrief, int?>> property = x => x.Unr;
        AttrRenderFragment propertyAttr = new AttrRenderFragment(new NullableIdExpression(property).Invoke);
        // The header text is looked up through i18n on every Invoke rather than stored in the
        // builder.
        string title = i18n.tran("WT.Part.cmtUNr");
        AttrRenderFragment titledAttr = new AttrRenderFragment(new UnrTitledFragment(propertyAttr, title).Invoke);
        int next = titledAttr.Invoke(comp, builder, index + 1);
        // The rendering component is kept here because the grid later invokes cell fragments
        // without it, and RenderHighlight's fragment needs it.
        FSharpOption<IComponent> owner = new FSharpOption<IComponent>(comp);
        // A new template delegate is made on each column render, capturing the current hook and
        // component.
        builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new UnrCellTemplateBuilder(hook, owner).Invoke));
        // Ends the PropertyColumn frame; every attribute for it has to be added before this call.
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Same role as NullableIdExpression, but for a string-valued property.
    /// </summary>
    internal sealed class UidPropertyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<PartBrief, string>> PropertyExpr;

      public UidPropertyFragment(Expression<Func<PartBrief, string>> propertyExpr)
      {
        this.PropertyExpr = propertyExpr;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", PropertyExpr);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds the "Title" attribute after whatever the wrapped fragment writes, returning the number
    /// after it.
    /// </summary>
    internal sealed class UidTitledFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public UidTitledFragment(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", Title);
        return next + 1;
      }
    }

    /// <summary>
    /// Replays the highlighted Uid cell with the stored component at sequence 0 of the cell's own
    /// subtree.
    /// </summary>
    internal sealed class UidCellFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public UidCellFragmentInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        render.Invoke(DefaultArg(comp, null!), tb, 0);
      }
    }

    internal sealed class UidCellTemplateBuilder
    {
      public IComponentHook hook;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public UidCellTemplateBuilder(IComponentHook hook, FSharpOption<IComponent> comp)
      {
        this.hook = hook;
        this.comp = comp;
      }

      internal RenderFragment Invoke(CellContext<PartBrief> x)
      {
        // Uid is passed through unchanged; unlike the Unr cell, no empty-string substitution
        // happens here.
        NodeRenderFragment cell = PartsTable.RenderHighlight(hook, x.Item.Uid);
        var target = DefaultArg(comp, null!);
        FSharpOption<IComponent> owner = new FSharpOption<IComponent>(target);
        return new RenderFragment(new UidCellFragmentInvoker(cell, owner).Invoke);
      }
    }

    internal sealed class UidColumnBuilder
    {
      public IComponentHook hook;
      public I18n i18n;

      public UidColumnBuilder(IComponentHook hook, I18n i18n)
      {
        this.hook = hook;
        this.i18n = i18n;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Same layout as the Unr column: starting at index 0, sequence numbers 0 to 3 are used and
        // 4 is returned.
        builder.OpenComponent<PropertyColumn<PartBrief, string>>(index);
        Expression<Func<PartBrief, string>> property = x => x.Uid;
        AttrRenderFragment propertyAttr = new AttrRenderFragment(new UidPropertyFragment(property).Invoke);
        // Header key differs from the Unr column's; the rest of the column setup is identical
        // apart from the property.
        string title = i18n.tran("WT.Part.cmtUID");
        AttrRenderFragment titledAttr = new AttrRenderFragment(new UidTitledFragment(propertyAttr, title).Invoke);
        int next = titledAttr.Invoke(comp, builder, index + 1);
        FSharpOption<IComponent> owner = new FSharpOption<IComponent>(comp);
        builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new UidCellTemplateBuilder(hook, owner).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Supplies the Mid expression as the column's "Property" parameter and returns index + 1.
    /// </summary>
    internal sealed class MidPropertyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<PartBrief, string>> PropertyExpr;

      public MidPropertyFragment(Expression<Func<PartBrief, string>> propertyExpr)
      {
        this.PropertyExpr = propertyExpr;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", PropertyExpr);
        return index + 1;
      }
    }

    /// <summary>
    /// Appends the Mid header's "Title" right after the property attribute's sequence number.
    /// </summary>
    internal sealed class MidTitledFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public MidTitledFragment(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", Title);
        return next + 1;
      }
    }

    /// <summary>
    /// Replays the highlighted Mid cell into the row's render tree with the captured component.
    /// </summary>
    internal sealed class MidCellFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public MidCellFragmentInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        render.Invoke(DefaultArg(comp, null!), tb, 0);
      }
    }

    internal sealed class MidCellTemplateBuilder
    {
      public IComponentHook hook;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public MidCellTemplateBuilder(IComponentHook hook, FSharpOption<IComponent> comp)
      {
        this.hook = hook;
        this.comp = comp;
      }

      internal RenderFragment Invoke(CellContext<PartBrief> x)
      {
        // Mid reaches RenderHighlight as the row holds it, with no conversion, just as the Uid
        // cell passes Uid.
        NodeRenderFragment cell = PartsTable.RenderHighlight(hook, x.Item.Mid);
        var target = DefaultArg(comp, null!);
        FSharpOption<IComponent> owner = new FSharpOption<IComponent>(target);
        return new RenderFragment(new MidCellFragmentInvoker(cell, owner).Invoke);
      }
    }

    internal sealed partial class MidColumn
    {
      /// <summary>
      /// Hook and translator pair, the same kind of state the Unr and Uid column builders capture.
      /// </summary>
      public IComponentHook hook;
      public I18n i18n;

      public MidColumn(IComponentHook hook, I18n i18n)
      {
        this.hook = hook;
        this.i18n = i18n;
      }
    }
  }
}
