/*
 * Loads analysis data and renders the analysis panel: its settings, refresh overlay and chart.
 * AnalysisPanelFactory runs once the hook and services are resolved. It creates the shared state
 * (the loaded-data cell, a reference to the current CancellationTokenSource, the open flag and the
 * chart container reference) and passes it into many small fragment classes. Each of these renders
 * one piece and returns the next sequence number. LoadReport is the path that fills the
 * loaded-data cell, and every call cancels the previous load through the shared reference. The
 * chart follows the loaded data only after its container has rendered, and disposing the hook
 * cancels any load still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components.Analysis;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  // Analysis bodies lost from the first commit (their closures keep their fields): the load of an
  // analysis (called as LoadReport, hop and doSubmissionAsync; the callers point at LoadReport),
  // the sort-by choices and the fragment sequences.
  internal static partial class AnalysisFragments
  {
    /// <summary>
    /// Loads the analysis the form describes: a load still running is cancelled, the data shows
    /// as (re)loading, loadData gets the fields the settings need and the load's cancellation,
    /// and its rows, grouped and measured by the settings (TransformData), become the loaded
    /// data. A failure shows and leaves no data; a cancelled load changes nothing.
    /// </summary>
    internal static async Task<Unit> LoadReport(AdaptiveForm<AnalysisSettings, string> settingsForm, FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, Notification notification, ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData, FSharpRef<CancellationTokenSource> cts, FSharpOption<bool> _arg6)
    {
      // Cancels the previous load before replacing the source. Its result is then dropped by the
      // IsCancellationRequested check below, so an older, slower load cannot overwrite newer data.
      cts.contents?.Cancel();
      var source = new CancellationTokenSource();
      cts.contents = source;
      // A Loaded value becomes Reloading with the same rows, so the chart keeps showing them. Any
      // other state, including NotStartYet after a failure, becomes Loading.
      var current = loadedData.Value;
      SetLoadedData(loadedData, current is LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.Loaded loaded
        ? LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NewReloading(loaded.Item)
        : LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.Loading);
      // The settings are read before awaiting, so the rows are transformed with the settings they
      // were requested for, even if the form changes meanwhile.
      AnalysisSettings settings = settingsForm.GetValue();
      // The requested fields are the X fields plus each Y definition's field, without repeats and
      // in first-seen order. For example, X [Date] with two Y definitions on Amount gives [Date;
      // Amount].
      var fields = ListModule.OfSeq(settings.XFields.Concat(settings.YFields.Select(y => y.Field)).Distinct());
      try
      {
        // The loader gets this load's token. An OperationCanceledException it throws is swallowed
        // below and leaves the state as the newer load set it.
        FSharpList<FSharpMap<string, object>> rows = await loadData.Invoke(new AnalysisContext(fields, FSharpOption<CancellationToken>.Some(source.Token)));
        // Checked after the await because a newer call may have cancelled this load after the
        // loader returned; only an uncancelled load writes Loaded.
        if (!source.IsCancellationRequested)
          SetLoadedData(loadedData, LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NewLoaded(settings.TransformData(rows)));
      }
      catch (OperationCanceledException)
      {
      }
      catch (Exception ex)
      {
        // Any other error shows its message and resets the data to NotStartYet, which also drops
        // rows that were still shown while reloading.
        notification.DisplayError(ex.Message, null);
        SetLoadedData(loadedData, LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NotStartYet);
      }
      return null;
    }

    /// <summary>
    /// Each node gets its own region, so every node can number its frames from 0 without clashing.
    /// The whole list uses the single number index and returns index + 1.
    /// </summary>
    internal static int RenderAll(IEnumerable<NodeRenderFragment> nodes, IComponent comp, RenderTreeBuilder builder, int index)
    {
      foreach (NodeRenderFragment node in nodes)
      {
        builder.OpenRegion(index);
        node.Invoke(comp, builder, 0);
        builder.CloseRegion();
      }
      return index + 1;
    }

    internal sealed partial class RenderList
    {
      /// <summary>
      /// Like the sequence classes below, this one only renders its captured list through
      /// RenderAll.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(renders, comp, builder, index);
    }

    internal sealed partial class NodeSequence
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(nodes, comp, builder, index);
    }

    internal sealed partial class FragmentSequence
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(Fragments, comp, builder, index);
    }

    internal sealed partial class NodeSequence2
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(Nodes, comp, builder, index);
    }

    internal sealed partial class NodeFragmentSequence
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(renders, comp, builder, index);
    }

    internal sealed partial class FragmentSequence2
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(fragments, comp, builder, index);
    }

    internal sealed partial class AnalysisItems
    {
      /// <summary>The sort-by choices: one item per Y definition, named as it is.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Each choice sits in its own region at the same index, so the loop consumes only one
        // sequence number.
        foreach (AnalysisYDefinition item in items)
        {
          builder.OpenRegion(index);
          builder.OpenComponent<MudSelectItem<FSharpOption<Guid>>>(0);
          // The select's value type is an option of the Y definition's id, so each choice is Some
          // of its id.
          builder.AddAttribute(1, "Value", FSharpOption<Guid>.Some(item.Id));
          builder.AddAttribute(2, "ChildContent", new RenderFragment(new ComponentContentRenderer(comp, new NodeRenderFragment(new ItemTextBuilder(item.Name).Invoke)).Invoke));
          builder.CloseComponent();
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    internal sealed partial class FieldFilter
    {
      /// <summary>Keeps a (field, title) pair whose field is not chosen yet.</summary>
      public override bool Invoke(Tuple<string, string> field) => !ListModule.Contains(field.Item1, fields);
    }

    internal sealed partial class AnalysisDataHolder
    {
      /// <summary>
      /// One point series per Y definition over the items: x the item's key (dates formatted),
      /// y the definition's measure of it, drawn as the settings' chart type.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Tag 1 draws lines and tag 2 areas; every other tag draws bars.
        ApexCharts.SeriesType seriesType = settings.ChartType.Tag switch
        {
          1 => ApexCharts.SeriesType.Line,
          2 => ApexCharts.SeriesType.Area,
          _ => ApexCharts.SeriesType.Bar,
        };
        foreach (AnalysisYDefinition y in items0)
        {
          // The series attributes are nested fragments, each built on the previous one, and all
          // start from sequence 1 after the component at 0.
          var attrs = new AttrRenderFragment(new SeriesTypeAttributeFragment(seriesType).Invoke);
          attrs = new AttrRenderFragment(new NameAttributeFragment(attrs, y.Name).Invoke);
          attrs = new AttrRenderFragment(new ItemsAttributeFragment(attrs, items).Invoke);
          // Every series shares the same X selector over the item; only the Y selector differs per
          // definition.
          var xValue = new AttrRenderFragment(new XValueAttributeFragment(new Func<Tuple<object, FSharpMap<Guid, decimal>>, object>(new DelegateInvoker(ItemSelector.Instance).Invoke)).Invoke);
          attrs = new AttrRenderFragment(new SequenceFragment(attrs, xValue).Invoke);
          // The Y selector is built from this definition's id and reads that id's measure from
          // each item's map.
          var yValue = new Func<Tuple<object, FSharpMap<Guid, decimal>>, decimal?>(new NullableDelegateInvoker(new NullableValueSelector(new SecondItemLookup(new KeyLookup(y.Id)))).Invoke);
          builder.OpenRegion(index);
          builder.OpenComponent<ApexCharts.ApexPointSeries<Tuple<object, FSharpMap<Guid, decimal>>>>(0);
          // YValue takes the sequence number that the nested attributes return, so it never
          // collides with them.
          int next = attrs.Invoke(comp, builder, 1);
          builder.AddAttribute(next, "YValue", yValue);
          builder.CloseComponent();
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    internal sealed partial class LoadingFormSelector
    {
      /// <summary>
      /// The chart of the loaded data (also while it reloads) once the chart's height is known;
      /// nothing before.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<double> height)
      {
        // Only Loaded and Reloading carry rows. Every other state yields null and renders the
        // empty fragment, so the chart area stays empty during a first load.
        FSharpList<Tuple<object, FSharpMap<Guid, decimal>>> items = loadedData switch
        {
          LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.Loaded l => l.Item,
          LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.Reloading r => r.Item,
          _ => null,
        };
        // Both rows and a Loaded height are needed before a chart is drawn.
        if (items == null || !(height is LoadingState<double>.Loaded h))
          return AValModule.constant(new NodeRenderFragment(IdentityFragment.Invoke));
        // The chart reads the form's current settings at this point, not necessarily the settings
        // the rows were loaded with.
        return AValModule.constant(new NodeRenderFragment(new AnalysisChartFragment(items, h.Item, settingsForm.GetValue()).Invoke));
      }
    }

    internal sealed partial class ChartRenderer
    {
      /// <summary>
      /// The chart for the loaded data at the chart's height (the default height: the page gives
      /// no measured one).
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>> data)
      {
        // A new height cell is made for each data change. It starts as Loading and is set in a
        // transaction to the mapper's result right away, before the selector is bound to it.
        var height = new ChangeableValue<LoadingState<double>>(LoadingState<double>.Loading);
        TransactionModule.transact(new SetValueAction(height, LoadedStateMapper.Instance.Invoke(null)));
        return AValModule.bind(new LoadingFormSelector(settingsForm, data), height);
      }
    }

    internal sealed partial class ChartContentRenderer
    {
      /// <summary>Once the chart's container is rendered, the chart follows the loaded data.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<ElementReference> container) =>
        container == null
          ? AValModule.constant(new NodeRenderFragment(PassThroughRenderer.Invoke))
          : AValModule.bind(new ChartRenderer(settingsForm, js, chartContainerId), loadedData);
    }

    internal sealed partial class SettingsFormContentFragment
    {
      /// <summary>The settings' first row: how many to show (Top), then the sort field.</summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        // Top is bound through UseField like the other settings. The sort item starts at the
        // number the Top item returns.
        var top = DslAdaptive.adapt.Run(AValModule.bind(new NumericFieldFactory(Localizer), settingsForm.UseField(x => x.Top)));
        int next = new MudItemFragment3(new AttrRenderFragment(GridSizeAttributes2.Invoke), top).Invoke(comp, tb, 0);
        new MudItemFragment3(new AttrRenderFragment(GridSizeAttributes2.Invoke), sortField).Invoke(comp, tb, next);
      }
    }

    internal sealed partial class OpenSettingsFragmentFactory
    {
      /// <summary>
      /// The settings in a panel that opens and closes (kept in the open flag): Top and sort, the
      /// X fields, the Y fields.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> open)
      {
        // The body is three fragments in order: the Top and sort grid, the X fields, then the Y
        // fields.
        var body = new NodeRenderFragment(new FragmentSequence(new[] { new NodeRenderFragment(new MudGridFragment2(settingsForm, Localizer, sortField).Invoke), xField, yFields }).Invoke);
        AttrRenderFragment panelAttrs = (comp, builder, index) =>
        {
          builder.AddAttribute(index, "Text", Localizer.tran("Analysis.Settings"));
          // Expanded shows the flag and ExpandedChanged writes through the tuple's setter, so
          // opening and closing go through the open cell.
          builder.AddAttribute(index + 1, "Expanded", open.Item1);
          builder.AddAttribute(index + 2, "ExpandedChanged", EventCallback.Factory.Create<bool>(comp, (Action<bool>)(x => open.Item2.Invoke(x))));
          return index + 3;
        };
        var panel = new NodeRenderFragment(new MudExpansionPanelFragment(panelAttrs, body).Invoke);
        // The outer panels component gets no attributes; returning index unchanged adds none.
        AttrRenderFragment panelsAttrs = (comp, builder, index) => index;
        return AValModule.constant(new NodeRenderFragment(new MudExpansionPanelsFragment(panelsAttrs, panel).Invoke));
      }
    }

    internal sealed partial class SettingsGridContent
    {
      /// <summary>The settings' type row: what is analysed, then how it is drawn.</summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        // Type and chart type are each bound to their own form field, so a change to one rebuilds
        // only that control.
        var type = DslAdaptive.adapt.Run(AValModule.bind(new AnalysisTypeItemFactory(i18n), settingsForm.UseField(x => x.Type)));
        var chart = DslAdaptive.adapt.Run(AValModule.bind(new ChartTypeFieldBuilder(i18n), settingsForm.UseField(x => x.ChartType)));
        // The chart-type item starts at the number the type item returns.
        int next = new ItemFragment(new AttrRenderFragment(GridSizeAttributes.Invoke), type).Invoke(comp, tb, 0);
        new ItemFragment(new AttrRenderFragment(GridSizeAttributes.Invoke), chart).Invoke(comp, tb, next);
      }
    }

    internal sealed partial class ItemsSequence
    {
      /// <summary>One select item per (field, title), showing the title.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The value is the field name and the shown text is its title, each option in its own
        // region at the same index.
        foreach (Tuple<string, string> item in items)
        {
          builder.OpenRegion(index);
          builder.OpenComponent<MudSelectItem<string>>(0);
          builder.AddAttribute(1, "Value", item.Item1);
          builder.AddAttribute(2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, item.Item2)));
          builder.CloseComponent();
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    internal sealed partial class YFieldSelectorFactory
    {
      /// <summary>
      /// One row per Y definition (its field, its name, its measure, its delete button), then the
      /// button that adds one.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<AnalysisYDefinition>, FSharpFunc<FSharpList<AnalysisYDefinition>, Unit>> binding)
      {
        FSharpList<AnalysisYDefinition> yFields = binding.Item1;
        FSharpFunc<FSharpList<AnalysisYDefinition>, Unit> setYFields = binding.Item2;
        var rows = new List<NodeRenderFragment>();
        // Every row's controls receive the whole list and its setter along with their own
        // definition.
        foreach (AnalysisYDefinition yField in yFields)
        {
          var label = new AttrRenderFragment(new LabelFragment2(Translator.tran("Analysis.Field")).Invoke);
          var value = new AttrRenderFragment(new FieldValueFragment(yField.Field).Invoke);
          // The label is rendered first, and the value starts at the number the label returns.
          AttrRenderFragment labelled = (c, b, i) => value.Invoke(c, b, label.Invoke(c, b, i));
          var selectAttrs = new AttrRenderFragment(new YFieldSelectorFragment(availableYFields, yFields, setYFields, yField, labelled).Invoke);
          var select = new NodeRenderFragment(new MudSelectFragment(selectAttrs, new NodeRenderFragment(new ItemsSequence(availableYFields).Invoke)).Invoke);
          rows.Add(new NodeRenderFragment(new MudGridFragment(new[]
          {
            new NodeRenderFragment(new MudItemFragment2(new AttrRenderFragment(XsGridItemSpan.Invoke), select).Invoke),
            new NodeRenderFragment(new MudItemRenderer2(new AttrRenderFragment(ExtraSmallGridRenderer.Invoke), new NodeRenderFragment(new YNameFieldRenderer(Translator, yFields, setYFields, yField).Invoke)).Invoke),
            new NodeRenderFragment(new MudItemWithContent(new AttrRenderFragment(ExtraSmallGridRenderer.Invoke), new NodeRenderFragment(new AnalysisFunctionSelect(Translator, yFields, setYFields, yField).Invoke)).Invoke),
            new NodeRenderFragment(new MudItemWithContent(new AttrRenderFragment(ExtraSmallGridRenderer.Invoke), new NodeRenderFragment(new DeleteYFieldButton(yFields, setYFields, yField).Invoke)).Invoke),
          }).Invoke));
        }
        // The add block always comes last, even when the list is empty.
        rows.Add(new NodeRenderFragment(new AddYFieldBlock(Translator, yFields, setYFields).Invoke));
        // The rows are rebuilt only when the bound Y-field list changes.
        return AValModule.constant(new NodeRenderFragment(new FragmentSequence(rows).Invoke));
      }
    }

    internal sealed partial class YFieldsRenderFactory
    {
      /// <summary>
      /// Over the chart, while the settings differ from the shown data or nothing is loaded: the
      /// refresh overlay (enabled with an X and a Y field); otherwise nothing.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AnalysisYDefinition> yFields)
      {
        // Only Loaded counts as loaded. Reloading, Loading and NotStartYet all keep the overlay.
        bool loaded = loadedData0 is LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.Loaded;
        // Nothing is drawn only when the form is unchanged and the data is Loaded.
        if (!hasChanges && loaded)
          return AValModule.constant(new NodeRenderFragment(EmptyFragment.Invoke));
        return AValModule.constant(new NodeRenderFragment(new LoadingOverlayRenderer(settingsForm, loadData, notification, Translator, loadedData, CancellationSource, xFields, yFields).Invoke));
      }
    }

    internal sealed partial class FieldItemsHolder<T>
    {
      /// <summary>One menu item per field not chosen yet (its title); a click adds it.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        foreach (Tuple<string, string> item in items)
        {
          builder.OpenRegion(index);
          builder.OpenComponent<MudMenuItem>(0);
          // The click handler's attributes start at 1, and ChildContent takes the number they
          // return.
          int next = new FieldClickRenderer<T>(source, setFields, fields, setTimeSequence, item.Item1).Invoke(comp, builder, 1);
          builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentContentRenderer2(comp, new NodeRenderFragment(new TitleContentRenderer(item.Item2).Invoke)).Invoke));
          builder.CloseComponent();
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    internal sealed partial class XFieldSelectionState<T>
    {
      /// <summary>
      /// The X fields ("X"): a chip per chosen field (its title; closing it takes the field out)
      /// and a menu of the fields not chosen yet.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var chips = new List<NodeRenderFragment>();
        foreach (string field in fields)
        {
          // A chosen field missing from the available list shows its raw name instead of a title.
          FSharpOption<Tuple<string, string>> found = SeqModule.TryFind(new FieldMatcher(field), availableXFields);
          string title = found != null ? found.Value.Item2 : field;
          chips.Add((c, b, i) =>
          {
            b.OpenComponent<MudChip<string>>(i);
            // The close handler's attributes follow the chip at i + 1. The chip returns one past
            // ChildContent's number.
            int next = new ChipCloseRenderer<T>(source, setFields, fields, setTimeSequence, field).Invoke(c, b, i + 1);
            b.AddAttribute(next, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, title)));
            b.CloseComponent();
            return next + 1;
          });
        }
        // The menu lists only fields not yet chosen, so the same field cannot be added twice from
        // it.
        var menuItems = new NodeRenderFragment(new FieldItemsHolder<T>(source, setFields, fields, setTimeSequence, ListModule.Filter(new FieldFilter(fields), availableXFields)).Invoke);
        // The add menu is appended after all chips.
        chips.Add((c, b, i) =>
        {
          b.OpenComponent<MudMenu>(i);
          int next = IconVariantAttributes.Invoke(c, b, i + 1);
          b.AddAttribute(next, "ChildContent", (RenderFragment)(tb => menuItems.Invoke(c, tb, 0)));
          b.CloseComponent();
          return next + 1;
        });
        var content = new NodeRenderFragment(new FragmentSequence(chips).Invoke);
        return new MudFieldRenderer(new AttrRenderFragment(LabelAttributes.Invoke), content).Invoke(comp, builder, index);
      }
    }

    /// <summary>
    /// The X-field part of the settings for one time-sequence state: the X fields, and with a
    /// single date field the time-sequence switch. (Lost from the first commit; named by its
    /// caller AnalysisPanelBinder.)
    /// </summary>
    internal sealed class SettingsFormAdaptiveFactory<T> : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public AnalysisSource<T> source;
      public AdaptiveForm<AnalysisSettings, string> settingsForm;
      public Fun.Blazor.I18n.I18n Localizer;
      public FSharpList<Tuple<string, string>> availableXFields;
      public FSharpFunc<FSharpList<string>, Unit> setFields;
      public FSharpList<string> fields;

      internal SettingsFormAdaptiveFactory(AnalysisSource<T> source, AdaptiveForm<AnalysisSettings, string> settingsForm, Fun.Blazor.I18n.I18n localizer, FSharpList<Tuple<string, string>> availableXFields, FSharpFunc<FSharpList<string>, Unit> setFields, FSharpList<string> fields)
      {
        this.source = source;
        this.settingsForm = settingsForm;
        Localizer = localizer;
        this.availableXFields = availableXFields;
        this.setFields = setFields;
        this.fields = fields;
      }

      /// <summary>
      /// Both the chips and the switch receive the time-sequence setter, and the switch also
      /// receives the current flag.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> timeSequence)
      {
        var nodes = new List<NodeRenderFragment>
        {
          new NodeRenderFragment(new MudItemRenderer(new AttrRenderFragment(GridColumnAttributes.Invoke), new NodeRenderFragment(new XFieldSelectionState<T>(source, availableXFields, setFields, fields, timeSequence.Item2).Invoke)).Invoke),
        };
        // The switch is added only when IsSingleDateTimeField accepts the source and the chosen
        // fields.
        if (IsSingleDateTimeField(source, fields))
          nodes.Add(new NodeRenderFragment(new MudItemLayoutRenderer(new NodeRenderFragment(new TimeSequenceSwitchRenderer(Localizer, timeSequence.Item2, timeSequence.Item1).Invoke), new AttrRenderFragment(new ResponsiveColumnRenderer((c, b, i) => i).Invoke)).Invoke));
        return AValModule.constant(new NodeRenderFragment(new FragmentSequence(nodes).Invoke));
      }
    }

    internal sealed partial class AnalysisPanelBinder<T>
    {
      /// <summary>
      /// Holds what the X-field part of the settings needs: the source, the form, the translator
      /// and the selectable X fields.
      /// </summary>
      public AnalysisSource<T> source;
      public AdaptiveForm<AnalysisSettings, string> settingsForm;
      public Fun.Blazor.I18n.I18n Localizer;
      public FSharpList<Tuple<string, string>> availableXFields;

      internal AnalysisPanelBinder(AnalysisSource<T> source, AdaptiveForm<AnalysisSettings, string> settingsForm, Fun.Blazor.I18n.I18n localizer, FSharpList<Tuple<string, string>> availableXFields)
      {
        this.source = source;
        this.settingsForm = settingsForm;
        Localizer = localizer;
        this.availableXFields = availableXFields;
      }
    }

    internal sealed partial class AnalysisSourceHolder<T>
    {
      /// <summary>The source grid's filters as chips ("title: operator value"); nothing without filters.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Reads the grid's filter definitions each time it renders. Each chip shows the filter's
        // title, operator and value, for example "Amount: GreaterThan 10".
        foreach (IFilterDefinition<T> filter in source.Item.FilterDefinitions)
        {
          string text = $"{new FilterTitleSelector<T>().Invoke(filter)}: {filter.Operator} {filter.Value}";
          // One region per filter at the same index, so the loop consumes one sequence number.
          builder.OpenRegion(index);
          builder.OpenComponent<MudChip<string>>(0);
          builder.AddAttribute(1, "Size", Size.Small);
          builder.AddAttribute(2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, text)));
          builder.CloseComponent();
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    internal sealed partial class AnalysisLayout
    {
      /// <summary>A column: the source's filters, the settings, then the chart under its refresh overlay.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The outer div takes index and index + 1, and the filters and settings continue from
        // index + 2.
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        var sb = new System.Text.StringBuilder();
        builder.AddAttribute(index + 1, "style", new FlexColumnStyle("8px").Invoke(sb).ToString());
        int next = filtersView.Invoke(comp, builder, index + 2);
        next = settings.Invoke(comp, builder, next);
        builder.OpenElement(next, ((IElementBuilder)DslElements_generated.div).Name);
        // position: relative gives elements positioned inside the chart's div, such as an overlay,
        // that div as their reference box.
        builder.AddAttribute(next + 1, "style", "position: relative; ");
        // The overlay is rendered before the chart inside the same div, and the chart continues
        // from its number.
        int inner = reloaderBtn.Invoke(comp, builder, next + 2);
        inner = chartView.Invoke(comp, builder, inner);
        builder.CloseElement();
        builder.CloseElement();
        // Returns the number after the chart, which is past everything this layout used.
        return inner;
      }
    }

    internal sealed partial class AnalysisPanelFactory<T>
    {
      /// <summary>
      /// The analysis panel over the source grid: the settings (Top and sort, X fields from the
      /// grid's columns, Y fields from its number columns, type and chart type) in a panel, the
      /// refresh overlay while the settings differ from the shown data, and the chart; the
      /// selected report loads after the first render and when it is chosen again.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, Notification, ILocalizationInterceptor, Microsoft.JSInterop.IJSRuntime> services)
      {
        IComponentHook hook = services.Item1;
        Notification notification = services.Item2;
        Microsoft.JSInterop.IJSRuntime js = services.Item4;
        Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // Starts as NotStartYet, so no chart shows until a load finishes.
        var loadedData = new ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>>(LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NotStartYet);
        // Shared with LoadReport, the overlay and CancelOnDispose. It holds the newest load's
        // source, or null before the first load.
        var cts = new FSharpRef<CancellationTokenSource>(null);
        // The settings panel starts closed unless openSettings says otherwise.
        var open = new ChangeableValue<bool>(Operators.DefaultArg(openSettings, false));
        var chartContainerRef = new ChangeableValue<FSharpOption<ElementReference>>(null);
        // A random id per panel keeps the chart containers of several panels on one page apart.
        string chartContainerId = "analysis-chart-" + Guid.NewGuid().ToString("N");
        // Columns must pass the excludeField filter and have a property name. For example, Date,
        // Amount and a column without a property give X fields Date and Amount.
        var columns = source.Item.RenderedColumns.Where(new ExcludeFieldColumnFilter<T>(excludeField).Invoke).Where(c => !string.IsNullOrEmpty(c.PropertyName)).ToList();
        // A column without a title shows its property name.
        var availableXFields = ListModule.OfSeq(columns.Select(c => Tuple.Create(c.PropertyName, c.Title ?? c.PropertyName)));
        // Y fields are the numeric subset of the same filtered columns.
        var availableYFields = ListModule.OfSeq(columns.Where(new NumericColumnFilter<T>().Invoke).Select(c => Tuple.Create(c.PropertyName, c.Title ?? c.PropertyName)));

        var sortField = new NodeRenderFragment(new FlexDivRenderer(settingsForm, i18n).Invoke);
        // The X part is rebuilt when the X fields or their errors change.
        var xField = DslAdaptive.adapt.Run(AValModule.bind(new AnalysisPanelBinder<T>(source, settingsForm, i18n, availableXFields), settingsForm.UseFieldWithErrors(x => x.XFields)));
        var yFields = DslAdaptive.adapt.Run(AValModule.bind(new YFieldSelectorFactory(i18n, availableYFields), settingsForm.UseField(x => x.YFields)));
        // The settings panels re-render when the open flag changes. The map pairs the flag with a
        // setter that writes it back.
        var settingsPanels = DslAdaptive.adapt.Run(AValModule.bind(new OpenSettingsFragmentFactory(settingsForm, i18n, sortField, xField, yFields), AValModule.map(new BoolBindingTupleFactory(new OpenSettingsToggle(open)), open)));
        var settings = new NodeRenderFragment(new FragmentSequence(new[] { new NodeRenderFragment(new SettingsGrid(settingsForm, i18n).Invoke), settingsPanels }).Invoke);
        // The overlay follows the form's has-changes flag and gets the same data cell and
        // cancellation reference as LoadReport.
        var reloader = DslAdaptive.adapt.Run(AValModule.bind(new HasChangesRenderer(settingsForm, loadData, notification, i18n, loadedData, cts), settingsForm.UseHasChanges()));
        var chartAttrs = new AttrRenderFragment(new ChartContainerBinding(chartContainerId, new ChartContainerRefHandler(chartContainerRef)).Invoke);
        // Chart content waits for the container reference, which the handler sets once the
        // container has rendered.
        var chartContent = DslAdaptive.adapt.Run(AValModule.bind(new ChartContentRenderer(settingsForm, js, loadedData, chartContainerId), chartContainerRef));
        NodeRenderFragment chartView = (c, b, i) =>
        {
          b.OpenElement(i, ((IElementBuilder)DslElements_generated.div).Name);
          int next = chartAttrs.Invoke(c, b, i + 1);
          next = chartContent.Invoke(c, b, next);
          b.CloseElement();
          return next;
        };
        var filtersView = new NodeRenderFragment(new AnalysisSourceHolder<T>(source, services.Item3).Invoke);
        // Runs once, after the first render. The report initializer runs first, then a load starts
        // only when a report is selected.
        hook.AddFirstAfterRenderTask(FSharpFunc<Unit, Task>.FromConverter(_ =>
        {
          new ReportComponentInitializer(settingsForm, loadData, selectedReportId, hook, notification, loadedData, cts).Invoke(null);
          return selectedReportId != null ? (Task)LoadReport(settingsForm, loadData, notification, loadedData, cts, null) : Task.CompletedTask;
        }));
        // Cancels whatever source the reference holds at disposal, so loads started after this
        // line are covered too.
        hook.AddDispose(new CancelOnDispose(cts));
        return Task.FromResult(new NodeRenderFragment(new AnalysisLayout(settingsForm, i18n, filtersView, reloader, settings, chartView).Invoke));
      }
    }

    /// <summary>Cancels a load still running when the panel goes.</summary>
    internal sealed class CancelOnDispose : IDisposable
    {
      public FSharpRef<CancellationTokenSource> cts;

      public CancelOnDispose(FSharpRef<CancellationTokenSource> cts) => this.cts = cts;

      /// <summary>
      /// Cancels only the newest source; a null reference, meaning nothing was loaded, does
      /// nothing.
      /// </summary>
      public void Dispose() => cts.contents?.Cancel();
    }
  }
}
