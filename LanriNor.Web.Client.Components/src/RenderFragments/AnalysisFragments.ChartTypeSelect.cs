/*
 * Builds the render tree for a chart-type dropdown: a MudSelect over AnalysisChartType with a
 * localized label and Bar, Line and Area options, bound to a current value and a change callback.
 * ChartTypeFieldBuilder receives the (value, callback) pair and composes two chains. The attribute
 * chain runs binding, then passthrough, then label. The node chain emits the bar item, and
 * ChartTypeOptions appends the line and area items to it. Each fragment class keeps its inputs in
 * fields, and its Invoke writes frames starting at the given sequence number and returns the next
 * free one, so each fragment is handed the previous fragment's return value. Nested child content
 * is wrapped as a RenderFragment that starts its own numbering at 0. SettingsGrid and
 * GridSizeAttributes supply a MudGrid wrapper and column-size attributes.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Analysis;

namespace RenderFragments;

internal static partial class AnalysisFragments
{
    internal sealed partial class ChartTypeBinding
    {
        /// <summary>
        /// Holds the current chart type and an F# callback that receives the newly chosen value;
        /// Invoke writes them as the Value/ValueChanged pair that gives MudSelect two-way binding.
        /// </summary>
        public ChartTypeBinding(AnalysisChartType value, FSharpFunc<AnalysisChartType, Unit> callback)
        {
            this.value = value;
            this.Callback = callback;
        }

        /// <summary>
        /// Uses index and index + 1 and returns index + 2; for example, called with 1 it writes
        /// Value at 1, ValueChanged at 2 and returns 3. The EventCallback is created against comp,
        /// so that component is the receiver when the selection changes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            builder.AddAttribute<AnalysisChartType>(index + 1, "ValueChanged",
                EventCallback.Factory.Create<AnalysisChartType>(comp, new Action<AnalysisChartType>(new ChartTypeCallbackInvoker(Callback).Invoke)));
            return index + 2;
        }
    }

    /// <summary>
    /// Delegates straight to the wrapped attribute fragment and writes no frames of its own, so the
    /// sequence it returns is the wrapped one's.
    /// </summary>
    internal sealed class ContentPassthrough
    {
        public AttrRenderFragment render;

        public ContentPassthrough(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Runs the wrapped attributes first and then adds Label at the sequence they return, so the
    /// label always comes after them. With bindings at 1 and 2, the fragment returns 3, Label goes
    /// at 3, and 4 is returned.
    /// </summary>
    internal sealed class LabelledContent
    {
        public AttrRenderFragment render;
        public string label;

        public LabelledContent(AttrRenderFragment render, string label)
        {
            this.render = render;
            this.label = label;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Label", label);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the Bar option's Value attribute at one sequence number and returns the next.
    /// </summary>
    internal sealed class ChartTypeValueAttr
    {
        public AnalysisChartType value;

        public ChartTypeValueAttr(AnalysisChartType value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            return index + 1;
        }
    }

    /// <summary>
    /// Writes the option text as a single content frame and returns index + 1.
    /// </summary>
    internal sealed class TextContent
    {
        public string text;

        public TextContent(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to a plain RenderFragment for the select item's child content,
    /// restarting numbering at 0 inside that separate fragment.
    /// </summary>
    internal sealed class ItemChildContent
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ItemChildContent(NodeRenderFragment content, IComponent comp)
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
    /// Frame layout from index 1: the MudSelectItem opens at 1, its attributes start at 2 (Value at
    /// 2, returning 3), ChildContent goes at 3, and 4 is returned.
    /// </summary>
    internal sealed class BarSelectItem
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public BarSelectItem(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelectItem<AnalysisChartType>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ItemChildContent(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the Line option's Value attribute; it has the same shape as the Bar and Area value
    /// fragments.
    /// </summary>
    internal sealed class ChartTypeSelectedAttr
    {
        public AnalysisChartType value;

        public ChartTypeSelectedAttr(AnalysisChartType value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            return index + 1;
        }
    }

    /// <summary>
    /// Text node for the Line option's translated label.
    /// </summary>
    internal sealed class LabelTextNode
    {
        public string text;

        public LabelTextNode(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Child-content adapter for the Line item, numbered from 0 like the other adapters.
    /// </summary>
    internal sealed class SelectItemContent
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public SelectItemContent(NodeRenderFragment content, IComponent comp)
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
    /// Writes the same frame layout as BarSelectItem: open at index, attributes from index + 1,
    /// ChildContent at their returned sequence, then close.
    /// </summary>
    internal sealed class LineSelectItem
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public LineSelectItem(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelectItem<AnalysisChartType>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new SelectItemContent(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the Area option's Value attribute at index and returns index + 1.
    /// </summary>
    internal sealed class AreaOptionAttr
    {
        public AnalysisChartType value;

        public AreaOptionAttr(AnalysisChartType value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            return index + 1;
        }
    }

    /// <summary>
    /// Text node for the Area option's translated label.
    /// </summary>
    internal sealed class AreaTextNode
    {
        public string text;

        public AreaTextNode(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Child-content adapter for the Area item; it takes its constructor arguments in the order
    /// comp, then content.
    /// </summary>
    internal sealed class AreaItemContent
    {
        public IComponent comp;
        public NodeRenderFragment content;

        public AreaItemContent(IComponent comp, NodeRenderFragment content)
        {
            this.comp = comp;
            this.content = content;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Runs the previous fragment (the bar item) first, then appends the Line and Area items.
    /// Numbering starts at 0 inside the select's child content, so the bar item takes 0 to 2 and
    /// returns 3, the line item takes 3 to 5 and returns 6, and the area item takes 6 to 8 and
    /// returns 9.
    /// </summary>
    internal sealed class ChartTypeOptions
    {
        public Fun.Blazor.I18n.I18n i18n;
        public NodeRenderFragment previous;

        public ChartTypeOptions(Fun.Blazor.I18n.I18n i18n, NodeRenderFragment previous)
        {
            this.i18n = i18n;
            this.previous = previous;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The returned sequence is what places Line after Bar; writing Line at index instead
            // would reuse the bar item's numbers.
            int next = previous.Invoke(comp, builder, index);

            var lineValue = new AttrRenderFragment(new ChartTypeSelectedAttr(AnalysisChartType.Line).Invoke);
            // The label is translated each time this fragment renders, using the current i18n
            // state.
            string lineLabel = i18n.tran("Analysis.ChartTypes.Line", Array.Empty<object>());
            var lineText = new NodeRenderFragment(new LabelTextNode(lineLabel).Invoke);
            var lineItem = new NodeRenderFragment(new LineSelectItem(lineValue, lineText).Invoke);
            int afterLine = lineItem.Invoke(comp, builder, next);

            var areaValue = new AttrRenderFragment(new AreaOptionAttr(AnalysisChartType.Area).Invoke);
            string areaLabel = i18n.tran("Analysis.ChartTypes.Area", Array.Empty<object>());
            var areaText = new NodeRenderFragment(new AreaTextNode(areaLabel).Invoke);
            // Builds the Area item inline with the same layout as LineSelectItem: the component at
            // afterLine, Value at afterLine + 1, and ChildContent at the sequence that follows.
            builder.OpenComponent<MudSelectItem<AnalysisChartType>>(afterLine);
            int last = areaValue.Invoke(comp, builder, afterLine + 1);
            builder.AddAttribute(last, "ChildContent", new RenderFragment(new AreaItemContent(comp, areaText).Invoke));
            builder.CloseComponent();
            return last + 1;
        }
    }

    /// <summary>
    /// Adapts the options fragment to the RenderFragment given to MudSelect as ChildContent,
    /// numbering from 0.
    /// </summary>
    internal sealed class SelectContent
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public SelectContent(NodeRenderFragment content, IComponent comp)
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
    /// With index 0, MudSelect opens at 0, and the attribute chain writes Value at 1, ValueChanged
    /// at 2 and Label at 3, returning 4. ChildContent then goes at 4 and 5 is returned.
    /// </summary>
    internal sealed class ChartTypeSelect
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ChartTypeSelect(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelect<AnalysisChartType>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new SelectContent(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// An F# function object, so F# code can call it with a (value, callback) tuple. It returns the
    /// whole select as a single node fragment inside an adaptive value.
    /// </summary>
    internal sealed class ChartTypeFieldBuilder : FSharpFunc<Tuple<AnalysisChartType, FSharpFunc<AnalysisChartType, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public Fun.Blazor.I18n.I18n i18n;

        internal ChartTypeFieldBuilder(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Builds the attribute chain and the option chain, then joins them in ChartTypeSelect.
        /// Translations for the select label and the Bar option are looked up when this runs; the
        /// Line and Area labels are looked up at render time in ChartTypeOptions.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<AnalysisChartType, FSharpFunc<AnalysisChartType, Unit>> binding)
        {
            var bindingAttrs = new AttrRenderFragment(new ChartTypeBinding(binding.Item1, binding.Item2).Invoke);
            var passthrough = new AttrRenderFragment(new ContentPassthrough(bindingAttrs).Invoke);
            string label = i18n.tran("Analysis.ChartType", Array.Empty<object>());
            // LabelledContent wraps the passthrough, which wraps the binding, so the frames come
            // out as Value, ValueChanged, Label.
            var selectAttrs = new AttrRenderFragment(new LabelledContent(passthrough, label).Invoke);

            var barValue = new AttrRenderFragment(new ChartTypeValueAttr(AnalysisChartType.Bar).Invoke);
            string barLabel = i18n.tran("Analysis.ChartTypes.Bar", Array.Empty<object>());
            var barText = new NodeRenderFragment(new TextContent(barLabel).Invoke);
            var barItem = new NodeRenderFragment(new BarSelectItem(barValue, barText).Invoke);
            // Passing the bar item as the previous fragment makes Bar the first option, ahead of
            // Line and Area.
            var options = new NodeRenderFragment(new ChartTypeOptions(i18n, barItem).Invoke);

            // A constant adaptive value never changes on its own, so showing a different value or
            // callback takes another Invoke call.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ChartTypeSelect(selectAttrs, options).Invoke));
        }
    }

    /// <summary>
    /// Same role as the other child-content adapters: it hands a node fragment to a RenderFragment,
    /// numbered from 0.
    /// </summary>
    internal sealed class BarItemContent
    {
        public IComponent comp;
        public NodeRenderFragment content;

        public BarItemContent(IComponent comp, NodeRenderFragment content)
        {
            this.comp = comp;
            this.content = content;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class SettingsGridContent
    {
        /// <summary>
        /// These fields are captured so the grid's child content can use the form, the translator
        /// and the owning component.
        /// </summary>
        public AdaptiveForm<AnalysisSettings, string> settingsForm;
        public Fun.Blazor.I18n.I18n i18n;
        public IComponent comp;

        public SettingsGridContent(AdaptiveForm<AnalysisSettings, string> settingsForm, Fun.Blazor.I18n.I18n i18n, IComponent comp)
        {
            this.settingsForm = settingsForm;
            this.i18n = i18n;
            this.comp = comp;
        }
    }

    /// <summary>
    /// Opens a MudGrid at index, gives it child content from SettingsGridContent at index + 1,
    /// closes it, and returns index + 2.
    /// </summary>
    internal sealed class SettingsGrid
    {
        public AdaptiveForm<AnalysisSettings, string> settingsForm;
        public Fun.Blazor.I18n.I18n i18n;

        public SettingsGrid(AdaptiveForm<AnalysisSettings, string> settingsForm, Fun.Blazor.I18n.I18n i18n)
        {
            this.settingsForm = settingsForm;
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudGrid>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new SettingsGridContent(settingsForm, i18n, comp).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Writes xs = 4 at index and md = 3 at index + 1, then returns index + 2. On MudBlazor's
    /// 12-column grid these spans are a third of a row on extra-small screens and a quarter from
    /// medium up.
    /// </summary>
    internal static class GridSizeAttributes
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "xs", 4);
            int next = index + 1;
            builder.AddAttribute(next, "md", 3);
            return next + 1;
        }
    }
}
