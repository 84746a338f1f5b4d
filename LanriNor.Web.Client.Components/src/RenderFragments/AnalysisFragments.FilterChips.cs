/*
 * Helper objects that write Blazor render-tree frames for analysis filter chips, tooltips and a
 * sort-by select, using Fun.Blazor fragment delegates and MudBlazor components. Each builder's
 * Invoke takes the owning component, the RenderTreeBuilder and a sequence index, writes its frames
 * and returns the next free index, so builders can be chained by passing one's result to the next.
 * The component builders open a MudTooltip, a MudChip<string> or a MudSelect<FSharpOption<Guid>>,
 * let an attribute fragment write the parameters, and then set ChildContent to a RenderFragment
 * that replays a node fragment from sequence 0. The style classes append CSS declarations to a
 * StringBuilder in "name: value; " form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Client.Components.Analysis;

namespace RenderFragments;

internal static partial class AnalysisFragments
{
    internal sealed partial class ComponentFragment
    {
        /// <summary>
        /// Unwraps the optional owner with DefaultArg, so the fragment gets null when no component
        /// was captured. Sequence numbering restarts at 0 because this runs as a separate
        /// RenderFragment with its own frame range.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class TooltipContentBuilder
    {
        /// <summary>
        /// Node fragment that becomes the tooltip body when the TooltipContent parameter is
        /// rendered.
        /// </summary>
        public NodeRenderFragment fragment;

        public TooltipContentBuilder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Wraps comp in Some so that ComponentFragment replays the fragment with this component as
        /// its owner. It writes only the TooltipContent attribute, which uses one sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TooltipContent", (object)new RenderFragment(new ComponentFragment(fragment, owner).Invoke));
            return index + 1;
        }
    }

    internal sealed class ArrowPlacementBuilder
    {
        /// <summary>
        /// Fragment that writes the attributes that follow Arrow and Placement.
        /// </summary>
        public AttrRenderFragment render2;

        public ArrowPlacementBuilder(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        /// <summary>
        /// Writes two fixed attributes and then hands the rest of the numbering to render2,
        /// returning whatever render2 returns. Example: with index 5, Arrow is at 5, Placement at
        /// 6, and render2 starts at 7.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Arrow", true);
            int next = index + 1;
            builder.AddAttribute(next, "Placement", (object)Placement.Right);
            return render2.Invoke(comp, builder, next + 1);
        }
    }

    internal sealed class FilterTitleBuilder<T>
    {
        public IFilterDefinition<T> Definition;

        public FilterTitleBuilder(IFilterDefinition<T> definition)
        {
            Definition = definition;
        }

        /// <summary>
        /// Writes a span holding the definition's title. It uses two sequence numbers, one for the
        /// element and one for the text. Example: with index 3, the span is at 3, the text at 4,
        /// and it returns 5.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            int contentIndex = index + 1;
            builder.AddContent(contentIndex, Definition.Title);
            builder.CloseElement();
            return contentIndex + 1;
        }
    }

    internal static class ColonSeparator
    {
        /// <summary>
        /// Works the same way as FilterTitleBuilder but with a literal colon. It has no state, so
        /// it is a static method and not a captured object.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            int contentIndex = index + 1;
            builder.AddContent(contentIndex, ":");
            builder.CloseElement();
            return contentIndex + 1;
        }
    }

    internal sealed class LeadingTextBuilder
    {
        public string Text;

        public LeadingTextBuilder(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Writes one text frame with no wrapping element and uses a single sequence number. The
        /// other text builders below follow the same pattern.
        /// </summary>
        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class TrailingTextBuilder
    {
        public string Text;

        public TrailingTextBuilder(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class SeparatorTextBuilder
    {
        public string Text;

        public SeparatorTextBuilder(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class LabelTextBuilder
    {
        public string Text;

        public LabelTextBuilder(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class FilterDefinitionHolder<T>
    {
        public IFilterDefinition<T> Definition;

        public FilterDefinitionHolder(IFilterDefinition<T> definition)
        {
            Definition = definition;
        }
    }

    internal sealed class GapStyle
    {
        public string value;

        public GapStyle(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Inserts value unchanged into the CSS text, with no escaping or validation. A value that
        /// contains ";" would split the declaration.
        /// </summary>
        internal StringBuilder Invoke(StringBuilder sb)
        {
            return sb.Append("gap").Append(": ").Append(value).Append("; ");
        }
    }

    internal sealed class DisplayFlexStyle
    {
        /// <summary>
        /// Earlier style steps whose output is written before the display declaration.
        /// </summary>
        public Fun.Css.Internal.CombineKeyValue comb;

        public DisplayFlexStyle(Fun.Css.Internal.CombineKeyValue comb)
        {
            this.comb = comb;
        }

        /// <summary>
        /// Runs the combined earlier declarations first, so in the resulting style string they
        /// appear before "display: flex; ".
        /// </summary>
        internal StringBuilder Invoke(StringBuilder sb)
        {
            return comb.Invoke(sb).Append("display").Append(": ").Append("flex").Append("; ");
        }
    }

    internal sealed class FilterDefinitionState<T>
    {
        public IFilterDefinition<T> Definition;

        public FilterDefinitionState(IFilterDefinition<T> definition)
        {
            Definition = definition;
        }
    }

    internal sealed class ChildContentRenderer
    {
        public NodeRenderFragment childContent;
        public IComponent comp;

        public ChildContentRenderer(NodeRenderFragment childContent, IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        /// <summary>
        /// Replays the node fragment as the child body from sequence 0, with the component captured
        /// at construction as its owner.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed class TooltipComponentBuilder
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public TooltipComponentBuilder(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// Attribute frames must directly follow OpenComponent, so all parameters, including
        /// ChildContent, are added before CloseComponent. Example: with index 10, if the attributes
        /// use 11 and 12 and return 13, then ChildContent is at 13 and the method returns 14.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTooltip>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class ChipContentRenderer
    {
        public NodeRenderFragment childContent;
        public IComponent comp;

        public ChipContentRenderer(NodeRenderFragment childContent, IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed class ChipBuilder
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public ChipBuilder(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// Builds a MudChip&lt;string&gt; in the same order as TooltipComponentBuilder: component,
        /// then attributes, then ChildContent, then close.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudChip<string>>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChipContentRenderer(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class FlexWrapStyle
    {
        public string value;

        public FlexWrapStyle(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Writes a complete centred, wrapping flex layout plus the gap in one step. Unlike
        /// DisplayFlexStyle, it does not run any earlier combined declarations.
        /// </summary>
        internal StringBuilder Invoke(StringBuilder sb)
        {
            return sb.Append("display").Append(": ").Append("flex").Append("; ")
                .Append("flex-wrap").Append(": ").Append("wrap").Append("; ")
                .Append("justify-content").Append(": ").Append("center").Append("; ")
                .Append("align-items").Append(": ").Append("center").Append("; ")
                .Append("gap").Append(": ").Append(value).Append("; ");
        }
    }

    internal sealed partial class AnalysisSourceHolder<T>
    {
        /// <summary>
        /// Analysis source stored together with the localizer it is paired with.
        /// </summary>
        public AnalysisSource<T> source;
        public ILocalizationInterceptor mudLocalizer;

        public AnalysisSourceHolder(AnalysisSource<T> source, ILocalizationInterceptor mudLocalizer)
        {
            this.source = source;
            this.mudLocalizer = mudLocalizer;
        }
    }

    internal sealed class LabelAttributeBuilder
    {
        public string Label;

        public LabelAttributeBuilder(string label)
        {
            Label = label;
        }

        /// <summary>
        /// Sets the component's Label parameter as one attribute frame.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", (object)Label);
            return index + 1;
        }
    }

    internal sealed class SortByCallbackInvoker
    {
        /// <summary>
        /// F# setter that receives the selected option; its Unit result is discarded.
        /// </summary>
        public FSharpFunc<FSharpOption<Guid>, Unit> setSortBy;

        public SortByCallbackInvoker(FSharpFunc<FSharpOption<Guid>, Unit> setSortBy)
        {
            this.setSortBy = setSortBy;
        }

        /// <summary>
        /// Adapts the F# function into an Action so that EventCallback.Factory can wrap it.
        /// </summary>
        internal void Invoke(FSharpOption<Guid> value)
        {
            setSortBy.Invoke(value);
        }
    }

    internal sealed class SortByValueBuilder
    {
        /// <summary>
        /// Current selection; None means that no sort key is chosen.
        /// </summary>
        public FSharpOption<Guid> sortBy;
        public FSharpFunc<FSharpOption<Guid>, Unit> setSortBy;
        public AttrRenderFragment render;

        public SortByValueBuilder(FSharpOption<Guid> sortBy, FSharpFunc<FSharpOption<Guid>, Unit> setSortBy, AttrRenderFragment render)
        {
            this.sortBy = sortBy;
            this.setSortBy = setSortBy;
            this.render = render;
        }

        /// <summary>
        /// The other attributes are written first, then a two-way binding of Value and
        /// ValueChanged. The callback is created with comp as its receiver, so Blazor notifies that
        /// component after the setter runs. Example: if render returns 4, Value is at 4,
        /// ValueChanged at 5, and the method returns 6.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", (object)sortBy);
            var onChanged = EventCallback.Factory.Create<FSharpOption<Guid>>(comp, new Action<FSharpOption<Guid>>(new SortByCallbackInvoker(setSortBy).Invoke));
            builder.AddAttribute<FSharpOption<Guid>>(next + 1, "ValueChanged", onChanged);
            return next + 2;
        }
    }

    internal sealed class SortByValueAttribute
    {
        public FSharpOption<Guid> Value;

        public SortByValueAttribute(FSharpOption<Guid> value)
        {
            Value = value;
        }

        /// <summary>
        /// Sets only Value and no ValueChanged, so picking an item through this attribute alone
        /// does not report the change back.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)Value);
            return index + 1;
        }
    }

    internal sealed class ItemTextBuilder
    {
        public string Text;

        public ItemTextBuilder(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Writes an item's label as a single text frame.
        /// </summary>
        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ComponentContentRenderer
    {
        public IComponent comp;
        public NodeRenderFragment childContent;

        public ComponentContentRenderer(IComponent comp, NodeRenderFragment childContent)
        {
            this.comp = comp;
            this.childContent = childContent;
        }

        /// <summary>
        /// Behaves the same as the other child-content renderers; only the order of the constructor
        /// arguments differs.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class AnalysisItems
    {
        /// <summary>
        /// Y definitions stored as an enumerable.
        /// </summary>
        public IEnumerable<AnalysisYDefinition> items;

        public AnalysisItems(IEnumerable<AnalysisYDefinition> items)
        {
            this.items = items;
        }
    }

    internal sealed class ComponentBodyRenderer
    {
        public NodeRenderFragment childContent;
        public IComponent comp;

        public ComponentBodyRenderer(NodeRenderFragment childContent, IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        /// <summary>
        /// Child body for the select, replayed from sequence 0 with the captured component.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed class SelectBuilder
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public SelectBuilder(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// MudSelect is typed on FSharpOption&lt;Guid&gt;, so the Value and ValueChanged attributes
        /// written by the fragments must use that same type to match the component's parameters.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelect<FSharpOption<Guid>>>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBodyRenderer(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }
}
