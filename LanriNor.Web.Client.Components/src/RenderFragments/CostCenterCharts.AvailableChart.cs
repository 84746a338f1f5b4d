/*
 * Builds the pieces of a bar chart of available counts per cost center, drawn with ApexCharts
 * inside a Fun.Blazor component, as small function objects that each write frames into a
 * RenderTreeBuilder. Every Invoke takes a starting sequence number and returns the next free one,
 * so pieces can be chained in order by feeding one's result into the next. Cost-center data
 * arrives as a map from CostCenter to count; the mapper and caption key selector turn its pairs
 * into the (CostCenter, count) tuples the chart series plots. A progress bar sits above the chart
 * while the data loads. The created chart component is handed back through a shared FSharpRef that
 * is filled in when Blazor captures the component reference.
 */
using System;
using System.Collections.Generic;
using ApexCharts;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Logistics;

namespace RenderFragments;

internal static partial class CostCenterCharts
{
    internal sealed partial class SiteCostCenterBinding
        : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Keeps the component hook, the localizer and the selected-site cell so that every later
        /// Invoke can reach them.
        /// </summary>
        internal SiteCostCenterBinding(IComponentHook hook, Fun.Blazor.I18n.I18n i18n,
            ChangeableValue<FSharpOption<SiteBrief>> selectedSite)
        {
            this.hook = hook;
            this.Localizer = i18n;
            this.selectedSite = selectedSite;
        }

