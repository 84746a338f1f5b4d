/*
 * Builds the Blazor render-tree pieces for a MudBlazor-style dynamic table column that shows each
 * allocation's current tool duplo, with an optional transfer control beside it.
 * ButtonsColumnFragment opens the column and sets its header attributes, then installs
 * CellTemplateFactory as the cell template. For each row, that factory creates a
 * ToolDuploCellRenderer, which draws a flex container and the allocation row. ToolDuploRowRenderer
 * appends a spacer and, when editing is allowed and a transfer target location exists, a
 * dependency-injected component. Each fragment takes the next free sequence number and returns the
 * first unused one, so chained calls must pass each return value on in order.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process;
using static LanriNor.Client.Share.Table;

using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
namespace ToolDuploColumns
{
  internal static partial class RenderFragments
  {
    internal sealed class ToolDuploRowRenderer
    {
      public IComponentHook hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public bool allowEdit;
      /// <summary>
      /// Shared loading state of the allocation list; every renderer receives the same instance
      /// rather than a copy of its contents.
      /// </summary>
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      /// <summary>
      /// An F# option, so null here means None; the transfer control is rendered only when this
      /// holds a value.
      /// </summary>
      public FSharpOption<int> transferTargetLoc;
      public CellContext<MachiningToolLean.Allocation> ctx;
      public MachiningToolLean.ToolDuplo duplo;
      /// <summary>
      /// Fragment drawn first, ahead of the spacer; its returned index becomes the spacer's
      /// sequence number.
      /// </summary>
      public NodeRenderFragment render1;

      public ToolDuploRowRenderer(
        IComponentHook hook,
        ProcessApi processApi,
        IDialogService dialog,
        bool allowEdit,
        ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
        FSharpOption<int> transferTargetLoc,
        CellContext<MachiningToolLean.Allocation> ctx,
        MachiningToolLean.ToolDuplo duplo,
        NodeRenderFragment render1)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.transferTargetLoc = transferTargetLoc;
        this.ctx = ctx;
        this.duplo = duplo;
        this.render1 = render1;
      }

      /// <summary>
      /// Writes render1, then a MudSpacer, then optionally the transfer component, and returns the
      /// next free sequence number. For example, if render1 returns 5, the spacer takes 5 and the
      /// method returns 6 when no transfer is shown.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int i = render1.Invoke(comp, builder, index);
        builder.OpenComponent<MudSpacer>(i);
        builder.CloseComponent();
        int next = i + 1;

        // Both conditions are needed; a None target or a read-only table renders only the content
        // and the spacer.
        if (transferTargetLoc != null && allowEdit)
        {
          int loc = transferTargetLoc.Value;

          NodeRenderFragment render =
            new NodeRenderFragment(new DiComponentRenderer(hook, processApi, dialog, allocations, ctx, duplo, loc).Invoke);

          builder.OpenComponent<DIComponent<IComponentHook>>(next);
          // A fresh Guid is used on every render, so Blazor's diff never matches the previous key
          // and rebuilds this component instead of reusing it.
          string key = "DIComponent-" + Guid.NewGuid().ToString();
          AttrRenderFragment keyAttr = new AttrRenderFragment(new RenderKeyFragment(key).Invoke);

          // The key fragment starts one past the component's own sequence number; RenderFn and
          // IsStatic then follow from whatever index it returns.
          int num = keyAttr.Invoke(comp, builder, next + 1);
          builder.AddAttribute(num, "RenderFn", new ScopedHookFactory(render));

          int num2 = num + 1;
          builder.AddAttribute(num2, "IsStatic", false);

          builder.CloseComponent();
          // In the transfer branch the method returns the index after IsStatic. For example, if
          // next is 6 and the key fragment returns 7, RenderFn takes 7, IsStatic takes 8, and the
          // result is 9.
          return num2 + 1;
        }

        return next;
      }
    }

    internal sealed class ToolDuploCellRenderer
    {
      public IComponentHook hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public bool allowEdit;
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public FSharpOption<int> transferTargetLoc;
      public CellContext<MachiningToolLean.Allocation> ctx;
      /// <summary>
      /// Option-wrapped parent component; None is unwrapped to null before rendering.
      /// </summary>
      public FSharpOption<IComponent> comp;

      public ToolDuploCellRenderer(
        IComponentHook hook,
        ProcessApi processApi,
        IDialogService dialog,
        bool allowEdit,
        ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
        FSharpOption<int> transferTargetLoc,
        CellContext<MachiningToolLean.Allocation> ctx,
        FSharpOption<IComponent> comp)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.transferTargetLoc = transferTargetLoc;
        this.ctx = ctx;
        this.comp = comp;
      }

      /// <summary>
      /// Uses fixed sequence numbers 0 to 2 because it owns its whole fragment. The integer
      /// returned by the row renderer is not needed, since nothing follows it inside the div.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        IComponent component = comp != null ? comp.Value : null;

        tb.OpenElement(0, "div");
        tb.AddAttribute(1, "style", "display: flex; align-items: center; gap: 8px; ");

        FSharpOption<MachiningToolLean.ToolDuplo> duplo = ctx.Item.currentToolDuplo;

        // When the allocation has no current tool duplo, the cell is only an empty flex div.
        if (duplo != null)
        {
          // The option itself is passed on, and null is given for the trailing argument.
          RenderAllocationRow(hook, processApi, dialog, allowEdit, allocations, transferTargetLoc, ctx, duplo, null)
            .Invoke(component, tb, 2);
        }

        tb.CloseElement();
      }
    }

    internal sealed class CellTemplateFactory
    {
      public IComponentHook hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public bool allowEdit;
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public FSharpOption<int> transferTargetLoc;
      public FSharpOption<IComponent> comp;

      public CellTemplateFactory(
        IComponentHook hook,
        ProcessApi processApi,
        IDialogService dialog,
        bool allowEdit,
        ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
        FSharpOption<int> transferTargetLoc,
        FSharpOption<IComponent> comp)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.transferTargetLoc = transferTargetLoc;
        this.comp = comp;
      }

      /// <summary>
      /// Called once per table cell. Each call builds a new cell renderer bound to that cell's
      /// context, while sharing the factory's hook, API, dialog and allocation state.
      /// </summary>
      internal RenderFragment Invoke(CellContext<MachiningToolLean.Allocation> ctx)
      {
        IComponent component = comp != null ? comp.Value : null;
        // When comp is None this produces Some(null); the cell renderer unwraps it back to a null
        // component either way.
        FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(component);
        return new RenderFragment(
          new ToolDuploCellRenderer(hook, processApi, dialog, allowEdit, allocations, transferTargetLoc, ctx, someComp).Invoke);
      }
    }

    internal sealed class ButtonsColumnFragment
    {
      public IComponentHook hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public Fun.Blazor.I18n.I18n i18n;
      public bool allowEdit;
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public FSharpOption<int> transferTargetLoc;

      public ButtonsColumnFragment(
        IComponentHook hook,
        ProcessApi processApi,
        IDialogService dialog,
        Fun.Blazor.I18n.I18n i18n,
        bool allowEdit,
        ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
        FSharpOption<int> transferTargetLoc)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.transferTargetLoc = transferTargetLoc;
      }

      /// <summary>
      /// Opens a DynamicColumn over allocations, writes its header attributes, then attaches the
      /// per-cell template. It returns the index after CellTemplate.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DynamicColumn<MachiningToolLean.Allocation>>(index);

        // The column title comes from the translation service with no format arguments.
        string title = i18n.tran("Domain.MachiningLean.CurrentTool", Array.Empty<object>());
        AttrRenderFragment titleAttr = new AttrRenderFragment(new CurrentToolField(title).Invoke);
        AttrRenderFragment filterableAttr = new AttrRenderFragment(new FilterableFragment(titleAttr, false).Invoke);
        AttrRenderFragment sortableAttr = new AttrRenderFragment(new SortableFragment(filterableAttr, false).Invoke);
        // Each wrapper calls the one it holds before adding its own attribute. Invoking the
        // outermost one therefore writes the title first, then the filterable, sortable and
        // hideable flags, all set to false.
        AttrRenderFragment hideableAttr = new AttrRenderFragment(new HideableFragment(sortableAttr, false).Invoke);

        // Header attributes start one past the column's own sequence number. CellTemplate takes
        // whichever index the chain returns.
        int i = hideableAttr.Invoke(comp, builder, index + 1);

        FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
        builder.AddAttribute(
          i,
          "CellTemplate",
          new RenderFragment<CellContext<MachiningToolLean.Allocation>>(
            new CellTemplateFactory(hook, processApi, dialog, allowEdit, allocations, transferTargetLoc, someComp).Invoke));

        builder.CloseComponent();
        return i + 1;
      }
    }

    internal sealed class FieldTitleAttributeRenderer
    {
      public string title;

      public FieldTitleAttributeRenderer(string title)
      {
        this.title = title;
      }

      /// <summary>
      /// Uses two sequence numbers: the Field value, which is a fixed string, and then the title.
      /// It returns index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Field", "UploadSuggestions");
        int i = index + 1;
        builder.AddAttribute(i, "Title", title);
        return i + 1;
      }
    }

    internal sealed class FilterableAttributeRenderer
    {
      public AttrRenderFragment render;
      public bool? enabled;

      public FilterableAttributeRenderer(AttrRenderFragment render, bool? enabled)
      {
        this.render = render;
        this.enabled = enabled;
      }

      /// <summary>
      /// Lets the wrapped fragment write first, then adds Filterable at the index it returns. For
      /// example, a title renderer started at 3 returns 5, so Filterable takes 5 and 6 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int i = render.Invoke(comp, builder, index);
        // The nullable flag is boxed, so a null value becomes a null attribute value rather than
        // false.
        builder.AddAttribute(i, "Filterable", (object)enabled);
        return i + 1;
      }
    }

    internal sealed class SortableAttributeRenderer
    {
      public AttrRenderFragment render;
      public bool? enabled;

      public SortableAttributeRenderer(AttrRenderFragment render, bool? enabled)
      {
        this.render = render;
        this.enabled = enabled;
      }

      /// <summary>
      /// Same chaining as the filterable wrapper, but adds Sortable after whatever the inner
      /// fragment wrote.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int i = render.Invoke(comp, builder, index);
        builder.AddAttribute(i, "Sortable", (object)enabled);
        return i + 1;
      }
    }

    internal sealed class HideableAttributeRenderer
    {
      public AttrRenderFragment render;
      public bool? enabled;

      public HideableAttributeRenderer(AttrRenderFragment render, bool? enabled)
      {
        this.render = render;
        this.enabled = enabled;
      }

      /// <summary>
      /// Same chaining as the filterable wrapper, but adds Hideable after whatever the inner
      /// fragment wrote.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int i = render.Invoke(comp, builder, index);
        builder.AddAttribute(i, "Hideable", (object)enabled);
        return i + 1;
      }
    }

    internal static class PassThroughRenderer
    {
      /// <summary>
      /// A no-op fragment that writes nothing and hands the index back unchanged, for chains that
      /// need an empty link.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return index;
      }
    }

    internal sealed class ComponentIdAttributeRender
    {
      public string key;

      public ComponentIdAttributeRender(string key)
      {
        this.key = key;
      }

      /// <summary>
      /// SetKey applies to the element or component just opened and uses no sequence number, so the
      /// index comes back unchanged.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(key);
        return index;
      }
    }

    internal sealed class DisabledAttributeRender
    {
      public bool disabled;

      public DisabledAttributeRender(bool disabled)
      {
        this.disabled = disabled;
      }

      /// <summary>
      /// Writes five attributes, Variant, Icon, Size, Color and Disabled, using index to index + 4,
      /// and returns index + 5. Only the Disabled value varies; the other four are fixed.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Variant", Variant.Filled);
        int i = index + 1;
        // The icon is passed as inline SVG markup rather than as an icon name.
        builder.AddAttribute(i, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M6.83,11l1.59,1.59L7,14l-4-4l4-4l1.41,1.41L6.83,9L15,9c1.1,0,2,0.9,2,2v9h-2v-9L6.83,11z\"/></g>");
        i = i + 1;
        builder.AddAttribute(i, "Size", Size.Large);
        i = i + 1;
        builder.AddAttribute(i, "Color", Color.Success);
        i = i + 1;
        builder.AddAttribute(i, "Disabled", disabled);
        return i + 1;
      }
    }

    internal sealed partial class ToolDuploTransferState
    {
      public IComponentHook hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public FSharpOption<int> transferTargetLoc;
      /// <summary>
      /// The location place that a transfer concerns.
      /// </summary>
      public MachiningToolLean.LocationPlace place;
      /// <summary>
      /// The tool duplo required at the location, held directly rather than as an option.
      /// </summary>
      public MachiningToolLean.ToolDuplo need;
      /// <summary>
      /// The duplo currently present, as an F# option; null means none is present.
      /// </summary>
      public FSharpOption<MachiningToolLean.ToolDuplo> current;
      /// <summary>
      /// A hook scoped to the rendered transfer component, kept apart from the outer table's hook.
      /// </summary>
      public IComponentHook scopedHook;

      public ToolDuploTransferState(
        IComponentHook hook,
        ProcessApi processApi,
        IDialogService dialog,
        ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
        FSharpOption<int> transferTargetLoc,
        MachiningToolLean.LocationPlace place,
        MachiningToolLean.ToolDuplo need,
        FSharpOption<MachiningToolLean.ToolDuplo> current,
        IComponentHook scopedHook)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.transferTargetLoc = transferTargetLoc;
        this.place = place;
        this.need = need;
        this.current = current;
        this.scopedHook = scopedHook;
      }
    }

    internal sealed partial class ToolDuploTransferContext
    {
      public IComponentHook hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public FSharpOption<int> transferTargetLoc;
      public MachiningToolLean.LocationPlace place;
      public MachiningToolLean.ToolDuplo need;
      public FSharpOption<MachiningToolLean.ToolDuplo> current;
      public IComponentHook scopedHook;
    }
  }
}
