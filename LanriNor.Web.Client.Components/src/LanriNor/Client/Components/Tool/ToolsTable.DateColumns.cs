/*
 * Builds MudBlazor table columns for ToolBrief rows as chains of Fun.Blazor render-fragment
 * delegates. Each column builder opens a PropertyColumn and runs a titled fragment, which first
 * lets an inner fragment add the "Property" selector and then adds a localized "Title". The
 * builder then adds a "CellTemplate", closes the component and returns the next free sequence
 * number. Every fragment takes a starting sequence number and returns the one after the last
 * number it used, so callers pass that counter from one fragment to the next. The owning component
 * travels as an F# option into cell templates and is unwrapped back to a possibly null component
 * when a cell renders.
 */
using System;
using System.Linq.Expressions;
using LanriNor.Share.Tool;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace LanriNor.Client.Components.Tool {
  public static partial class ToolsTable {
    internal sealed partial class LocalizerHolder {
      /// <summary>
      /// Adds the modified-date column for Mdate. Sequence numbers run consecutively: with index 5
      /// the component opens at 5, Property goes at 6, Title at 7 and CellTemplate at 8, and 9 is
      /// returned for the next sibling.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<ToolBrief, DateTime?>>(index);
        int num = index + 1;
        Expression<Func<ToolBrief, DateTime?>> expression = x => x.Mdate;
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new DateExpression(expression).Invoke);
        string str = this.Localizer.tran("WT.Tool.cmtModified", Array.Empty<object>());
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new DateTitledFragment(attrRenderFragment, str).Invoke);
        // The titled fragment runs the property fragment before adding its own attribute, so
        // Property comes before Title and num1 is the number after both.
        int num1 = attrRenderFragment1.Invoke(comp, builder, num);
        Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> fSharpOption = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // The component is wrapped in Some so the cell template can later pass it to the fragments
        // it renders for each row.
        builder.AddAttribute(num1, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<CellContext<ToolBrief>>(new ComponentHolder(fSharpOption).Invoke));
        // All three attributes must be added before this close, because Blazor accepts attributes
        // only directly after the component frame that owns them.
        builder.CloseComponent();
        return num1 + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that sets the column's Property to the stored date selector; it uses
    /// exactly one sequence number.
    /// </summary>
    internal sealed class InsertedDateProperty {
      public Expression<Func<ToolBrief, DateTime?>> InsertedExpression;

      public InsertedDateProperty(Expression<Func<ToolBrief, DateTime?>> insertedExpression) {
        this.InsertedExpression = insertedExpression;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Property", this.InsertedExpression);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps another attribute fragment and adds Title at the number the inner fragment returned,
    /// so the two attributes get consecutive numbers.
    /// </summary>
    internal sealed class InsertedTitledFragment {
      public Fun.Blazor.AttrRenderFragment render;
      public string Title;

      public InsertedTitledFragment(Fun.Blazor.AttrRenderFragment render, string title) {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", this.Title);
        return num + 1;
      }
    }

    /// <summary>
    /// Adds the stored object as content at a single sequence number and ignores the component
    /// argument.
    /// </summary>
    internal sealed class ContentRenderer2 {
      public object Content;

      public ContentRenderer2(object content) {
        this.Content = content;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent _arg7, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain RenderFragment, which receives only a builder
    /// and no component or starting index.
    /// </summary>
    internal sealed class ComponentRootRenderer {
      public Fun.Blazor.NodeRenderFragment render;
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public ComponentRootRenderer(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        // A RenderFragment writes into its own frame sequence, so numbering starts again at 0.
        // DefaultArg turns None into a null component. The returned counter is discarded because
        // nothing else is written after it.
        int num = this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
      }
    }

    internal sealed partial class CellComponentHolder {
      /// <summary>
      /// Owning component that the inserted-date column captures for its cell template.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public CellComponentHolder(Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
        this.comp = comp;
      }
    }

    internal sealed class InsertedDateColumnBuilder {
      public Fun.Blazor.I18n.I18n localizer;

      public InsertedDateColumnBuilder(Fun.Blazor.I18n.I18n localizer) {
        this.localizer = localizer;
      }

      /// <summary>
      /// Follows the same sequence as the modified-date column, but for Gdate and the inserted
      /// title. A starting index n opens the column at n and returns n + 4.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<ToolBrief, DateTime?>>(index);
        int num = index + 1;
        Expression<Func<ToolBrief, DateTime?>> expression = x => x.Gdate;
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new InsertedDateProperty(expression).Invoke);
        // tran is called with an empty argument array, so the key is translated without any format
        // values.
        string str = this.localizer.tran("WT.Tool.cmtInserted", Array.Empty<object>());
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new InsertedTitledFragment(attrRenderFragment, str).Invoke);
        int num1 = attrRenderFragment1.Invoke(comp, builder, num);
        Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> fSharpOption = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        builder.AddAttribute(num1, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<CellContext<ToolBrief>>(new CellComponentHolder(fSharpOption).Invoke));
        builder.CloseComponent();
        return num1 + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that sets Property to the string selector for the old-name column and
    /// uses one sequence number.
    /// </summary>
    internal sealed class OldNameProperty {
      public Expression<Func<ToolBrief, string>> OldNameExpression;

      public OldNameProperty(Expression<Func<ToolBrief, string>> oldNameExpression) {
        this.OldNameExpression = oldNameExpression;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Property", this.OldNameExpression);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds the old-name column's Title after the wrapped property fragment, continuing from the
    /// number that fragment returned.
    /// </summary>
    internal sealed class OldNameTitledFragment {
      public Fun.Blazor.AttrRenderFragment render;
      public string Title;

      public OldNameTitledFragment(Fun.Blazor.AttrRenderFragment render, string title) {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", this.Title);
        return num + 1;
      }
    }

    /// <summary>
    /// Renders a node fragment as a plain RenderFragment, starting at sequence 0 and passing the
    /// unwrapped component, which may be null.
    /// </summary>
    internal sealed class OldNameRootRenderer {
      public Fun.Blazor.NodeRenderFragment render;
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public OldNameRootRenderer(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        int num = this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Per-row template. For each cell it receives the row context and renders that row's OldName
    /// through RenderHighlightedText, using the stored hook.
    /// </summary>
    internal sealed class OldNameCellTemplate {
      public Fun.Blazor.IComponentHook hook;
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public OldNameCellTemplate(Fun.Blazor.IComponentHook hook, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
        this.hook = hook;
        this.comp = comp;
      }

      internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<ToolBrief> x) {
        // The highlighted fragment is built fresh for every cell, so it uses that row's OldName at
        // render time.
        Fun.Blazor.NodeRenderFragment nodeRenderFragment = ToolsTable.RenderHighlightedText(this.hook, x.Item.OldName);
        Microsoft.AspNetCore.Components.IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
        // The option is unwrapped and then wrapped again, so a captured None reaches the root
        // renderer as Some(null), which DefaultArg there still turns into null.
        Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> fSharpOption = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(component);
        // The result is a deferred fragment: nothing is written until Blazor invokes it with the
        // cell's own builder.
        return new Microsoft.AspNetCore.Components.RenderFragment(new OldNameRootRenderer(nodeRenderFragment, fSharpOption).Invoke);
      }
    }

    /// <summary>
    /// Column builder for OldName that holds both the localizer for the title and the hook that
    /// cell templates need for highlighting.
    /// </summary>
    internal sealed class OldNameColumnBuilder {
      public Fun.Blazor.IComponentHook hook;
      public Fun.Blazor.I18n.I18n localizer;

      public OldNameColumnBuilder(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n localizer) {
        this.hook = hook;
        this.localizer = localizer;
      }

      /// <summary>
      /// Uses the same numbering as the date columns, so with index n it opens the column at n,
      /// adds Property, Title and CellTemplate at n + 1 to n + 3, and returns n + 4.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<ToolBrief, string>>(index);
        int num = index + 1;
        Expression<Func<ToolBrief, string>> expression = x => x.OldName;
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new OldNameProperty(expression).Invoke);
        string str = this.localizer.tran("WT.Tool.cmtOldName", Array.Empty<object>());
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new OldNameTitledFragment(attrRenderFragment, str).Invoke);
        int num1 = attrRenderFragment1.Invoke(comp, builder, num);
        Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> fSharpOption = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // Unlike the date columns, this cell template also captures the hook, so each cell can
        // highlight its text.
        builder.AddAttribute(num1, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<CellContext<ToolBrief>>(new OldNameCellTemplate(this.hook, fSharpOption).Invoke));
        builder.CloseComponent();
        return num1 + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that sets Property to a float? selector, so rows with no value stay null
    /// rather than zero, and uses one sequence number.
    /// </summary>
    internal sealed class NullableFloatProperty {
      public Expression<Func<ToolBrief, float?>> FloatExpression;

      public NullableFloatProperty(Expression<Func<ToolBrief, float?>> floatExpression) {
        this.FloatExpression = floatExpression;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Property", this.FloatExpression);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds Title after the wrapped float property fragment, at the number that fragment returned,
    /// and returns the next one.
    /// </summary>
    internal sealed class FloatTitledFragment {
      public Fun.Blazor.AttrRenderFragment render;
      public string Title;

      public FloatTitledFragment(Fun.Blazor.AttrRenderFragment render, string title) {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", this.Title);
        return num + 1;
      }
    }

    internal sealed partial class ObjectContentHolder {
      /// <summary>
      /// Content object held for later rendering, stored as object so any value can be passed
      /// through.
      /// </summary>
      public object Content;

      public ObjectContentHolder(object content) {
        this.Content = content;
      }
    }
  }
}
