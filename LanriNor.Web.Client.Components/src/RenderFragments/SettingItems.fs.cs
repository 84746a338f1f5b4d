/*
 * Builds parts of the analysis settings UI as Blazor render-tree closures: a localized numeric
 * field bound to an int, grid items, a grid, expansion panels and their content. Each Invoke that
 * takes (comp, builder, index) writes frames starting at sequence number index and returns the
 * next free number, so a caller can chain several fragments. Nested ChildContent fragments start
 * again at 0 and discard the number they return. Values reach the UI as tuples of current value
 * plus setter. Setters write shared ChangeableValue cells, with the open-settings flag changed
 * inside a transaction.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using LanriNor.Client.Components.Analysis;

namespace RenderFragments
{
  internal static partial class AnalysisFragments
  {
    /// <summary>
    /// Adapts an F# int -&gt; unit function to the Action&lt;int&gt; shape that
    /// EventCallback.Factory.Create expects.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IntHandlerInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Handler;

      public IntHandlerInvoker(FSharpFunc<int, Unit> fn)
      {
        this.Handler = fn;
      }

      internal void Invoke(int delegateArg0)
      {
        // The F# unit result is dropped, since Action<int> returns nothing.
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Captures an int and its change handler so both can be emitted as a two-way
    /// Value/ValueChanged attribute pair on whichever component is open.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ValueBindingFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int value;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> ValueChangedHandler;

      public ValueBindingFragment(int value, FSharpFunc<int, Unit> fn)
      {
        this.value = value;
        this.ValueChangedHandler = fn;
      }

      /// <summary>
      /// Always uses exactly two sequence numbers, for example index 5 puts Value at 5 and
      /// ValueChanged at 6 and returns 7.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Value", (object) this.value);
        // Passing comp as the receiver ties the callback to the rendering component, which Blazor
        // then re-renders after the handler runs if that component handles events. A new invoker
        // is built on every render.
        builder.AddAttribute<int>(index + 1, "ValueChanged", EventCallback.Factory.Create<int>((object) comp, new Action<int>(new AnalysisFragments.IntHandlerInvoker(this.ValueChangedHandler).Invoke)));
        return index + 2;
      }
    }

    /// <summary>
    /// Wraps an attribute fragment in another AttrRenderFragment that only forwards the call,
    /// leaving the sequence numbering unchanged.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrFragmentWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttrFragmentWrapper(AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, index);
    }

    /// <summary>
    /// Renders a MudNumericField&lt;int&gt; whose value comes from the captured binding tuple and
    /// whose label is the localized text for the key "Analysis.Top".
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TopNumericFieldFragment
    {
      public I18n Localizer;
      public Tuple<int, FSharpFunc<int, Unit>> binding;

      public TopNumericFieldFragment(I18n i18n, Tuple<int, FSharpFunc<int, Unit>> binding)
      {
        this.Localizer = i18n;
        this.binding = binding;
      }

      /// <summary>
      /// Trace with index 0: the component opens at 0, Value and ValueChanged take 1 and 2, the
      /// wrapped fragment returns 3, Label goes at 3, and 4 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudNumericField<int>>(index + 0);
        int index1 = index + 1;
        AttrRenderFragment render2 = new AttrRenderFragment(new AnalysisFragments.ValueBindingFragment(this.binding.Item1, this.binding.Item2).Invoke);
        AttrRenderFragment render = new AttrRenderFragment(new AnalysisFragments.AttrFragmentWrapper(render2).Invoke);
        // The label is translated on each render, so it follows the current language of the I18n
        // instance.
        string str = this.Localizer.tran("Analysis.Top", Array.Empty<object>());
        int index2 = render.Invoke(comp, builder, index1);
        // Label is placed at whatever number the attribute fragment returned, so adding attributes
        // to the binding fragment shifts it without colliding.
        builder.AddAttribute(index2, "Label", (object) str);
        int num = index2 + 1;
        // Every OpenComponent needs a matching CloseComponent before the next sibling is written,
        // or the render tree is malformed.
        builder.CloseComponent();
        return num;
      }
    }

    /// <summary>
    /// An F# function that turns a (value, setter) tuple into an adaptive value holding the
    /// numeric-field fragment, using the captured localizer.
    /// </summary>
    [Serializable]
    internal sealed class NumericFieldFactory : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      [DebuggerNonUserCode]
      internal NumericFieldFactory(I18n i18n)
      {
        this.i18n = i18n;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(
        Tuple<int, FSharpFunc<int, Unit>> binding)
      {
        // The adaptive value is constant, so it never changes by itself. A new fragment appears
        // only when this function is called again with a new tuple.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new AnalysisFragments.TopNumericFieldFragment(this.i18n, binding).Invoke));
      }
    }

    /// <summary>
    /// Renders a stored fragment as the ChildContent of a MudItem, using the component captured
    /// when the item was rendered.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ItemContentFragment(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Child content is its own RenderFragment, so numbering restarts at 0. The returned next
        // index is not needed.
        int _ = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudItem with the given attribute fragment, followed by the stored child fragment
    /// as its ChildContent.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemFragment3
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public MudItemFragment3(AttrRenderFragment attributes, NodeRenderFragment childContent)
      {
        this.attributes = attributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// With GridSizeAttributes2 at index 0: MudItem opens at 0, xs and md take 1 and 2,
      /// ChildContent goes at 3, and 4 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index + 0);
        int num = this.attributes.Invoke(comp, builder, index + 1);
        // ChildContent must come after all other attributes, because Blazor requires every
        // attribute of a component to be added before it is closed.
        builder.AddAttribute(num + 0, "ChildContent", (object) new RenderFragment(new AnalysisFragments.ItemContentFragment(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return num + 1;
      }
    }

    /// <summary>
    /// Holds no state, so it is a static class. It sets MudItem column spans on MudBlazor's
    /// 12-column grid: 4 of 12 on extra-small screens and 3 of 12 from medium up.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class GridSizeAttributes2
    {
      /// <summary>
      /// Always uses two sequence numbers: index for xs and index + 1 for md, returning index + 2.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index + 0, "xs", (object) 4);
        int index1 = index + 1;
        builder.AddAttribute(index1 + 0, "md", (object) 3);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Renders the captured sort-field fragment as child content, starting its numbering at 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SortFieldFragment
    {
      public NodeRenderFragment sortField;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public SortFieldFragment(NodeRenderFragment sortField, IComponent comp)
      {
        this.sortField = sortField;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int _ = this.sortField.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class SettingsFormContentFragment
    {
      /// <summary>
      /// The settings form, localizer and sort-field fragment, together with the component that
      /// renders the grid, are everything the grid's child content draws from.
      /// </summary>
      public AdaptiveForm<AnalysisSettings, string> settingsForm;
      public I18n Localizer;
      public NodeRenderFragment sortField;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public SettingsFormContentFragment(
        AdaptiveForm<AnalysisSettings, string> settingsForm,
        I18n i18n,
        NodeRenderFragment sortField,
        IComponent comp)
      {
        this.settingsForm = settingsForm;
        this.Localizer = i18n;
        this.sortField = sortField;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Renders a MudGrid whose ChildContent is a SettingsFormContentFragment built from the
    /// captured form, localizer and sort field.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudGridFragment2
    {
      public AdaptiveForm<AnalysisSettings, string> settingsForm;
      public I18n Localizer;
      public NodeRenderFragment sortField;

      public MudGridFragment2(
        AdaptiveForm<AnalysisSettings, string> settingsForm,
        I18n i18n,
        NodeRenderFragment sortField)
      {
        this.settingsForm = settingsForm;
        this.Localizer = i18n;
        this.sortField = sortField;
      }

      /// <summary>
      /// Uses exactly two sequence numbers, for the component and its ChildContent, and returns
      /// index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudGrid>(index + 0);
        // comp is only known at render time, so it is passed into the child-content closure here
        // instead of being stored on this class.
        builder.AddAttribute(index + 1, "ChildContent", (object) new RenderFragment(new AnalysisFragments.SettingsFormContentFragment(this.settingsForm, this.Localizer, this.sortField, comp).Invoke));
        builder.CloseComponent();
        return index + 2;
      }
    }

    /// <summary>
    /// Holds the settings form, the localizer and the sort, x and y field fragments together, so
    /// one object can carry them to the code that lays out the analysis form.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AnalysisFormClosure
    {
      public AdaptiveForm<AnalysisSettings, string> settingsForm;
      public I18n Localizer;
      public NodeRenderFragment sortField;
      public NodeRenderFragment xField;
      public NodeRenderFragment yFields;

      public AnalysisFormClosure(
        AdaptiveForm<AnalysisSettings, string> settingsForm,
        I18n i18n,
        NodeRenderFragment sortField,
        NodeRenderFragment xField,
        NodeRenderFragment yFields)
      {
        this.settingsForm = settingsForm;
        this.Localizer = i18n;
        this.sortField = sortField;
        this.xField = xField;
        this.yFields = yFields;
      }
    }

    /// <summary>
    /// Renders a stored fragment as the body of a MudExpansionPanel, starting its numbering at 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExpansionPanelContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ExpansionPanelContentFragment(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int _ = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudExpansionPanel with the given attributes, then the stored fragment as its
    /// ChildContent.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudExpansionPanelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public MudExpansionPanelFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
      {
        this.attributes = attributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// Returns the attribute fragment's next number plus one. For example, an attribute fragment
      /// using two numbers from index 0 gives 0, 1–2, ChildContent at 3, and returns 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudExpansionPanel>(index + 0);
        int num = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(num + 0, "ChildContent", (object) new RenderFragment(new AnalysisFragments.ExpansionPanelContentFragment(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return num + 1;
      }
    }

    /// <summary>
    /// Renders a stored fragment as the body of a MudExpansionPanels container, starting its
    /// numbering at 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExpansionPanelsContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ExpansionPanelsContentFragment(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int _ = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudExpansionPanels container, whose child content would normally hold one or more
    /// MudExpansionPanel fragments.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudExpansionPanelsFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public MudExpansionPanelsFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
      {
        this.attributes = attributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// Follows the same numbering as MudExpansionPanelFragment.Invoke: open at index, attributes
      /// from index + 1, ChildContent at the returned number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudExpansionPanels>(index + 0);
        int num = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(num + 0, "ChildContent", (object) new RenderFragment(new AnalysisFragments.ExpansionPanelsContentFragment(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return num + 1;
      }
    }

    [Serializable]
    internal sealed partial class OpenSettingsFragmentFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Takes a (bool, setter) tuple and yields an adaptive node fragment. It captures the form,
      /// localizer and the three field fragments that the settings content needs.
      /// </summary>
      public AdaptiveForm<AnalysisSettings, string> settingsForm;
      public I18n Localizer;
      public NodeRenderFragment sortField;
      public NodeRenderFragment xField;
      public NodeRenderFragment yFields;

      [DebuggerNonUserCode]
      internal OpenSettingsFragmentFactory(
        AdaptiveForm<AnalysisSettings, string> settingsForm,
        I18n i18n,
        NodeRenderFragment sortField,
        NodeRenderFragment xField,
        NodeRenderFragment yFields)
      {
        this.settingsForm = settingsForm;
        this.Localizer = i18n;
        this.sortField = sortField;
        this.xField = xField;
        this.yFields = yFields;
      }
    }

    /// <summary>
    /// The body run inside a transaction by OpenSettingsToggle. It stores the captured bool in the
    /// openSettings cell.
    /// </summary>
    [Serializable]
    internal sealed class SetOpenSettingsAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> openSettings;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool Value;

      [DebuggerNonUserCode]
      internal SetOpenSettingsAction(ChangeableValue<bool> openSettings, bool x)
      {
        this.openSettings = openSettings;
        this.Value = x;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        // Writing a ChangeableValue marks its dependents out of date, so adaptive values built on
        // openSettings recompute.
        this.openSettings.Value = this.Value;
        // F# unit is represented as null at runtime, so null is the normal return here.
        return (Unit) null;
      }
    }

    /// <summary>
    /// The setter half of the open-settings binding. It writes the requested bool into the shared
    /// cell.
    /// </summary>
    [Serializable]
    internal sealed class OpenSettingsToggle : FSharpFunc<bool, Unit>
    {
      public ChangeableValue<bool> openSettings;

      [DebuggerNonUserCode]
      internal OpenSettingsToggle(ChangeableValue<bool> openSettings) => this.openSettings = openSettings;

      /// <summary>
      /// Wrapping the write in transact groups it into one transaction, so dependents are notified
      /// when it commits.
      /// </summary>
      public override Unit Invoke(bool x) => TransactionModule.transact<Unit>((FSharpFunc<Unit, Unit>) new AnalysisFragments.SetOpenSettingsAction(this.openSettings, x));
    }

    /// <summary>
    /// Pairs a current bool with a fixed setter. This produces the tuple shape that
    /// OpenSettingsFragmentFactory takes.
    /// </summary>
    [Serializable]
    internal sealed class BoolBindingTupleFactory : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, Unit> setValue;

      [DebuggerNonUserCode]
      internal BoolBindingTupleFactory(FSharpFunc<bool, Unit> setValue) => this.setValue = setValue;

      public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(
        bool x)
      {
        // Only the value varies between calls. The same setter instance goes into every tuple.
        return new Tuple<bool, FSharpFunc<bool, Unit>>(x, this.setValue);
      }
    }

    /// <summary>
    /// Transaction body that stores an optional element reference in the chartContainerRef cell.
    /// </summary>
    [Serializable]
    internal sealed class SetChartContainerRefAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<FSharpOption<ElementReference>> chartContainerRef;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<ElementReference> Element;

      [DebuggerNonUserCode]
      internal SetChartContainerRefAction(
        ChangeableValue<FSharpOption<ElementReference>> chartContainerRef,
        FSharpOption<ElementReference> fn)
      {
        this.chartContainerRef = chartContainerRef;
        this.Element = fn;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        // Storing None is possible through this action; ChartContainerRefHandler only ever passes
        // Some.
        this.chartContainerRef.Value = this.Element;
        return (Unit) null;
      }
    }

    /// <summary>
    /// Receives the element reference Blazor captures for the chart container and records it as
    /// Some in the shared cell.
    /// </summary>
    [Serializable]
    internal sealed class ChartContainerRefHandler : FSharpFunc<ElementReference, Unit>
    {
      public ChangeableValue<FSharpOption<ElementReference>> chartContainerRef;

      [DebuggerNonUserCode]
      internal ChartContainerRefHandler(ChangeableValue<FSharpOption<ElementReference>> chartContainerRef) => this.chartContainerRef = chartContainerRef;

      public override Unit Invoke(ElementReference x)
      {
        // The reference is wrapped in Some before the shared cell is updated, because the cell
        // holds an optional element reference.
        AnalysisFragments.SetChartContainerRef(this.chartContainerRef, FSharpOption<ElementReference>.Some(x));
        return (Unit) null;
      }
    }

    /// <summary>
    /// Adapts an F# ElementReference -&gt; unit function to a void-returning delegate shape,
    /// dropping the unit result.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ElementReferenceHandlerWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<ElementReference, Unit> Handler;

      public ElementReferenceHandlerWrapper(FSharpFunc<ElementReference, Unit> fn)
      {
        this.Handler = fn;
      }

      internal void Invoke(ElementReference x)
      {
        this.Handler.Invoke(x);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ChartContainerBinding
    {
      /// <summary>
      /// The id given to the chart container element, together with the callback that receives that
      /// element's reference after render.
      /// </summary>
      public string chartContainerId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<ElementReference, Unit> ElementReferenceCallback;

      public ChartContainerBinding(string chartContainerId, FSharpFunc<ElementReference, Unit> fn)
      {
        this.chartContainerId = chartContainerId;
        this.ElementReferenceCallback = fn;
      }
    }
  }
}
