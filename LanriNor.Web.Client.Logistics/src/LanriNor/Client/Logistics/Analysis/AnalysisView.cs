/*
 * Renders a logistics analysis widget in Blazor. It fetches label/value data from the server, then
 * shows it as a MudBlazor table or a chart.js chart under a translated title. The public
 * analysisView fragment mounts a DI component whose render function keeps two adaptive cells: the
 * loading state of the data and a refresh key. After the first render, the data is loaded once,
 * and again on a timer if a refresh period is configured. Each load writes the cells inside
 * transactions, so the adaptive bindings re-render the title, progress bar and chart. For diff
 * analyses, budget values from a shared config are matched to the labels and drawn as an extra
 * line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Client.Logistics.Analysis
{
    public static partial class AnalysisView
    {
        /// <summary>
        /// Returns a CSS colour string such as "rgb(12, 200, 7)". Each channel comes from
        /// random.Next(1, 255), so it ranges from 1 to 254.
        /// </summary>
        internal static string generateRandomColor()
        {
            System.Random random = new System.Random();
            // This is a curried formatter that takes the three channel values one at a time and
            // returns the finished string.
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> format = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>, Unit, string, string, Tuple<int, int, int>>("rgb(%d, %d, %d)"));
            // RgbFormatOne wraps the formatter. InvokeFast then applies the three random ints in
            // turn (red, green, blue) and returns the string.
            return FSharpFunc<int, int>.InvokeFast(new AnalysisView.RgbFormatOne(format), random.Next(1, 255), random.Next(1, 255), random.Next(1, 255));
        }

        /// <summary>
        /// This is a GET to "/api/v1/Logistics/Analysis/" plus path, with the request's fields put
        /// into the query by QueryBuilder.Make. Both HTTP failures and success come back inside the
        /// FSharpResult, not as exceptions from this method.
        /// </summary>
        internal static System.Threading.Tasks.Task<FSharpResult<LanriNor.Share.LogisticsAnalysis.LabelData<double>, AppHttpClientExtensions.HttpError>> LoadAnalysis(AppHttpClientExtensions.AppHttpClient http, LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq req, string path)
        {
            // The two trailing nulls are left at their defaults. The path comes from AnalysisPath,
            // so it never starts with a slash.
            return http.Get<LanriNor.Share.LogisticsAnalysis.LabelData<double>>(AppHttpClientExtensions.QueryBuilder.Make(string.Concat("/api/v1/Logistics/Analysis/", path), req), null, null);
        }

        /// <summary>
        /// An Ok result becomes Loaded with its data. Any HttpError becomes NotStartYet, so
        /// NodeHookMapper then renders nothing and any earlier data is dropped.
        /// </summary>
        internal static Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>> ToLoadingState(FSharpResult<LanriNor.Share.LogisticsAnalysis.LabelData<double>, AppHttpClientExtensions.HttpError> x)
        {
            if (x.IsOk)
                return Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.NewLoaded(x.ResultValue);
            else
                return Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.NotStartYet;
        }

        /// <summary>
        /// FSharp.Data.Adaptive only lets a ChangeableValue change inside a transaction. Wrapping
        /// the assignment in transact makes every adaptive value bound to labelData re-evaluate
        /// once the transaction ends.
        /// </summary>
        internal static void SetLabelData(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData, Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>> fn)
        {
            FSharp.Data.Adaptive.TransactionModule.transact<Unit>(new AnalysisView.LabelDataSetter(labelData, fn));
        }

        /// <summary>
        /// Yields the budget values aligned to labelData.Labels, as an adaptive sequence that
        /// changes whenever the shared budgets change.
        /// </summary>
        internal static FSharp.Data.Adaptive.IAdaptiveValue<IEnumerable<double>> BuildValues(AnalysisConfig configData, Fun.Blazor.IComponentHook hook, LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData)
        {
            AnalysisType analysisType = configData.analysisType;
            ChartType chartType = configData.chartType;
            // Budgets apply only to diff analyses, and only to chart-type tags 0 and 1. Every
            // other combination gets a constant empty sequence, so ChartConfig adds no budget
            // dataset.
            if (analysisType.IsDiff)
                switch (chartType.Tag)
                {
                    case 0:
                    case 1:
                        // Reads the Budgets under "AnalysisBudgetKey" from the shared config.
                        // LabelDataMapper turns them into one value per label, keeping the loading
                        // phase. LoadingStateToValues then unwraps that phase into a plain
                        // sequence, which is empty while nothing is loaded.
                        return FSharp.Data.Adaptive.AValModule.map(AnalysisView.LoadingStateToValues.Instance, FSharp.Data.Adaptive.AValModule.map(new AnalysisView.LabelDataMapper(labelData), LanriNor.Client.Components.Hooks_Config.UseSharedConfig<Budgets>(hook, "AnalysisBudgetKey", null, null, null)));
                }
            return FSharp.Data.Adaptive.AValModule.constant<IEnumerable<double>>(FSharpList<double>.Empty);
        }

        /// <summary>The server path under /api/v1/Logistics/Analysis/ of each analysis type.</summary>
        internal static string AnalysisPath(AnalysisType analysisType)
        {
            // The switch is on the union tag. Tag 8, and any higher tag, falls to the default
            // minimum-stock path.
            switch (analysisType.Tag)
            {
                case 0: return "Months/WearParts/Expenses";
                case 1: return "Parts/Expenses";
                case 2: return "Accounts/WearParts/Expenses";
                case 3: return "Users/WearParts/Expenses";
                case 4: return "Bookings/Expenses";
                case 5: return "Suppliers/Expenses";
                case 6: return "Parts/SiteParts/Values";
                case 7: return "Masks/SiteParts/Values";
                default: return "Site/MinStock";
            }
        }

        /// <summary>
        /// Loads the configured analysis into labelData: Loading the first time, Reloading (the old
        /// data stays shown) when asked to reload or when data is already there; when it is in,
        /// refreshKey moves on so the chart is drawn anew.
        /// </summary>
        internal static async void LoadData(AnalysisConfig configData, AppHttpClientExtensions.AppHttpClient http, FSharp.Data.Adaptive.ChangeableValue<int> refreshKey, LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq req, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData, [OptionalArgument] FSharpOption<bool> reload)
        {
            // Reads the current state outside any transaction, to choose the state shown while the
            // request runs.
            Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>> current = labelData.Value;
            // Loaded data becomes Reloading with the same data, so the old chart stays visible
            // under a progress bar. A Reloading state stays as it is. NotStartYet and Loading both
            // become Loading, which shows only the progress bar.
            Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>> start = current switch
            {
                Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.Loaded loaded => Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.NewReloading(loaded.Item),
                Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.Reloading reloading => reloading,
                _ => Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.Loading,
            };
            // This is set before the await, so the progress indicator appears before the request
            // is sent.
            AnalysisView.SetLabelData(labelData, start);
            // The path is chosen from the analysis type. req is built once in DIRenderFn, so every
            // timed reload sends the same dates, top and site.
            FSharpResult<LanriNor.Share.LogisticsAnalysis.LabelData<double>, AppHttpClientExtensions.HttpError> result = await AnalysisView.LoadAnalysis(http, req, AnalysisView.AnalysisPath(configData.analysisType));
            // Stores the outcome. Success gives Loaded, and a failure gives NotStartYet.
            new AnalysisView.LoadResultHandler(labelData).Invoke(result);
            // Raises refreshKey by one in its own transaction, after the data is stored. For
            // example, a key of 3 becomes 4 after the fourth completed load. Anything keyed on it
            // sees the new data already in place.
            FSharp.Data.Adaptive.TransactionModule.transact<Unit>(new AnalysisView.RefreshKeySetter(refreshKey, refreshKey.Value + 1));
        }

        /// <summary>The request of the configured analysis: its dates, top, price or amount and site.</summary>
        internal static LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq MakeRequest(AnalysisConfig configData)
        {
            // Each optional config value becomes a nullable field that is null when the config
            // leaves it unset. priceOrAmount is passed as is. The four nulls leave those request
            // fields unset.
            return new LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq(
                configData.fromDate == null ? (DateTime?)null : configData.fromDate.Value,
                configData.toDate == null ? (DateTime?)null : configData.toDate.Value,
                configData.top == null ? (int?)null : configData.top.Value,
                configData.priceOrAmount,
                null, null, null, null,
                configData.siteNr == null ? (short?)null : (short)configData.siteNr.Value);
        }

        /// <summary>
        /// The chart.js configuration of the data: the analysis values, one colour per label, and
        /// (for the budgeted months) the budgets as a second data set.
        /// </summary>
        internal static string ChartConfig(AnalysisConfig configData, LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData, IEnumerable<double> budgets)
        {
            // The labels are materialised once because they are used twice, as the chart labels
            // and as the source for one colour each.
            string[] labels = SeqModule.ToArray(labelData.Labels);
            var datasets = new List<object>
            {
                new Dictionary<string, object>
                {
                    // The dataset label is the union case name of the analysis type, not a
                    // translated text.
                    ["label"] = configData.analysisType.ToString(),
                    ["data"] = SeqModule.ToArray(labelData.Data),
                    ["backgroundColor"] = SeqModule.ToArray(SeqModule.Map(AnalysisView.ColorProvider.Instance, labels)),
                },
            };
            // The budget sequence is materialised once to check its length. An empty sequence
            // (non-diff analyses, or budgets not loaded) adds no second dataset.
            double[] budgetValues = SeqModule.ToArray(budgets);
            if (budgetValues.Length > 0)
                datasets.Add(new Dictionary<string, object> { ["label"] = "Budgets", ["data"] = budgetValues, ["type"] = "line" });
            // The chart type is pie or line when the config says so. Every other chart type,
            // including the ones that carry budgets, is drawn as bar, with the budgets as a line
            // dataset laid over it.
            var config = new Dictionary<string, object>
            {
                ["type"] = configData.chartType.IsPie ? "pie" : (configData.chartType.IsLine ? "line" : "bar"),
                ["data"] = new Dictionary<string, object> { ["labels"] = labels, ["datasets"] = datasets },
                ["options"] = new Dictionary<string, object> { ["responsive"] = true, ["maintainAspectRatio"] = false },
            };
            // Serialises the nested dictionaries and arrays to a JSON string with the default
            // System.Text.Json options, so keys keep exactly the spelling given here. New random
            // colours are drawn on every call.
            return System.Text.Json.JsonSerializer.Serialize(config);
        }

        /// <summary>The data as a two-column table: label and value.</summary>
        internal static int RenderTable(LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData, IComponent comp, RenderTreeBuilder builder, int index)
        {
            // This uses three sequence numbers from index: the component, Dense and ChildContent.
            // That is why index + 3 is returned.
            builder.OpenComponent<MudBlazor.MudSimpleTable>(index);
            builder.AddAttribute(index + 1, "Dense", true);
            // The child fragment gets its own builder frame, so its sequence numbers restart at 0.
            builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(tb =>
            {
                // The fixed sequence numbers 0 to 5 repeat on every row of the loop, so Blazor
                // diffs the rows by position.
                tb.OpenElement(0, "tbody");
                // Pairs each label with its value. Zip stops at the shorter sequence, so extra
                // labels or values are not shown.
                foreach (Tuple<string, double> row in SeqModule.Zip(labelData.Labels, labelData.Data))
                {
                    tb.OpenElement(1, "tr");
                    tb.OpenElement(2, "td");
                    tb.AddContent(3, row.Item1);
                    tb.CloseElement();
                    tb.OpenElement(4, "td");
                    // Uses two decimals and group separators in the current culture. For example,
                    // 1234.5 becomes "1,234.50" under an English culture.
                    tb.AddContent(5, row.Item2.ToString("N2"));
                    tb.CloseElement();
                    tb.CloseElement();
                }
                tb.CloseElement();
            }));
            builder.CloseComponent();
            return index + 3;
        }

        /// <summary>
        /// Wraps the chart-or-table body for one loaded data set. NodeHookMapper builds a new one
        /// for each loading state it maps.
        /// </summary>
        internal static Fun.Blazor.NodeRenderFragment BuildRenderFragment(AnalysisConfig configData, Fun.Blazor.IComponentHook hook, LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData)
        {
            return new Fun.Blazor.NodeRenderFragment(new AnalysisView.AnalysisBody(configData, hook, labelData).Invoke);
        }

        /// <summary>
        /// This is the public entry point. The returned fragment mounts one DIComponent carrying
        /// this config, and that component resolves the hook, share store and HTTP client for
        /// DIRenderFn.
        /// </summary>
        public static Fun.Blazor.NodeRenderFragment analysisView(AnalysisConfig configData)
        {
            return new Fun.Blazor.NodeRenderFragment(new AnalysisView.DIComponentRender(configData).Invoke);
        }

        [Serializable]
        internal sealed class RgbFormatThree : FSharpFunc<int, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> Inner;

            [DebuggerNonUserCode]
            internal RgbFormatThree(FSharpFunc<int, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(int arg30)
            {
                return this.Inner.Invoke(arg30);
            }
        }

        /// <summary>
        /// This is the middle step: it takes the green channel and returns the last step, bound to
        /// the red and green values already applied.
        /// </summary>
        [Serializable]
        internal sealed class RgbFormatTwo : FSharpFunc<int, FSharpFunc<int, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, string>> Inner;

            [DebuggerNonUserCode]
            internal RgbFormatTwo(FSharpFunc<int, FSharpFunc<int, string>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<int, string> Invoke(int arg20)
            {
                FSharpFunc<int, string> next = Inner.Invoke(arg20);
                return new AnalysisView.RgbFormatThree(next);
            }
        }

        /// <summary>
        /// This is the first step: it applies the red channel to the printf formatter and returns
        /// the next step. RgbFormatOne, Two and Three together let InvokeFast feed three ints
        /// through the formatter.
        /// </summary>
        [Serializable]
        internal sealed class RgbFormatOne : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> Inner;

            [DebuggerNonUserCode]
            internal RgbFormatOne(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(int arg10)
            {
                FSharpFunc<int, FSharpFunc<int, string>> next = Inner.Invoke(arg10);
                return new AnalysisView.RgbFormatTwo(next);
            }
        }

        /// <summary>
        /// This attribute fragment sets the Blazor key of the element or component that is
        /// currently open.
        /// </summary>
        [Serializable]
        internal sealed class KeySetter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;

            public KeySetter(string key)
            {
                this.Key = key;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // SetKey uses no sequence number, so the index comes back unchanged for the next
                // attribute.
                builder.SetKey(this.Key);
                return index;
            }
        }

        /// <summary>
        /// This transaction body stores a precomputed refresh key. x is computed before transact
        /// runs, so the new value does not depend on anything read inside the transaction.
        /// </summary>
        [Serializable]
        internal sealed class RefreshKeySetter : FSharpFunc<Unit, Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<int> refreshKey;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int x;

            [DebuggerNonUserCode]
            internal RefreshKeySetter(FSharp.Data.Adaptive.ChangeableValue<int> refreshKey, int x)
            {
                this.refreshKey = refreshKey;
                this.x = x;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                refreshKey.Value = x;
                return null;
            }
        }

        /// <summary>
        /// This transaction body replaces the loading state with fn. Despite its name, fn is a
        /// state value, not a function.
        /// </summary>
        [Serializable]
        internal sealed class LabelDataSetter : FSharpFunc<Unit, Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>> fn;

            [DebuggerNonUserCode]
            internal LabelDataSetter(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData, Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>> fn)
            {
                this.labelData = labelData;
                this.fn = fn;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                labelData.Value = fn;
                return null;
            }
        }

        /// <summary>
        /// This is the continuation after the HTTP call. It turns the result into a loading state
        /// and stores it in a transaction through SetLabelData.
        /// </summary>
        [Serializable]
        internal sealed class LoadResultHandler : FSharpFunc<FSharpResult<LanriNor.Share.LogisticsAnalysis.LabelData<double>, AppHttpClientExtensions.HttpError>, Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData;

            [DebuggerNonUserCode]
            internal LoadResultHandler(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData)
            {
                this.labelData = labelData;
            }

            public override Unit Invoke(FSharpResult<LanriNor.Share.LogisticsAnalysis.LabelData<double>, AppHttpClientExtensions.HttpError> x)
            {
                AnalysisView.SetLabelData(this.labelData, AnalysisView.ToLoadingState(x));
                return null;
            }
        }

        /// <summary>
        /// This is one shared, stateless instance. Loaded and Reloading both expose their values,
        /// so the budget line stays visible during a reload. Loading and NotStartYet give an empty
        /// list, which makes ChartConfig leave the budget dataset out.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStateToValues : FSharpFunc<Fun.Result.LoadingState<IEnumerable<double>>, IEnumerable<double>>
        {
            [DebuggerNonUserCode]
            internal LoadingStateToValues()
            {
            }

            public override IEnumerable<double> Invoke(Fun.Result.LoadingState<IEnumerable<double>> x)
            {
                switch (x)
                {
                    case Fun.Result.LoadingState<IEnumerable<double>>.Loaded loaded:
                        return loaded.Item;
                    case Fun.Result.LoadingState<IEnumerable<double>>.Reloading reloading:
                        return reloading.Item;
                    default:
                        return FSharpList<double>.Empty;
                }
            }

            internal static readonly AnalysisView.LoadingStateToValues Instance = new AnalysisView.LoadingStateToValues();
        }

        /// <summary>
        /// Looks up the budget for one label in the flattened budgets of a loaded state. A label
        /// with no entry gets 0. For example, labels ["Jan", "Feb"] with map {Jan: 100} give [100,
        /// 0].
        /// </summary>
        [Serializable]
        internal sealed class LoadedLabelLookup : FSharpFunc<string, double>
        {
            public FSharpMap<string, double> maps;

            [DebuggerNonUserCode]
            internal LoadedLabelLookup(FSharpMap<string, double> maps)
            {
                this.maps = maps;
            }

            public override double Invoke(string label)
            {
                FSharpOption<double> value = MapModule.TryFind(label, maps);
                if (value != null)
                {
                    return value.Value;
                }
                return 0;
            }
        }

        /// <summary>
        /// Does the same lookup for budgets that are reloading, with 0 for labels missing from the
        /// map.
        /// </summary>
        [Serializable]
        internal sealed class ReloadingLabelLookup : FSharpFunc<string, double>
        {
            public FSharpMap<string, double> maps;

            [DebuggerNonUserCode]
            internal ReloadingLabelLookup(FSharpMap<string, double> maps)
            {
                this.maps = maps;
            }

            public override double Invoke(string label)
            {
                FSharpOption<double> value = MapModule.TryFind(label, maps);
                if (value != null)
                {
                    return value.Value;
                }
                return 0;
            }
        }

        /// <summary>
        /// Maps the shared budgets' loading state to a loading state of per-label budget values,
        /// keeping the phase. The captured labelData fixes the label order, so the values line up
        /// with the chart's labels.
        /// </summary>
        [Serializable]
        internal sealed class LabelDataMapper : FSharpFunc<Fun.Result.LoadingState<Budgets>, Fun.Result.LoadingState<IEnumerable<double>>>
        {
            public LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData;

            [DebuggerNonUserCode]
            internal LabelDataMapper(LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData)
            {
                this.labelData = labelData;
            }

            public override Fun.Result.LoadingState<IEnumerable<double>> Invoke(Fun.Result.LoadingState<Budgets> state)
            {
                switch (state)
                {
                    case Fun.Result.LoadingState<Budgets>.Loaded loaded:
                        // FlatMap turns the Budgets into a map from string to double, and each
                        // label is then looked up in that map. SeqModule.Map is lazy, so the
                        // lookup runs when the sequence is enumerated.
                        FSharpMap<string, double> loadedMaps = loaded.Item.FlatMap();
                        return Fun.Result.LoadingState<IEnumerable<double>>.NewLoaded(SeqModule.Map(new AnalysisView.LoadedLabelLookup(loadedMaps), this.labelData.Labels));
                    case Fun.Result.LoadingState<Budgets>.Reloading reloading:
                        FSharpMap<string, double> reloadingMaps = reloading.Item.FlatMap();
                        return Fun.Result.LoadingState<IEnumerable<double>>.NewReloading(SeqModule.Map(new AnalysisView.ReloadingLabelLookup(reloadingMaps), this.labelData.Labels));
                    default:
                        // The remaining cases carry no budgets. Loading stays Loading, and every
                        // other state becomes NotStartYet.
                        if (state.IsLoading)
                            return Fun.Result.LoadingState<IEnumerable<double>>.Loading;
                        return Fun.Result.LoadingState<IEnumerable<double>>.NotStartYet;
                }
            }
        }

        /// <summary>
        /// Adds a handler to timer.Elapsed. CreateEvent uses it to connect an F# event to the
        /// timer.
        /// </summary>
        [Serializable]
        internal sealed class TimerAddHandler : FSharpFunc<System.Timers.ElapsedEventHandler, Unit>
        {
            public System.Timers.Timer timer;

            [DebuggerNonUserCode]
            internal TimerAddHandler(System.Timers.Timer timer)
            {
                this.timer = timer;
            }

            public override Unit Invoke(System.Timers.ElapsedEventHandler eventDelegate)
            {
                this.timer.Elapsed += eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Removes a handler from timer.Elapsed. It is the counterpart CreateEvent uses when a
        /// subscription ends.
        /// </summary>
        [Serializable]
        internal sealed class TimerRemoveHandler : FSharpFunc<System.Timers.ElapsedEventHandler, Unit>
        {
            public System.Timers.Timer timer;

            [DebuggerNonUserCode]
            internal TimerRemoveHandler(System.Timers.Timer timer)
            {
                this.timer = timer;
            }

            public override Unit Invoke(System.Timers.ElapsedEventHandler eventDelegate)
            {
                this.timer.Elapsed -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Adapts a curried (sender, args) callback to the two-argument ElapsedEventHandler
        /// signature.
        /// </summary>
        [Serializable]
        internal sealed class ElapsedCallbackAdapter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>> callback;

            public ElapsedCallbackAdapter(FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object delegateArg0, System.Timers.ElapsedEventArgs delegateArg1)
            {
                FSharpFunc<object, System.Timers.ElapsedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
            }
        }

        /// <summary>
        /// Builds an ElapsedEventHandler from a curried callback. CreateEvent uses this single
        /// shared instance whenever a handler is attached.
        /// </summary>
        [Serializable]
        internal sealed class ElapsedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>>, System.Timers.ElapsedEventHandler>
        {
            [DebuggerNonUserCode]
            internal ElapsedHandlerFactory()
            {
            }

            public override System.Timers.ElapsedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>> callback)
            {
                return new System.Timers.ElapsedEventHandler(new AnalysisView.ElapsedCallbackAdapter(callback).Invoke);
            }

            internal static readonly AnalysisView.ElapsedHandlerFactory Instance = new AnalysisView.ElapsedHandlerFactory();
        }

        /// <summary>
        /// The timer tick handler: each tick starts another LoadData with the same config, request
        /// and cells. Ticks do not wait for an earlier load to finish.
        /// </summary>
        [Serializable]
        internal sealed class RefreshTimerHandler : FSharpFunc<System.Timers.ElapsedEventArgs, Unit>
        {
            public AnalysisConfig configData;
            public AppHttpClientExtensions.AppHttpClient http;
            public FSharp.Data.Adaptive.ChangeableValue<int> refreshKey;
            public LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq req;
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData;

            [DebuggerNonUserCode]
            internal RefreshTimerHandler(AnalysisConfig configData, AppHttpClientExtensions.AppHttpClient http, FSharp.Data.Adaptive.ChangeableValue<int> refreshKey, LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq req, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData)
            {
                this.configData = configData;
                this.http = http;
                this.refreshKey = refreshKey;
                this.req = req;
                this.labelData = labelData;
            }

            /// <summary>
            /// System.Timers.Timer raises Elapsed on a thread-pool thread when no
            /// SynchronizingObject is set, so this call starts there.
            /// </summary>
            public override Unit Invoke(System.Timers.ElapsedEventArgs x)
            {
                AnalysisView.LoadData(this.configData, this.http, this.refreshKey, this.req, this.labelData, null);
                return null;
            }
        }

        /// <summary>
        /// Runs once, after the component's first render: it starts the first load and, for a
        /// positive refresh period, starts the timed reloads.
        /// </summary>
        [Serializable]
        internal sealed class RefreshScheduler : FSharpFunc<Unit, Unit>
        {
            public AnalysisConfig configData;
            public Fun.Blazor.IComponentHook hook;
            public AppHttpClientExtensions.AppHttpClient http;
            public FSharp.Data.Adaptive.ChangeableValue<int> refreshKey;
            public LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq req;
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData;

            [DebuggerNonUserCode]
            internal RefreshScheduler(AnalysisConfig configData, Fun.Blazor.IComponentHook hook, AppHttpClientExtensions.AppHttpClient http, FSharp.Data.Adaptive.ChangeableValue<int> refreshKey, LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq req, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>> labelData)
            {
                this.configData = configData;
                this.hook = hook;
                this.http = http;
                this.refreshKey = refreshKey;
                this.req = req;
                this.labelData = labelData;
            }

            public override Unit Invoke(Unit unitVar)
            {
                // The first load always happens, whatever the refresh period.
                AnalysisView.LoadData(this.configData, this.http, this.refreshKey, this.req, this.labelData, null);
                // A period of zero or less means no timer, so the data loads once only.
                if (this.configData.refreshPeriodSec > 0)
                {
                    // The period is in seconds and the timer takes milliseconds. For example, 30
                    // becomes 30000 ms. AutoReset keeps its default of true, so the timer fires
                    // every period.
                    var timer = new System.Timers.Timer(this.configData.refreshPeriodSec * 1000d);
                    // Wraps timer.Elapsed as an F# event and subscribes RefreshTimerHandler to it.
                    // The subscription is made before Start, so no tick is missed.
                    CommonExtensions.AddToObservable(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Timers.ElapsedEventHandler, System.Timers.ElapsedEventArgs>(new AnalysisView.TimerAddHandler(timer), new AnalysisView.TimerRemoveHandler(timer), AnalysisView.ElapsedHandlerFactory.Instance), new AnalysisView.RefreshTimerHandler(this.configData, this.http, this.refreshKey, this.req, this.labelData));
                    timer.Start();
                    // Hands the timer to the hook for disposal, which stops the reloads once the
                    // hook's disposables are disposed.
                    this.hook.AddDisposes(FSharpList<System.IDisposable>.Cons(timer, FSharpList<System.IDisposable>.Empty));
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Ignores the label and returns a fresh random colour. The same label can therefore get a
        /// different colour on each render.
        /// </summary>
        [Serializable]
        internal sealed class ColorProvider : FSharpFunc<string, string>
        {
            [DebuggerNonUserCode]
            internal ColorProvider()
            {
            }

            public override string Invoke(string _arg1)
            {
                return AnalysisView.generateRandomColor();
            }

            internal static readonly AnalysisView.ColorProvider Instance = new AnalysisView.ColorProvider();
        }

        [Serializable]
        internal sealed partial class ChartValuesBinder : FSharpFunc<IEnumerable<double>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// This config decides between table and chart. It is captured together with the data
            /// being shown.
            /// </summary>
            public AnalysisConfig configData;
            public LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData;

            [DebuggerNonUserCode]
            internal ChartValuesBinder(AnalysisConfig configData, LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData)
            {
                this.configData = configData;
                this.labelData = labelData;
            }

            /// <summary>The data as a table, or as a chart with the budget values beside it.</summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(IEnumerable<double> values)
            {
                // Copies the field to a local so the lambda below captures the data and not this
                // binder.
                LanriNor.Share.LogisticsAnalysis.LabelData<double> data = this.labelData;
                // A table ignores the budget values. Only the chart path uses them.
                if (this.configData.chartType.IsTable)
                    return FSharp.Data.Adaptive.AValModule.constant(new Fun.Blazor.NodeRenderFragment((comp, builder, index) => AnalysisView.RenderTable(data, comp, builder, index)));
                // Builds the chart.js JSON from the data and the current budget values and hands
                // it to ChartJs.Create. This value is recomputed whenever the bound budgets
                // change.
                return FSharp.Data.Adaptive.AValModule.constant(LanriNor.Client.Share.ChartJs.Create(AnalysisView.ChartConfig(this.configData, data, values)));
            }
        }

        /// <summary>
        /// The render body for one loaded data set: a flexible, scrollable container holding the
        /// table or the chart.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisBody
        {
            public AnalysisConfig configData;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.IComponentHook hook;
            public LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData;

            public AnalysisBody(AnalysisConfig configData, Fun.Blazor.IComponentHook hook, LanriNor.Share.LogisticsAnalysis.LabelData<double> labelData)
            {
                this.configData = configData;
                this.hook = hook;
                this.labelData = labelData;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // This opens a div at index. The style attribute takes index + 1 and the adaptive
                // content starts at index + 2.
                builder.OpenElement(index, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int styleIndex = index + 1;
                // The StringBuilder comes from a shared pool. The finally block returns it even if
                // AddAttribute throws. It must not be used after Return.
                System.Text.StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The resulting style is "flex: 1; height: 100%; width: 100%; position:
                    // relative; overflow-x: hidden; overflow-y: auto; ", which fills the parent
                    // and scrolls vertically.
                    builder.AddAttribute(styleIndex, "style", style.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }
                // Binds the budget values from BuildValues to ChartValuesBinder. adapt renders the
                // resulting fragment and re-renders it when the budgets change. The returned index
                // is where the div's next sibling starts.
                var nextIndex = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind(new AnalysisView.ChartValuesBinder(this.configData, this.labelData), AnalysisView.BuildValues(this.configData, this.hook, this.labelData))).Invoke(comp, builder, styleIndex + 1);
                builder.CloseElement();
                return nextIndex;
            }
        }

        /// <summary>
        /// An attribute fragment that sets the MudText title style (subtitle2, default colour,
        /// centred). It uses three sequence numbers.
        /// </summary>
        [Serializable]
        internal static class TypographyAttributes
        {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Typo", MudBlazor.Typo.subtitle2);
                builder.AddAttribute(index + 1, "Color", MudBlazor.Color.Default);
                builder.AddAttribute(index + 2, "Align", MudBlazor.Align.Center);
                return index + 3;
            }
        }

        /// <summary>
        /// A content fragment that writes the already-translated title text as a single text node.
        /// </summary>
        [Serializable]
        internal sealed class TitleContent
        {
            public string analysisTitle;

            public TitleContent(string analysisTitle)
            {
                this.analysisTitle = analysisTitle;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.analysisTitle);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders a NodeRenderFragment as a Blazor RenderFragment. The component is captured
        /// because RenderFragment gives only a builder.
        /// </summary>
        [Serializable]
        internal sealed class ChildContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.AspNetCore.Components.IComponent comp;

            public ChildContentRenderer(Fun.Blazor.NodeRenderFragment childContent, Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // The child fragment starts at sequence 0 inside the component's own frame. Its
                // returned index is not needed here.
                this.childContent.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudText component, applies the attribute fragment, and puts the content fragment
        /// in as its ChildContent.
        /// </summary>
        [Serializable]
        internal sealed class MudTextComponent
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment childContent;

            public MudTextComponent(Fun.Blazor.AttrRenderFragment attributes, Fun.Blazor.NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudText>(index);
                // The attributes take the numbers after index. ChildContent uses the first free
                // number they return.
                int nextIndex = this.attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(nextIndex, "ChildContent", (System.MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment(new AnalysisView.ChildContentRenderer(this.childContent, comp).Invoke));
                builder.CloseComponent();
                return nextIndex + 1;
            }
        }

        /// <summary>
        /// Renders nothing and returns the index as given. It is used before any load has started
        /// and after a failed load.
        /// </summary>
        [Serializable]
        internal static class EmptyRenderer
        {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        [Serializable]
        internal sealed partial class NodeHookMapper : FSharpFunc<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// The config gives the title key and the layout. The hook gives access to the share
            /// store and to the budgets that BuildRenderFragment reads.
            /// </summary>
            public AnalysisConfig configData;
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal NodeHookMapper(AnalysisConfig configData, Fun.Blazor.IComponentHook hook)
            {
                this.configData = configData;
                this.hook = hook;
            }

            /// <summary>
            /// The analysis' title over its chart once data is there (a progress bar over it while
            /// it reloads), a progress bar alone while it first loads, nothing before.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>> state)
            {
                // Takes the current value of the share store's I18n, so the title uses the
                // language in effect when this state is mapped.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).Value;
                // The translation key is "Widgets.Analysis." followed by the analysis type's case
                // name. The title is built before the switch but is used only in the states that
                // show data.
                Fun.Blazor.NodeRenderFragment title = new Fun.Blazor.NodeRenderFragment(new AnalysisView.MudTextComponent(new Fun.Blazor.AttrRenderFragment(AnalysisView.TypographyAttributes.Invoke), new Fun.Blazor.NodeRenderFragment(new AnalysisView.TitleContent(i18n.tran("Widgets.Analysis." + this.configData.analysisType.ToString(), System.Array.Empty<object>())).Invoke)).Invoke);
                switch (state)
                {
                    case Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.Loaded loaded:
                        // Shows the title followed by the chart or table of the loaded data.
                        return FSharp.Data.Adaptive.AValModule.constant(new Fun.Blazor.NodeRenderFragment(new AnalysisView.NodesHolder(new[] { title, AnalysisView.BuildRenderFragment(this.configData, this.hook, loaded.Item) }).Invoke));
                    case Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.Reloading reloading:
                        // The progress bar goes above the title, and the earlier data stays
                        // visible while new data loads.
                        return FSharp.Data.Adaptive.AValModule.constant(new Fun.Blazor.NodeRenderFragment(new AnalysisView.NodesHolder(new[] { LanriNor.Client.Logistics.LoadingFragments.Progress, title, AnalysisView.BuildRenderFragment(this.configData, this.hook, reloading.Item) }).Invoke));
                    default:
                        // Loading shows only the progress bar. NotStartYet, including the state
                        // after a failed load, renders nothing.
                        return FSharp.Data.Adaptive.AValModule.constant(state.IsLoading ? LanriNor.Client.Logistics.LoadingFragments.Progress : new Fun.Blazor.NodeRenderFragment(AnalysisView.EmptyRenderer.Invoke));
                }
            }
        }

        /// <summary>
        /// Renders a list of fragments one after another. LoadingFragments.Sequence passes each
        /// one's returned index to the next.
        /// </summary>
        [Serializable]
        internal sealed class NodesHolder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<Fun.Blazor.NodeRenderFragment> nodes;

            public NodesHolder(IEnumerable<Fun.Blazor.NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        [Serializable]
        internal sealed partial class DIRenderFn : FSharpFunc<System.Tuple<Fun.Blazor.IComponentHook, Fun.Blazor.IShareStore, AppHttpClientExtensions.AppHttpClient>, System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// The widget configuration. It is captured when analysisView is called and shared by
            /// the request, the paths and the layout.
            /// </summary>
            public AnalysisConfig configData;

            [DebuggerNonUserCode]
            internal DIRenderFn(AnalysisConfig configData)
            {
                this.configData = configData;
            }

            /// <summary>
            /// Holds this widget's data and refresh key; after the first render the data is loaded
            /// (and again every refresh period when one is set).
            /// </summary>
            public override System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment> Invoke(System.Tuple<Fun.Blazor.IComponentHook, Fun.Blazor.IShareStore, AppHttpClientExtensions.AppHttpClient> x)
            {
                // The tuple holds the injected hook, share store and HTTP client, in that order.
                Fun.Blazor.IComponentHook hook = x.Item1;
                AppHttpClientExtensions.AppHttpClient http = x.Item3;
                // labelData and refreshKey are created on every call. A new render function
                // invocation therefore starts from NotStartYet and key 0.
                var labelData = new FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>>(Fun.Result.LoadingState<LanriNor.Share.LogisticsAnalysis.LabelData<double>>.NotStartYet);
                var refreshKey = new FSharp.Data.Adaptive.ChangeableValue<int>(0);
                // The request is built once from the config, and every later load, including timed
                // ones, reuses it.
                LanriNor.Share.LogisticsAnalysis.LogisticsAnalysisReq req = AnalysisView.MakeRequest(this.configData);
                // Nothing is fetched during the first render. The load starts from
                // OnFirstAfterRender, so the initial output is empty until the Loading state
                // arrives.
                CommonExtensions.AddToObservable(hook.OnFirstAfterRender, new AnalysisView.RefreshScheduler(this.configData, hook, http, refreshKey, req, labelData));
                // The loading state is mapped to title, progress bar and chart through
                // NodeHookMapper, and adapt keeps it up to date. That content is passed to
                // MinStockTableOrChart together with the share store and refreshKey.
                return System.Threading.Tasks.Task.FromResult(AnalysisView.MinStockTableOrChart(this.configData, hook, x.Item2, refreshKey, Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind(new AnalysisView.NodeHookMapper(this.configData, hook), labelData))));
            }
        }

        /// <summary>
        /// Renders the DIComponent that resolves the hook, share store and HTTP client and then
        /// calls DIRenderFn.
        /// </summary>
        [Serializable]
        internal sealed class DIComponentRender
        {
            public AnalysisConfig configData;

            public DIComponentRender(AnalysisConfig configData)
            {
                this.configData = configData;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<Fun.Blazor.DIComponent<System.Tuple<Fun.Blazor.IComponentHook, Fun.Blazor.IShareStore, AppHttpClientExtensions.AppHttpClient>>>(index);
                // The key is "DIComponent-" plus a new GUID each time this fragment renders. A
                // changed key makes Blazor treat the component as a new instance rather than
                // updating the existing one.
                int attrIndex = new Fun.Blazor.AttrRenderFragment(new AnalysisView.KeySetter("DIComponent-" + System.Guid.NewGuid().ToString()).Invoke).Invoke(comp, builder, 1 + index);
                // RenderFn receives the function object that holds this config.
                builder.AddAttribute(attrIndex, "RenderFn", (object)new AnalysisView.DIRenderFn(configData));
                // IsStatic is false, which is passed to the DIComponent. The last two attributes
                // use attrIndex and attrIndex + 1, so the next free number is attrIndex + 2.
                builder.AddAttribute(1 + attrIndex, "IsStatic", false);
                int nextIndex = 2 + attrIndex;
                builder.CloseComponent();
                return nextIndex;
            }
        }
    }
}
