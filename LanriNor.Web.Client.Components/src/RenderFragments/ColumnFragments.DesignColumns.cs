/*
 * Builds MudBlazor PropertyColumn components for a data grid of ToolParts rows, showing the Mid
 * and Design fields of each row's partBrief, and also supplies a per-row cell template for its
 * Descript field. A column builder opens the column and passes a running sequence index through a
 * chain of attribute fragments. The "Property" selector is written first, then a translated
 * "Title", then a "CellTemplate" delegate. Each fragment returns the next free index so the
 * following frame gets a unique sequence number. When the grid renders a cell, a template factory
 * wraps that row's field value in a content fragment and a node invoker that writes it into the
 * cell's builder.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  internal static partial class ColumnFragments
  {
    internal sealed partial class PropertySelectorAttribute
    {
      /// <summary>
      /// Writes the stored property expression as the column's "Property" parameter at the given
      /// index and uses up exactly one sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", PropertyExpression);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps another attribute fragment so that its attributes come first and "Title" lands on the
    /// index that fragment returns.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitledAttributeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public TitledAttributeFragment(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      /// <summary>
      /// With index 11 and an inner fragment that writes one attribute, the inner call returns 12,
      /// Title is written at 12, and 13 is returned for the next frame.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", Title);
        return next + 1;
      }
    }

    /// <summary>
    /// Holds one cell value to be written as a content frame in the Mid cell.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentFragment2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentFragment2(object content)
      {
        this.Content = content;
      }

      /// <summary>
      /// Consumes a single sequence number, so it returns index + 1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a three-argument node fragment to the one-argument RenderFragment shape that Blazor
    /// invokes with only a builder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public NodeFragmentInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // DefaultArg gives null when comp is None. Numbering starts at 0 because the cell content
        // is rendered through a separate RenderFragment, and the returned next index is not
        // needed.
        render.Invoke(Operators.DefaultArg<IComponent>(comp, null!), tb, 0);
      }
    }

    /// <summary>
    /// Produces the Mid cell template. The grid calls Invoke with a CellContext for each row it
    /// renders.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CellTemplateFactory
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public CellTemplateFactory(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<LanriNor.Client.Components.Tool.ToolParts> ctx)
      {
        NodeRenderFragment content;
        // Reads the value directly from the row item rather than through the column's Property
        // expression. The cell text therefore depends on partBrief as it is at render time.
        string mid = ctx.Item.partBrief.Mid;
        object value = mid;
        content = new NodeRenderFragment(new ColumnFragments.ContentFragment2(value).Invoke);
        // The option is unwrapped and wrapped again as Some, so the node invoker always gets Some.
        // It may hold null if comp was None.
        IComponent component = Operators.DefaultArg<IComponent>(comp, null!);
        FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(component);
        return new Microsoft.AspNetCore.Components.RenderFragment(new ColumnFragments.NodeFragmentInvoker(content, someComponent).Invoke);
      }
    }

    /// <summary>
    /// Renders the whole Mid column as one component frame. It keeps the translator so the title is
    /// looked up on every render.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MidColumnBuilder
    {
      public Fun.Blazor.I18n.I18n Translator;

      public MidColumnBuilder(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }

      /// <summary>
      /// Frames used with a starting index of 10: OpenComponent at 10, Property at 11, Title at 12
      /// and CellTemplate at 13. It returns 14 to the caller.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<PropertyColumn<LanriNor.Client.Components.Tool.ToolParts, string>>(index);
        int next;
        // Attributes must follow OpenComponent with higher sequence numbers and come before any
        // child content or CloseComponent.
        int attrIndex = index + 1;
        AttrRenderFragment titleAttr, propertyAttr;
        // The expression tree is passed to PropertyColumn as its Property parameter, rather than
        // as a compiled delegate.
        Expression<Func<LanriNor.Client.Components.Tool.ToolParts, string>> selector = part => part.partBrief.Mid;
        propertyAttr = new AttrRenderFragment(new ColumnFragments.PropertySelectorAttribute(selector).Invoke);
        // The title comes from the translator on each Invoke, so a change of language shows up on
        // the next render.
        string title = Translator.tran("WTR.Commissions.txtMID");
        titleAttr = new AttrRenderFragment(new ColumnFragments.TitledAttributeFragment(propertyAttr, title).Invoke);
        // Runs the Property-then-Title chain and receives the index after the Title attribute.
        int cellIndex = titleAttr.Invoke(comp, builder, attrIndex);
        // Captures the current comp as Some so each cell template can pass it on to the content
        // fragment.
        builder.AddAttribute(cellIndex, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<LanriNor.Client.Components.Tool.ToolParts>>(new CellTemplateFactory(FSharpOption<IComponent>.Some(comp)).Invoke));
        next = cellIndex + 1;
        // Every OpenComponent needs a matching CloseComponent, or the frames of later siblings
        // would be nested inside this column.
        builder.CloseComponent();
        return next;
      }
    }

    /// <summary>
    /// Holds the Design selector and writes it as the "Property" parameter, using one sequence
    /// number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PropertySelectorHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LanriNor.Client.Components.Tool.ToolParts, string>> Selector;

      public PropertySelectorHolder(Expression<Func<LanriNor.Client.Components.Tool.ToolParts, string>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Selector);
        return index + 1;
      }
    }

    /// <summary>
    /// Design-column counterpart of the title wrapper: inner attributes first, then "Title" at the
    /// returned index, then returns one past it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitledDesignFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public TitledDesignFragment(AttrRenderFragment render, string title)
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
    /// Writes the Design value of one row as a single content frame and returns index + 1.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DesignContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public DesignContentFragment(object content)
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
    /// Lets Blazor call the Design content fragment with only a builder. It supplies comp, or null
    /// for None, and starts at sequence 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DesignNodeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DesignNodeFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        render.Invoke(Operators.DefaultArg<IComponent>(comp, null!), tb, 0);
      }
    }

    /// <summary>
    /// Creates the Design cell for each row from that row's current partBrief.Design.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DesignCellTemplateFactory
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DesignCellTemplateFactory(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<LanriNor.Client.Components.Tool.ToolParts> ctx)
      {
        NodeRenderFragment content;
        // The value is boxed to object because the content fragment stores and writes any object.
        string design = ctx.Item.partBrief.Design;
        object value = design;
        content = new NodeRenderFragment(new ColumnFragments.DesignContentFragment(value).Invoke);
        // None becomes Some(null) here, in the same way as in the Mid factory.
        IComponent component = Operators.DefaultArg<IComponent>(comp, null!);
        FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(component);
        return new Microsoft.AspNetCore.Components.RenderFragment(new ColumnFragments.DesignNodeFragment(content, someComponent).Invoke);
      }
    }

    /// <summary>
    /// Renders the Design column with the same frame layout as the Mid column: four sequence
    /// numbers, from index through index + 3.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DesignColumnBuilder
    {
      public Fun.Blazor.I18n.I18n Translator;

      public DesignColumnBuilder(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<PropertyColumn<LanriNor.Client.Components.Tool.ToolParts, string>>(index);
        int next;
        int attrIndex = index + 1;
        AttrRenderFragment titleAttr, propertyAttr;
        // This selector fixes the column's value type to string, which matches the PropertyColumn
        // type arguments.
        Expression<Func<LanriNor.Client.Components.Tool.ToolParts, string>> selector = part => part.partBrief.Design;
        propertyAttr = new AttrRenderFragment(new ColumnFragments.PropertySelectorHolder(selector).Invoke);
        // The title key is looked up on every Invoke, so translation changes appear on the next
        // render.
        string title = Translator.tran("WT.Tool.cmtDesign");
        titleAttr = new AttrRenderFragment(new ColumnFragments.TitledDesignFragment(propertyAttr, title).Invoke);
        // Starts the attribute chain right after the OpenComponent frame.
        int cellIndex = titleAttr.Invoke(comp, builder, attrIndex);
        // Gives the grid a factory that is called once for each rendered row. Each call builds a
        // new pair of content and node fragments.
        builder.AddAttribute(cellIndex, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<LanriNor.Client.Components.Tool.ToolParts>>(new DesignCellTemplateFactory(FSharpOption<IComponent>.Some(comp)).Invoke));
        next = cellIndex + 1;
        builder.CloseComponent();
        return next;
      }
    }

    /// <summary>
    /// Writes a ToolParts-to-string expression as the "Property" parameter at the given index and
    /// returns the following index.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DesignPropertySelector
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LanriNor.Client.Components.Tool.ToolParts, string>> Selector;

      public DesignPropertySelector(Expression<Func<LanriNor.Client.Components.Tool.ToolParts, string>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Selector);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps an attribute fragment and adds "Title" at whatever index that fragment returns, so the
    /// title always follows the wrapped attributes.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DescriptTitledFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public DescriptTitledFragment(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      /// <summary>
      /// The returned value is one past the Title frame, which gives the caller the next free
      /// sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", Title);
        return next + 1;
      }
    }

    /// <summary>
    /// Holds the Descript text of one row and writes it as one content frame.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DescriptContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public DescriptContentFragment(object content)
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
    /// Bridges the Descript content fragment to Blazor's builder-only RenderFragment. The component
    /// argument is null when comp is None.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DescriptNodeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DescriptNodeFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        render.Invoke(Operators.DefaultArg<IComponent>(comp, null!), tb, 0);
      }
    }

    /// <summary>
    /// Builds the Descript cell for each row the grid renders.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DescriptCellTemplateFactory
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DescriptCellTemplateFactory(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<LanriNor.Client.Components.Tool.ToolParts> ctx)
      {
        NodeRenderFragment content;
        // The value is taken straight from the row item, so it always matches the row being
        // rendered.
        string descript = ctx.Item.partBrief.Descript;
        object value = descript;
        content = new NodeRenderFragment(new ColumnFragments.DescriptContentFragment(value).Invoke);
        IComponent component = Operators.DefaultArg<IComponent>(comp, null!);
        FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(component);
        // The component is wrapped in Some again before it reaches the node fragment, so the node
        // fragment never receives None.
        return new Microsoft.AspNetCore.Components.RenderFragment(new ColumnFragments.DescriptNodeFragment(content, someComponent).Invoke);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class DescriptColumnHolder
    {
      /// <summary>
      /// Translator stored for looking up the title of the Descript column.
      /// </summary>
      public Fun.Blazor.I18n.I18n Translator;

      public DescriptColumnHolder(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }
    }
  }
}
