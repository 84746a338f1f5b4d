/*
 * Builds the analysis widget's configuration UI as Fun.Blazor fragments bound to an adaptive form
 * over AnalysisConfig. Each part is an adaptive value that re-renders only when the field or hook
 * it reads changes. Selects come from SelectFragment or from component-specific writers, and each
 * returns the next free render-tree sequence number so that siblings do not collide. The site
 * select and the year autocomplete map between F# options and the values MudBlazor shows.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Logistics.Analysis
{
    public static partial class Config
    {
        /// <summary>
        /// The analysis widget's settings: refresh period, analysis type, site, the analysis' dates
        /// and chart settings, and for the budgeted analysis the monthly budgets.
        /// </summary>
        internal sealed partial class ConfigFormContext
        {
            /// <summary>The config view's hook (the sites are loaded through it).</summary>
            public IComponentHook hook;

            /// <summary>
            /// Renders the six parts of the form in a fixed order and returns the index after the
            /// last one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A single adaptive analysis type is shared by the three parts that depend on it,
                // so all of them follow the same field value.
                IAdaptiveValue<AnalysisType> analysisType = configForm.UseFieldValue<AnalysisType>(x => x.AnalysisType);
                // The parts in order are: the refresh period, the analysis type select, the site
                // select fed by the sites hook, the type-specific and analysis-specific forms,
                // and, for types with IsDiff set, the budget config. For every other type the last
                // part is a pass-through fragment.
                var nodes = new NodeRenderFragment[]
                {
                    DslAdaptive.adapt.Run(AValModule.bind(new RefreshPeriodFieldFactory(i18n), configForm.UseField<int>(x => x.RefreshPeriodSec))),
                    DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<Tuple<AnalysisType, FSharpFunc<AnalysisType, Unit>>, NodeRenderFragment>(b =>
                        SelectFragment(i18n.tran("Widgets.Analysis.Title", Array.Empty<object>()), b.Item1, b.Item2, AnalysisTypes, t => i18n.tran("Widgets.Analysis." + t, Array.Empty<object>()))),
                        configForm.UseField<AnalysisType>(x => x.AnalysisType))),
                    DslAdaptive.adapt.Run(AValModule.bind(new SitesFormRenderer(i18n, configForm), AValModule.map(new LoadingStateSitesConverter(), LanriNor.Client.Components.Hooks_AppBasic.SitesHook(hook, null)))),
                    DslAdaptive.adapt.Run(AValModule.bind(new AnalysisTypeFormFactory(i18n, configForm), analysisType)),
                    DslAdaptive.adapt.Run(AValModule.bind(new AnalysisFormFactory(i18n, configForm), analysisType)),
                    DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<AnalysisType, NodeRenderFragment>(t => t.IsDiff ? budgetConfig : new NodeRenderFragment(PassThroughRenderer.Invoke)), analysisType)),
                };
                return new NodeSequence2(nodes).Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// The order here is the order of the analysis type select. Each entry's label is looked up
        /// under "Widgets.Analysis." followed by the type's name.
        /// </summary>
        internal static readonly FSharpList<AnalysisType> AnalysisTypes = ListModule.OfArray(new[]
        {
            AnalysisType.MonthsWearPartsExpenses, AnalysisType.WearExpensesPerPart, AnalysisType.AccountsWearPartsExpenses,
            AnalysisType.UsersWearPartsExpenses, AnalysisType.BookingsExpenses, AnalysisType.SuppliersExpenses,
            AnalysisType.PartsSitePartsValues, AnalysisType.MasksSitePartsValues, AnalysisType.SitePartMinStock,
        });

        /// <summary>A MudSelect over the values, showing each by its text, bound to (value, setter).</summary>
        internal static NodeRenderFragment SelectFragment<T>(string label, T value, FSharpFunc<T, Unit> setValue, IEnumerable<T> items, Func<T, string> text) =>
            (comp, builder, index) =>
            {
                // The outer component and its four attributes use sequence numbers index to
                // index+4, which is why the method returns index+5.
                builder.OpenComponent<MudSelect<T>>(index);
                builder.AddAttribute(index + 1, "Label", label);
                builder.AddAttribute(index + 2, "Value", value);
                // The EventCallback is created with comp as its receiver, so Blazor re-renders
                // that component after the setter runs.
                builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<T>(comp, new Action<T>(v => setValue.Invoke(v))));
                builder.AddAttribute(index + 4, "ChildContent", (RenderFragment)(tb =>
                {
                    // The child content has its own builder and numbering. Each loop pass reuses
                    // sequence numbers 0 to 2, which is how Blazor expects repeated content to be
                    // numbered.
                    foreach (T item in items)
                    {
                        tb.OpenComponent<MudSelectItem<T>>(0);
                        tb.AddAttribute(1, "Value", item);
                        tb.AddAttribute(2, "ChildContent", (RenderFragment)(b => b.AddContent(0, text(item))));
                        tb.CloseComponent();
                    }
                }));
                builder.CloseComponent();
                return index + 5;
            };

        /// <summary>The chart types the analysis type offers, as a select bound to the form's chart type.</summary>
        internal sealed class ChartTypeOptionsFactory : FSharpFunc<Tuple<ChartType, FSharpFunc<ChartType, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Gives the translated label for the chart type select.
            /// </summary>
            public I18n i18n;
            /// <summary>
            /// Holds the chart types offered for the current analysis type, in the order the select
            /// lists them.
            /// </summary>
            public FSharpList<ChartType> chartTypes;

            internal ChartTypeOptionsFactory(I18n i18n, FSharpList<ChartType> chartTypes)
            {
                this.i18n = i18n;
                this.chartTypes = chartTypes;
            }

            /// <summary>
            /// The fragment is a constant with no tracking of its own. It is rebuilt only when the
            /// (value, setter) binding passed in changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<ChartType, FSharpFunc<ChartType, Unit>> binding) =>
                AValModule.constant(SelectFragment(i18n.tran("Widgets.Analysis.ChartType", Array.Empty<object>()), binding.Item1, binding.Item2, chartTypes, t => t.ToString()));
        }

        internal sealed partial class AnalysisTypeFormFactory
        {
            public I18n i18n;
            public AdaptiveForm<AnalysisConfig, string> configForm;

            internal AnalysisTypeFormFactory(I18n i18n, AdaptiveForm<AnalysisConfig, string> configForm)
            {
                this.i18n = i18n;
                this.configForm = configForm;
            }
        }

        /// <summary>A nullable year as the option the year selection holds.</summary>
        internal static FSharpOption<int> dkr(int? x) => x.HasValue ? FSharpOption<int>.Some(x.Value) : null;

        internal sealed partial class SitesBindingState
        {
            /// <summary>The site select: "---" (no site) and each site by name, bound to the form's site.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The first item carries None as its value, so the "no site" choice sets the
                // form's site to None.
                var items = new List<NodeRenderFragment>
                {
                    new NodeRenderFragment(new OptionIntSelectItemFragment(new AttrRenderFragment(new OptionIntValueAttribute(null).Invoke), new NodeRenderFragment(Separator.Invoke)).Invoke),
                };
                // Sites keep their loaded order, and each item carries Some of the site's number.
                foreach (LanriNor.Share.SiteBrief site in sites)
                    items.Add(new NodeRenderFragment(new OptionIntSelectItemFragment(new AttrRenderFragment(new OptionIntValueAttribute(FSharpOption<int>.Some(site.Nr)).Invoke), new NodeRenderFragment(new TextContent(site.Name).Invoke)).Invoke));
                builder.OpenComponent<MudSelect<FSharpOption<int>>>(index);
                // The label takes index+1. Every later writer starts from the index the previous
                // one returns.
                int next = new LabelAttribute(i18n.tran("WTT.SiteForm.SiteForm", Array.Empty<object>())).Invoke(comp, builder, index + 1);
                next = new OptionIntValueBinding(binding.Item1, binding.Item2).Invoke(comp, builder, next);
                // MudBlazor 7 shows the value through this (else the option, "Some(1)"): the site's name.
                builder.AddAttribute(next++, "ToStringFunc", (Func<FSharpOption<int>, string>)(x => x == null ? "---" : System.Linq.Enumerable.FirstOrDefault(sites, s => s.Nr == x.Value)?.Name ?? ""));
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new OptionalComponentFragment(new NodeRenderFragment(new RenderSequence(items).Invoke), FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // next was the ChildContent's sequence number, so the method returns the number
                // after it.
                return next + 1;
            }
        }

        internal sealed partial class YearSelectorState
        {
            /// <summary>The year to edit budgets for: an autocomplete over the valid years, searched by digits.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudAutocomplete<int?>>(index);
                // The attribute writers are chained, each wrapping the one before it. Invoking the
                // last one writes label, max items, value, value-changed and input mode in that
                // order.
                var label = new AttrRenderFragment(new LabelAttributeWriter(i18n.tran("Widgets.Analysis.Year", Array.Empty<object>())).Invoke);
                var maxItems = new AttrRenderFragment(new MaxItemsAttributeWriter(label, null).Invoke);
                // A None year becomes null for the nullable autocomplete value.
                var value = new AttrRenderFragment(new ValueAttributeWriter(maxItems, selectedYear == null ? (int?)null : selectedYear.Value).Invoke);
                var valueChanged = new AttrRenderFragment(new ValueChangedAttributeWriter(value, new NullableYearSelector(selectYear)).Invoke);
                var inputMode = new AttrRenderFragment(new InputModeAttributeWriter(valueChanged).Invoke);
                int next = inputMode.Invoke(comp, builder, index + 1);
                // The search runs over validYears only, and its results are mapped to nullable
                // ints to match the component's item type.
                var search = new YearSearchDelegate(new YearSearchTaskAdapter(new YearTextSearch(validYears, new NullableYearSequenceMapper(NullableIntMapper.Instance))));
                // The cancellation token is ignored; each search finishes for the text it was
                // given.
                builder.AddAttribute(next, "SearchFunc", new Func<string, System.Threading.CancellationToken, System.Threading.Tasks.Task<IEnumerable<int?>>>((text, _) => search.Invoke(text)));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
