
/*
 * Builds MudBlazor data grid PropertyColumn components for JobBrief rows: an end date column, a
 * recorded column bound to Gdate and a modified column bound to Mdate. Each column builder opens
 * the column, runs a chain of attribute fragments given the column's property expression and a
 * translated title, adds a CellTemplate tied to the current component, and closes the column.
 * Every fragment follows one sequence-number rule: it takes a number, writes its frames at
 * consecutive numbers and returns the next free one, so chained fragments never reuse a number.
 * The content and root helpers write a plain value or run a node fragment from sequence 0.
 */
namespace ToolDuploColumns
{
  using System;
  using System.Linq.Expressions;
  using Fun.Blazor;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.FSharp.Core;
  using MudBlazor;
  using LanriNor.Client.Process.Job;

  internal static partial class JobColumns
  {
    internal sealed partial class EndDateColumnBuilder
    {
      /// <summary>
      /// Writes the end date column and returns the next free sequence number. The title key is
      /// translated through the i18n field on each call, so the header follows the translator's
      /// current state.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Every attribute below must be added between this open and the CloseComponent call;
        // Blazor rejects attributes added outside an open component.
        builder.OpenComponent<PropertyColumn<JobBrief, DateTime?>>(index);
        int next = index + 1;
        // The expression tree is passed to the column rather than compiled, so the column can read
        // it as well as evaluate it against each row.
        Expression<Func<JobBrief, DateTime?>> property = job => job.EndDate;
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new JobColumns.DateExpressionBinder(property).Invoke);
        string title = this.i18n.tran("PCS.FindJob.EndDate", global::System.Array.Empty<object>());
        AttrRenderFragment attrRenderFragment2 = new AttrRenderFragment(new JobColumns.TitledContentFragment(attrRenderFragment1, title).Invoke);
        // The title fragment runs the property fragment first, so Property and Title take the
        // numbers that follow the open frame, and the returned value is where CellTemplate goes.
        int index1 = attrRenderFragment2.Invoke(comp, builder, next);
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index1;
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
        // The current component is wrapped in an option so the cell template delegate carries it
        // into every cell it renders.
        renderTreeBuilder.AddAttribute(sequence, "CellTemplate", (object) new RenderFragment<CellContext<JobBrief>>(new JobColumns.ComponentHolder(some).Invoke));
        int num = index1 + 1;
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// Adds a single Property parameter holding a JobBrief date expression. RecordedColumnBuilder
    /// uses it for the Gdate expression.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class EndDateProperty
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Expression<Func<JobBrief, DateTime?>> Expression;

      public EndDateProperty(Expression<Func<JobBrief, DateTime?>> expression) { this.Expression = expression; }

      /// <summary>
      /// Uses exactly one sequence number: called with 5, it writes Property at 5 and returns 6.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object) this.Expression);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps another attribute fragment and appends a Title parameter after whatever that fragment
    /// wrote.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class EndDateTitled
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public EndDateTitled(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The inner fragment must run first; its return value is the first number this fragment
        // may use, which keeps Title after Property.
        int index1 = this.render.Invoke(comp, builder, index);
        // The attribute name comes from nameof, so it is the literal "Title" that PropertyColumn
        // receives as its header text.
        builder.AddAttribute(index1, nameof (Title), (object) this.Title);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Writes a stored value as content at one sequence number. Unlike the attribute fragments, it
    /// adds a content frame, so it belongs where child content is allowed and not among a
    /// component's attributes.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class EndDateContent
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;

      public EndDateContent(object content) { this.Content = content; }

      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Turns a node fragment into a plain builder callback, as Blazor render fragments expect.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class EndDateRoot
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public EndDateRoot(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      /// <summary>
      /// DefaultArg yields the stored component or null when the option is empty, and rendering
      /// always starts at sequence 0 because the callback gets a fresh builder region. The number
      /// returned by the fragment is discarded.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) => this.render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed partial class RecordedComp
    {
      /// <summary>
      /// Holds the component the recorded column's cell template delegate is bound to.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public RecordedComp(FSharpOption<IComponent> comp) { this.comp = comp; }
    }

    /// <summary>
    /// Builds the recorded column bound to Gdate with the translated "lblRecorded" title.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class RecordedColumnBuilder
    {
      public Fun.Blazor.I18n.I18n i18n;

      public RecordedColumnBuilder(Fun.Blazor.I18n.I18n i18n) { this.i18n = i18n; }

      /// <summary>
      /// Trace with index 0: the column opens at 0, Property goes at 1, Title at 2, CellTemplate at
      /// 3, and the method returns 4 for the caller's next frame.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<PropertyColumn<JobBrief, DateTime?>>(index);
        int next = index + 1;
        Expression<Func<JobBrief, DateTime?>> property = job => job.Gdate;
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new JobColumns.EndDateProperty(property).Invoke);
        string title = this.i18n.tran("PCS.frmJobs.lblRecorded", global::System.Array.Empty<object>());
        AttrRenderFragment attrRenderFragment2 = new AttrRenderFragment(new JobColumns.EndDateTitled(attrRenderFragment1, title).Invoke);
        int index1 = attrRenderFragment2.Invoke(comp, builder, next);
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index1;
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
        // Each render builds a new RecordedComp, so the template always holds the component passed
        // to this call.
        renderTreeBuilder.AddAttribute(sequence, "CellTemplate", (object) new RenderFragment<CellContext<JobBrief>>(new JobColumns.RecordedComp(some).Invoke));
        int num = index1 + 1;
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// Same single-number Property fragment as EndDateProperty; ModifiedColumnBuilder passes the
    /// Mdate expression to it.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class RecordedProperty
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Expression<Func<JobBrief, DateTime?>> Expression;

      public RecordedProperty(Expression<Func<JobBrief, DateTime?>> expression) { this.Expression = expression; }

      /// <summary>
      /// Called with n, it writes at n and returns n + 1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object) this.Expression);
        return index + 1;
      }
    }

