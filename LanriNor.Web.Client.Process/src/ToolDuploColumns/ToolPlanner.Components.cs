/*
 * Builds MudBlazor PropertyColumn components for a grid of Allocation rows, each bound to a field
 * of the row's PlaceOrDefault: its id, name and three dimensions. Each column class opens a
 * PropertyColumn, hands the "Property" attribute to a small binding object wrapped in an
 * AttrRenderFragment, adds a title, then closes the component. Every Invoke takes the next free
 * render-tree sequence number and returns the one after the last it used, so the caller can chain
 * columns one after another. Titles come from the I18n instance each column holds.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using System;
using System.Linq.Expressions;
using LanriNor.Client.Process.MachiningToolLean;


namespace ToolDuploColumns{
  internal static partial class AllocationColumns2 {
    internal sealed partial class CellTemplateClosure {
      /// <summary>
      /// Keeps the I18n and the component, wrapped as an F# option, for this closure's Invoke,
      /// which the id column hands over as the per-cell RenderFragment.
      /// </summary>
      public CellTemplateClosure(I18n i18n, FSharpOption<IComponent> comp) {
        this.i18n = i18n;
        this.comp = comp;
      }
    }

    internal sealed class CellTemplateIntColumn {
      public I18n i18n;

      public CellTemplateIntColumn(I18n i18n) {
        this.i18n = i18n;
      }

      /// <summary>
      /// Unlike the other columns, this one sets a CellTemplate, so each cell renders through
      /// CellTemplateClosure rather than showing the raw id.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<Allocation,int>>(index);

        var index9 = index + 1;

        Expression<Func<Allocation,int>> selector = x => x.PlaceOrDefault.Id;

        AttrRenderFragment attrF21 = new AttrRenderFragment(new PropertyExpressionFragment(selector).Invoke);

        // The property fragment is wrapped by TitleFragment, and only the outer fragment is
        // invoked below.
        AttrRenderFragment attrF22 = new AttrRenderFragment(new TitleFragment(attrF21).Invoke);

        // The fragment chain starts at index9 and returns the next free number, which CellTemplate
        // then takes; for example, with index 10 the component opens at 10 and the fragments start
        // at 11.
        var index17 = attrF22.Invoke(comp, builder, index9);

        // The closure's constructor takes an option, so the component is wrapped as Some.
        var someComp = FSharpOption<IComponent>.Some(comp);

        builder.AddAttribute(index17,"CellTemplate",new RenderFragment<CellContext<Allocation>>(new CellTemplateClosure(i18n, someComp).Invoke));

        var index18 = index17 + 1;

        // CloseComponent uses no sequence number, so index18 is the first free value for the
        // caller.
        builder.CloseComponent();

        return index18;
      }
    }

    internal sealed class PlaceNameBinding {
      public Expression<Func<Allocation,string>> Selector;

      public PlaceNameBinding(Expression<Func<Allocation,string>> selector) {
        this.Selector = selector;
      }

      /// <summary>
      /// Adds the selector expression as the column's Property attribute and uses exactly one
      /// sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index,"Property",Selector);
        return index + 1;
      }
    }

    internal sealed class PlaceNameColumn {
      public I18n i18n;

      public PlaceNameColumn(I18n i18n) {
        this.i18n = i18n;
      }

      /// <summary>
      /// Trace with index 5: the component opens at 5, Property goes at 6 and Title at 7, and 8 is
      /// returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<Allocation,string>>(index);

        var index0 = index + 1;

        Expression<Func<Allocation,string>> selector = x => x.PlaceOrDefault.Name;

        AttrRenderFragment attrF0 = new AttrRenderFragment(new PlaceNameBinding(selector).Invoke);

        // The key is looked up on each Invoke, so the title follows the I18n instance the column
        // was built with.
        var title = i18n.tran("Domain.Location.Place.Name", Array.Empty<object>());

        var index3 = attrF0.Invoke(comp, builder, index0);

        // Title takes the number the binding returned, which keeps the numbers in this component
        // consecutive.
        builder.AddAttribute(index3,"Title",title);

        var index4 = index3 + 1;

        builder.CloseComponent();

        return index4;
      }
    }

    internal sealed class FirstDimensionBinding {
      public Expression<Func<Allocation,int>> Selector;

      public FirstDimensionBinding(Expression<Func<Allocation,int>> selector) {
        this.Selector = selector;
      }

      /// <summary>
      /// Same as PlaceNameBinding, but for an int selector.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index,"Property",Selector);
        return index + 1;
      }
    }

    internal sealed class FirstDimensionColumn {
      public I18n i18n;

      public FirstDimensionColumn(I18n i18n) {
        this.i18n = i18n;
      }

      /// <summary>
      /// Same steps as PlaceNameColumn, with an int column bound to Dim1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<Allocation,int>>(index);

        var index9 = index + 1;

        Expression<Func<Allocation,int>> selector = x => x.PlaceOrDefault.Dim1;

        AttrRenderFragment attrF22 = new AttrRenderFragment(new FirstDimensionBinding(selector).Invoke);

        var title = i18n.tran("PCS.frmPlaces.Dim1", Array.Empty<object>());

        var index25 = attrF22.Invoke(comp, builder, index9);

        builder.AddAttribute(index25,"Title",title);

        var index26 = index25 + 1;

        builder.CloseComponent();

        return index26;
      }
    }

    internal sealed class SecondDimensionBinding {
      public Expression<Func<Allocation,int>> Selector;

      public SecondDimensionBinding(Expression<Func<Allocation,int>> selector) {
        this.Selector = selector;
      }

      /// <summary>
      /// Same as FirstDimensionBinding, used with the Dim2 selector.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index,"Property",Selector);
        return index + 1;
      }
    }

    internal sealed class SecondDimensionColumn {
      public I18n i18n;

      public SecondDimensionColumn(I18n i18n) {
        this.i18n = i18n;
      }

      /// <summary>
      /// Same steps as FirstDimensionColumn, bound to Dim2 with its own translation key.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<Allocation,int>>(index);

        var index0 = index + 1;

        Expression<Func<Allocation,int>> selector = x => x.PlaceOrDefault.Dim2;

        AttrRenderFragment attrF0 = new AttrRenderFragment(new SecondDimensionBinding(selector).Invoke);

        var title = i18n.tran("PCS.frmPlaces.Dim2", Array.Empty<object>());

        var index12 = attrF0.Invoke(comp, builder, index0);

        builder.AddAttribute(index12,"Title",title);

        var index13 = index12 + 1;

        builder.CloseComponent();

        return index13;
      }
    }

    internal sealed class ThirdDimensionBinding {
      public Expression<Func<Allocation,int>> Selector;

      public ThirdDimensionBinding(Expression<Func<Allocation,int>> selector) {
        this.Selector = selector;
      }

      /// <summary>
      /// Same as the other bindings, used with the Dim3 selector.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index,"Property",Selector);
        return index + 1;
      }
    }

    internal sealed class ThirdDimensionColumn {
      public I18n i18n;

      public ThirdDimensionColumn(I18n i18n) {
        this.i18n = i18n;
      }

      /// <summary>
      /// Same steps as the other dimension columns, bound to Dim3; it returns index + 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<Allocation,int>>(index);

        var index18 = index + 1;

        Expression<Func<Allocation,int>> selector = x => x.PlaceOrDefault.Dim3;

        AttrRenderFragment attrF8 = new AttrRenderFragment(new ThirdDimensionBinding(selector).Invoke);

        var title = i18n.tran("PCS.frmPlaces.Dim3", Array.Empty<object>());

        var index20 = attrF8.Invoke(comp, builder, index18);

        builder.AddAttribute(index20,"Title",title);

        var index21 = index20 + 1;

        builder.CloseComponent();

        return index21;
      }
    }
  }
}
