/*
 * Builds the Blazor render-tree pieces for a general configuration view: a numeric logout-timeout
 * field, subtitle-styled MudText labels, and MudExpansionPanels whose title and body come from
 * passed-in fragments. Each Invoke takes the owning component, the builder and a starting sequence
 * index, writes its frames and returns the next free index, so fragments chain by passing one's
 * result into the next. Nested content is adapted to plain RenderFragment delegates that capture
 * the component and restart numbering at 0. The cost-centers and audioes groups repeat the general
 * group's shape with their own configuration fragments.
 */
namespace LanriNor.Client.Logistics.SmartBooker;

using System;
using Fun.Blazor;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

public static partial class GeneralConfigView
{
    internal sealed class CombinedFragment
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public CombinedFragment(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// Runs render first and hands its returned index to render2, so the two write consecutive
        /// sequence numbers; e.g. starting at 5, if render writes two attributes it returns 7 and
        /// render2 starts at 7.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Captures the disabled flag, translator and value binding so they are available when the
    /// field is rendered later.
    /// </summary>
    internal sealed class LogoutTimeoutField
    {
        public bool isDisabled;
        public I18n i18n;
        /// <summary>
        /// Holds the current value in Item1 and the setter called with a new value in Item2.
        /// </summary>
        public Tuple<int, FSharpFunc<int, Unit>> binding;

        public LogoutTimeoutField(bool isDisabled, I18n i18n, Tuple<int, FSharpFunc<int, Unit>> binding)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
            this.binding = binding;
        }

        /// <summary>
        /// The component takes sequence number index and its attributes start at index + 1; e.g.
        /// index 10 with attributes returning 14 puts Disabled at 14 and returns 15.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudNumericField<int>>(index);
            // The visible label is resolved through the translation key at render time.
            string label = i18n.tran("Widgets.Logistics.GeneralConfig.LogoutTimeOut", Array.Empty<object>());
            var labelAttribute = new AttrRenderFragment(new TextLabelAttribute(label).Invoke);
            // The label fragment is wrapped by FullWidthAttribute, so both are written by one
            // call.
            var labelWithWidth = new AttrRenderFragment(new FullWidthAttribute(labelAttribute).Invoke);
            var valueBinding = new AttrRenderFragment(new IntValueBinding(binding.Item1, binding.Item2).Invoke);
            // Label/width attributes are written before the value binding because CombinedFragment
            // orders them that way.
            var attributes = new AttrRenderFragment(new CombinedFragment(labelWithWidth, valueBinding).Invoke);
            int next = attributes.Invoke(comp, builder, index + 1);
            // Disabled is added last, at the index the combined attributes returned, and
            // CloseComponent must follow every attribute of this component.
            builder.AddAttribute(next, "Disabled", isDisabled);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Acts as an F# function that turns a (value, setter) binding into a node, letting the binding
    /// machinery build the field from the current binding.
    /// </summary>
    internal sealed class LogoutTimeoutBinding : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public I18n i18n;

        internal LogoutTimeoutBinding(bool isDisabled, I18n i18n)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
        }

