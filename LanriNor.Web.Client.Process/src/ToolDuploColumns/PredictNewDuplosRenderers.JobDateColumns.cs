/*
 * Builds MudBlazor data-grid columns for PredictedFactoryNewDuploBundle rows out of small
 * Fun.Blazor attribute and node render fragments. Each column class opens a PropertyColumn and
 * chains attribute builders, first the property selector and then a localized title. Some columns
 * also attach a per-cell template before closing the component. Every Invoke takes the next free
 * RenderTreeBuilder sequence number and returns the number after its last frame, so one builder's
 * result becomes the next builder's start. The chip helpers assemble a MudChip from attribute and
 * content fragments in the same numbered way.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Linq.Expressions;
using LanriNor.Client.Process.PredictNewDuplos;

namespace ToolDuploColumns
{
  internal static partial class PredictNewDuplosRenderers
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExpectedStartDateColumn
    {
      /// <summary>
      /// Used on each Invoke to look up the column title by a fixed resource key, so the title
      /// follows the current language whenever the column is rebuilt.
      /// </summary>
      public Fun.Blazor.I18n.I18n Translator;

      public ExpectedStartDateColumn(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, DateTime>>(index);
        int attrIndex = index + 1;
        // PropertyColumn's Property parameter takes an expression tree, not a compiled delegate,
        // so the selector is built as an Expression.
        Expression<Func<PredictedFactoryNewDuploBundle, DateTime>> property = x => x.Job.PrepDate;
        AttrRenderFragment propertyAttr = new AttrRenderFragment(new DateExpressionFragment(property).Invoke);
        string title = Translator.tran("Domain.Job.ExpectedStartDate", Array.Empty<object>());
        AttrRenderFragment titledAttr = new AttrRenderFragment(new DateColumnTitleFragment(propertyAttr, title).Invoke);
        // The title builder runs the property builder first, so Property goes at attrIndex and
        // Title right after it; next is the first number past both.
        int next = titledAttr.Invoke(comp, builder, attrIndex);
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        // The owning component is passed wrapped as Some, so the cell template factory can carry
        // it into the fragment it builds for each cell.
        builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PredictedFactoryNewDuploBundle>>(new CellTemplateFactory2(owner).Invoke));
        builder.CloseComponent();
        // Reserves one number past CellTemplate; the open and close frames share the index passed
        // in.
        return next + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DateTimeProperty
    {
      public Expression<Func<PredictedFactoryNewDuploBundle, DateTime>> Selector;

      public DateTimeProperty(Expression<Func<PredictedFactoryNewDuploBundle, DateTime>> selector)
      {
        this.Selector = selector;
      }

      /// <summary>
      /// Adds one attribute and therefore uses exactly one sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Selector);
        return index + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleAttributeBuilder
    {
      public AttrRenderFragment render;
      public string Title;

      public TitleAttributeBuilder(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      /// <summary>
      /// Runs the wrapped builder first so Title lands at the number it returns. For example, at
      /// index 11 around a one-attribute builder, Property goes at 11, Title at 12, and 13 is
      /// returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", (object)Title);
        return next + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SizeAndColorAttributes
    {
      /// <summary>
      /// Uses two consecutive numbers: Size at index, Color at index + 1, and returns index + 2.
      /// The class is static because it captures no state.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Size", MudBlazor.Size.Small);
        int next = index + 1;
        builder.AddAttribute(next, "Color", MudBlazor.Color.Default);
        return next + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContent
    {
      public string Text;

      public TextContent(string text)
      {
        this.Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Text is written as plain content, taking a single sequence number.
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChipChildContent
    {
      public NodeRenderFragment content;
      public IComponent comp;

      public ChipChildContent(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      /// <summary>
      /// Matches the RenderFragment delegate shape, so the captured content and owner can be
      /// replayed whenever the chip renders its children.
      /// </summary>
      internal void Invoke(RenderTreeBuilder builder)
      {
        // Numbering restarts at 0 because a child fragment's frames form their own sequence,
        // separate from the chip that hosts them.
        content.Invoke(comp, builder, 0);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChipWithContent
    {
      public AttrRenderFragment attributes;
      public NodeRenderFragment content;

      public ChipWithContent(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The chip's attributes start at index + 1, since index itself is taken by the
        // open-component frame.
        builder.OpenComponent<MudChip<string>>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        // The content fragment is wrapped rather than invoked here, so the chip renders it as its
        // ChildContent when it draws its children.
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChipChildContent(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class CellState
    {
      /// <summary>
      /// Holds one grid cell's context together with its owning component, so a cell's rendering
      /// can read its row.
      /// </summary>
      public CellContext<PredictedFactoryNewDuploBundle> ctx;
      public FSharpOption<IComponent> comp;

      public CellState(CellContext<PredictedFactoryNewDuploBundle> ctx, FSharpOption<IComponent> comp)
      {
        this.ctx = ctx;
        this.comp = comp;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CellTemplate
    {
      public FSharpOption<IComponent> comp;

      public CellTemplate(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal RenderFragment Invoke(CellContext<PredictedFactoryNewDuploBundle> ctx)
      {
        // Unwraps the captured owner, falling back to null when the option is None, and rewraps it
        // for the per-cell state.
        IComponent owner = Microsoft.FSharp.Core.Operators.DefaultArg(comp, null);
        FSharpOption<IComponent> ownerOption = FSharpOption<IComponent>.Some(owner);
        // A fresh CellState is created for each cell, so each fragment is bound to its own
        // CellContext.
        return new RenderFragment(new CellState(ctx, ownerOption).Invoke);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExpectedEndDateColumn
    {
      public Fun.Blazor.I18n.I18n Translator;

      public ExpectedEndDateColumn(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }

      /// <summary>
      /// Example with index 10: the component opens at 10, Property is set at 11, Title at 12 and
      /// CellTemplate at 13, and the method returns 14.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, DateTime>>(index);
        int attrIndex = index + 1;
        // Shows the job's EndDate under the expected-end title.
        Expression<Func<PredictedFactoryNewDuploBundle, DateTime>> property = x => x.Job.EndDate;
        AttrRenderFragment propertyAttr = new AttrRenderFragment(new DateTimeProperty(property).Invoke);
        string title = Translator.tran("Domain.Job.ExpectedEndDate", Array.Empty<object>());
        AttrRenderFragment titledAttr = new AttrRenderFragment(new TitleAttributeBuilder(propertyAttr, title).Invoke);
        int next = titledAttr.Invoke(comp, builder, attrIndex);
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        // Per cell, CellTemplate.Invoke turns this owner and the cell context into a
        // RenderFragment.
        builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PredictedFactoryNewDuploBundle>>(new CellTemplate(owner).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DescriptionProperty
    {
      public Expression<Func<PredictedFactoryNewDuploBundle, string>> Selector;

      public DescriptionProperty(Expression<Func<PredictedFactoryNewDuploBundle, string>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Selector);
        return index + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolDescriptionColumn
    {
      public Fun.Blazor.I18n.I18n Translator;

      public ToolDescriptionColumn(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Unlike the date columns, this string column sets no CellTemplate, so MudBlazor's own
        // cell display is used.
        builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, string>>(index);
        int attrIndex = index + 1;
        Expression<Func<PredictedFactoryNewDuploBundle, string>> property = x => x.Tool.Descript;
        AttrRenderFragment propertyAttr = new AttrRenderFragment(new DescriptionProperty(property).Invoke);
        string title = Translator.tran("Domain.Tool.Descript", Array.Empty<object>());
        // The property builder takes attrIndex, and Title is added directly at the number it
        // returns rather than through TitleAttributeBuilder.
        int next = propertyAttr.Invoke(comp, builder, attrIndex);
        builder.AddAttribute(next, "Title", (object)title);
        builder.CloseComponent();
        // Returns the number after Title, so a column opened at 20 uses 21 and 22 and returns 23.
        return next + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StringProperty
    {
      public Expression<Func<PredictedFactoryNewDuploBundle, string>> Selector;

      public StringProperty(Expression<Func<PredictedFactoryNewDuploBundle, string>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Like DescriptionProperty, this uses a single sequence number for a string-valued
        // selector.
        builder.AddAttribute(index, "Property", Selector);
        return index + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class DesignColumnClosure
    {
      /// <summary>
      /// Captures the translator in the same way as the other column classes, for title lookup.
      /// </summary>
      public Fun.Blazor.I18n.I18n Translator;

      public DesignColumnClosure(Fun.Blazor.I18n.I18n translator)
      {
        this.Translator = translator;
      }
    }
  }
}
