/*
 * Support code for an analysis view that charts report data held in a MudBlazor data grid. Loaded
 * chart rows live in one shared ChangeableValue holding a LoadingState of pairs (x value, map from
 * Guid to decimal), and every write to it goes through transact with a small closure object that
 * assigns the new state. Column helpers search the grid's rendered columns to find date-time,
 * numeric or excluded fields. Choosing fields turns the time-sequence flag off unless exactly one
 * date-time field is picked. A subscription on the settings form's Id starts a report load when
 * that Id matches the selected report, and the render helpers write attributes or content and
 * return the next sequence index.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LanriNor.Client.Share;
namespace RenderFragments;
internal static partial class AnalysisFragments {
  /// <summary>
  /// Wraps the assignment in transact because a ChangeableValue is changed inside a transaction,
  /// which then notifies the adaptive values and callbacks that depend on loadedData.
  /// </summary>
  internal static void SetLoadedData(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>> fn) { FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AnalysisFragments.LoadedDataAssigner(loadedData, fn)); }
  /// <summary>
  /// Takes the grid from source.item and reports whether any rendered column whose PropertyName
  /// equals name exactly (ordinal, case-sensitive) has a date-time filter field type; with no
  /// matching column the result is false.
  /// </summary>
  internal static bool HasDateTimeColumn<T>(LanriNor.Client.Components.Analysis.AnalysisSource<T> source, string name) { MudBlazor.MudDataGrid<T> dataGrid = (source.item); System.Collections.Generic.List<MudBlazor.Column<T>> columns = (dataGrid.RenderedColumns); return (Microsoft.FSharp.Collections.SeqModule.Exists<MudBlazor.Column<T>>((Microsoft.FSharp.Core.FSharpFunc<MudBlazor.Column<T>, bool>)(new AnalysisFragments.DateTimeColumnMatcher<T>(name)), (System.Collections.Generic.IEnumerable<MudBlazor.Column<T>>)(columns))); }
  /// <summary>
  /// An empty F# list has a null TailOrNull, so the first test rejects an empty selection. The
  /// second test passes only when the tail is empty, so just a one-element list reaches the column
  /// check. For example, [] and ["A"; "B"] give false, while ["A"] gives whatever HasDateTimeColumn
  /// reports for "A".
  /// </summary>
  internal static bool IsSingleDateTimeField<T>(LanriNor.Client.Components.Analysis.AnalysisSource<T> source, Microsoft.FSharp.Collections.FSharpList<string> fs) { if (fs.TailOrNull is not null) { Microsoft.FSharp.Collections.FSharpList<string> fields = fs; if (fields.TailOrNull.TailOrNull is null) { string field = (fields.HeadOrDefault); return (HasDateTimeColumn<T>(source, field));} }return (false); }
  /// <summary>
  /// The new field list is always stored first. The time-sequence flag is left as it is only for a
  /// single date-time field, because a time sequence needs that kind of x axis.
  /// </summary>
  internal static void ApplyFieldSelection<T>(LanriNor.Client.Components.Analysis.AnalysisSource<T> source, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<string>, Microsoft.FSharp.Core.Unit> setFields, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit> setTimeSequence, Microsoft.FSharp.Collections.FSharpList<string> fs) { setFields.Invoke(fs);
  // Any other selection (none, several fields, or one non-date-time field) forces
  // setTimeSequence(false).
  if (IsSingleDateTimeField<T>(source, fs)) { } else { setTimeSequence.Invoke(false); return ; }return ; }
  /// <summary>
  /// Builds a new list by passing every existing Y definition, in order, through a
  /// YDefinitionReplacer made from yField, and hands that list to setYFields. The F# list passed in
  /// is immutable and stays unchanged.
  /// </summary>
  internal static void UpdateYFields(Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, Microsoft.FSharp.Core.Unit> setYFields, LanriNor.Client.Components.Analysis.AnalysisYDefinition yField) { setYFields.Invoke(Microsoft.FSharp.Collections.ListModule.Map<LanriNor.Client.Components.Analysis.AnalysisYDefinition, LanriNor.Client.Components.Analysis.AnalysisYDefinition>((Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisYDefinition, LanriNor.Client.Components.Analysis.AnalysisYDefinition>)(new AnalysisFragments.YDefinitionReplacer(yField)), yFields)); }
  /// <summary>
  /// Stores the chart container's element reference, or None, through a transaction in the same way
  /// that SetLoadedData stores data.
  /// </summary>
  internal static void SetChartContainerRef(FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> chartContainerRef, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference> fn) { FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AnalysisFragments.SetChartContainerRefAction(chartContainerRef, fn)); }
  /// <summary>
  /// A boxed DateTime becomes text with a two-digit year and a 24-hour time. The "/" and ":" in the
  /// format take the current culture's separators. Any other value, including null, is returned
  /// unchanged for display as is.
  /// </summary>
  internal static object? FormatDateTime(object x) { if (x is System.DateTime) { System.DateTime dateTime = ((System.DateTime)(x)); return ((object?)dateTime.ToString("yy/MM/dd HH:mm")); } return x; }
  /// <summary>
  /// An F# None is represented as null, so a null option maps to an empty nullable decimal, and
  /// Some v maps to v.
  /// </summary>
  internal static System.Nullable<decimal> ToNullableDecimal(Microsoft.FSharp.Core.FSharpOption<decimal> option) { System.Nullable<decimal> none;
  if (option is not null) { } else { none = default(System.Nullable<decimal>); return none; }Microsoft.FSharp.Core.FSharpOption<decimal> some = (option); return ((System.Nullable<decimal>)(new System.Nullable<decimal>(some.Value))); }
  /// <summary>
  /// A chart with no configured height is drawn 400 high.
  /// </summary>
  internal static double GetChartHeightOrDefault(System.Nullable<double> x) { if (x is not null) { return (x.Value); } return (400d); }

  /// <summary>
  /// Closure run by transact that assigns NewValue to loadedData; it returns null, which is the F#
  /// unit value.
  /// </summary>
  internal sealed class LoadedDataSetter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData;
    public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>> NewValue;
    internal LoadedDataSetter(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>> x) {
      this.loadedData = loadedData;
      this.NewValue = x;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit) { loadedData.Value = NewValue;
    return (null); }
  }

  /// <summary>
  /// The closure SetLoadedData passes to transact. Invoke overwrites loadedData.Value with NewData,
  /// so whatever state was there before, loading or loaded, is replaced whole.
  /// </summary>
  internal sealed class LoadedDataAssigner : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData;
    public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>> NewData;
    internal LoadedDataAssigner(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>> fn) {
      this.loadedData = loadedData;
      this.NewData = fn;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit) { loadedData.Value = NewData;
    return (null); }
  }

  /// <summary>
  /// Handles rows that have finished loading, with each row a map from field name to value. Invoke
  /// reshapes the rows with settings.TransformData and stores the result as Loaded through
  /// SetLoadedData. The settings are captured when the object is built, so a later change to the
  /// settings does not affect an instance already created.
  /// </summary>
  internal sealed class LoadedDataTransformer : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpMap<string, object>>, Microsoft.FSharp.Core.Unit> {
    public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData;
    public LanriNor.Client.Components.Analysis.AnalysisSettings settings;
    internal LoadedDataTransformer(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData, LanriNor.Client.Components.Analysis.AnalysisSettings settings) {
      this.loadedData = loadedData;
      this.settings = settings;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpMap<string, object>> x) { AnalysisFragments.SetLoadedData(loadedData, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>.NewLoaded(settings.TransformData(x)));
    return (null); }
  }

  /// <summary>
  /// Closure of the same shape as LoadedDataSetter: Invoke assigns NewValue to loadedData and
  /// returns unit.
  /// </summary>
  internal sealed class LoadedDataUpdater : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData;
    public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>> NewValue;
    internal LoadedDataUpdater(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>> x) {
      this.loadedData = loadedData;
      this.NewValue = x;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit) { loadedData.Value = NewValue;
    return (null); }
  }

  /// <summary>
  /// Predicate for Seq.exists in HasDateTimeColumn.
  /// </summary>
  internal sealed class DateTimeColumnMatcher<T> : Microsoft.FSharp.Core.FSharpFunc<MudBlazor.Column<T>, bool> {
    public string name;
    internal DateTimeColumnMatcher(string name) {
      this.name = name;
    }
    /// <summary>
    /// The name is compared first, so the filter definition's field type is only read for the
    /// column that has the requested property name.
    /// </summary>
    public override bool Invoke(MudBlazor.Column<T> x) { if (string.Equals(x.PropertyName, name)) { return (x.FilterContext.FilterDefinition.FieldType.IsDateTime); } return (false); }
  }

  /// <summary>
  /// Column predicate: when excludeField is None (null), every column is kept. When it is Some
  /// exclude, a column is kept only if exclude returns false for its PropertyName; for example, an
  /// exclude that is true for "Id" drops just the "Id" column.
  /// </summary>
  internal sealed class ExcludeFieldColumnFilter<T> : Microsoft.FSharp.Core.FSharpFunc<MudBlazor.Column<T>, bool> {
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField;
    internal ExcludeFieldColumnFilter(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField) {
      this.excludeField = excludeField;
    }
    public override bool Invoke(MudBlazor.Column<T> x) { if (excludeField is not null) { Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, bool>> option = (excludeField); Microsoft.FSharp.Core.FSharpFunc<string, bool> exclude = (option.Value); return ((false == (exclude.Invoke(x.PropertyName)))); } return (true); }
  }

  /// <summary>
  /// Same rule as ExcludeFieldColumnFilter: keep every column when no exclude function is given,
  /// otherwise keep the columns the function does not reject by PropertyName.
  /// </summary>
  internal sealed class ExcludeFieldColumnPredicate<T> : Microsoft.FSharp.Core.FSharpFunc<MudBlazor.Column<T>, bool> {
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField;
    internal ExcludeFieldColumnPredicate(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField) {
      this.excludeField = excludeField;
    }
    public override bool Invoke(MudBlazor.Column<T> x) { if (excludeField is not null) { Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, bool>> option = (excludeField); Microsoft.FSharp.Core.FSharpFunc<string, bool> exclude = (option.Value); return ((false == (exclude.Invoke(x.PropertyName)))); } return (true); }
  }

  /// <summary>
  /// Keeps only columns whose filter field type is numeric. It has no state, so the shared Instance
  /// is reused for each T.
  /// </summary>
  internal sealed class NumericColumnFilter<T> : Microsoft.FSharp.Core.FSharpFunc<MudBlazor.Column<T>, bool> {
    internal NumericColumnFilter() {
    }
    public override bool Invoke(MudBlazor.Column<T> x) { return (x.FilterContext.FilterDefinition.FieldType.IsNumber); }
    internal static readonly AnalysisFragments.NumericColumnFilter<T> Instance = new();
  }

  /// <summary>
  /// Called with the Id value from the settings form. It captures selectedReportId when it is
  /// built, so it compares new Ids against the report that was selected at that moment.
  /// </summary>
  internal sealed class ReportSelectionHandler : Microsoft.FSharp.Core.FSharpFunc<Guid, Microsoft.FSharp.Core.Unit> {
    public Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
    public Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData;
    public Microsoft.FSharp.Core.FSharpOption<Guid> selectedReportId;
    public Notification notification;
    public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData;
    public Microsoft.FSharp.Core.FSharpRef<CancellationTokenSource> CancellationSource;
    internal ReportSelectionHandler(Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData, Microsoft.FSharp.Core.FSharpOption<Guid> selectedReportId, Notification notification, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData, Microsoft.FSharp.Core.FSharpRef<CancellationTokenSource> cts) {
      this.settingsForm = settingsForm;
      this.loadData = loadData;
      this.selectedReportId = selectedReportId;
      this.notification = notification;
      this.loadedData = loadedData;
      this.CancellationSource = cts;
    }
    /// <summary>
    /// If no report is selected, or the Id differs, nothing happens. On a match, LoadReport starts
    /// and its task is discarded, so Invoke returns at once. The shared CancellationSource
    /// reference goes with the call so that the load can reach the current token source.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Guid id) { if (selectedReportId is not null) { Microsoft.FSharp.Core.FSharpOption<Guid> selected = (selectedReportId); if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Guid>(selected.Value, id)) { _ = AnalysisFragments.LoadReport(settingsForm, loadData, notification, loadedData, CancellationSource, null); return (null); }}return (null); }
  }

  /// <summary>
  /// Run once to set up reloading. It subscribes a ReportSelectionHandler to the form's Id field.
  /// </summary>
  internal sealed class ReportComponentInitializer : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    public Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
    public Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData;
    public Microsoft.FSharp.Core.FSharpOption<Guid> selectedReportId;
    public Fun.Blazor.IComponentHook hook;
    public Notification notification;
    public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData;
    public Microsoft.FSharp.Core.FSharpRef<CancellationTokenSource> CancellationSource;
    internal ReportComponentInitializer(Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData, Microsoft.FSharp.Core.FSharpOption<Guid> selectedReportId, Fun.Blazor.IComponentHook hook, Notification notification, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<Tuple<object, Microsoft.FSharp.Collections.FSharpMap<Guid, decimal>>>>> loadedData, Microsoft.FSharp.Core.FSharpRef<CancellationTokenSource> cts) {
      this.settingsForm = settingsForm;
      this.loadData = loadData;
      this.selectedReportId = selectedReportId;
      this.hook = hook;
      this.notification = notification;
      this.loadedData = loadedData;
      this.CancellationSource = cts;
    }
    /// <summary>
    /// AddCallback returns a disposable subscription. Handing it to hook.AddDispose ends the
    /// subscription when the component is disposed, so the handler stops reacting to Id changes
    /// after the view is gone.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit) { hook.AddDispose(FSharp.Data.Adaptive.EvaluationCallbackExtensions.AddCallback<Guid>(settingsForm.UseFieldValue<Guid>(x => x.Id), (Microsoft.FSharp.Core.FSharpFunc<Guid, Microsoft.FSharp.Core.Unit>)(new AnalysisFragments.ReportSelectionHandler(settingsForm, loadData, selectedReportId, notification, loadedData, CancellationSource)))); return (null); }
  }

  /// <summary>
  /// Stateless projection from a filter definition to its Title, shared through Instance.
  /// </summary>
  internal sealed class FilterTitleSelector<T> : Microsoft.FSharp.Core.FSharpFunc<MudBlazor.IFilterDefinition<T>, string> {
    internal FilterTitleSelector() {
    }
    public override string Invoke(MudBlazor.IFilterDefinition<T> x) { return (x.Title); }
    internal static readonly AnalysisFragments.FilterTitleSelector<T> Instance = new();
  }

  internal static class DefaultStyleAttributes {
    /// <summary>
    /// Writes Size, Color and Variant at three consecutive sequence numbers and returns the next
    /// free one. For example, index 5 uses 5, 6 and 7 and returns 8. The next writer must start
    /// from the returned value so that sequence numbers stay in order and never repeat.
    /// </summary>
    internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) { builder.AddAttribute(index, "Size", (object)MudBlazor.Size.Small); int variantIndex; int colorIndex = (index + 1); builder.AddAttribute(colorIndex, "Color", (object)MudBlazor.Color.Info); variantIndex = (colorIndex + 1); builder.AddAttribute(variantIndex, "Variant", (object)MudBlazor.Variant.Text); return ((variantIndex + 1)); }
  }

  /// <summary>
  /// Render step that writes one fixed piece of content, which may be null.
  /// </summary>
  internal sealed class ContentRenderer {
    public object? Content;
    public ContentRenderer(object? x) {
      this.Content = x;
    }
    /// <summary>
    /// Takes exactly one sequence number, so it returns index + 1.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) { builder.AddContent(index, Content); return ((index + 1)); }
  }

  internal sealed partial class ComponentFragment {
    /// <summary>
    /// Render fragment paired with the component it belongs to.
    /// </summary>
    public Fun.Blazor.NodeRenderFragment fragment;
    /// <summary>
    /// None (null) when no component is attached to the fragment.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
    public ComponentFragment(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
  }
}