        /// <summary>
        /// Runs for each new loading state of the user's sites. It binds the cost-centers hook's
        /// adaptive value through a CostCenterBinding built with that site state, so the fragment
        /// it yields is rebuilt when either the sites or the cost centers change.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<SiteBrief>> userSites)
        {
            return AValModule.bind<LoadingState<FSharpList<CostCenter>>, NodeRenderFragment>(
                new CostCenterBinding(Localizer, selectedSite, userSites),
                Hooks_AppBasic.CostCentersHook(hook, null));
        }
    }

    /// <summary>
    /// Turns one map entry into the tuple type the chart series is typed on, so a cost-center map
    /// can be mapped straight into chart items; one shared Instance is enough because the mapper
    /// has no state.
    /// </summary>
    internal sealed class PairToTupleMapper : FSharpFunc<KeyValuePair<CostCenter, int>, Tuple<CostCenter, int>>
    {
        internal PairToTupleMapper()
        {
        }

        public override Tuple<CostCenter, int> Invoke(KeyValuePair<CostCenter, int> x)
        {
            return new Tuple<CostCenter, int>(x.Key, x.Value);
        }

        internal static readonly PairToTupleMapper Instance = new PairToTupleMapper();
    }

    /// <summary>
    /// Gives the cost center's caption as the key for ordering map entries, so bars can be laid out
    /// by caption rather than by map key order.
    /// </summary>
    internal sealed class CaptionSortKeySelector : FSharpFunc<KeyValuePair<CostCenter, int>, string>
    {
        internal CaptionSortKeySelector()
        {
        }

        public override string Invoke(KeyValuePair<CostCenter, int> x)
        {
            return x.Key.Caption;
        }

        internal static readonly CaptionSortKeySelector Instance = new CaptionSortKeySelector();
    }

    /// <summary>
    /// Draws the strip above the chart that holds a linear progress bar while the count data is
    /// loading or reloading.
    /// </summary>
    internal sealed class LoadingStateRenderer
    {
        public LoadingState<FSharpMap<CostCenter, int>> costCenterAvailables;

        public LoadingStateRenderer(LoadingState<FSharpMap<CostCenter, int>> costCenterAvailables)
        {
            this.costCenterAvailables = costCenterAvailables;
        }

        /// <summary>
        /// The div's height is fixed, so the strip takes the same room whether or not the bar is
        /// shown and the chart below does not jump.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            // Uses three sequence numbers: with index 5 the div is at 5, its style at 6, the
            // region at 7, and 8 is returned.
            int seq = index + 1;
            builder.AddAttribute(seq, "style", "height: 10px; ");
            seq++;
            // The region gives its contents their own sequence numbering, which is why the
            // progress component can start at 0 without clashing with the outer numbers.
            builder.OpenRegion(seq);
            // progressbar
            bool isLoading = costCenterAvailables.IsLoading || costCenterAvailables.IsReloading;
            // Reloading counts as loading too, so the bar also shows while earlier data is still
            // on screen.
            if (isLoading)
            {
                builder.OpenComponent<MudProgressLinear>(0);
                builder.CloseComponent();
            }
            builder.CloseRegion();
            builder.CloseElement();
            return seq + 1;
        }
    }

    /// <summary>
    /// Passes the chart options object to the chart component as its Options parameter, taking one
    /// sequence number.
    /// </summary>
    internal sealed class ChartOptionsAttribute
    {
        public ApexChartOptions<Tuple<CostCenter, int>> Options;

        public ChartOptionsAttribute(ApexChartOptions<Tuple<CostCenter, int>> options)
        {
            this.Options = options;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Options", (object)Options);
            return index + 1;
        }
    }

    /// <summary>
    /// Callback that Blazor calls with the chart instance once the component exists; it stores that
    /// instance in the shared ref so other code can reach the live chart.
    /// </summary>
    internal sealed class ChartRefSetter
    {
        public FSharpRef<FSharpOption<ApexChart<Tuple<CostCenter, int>>>> chartRef;

        public ChartRefSetter(FSharpRef<FSharpOption<ApexChart<Tuple<CostCenter, int>>>> chartRef)
        {
            this.chartRef = chartRef;
        }

        internal void Invoke(object x)
        {
            // The cast holds because the capture is only attached to an ApexChart of these tuples.
            var chart = (ApexChart<Tuple<CostCenter, int>>)x;
            chartRef.contents = FSharpOption<ApexChart<Tuple<CostCenter, int>>>.Some(chart);
        }
    }

    /// <summary>
    /// Adds the reference capture that fills the shared chart ref. It must come after the
    /// component's attributes, since Blazor only accepts attributes directly after the component
    /// frame.
    /// </summary>
    internal sealed class ChartRefCapture
    {
        public FSharpRef<FSharpOption<ApexChart<Tuple<CostCenter, int>>>> chartRef;

        public ChartRefCapture(FSharpRef<FSharpOption<ApexChart<Tuple<CostCenter, int>>>> chartRef)
        {
            this.chartRef = chartRef;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddComponentReferenceCapture(index, new Action<object>(new ChartRefSetter(chartRef).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Sets the series' data items and display name, using two consecutive sequence numbers.
    /// </summary>
    internal sealed class ChartSeriesAttributes
    {
        public IEnumerable<Tuple<CostCenter, int>> items;
        public string Name;

        public ChartSeriesAttributes(IEnumerable<Tuple<CostCenter, int>> items, string name)
        {
            this.items = items;
            this.Name = name;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Items", (object)items);
            index = index + 1;
            builder.AddAttribute(index, "Name", (object)Name);
            return index + 1;
        }
    }

    /// <summary>
    /// Picks the X value of a bar: the cost center's caption, boxed as object to fit the XValue
    /// parameter type.
    /// </summary>
    internal static class CaptionSelector
    {
        internal static object Invoke(Tuple<CostCenter, int> delegateArg0)
        {
            return delegateArg0.Item1.Caption;
        }
    }

    /// <summary>
    /// Passes the X selector to the series as its XValue parameter.
    /// </summary>
    internal sealed class XValueAttribute
    {
        public Func<Tuple<CostCenter, int>, object> value;

        public XValueAttribute(Func<Tuple<CostCenter, int>, object> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "XValue", (object)value);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the first attribute fragment, then the second starting at the sequence number the first
    /// returned.
    /// </summary>
    internal sealed class CombinedAttributes
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public CombinedAttributes(AttrRenderFragment render, AttrRenderFragment render2)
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
    /// Picks the Y value of a bar from the count.
    /// </summary>
    internal static class DecimalValueSelector
    {
        internal static decimal? Invoke(Tuple<CostCenter, int> delegateArg0)
        {
            // A count of 3 becomes 3m; the value is never null here, the nullable type only
            // matches YValue.
            return new decimal?(Convert.ToDecimal(delegateArg0.Item2));
        }
    }

    internal sealed class YValueAttribute
    {
        public Func<Tuple<CostCenter, int>, decimal?> value;

        public YValueAttribute(Func<Tuple<CostCenter, int>, decimal?> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "YValue", (object)value);
            return index + 1;
        }
    }

    /// <summary>
    /// Same chaining as CombinedAttributes: the second fragment starts where the first stopped.
    /// </summary>
    internal sealed class ChainedAttributes
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedAttributes(AttrRenderFragment render, AttrRenderFragment render2)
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
    /// Runs the wrapped attributes, then marks the series as a bar series at the next free number.
    /// </summary>
    internal sealed class SeriesTypeAttribute
    {
        public AttrRenderFragment render;

        public SeriesTypeAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "SeriesType", (object)SeriesType.Bar);
            return next + 1;
        }
    }

    /// <summary>
    /// Builds the single point series inside the chart from the tuples and the localizer.
    /// </summary>
    internal sealed class ChartData
    {
        public Fun.Blazor.I18n.I18n i18n;
        public IEnumerable<Tuple<CostCenter, int>> items;

        public ChartData(Fun.Blazor.I18n.I18n i18n, IEnumerable<Tuple<CostCenter, int>> items)
        {
            this.i18n = i18n;
            this.items = items;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // One bar series of the available counts: X is the cost center caption, Y the count.
            builder.OpenComponent<ApexPointSeries<Tuple<CostCenter, int>>>(index);
            // The series name is the translated "available" label, so the legend and tooltips
            // follow the current language.
            AttrRenderFragment series = new AttrRenderFragment(new ChartSeriesAttributes(items, i18n.tran("Domain.Part.Available", Array.Empty<object>())).Invoke);
            AttrRenderFragment xValue = new AttrRenderFragment(new XValueAttribute(new Func<Tuple<CostCenter, int>, object>(CaptionSelector.Invoke)).Invoke);
            AttrRenderFragment yValue = new AttrRenderFragment(new YValueAttribute(new Func<Tuple<CostCenter, int>, decimal?>(DecimalValueSelector.Invoke)).Invoke);
            AttrRenderFragment withX = new AttrRenderFragment(new CombinedAttributes(series, xValue).Invoke);
            AttrRenderFragment withY = new AttrRenderFragment(new ChainedAttributes(withX, yValue).Invoke);
            // Attributes are added in a fixed order. With index 10 the component is at 10, Items
            // 11, Name 12, XValue 13, YValue 14, SeriesType 15, and 16 is returned.
            int next = new AttrRenderFragment(new SeriesTypeAttribute(withY).Invoke).Invoke(comp, builder, index + 1);
            builder.CloseComponent();
            return next;
        }
    }

    /// <summary>
    /// Wraps a node fragment as a Blazor RenderFragment for ChildContent; the child builder has its
    /// own frame numbering, so it starts at 0.
    /// </summary>
    internal sealed class ChildContentRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ChildContentRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Opens the chart component, adds its attributes, then ChildContent, then the post-render
    /// step, and closes it, returning the next free sequence number.
    /// </summary>
    internal sealed class ChartComponentRenderer
    {
        public AttrRenderFragment attributes;
        public PostRenderFragment postRender;
        public NodeRenderFragment content;

        public ChartComponentRenderer(AttrRenderFragment attributes, PostRenderFragment postRender, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.postRender = postRender;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<ApexChart<Tuple<CostCenter, int>>>(index);
            int seq = attributes.Invoke(comp, builder, index + 1);
            // ChildContent is itself an attribute, so it has to be added before the post-render
            // step, which may add non-attribute frames such as the reference capture.
            builder.AddAttribute(seq, "ChildContent", new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
            int result = postRender.Invoke(comp, builder, seq + 1);
            builder.CloseComponent();
            return result;
        }
    }

    /// <summary>
    /// Renders a sequence of node fragments as one fragment.
    /// </summary>
    internal sealed class FragmentListRenderer
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public FragmentListRenderer(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The fragments follow each other, each starting where the one before stopped.
            int next = index;
            foreach (NodeRenderFragment node in nodes)
                next = node.Invoke(comp, builder, next);
            return next;
        }
    }

    internal sealed partial class ChartFragmentFactory
        : FSharpFunc<LoadingState<FSharpMap<CostCenter, int>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Localizer passed on to the series so its name is translated.
        /// </summary>
        public Fun.Blazor.I18n.I18n i18n;
        /// <summary>
        /// Shared cell that will hold the chart instance once it is captured; it stays None until
        /// then.
        /// </summary>
        public FSharpRef<FSharpOption<ApexChart<Tuple<CostCenter, int>>>> chartRef;

        internal ChartFragmentFactory(Fun.Blazor.I18n.I18n i18n,
            FSharpRef<FSharpOption<ApexChart<Tuple<CostCenter, int>>>> chartRef)
        {
            this.i18n = i18n;
            this.chartRef = chartRef;
        }
    }
}
