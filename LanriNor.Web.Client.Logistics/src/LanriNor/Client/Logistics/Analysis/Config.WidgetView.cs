/*
 * Builds the settings form of an analysis widget and orders analysis configurations. A DI
 * component is rendered whose render function parses the widget's saved JSON settings, or builds
 * defaults tied to the selected site. It wraps those settings in an adaptive form and gives the
 * host a serializer over that form. The form body reacts to field changes through nested adaptive
 * binds: chart type, then the Top field, then the price-or-amount flag. Each level rebuilds the
 * levels below it when its input changes. A separate routine orders two configurations field by
 * field, and two mappers turn one year's monthly values into labelled chart points.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace LanriNor.Client.Logistics.Analysis
{
    public static partial class Config
    {
        internal sealed partial class AnalysisChartFormFactory : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Binds on the PriceOrAmount field as a value-and-setter pair. The chart factory also
            /// receives the Top binding from the outer level, so a change to either field produces
            /// a new chart fragment.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int?, FSharpFunc<int?, Unit>> bindingTop)
            {
                return AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(
                    new AnalysisChartFactory(i18n, analysisType, chartType, bindingTop),
                    configForm.UseField<bool>(x => x.PriceOrAmount));
            }
        }

        internal sealed class ChartTypeRenderFunc : FSharpFunc<ChartType, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public AdaptiveForm<AnalysisConfig, string> configForm;
            public AnalysisType analysisType;

            internal ChartTypeRenderFunc(Fun.Blazor.I18n.I18n i18n, AdaptiveForm<AnalysisConfig, string> configForm, AnalysisType analysisType)
            {
                this.i18n = i18n;
                this.configForm = configForm;
                this.analysisType = analysisType;
            }

            /// <summary>
            /// Runs again whenever the chart type field changes, and the analysis type and chart
            /// type are passed down unchanged.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(ChartType chartType)
            {
                // Top is stored as an F# option; toNullableBinding adapts its value-and-setter
                // binding to a nullable-int one, so the level below works with int? rather than
                // FSharpOption<int>.
                return AValModule.bind<Tuple<int?, FSharpFunc<int?, Unit>>, NodeRenderFragment>(
                    new AnalysisChartFormFactory(i18n, configForm, analysisType, chartType),
                    Hooks.toNullableBinding<int>(configForm.UseField<FSharpOption<int>>(x => x.Top)));
            }
        }

        internal sealed class AnalysisTypeRenderFunc : FSharpFunc<AnalysisType, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public AdaptiveForm<AnalysisConfig, string> configForm;

            internal AnalysisTypeRenderFunc(Fun.Blazor.I18n.I18n i18n, AdaptiveForm<AnalysisConfig, string> configForm)
            {
                this.i18n = i18n;
                this.configForm = configForm;
            }

            /// <summary>
            /// Binds on the chart type, so changing it discards the Top and PriceOrAmount levels
            /// built for the previous chart type.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(AnalysisType analysisType)
            {
                // UseFieldValue yields only the current value without a setter, because this level
                // reads the chart type to choose what to render and never writes it.
                return AValModule.bind<ChartType, NodeRenderFragment>(
                    new ChartTypeRenderFunc(i18n, configForm, analysisType),
                    configForm.UseFieldValue<ChartType>(x => x.ChartType));
            }
        }

        internal static class PassThroughRenderer2
        {
            /// <summary>
            /// Returns the sequence number it was given, so it writes nothing to the builder and
            /// the caller's numbering carries on unchanged.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class AnalysisTypeDefaultFunc : FSharpFunc<AnalysisType, IAdaptiveValue<NodeRenderFragment>>
        {
            internal AnalysisTypeDefaultFunc()
            {
            }

            /// <summary>An analysis type with no settings of its own adds nothing to the form.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(AnalysisType analysisType) =>
                AValModule.constant(new NodeRenderFragment(PassThroughRenderer2.Invoke));

            /// <summary>
            /// The class holds no state, so one shared instance can serve every call.
            /// </summary>
            internal static readonly AnalysisTypeDefaultFunc DefaultInstance = new AnalysisTypeDefaultFunc();
        }

        internal sealed partial class ConfigFormContext
        {
            public IShareStore store;
            public Fun.Blazor.I18n.I18n i18n;
            public AdaptiveForm<AnalysisConfig, string> configForm;

            public ConfigFormContext(IShareStore store, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<AnalysisConfig, string> configForm)
            {
                this.store = store;
                this.i18n = i18n;
                this.configForm = configForm;
            }
        }

        internal sealed class ConfigViewInitializer : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public WidgetConfigViewProp props;

            internal ConfigViewInitializer(WidgetConfigViewProp props)
            {
                this.props = props;
            }

            /// <summary>
            /// Runs when the DI component supplies its hook and the shared store, and returns the
            /// form's render fragment immediately.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;

                FSharpResult<AnalysisConfig, string> parsed = AppHttpClientExtensions.fromJson<AnalysisConfig>(props.Config);
                // A failed parse becomes None and its error text is dropped, so unreadable or
                // empty saved settings fall back to defaults without notice.
                FSharpOption<AnalysisConfig> savedConfig = parsed.IsOk ? FSharpOption<AnalysisConfig>.Some(parsed.ResultValue) : null;

                AnalysisConfig config;
                if (savedConfig != null)
                {
                    config = savedConfig.Value;
                }
                else
                {
                    // Copies every default field except siteNr, which takes the Nr of the selected
                    // site, or stays None when no site is selected. A successfully parsed config
                    // keeps its own siteNr.
                    AnalysisConfig defaults = AnalysisConfig.DefaultValue;
                    FSharpOption<SiteBrief> selectedSite = Stores.GetSelectedSite(store).Value;
                    FSharpOption<int> siteNr = selectedSite != null ? FSharpOption<int>.Some(selectedSite.Value.Nr) : null;
                    config = new AnalysisConfig(
                        defaults.refreshPeriodSec,
                        defaults.analysisType,
                        defaults.chartType,
                        defaults.fromDate,
                        defaults.toDate,
                        defaults.priceOrAmount,
                        defaults.top,
                        siteNr);
                }

                // The form is created through the component hook with config as its starting
                // value, so its state belongs to this component instance.
                AdaptiveForm<AnalysisConfig, string> configForm = AdaptiveFormExtensions.UseAdaptiveForm<AnalysisConfig, string>(hook, config);

                // Overwrites props.GetConfig each time the initializer runs, letting the widget
                // host read the form's current state back as settings. It must follow form
                // creation because the serializer wraps this form.
                props.GetConfig = new AnalysisConfigSerializer(configForm);

                return Task.FromResult(new NodeRenderFragment(new ConfigFormContext(store, i18n, configForm) { hook = hook }.Invoke));
            }
        }

        internal sealed class WidgetConfigViewRenderer
        {
            public WidgetConfigViewProp props;

            public WidgetConfigViewRenderer(WidgetConfigViewProp props)
            {
                this.props = props;
            }

            /// <summary>
            /// Emits one DIComponent with a key, RenderFn and IsStatic, and returns the next free
            /// sequence number. For example, with index 5 the component opens at 5; if the key
            /// fragment returns 6, RenderFn takes 6, IsStatic takes 7, and 8 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                int next = index + 1;
                // A new Guid on every call means Blazor never matches this component with one from
                // an earlier render, so it is created anew, together with its form.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keyAttr = new AttrRenderFragment(new KeyedFragment(key).Invoke);
                next = keyAttr.Invoke(comp, builder, next);
                builder.AddAttribute(next, "RenderFn", (object)new ConfigViewInitializer(props));
                next = next + 1;
                builder.AddAttribute(next, "IsStatic", false);
                next = next + 1;
                builder.CloseComponent();
                return next;
            }
        }
    }
}

namespace App.Ordering
{
    using LanriNor.Client.Logistics.Analysis;

    internal static class AnalysisConfigComparison
    {
        internal static int CompareWithDefaultComparer(AnalysisConfig self, AnalysisConfig obj, Unit unitVar)
        {
            return CompareWithComparer(LanguagePrimitives.GenericComparer, self, obj, unitVar);
        }

        /// <summary>
        /// Returns the first nonzero field comparison, and returns zero only when all eight fields
        /// compare equal.
        /// </summary>
        internal static int CompareWithComparer(IComparer comp, AnalysisConfig self, AnalysisConfig obj, Unit unitVar)
        {
            // Ordering compares refreshPeriodSec, analysisType, chartType, fromDate, toDate,
            // priceOrAmount, top, then siteNr.
            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, self.refreshPeriodSec, obj.refreshPeriodSec);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, self.analysisType, obj.analysisType);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, self.chartType, obj.chartType);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, self.fromDate, obj.fromDate);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, self.toDate, obj.toDate);
            if (result != 0)
            {
                return result;
            }

            // Booleans are compared by subtraction, so false sorts before true; for example, true
            // against false gives 1 - 0 = 1.
            result = (self.priceOrAmount ? 1 : 0) - (obj.priceOrAmount ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            // Under F# generic comparison None sorts before any Some, so a config with no Top
            // limit orders ahead of one with a limit.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, self.top, obj.top);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, self.siteNr, obj.siteNr);
        }

        internal sealed class MonthLabelMapper : FSharpFunc<Tuple<int, double>, Tuple<string, double>>
        {
            public int year;

            internal MonthLabelMapper(int year)
            {
                this.year = year;
            }

            public override Tuple<string, double> Invoke(Tuple<int, double> monthValue)
            {
                // For year 2024 and month 3 this gives 1 March 2024 and the label "03/24"; the
                // slash is replaced by the current culture's date separator. A month number
                // outside 1 to 12 makes the DateTime constructor throw
                // ArgumentOutOfRangeException.
                DateTime month = new DateTime(year, monthValue.Item1, 1);
                return new Tuple<string, double>(month.ToString("MM/yy"), monthValue.Item2);
            }
        }

        internal sealed class MonthlyLabelListMapper : FSharpFunc<Tuple<int, FSharpMap<int, double>>, FSharpList<Tuple<string, double>>>
        {
            internal MonthlyLabelListMapper()
            {
            }

            public override FSharpList<Tuple<string, double>> Invoke(Tuple<int, FSharpMap<int, double>> yearValues)
            {
                // MapModule.ToList yields pairs in ascending key order, so points come out from
                // earliest to latest month. Months missing from the map produce no point.
                return ListModule.Map<Tuple<int, double>, Tuple<string, double>>(
                    new MonthLabelMapper(yearValues.Item1),
                    MapModule.ToList<int, double>(yearValues.Item2));
            }

            internal static readonly MonthlyLabelListMapper DefaultInstance = new MonthlyLabelListMapper();
        }
    }
}