        /// <summary>
        /// Wraps a fresh field in a constant adaptive value, so the node depends only on the
        /// binding passed in this call; a new binding yields a new constant.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int, FSharpFunc<int, Unit>> binding)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new LogoutTimeoutField(isDisabled, i18n, binding).Invoke));
        }
    }

    internal static class TitleTypo
    {
        /// <summary>
        /// Writes a single attribute frame and uses exactly one sequence slot, so it can sit in an
        /// attribute chain before other attributes.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", Typo.subtitle1);
            return index + 1;
        }
    }

    internal sealed class ContentText
    {
        public string Text;

        public ContentText(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// Emits the text as one content frame, taking one sequence slot; it is meant as a child,
        /// not an attribute, fragment.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment, which only receives a builder, by
    /// carrying the outer component along.
    /// </summary>
    internal sealed class ContentFragmentWrapper
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ContentFragmentWrapper(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Numbering restarts at 0 inside the delegate, independent of the outer index.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class LabeledText
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public LabeledText(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Attributes come right after OpenComponent, as Blazor requires attribute frames before
        /// any other frames of a component, and ChildContent is passed as the last attribute at the
        /// index they return.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentFragmentWrapper(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Keeps the component as an option so the fragment can also be rendered with no component.
    /// </summary>
    internal sealed class OptionalComponentRenderer2
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentRenderer2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg yields the captured component when it is Some and null when it is None,
            // so the fragment must tolerate a null component.
            fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class TitleContentBuilder
    {
        public NodeRenderFragment fragment;

        public TitleContentBuilder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Adds only the TitleContent attribute and no component frame, so it belongs inside an
        /// expansion panel's attribute chain; the component is always wrapped as Some here, so the
        /// title fragment receives it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new OptionalComponentRenderer2(fragment, component).Invoke));
            return index + 1;
        }
    }

    internal sealed class CostCentersPanelContent
    {
        public NodeRenderFragment costCentersConfig;
        public IComponent comp;

        public CostCentersPanelContent(NodeRenderFragment costCentersConfig, IComponent comp)
        {
            this.costCentersConfig = costCentersConfig;
            this.comp = comp;
        }

        /// <summary>
        /// Renders the cost-centers configuration as the panel body with the outer component and
        /// its own numbering from 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            costCentersConfig.Invoke(comp, tb, 0);
        }
    }

    internal sealed class CostCentersExpansionPanel
    {
        public NodeRenderFragment costCentersConfig;
        public AttrRenderFragment attributes;

        public CostCentersExpansionPanel(NodeRenderFragment costCentersConfig, AttrRenderFragment attributes)
        {
            this.costCentersConfig = costCentersConfig;
            this.attributes = attributes;
        }

        /// <summary>
        /// Panel attributes such as the title are written first, then ChildContent at the returned
        /// index; the method returns one past that slot for the next sibling.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudExpansionPanel>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new CostCentersPanelContent(costCentersConfig, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class CostCentersTypo
    {
        /// <summary>
        /// Same single-slot Typo attribute as the general group, so cost-center titles use the same
        /// subtitle style.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", Typo.subtitle1);
            return index + 1;
        }
    }

    internal sealed class CostCentersContentText
    {
        public string Text;

        public CostCentersContentText(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// Emits the text as one content frame and returns the following index.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class CostCentersContentWrapper
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public CostCentersContentWrapper(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Lets the MudText body reuse the outer component while numbering from 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class CostCentersLabeledText
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public CostCentersLabeledText(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Attributes must precede ChildContent here too; the returned index is one past the
        /// ChildContent slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new CostCentersContentWrapper(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class CostCentersOptionalRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public CostCentersOptionalRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // A None component reaches the fragment as null.
            fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class CostCentersTitleBuilder
    {
        public NodeRenderFragment fragment;

        public CostCentersTitleBuilder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Always passes the component as Some, so the title fragment never sees null from this
        /// path.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new CostCentersOptionalRenderer(fragment, component).Invoke));
            return index + 1;
        }
    }

    internal sealed class AudioesPanelContent
    {
        public NodeRenderFragment audioesConfig;
        public IComponent comp;

        public AudioesPanelContent(NodeRenderFragment audioesConfig, IComponent comp)
        {
            this.audioesConfig = audioesConfig;
            this.comp = comp;
        }

        /// <summary>
        /// Renders the audioes configuration as the panel body with the outer component and
        /// numbering from 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            audioesConfig.Invoke(comp, tb, 0);
        }
    }

    internal sealed class AudioesExpansionPanel
    {
        public NodeRenderFragment audioesConfig;
        public AttrRenderFragment attributes;

        public AudioesExpansionPanel(NodeRenderFragment audioesConfig, AttrRenderFragment attributes)
        {
            this.audioesConfig = audioesConfig;
            this.attributes = attributes;
        }

        /// <summary>
        /// Mirrors the cost-centers panel: attributes at index + 1 onward, ChildContent at the
        /// returned index, result one past it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudExpansionPanel>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new AudioesPanelContent(audioesConfig, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class AudioesTypo
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Single-slot Typo attribute giving audioes titles the same subtitle style.
            builder.AddAttribute(index, "Typo", Typo.subtitle1);
            return index + 1;
        }
    }

    internal sealed class AudioesContentText
    {
        public string Text;

        public AudioesContentText(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// One content frame for the text; the returned index is the next free slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class AudioesContentWrapper
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public AudioesContentWrapper(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Carries the outer component into the MudText body, which restarts numbering at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class AudioesLabeledText
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public AudioesLabeledText(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Attributes first, then ChildContent at the returned index, matching the other
        /// labeled-text builders.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new AudioesContentWrapper(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }
}
