/*
 * Builds an adaptive Blazor view for editing monthly budget amounts per year.
 * BudgetConfigComponent mounts a DI component whose render function, BudgetConfigFactory, combines
 * the shared config stored under "AnalysisBudgetKey" with a changeable selected year.
 * BudgetStateView and YearBudgetView rebuild the view whenever either of those changes. The view
 * is a year selector, followed by a table of (month, amount) rows that appears only once a year is
 * chosen; each amount sits in a numeric input wired to a submit handler. Year changes run inside
 * an adaptive transaction on the shared ChangeableValue, so the dependent views recompute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace LanriNor.Client.Logistics.Analysis {

public static partial class Config {
  /// <summary>
  /// Wraps one budget amount in a MudTd table cell whose child content is a BudgetInputCell,
  /// handing it the hosting component so the input's change callback targets that component.
  /// </summary>
  internal sealed class BudgetCell {
    public BudgetCell(IComponentHook hook, Budgets budgets, FSharpOption<int> selectedYear, FSharpList<Tuple<int, double>> selectedBudgets, int month, double budget) {
      this.hook = hook;
      this.budgets = budgets;
      this.selectedYear = selectedYear;
      this.selectedBudgets = selectedBudgets;
      this.month = month;
      this.budget = budget;
    }

    /// <summary>
    /// Uses two sequence numbers, the component at index and its ChildContent at index + 1, and
    /// returns index + 2 so the caller's next frame cannot reuse either.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudBlazor.MudTd>(index);
      builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new BudgetInputCell(this.hook, this.budgets, this.selectedYear, this.selectedBudgets, this.month, this.budget, comp).Invoke));
      builder.CloseComponent();
      return index + 2;
    }
    internal readonly IComponentHook hook;
    internal readonly Budgets budgets;
    internal readonly FSharpOption<int> selectedYear;
    internal readonly FSharpList<Tuple<int, double>> selectedBudgets;
    internal readonly int month;
    internal readonly double budget;
  }

  /// <summary>
  /// Row renderer for the editable amount column: the table calls it once per (month, amount) row,
  /// and it builds a cell carrying the state the submit handler needs.
  /// </summary>
  internal sealed class BudgetRowRenderer2 : FSharpFunc<Tuple<int, double>,NodeRenderFragment> {
    public BudgetRowRenderer2(IComponentHook hook, Budgets budgets, FSharpOption<int> selectedYear, FSharpList<Tuple<int, double>> selectedBudgets) {
      this.hook = hook;
      this.budgets = budgets;
      this.selectedYear = selectedYear;
      this.selectedBudgets = selectedBudgets;
    }
    
    /// <summary>
    /// Item1 is the month number and Item2 the amount, so the row (3, 1500.0) yields a cell for
    /// month 3 showing 1500.
    /// </summary>
    public override NodeRenderFragment Invoke(Tuple<int, double> tupledArg0) {
      int month = tupledArg0.Item1;
      double budget = tupledArg0.Item2;
      return new NodeRenderFragment(new BudgetCell(hook, budgets, selectedYear, selectedBudgets, month, budget).Invoke);
    }
    internal readonly IComponentHook hook;
    internal readonly Budgets budgets;
    internal readonly FSharpOption<int> selectedYear;
    internal readonly FSharpList<Tuple<int, double>> selectedBudgets;
  }

  /// <summary>
  /// Renders the budget table for the selected year inside its own render-tree region.
  /// </summary>
  internal sealed class BudgetTableRegion {
    public BudgetTableRegion(IComponentHook hook, I18n i18n, Budgets budgets, FSharpOption<int> selectedYear, FSharpList<Tuple<int, double>> selectedBudgets) {
    this.hook = hook;
    this.i18n = i18n;
    this.budgets = budgets;
    this.selectedYear = selectedYear;
    this.selectedBudgets = selectedBudgets;
   }

    public int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int sequence) {
      // A region restarts sequence numbering for its contents, so the table can use 0 and 1 no
      // matter what the caller passed, and it consumes only one outer number, hence sequence + 1.
      builder.OpenRegion(sequence);
      // A null FSharpOption is None, so with no year chosen the region stays empty and only the
      // year selector shows.
      if (this.selectedYear != null) {
        var _builder = new MudBlazor.DslCE.DraftsBuilder<Tuple<int, double>>();
        builder.OpenComponent<MudBlazor.MudTable<Tuple<int, double>>>(0);
        var _builder2 = _builder;
        // Each attribute writer wraps the previous one, and only the outermost striped writer is
        // passed on, so it carries the table attributes built from selectedBudgets and the dense
        // writer with it.
        var parameter = new AttrRenderFragment(new BudgetTableAttributes(this.selectedBudgets).Invoke);
        var parameter_1 = new AttrRenderFragment(new DenseAttributeWriter(parameter).Invoke);
        // Defines two columns as (header, row renderer) pairs: the month column uses the shared
        // BudgetRowRenderer.Instance, the amount column a BudgetRowRenderer2 capturing the edit
        // state. Its fragment starts at sequence 1 because MudTable took 0.
        LanriNor.Client.Share.Table.WithColumns<Tuple<int, double>>(_builder2, new AttrRenderFragment(new StripedAttributeWriter(parameter_1).Invoke), new Tuple<NodeRenderFragment, FSharpFunc<Tuple<int, double>, NodeRenderFragment>>[]{new Tuple<NodeRenderFragment, FSharpFunc<Tuple<int, double>, NodeRenderFragment>>(new NodeRenderFragment(new MonthHeaderCell(this.i18n).Invoke), BudgetRowRenderer.Instance), new Tuple<NodeRenderFragment, FSharpFunc<Tuple<int, double>, NodeRenderFragment>>(new NodeRenderFragment(new BudgetValueHeaderCell(this.i18n).Invoke), new BudgetRowRenderer2(this.hook, this.budgets, this.selectedYear, this.selectedBudgets))}).Invoke(comp, builder, 1);
        builder.CloseComponent();
      }
      builder.CloseRegion();
      return sequence + 1;
    }
    
    internal readonly IComponentHook hook;
    internal readonly I18n i18n;
    internal readonly Budgets budgets;
    internal readonly FSharpOption<int> selectedYear;
    internal readonly FSharpList<Tuple<int, double>> selectedBudgets;
  }

  [System.Serializable]
  internal sealed partial class NodeSequence {
    public NodeSequence(IEnumerable<NodeRenderFragment> nodes) {
    this.nodes = nodes;
   }

    internal IEnumerable<NodeRenderFragment> nodes;

    /// <summary>
    /// Passes the fragments and the current index to LoadingFragments.Sequence and returns the
    /// index that call produces.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
  }

  /// <summary>
  /// Given the selected year and its setter, picks that year's rows and returns a constant adaptive
  /// node made of the year selector and the budget table. It stays constant because recomputation
  /// comes from the outer bind on selectedYear.
  /// </summary>
  [System.Serializable]
  internal sealed class YearBudgetView : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>,IAdaptiveValue<NodeRenderFragment>> {
    public YearBudgetView(IComponentHook hook, I18n i18n, FSharpList<int> validYears, Budgets budgets) {
      this.hook = hook;
      this.i18n = i18n;
      this.validYears = validYears;
      this.budgets = budgets;
    }
    
    public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> _arg2) {
      var pattern_input = _arg2.Item1;
      var pattern_input_1 = _arg2.Item2;
      // Yields None both when no year is selected and when the selected year has no entry in
      // budgetMap.
      var budgetsFilter = pattern_input != null ? MapModule.TryFind(pattern_input.Value, budgets.budgetMap) : null;
      // MapModule.ToList returns the pairs in ascending key order, so rows come out sorted by
      // month.
      var budgets_1 = budgetsFilter != null ? FSharpOption<FSharpList<Tuple<int, double>>>.Some(MapModule.ToList(budgetsFilter.Value)) : null;
      // Falls back to twelve rows, (1, 0.0) through (12, 0.0). Selecting a year with no stored
      // entry, say 2030, therefore still shows every month at zero.
      var data = budgets_1 != null ? budgets_1.Value : ListModule.OfSeq(Enumerable.Range(1, 12).Select(x => new Tuple<int, double>(x, 0d)));
      // The selector receives both the current year and the setter, so a pick in the selector
      // feeds back into selectedYear and reruns this function.
      return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NodeSequence(new NodeRenderFragment[]{new NodeRenderFragment(new YearSelectorState(this.i18n, this.validYears, pattern_input, pattern_input_1).Invoke), new NodeRenderFragment(new BudgetTableRegion(hook, i18n, budgets, pattern_input, data).Invoke)}).Invoke));
    }
    
    internal readonly IComponentHook hook;
    internal readonly I18n i18n;
    internal readonly FSharpList<int> validYears;
    internal readonly Budgets budgets;
  }

  /// <summary>
  /// Transaction body that assigns the chosen year to the shared changeable value.
  /// </summary>
  [System.Serializable]
  internal sealed class SetYearTransaction : FSharpFunc<Unit,Unit> {
    public SetYearTransaction(ChangeableValue<FSharpOption<int>> selectedYear, FSharpOption<int> Year) {
    this.selectedYear = selectedYear;
    this.Year = Year;
   }
    
    public override Unit Invoke(Unit unitVar0) {
      // A ChangeableValue may only be assigned inside a transaction; this body runs only through
      // transact in SelectYearHandler.
      this.selectedYear.Value = this.Year;
      // Null is the runtime representation of F# unit.
      return null;
    }
    internal readonly ChangeableValue<FSharpOption<int>> selectedYear;
    internal readonly FSharpOption<int> Year;
  }

  /// <summary>
  /// Setter handed to the year selector; each call wraps the assignment in
  /// TransactionModule.transact, so dependents of selectedYear are marked out of date and recompute
  /// once the transaction ends.
  /// </summary>
  [System.Serializable]
  internal sealed class SelectYearHandler : FSharpFunc<FSharpOption<int>,Unit> {
    public SelectYearHandler(ChangeableValue<FSharpOption<int>> selectedYear) {
    this.selectedYear = selectedYear;
   }

    public override Unit Invoke(FSharpOption<int> x) {
      return TransactionModule.transact<Unit>(new SetYearTransaction(this.selectedYear, x));
    }
    
    internal readonly ChangeableValue<FSharpOption<int>> selectedYear;
  }

  /// <summary>
  /// Pairs every selected-year value with the same setter, giving YearBudgetView both the current
  /// year and a way to change it.
  /// </summary>
  [System.Serializable]
  internal sealed class PairWithSetter : FSharpFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> {
    public PairWithSetter(FSharpFunc<FSharpOption<int>, Unit> setValue) {
    this.setValue = setValue;
   }
    
    public override Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> Invoke(FSharpOption<int> x) {
      return new Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(x, this.setValue);
    }
    internal readonly FSharpFunc<FSharpOption<int>, Unit> setValue;
  }

  /// <summary>
  /// Converts the loading state of the shared budget config into the adaptive year view.
  /// </summary>
  [System.Serializable]
  internal sealed class BudgetStateView : FSharpFunc<LoadingState<Budgets>,IAdaptiveValue<NodeRenderFragment>> {
    public BudgetStateView(IComponentHook hook, I18n i18n, ChangeableValue<FSharpOption<int>> selectedYear, FSharpList<int> validYears) {
      this.hook = hook;
      this.i18n = i18n;
      this.selectedYear = selectedYear;
      this.validYears = validYears;
    }
    
    public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<Budgets> budgets) {
      // Loaded and Reloading both carry a Budgets value, so existing data keeps showing during a
      // reload; any other state yields None.
      FSharpOption<Budgets> _ = budgets.IsLoaded ? FSharpOption<Budgets>.Some(((LoadingState<Budgets>.Loaded)budgets).Item) : budgets.IsReloading ? FSharpOption<Budgets>.Some(((LoadingState<Budgets>.Reloading)budgets).Item) : null;
      // Without data an empty budget map is used, so every year falls back to twelve zero rows
      // instead of the view waiting.
      var _arg1 = _ == null ? new Budgets(MapModule.Empty<int, FSharpMap<int, double>>()) : _.Value;
      // This outer function reruns when the loading state changes, while the bind over
      // selectedYear reruns only the year view when the year changes.
      return AValModule.bind<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, NodeRenderFragment>(new YearBudgetView(hook, i18n, this.validYears, _arg1), AValModule.map<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>(new PairWithSetter(new SelectYearHandler(this.selectedYear)), this.selectedYear));
    }
    
    internal readonly IComponentHook hook;
    internal readonly I18n i18n;
    internal readonly ChangeableValue<FSharpOption<int>> selectedYear;
    internal readonly FSharpList<int> validYears;
  }

  /// <summary>
  /// Render function for the DI component; it receives the component hook and the shared store and
  /// builds the whole budget view.
  /// </summary>
  [System.Serializable]
  internal sealed class BudgetConfigFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>> {
    public readonly static BudgetConfigFactory Instance;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    static BudgetConfigFactory() {
      Instance = new BudgetConfigFactory();
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BudgetConfigFactory() {
    }
    
    public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x) {
      var hook = x.Item1;
      var store = x.Item2;
      var i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
      // A fresh changeable value starting at None is made on each invocation, so initially only
      // the selector renders.
      var selectedYear1 = new ChangeableValue<FSharpOption<int>>((FSharpOption<int>)null);
      // Enumerable.Range(2000, 101) produces the years 2000 through 2100 inclusive, the choices
      // offered by the selector.
      var valueYears = ListModule.OfSeq(from x_1 in Enumerable.Range(2000, 101) select x_1);
      // The result is ready at once, hence Task.FromResult. adapt.Run turns the adaptive node into
      // a fragment that re-renders as the shared config or the selected year change.
      return Task.FromResult<NodeRenderFragment>(Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<LoadingState<Budgets>, NodeRenderFragment>(new BudgetStateView(hook, i18n, selectedYear1, valueYears), LanriNor.Client.Components.Hooks_Config.UseSharedConfig<Budgets>(hook, "AnalysisBudgetKey", null, null, null))));
    }
    
  }

  /// <summary>
  /// Mounts the budget configuration as a DIComponent keyed "budgetConfig", with the singleton
  /// factory as its render function.
  /// </summary>
  [System.Serializable]
  internal static class BudgetConfigComponent {

    public static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<Fun.Blazor.DIComponent<System.Tuple<Fun.Blazor.IComponentHook, Fun.Blazor.IShareStore>>>(index);
      // SetKey applies to the component just opened, so it must come before any attribute; the key
      // lets Blazor match this instance across re-renders.
      builder.SetKey((object)"budgetConfig");
      builder.AddAttribute((index + 1), "RenderFn", (object)Config.BudgetConfigFactory.Instance);
      builder.AddAttribute((index + 2), "IsStatic", (object)true);
      builder.CloseComponent();
      // Three sequence numbers were used: the component and two attributes.
      return index + 3;
    }
    
  }

  /// <summary>
  /// Sets a diffing key on the element or component the caller last opened; it writes no frame of
  /// its own, so it returns index unchanged.
  /// </summary>
  internal sealed class KeyedFragment {
    public KeyedFragment(string Key) {
    this.Key = Key;
   }

    public int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index) {
      builder.SetKey((object)this.Key);
      return index;
    }
    
    internal readonly string Key;
  }

  /// <summary>
  /// Reads the form's current value and serializes it with the options object exposed by
  /// AppHttpClientExtensions.
  /// </summary>
  [System.Serializable]
  internal sealed class AnalysisConfigSerializer : FSharpFunc<Unit,string> {
    public AnalysisConfigSerializer(AdaptiveForm<AnalysisConfig, string> configForm) {
    this.configForm = configForm;
   }
    
    public override string Invoke(Unit unitVar0) {
      return System.Text.Json.JsonSerializer.Serialize<AnalysisConfig>(this.configForm.GetValue(), AppHttpClientExtensions.jsonOptions);
    }
    internal readonly AdaptiveForm<AnalysisConfig, string> configForm;
  }
  /// <summary>
  /// Adds a Label attribute to the component the caller has open, consuming one sequence number.
  /// </summary>
  internal sealed class LabelFragment {
    public LabelFragment(string Label) {
    this.Label = Label;
   }
    
    public int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Label", (object)this.Label);
      return index + 1;
    }
    internal readonly string Label;
  }

  /// <summary>
  /// Adapts an F# int-to-unit function to a void method usable as an Action&lt;int&gt;; the unit
  /// result is discarded.
  /// </summary>
  [System.Serializable]
  internal sealed class IntCallbackInvoker {
    public IntCallbackInvoker(FSharpFunc<int, Unit> Callback) {
    this.Callback = Callback;
   }

    public void Invoke(int delegateArg0) {
      this.Callback.Invoke(delegateArg0);
    }
    
    internal readonly FSharpFunc<int,Unit> Callback;
  }

  /// <summary>
  /// Builds the numeric input for one month's amount and routes edits to the submit handler for
  /// that month.
  /// </summary>
  internal sealed class BudgetInputCell {
    public BudgetInputCell(
      IComponentHook hook, 
      Budgets budgets, 
      FSharpOption<int> selectedYear, 
      FSharpList<Tuple<int, double>> selectedBudgets, 
      int month, double budget,
      Microsoft.AspNetCore.Components.IComponent comp) {
      this.hook = hook;
      this.budgets = budgets;
      this.selectedYear = selectedYear;
      this.selectedBudgets = selectedBudgets;
      this.month = month;
      this.budget = budget;
      this.comp = comp;
    }

    /// <summary>
    /// Sequence numbers 0 to 4 are local to this RenderFragment, so they cannot collide with the
    /// enclosing MudTd's numbers.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      tb.OpenComponent<MudBlazor.MudInput<double>>(0);
      // The handler is built per cell for its month and captures the full budgets, the year and
      // the current row list.
      var onChanged = Config.CreateBudgetSubmitHandler(hook, budgets, selectedYear, selectedBudgets, month);
      tb.AddAttribute(1, "FullWidth", true);
      tb.AddAttribute(2, "InputType", (object)MudBlazor.InputType.Number);
      // Value is bound one way: the input shows the stored amount, and edits travel only through
      // ValueChanged.
      tb.AddAttribute(3, "Value", (object)this.budget);
      // Creating the EventCallback with comp as receiver makes Blazor re-render that component
      // after the handler runs.
      tb.AddAttribute<double>(4, "ValueChanged", EventCallback.Factory.Create<double>((object)this.comp, new Action<double>(new BudgetSubmitCallback(onChanged).Invoke)));
      tb.CloseComponent();
    }
    internal readonly IComponentHook hook;
    internal readonly Budgets budgets;
    internal readonly FSharpOption<int> selectedYear;
    internal readonly FSharpList<Tuple<int, double>> selectedBudgets;
    internal readonly int month;
    internal readonly double budget;
    internal readonly Microsoft.AspNetCore.Components.IComponent comp;
  }
}
}
