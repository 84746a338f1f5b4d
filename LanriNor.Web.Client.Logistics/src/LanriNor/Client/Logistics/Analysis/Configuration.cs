/*
 * Builds the configuration view for an analysis widget's monthly budgets: a year picker that
 * searches a list of valid years by typed text, and a table with one row per month. Most nested
 * classes are small function objects. Each appends one attribute or child component to a Blazor
 * RenderTreeBuilder and returns the next sequence number, so they chain by taking an earlier
 * writer as `render`. Typed text flows through YearSearchDelegate, YearSearchTaskAdapter,
 * YearTextSearch, FilterYearsByText and NullableYearSequenceMapper, and comes out as a completed
 * task of nullable years. Submitting a month's value posts the whole updated budget set under the
 * key "AnalysisBudgetKey", using the year and month data captured when the handler was made.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using MudBlazor;
using LanriNor.Client.Components;
using static AppHttpClientExtensions;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace LanriNor.Client.Logistics.Analysis;

using NodeRenderFragment = Fun.Blazor.NodeRenderFragment;
using WidgetConfigViewProp = LanriNor.Client.Components.WidgetConfigViewProp;

[AutoOpen]
public static partial class Config
{
    /// <summary>
    /// Forwards to the content fragment stored on the class named in the getter, so every read
    /// yields whatever that member currently holds.
    /// </summary>
    internal static NodeRenderFragment budgetConfig
    {
        get { return global::d.l.Client.Logistics.Analysis.Config.ContentFragment; }
    }

    internal static Fun.Blazor.ComponentWithChildBuilder<
        Fun.Blazor.DIComponent<global::System.Tuple<Fun.Blazor.IComponentHook, Fun.Blazor.IShareStore>>>
        BudgetComponentBuilder
    {
        get { return global::d.l.Client.Logistics.Analysis.Config.ShareStoreComponent; }
    }

    /// <summary>
    /// Wraps the arguments in a BudgetSubmitHandler so the caller gets an F# function from a budget
    /// value to unit. The year, the month and that year's month values are fixed here, so a submit
    /// posts them as they were at creation.
    /// </summary>
    internal static FSharpFunc<double, Unit> CreateBudgetSubmitHandler(
        IComponentHook hook,
        Budgets budgets,
        FSharpOption<int> selectedYear,
        FSharpList<Tuple<int, double>> selectedBudgets,
        int month)
    {
        return new BudgetSubmitHandler(hook, budgets, selectedYear, selectedBudgets, month);
    }

    /// <summary>
    /// Narrows validYears to years whose digits contain the typed number, e.g. text "19" keeps 2019
    /// and 1999 but drops 2020. Parsing drops leading zeros, so "02" becomes 2 and keeps every year
    /// containing a 2. Text that does not parse, including empty text, returns the whole list
    /// unchanged.
    /// </summary>
    internal static IEnumerable<int> FilterYearsByText(FSharpList<int> validYears, string text)
    {
        FSharpOption<int> parsedYear;
        int year;
        if (int.TryParse(text, out year))
        {
            var value = year;
            parsedYear = FSharpOption<int>.Some(value);
        }
        else
        {
            // A null option is the F# None, which the check below reads as "no number typed".
            parsedYear = null;
        }

        if (parsedYear != null)
        {
            year = parsedYear.Value;
            // Seq.filter is lazy, so each year is matched only when the result is enumerated.
            return SeqModule.Filter<int>(new YearTextMatcher(year), validYears);
        }
        else
        {
            return validYears;
        }
    }

    public static NodeRenderFragment config(WidgetConfigViewProp props)
    {
        var comp = new ComponentWithChildBuilder<DIComponent<
            Tuple<IComponentHook, IShareStore>>>();

        // Rendering is deferred: the fragment calls the renderer's Invoke with props only when
        // Blazor renders it.
        return new NodeRenderFragment(new WidgetConfigViewRenderer(props).Invoke);
    }

    /// <summary>
    /// Runs once, before the first use of a Config member, and sets Version on the class the
    /// properties above forward to to 0.
    /// </summary>
    static Config()
    {
        global::d.l.Client.Logistics.Analysis.Config.Version = 0;
        _ = global::d.l.Client.Logistics.Analysis.Config.Version;
    }

    internal sealed class BudgetSubmitHandler : FSharpFunc<double, Unit>
    {
        public IComponentHook hook;
        public Budgets budgets;
        public FSharpOption<int> selectedYear;
        public FSharpList<Tuple<int, double>> selectedBudgets;
        public int month;

        internal BudgetSubmitHandler(
            IComponentHook hook,
            Budgets budgets,
            FSharpOption<int> selectedYear,
            FSharpList<Tuple<int, double>> selectedBudgets,
            int month)
        {
            this.hook = hook;
            this.budgets = budgets;
            this.selectedYear = selectedYear;
            this.selectedBudgets = selectedBudgets;
            this.month = month;
        }

        /// <summary>
        /// With no year selected nothing is posted. Otherwise the month values become a map and
        /// this month's entry is set or replaced, since Map.Add overwrites and Map.ofList keeps the
        /// last of duplicate keys. For example, year 2024, values [(1,100.0);(2,50.0)], month 2 and
        /// budget 75 give {1:100, 2:75}, stored under 2024 in a new Budgets. The post task is not
        /// awaited, so the handler returns unit (null) before the request ends.
        /// </summary>
        public override Unit Invoke(double budget)
        {
            if (selectedYear != null)
            {
                var selectedYear1 = selectedYear.Value;
                var yearBudgets = MapModule.OfList<int, double>(selectedBudgets).Add(month, budget);
                var updated = new Budgets(budgets.budgetMap.Add(selectedYear1, yearBudgets));
                Task<FSharpResult<Unit, HttpError>> task = Hooks_Config.PostConfig<Budgets>(
                    hook, "AnalysisBudgetKey", updated, null, null, null);
                return null;
            }

            return null;
        }
    }

    /// <summary>
    /// Starts an attribute chain: it writes Label at the given index and returns index + 1. It
    /// calls no earlier writer, so it can only come first.
    /// </summary>
    internal sealed class LabelAttributeWriter
    {
        public string x;

        public LabelAttributeWriter(string x)
        {
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", (object)x);
            return index + 1;
        }
    }

    internal sealed class MaxItemsAttributeWriter
    {
        public AttrRenderFragment render;
        public int? x;

        public MaxItemsAttributeWriter(AttrRenderFragment render, int? x)
        {
            this.render = render;
            this.x = x;
        }

        /// <summary>
        /// The earlier writer runs first and its returned index is used next, which keeps sequence
        /// numbers rising. For example, Label at 5 returns 6, so MaxItems goes at 6 and 7 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "MaxItems", (object)x);
            return next + 1;
        }
    }

    internal sealed class ValueAttributeWriter
    {
        public AttrRenderFragment render;
        public int? x;

        public ValueAttributeWriter(AttrRenderFragment render, int? x)
        {
            this.render = render;
            this.x = x;
        }

        /// <summary>
        /// Writes Value after the earlier writer's attributes; a null x is written as a null
        /// attribute value.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", (object)x);
            return next + 1;
        }
    }

    internal sealed class NullableYearSelector : FSharpFunc<int?, Unit>
    {
        public FSharpFunc<FSharpOption<int>, Unit> selectYear;

        internal NullableYearSelector(FSharpFunc<FSharpOption<int>, Unit> selectYear)
        {
            this.selectYear = selectYear;
        }

        /// <summary>
        /// Passes the nullable year through dkr and hands the result to selectYear.
        /// </summary>
        public override Unit Invoke(int? x)
        {
            return selectYear.Invoke(dkr(x));
        }
    }

    /// <summary>
    /// Adapts the F# function to an Action&lt;int?&gt; so EventCallback.Factory can take it; the
    /// Unit result is discarded.
    /// </summary>
    internal sealed class NullableYearCallback
    {
        public FSharpFunc<int?, Unit> fn;

        public NullableYearCallback(FSharpFunc<int?, Unit> fn)
        {
            this.fn = fn;
        }

        internal void Invoke(int? value)
        {
            fn.Invoke(value);
        }
    }

    internal sealed class ValueChangedAttributeWriter
    {
        public AttrRenderFragment render;
        public FSharpFunc<int?, Unit> fn;

        public ValueChangedAttributeWriter(AttrRenderFragment render, FSharpFunc<int?, Unit> fn)
        {
            this.render = render;
            this.fn = fn;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // Using comp as the callback's receiver makes Blazor dispatch the change to that
            // component, which re-renders after the handler runs if it is a ComponentBase.
            builder.AddAttribute<int?>(next, "ValueChanged",
                EventCallback.Factory.Create<int?>(comp, new Action<int?>(new NullableYearCallback(fn).Invoke)));
            return next + 1;
        }
    }

    internal sealed class InputModeAttributeWriter
    {
        public AttrRenderFragment render;

        public InputModeAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // Asks the MudBlazor input to show a numeric keyboard, which fits year entry.
            builder.AddAttribute(next, "InputMode", (object)InputMode.numeric);
            return next + 1;
        }
    }

    internal sealed class YearTextMatcher : FSharpFunc<int, bool>
    {
        public int s;

        internal YearTextMatcher(int s)
        {
            this.s = s;
        }

        /// <summary>
        /// Substring test on decimal text: with s = 24, the years 2024 and 1924 match but 2042 does
        /// not.
        /// </summary>
        public override bool Invoke(int x)
        {
            return x.ToString().Contains(s.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// A single shared Instance widens int to int? so the year list matches the picker's nullable
    /// item type.
    /// </summary>
    internal sealed class NullableIntMapper : FSharpFunc<int, int?>
    {
        internal NullableIntMapper()
        {
        }

        public override int? Invoke(int value)
        {
            return value;
        }

        internal static readonly NullableIntMapper Instance = new NullableIntMapper();
    }

    internal sealed class NullableYearSequenceMapper : FSharpFunc<IEnumerable<int>, IEnumerable<int?>>
    {
        public FSharpFunc<int, int?> mapping;

        internal NullableYearSequenceMapper(FSharpFunc<int, int?> mapping)
        {
            this.mapping = mapping;
        }

        public override IEnumerable<int?> Invoke(IEnumerable<int> source)
        {
            // Seq.map is lazy, so each year is converted as the picker enumerates the results.
            return SeqModule.Map<int, int?>(mapping, source);
        }
    }

    internal sealed class YearTextSearch : FSharpFunc<string, IEnumerable<int?>>
    {
        public FSharpList<int> validYears;
        public FSharpFunc<IEnumerable<int>, IEnumerable<int?>> projection;

        internal YearTextSearch(FSharpList<int> validYears, FSharpFunc<IEnumerable<int>, IEnumerable<int?>> projection)
        {
            this.validYears = validYears;
            this.projection = projection;
        }

        /// <summary>
        /// Filters, then projects. For example, "24" with validYears [2023; 2024] yields a sequence
        /// holding 2024 as int?.
        /// </summary>
        public override IEnumerable<int?> Invoke(string x)
        {
            return projection.Invoke(FilterYearsByText(validYears, x));
        }
    }

    internal sealed class YearSearchTaskAdapter : FSharpFunc<string, Task<IEnumerable<int?>>>
    {
        public FSharpFunc<string, IEnumerable<int?>> search;

        internal YearSearchTaskAdapter(FSharpFunc<string, IEnumerable<int?>> search)
        {
            this.search = search;
        }

        /// <summary>
        /// The search runs at once, on the calling thread, and is wrapped in an already completed
        /// task to fit an async search signature.
        /// </summary>
        public override Task<IEnumerable<int?>> Invoke(string x)
        {
            return Task.FromResult<IEnumerable<int?>>(search.Invoke(x));
        }
    }

    internal sealed class YearSearchDelegate
    {
        public FSharpFunc<string, Task<IEnumerable<int?>>> fn;

        public YearSearchDelegate(FSharpFunc<string, Task<IEnumerable<int?>>> fn)
        {
            this.fn = fn;
        }

        /// <summary>
        /// Exposes the F# function as an instance method so a delegate can be built from it.
        /// </summary>
        internal Task<IEnumerable<int?>> Invoke(string text)
        {
            return fn.Invoke(text);
        }
    }

    internal sealed partial class YearSelectorState
    {
        /// <summary>
        /// Together these fields give the year picker its translations, the years offered, the
        /// current selection and the setter that receives a new choice.
        /// </summary>
        public I18n i18n;
        public FSharpList<int> validYears;
        public FSharpOption<int> selectedYear;
        public FSharpFunc<FSharpOption<int>, Unit> selectYear;

        public YearSelectorState(
            I18n i18n,
            FSharpList<int> validYears,
            FSharpOption<int> selectedYear,
            FSharpFunc<FSharpOption<int>, Unit> selectYear)
        {
            this.i18n = i18n;
            this.validYears = validYears;
            this.selectedYear = selectedYear;
            this.selectYear = selectYear;
        }
    }

    internal sealed class BudgetTableAttributes
    {
        public IEnumerable<Tuple<int, double>> x;

        public BudgetTableAttributes(IEnumerable<Tuple<int, double>> x)
        {
            this.x = x;
        }

        /// <summary>
        /// Writes four attributes at index through index + 3 and returns index + 4. Height 100%
        /// with FixedHeader keeps the header in place while rows scroll. Breakpoint.None keeps the
        /// table layout at every screen width, and Items supplies the month/value pairs.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Height", (object)"100%");
            int next = index + 1;
            builder.AddAttribute(next, "FixedHeader", true);
            next = next + 1;
            builder.AddAttribute(next, "Breakpoint", (object)Breakpoint.None);
            next = next + 1;
            builder.AddAttribute(next, "Items", (object)x);
            return next + 1;
        }
    }

    internal sealed class DenseAttributeWriter
    {
        public AttrRenderFragment render;

        public DenseAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Appends Dense after the earlier writer's attributes and returns the next free index.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Dense", true);
            return next + 1;
        }
    }

    internal sealed class StripedAttributeWriter
    {
        public AttrRenderFragment render;

        public StripedAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Appends Striped after the earlier writer's attributes and returns the next free
            // index.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Striped", true);
            return next + 1;
        }
    }

    internal sealed class MonthHeaderContent
    {
        public I18n i18n;

        public MonthHeaderContent(I18n i18n)
        {
            this.i18n = i18n;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The header text comes from the translation key at render time, so it follows the
            // current language. Sequence 0 is used because the child fragment numbers its content
            // separately.
            string text = i18n.tran("Widgets.Analysis.Month", Array.Empty<object>());
            tb.AddContent(0, text);
        }
    }

    internal sealed class MonthHeaderCell
    {
        public I18n i18n;

        public MonthHeaderCell(I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The MudTh takes index and its ChildContent takes index + 1, so index + 2 is returned
            // for the next writer.
            builder.OpenComponent<MudTh>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new MonthHeaderContent(i18n).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class MonthContent
    {
        public int month;

        public MonthContent(int month)
        {
            this.month = month;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Invariant formatting prints the plain month number, e.g. 3 becomes "3".
            string text = month.ToString(CultureInfo.InvariantCulture);
            tb.AddContent(0, text);
        }
    }

    internal sealed class MonthCell
    {
        public int month;

        public MonthCell(int month)
        {
            this.month = month;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Same numbering as the header cell: the component at index, its content at index + 1,
            // and index + 2 returned.
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new MonthContent(month).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class BudgetRowRenderer : FSharpFunc<Tuple<int, double>, NodeRenderFragment>
    {
        internal BudgetRowRenderer()
        {
        }

        /// <summary>
        /// Only the month is used; the budget value in Item2 is ignored here, so (3, 120.0) becomes
        /// a MudTd showing "3".
        /// </summary>
        public override NodeRenderFragment Invoke(Tuple<int, double> tupledArg)
        {
            int month = tupledArg.Item1;
            return new NodeRenderFragment(new MonthCell(month).Invoke);
        }

        internal static readonly BudgetRowRenderer Instance = new BudgetRowRenderer();
    }

    internal sealed class BudgetValueHeaderContent
    {
        public I18n i18n;

        public BudgetValueHeaderContent(I18n i18n)
        {
            this.i18n = i18n;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Translated at render time, like the month header, but with the budget value key.
            string text = i18n.tran("Widgets.Analysis.BudgetValue", Array.Empty<object>());
            tb.AddContent(0, text);
        }
    }

    internal sealed class BudgetValueHeaderCell
    {
        public I18n i18n;

        public BudgetValueHeaderCell(I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Numbered like the month header: MudTh at index, content at index + 1, and index + 2
            // returned.
            builder.OpenComponent<MudTh>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new BudgetValueHeaderContent(i18n).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class BudgetSubmitCallback
    {
        public FSharpFunc<double, Unit> fn;

        public BudgetSubmitCallback(FSharpFunc<double, Unit> fn)
        {
            this.fn = fn;
        }

        /// <summary>
        /// Adapts a handler such as BudgetSubmitHandler to an Action&lt;double&gt; for event
        /// callbacks; its Unit result is discarded.
        /// </summary>
        internal void Invoke(double value)
        {
            fn.Invoke(value);
        }
    }
}
