/*
 * Builds pieces of a Blazor render tree for a tool list detail view as small closure objects that
 * Fun.Blazor can call. Most pieces have the NodeRenderFragment shape: they get the owning
 * component, the builder and a starting sequence number, write their frames, and return the next
 * free number, so PairedFragment and ChainedFragment just feed one result into the next.
 * MudGridFragment puts a modified-label item and an inserted-date label field into a grid, and
 * adapter classes turn a NodeRenderFragment into a plain RenderFragment for ChildContent. The rest
 * are adaptive mappers, a required-field validator and unit callbacks that set changeable values.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Tool;

using static Fun.Blazor.DslAdaptive;
using static Fun.Blazor.DslElements_generated;

namespace RenderFragments {
  internal static partial class ToolListFragments {
    internal sealed partial class LabelFieldState {
      internal int Invoke(IComponent c, RenderTreeBuilder b, int i) {
        // Sets four LabelField options: the localized label, an adaptive value fragment, and the
        // string "80px"; all others are None. The value fragment is bound to the form's Gdate
        // field, so it is rebuilt through ModifiedDateSpanBinder whenever Gdate changes. The field
        // is invoked at once with the same component, builder and index, so its returned sequence
        // number goes straight to the caller.
        return LabelField.Create(FSharpOption<string>.Some(Localizer.tran("WT.ToolList.cmtInserted")), (FSharpOption<NodeRenderFragment>)null, (FSharpOption<object>)null, FSharpOption<NodeRenderFragment>.Some(adapt.Run(AValModule.bind<FSharpOption<DateTime>, NodeRenderFragment>(new ModifiedDateSpanBinder(toolListForm), toolListForm.UseFieldValue<FSharpOption<DateTime>>(x => x.Gdate)))), (FSharpOption<NodeRenderFragment>)null, (FSharpOption<bool>)null, FSharpOption<string>.Some("80px"), (FSharpOption<string>)null, (FSharpOption<int>)null, (FSharpOption<Fun.Css.Internal.CombineKeyValue>)null).Invoke(c, b, i);
      }
    }

    /// <summary>
    /// Holds a component so that a NodeRenderFragment, which needs a component, can be passed where
    /// Blazor expects a RenderFragment, which only receives a builder.
    /// </summary>
    internal sealed class ComponentFragmentHost {
      public NodeRenderFragment fragment;

      public IComponent comp;

      public ComponentFragmentHost(NodeRenderFragment fragment, IComponent comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Starts at 0 because ChildContent is rendered as its own fragment, whose sequence numbers
      /// do not follow on from the parent's.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed class MudItemFragment {
      public AttrRenderFragment mudItemAttrs;

      public NodeRenderFragment fragment;

      public MudItemFragment(AttrRenderFragment mudItemAttrs, NodeRenderFragment fragment) {
        this.mudItemAttrs = mudItemAttrs;
        this.fragment = fragment;
      }

      /// <summary>
      /// Sequence example: with index 5 the MudItem takes 5 and the attributes start at 6. If they
      /// return 8, ChildContent takes 8 and the method returns 9.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudItem>(index);
        int next = mudItemAttrs.Invoke(comp, builder, index + 1);
        // The fragment is wrapped with the current component, so the child content renders against
        // the same component as the item.
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentHost(fragment, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed partial class FragmentSequence {
      public IEnumerable<NodeRenderFragment> renders;

      public FragmentSequence(IEnumerable<NodeRenderFragment> renders) {
        this.renders = renders;
      }
    }

    internal sealed class OptionalComponentFragment {
      public NodeRenderFragment fragment;

      public FSharpOption<IComponent> comp;

      public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        // DefaultArg gives the wrapped component when the option is Some, and null when it is
        // None.
        fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed class MudGridFragment {
      public AdaptiveForm<ToolListCuo, string> toolListForm;

      public I18n GridLocalizer;

      public AttrRenderFragment mudItemAttrs;

      public MudGridFragment(AdaptiveForm<ToolListCuo, string> toolListForm, I18n gridLocalizer, AttrRenderFragment mudItemAttrs) {
        this.toolListForm = toolListForm;
        this.GridLocalizer = gridLocalizer;
        this.mudItemAttrs = mudItemAttrs;
      }

      /// <summary>
      /// Takes three numbers and returns index + 3: the grid at index, Spacing at index + 1 and
      /// ChildContent at index + 2. The two child items are built again on each call.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudGrid>(index);
        int next = index + 1;
        NodeRenderFragment[] items = new NodeRenderFragment[2];
        NodeRenderFragment modifiedLabel = new NodeRenderFragment(new ModifiedLabelFragment(toolListForm, GridLocalizer).Invoke);
        // Slot 0 is the modified label from ModifiedLabelFragment; slot 1 is the inserted-date
        // field from LabelFieldState inside a MudItem. FragmentSequence renders them in that
        // order.
        items[0] = new NodeRenderFragment(new ItemFragment(mudItemAttrs, modifiedLabel).Invoke);
        NodeRenderFragment insertedField = new NodeRenderFragment(new LabelFieldState(toolListForm, GridLocalizer).Invoke);
        items[1] = new NodeRenderFragment(new MudItemFragment(mudItemAttrs, insertedField).Invoke);
        NodeRenderFragment content = new NodeRenderFragment(new FragmentSequence(items).Invoke);
        // The spacing value is boxed as an int, the type that MudGrid's Spacing parameter takes.
        builder.AddAttribute(next, "Spacing", (object)0);
        next++;
        // The component is wrapped in Some here, so OptionalComponentFragment hands the real
        // component to the content and never null.
        FSharpOption<IComponent> wrappedComponent = FSharpOption<IComponent>.Some(comp);
        builder.AddAttribute(next, "ChildContent", (object)new RenderFragment(new OptionalComponentFragment(content, wrappedComponent).Invoke));
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal sealed class DivElementFragment {
      public FSharpFunc<short, Unit> onRCStateChanged;

      public int RcStateCode;

      public DivElementFragment(FSharpFunc<short, Unit> onRCStateChanged, int rcStateCode) {
        this.onRCStateChanged = onRCStateChanged;
        this.RcStateCode = rcStateCode;
      }

      /// <summary>
      /// The div is opened at index, and the state fragment starts at index + 1. The number it
      /// returns is passed back unchanged after the div is closed.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder)div).Name);
        int next = CreateRCStateFragment(onRCStateChanged, RcStateCode).Invoke(comp, builder, index + 1);
        builder.CloseElement();
        return next;
      }
    }

    /// <summary>
    /// Renders nothing and returns the index it was given, so the fragments after it keep their
    /// sequence numbers.
    /// </summary>
    internal static class EmptyFragment {
      internal static int Invoke(IComponent _comp, RenderTreeBuilder _builder, int i) {
        return i;
      }
    }

    internal sealed partial class ToolStateFunction : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>> {
      /// <summary>
      /// Callback that takes a short state code and returns unit.
      /// </summary>
      public FSharpFunc<short, Unit> onRCStateChanged;

      internal ToolStateFunction(FSharpFunc<short, Unit> onRCStateChanged) {
        this.onRCStateChanged = onRCStateChanged;
      }
    }

    internal static class MudDividerFragment {
      /// <summary>
      /// A divider with no attributes or content uses one sequence number.
      /// </summary>
      internal static int Invoke(IComponent _comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudDivider>(index);
        builder.CloseComponent();
        return index + 1;
      }
    }

    internal sealed class PairedFragment {
      public NodeRenderFragment render1;

      public NodeRenderFragment render2;

      public PairedFragment(NodeRenderFragment render1, NodeRenderFragment render2) {
        this.render1 = render1;
        this.render2 = render2;
      }

      /// <summary>
      /// Threads the sequence number through both parts: render2 starts where render1 stopped, so
      /// their numbers never overlap.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }
    }

    internal sealed class PairedFragmentFactory : FSharpFunc<NodeRenderFragment, NodeRenderFragment> {
      public NodeRenderFragment render1;

      internal PairedFragmentFactory(NodeRenderFragment render1) {
        this.render1 = render1;
      }

      public override NodeRenderFragment Invoke(NodeRenderFragment render2) {
        return new NodeRenderFragment(new PairedFragment(render1, render2).Invoke);
      }
    }

    internal sealed class AdaptivePairMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>> {
      public IAdaptiveValue<NodeRenderFragment> SecondValue;

      internal AdaptivePairMapper(IAdaptiveValue<NodeRenderFragment> secondValue) {
        this.SecondValue = secondValue;
      }

      /// <summary>
      /// Keeps render1 fixed and maps SecondValue. The adaptive result is recomputed as a new pair
      /// only when SecondValue changes.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1) {
        return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new PairedFragmentFactory(render1), SecondValue);
      }
    }

    internal sealed class ChainedFragment {
      public NodeRenderFragment render1;

      public NodeRenderFragment render2;

      public ChainedFragment(NodeRenderFragment render1, NodeRenderFragment render2) {
        this.render1 = render1;
        this.render2 = render2;
      }

      /// <summary>
      /// Same threading as PairedFragment: render1 renders first, and render2 starts at the number
      /// render1 returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }
    }

    internal sealed class ChainedFragmentFactory : FSharpFunc<NodeRenderFragment, NodeRenderFragment> {
      public NodeRenderFragment render1;

      internal ChainedFragmentFactory(NodeRenderFragment render1) {
        this.render1 = render1;
      }

      public override NodeRenderFragment Invoke(NodeRenderFragment render2) {
        return new NodeRenderFragment(new ChainedFragment(render1, render2).Invoke);
      }
    }

    internal sealed class AdaptiveChainMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>> {
      public IAdaptiveValue<NodeRenderFragment> RightValue;

      internal AdaptiveChainMapper(IAdaptiveValue<NodeRenderFragment> rightValue) {
        this.RightValue = rightValue;
      }

      /// <summary>
      /// Keeps render1 fixed and maps RightValue, so a change in RightValue yields a new chained
      /// fragment with the same left part.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1) {
        return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ChainedFragmentFactory(render1), RightValue);
      }
    }

    /// <summary>
    /// Renders nothing and passes the index through unchanged.
    /// </summary>
    internal static class NoOpFragment {
      internal static int Invoke(IComponent _comp, RenderTreeBuilder _builder, int i) {
        return i;
      }
    }

    internal sealed partial class EditableToolInfoFunction : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>> {
      /// <summary>
      /// Flag captured with the tool database info fragment.
      /// </summary>
      public bool isEditable;

      public NodeRenderFragment toolDbInfo;

      internal EditableToolInfoFunction(bool isEditable, NodeRenderFragment toolDbInfo) {
        this.isEditable = isEditable;
        this.toolDbInfo = toolDbInfo;
      }
    }

    internal sealed partial class FragmentList {
      public IEnumerable<NodeRenderFragment> nodes;

      public FragmentList(IEnumerable<NodeRenderFragment> nodes) {
        this.nodes = nodes;
      }
    }

    internal sealed class KeyedFragment {
      public string Key;

      public KeyedFragment(string key) {
        this.Key = key;
      }

      /// <summary>
      /// Blazor applies SetKey to the element or component that is currently open, so this must run
      /// inside such a frame. It adds no frame, so the index is returned unchanged.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.SetKey((object)Key);
        return index;
      }
    }

    /// <summary>
    /// A curried two-argument closure. The stored error message is passed with each call to
    /// Validators.required, and the list of error strings it produces is returned.
    /// </summary>
    internal sealed class RequiredValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<ToolListCuo, string>, string, FSharpList<string>> {
      public string error;

      internal RequiredValidator(string error) {
        this.error = error;
      }

      public override FSharpList<string> Invoke(AdaptiveForm<ToolListCuo, string> a, string value) {
        return Validators.required<string, ToolListCuo>(error, a, value);
      }
    }

    internal sealed class SetLoadingTrue : FSharpFunc<Unit, Unit> {
      public ChangeableValue<bool> isLoading;

      internal SetLoadingTrue(ChangeableValue<bool> isLoading) {
        this.isLoading = isLoading;
      }

      /// <summary>
      /// Unit is represented as null in F#, so returning null is the normal unit result.
      /// </summary>
      public override Unit Invoke(Unit unitVar0) {
        isLoading.Value = true;
        return null;
      }
    }

    internal sealed class SetRcStateAction : FSharpFunc<Unit, Unit> {
      public ChangeableValue<short> rcState;

      public short NewRcState;

      internal SetRcStateAction(ChangeableValue<short> rcState, short newRcState) {
        this.rcState = rcState;
        this.NewRcState = newRcState;
      }

      /// <summary>
      /// Stores the state code captured at construction, not one read at call time, so each
      /// instance always sets the same value.
      /// </summary>
      public override Unit Invoke(Unit unitVar0) {
        rcState.Value = NewRcState;
        return null;
      }
    }
  }
}