    /// <summary>
    /// Appends Title after its inner fragment, using the number that fragment returns; the modified
    /// column chains it after RecordedProperty.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class RecordedTitled
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public RecordedTitled(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      /// <summary>
      /// With an inner fragment that starts at 1 and returns 2, Title goes at 2 and this returns 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, nameof (Title), (object) this.Title);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Writes one content value at the given number and returns the next.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class RecordedContent
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;

      public RecordedContent(object content) { this.Content = content; }

      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Runs its node fragment from sequence 0, with the stored component or null when the option is
    /// empty.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class RecordedRoot
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public RecordedRoot(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) => this.render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed partial class ModifiedComp
    {
      /// <summary>
      /// Holds the component the modified column's cell template delegate is bound to.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ModifiedComp(FSharpOption<IComponent> comp) { this.comp = comp; }
    }

    /// <summary>
    /// Builds the modified column bound to Mdate with the translated "lblModified" title.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class ModifiedColumnBuilder
    {
      public Fun.Blazor.I18n.I18n i18n;

      public ModifiedColumnBuilder(Fun.Blazor.I18n.I18n i18n) { this.i18n = i18n; }

      /// <summary>
      /// Uses the same number layout as the recorded column: open, Property, Title, CellTemplate,
      /// close, returning index + 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<PropertyColumn<JobBrief, DateTime?>>(index);
        int next = index + 1;
        Expression<Func<JobBrief, DateTime?>> property = job => job.Mdate;
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new JobColumns.RecordedProperty(property).Invoke);
        string title = this.i18n.tran("PCS.frmJobs.lblModified", global::System.Array.Empty<object>());
        AttrRenderFragment attrRenderFragment2 = new AttrRenderFragment(new JobColumns.RecordedTitled(attrRenderFragment1, title).Invoke);
        int index1 = attrRenderFragment2.Invoke(comp, builder, next);
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index1;
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
        // CellTemplate is added last, after Title, so its number is the one the title fragment
        // returned.
        renderTreeBuilder.AddAttribute(sequence, "CellTemplate", (object) new RenderFragment<CellContext<JobBrief>>(new JobColumns.ModifiedComp(some).Invoke));
        int num = index1 + 1;
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// Property fragment for string-valued JobBrief members; it binds a Func to string rather than
    /// a nullable DateTime.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed class TextProperty
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Expression<Func<JobBrief, string>> Expression;

      public TextProperty(Expression<Func<JobBrief, string>> expression) { this.Expression = expression; }

      /// <summary>
      /// Uses one sequence number and returns the next.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object) this.Expression);
        return index + 1;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable]
    internal sealed partial class I18nHolder
    {
      /// <summary>
      /// Keeps the translator so later calls can resolve title keys when they run.
      /// </summary>
      public Fun.Blazor.I18n.I18n Translator;

      public I18nHolder(Fun.Blazor.I18n.I18n translator) { this.Translator = translator; }
    }
  }
}
