/*
 * Builds the MudBlazor grid columns and cell templates for job rows: a tool-list column, an
 * NC-folder number column, and helpers for an NC-folder button column. Each column renderer takes
 * a component, a RenderTreeBuilder and a starting sequence index, and returns the next free index,
 * so attribute fragments can be chained. A column renderer opens a PropertyColumn, passes a
 * property Expression and a translated Title through chained fragments, then sets CellTemplate to
 * a factory that builds a per-row RenderFragment from the CellContext. The optional component is
 * carried from column to factory to cell renderer.
 */
using Microsoft.FSharp.Core;
using System;
using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.Components;
using System.Linq.Expressions;
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Job;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
  static partial class JobColumns
  {
    internal sealed partial class ToolComponentContext
    {
      /// <summary>
      /// Renders one tool-list cell as a flex row. When the row has a tool list, it shows the
      /// detail-dialog button followed by a MudText holding the tool list text. Rows without one
      /// get an empty div.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        // Unwraps the optional component, giving null when it is None, because the button fragment
        // takes a plain IComponent.
        IComponent arg =
          Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);

        tb.OpenElement(0, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);

        // The builder comes from a shared pool and goes back in the finally block. The style
        // string is produced with ToString before that, so reusing the builder later does not
        // change the attribute value.
        StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Formatting with the invariant culture gives "8", so the gap is "8px". The full style
          // is "display: flex; align-items: center; gap: 8px; ".
          string gap = string.Concat(8.ToString((string)null, CultureInfo.InvariantCulture), "px");
          string _arg = styleBuilder
            .Append("display").Append(": ").Append("flex").Append("; ")
            .Append("align-items").Append(": ").Append("center").Append("; ")
            .Append("gap").Append(": ").Append(gap).Append("; ")
            .ToString();

          tb.AddAttribute(1, "style", _arg);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }

        // A null option means the job has no tool list, and the div is closed with no content.
        if (ctx.Item.toolListNrNavigation != null)
        {
          ToolListNrNavigation toolList = ctx.Item.toolListNrNavigation.Value;

          // Only the tool list number is supplied. Every other optional argument of the dialog
          // button is left empty.
          var renderF1 =
            toolComp.ToolListDetailDialogBtn(
              FSharpOption<int>.Some(toolList.nrValue),
              (FSharpOption<string>)null,
              null,
              null,
              null,
              null,
              null,
              null);

          // The button fragment starts writing at sequence 2 and returns the next free index. The
          // MudText and its ChildContent use that index and the one after it, so their sequence
          // numbers follow the button's.
          var renderF2 =
            renderF1.Invoke(arg, tb, 2);

          tb.OpenComponent<MudBlazor.MudText>(renderF2);

          tb.AddAttribute(
            renderF2 + 1,
            "ChildContent",
            new RenderFragment(new ToolListTextRenderer(toolList).Invoke));

          tb.CloseComponent();
        }

        tb.CloseElement();
      }
    }

    internal sealed class ToolListCellFragment
    {
      public IToolComponent toolComp;
      public FSharpOption<IComponent> comp;

      public ToolListCellFragment(IToolComponent toolComp, FSharpOption<IComponent> comp)
      {
        this.toolComp = toolComp;
        this.comp = comp;
      }

      /// <summary>
      /// Builds the per-row CellTemplate for the tool-list column. The option is re-wrapped as
      /// Some, so a None component reaches the cell as Some(null).
      /// </summary>
      internal RenderFragment Invoke(CellContext<JobBrief> ctx)
      {
        IComponent arg =
          Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(arg);
        return new RenderFragment(new ToolComponentContext(toolComp, ctx, comp1).Invoke);
      }
    }

    internal sealed class ToolListColumnRenderer
    {
      public IToolComponent toolComp;
      public I18n i18n;

      public ToolListColumnRenderer(IToolComponent toolComp, I18n i18n)
      {
        this.toolComp = toolComp;
        this.i18n = i18n;
      }

      /// <summary>
      /// Example with index 0: the PropertyColumn opens at 0, the property and title fragments
      /// start at 1, and CellTemplate goes at whatever index they return. The method returns that
      /// index plus one for the caller's next element.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<JobBrief, string>>(
          index);
        // PropertyColumn needs an Expression rather than a compiled delegate. The F# quotation
        // read the tool list through ToolListNrNavigation', which the C# record has as
        // ToolListNrNavigationOrDefault.
        var strs =
          (System.Linq.Expressions.Expression<Func<JobBrief, string>>)(x => x.ToolListNrNavigationOrDefault.Ident);

        var render =
          new AttrRenderFragment(new TextPropertyAttr(strs).Invoke);

        string title = i18n.tran(
          "WT.ToolList.ToolList",
          Array.Empty<object>());

        var render1 =
          new AttrRenderFragment(new TitledColumnAttrFragment(render, title).Invoke);

        // The returned index is the first sequence number the title and property fragments left
        // free.
        var renderFragment = render1.Invoke(comp, builder, index + 1);

        builder.AddAttribute(renderFragment, "CellTemplate",
          new RenderFragment<MudBlazor.CellContext<JobBrief>>(
            new ToolListCellFragment(toolComp, FSharpOption<IComponent>.Some(comp)).Invoke));

        int renderFragment1 = renderFragment + 1;
        builder.CloseComponent();
        return renderFragment1;
      }
    }

    internal sealed class PropertyExpressionAttr
    {
      public Expression<Func<JobBrief, int>> Selector;

      public PropertyExpressionAttr(Expression<Func<JobBrief, int>> selector)
      {
        this.Selector = selector;
      }

      /// <summary>
      /// Sets the int Property expression that PropertyColumn reads values from, using one sequence
      /// number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Selector);
        return index + 1;
      }
    }

    internal sealed class TitledColumnRenderer
    {
      public AttrRenderFragment render;
      public string Title;

      public TitledColumnRenderer(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      /// <summary>
      /// Runs the wrapped fragment first, then adds Title at the index it returned. With the
      /// property fragment at 1, Property lands at 1, Title at 2, and 3 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var renderF = render.Invoke(comp, builder, index);

        builder.AddAttribute(renderF, "Title", Title);

        return renderF + 1;
      }
    }

    internal sealed class NcFolderCellRenderer
    {
      public CellContext<JobBrief> ctx;
      public FSharpOption<IComponent> comp;

      public NcFolderCellRenderer(CellContext<JobBrief> ctx, FSharpOption<IComponent> comp)
      {
        this.ctx = ctx;
        this.comp = comp;
      }

      /// <summary>
      /// Shows the NC folder number in a span. When the job has no NC folder, the span is empty.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        tb.OpenElement(0, ((IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);

        if (ctx.Item.ncfolderNrNavigation != null)
        {
          tb.AddContent(1, ctx.Item.ncfolderNrNavigation.Value.nrValue);
        }

        tb.CloseElement();
      }
    }

    internal sealed class NcFolderCellFactory
    {
      public FSharpOption<IComponent> comp;

      public NcFolderCellFactory(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      /// <summary>
      /// Same wrapping as the tool-list cell factory: a None component becomes Some(null) before it
      /// reaches the cell renderer.
      /// </summary>
      internal RenderFragment Invoke(CellContext<JobBrief> ctx)
      {
        IComponent arg =
          Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(arg);
        return new RenderFragment(new NcFolderCellRenderer(ctx, comp1).Invoke);
      }
    }

    internal sealed class NcFolderColumnRenderer
    {
      public I18n i18n;

      public NcFolderColumnRenderer(I18n i18n)
      {
        this.i18n = i18n;
      }

      /// <summary>
      /// Example with index 0: the column opens at 0, Property goes at 1, Title at 2 and
      /// CellTemplate at 3, and the method returns 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<JobBrief, int>>(
          index);
        // The expression reads the number through the OrDefault navigation, so the column can bind
        // a value even for rows without a folder.
        var ncstrs =
          (System.Linq.Expressions.Expression<Func<JobBrief, int>>)(x => x.NcfolderNrNavigationOrDefault.Nr);

        var render =
          new AttrRenderFragment(new PropertyExpressionAttr(ncstrs).Invoke);

        string ncfolder = i18n.tran(
          "NC.NCFolder.NCFolder",
          Array.Empty<object>());

        // The title is the translated folder label followed by " #", marking the column as the
        // folder number.
        string title = $"{ncfolder} #";
        var render1 =
          new AttrRenderFragment(new TitledColumnRenderer(render, title).Invoke);

        var renderF = render1.Invoke(comp, builder, index + 1);

        builder.AddAttribute(renderF, "CellTemplate",
          new RenderFragment<MudBlazor.CellContext<JobBrief>>(
            new NcFolderCellFactory(FSharpOption<IComponent>.Some(comp)).Invoke));

        int renderF2 = renderF + 1;
        builder.CloseComponent();
        return renderF2;
      }
    }

    internal sealed class StringPropertyExpressionAttr
    {
      public Expression<Func<JobBrief, string>> Selector;

      public StringPropertyExpressionAttr(Expression<Func<JobBrief, string>> selector)
      {
        this.Selector = selector;
      }

      /// <summary>
      /// String counterpart of the int property fragment: it adds Property at the given index and
      /// returns the next one.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Selector);
        return index + 1;
      }
    }

    internal sealed class NcTitledColumnRenderer
    {
      public AttrRenderFragment render;
      public string Title;

      public NcTitledColumnRenderer(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      /// <summary>
      /// Runs the wrapped fragment, then sets Title at the index it returned, and returns one past
      /// that index.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var renderF = render.Invoke(comp, builder, index);

        builder.AddAttribute(renderF, "Title", Title);

        return renderF + 1;
      }
    }

    internal static class PassThroughRenderer
    {
      /// <summary>
      /// Adds nothing and returns the index unchanged, so it can sit in a fragment chain without
      /// using a sequence number.
      /// </summary>
      internal static int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        return index;
      }
    }

    internal sealed class NcFolderTextRenderer
    {
      public NcfolderNrNavigation ncFolder;

      public NcFolderTextRenderer(NcfolderNrNavigation ncFolder)
      {
        this.ncFolder = ncFolder;
      }

      /// <summary>
      /// Writes only the folder name, as the sole content of whatever frame it is placed in.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        tb.AddContent(0, ncFolder.nameValue);
      }
    }

    internal sealed partial class NcFolderButtonCellData
    {
      /// <summary>
      /// Passed through to the button cell renderer along with the NC component.
      /// </summary>
      public FSharpOption<bool> hideNCFolderBtn;
      public ICNCComponent cncComp;
      public CellContext<JobBrief> ctx;
      public FSharpOption<IComponent> comp;

      public NcFolderButtonCellData(
        FSharpOption<bool> hideNCFolderBtn,
        ICNCComponent cncComp,
        CellContext<JobBrief> ctx,
        FSharpOption<IComponent> comp)
      {
        this.hideNCFolderBtn = hideNCFolderBtn;
        this.cncComp = cncComp;
        this.ctx = ctx;
        this.comp = comp;
      }
    }

    internal sealed class NcFolderButtonCellFactory
    {
      public FSharpOption<bool> hideNCFolderBtn;
      public ICNCComponent cncComp;
      public FSharpOption<IComponent> comp;

      public NcFolderButtonCellFactory(
        FSharpOption<bool> hideNCFolderBtn,
        ICNCComponent cncComp,
        FSharpOption<IComponent> comp)
      {
        this.hideNCFolderBtn = hideNCFolderBtn;
        this.cncComp = cncComp;
        this.comp = comp;
      }

      /// <summary>
      /// Creates the per-row NC-folder button cell from the shared settings and this row's context.
      /// The component is re-wrapped the same way as in the other factories.
      /// </summary>
      internal RenderFragment Invoke(CellContext<JobBrief> ctx)
      {
        IComponent arg =
          Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(arg);
        return new RenderFragment(
          new NcFolderButtonCellData(hideNCFolderBtn, cncComp, ctx, comp1).Invoke);
      }
    }

    internal sealed partial class NcFolderButtonColumnState
    {
      /// <summary>
      /// Column-level settings that are kept so each NC-folder button cell can be built from them.
      /// </summary>
      public FSharpOption<bool> hideNCFolderBtn;
      public ICNCComponent cncComp;
      public I18n i18n;

      public NcFolderButtonColumnState(
        FSharpOption<bool> hideNCFolderBtn,
        ICNCComponent cncComp,
        I18n i18n)
      {
        this.hideNCFolderBtn = hideNCFolderBtn;
        this.cncComp = cncComp;
        this.i18n = i18n;
      }
    }
  }
}
