/*
 * Builds the Dim3 cell editor and the F# function objects behind its change handling.
 * PlaceInputRenderer2 renders a numeric MudInput for one row; it shows a stored 0 as empty and is
 * read-only for users without edit rights. On a change, the value passes through
 * ValueChangedHandler2, an Action adapter for EventCallback, into DimChangeHandler.
 * DimChangeHandler hands the hook, the row, DimMapper and a PlaceDim3Setter to Hooks.fbj.
 * RenderState and PlaceDim3ColumnFragment hold values captured for the cells and the column, and
 * IdentityRenderer2 and NodeRenderer22 mirror the helpers beside the Dim2 column.
 */
namespace ToolDuploColumns
{
  internal static partial class ColumnFragments
  {
    /// <summary>
    /// One-argument F# function that carries everything a change needs and forwards it, together
    /// with the new value, to Hooks.fbj; what happens to the row is decided there.
    /// </summary>
    [System.Serializable]
    internal sealed class DimChangeHandler : Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>
    {
      public Fun.Blazor.IComponentHook hook;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo placeAndDuplo;

      /// <summary>
      /// map is curried: given the old LocationPlaceCuo it returns a function from the new value to
      /// the updated record, which is the shape DimMapper has.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, global::LanriNor.Share.Process.LocationPlaceCuo>> map;

      /// <summary>
      /// finish is a one-argument F# function over the new value; PlaceInputRenderer2 supplies a
      /// PlaceDim3Setter here.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> finish;

      [System.Diagnostics.DebuggerNonUserCode]
      internal DimChangeHandler(Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo placeAndDuplo, Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, global::LanriNor.Share.Process.LocationPlaceCuo>> map, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> finish)
      {
        this.hook = hook;
        this.placeAndDuplo = placeAndDuplo;
        this.map = map;
        this.finish = finish;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(System.Nullable<int> value)
      {
        // Hooks.fbj takes its arguments in the order hook, row, map, finish, value; keep that
        // order when changing any of them.
        global::LanriNor.Client.Process.ToolDuplo.Hooks.fbj(hook, placeAndDuplo, map, finish, value);
        return null;
      }
    }

    /// <summary>
    /// Adapts an F# function to the void Invoke needed for a System.Action&lt;int?&gt;, which is
    /// what EventCallback.Factory.Create takes.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueChangedHandler2
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> Handler;

      public ValueChangedHandler2(Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> handler)
      {
        this.Handler = handler;
      }

      internal void Invoke(System.Nullable<int> delegateArg0)
      {
        // The unit result of the F# function is dropped.
        Handler.Invoke(delegateArg0);
      }
    }

    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PlaceInputRenderer2
    {
      /// <summary>
      /// Captured state for one Dim3 cell: the hook, the edit right, the grid cell context and the
      /// place that the setter writes to.
      /// </summary>
      public Fun.Blazor.IComponentHook hook;

      public bool hasRightsForEditPlace;

      public MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx;

      public global::LanriNor.Client.Process.ToolDuplo.Place place;

      public PlaceInputRenderer2(Fun.Blazor.IComponentHook hook, bool hasRightsForEditPlace, MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx, global::LanriNor.Client.Process.ToolDuplo.Place place)
      {
        this.hook = hook;
        this.hasRightsForEditPlace = hasRightsForEditPlace;
        this.ctx = ctx;
        this.place = place;
      }

      /// <summary>
      /// Sequence trace with index 10: MudInput opens at 10, InputType takes 11, ReadOnly 12, Value
      /// 13 and ValueChanged 14, and 15 is returned for the caller's next item. The numbers flow
      /// through the chain, so adding a writer moves the later items along.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudInput<System.Nullable<int>>>(index);
        var num = index + 1;
        Fun.Blazor.AttrRenderFragment arg;
        // Inverted edit right: true makes the input read-only.
        var item = !hasRightsForEditPlace;
        var readOnlyAttr = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.ReadOnlyInputAttr(item).Invoke);
        System.Nullable<int> shownValue;
        var dim3Value = place.dim3Value;
        // A stored 0 is shown as empty: dim3Value 0 gives null, 4 stays 4, and null stays null.
        if (dim3Value.HasValue && dim3Value.Value == 0)
        {
          var nullable = default(System.Nullable<int>);
          System.Nullable<int> nullable2 = nullable;
          shownValue = nullable2;
        }
        else
        {
          shownValue = dim3Value;
        }
        var value = shownValue;
        // ValueAttr wraps the read-only writer, so InputType and ReadOnly are written before
        // Value.
        arg = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.ValueAttr(readOnlyAttr, value).Invoke);
        Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> ev;
        // The row captured from the cell context is passed to the handler as placeAndDuplo.
        var item2 = ctx.Item;
        var mapper = ColumnFragments.DimMapper.Instance;
        Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> setter = new ColumnFragments.PlaceDim3Setter(place);
        // On each change the handler gets the row, DimMapper to build the updated record, and a
        // setter that writes place.Dim3.
        ev = new ColumnFragments.DimChangeHandler(hook, item2, mapper, setter);
        var index2 = arg.Invoke(comp, builder, num);
        // The callback is created with comp as receiver and goes through ValueChangedHandler2 into
        // DimChangeHandler.
        builder.AddAttribute<System.Nullable<int>>(index2, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(comp, new System.Action<System.Nullable<int>>(new ColumnFragments.ValueChangedHandler2(ev).Invoke)));
        index = index2 + 1;
        builder.CloseComponent();
        return index;
      }
    }

    /// <summary>
    /// Same as IdentityRenderer: it writes nothing and returns the sequence number it was given.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class IdentityRenderer2
    {
      internal static int Invoke(Microsoft.AspNetCore.Components.IComponent _arg2, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Same adaptation as NodeRenderer2: an absent comp becomes null, numbering starts at 0, and
    /// the resulting index is dropped.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeRenderer22
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment render;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public NodeRenderer22(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        var _ = render(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
      }
    }

    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class RenderState
    {
      /// <summary>
      /// Captured values for Dim3 cells, with the same fields as ColumnRenderer: the hook, the edit
      /// right and comp held as an F# option.
      /// </summary>
      public Fun.Blazor.IComponentHook hook;

      public bool hasRightsForEditPlace;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public RenderState(Fun.Blazor.IComponentHook hook, bool hasRightsForEditPlace, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.hook = hook;
        this.hasRightsForEditPlace = hasRightsForEditPlace;
        this.comp = comp;
      }
    }

    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class PlaceDim3ColumnFragment
    {
      /// <summary>
      /// Captured values for the Dim3 column, with the same fields as PlaceColumnRenderer: the
      /// hook, i18n and the edit right.
      /// </summary>
      public Fun.Blazor.IComponentHook hook;

      public Fun.Blazor.I18n.I18n i18n;

      public bool hasRightsForEditPlace;

      public PlaceDim3ColumnFragment(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool hasRightsForEditPlace)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.hasRightsForEditPlace = hasRightsForEditPlace;
      }
    }
  }
}
