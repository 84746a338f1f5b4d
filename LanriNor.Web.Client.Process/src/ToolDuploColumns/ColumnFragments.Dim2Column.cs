/*
 * Builds the Dim2 column of a MudBlazor data grid of LocationPlaceDuplo rows, together with small
 * render-tree helpers. PlaceColumnRenderer opens a PropertyColumn and chains attribute writers.
 * Each writer adds one or two attributes and returns the next free sequence number. It then hands
 * ColumnRenderer.Invoke to the column as the cell template. Dim1EditorState renders the per-cell
 * MudInput: it shows a stored 0 as an empty box, passes the inverse of the edit right to
 * DisabledFlagWriter, and routes each ValueChanged into Dim2Commit with the row, a mapper and a
 * setter. DimMapper and PlaceDim3Setter are the mapper and setter that the Dim3 column uses.
 */
namespace ToolDuploColumns
{
  internal static partial class ColumnFragments
  {
    internal sealed partial class Dim1EditorState
    {
      /// <summary>
      /// Renders one cell editor and returns the next free sequence number. The MudInput opens at
      /// index and attributes start at index + 1. Whatever number the attribute chain returns is
      /// used for ValueChanged, so adding an attribute to the chain moves ValueChanged along
      /// without any change here.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudInput<System.Nullable<int>>>(index);
        var num = index + 1;
        Fun.Blazor.AttrRenderFragment arg;
        // The flag given to DisabledFlagWriter is the inverse of the edit right, so it is true for
        // a user without hasRightsForEditPlace.
        var item = !hasRightsForEditPlace;
        var readOnlyAttr = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.DisabledFlagWriter(item).Invoke);
        System.Nullable<int> shownValue;
        var dim2Value = place.dim2Value;
        // A stored 0 is shown as an empty input: dim2Value 0 gives null, 5 stays 5, and null stays
        // null.
        if (dim2Value.HasValue && dim2Value.Value == 0)
        {
          var nullable = default(System.Nullable<int>);
          System.Nullable<int> nullable2 = nullable;
          shownValue = nullable2;
        }
        else
        {
          shownValue = dim2Value;
        }
        var value = shownValue;
        // NullableValueFragment receives the read-only writer and the shown value; its Invoke is
        // the chain run below starting at num.
        arg = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.NullableValueFragment(readOnlyAttr, value).Invoke);
        Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> ev;
        // ctx.Item is the grid row this cell belongs to, captured when the cell renders.
        var item2 = ctx.Item;
        var mapper = ColumnFragments.Dim2Mapper.Instance;
        Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> setter = new ColumnFragments.Dim2Setter(place);
        // Dim2Commit gets the hook, the row, the shared Dim2Mapper instance and a Dim2Setter bound
        // to place; together they make up the handler for a new input value.
        ev = new ColumnFragments.Dim2Commit(hook, item2, mapper, setter);
        var index2 = arg.Invoke(comp, builder, num);
        // The F# handler is adapted to Action<int?> through Dim2ActionAdapter so that
        // EventCallback.Factory.Create can wrap it with comp as receiver; this is the callback
        // MudInput raises when the number changes.
        builder.AddAttribute<System.Nullable<int>>(index2, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(comp, new System.Action<System.Nullable<int>>(new ColumnFragments.Dim2ActionAdapter(ev).Invoke)));
        index = index2 + 1;
        builder.CloseComponent();
        return index;
      }
    }

    /// <summary>
    /// Attribute writer that adds nothing: it returns the sequence number it was given unchanged,
    /// so it can stand as an empty step in a chain.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class IdentityRenderer
    {
      internal static int Invoke(Microsoft.AspNetCore.Components.IComponent _arg2, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Adapts a Fun.Blazor NodeRenderFragment to the one-argument shape of a Blazor RenderFragment
    /// by fixing the component and the starting sequence number.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeRenderer2
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment render;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public NodeRenderer2(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // An absent comp is passed as null. Numbering starts at 0, and the returned next index is
        // dropped because a RenderFragment returns nothing.
        var _ = render(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
      }
    }

    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class ColumnRenderer
    {
      /// <summary>
      /// Values captured for the Dim2 cell template. PlaceColumnRenderer builds one ColumnRenderer
      /// each time the column renders and passes its Invoke as CellTemplate, so every cell of that
      /// render shares this hook, edit right and comp.
      /// </summary>
      public Fun.Blazor.IComponentHook hook;

      public bool hasRightsForEditPlace;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public ColumnRenderer(Fun.Blazor.IComponentHook hook, bool hasRightsForEditPlace, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.hook = hook;
        this.hasRightsForEditPlace = hasRightsForEditPlace;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Renders the Dim2 PropertyColumn: the property expression, a translated title and the cell
    /// template, all captured from hook, i18n and the edit right.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PlaceColumnRenderer
    {
      public Fun.Blazor.IComponentHook hook;

      public Fun.Blazor.I18n.I18n i18n;

      public bool hasRightsForEditPlace;

      public PlaceColumnRenderer(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool hasRightsForEditPlace)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.hasRightsForEditPlace = hasRightsForEditPlace;
      }

      /// <summary>
      /// Sequence trace with index 0: the column opens at 0, the attribute chain starts at 1, and
      /// CellTemplate takes whatever number the chain returns. The method returns that number plus
      /// one.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, System.Nullable<int>>>(index);
        var num = index + 1;
        Fun.Blazor.AttrRenderFragment arg;
        // The column's Property is a LINQ expression (the quotation's Place' is PlaceOrDefault).
        // PropertyColumn uses it to read the row value, so it must stay in step with the field
        // that the cell editor binds.
        System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, System.Nullable<int>>> item = (System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>)(x => x.PlaceOrDefault.Dim2);
        var propertyAttr = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.Dim1PropertyFragment(item).Invoke);
        // The title text comes from the i18n key "PCS.frmPlaces.Dim2" with no format arguments.
        var item2 = i18n.tran("PCS.frmPlaces.Dim2", System.Array.Empty<object>());
        // TitleAttrWriter gets the property writer and the title; the chain is run once, just
        // below, starting at num.
        arg = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.TitleAttrWriter(propertyAttr, item2).Invoke);
        var index2 = arg.Invoke(comp, builder, num);
        // CellTemplate is a RenderFragment<CellContext<LocationPlaceDuplo>>, so
        // ColumnRenderer.Invoke is called for each row with that row's context.
        builder.AddAttribute(index2, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new ColumnFragments.ColumnRenderer(hook, hasRightsForEditPlace, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
        index = index2 + 1;
        builder.CloseComponent();
        return index;
      }
    }

    /// <summary>
    /// Writes the column's "Property" attribute from the stored expression in one sequence slot;
    /// for example, index 4 writes at 4 and returns 5.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ColumnPropertyAttr
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, System.Nullable<int>>> Expression;

      public ColumnPropertyAttr(System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, System.Nullable<int>>> expression)
      {
        this.Expression = expression;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Expression);
        return index + 1;
      }
    }

    /// <summary>
    /// Decorator over another attribute writer. The inner writer runs first and Title goes at the
    /// number it returns; if the inner writer starts at 1 and returns 2, the title lands at 2 and 3
    /// comes back.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TitledAttr
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public TitledAttr(Fun.Blazor.AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var index2 = render(comp, builder, index);
        builder.AddAttribute(index2, "Title", Title);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Writes two attributes in consecutive slots, InputType Number and then ReadOnly, and returns
    /// index + 2. PlaceInputRenderer2 passes the flag in already inverted from the edit right.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ReadOnlyInputAttr
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool ReadOnly;

      public ReadOnlyInputAttr(bool readOnly)
      {
        this.ReadOnly = readOnly;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "InputType", MudBlazor.InputType.Number);
        var num = index + 1;
        builder.AddAttribute(num, "ReadOnly", ReadOnly);
        return num + 1;
      }
    }

    /// <summary>
    /// Decorator that runs the inner writer first and then adds Value at the slot that writer
    /// returns, so Value always follows the inner writer's attributes.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueAttr
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Nullable<int> Value;

      public ValueAttr(Fun.Blazor.AttrRenderFragment render, System.Nullable<int> value)
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var index2 = render(comp, builder, index);
        builder.AddAttribute(index2, "Value", Value);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Builds a new LocationPlaceCuo from an old one and an int?. It copies every other field and
    /// puts the new value in the constructor slot after Dim2, turning null into 0. As an
    /// OptimizedClosures two-argument function it also fits the curried map field type of
    /// DimChangeHandler.
    /// </summary>
    [System.Serializable]
    internal sealed class DimMapper : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, System.Nullable<int>, global::LanriNor.Share.Process.LocationPlaceCuo>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal DimMapper()
      {
      }

      /// <summary>
      /// Example: v = null puts 0 in that slot and v = 7 puts 7, so clearing the input stores 0,
      /// the same value the editors show as empty.
      /// </summary>
      public override global::LanriNor.Share.Process.LocationPlaceCuo Invoke(global::LanriNor.Share.Process.LocationPlaceCuo x, System.Nullable<int> v)
      {
        var id = x.Id;
        var locationId = x.LocationId;
        var dim = x.Dim1;
        var dim2 = x.Dim2;
        int num;
        if (v.HasValue)
        {
          num = v.Value;
        }
        else
        {
          num = 0;
        }
        // A new record is built rather than x being changed, and every field except the new one is
        // carried over unchanged.
        return new global::LanriNor.Share.Process.LocationPlaceCuo(id, locationId, dim, dim2, num, x.Name, x.DefTool, x.DefDuploNr);
      }

      /// <summary>
      /// The mapper keeps no state, so one shared instance serves every cell.
      /// </summary>
      internal static readonly ColumnFragments.DimMapper Instance = new ColumnFragments.DimMapper();
    }

    [System.Serializable]
    internal sealed class PlaceDim3Setter : Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Setter that writes the new value straight to place.Dim3 and keeps null as null, unlike
      /// DimMapper, which turns null into 0.
      /// </summary>
      public global::LanriNor.Client.Process.ToolDuplo.Place place;

      [System.Diagnostics.DebuggerNonUserCode]
      internal PlaceDim3Setter(global::LanriNor.Client.Process.ToolDuplo.Place place)
      {
        this.place = place;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(System.Nullable<int> v)
      {
        place.Dim3 = v;
        // F# unit is represented as null at runtime, so null is the normal return.
        return null;
      }
    }
  }
}
