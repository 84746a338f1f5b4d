/*
 * Builds a MudBlazor multi-select of job steps whose selected values come from an adaptive list of
 * ints and whose changes are reported to an F# callback. DiSelectRenderer is the outermost piece.
 * It emits a DIComponent whose render function, SelectRenderFn, reads the translator from the
 * share store. TranslatedSelectBinder then turns the fixed steps 10 to 80 into translated labels
 * and binds the selected ids to SelectFragmentBinder. That binder nests small attribute writers,
 * each taking a sequence index, writing its attributes and returning the next free index, so the
 * nesting order fixes the sequence numbers. JobStepsHolder writes the items inside the select's
 * ChildContent.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace RenderFragments;

internal static partial class FilterFragments
{
  /// <summary>
  /// Builds the text the select shows for its current selection. Only the count of selected entries
  /// is used, never their contents. An empty list gives the translated text alone, and three
  /// entries give that text followed by " (3)".
  /// </summary>
  internal static string FormatSelectionText(Fun.Blazor.I18n.I18n i18n, List<string> x) => $"{i18n.tran("Widgets.Logistics.FilterWithMaxStep", [])}{((x.Count == 0) ? "" : $" ({x.Count})")}";

/// <summary>
/// Maps one step number to a (number, label) pair. The label is the translation of a key formatted
/// from the number: for example, 10 becomes the key "Domain.Job.Statuses.F10Done", which is looked
/// up with no arguments.
/// </summary>
[global::System.Serializable]
internal sealed class StepLabelMapper : FSharpFunc<int, Tuple<int, string>>
{
    public Fun.Blazor.I18n.I18n i18n;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StepLabelMapper(Fun.Blazor.I18n.I18n i18n)
    {
        this.i18n = i18n;
    }

    public override Tuple<int, string> Invoke(int x)
    {
        return new Tuple<int, string>(x, i18n.tran(PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("Domain.Job.Statuses.F%dDone")).Invoke(x), []));
    }
}

/// <summary>
/// Writes the first two select attributes: Margin, always set to Dense, and the given Variant. It
/// uses two consecutive sequence numbers and returns index + 2, so the writer nested after it
/// continues from there.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
internal sealed class VariantRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Variant variant4;

    /// <summary>
    /// Receives the variant already resolved from the option, so this writer never sees a missing
    /// value.
    /// </summary>
    public VariantRenderer(Variant variant4)
    {
        this.variant4 = variant4;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "Margin", Margin.Dense);
        int num = index + 1;
        builder.AddAttribute(num, "Variant", variant4);
        return num + 1;
    }
}

/// <summary>
/// Runs the wrapped writer first, then adds the Placeholder attribute at the index it returned.
/// Every wrapper below follows the same pattern, which keeps sequence numbers strictly increasing
/// along the chain.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class PlaceholderRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string placeholder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public PlaceholderRenderer(AttrRenderFragment render, string placeholder)
    {
        this.render = render;
        this.placeholder = placeholder;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Placeholder", placeholder);
        return num + 1;
    }
}

/// <summary>
/// Adds MultiSelection = true after the wrapped attributes. This is what lets the select hold
/// several values and raise SelectedValues changes rather than a single Value.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class MultiSelectionRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MultiSelectionRenderer(AttrRenderFragment render)
    {
        this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "MultiSelection", true);
        return num + 1;
    }
}

/// <summary>
/// Holds the translator so FormatSelectionText can be passed as a Func&lt;List&lt;string&gt;,
/// string&gt; delegate for MultiSelectionTextFunc.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class SelectionTextProvider
{
    public Fun.Blazor.I18n.I18n translator;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SelectionTextProvider(Fun.Blazor.I18n.I18n translator)
    {
        this.translator = translator;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal string Invoke(List<string> selection)
    {
        return FormatSelectionText(translator, selection);
    }
}

/// <summary>
/// Writes only the MultiSelectionTextFunc attribute, starting at the index it is given. It wraps no
/// other writer and is chained after the others through CombinedRenderer.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class TextFuncRenderer
{
    public Func<List<string>, string> value;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public TextFuncRenderer(Func<List<string>, string> value)
    {
        this.value = value;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "MultiSelectionTextFunc", value);
        return index + 1;
    }
}

/// <summary>
/// Runs the first writer and then the second, passing the index returned by the first to the
/// second. This joins two independent chains without reusing any sequence number.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class CombinedRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public CombinedRenderer(AttrRenderFragment render, AttrRenderFragment render2)
    {
        this.render = render;
        this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
    }
}

/// <summary>
/// Adds Clearable = true after the wrapped attributes.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class ClearableRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public ClearableRenderer(AttrRenderFragment render)
    {
        this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Clearable", true);
        return num + 1;
    }
}

/// <summary>
/// Passes the selected ids to the select as SelectedValues. The F# list is handed over as
/// IEnumerable&lt;int&gt; without conversion.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class SelectedValuesRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<int> selectedValues;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SelectedValuesRenderer(AttrRenderFragment render, IEnumerable<int> selectedValues)
    {
        this.render = render;
        this.selectedValues = selectedValues;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "SelectedValues", selectedValues);
        return num + 1;
    }
}

/// <summary>
/// Adapts the select's IEnumerable&lt;int&gt; change event to the F# callback. The sequence is
/// materialised into an F# list before onSelect is called, so the callback receives a finished list
/// and not a lazy sequence.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class SelectionChangeHandler
{
    public FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SelectionChangeHandler(FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect)
    {
        this.onSelect = onSelect;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal void Invoke(IEnumerable<int> selection)
    {
        onSelect.Invoke(Microsoft.FSharp.Collections.SeqModule.ToList<int>(selection));
    }
}

[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class SelectedValuesChangedRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SelectedValuesChangedRenderer(FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect, AttrRenderFragment render)
    {
        this.onSelect = onSelect;
        this.render = render;
    }

    /// <summary>
    /// The callback is created with comp as its receiver. Blazor's EventCallback therefore
    /// re-renders that component after the handler runs.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        int num = render.Invoke(comp, builder, index);
        // A new SelectionChangeHandler and EventCallback are created on every render. Each one
        // captures the same onSelect.
        builder.AddAttribute(num, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<int>>(comp, new Action<IEnumerable<int>>(new SelectionChangeHandler(onSelect).Invoke)));
        return num + 1;
    }
}

/// <summary>
/// Writes one select item's Value attribute, which is the step number.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class NumberRenderer
{
    public int Number;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public NumberRenderer(int Number)
    {
        this.Number = Number;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "Value", Number);
        return index + 1;
    }
}

/// <summary>
/// Writes plain text content at the given index. It is used for an item's label.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class TextRenderer
{
    public string str;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public TextRenderer(string str)
    {
        this.str = str;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
    {
        builder.AddContent(index, str);
        return index + 1;
    }
}

/// <summary>
/// Turns a NodeRenderFragment into a Blazor RenderFragment for ChildContent. The child content
/// starts at sequence 0 in its own builder, independent of the parent's numbering.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class ContentWriter
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;

    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public ContentWriter(IComponent comp, NodeRenderFragment content)
    {
        this.comp = comp;
        this.content = content;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb)
    {
        content.Invoke(comp, tb, 0);
    }
}

[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed partial class JobStepsHolder
{
    public FSharpList<Tuple<int, string>> jobSteps;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public JobStepsHolder(FSharpList<Tuple<int, string>> jobSteps)
    {
        this.jobSteps = jobSteps;
    }

    /// <summary>One select item per job step: the step's number as value, its label as text.</summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        int next = index;
        foreach (Tuple<int, string> step in jobSteps)
        {
            builder.OpenComponent<MudBlazor.MudSelectItem<int>>(next);
            int a = new AttrRenderFragment(new NumberRenderer(step.Item1).Invoke).Invoke(comp, builder, next + 1);
            NodeRenderFragment label = new NodeRenderFragment(new TextRenderer(step.Item2).Invoke);
            builder.AddAttribute(a, "ChildContent", new RenderFragment(new ContentWriter(comp, label).Invoke));
            builder.CloseComponent();
            next = a + 1;
        }
        return next;
    }
}

/// <summary>
/// Does the same as ContentWriter, with the fields in the other order. The select uses it to render
/// the job-step items as its ChildContent, starting again at sequence 0.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class ContentWriterWithComponent
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;

    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public ContentWriterWithComponent(NodeRenderFragment content, IComponent comp)
    {
        this.content = content;
        this.comp = comp;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb)
    {
        content.Invoke(comp, tb, 0);
    }
}

/// <summary>
/// Opens a MudSelect&lt;int&gt; at index and writes the attribute chain from index + 1. It then
/// adds ChildContent at the index the chain returns. With the chain built in SelectFragmentBinder,
/// the select starts at i, the attributes fill i + 1 to i + 8, ChildContent sits at i + 9, and the
/// method returns i + 10.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class SelectComponentRenderer
{
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment attributes;

    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SelectComponentRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
    {
        this.attributes = attributes;
        this.content = content;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<MudBlazor.MudSelect<int>>(index);
        int num = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(num, "ChildContent", new RenderFragment(new ContentWriterWithComponent(content, comp).Invoke));
        builder.CloseComponent();
        return num + 1;
    }
}

/// <summary>
/// Rebuilds the whole select fragment for one snapshot of selected ids. It returns a constant
/// adaptive value, because the change over time comes from the bind in TranslatedSelectBinder that
/// calls it.
/// </summary>
[global::System.Serializable]
internal sealed class SelectFragmentBinder : FSharpFunc<FSharpList<int>, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
{
    public FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect;

    public Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant;

    public Fun.Blazor.I18n.I18n i18n;

    public FSharpList<Tuple<int, string>> jobSteps;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SelectFragmentBinder(FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect, Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant, Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> jobSteps)
    {
        this.onSelect = onSelect;
        this.variant = variant;
        this.i18n = i18n;
        this.jobSteps = jobSteps;
    }

    public override IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpList<int> ids)
    {
        // An unset variant falls back to Variant.Text.
        Variant value = Microsoft.FSharp.Core.Operators.DefaultArg<Variant>(variant, Variant.Text);
        AttrRenderFragment render = new AttrRenderFragment(new VariantRenderer(value).Invoke);
        // The placeholder uses the same translation key as FormatSelectionText, so an empty
        // selection shows the same words.
        string placeholder = i18n.tran("Widgets.Logistics.FilterWithMaxStep", []);
        AttrRenderFragment render2 = new AttrRenderFragment(new PlaceholderRenderer(render, placeholder).Invoke);
        AttrRenderFragment render3 = new AttrRenderFragment(new MultiSelectionRenderer(render2).Invoke);
        Func<List<string>, string> value2 = new SelectionTextProvider(i18n).Invoke;
        AttrRenderFragment render4 = new AttrRenderFragment(new TextFuncRenderer(value2).Invoke);
        // The nesting order here sets the attribute order: Margin, Variant, Placeholder,
        // MultiSelection, MultiSelectionTextFunc, Clearable, SelectedValues,
        // SelectedValuesChanged. Reordering the wrappers changes the sequence numbers each
        // attribute receives.
        AttrRenderFragment render5 = new AttrRenderFragment(new CombinedRenderer(render3, render4).Invoke);
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new ClearableRenderer(render5).Invoke);
        IEnumerable<int> selectedValues = ids;
        AttrRenderFragment render6 = new AttrRenderFragment(new SelectedValuesRenderer(attrRenderFragment, selectedValues).Invoke);
        AttrRenderFragment render7 = new AttrRenderFragment(new SelectedValuesChangedRenderer(onSelect, render6).Invoke);
        NodeRenderFragment jobSteps = new NodeRenderFragment(new JobStepsHolder(this.jobSteps).Invoke);
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SelectComponentRenderer(render7, jobSteps).Invoke));
    }
}

/// <summary>
/// Depends only on the translator. The step labels are recomputed each time the translator value
/// changes, and then the selected ids are bound inside that result.
/// </summary>
[global::System.Serializable]
internal sealed class TranslatedSelectBinder : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
{
    public IAdaptiveValue<FSharpList<int>> ids;

    public FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect;

    public Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TranslatedSelectBinder(IAdaptiveValue<FSharpList<int>> ids, FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect, Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant)
    {
        this.ids = ids;
        this.onSelect = onSelect;
        this.variant = variant;
    }

    public override IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
    {
        // The steps are always the eight values 10, 20 and so on up to 80, in that order. Each is
        // mapped to its translated label, so the select lists them in ascending order.
        FSharpList<Tuple<int, string>> jobSteps = Microsoft.FSharp.Collections.ListModule.Map<int, Tuple<int, string>>(new StepLabelMapper(i18n), FSharpList<int>.Cons(10, FSharpList<int>.Cons(20, FSharpList<int>.Cons(30, FSharpList<int>.Cons(40, FSharpList<int>.Cons(50, FSharpList<int>.Cons(60, FSharpList<int>.Cons(70, FSharpList<int>.Cons(80, FSharpList<int>.Empty)))))))));

        // Nesting the ids bind inside the translator bind means that a change to either one
        // produces a new select fragment.
        return AValModule.bind<FSharpList<int>, Fun.Blazor.NodeRenderFragment>(new SelectFragmentBinder(onSelect, variant, i18n, jobSteps), ids);
    }
}

/// <summary>
/// Render function handed to the DIComponent. It gets the share store from the hook, takes its
/// adaptive translator, binds it to TranslatedSelectBinder and runs the result through the adaptive
/// DSL. The resulting fragment is returned as an already completed Task.
/// </summary>
[global::System.Serializable]
internal sealed class SelectRenderFn : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
{
    public IAdaptiveValue<FSharpList<int>> ids;

    public FSharpFunc<FSharpList<int>, Unit> onSelect;

    public Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SelectRenderFn(IAdaptiveValue<FSharpList<int>> ids, FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect, Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant)
    {
        this.ids = ids;
        this.onSelect = onSelect;
        this.variant = variant;
    }

    public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
    {
        Task<NodeRenderFragment> result = Task.FromResult(DslAdaptive.adapt.Run(
            AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(new TranslatedSelectBinder(ids, onSelect, variant), LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)))));
        return result;
    }
}

/// <summary>
/// Outermost writer. It opens a DIComponent&lt;IComponentHook&gt; at index and supplies
/// SelectRenderFn as its RenderFn. It uses sequence numbers index to index + 2 and returns index +
/// 3.
/// </summary>
[global::System.Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
[global::System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class DiSelectRenderer
{
    public IAdaptiveValue<FSharpList<int>> ids;

    public FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect;

    public Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public DiSelectRenderer(IAdaptiveValue<FSharpList<int>> ids, FSharpFunc<FSharpList<int>, Microsoft.FSharp.Core.Unit> onSelect, Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant)
    {
        this.ids = ids;
        this.onSelect = onSelect;
        this.variant = variant;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<Fun.Blazor.DIComponent<IComponentHook>>(index);
        int num = index + 1;
        // Keying on the ids adaptive value means that passing a different ids instance makes
        // Blazor discard the keyed component and create a new one, rather than reuse it.
        builder.SetKey(ids);
        int num2 = num;
        builder.AddAttribute(num2, "RenderFn", new SelectRenderFn(ids, onSelect, variant));
        int num3 = num2 + 1;
        // IsStatic is passed as true to the DIComponent.
        builder.AddAttribute(num3, "IsStatic", true);
        int result = num3 + 1;
        builder.CloseComponent();
        return result;
    }
}
}
