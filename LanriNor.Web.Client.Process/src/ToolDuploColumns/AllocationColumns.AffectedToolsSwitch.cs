/*
 * These are the small function and render objects behind a job's allocation column and its
 * "affected tools only" switch. Their types let them nest: an element mapping that clears one
 * allocation is lifted over a list, then over a loading state, then applied to the stored
 * allocations value. For the switch, a bool is paired with a setter that writes the flag inside a
 * transaction. From that pair a factory builds a MudSwitch render fragment out of attribute, label
 * and child renderers, which pass Blazor sequence numbers along. A loader region and a reload
 * action make use of the same captured allocation state.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace ToolDuploColumns
{
  internal static partial class AllocationColumns
  {
    /// <summary>
    /// Maps one allocation: only the element equal to the captured one is replaced. Every other
    /// element comes back as the same instance, so running it over a list changes at most the
    /// matching entries.
    /// </summary>
    [Serializable]
    internal sealed class ResetAllocationFlag : FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, LanriNor.Client.Process.MachiningToolLean.Allocation>
    {
      /// <summary>
      /// The allocation to match, compared with F# generic structural equality, so a separate but
      /// equal record also matches.
      /// </summary>
      public LanriNor.Client.Process.MachiningToolLean.Allocation alloc;
      [DebuggerNonUserCode]
      internal ResetAllocationFlag(LanriNor.Client.Process.MachiningToolLean.Allocation alloc)
      {
        this.alloc = alloc;
      }

      public override LanriNor.Client.Process.MachiningToolLean.Allocation Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation item)
      {
        // Non-matching items are returned as they are, without copying, so the list keeps its
        // other elements.
        if (!this.alloc.Equals(item, LanguagePrimitives.GenericEqualityComparer))
        {
          return item;
        }
        // The match is rebuilt with its first field set to false and its third set to null. place,
        // offloadLocationId, neededTool and neededToolDuplo are copied from the incoming item.
        return new LanriNor.Client.Process.MachiningToolLean.Allocation(false, item.place, null, item.offloadLocationId, item.neededTool, item.neededToolDuplo);
      }
    }

    /// <summary>
    /// Lifts a per-allocation mapping to a whole list. ListModule.Map builds a new list in the same
    /// order, and an empty list gives an empty list.
    /// </summary>
    [Serializable]
    internal sealed class MapAllocationList : FSharpFunc<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, LanriNor.Client.Process.MachiningToolLean.Allocation> mapping;

      [DebuggerNonUserCode]
      internal MapAllocationList(FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, LanriNor.Client.Process.MachiningToolLean.Allocation> mapping)
      {
        this.mapping = mapping;
      }

      public override FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation> Invoke(FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation> list)
      {
        return ListModule.Map<LanriNor.Client.Process.MachiningToolLean.Allocation, LanriNor.Client.Process.MachiningToolLean.Allocation>(this.mapping, list);
      }
    }

    /// <summary>
    /// Lifts a list transform over a LoadingState, so it touches the data only in the states that
    /// carry a list.
    /// </summary>
    [Serializable]
    internal sealed class MapLoadingState : FSharpFunc<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> Transform;

      [DebuggerNonUserCode]
      internal MapLoadingState(FSharpFunc<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> transform)
      {
        this.Transform = transform;
      }

      public override LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> Invoke(LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> state)
      {
        // Loading has no payload, so it passes through with the transform left unused.
        if (state.IsLoading)
        {
          return LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loading;
        }
        // For Loaded and Reloading, the case is kept and only the inner list is transformed. A
        // list being reloaded stays marked as reloading after the edit.
        if (state is LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loaded loaded)
        {
          return LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewLoaded(this.Transform.Invoke(loaded.Item));
        }
        if (state is LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading reloading)
        {
          return LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewReloading(this.Transform.Invoke(reloading.Item));
        }
        // Any case not matched above comes out as NotStartYet.
        return LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NotStartYet;
      }
    }

    /// <summary>
    /// Applies a LoadingState transform to the allocations cell as one read-modify-write.
    /// </summary>
    [Serializable]
    internal sealed class UpdateAllocationsValue : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> Transform;

      [DebuggerNonUserCode]
      internal UpdateAllocationsValue(ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, FSharpFunc<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> transform)
      {
        this.allocations = allocations;
        this.Transform = transform;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        // The new value is computed from the value read at this moment, so Transform sees the
        // latest state rather than an earlier snapshot.
        this.allocations.Value = this.Transform.Invoke(this.allocations.Value);
        return null;
      }
    }

    [Serializable]
    internal sealed partial class InitializationTask : FSharpFunc<Unit, Task>
    {
      /// <summary>
      /// Holds the same nine captured values as RunTransferJob: two ids, the component hook, API
      /// and dialog services, and the adaptive cells for allocations, job, tool cart and transfer
      /// target.
      /// </summary>
      public int mlocationId;

      public int jobId;

      public IComponentHook hook;

      public ProcessApi processApi;

      public IDialogService dialog;

      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

      public ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

      /// <summary>
      /// Unlike allocations, job and transferTargetLoc, which are changeable cells, toolCartId is
      /// held only as a read-only adaptive value.
      /// </summary>
      public IAdaptiveValue<FSharpOption<int>> toolCartId;

      public ChangeableValue<FSharpOption<int>> transferTargetLoc;

      [DebuggerNonUserCode]
      internal InitializationTask(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
      }
    }

    /// <summary>
    /// Writes a flex-row inline style with the captured value used as the gap.
    /// </summary>
    [Serializable]
    internal sealed class FlexStyleBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string value;

      public FlexStyleBuilder(string value)
      {
        this.value = value;
      }

      /// <summary>
      /// Appends to the given builder and returns that same builder, so calls can be chained. With
      /// value "8px" it adds "display: flex; align-items: center; justify-content: flex-start; gap:
      /// 8px; ". The value is inserted verbatim, and a null value leaves "gap: ; ".
      /// </summary>
      internal StringBuilder Invoke(StringBuilder sb)
      {
        return sb.Append("display").Append(": ").Append("flex").Append("; ")
          .Append("align-items").Append(": ").Append("center").Append("; ")
          .Append("justify-content").Append(": ").Append("flex-start").Append("; ")
          .Append("gap").Append(": ").Append(this.value).Append("; ");
      }
    }

    /// <summary>
    /// Turns the F# setter into a plain Action&lt;bool&gt; that Blazor's EventCallback factory can
    /// take; the Unit result is dropped.
    /// </summary>
    [Serializable]
    internal sealed class BoolSetterInvoker
    {
      public FSharpFunc<bool, Unit> setV;

      public BoolSetterInvoker(FSharpFunc<bool, Unit> setV)
      {
        this.setV = setV;
      }

      internal void Invoke(bool delegateArg0)
      {
        this.setV.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Renders the switch's attributes from a state fixed at construction. Showing a different
    /// checked state or color takes a new instance.
    /// </summary>
    [Serializable]
    internal sealed class SwitchAttributeRenderer
    {
      public bool IsChecked;

      public FSharpFunc<bool, Unit> setV;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Color Color;

      public SwitchAttributeRenderer(bool isChecked, FSharpFunc<bool, Unit> setV, Color color)
      {
        this.IsChecked = isChecked;
        this.setV = setV;
        this.Color = color;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The switch is shown with IsChecked as captured. A change is reported only through setV,
        // which is where the new value has to be stored.
        builder.AddAttribute(index, "Value", this.IsChecked);
        // The callback name is built as "ValueChanged" to match MudSwitch's (MudBlazor 7) two-way binding pair
        // for Value. Creating it against comp makes the owning component handle the event.
        builder.AddAttribute<bool>(index + 1, String.Concat("Value", "Changed"), Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(comp, new Action<bool>(new BoolSetterInvoker(this.setV).Invoke)));
        // Each attribute uses its own sequence number, and the returned value is the next free
        // one. Value takes index, ValueChanged index+1 and Color index+2, so the method
        // returns index+3.
        int i2 = index + 2;
        builder.AddAttribute(i2, "Color", this.Color);
        return i2 + 1;
      }
    }

    /// <summary>
    /// Renders a fixed text node as a single frame.
    /// </summary>
    [Serializable]
    internal sealed class TextContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Content;

      public TextContentRenderer(string content)
      {
        this.Content = content;
      }

      /// <summary>
      /// The text takes one sequence number, so the next free one is index + 1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment so it can be passed as a component's
    /// ChildContent parameter.
    /// </summary>
    [Serializable]
    internal sealed class ComponentBodyRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ComponentBodyRenderer(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Child content renders into its own fragment, so its sequence numbering starts again at
        // 0. Passing comp keeps any event handlers inside it bound to the owning component.
        this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudSwitch&lt;bool&gt; from an attribute renderer and a child-content renderer, and
    /// returns the next free sequence number.
    /// </summary>
    [Serializable]
    internal sealed class SwitchComponentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public SwitchComponentRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
      {
        this.attributes = attributes;
        this.childContent = childContent;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The component frame takes index, and attributes start at index + 1.
        builder.OpenComponent<MudSwitch<bool>>(index);
        // The attribute renderer returns the next free number. With index 0, the component is at
        // 0, Value at 1, ValueChanged at 2 and Color at 3, and i2 comes back as 4.
        int i2 = this.attributes.Invoke(comp, builder, index + 1);
        // ChildContent is added after all the other attributes, so it takes i2 (4 in the example)
        // and the method returns 5.
        builder.AddAttribute(i2, "ChildContent", new RenderFragment(new ComponentBodyRenderer(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return i2 + 1;
      }
    }

    /// <summary>
    /// Builds the "affected tools only" switch from a (checked, setter) pair. The result is a
    /// constant adaptive value, so a new fragment comes only from calling this again with a new
    /// pair.
    /// </summary>
    [Serializable]
    internal sealed class AffectedToolsSwitchFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      [DebuggerNonUserCode]
      internal AffectedToolsSwitchFactory(I18n i18n)
      {
        this.i18n = i18n;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> args)
      {
        bool v = args.Item1;
        FSharpFunc<bool, Unit> setValue = args.Item2;
        Color color;
        // A checked switch is drawn in the Primary color and an unchecked one in Default.
        if (v)
        {
          color = Color.Primary;
        }
        else
        {
          color = Color.Default;
        }
        AttrRenderFragment attributes = new AttrRenderFragment(new SwitchAttributeRenderer(v, setValue, color).Invoke);
        // The label text is looked up when the fragment is built. It does not change later unless
        // the factory runs again.
        string x = i18n.tran("Domain.MachiningLean.ShowAffectedToolsOnly", Array.Empty<object>());
        NodeRenderFragment content = new NodeRenderFragment(new TextContentRenderer(x).Invoke);
        NodeRenderFragment value = new NodeRenderFragment(new SwitchComponentRenderer(attributes, content).Invoke);
        // The node is wrapped in a constant because the factory has to return an adaptive value,
        // even though this one never changes.
        return FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(value);
      }
    }

    /// <summary>
    /// Writes a captured bool into the flag cell. It is meant to run as the body of a transaction.
    /// </summary>
    [Serializable]
    internal sealed class SetAffectedToolsOnlyAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> showAffectedToolsOnly;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool Value;

      [DebuggerNonUserCode]
      internal SetAffectedToolsOnlyAction(ChangeableValue<bool> showAffectedToolsOnly, bool value)
      {
        this.showAffectedToolsOnly = showAffectedToolsOnly;
        this.Value = value;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        // Sets the Value of the changeable cell. This is the only write this action makes.
        this.showAffectedToolsOnly.Value = this.Value;
        return null;
      }
    }

    /// <summary>
    /// The setter handed to the switch: each call opens a transaction that sets the flag to the new
    /// bool.
    /// </summary>
    [Serializable]
    internal sealed class AffectedToolsOnlySetter : FSharpFunc<bool, Unit>
    {
      public ChangeableValue<bool> showAffectedToolsOnly;

      [DebuggerNonUserCode]
      internal AffectedToolsOnlySetter(ChangeableValue<bool> showAffectedToolsOnly)
      {
        this.showAffectedToolsOnly = showAffectedToolsOnly;
      }

      public override Unit Invoke(bool x)
      {
        // transact runs the action inside a new transaction and commits it, so readers of the flag
        // see the change when the transaction completes.
        return FSharp.Data.Adaptive.TransactionModule.transact<Unit>(new SetAffectedToolsOnlyAction(this.showAffectedToolsOnly, x));
      }
    }

    /// <summary>
    /// Pairs each incoming bool with the same fixed setter, which gives the (checked, setter) input
    /// that AffectedToolsSwitchFactory expects.
    /// </summary>
    [Serializable]
    internal sealed class PairWithSetter : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, Unit> setValue;

      [DebuggerNonUserCode]
      internal PairWithSetter(FSharpFunc<bool, Unit> setValue)
      {
        this.setValue = setValue;
      }

      public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool x)
      {
        // Only the bool changes from call to call; the setter instance is shared by every tuple
        // this object produces.
        return new Tuple<bool, FSharpFunc<bool, Unit>>(x, this.setValue);
      }
    }

    /// <summary>
    /// Shows a circular loader while the captured allocation state is Loading or Reloading. In
    /// Loaded, NotStartYet or any other state the region is empty.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStateRegion
    {
      public LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations;

      public LoadingStateRegion(LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations)
      {
        this.allocations = allocations;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        // A region gives the loader its own sequence-number space. The loader can then start at 0
        // without clashing with the caller's numbering, and the region takes just one outer
        // number.
        builder.OpenRegion(sequence);
        // Reloading counts as busy too, so the spinner appears while existing rows are being
        // refreshed.
        if (this.allocations.IsLoading || this.allocations.IsReloading)
        {
          LanriNor.Client.Share.Loader.circularLoader.Invoke(comp, builder, 0);
        }
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Captures everything ReloadAllocations needs and starts it when invoked with unit.
    /// </summary>
    [Serializable]
    internal sealed class RunTransferJob : FSharpFunc<Unit, Unit>
    {
      public int mlocationId;

      public int jobId;

      public IComponentHook hook;

      public ProcessApi processApi;

      public IDialogService dialog;

      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

      public ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

      public IAdaptiveValue<FSharpOption<int>> toolCartId;

      public ChangeableValue<FSharpOption<int>> transferTargetLoc;

      [DebuggerNonUserCode]
      internal RunTransferJob(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
      }

      public override Unit Invoke(Unit x)
      {
        // The returned task is kept in a local and not awaited. Invoke returns unit straight away,
        // so the reload may still be running, and any failure is not seen here.
        Task<Unit> task = AllocationColumns.ReloadAllocations(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allocations, this.job, this.toolCartId, this.transferTargetLoc, x);
        return null;
      }
    }
  }
}
