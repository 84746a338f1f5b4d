/*
 * Builds the Blazor render fragments for a cost center dialog: a title row with a close button, a
 * grey filter area, a divider, and a container that shows either a chart or a table. Most classes
 * are closures with an Invoke method of the NodeRenderFragment shape. Each takes the owning
 * component, the RenderTreeBuilder and a starting sequence number, writes frames, and returns the
 * next free sequence number, which the caller passes to the next step. ViewModeState chains the
 * filter area, divider and chart/table container this way. The container binds on the changeable
 * isTableView flag, so setting that flag swaps the view. Close buttons wrap an F# unit callback in
 * a Blazor EventCallback, and title fragments reach the dialog through a TitleContent attribute.
 */
namespace RenderFragments;

using System;
using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using MudBlazor;
using MICostCenter = LanriNor.Share.Logistics.CostCenter;

internal static partial class CostCenterCharts
{
    internal sealed partial class CostCenterGridBuilder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Binds the adaptive costCenterAvailables, a loading state over a map from cost center to
        /// int, through CostCenterGridFactory, so the grid fragment is recomputed whenever that
        /// value changes. gridRefreshKey is passed to the factory together with the hook, localizer
        /// and grid references held on this instance.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
        {
            return AValModule.bind<LoadingState<FSharpMap<MICostCenter, int>>, NodeRenderFragment>(
                new CostCenterGridFactory(hook, I18n, gridRef, dataGrid, gridRefreshKey),
                costCenterAvailables);
        }
    }

    /// <summary>
    /// Adapts an F# unit callback to the Action of MouseEventArgs that Blazor's click callback
    /// expects.
    /// </summary>
    internal sealed class CloseHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // The mouse arguments are ignored, and null is passed because F# represents the unit
            // value as null at runtime.
            onClose.Invoke(null);
        }
    }

    internal sealed class CloseIconButton
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Writes a MudIconButton with a style, an icon and a click handler, and uses exactly four
        /// sequence numbers. For example, a call with index 10 uses 10 to 13 and returns 14.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
            // The Icon parameter takes inline SVG path markup as a string.
            builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            // comp is the receiver of the EventCallback, so Blazor dispatches the click through
            // that component's event handling.
            builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(onClose).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Turns a NodeRenderFragment into a plain RenderFragment delegate so it can be passed as a
    /// component parameter.
    /// </summary>
    internal sealed class ComponentFragmentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg unwraps Some(comp) to comp and turns None into null. The fragment starts
            // at sequence 0 because a RenderFragment delegate gets its own sequence space.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class ContentAttrFactory
    {
        public NodeRenderFragment fragment;

        public ContentAttrFactory(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Sets the dialog's TitleContent parameter to the wrapped fragment, bound to comp as its
        /// owner. This uses one sequence number in the caller's space.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new ComponentFragmentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    internal sealed class AttrFragmentForwarder
    {
        public AttrRenderFragment render2;

        public AttrFragmentForwarder(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Passes the call straight through, so the returned index is whatever the wrapped
            // fragment returns.
            return render2.Invoke(comp, builder, index);
        }
    }

    internal sealed class ContentWrapper
    {
        public object x;

        public ContentWrapper(object x)
        {
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The object is added as text content and uses one sequence number.
            builder.AddContent(index, x);
            return index + 1;
        }
    }

    internal sealed class CloseHandlerAlt
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseHandlerAlt(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    internal sealed class ButtonContentFactory
    {
        public FSharpFunc<Unit, Unit> onClose;
        public NodeRenderFragment title;

        public ButtonContentFactory(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
        {
            this.onClose = onClose;
            this.title = title;
        }

        /// <summary>
        /// OpenRegion starts a nested sequence space, so the numbers inside (0, 1, 2, and onward
        /// from next) cannot clash with the caller's. The caller's space uses only one number, so
        /// the method returns sequence + 1 however many frames the title writes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dialog-title");
            // The title starts at sequence 2 after the div and its class attribute. Its return
            // value decides where the button's numbers start. For example, if the title returns 5,
            // the button uses 5 to 8.
            int next = title.Invoke(comp, builder, 2);
            builder.CloseElement();

            // The button comes after the closed title div, and its absolute positioning puts it at
            // the top right of the nearest positioned ancestor.
            builder.OpenComponent<MudIconButton>(next);
            builder.AddAttribute(next + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
            builder.AddAttribute(next + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandlerAlt(onClose).Invoke)));
            builder.CloseComponent();
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    internal sealed class ComponentFragmentInvokerAlt
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentFragmentInvokerAlt(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Works the same way as ComponentFragmentInvoker: Some(comp) is unwrapped, and the
        /// fragment starts at sequence 0 in its own delegate.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class DialogTitleBuilderAlt
    {
        public NodeRenderFragment fragment;

        public DialogTitleBuilderAlt(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new ComponentFragmentInvokerAlt(fragment, owner).Invoke));
            return index + 1;
        }
    }

    internal sealed class AttrFragmentForwarderAlt
    {
        public AttrRenderFragment render2;

        public AttrFragmentForwarderAlt(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    internal sealed class FlexGapStyle
    {
        public string value;

        public FlexGapStyle(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Appends the flex layout declarations and ends with the given gap value, so a later
        /// appender can follow directly.
        /// </summary>
        internal StringBuilder Invoke(StringBuilder sb)
        {
            return sb.Append("display: flex; justify-content: space-between; align-items: center; gap: ").Append(value).Append("; ");
        }
    }

    internal sealed class PaddingStyle
    {
        public Fun.Css.Internal.CombineKeyValue comb;

        public PaddingStyle(Fun.Css.Internal.CombineKeyValue comb)
        {
            this.comb = comb;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            // Runs the wrapped appender first, so its declarations come before the padding in the
            // final style string.
            return comb.Invoke(sb).Append("padding: 12px 4px; ");
        }
    }

    internal sealed class GreyAreaView
    {
        public NodeRenderFragment filters;

        public GreyAreaView(NodeRenderFragment filters)
        {
            this.filters = filters;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");

            // Formatting with the invariant culture yields "12", so the gap is "12px" whatever the
            // current culture is.
            string gap = 12.ToString(null, CultureInfo.InvariantCulture) + "px";
            var flexGap = new Fun.Css.Internal.CombineKeyValue(new FlexGapStyle(gap).Invoke);
            var padded = new Fun.Css.Internal.CombineKeyValue(new PaddingStyle(flexGap).Invoke);
            // The appenders run from the inside out. The result is the flex declarations with gap
            // 12px, then the padding, then the grey background.
            string style = padded.Invoke(new StringBuilder()).Append("background-color: var(--mud-palette-background-grey); ").ToString();
            builder.AddAttribute(index + 1, "style", style);

            builder.AddAttribute(index + 2, "class", "grey-area");
            // The filters start at index + 3, after the div and its two attributes. The method
            // returns their next index rather than a fixed offset, because the filters may use any
            // number of sequence numbers.
            int next = filters.Invoke(comp, builder, index + 3);
            builder.CloseElement();
            return next;
        }
    }

    internal static class DividerView
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // A MudDivider with no parameters uses one sequence number.
            builder.OpenComponent<MudDivider>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    internal sealed class ViewModeSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public NodeRenderFragment chartView;
        public NodeRenderFragment tableView;

        internal ViewModeSelector(NodeRenderFragment chartView, NodeRenderFragment tableView)
        {
            this.chartView = chartView;
            this.tableView = tableView;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isTableView)
        {
            // Wraps the chosen fragment in a constant, so the bound value changes only when the
            // flag changes: true selects the table and false selects the chart.
            return AValModule.constant<NodeRenderFragment>(isTableView ? tableView : chartView);
        }
    }

    internal sealed class ChartTableContainer
    {
        public ChangeableValue<bool> isTableView;
        public NodeRenderFragment chartView;
        public NodeRenderFragment tableView;

        public ChartTableContainer(ChangeableValue<bool> isTableView, NodeRenderFragment chartView, NodeRenderFragment tableView)
        {
            this.isTableView = isTableView;
            this.chartView = chartView;
            this.tableView = tableView;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            // The style declares height and overflow twice. CSS applies the later declarations,
            // height: 400px and overflow: hidden.
            builder.AddAttribute(index + 1, "style",
                "flex: 1; height: 100%; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; height: 400px; overflow: hidden; ");

            // Binding on the changeable flag gives an adaptive fragment that follows isTableView.
            var view = AValModule.bind<bool, NodeRenderFragment>(new ViewModeSelector(chartView, tableView), isTableView);
            // adapt turns the adaptive value into a fragment that renders the currently selected
            // view at index + 2, after the div and its style.
            int next = Fun.Blazor.DslAdaptive.adapt.Run(view).Invoke(comp, builder, index + 2);
            builder.CloseElement();
            return next;
        }
    }

    internal sealed class ViewModeState
    {
        public ChangeableValue<bool> isTableView;
        public NodeRenderFragment filters;
        public NodeRenderFragment chartView;
        public NodeRenderFragment tableView;

        public ViewModeState(ChangeableValue<bool> isTableView, NodeRenderFragment filters, NodeRenderFragment chartView, NodeRenderFragment tableView)
        {
            this.isTableView = isTableView;
            this.filters = filters;
            this.chartView = chartView;
            this.tableView = tableView;
        }

        /// <summary>
        /// The dialog content: the grey filter area, a divider, then the chart or the table.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Each step starts at the index returned by the previous one, so the three parts keep
            // separate, increasing sequence numbers.
            int next = new GreyAreaView(filters).Invoke(comp, builder, index);
            next = DividerView.Invoke(comp, builder, next);
            return new ChartTableContainer(isTableView, chartView, tableView).Invoke(comp, builder, next);
        }
    }

    internal sealed class ComponentFragmentInvokerB
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentFragmentInvokerB(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class DashboardState
    {
        /// <summary>
        /// Unit callback of the type that the close button handlers invoke with null.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;
        public Fun.Blazor.I18n.I18n Localizer;
        /// <summary>
        /// Changeable flag of the kind ChartTableContainer binds on: true shows tableView and false
        /// shows chartView.
        /// </summary>
        public ChangeableValue<bool> isTableView;
        /// <summary>
        /// Fragment of the kind GreyAreaView renders inside the grey filter area.
        /// </summary>
        public NodeRenderFragment filters;
        public NodeRenderFragment chartView;
        public NodeRenderFragment tableView;
    }
}
