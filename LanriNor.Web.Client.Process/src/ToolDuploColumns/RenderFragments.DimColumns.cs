/*
 * Builds MudBlazor PropertyColumn entries for a grid of allocation rows by writing frames into a
 * Blazor RenderTreeBuilder. Each column class opens a PropertyColumn and builds a lambda x =>
 * x.PlaceOrDefault.<member>. It hands that lambda to a small property class, which adds it as the
 * Property attribute, then adds a translated Title and closes the component. Every Invoke takes a
 * sequence index and returns the next free one, so fragments chain by passing each result to the
 * next; the Filterable, Sortable and Hideable wrappers run an inner fragment first and append one
 * flag after it. A state-machine struct keeps the await state of a task that awaits a Result of
 * ToolDuploTransferResp or HttpError and produces a Result of unit or HttpError.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Operators = Microsoft.FSharp.Core.Operators;
using CompilationRepresentationAttribute = Microsoft.FSharp.Core.CompilationRepresentationAttribute;
using Microsoft.FSharp.Core;
namespace ToolDuploColumns
{
  internal static partial class RenderFragments
  {
    internal sealed partial class I18nHolder
    {
      /// <summary>
      /// Writes the place-name column. With index 10, the component opens at 10 and the property
      /// fragment writes at 11 and returns 12. Title then goes at 12, and 13 is returned. The title
      /// key is translated through the i18n field each time this runs, so a changed table shows on
      /// the next render.
      /// </summary>
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The second type argument is string because the lambda below reads Name, and the Property
        // expression's result type has to match it.
        builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Process.MachiningToolLean.Allocation, string>>(index);
        int num;
        int num2 = index + 1;
        Fun.Blazor.AttrRenderFragment attrRenderFragment;
        ParameterExpression allocation = Expression.Parameter(typeof(LanriNor.Client.Process.MachiningToolLean.Allocation), "x");
        // Property names are looked up by string when the tree is built. If a name does not match
        // a member of the runtime type, Expression.Property throws during rendering rather than at
        // compile time. The F# field Place' is the C# record's PlaceOrDefault (as the planner's
        // columns read it).
        Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, string>> expression = Expression.Lambda<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, string>>(Expression.Property(Expression.Property(allocation, "PlaceOrDefault"), "Name"), allocation);
        // The fragment is called with num2, and whatever index it returns is where Title goes, so
        // the count of frames it writes never has to be assumed here.
        attrRenderFragment = new Fun.Blazor.AttrRenderFragment(new StringPropertyExpression(expression).Invoke);
        // With no arguments, tran returns the found text without string.Format, so braces in a
        // translation stay literal; an untranslated key comes back unchanged and becomes the
        // title.
        string title = i18n.tran("Domain.Location.Place.Name", Array.Empty<object>());
        int num3 = attrRenderFragment(comp, builder, num2);
        builder.AddAttribute(num3, "Title", (object)title);
        num = num3 + 1;
        // Every attribute of the column has to be added before this call, since Blazor accepts
        // attributes only directly after the opened component's frames.
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// Holds a prebuilt int-valued expression and writes it as the column's Property attribute,
    /// using exactly one sequence number.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class Dim1Property
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> Expression;
      public Dim1Property(Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> expression)
      {
        this.Expression = expression;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object)this.Expression);
        // The caller writes its next frame (Title) at this returned index.
        return index + 1;
      }
    }

    /// <summary>
    /// Same steps as the place-name column, but the value is the place's Dim1 as an int, with its
    /// own title key.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class Dim1Column
    {
      public Fun.Blazor.I18n.I18n i18n;
      public Dim1Column(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(index);
        int num;
        int num2 = index + 1;
        Fun.Blazor.AttrRenderFragment attrRenderFragment;
        ParameterExpression allocation = Expression.Parameter(typeof(LanriNor.Client.Process.MachiningToolLean.Allocation), "x");
        // Expression.Lambda checks that the body's type is exactly int. If Dim1 were declared as
        // long or int?, this throws ArgumentException while the column is being built.
        Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> expression = Expression.Lambda<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(Expression.Property(Expression.Property(allocation, "PlaceOrDefault"), "Dim1"), allocation);
        attrRenderFragment = new Fun.Blazor.AttrRenderFragment(new Dim1Property(expression).Invoke);
        string title = i18n.tran("PCS.frmPlaces.Dim1", Array.Empty<object>());
        int num3 = attrRenderFragment(comp, builder, num2);
        builder.AddAttribute(num3, "Title", (object)title);
        num = num3 + 1;
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// Same as Dim1Property; only the instance built by ActionColumnFragment carries the Dim2
    /// expression.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class Dim2Property
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> Expression;
      public Dim2Property(Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> expression)
      {
        this.Expression = expression;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object)this.Expression);
        return index + 1;
      }
    }

    /// <summary>
    /// Despite its name, it renders the Dim2 column: the same steps as Dim1Column, with the member
    /// Dim2 and the Dim2 title key.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ActionColumnFragment
    {
      public Fun.Blazor.I18n.I18n i18n;
      public ActionColumnFragment(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(index);
        int num;
        int num2 = index + 1;
        Fun.Blazor.AttrRenderFragment attrRenderFragment;
        ParameterExpression allocation = Expression.Parameter(typeof(LanriNor.Client.Process.MachiningToolLean.Allocation), "x");
        Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> expression = Expression.Lambda<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(Expression.Property(Expression.Property(allocation, "PlaceOrDefault"), "Dim2"), allocation);
        attrRenderFragment = new Fun.Blazor.AttrRenderFragment(new Dim2Property(expression).Invoke);
        string title = i18n.tran("PCS.frmPlaces.Dim2", Array.Empty<object>());
        int num3 = attrRenderFragment(comp, builder, num2);
        builder.AddAttribute(num3, "Title", (object)title);
        num = num3 + 1;
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// Same as Dim1Property; Dim3Column gives it the Dim3 expression.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class Dim3Property
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> Expression;
      public Dim3Property(Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> expression)
      {
        this.Expression = expression;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object)this.Expression);
        return index + 1;
      }
    }

    /// <summary>
    /// Renders the Dim3 column the same way as Dim1Column.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class Dim3Column
    {
      public Fun.Blazor.I18n.I18n i18n;
      public Dim3Column(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(index);
        int num;
        int num2 = index + 1;
        Fun.Blazor.AttrRenderFragment attrRenderFragment;
        ParameterExpression allocation = Expression.Parameter(typeof(LanriNor.Client.Process.MachiningToolLean.Allocation), "x");
        // As with Dim1, Dim3 must be an int property of the place, or the lambda throws while the
        // column is being built.
        Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> expression = Expression.Lambda<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(Expression.Property(Expression.Property(allocation, "PlaceOrDefault"), "Dim3"), allocation);
        attrRenderFragment = new Fun.Blazor.AttrRenderFragment(new Dim3Property(expression).Invoke);
        string title = i18n.tran("PCS.frmPlaces.Dim3", Array.Empty<object>());
        int num3 = attrRenderFragment(comp, builder, num2);
        builder.AddAttribute(num3, "Title", (object)title);
        num = num3 + 1;
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// Names the column by field instead of by expression. Field goes at index and Title at index +
    /// 1, and index + 2 is returned; for example, 4 writes at 4 and 5 and returns 6. The title is
    /// passed in already set, so nothing is translated here.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CurrentToolField
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;
      public CurrentToolField(string title)
      {
        this.Title = title;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Field", (object)"CurrentTool");
        int num = index + 1;
        builder.AddAttribute(num, "Title", (object)this.Title);
        return num + 1;
      }
    }

    /// <summary>
    /// Wraps another fragment and appends Filterable after whatever that fragment wrote. When
    /// wrappers are nested, their flags come out in order from the innermost outward.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FilterableFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool? Enabled;
      public FilterableFragment(Fun.Blazor.AttrRenderFragment render, bool? enabled)
      {
        this.render = render;
        this.Enabled = enabled;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int num = this.render(comp, builder, index);
        // A null Enabled boxes to a null object, so the attribute is still added, with a null
        // value.
        builder.AddAttribute(num, "Filterable", (object)this.Enabled);
        return num + 1;
      }
    }

    /// <summary>
    /// Same pattern as FilterableFragment, appending Sortable after the inner fragment's frames.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SortableFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool? Enabled;
      public SortableFragment(Fun.Blazor.AttrRenderFragment render, bool? enabled)
      {
        this.render = render;
        this.Enabled = enabled;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int num = this.render(comp, builder, index);
        // As with Filterable, a null Enabled is passed on as a null value.
        builder.AddAttribute(num, "Sortable", (object)this.Enabled);
        return num + 1;
      }
    }

    /// <summary>
    /// Same pattern again, appending Hideable after the inner fragment's frames.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HideableFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool? Enabled;
      public HideableFragment(Fun.Blazor.AttrRenderFragment render, bool? enabled)
      {
        this.render = render;
        this.Enabled = enabled;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int num = this.render(comp, builder, index);
        builder.AddAttribute(num, "Hideable", (object)this.Enabled);
        return num + 1;
      }
    }

    /// <summary>
    /// Gives the currently open element or component a key so Blazor can match it across renders.
    /// It adds no frame and returns the index unchanged, so it costs no sequence number.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;
      public KeyFragment(string key)
      {
        this.Key = key;
      }
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // SetKey applies to the element or component that is currently open, so this has to run
        // between its Open and Close calls.
        builder.SetKey((object)this.Key);
        return index;
      }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct DuploTransferStateMachine : IAsyncStateMachine, Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>>
    {
      /// <summary>
      /// Holds the builder and result of the Result-of-unit-or-HttpError task this struct
      /// completes.
      /// </summary>
      public Microsoft.FSharp.Control.TaskStateMachineData<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> Data;
      /// <summary>
      /// Records which point MoveNext resumes from after an awaited task finishes.
      /// </summary>
      public int ResumptionPoint;
      /// <summary>
      /// The awaited task, whose success value is a ToolDuploTransferResp; the struct's own result
      /// type has unit in that place.
      /// </summary>
      public Task<FSharpResult<LanriNor.Share.Process.ToolDuploTransferResp, AppHttpClientExtensions.HttpError>> arg;
      /// <summary>
      /// Kept as a field so the pending await survives while the method is suspended and its locals
      /// are gone.
      /// </summary>
      public TaskAwaiter<FSharpResult<LanriNor.Share.Process.ToolDuploTransferResp, AppHttpClientExtensions.HttpError>> awaiter;
      /// <summary>
      /// Returns the field, so code holding the struct through the interface reads the same
      /// resumption point.
      /// </summary>
      int Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>>.ResumptionPoint
      {
        get
        {
          return this.ResumptionPoint;
        }
      }
      /// <summary>
      /// The setter writes this instance's field; on a copied or boxed struct, the change stays
      /// with that copy.
      /// </summary>
      Microsoft.FSharp.Control.TaskStateMachineData<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>>.Data
      {
        get
        {
          return this.Data;
        }
        set
        {
          this.Data = value;
        }
      }
    }
  }
}
