/*
 * Builds parts of a dialog that lists tool allocations. The top bar holds an adaptive "affected
 * tools only" toggle, a spacer and a vertical divider, followed by a fragment that re-renders when
 * the tool cart id or the allocations loading state changes. Each helper class keeps what it needs
 * in public fields and exposes an Invoke that writes into a RenderTreeBuilder starting at a
 * sequence index and returns the next free index, so fragments chain by passing that number along.
 * Most of the small classes run an inner AttrRenderFragment and then add one grid parameter after
 * it. AllocationLocationFilter is a predicate that picks allocations by where their needed tool
 * sits.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Blazor.Operators;
using Fun.Css.Internal;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using LanriNor.Client.Components;

namespace ToolDuploColumns
{
  static partial class AllocationFragments
  {
    /// <summary>
    /// Binder from the current tool cart id to an adaptive fragment; DialogBodyFragment feeds it to
    /// AValModule.bind over the tool cart id, so a new fragment is produced each time that id
    /// changes.
    /// </summary>
    internal sealed class ToolCartFragmentFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// These fields are passed unchanged into a new AllocationViewFactory on every Invoke,
      /// together with the concrete tool cart id.
      /// </summary>
      public int mlocationId;
      public int jobId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      public IComponentHook hook;
      public LanriNor.Client.Components.ProcessApi processApi;
      public IDialogService dialog;
      public I18n i18n;
      public bool allowEdit;
      public bool hasDuploTransferRight;
      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      public ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;
      /// <summary>
      /// Keeps the adaptive tool cart id source alongside the plain value that Invoke receives, so
      /// the inner view can use both the snapshot and the live value.
      /// </summary>
      public IAdaptiveValue<FSharpOption<int>> toolCartId0;
      public ChangeableValue<FSharpOption<int>> transferTargetLoc;
      internal ToolCartFragmentFactory(int mlocationId, int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, IDialogService dialog, I18n i18n, bool allowEdit, bool hasDuploTransferRight, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId0, ChangeableValue<FSharpOption<int>> transferTargetLoc) : base()
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.onClose = onClose;
        this.onFinished = onFinished;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.hasDuploTransferRight = hasDuploTransferRight;
        this.allocations = allocations;
        this.job = job;
        this.toolCartId0 = toolCartId0;
        this.transferTargetLoc = transferTargetLoc;
      }
      /// <summary>
      /// Binds over the allocations loading state, so the view rebuilds when allocations change;
      /// the outer bind on the cart id rebuilds it when the cart changes.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> toolCartId) => AValModule.bind<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, NodeRenderFragment>(new AllocationViewFactory(mlocationId, jobId, onClose, onFinished, hook, processApi, dialog, i18n, allowEdit, hasDuploTransferRight, allocations, job, toolCartId0, transferTargetLoc, toolCartId), allocations);
    }
    
    /// <summary>
    /// Renders the dialog body: an outer div wrapping a padded flex row that carries the toggle,
    /// spacer, divider and the cart-dependent allocation view.
    /// </summary>
    internal sealed class DialogBodyFragment
    {
      public int mlocationId;
      public int jobId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      public IComponentHook hook;
      public LanriNor.Client.Components.ProcessApi processApi;
      public IDialogService dialog;
      public I18n i18n;
      public bool allowEdit;
      public bool hasDuploTransferRight;
      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      public ChangeableValue<bool> showAffectedToolsOnly;
      public ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public ChangeableValue<FSharpOption<int>> transferTargetLoc;
      public DialogBodyFragment(int mlocationId, int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, IDialogService dialog, I18n i18n, bool allowEdit, bool hasDuploTransferRight, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, ChangeableValue<bool> showAffectedToolsOnly, ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc) : base()
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.onClose = onClose;
        this.onFinished = onFinished;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.hasDuploTransferRight = hasDuploTransferRight;
        this.allocations = allocations;
        this.showAffectedToolsOnly = showAffectedToolsOnly;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
      }
      /// <summary>
      /// Opens two divs, fills the inner one, then closes both; the returned index is whatever the
      /// last adaptive fragment hands back.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        int num1;
        int num2 = index + 1;
        builder.OpenElement(num2, ((IElementBuilder) DslElements_generated.div).Name);
        int num4 = num2 + 1;
        // The builder comes from a shared pool and goes back in finally even if style building
        // throws; the style string is built with ToString before the builder is returned.
        System.Text.StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Invariant culture keeps the gap as "8px" in every locale, with no culture-specific
          // digits.
          string gap = string.Concat(8.ToString(CultureInfo.InvariantCulture), "px");
          // The flex style writes its declarations into the pooled builder first; padding is
          // appended after them, so the attribute ends with "padding: 10px; ".
          CombineKeyValue flexStyle = new CombineKeyValue(new FlexStyleBuilder(gap).Invoke);
          System.Text.StringBuilder style = flexStyle.Invoke(styleBuilder);
          builder.AddAttribute(num4, "style", style.Append("padding").Append(": ").Append(10).Append("px; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int num5 = num4 + 1;
        DslAdaptive.AdaptiviewBuilder adapt = DslAdaptive.adapt;
        AffectedToolsToggleBuilder func = new AffectedToolsToggleBuilder(i18n);
        // Writing through this setter updates showAffectedToolsOnly, which in turn re-runs the map
        // below.
        FSharpFunc<bool, Unit> setter = new AffectedToolsSetter(showAffectedToolsOnly);
        // Pairs the current flag with its setter so the toggle builder receives both the value to
        // show and the way to change it.
        IAdaptiveValue<Tuple<bool, FSharpFunc<bool, Unit>>> func1 = AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new PairWithSetter(setter), showAffectedToolsOnly);
        // adapt.Run turns the adaptive fragment into one that re-renders only this toggle when the
        // flag changes.
        NodeRenderFragment nodeRenderFragment = adapt.Run(AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(func, func1));
        // The toggle fragment returns the next free sequence number, and every later frame
        // continues from it.
        int num6 = nodeRenderFragment.Invoke(comp, builder, num5);
        // The spacer has no attributes and takes one sequence number; it pushes the divider and
        // cart view to the far side of the flex row.
        builder.OpenComponent<MudSpacer>(num6);
        builder.CloseComponent();
        int num7 = num6 + 1;
        // FlexItem and Vertical make the divider a vertical separator inside the flex row; each
        // attribute uses the next sequence number.
        builder.OpenComponent<MudDivider>(num7);
        int num8 = num7 + 1;
        builder.AddAttribute(num8, "FlexItem", true);
        int num9 = num8 + 1;
        builder.AddAttribute(num9, "Vertical", true);
        int num10 = num9 + 1;
        builder.CloseComponent();
        // Closing a component uses no sequence number, so the cart fragment starts at the index
        // after the last divider attribute.
        int num11 = num10;
        // Re-renders the allocation view whenever toolCartId changes, through
        // ToolCartFragmentFactory.
        num1 = adapt.Run(AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new ToolCartFragmentFactory(mlocationId, jobId, onClose, onFinished, hook, processApi, dialog, i18n, allowEdit, hasDuploTransferRight, allocations, job, toolCartId, transferTargetLoc), toolCartId)).Invoke(comp, builder, num11);
        // The two closes match the two OpenElement calls above, inner div first, then outer.
        builder.CloseElement();
        builder.CloseElement();
        // The value is returned as-is because CloseElement does not use an index.
        return num1;
      }
    }
    
    /// <summary>
    /// Predicate over allocations, configured with one location id.
    /// </summary>
    internal sealed class AllocationLocationFilter : FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, bool>
    {
      public int mlocationId;
      internal AllocationLocationFilter(int mlocationId) : base()
      {
        this.mlocationId = mlocationId;
      }
      /// <summary>
      /// Example with mlocationId 5: no needed tool gives false, a tool whose upper location has id
      /// 5 gives false, and upper location id 7 or no upper location gives true.
      /// </summary>
      public override bool Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation x)
      {
        FSharpOption<LanriNor.Client.Process.MachiningToolLean.ToolDuplo> neededToolDuplo = x.neededToolDuplo;
        // An F# None option is null at runtime, so this is the "no needed tool" case.
        if (neededToolDuplo == null)
        {
          return false;
        }
        else
        {
          FSharpOption<LanriNor.Client.Process.MachiningToolLean.ToolDuplo> option = neededToolDuplo;
          // When the upper location is missing, the check is skipped and the allocation is kept.
          if (option.Value.curLocation.upLocationValue != null)
          {
            FSharpOption<LanriNor.Client.Process.MachiningToolLean.Location> location = option.Value.curLocation.upLocationValue;
            if (location.Value.locationIdValue == mlocationId)
            {
              return false;
            }
          }
          return true;
        }
      }
    }
    
    /// <summary>
    /// Adds the grid's container style, its key and its Items to a component that the caller has
    /// already opened.
    /// </summary>
    internal sealed class AllocationGridContent
    {
      public string gridRefreshKey;
      public IEnumerable<LanriNor.Client.Process.MachiningToolLean.Allocation> Allocations;
      public AllocationGridContent(string gridRefreshKey, IEnumerable<LanriNor.Client.Process.MachiningToolLean.Allocation> allocations) : base()
      {
        this.gridRefreshKey = gridRefreshKey;
        this.Allocations = allocations;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1;
        int num2;
        System.Text.StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // In CSS the later declaration of a property wins, so overflow-x here ends as auto and
          // overflow-y as auto.
          System.Text.StringBuilder style = styleBuilder.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("overflow-x").Append(": ").Append("auto").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ");
          builder.AddAttribute(index, "style", style.ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        num2 = index + 1;
        // SetKey applies to the frame that is currently open; changing gridRefreshKey makes Blazor
        // treat the grid as a new instance and drop its internal state.
        builder.SetKey(gridRefreshKey);
        num1 = num2;
        // The enumerable is passed as the grid's Items without being copied or materialised here.
        builder.AddAttribute(num1, "Items", (object) Allocations);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Runs the inner attributes, then adds FixedHeader = true after them.
    /// </summary>
    internal sealed class FixedHeaderWrapper
    {
      public AttrRenderFragment render;
      public FixedHeaderWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "FixedHeader", true);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Runs the inner attributes, then adds Hover = true.
    /// </summary>
    internal sealed class GridColumnsFragment
    {
      public AttrRenderFragment render;
      public GridColumnsFragment(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "Hover", true);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Adds Elevation 0 after the inner attributes, which removes the grid's shadow.
    /// </summary>
    internal sealed class ElevationWrapper
    {
      public AttrRenderFragment render;
      public ElevationWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "Elevation", 0);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Adds Dense = true after the inner attributes.
    /// </summary>
    internal sealed class DenseWrapper
    {
      public AttrRenderFragment render;
      public DenseWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "Dense", true);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// The Loading value is fixed when the instance is built, so showing a different loading state
    /// needs a new instance.
    /// </summary>
    internal sealed class GridLoadingFragment
    {
      public bool isLoading;
      public AttrRenderFragment render;
      public GridLoadingFragment(bool isLoading, AttrRenderFragment render) : base()
      {
        this.isLoading = isLoading;
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "Loading", isLoading);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Runs the inner attributes, then adds Striped = true.
    /// </summary>
    internal sealed class GridPagerFragment
    {
      public AttrRenderFragment render;
      public GridPagerFragment(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "Striped", true);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Adds Bordered = true after the inner attributes.
    /// </summary>
    internal sealed class BorderedWrapper
    {
      public AttrRenderFragment render;
      public BorderedWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "Bordered", true);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Also adds FixedHeader = true after its inner attributes.
    /// </summary>
    internal sealed class FixedHeaderTableWrapper
    {
      public AttrRenderFragment render;
      public FixedHeaderTableWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "FixedHeader", true);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Sets the grid to filter through a row of per-column filter inputs.
    /// </summary>
    internal sealed class FilterModeWrapper
    {
      public AttrRenderFragment render;
      public FilterModeWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "FilterMode", (object) DataGridFilterMode.ColumnFilterRow);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Makes column filtering ignore letter case.
    /// </summary>
    internal sealed class FilterCaseSensitivityWrapper
    {
      public AttrRenderFragment render;
      public FilterCaseSensitivityWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "FilterCaseSensitivity", (object) DataGridFilterCaseSensitivity.CaseInsensitive);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Adds ColumnsPanelReordering = true after the inner attributes.
    /// </summary>
    internal sealed class ColumnsPanelReorderingWrapper
    {
      public AttrRenderFragment render;
      public ColumnsPanelReorderingWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "ColumnsPanelReordering", true);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Resizing a column adjusts the container width instead of the neighbouring column.
    /// </summary>
    internal sealed class ColumnResizeModeWrapper
    {
      public AttrRenderFragment render;
      public ColumnResizeModeWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "ColumnResizeMode", (object) ResizeMode.Container);
        return num1 + 1;
      }
    }
    
    /// <summary>
    /// Starts a column attribute chain: it writes only Property at the given index, with no inner
    /// fragment.
    /// </summary>
    internal sealed class PropertyWrapper
    {
      public Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> PropertyExpression;
      public PropertyWrapper(Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>> propertyExpression) : base()
      {
        this.PropertyExpression = propertyExpression;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The expression is passed as a parameter so the column can read its int value from each
        // allocation.
        builder.AddAttribute(index, "Property", (object) PropertyExpression);
        return index + 1;
      }
    }
    
    /// <summary>
    /// Gives the column the literal title "#", which is not passed through i18n.
    /// </summary>
    internal sealed class TitleWrapper
    {
      public AttrRenderFragment render;
      public TitleWrapper(AttrRenderFragment render) : base()
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num1 = render.Invoke(comp, builder, index);
        builder.AddAttribute(num1, "Title", (object) "#");
        return num1 + 1;
      }
    }
    
    internal sealed partial class LocationPlaceHolder
    {
      /// <summary>
      /// Holds one LocationPlace in a public field set by the constructor.
      /// </summary>
      public LanriNor.Client.Process.MachiningToolLean.LocationPlace Place;
      public LocationPlaceHolder(LanriNor.Client.Process.MachiningToolLean.LocationPlace place) : base()
      {
        this.Place = place;
      }
    }
  }
}
