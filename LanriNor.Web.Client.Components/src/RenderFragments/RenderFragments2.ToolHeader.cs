/*
 * Builds a tool header panel for a Blazor render tree out of adaptive values and F# function
 * objects. ToolDetailPanel opens a styled div and combines three changeable inputs through nested
 * binds: the view-image flag via PairWithSetter and ToolNumberRenderer, then the form's Number
 * field via AdaptiveNodeFactory, then shapeRefreshCount. As a result, a change to any of these
 * rebuilds the inner fragment. The smaller renderers follow the builder convention of taking a
 * starting sequence index and returning the next free one. Several of them also wrap a plain value
 * into a constant adaptive fragment.
 */
using System;
using System.Globalization;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Tool;
using I18n = Fun.Blazor.I18n.I18n;

namespace RenderFragments;

internal static partial class RenderFragments2
{
    internal sealed partial class AdaptiveNodeFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Captures everything the inner render needs except the tool number, which arrives later
        /// through Invoke when the Number field bind fires.
        /// </summary>
        internal AdaptiveNodeFactory(bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, I18n i18n, ChangeableValue<int> shapeRefreshCount, FSharpFunc<bool, Unit> setIsViewImage, bool isViewImage)
        {
            this.isEditable = isEditable;
            this.onRCStateChanged = onRCStateChanged;
            this.i18n = i18n;
            this.shapeRefreshCount = shapeRefreshCount;
            this.setIsViewImage = setIsViewImage;
            this.isViewImage = isViewImage;
        }

        /// <summary>
        /// This is the innermost bind, so it re-runs whenever shapeRefreshCount changes, while the
        /// tool number and view-image state stay fixed for this invocation.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(int toolNr)
        {
            var render = new AdaptiveRenderFactory(isEditable, onRCStateChanged, i18n, setIsViewImage, isViewImage, toolNr);
            // Gives the render factory a way to write back to shapeRefreshCount, paired with its
            // current value through the map below.
            FSharpFunc<int, Unit> setRefreshCount = new RefreshCountSetter(shapeRefreshCount);
            return AValModule.bind<Tuple<int, FSharpFunc<int, Unit>>, NodeRenderFragment>(
                render,
                AValModule.map<int, Tuple<int, FSharpFunc<int, Unit>>>(new ValueWithSetter(setRefreshCount), shapeRefreshCount));
        }
    }

    /// <summary>
    /// Sits between the view-image bind and the tool-number bind. Each time the (flag, setter) pair
    /// changes, it builds a new AdaptiveNodeFactory holding that pair.
    /// </summary>
    internal sealed class ToolNumberRenderer : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<ToolCuo, string> toolForm;
        public bool isEditable;
        public FSharpFunc<short, Unit> onRCStateChanged;
        public I18n i18n;
        public ChangeableValue<int> shapeRefreshCount;

        internal ToolNumberRenderer(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, I18n i18n, ChangeableValue<int> shapeRefreshCount)
        {
            this.toolForm = toolForm;
            this.isEditable = isEditable;
            this.onRCStateChanged = onRCStateChanged;
            this.i18n = i18n;
            this.shapeRefreshCount = shapeRefreshCount;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> viewImageState)
        {
            // Unpacks the pair built by PairWithSetter, so Item1 is the current flag and Item2 is
            // the transactional setter.
            FSharpFunc<bool, Unit> setIsViewImage = viewImageState.Item2;
            bool isViewImage = viewImageState.Item1;
            // Subscribes to the Number field, so a change of tool number produces a new inner
            // adaptive fragment without re-reading the view-image state.
            return AValModule.bind<int, NodeRenderFragment>(
                new AdaptiveNodeFactory(isEditable, onRCStateChanged, i18n, shapeRefreshCount, setIsViewImage, isViewImage),
                toolForm.UseFieldValue<int>(x => x.Number));
        }
    }

    /// <summary>
    /// Assigns a fixed value to the changeable. Invoke returns null, which is how F# represents
    /// unit.
    /// </summary>
    internal sealed class ViewImageSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isViewImage;
        public bool value;

        internal ViewImageSetter(ChangeableValue<bool> isViewImage, bool value)
        {
            this.isViewImage = isViewImage;
            this.value = value;
        }

        /// <summary>
        /// Must run inside a transaction, as done by ViewImageToggle, because adaptive changeables
        /// are written inside transactions so dependents are marked out of date.
        /// </summary>
        public override Unit Invoke(Unit _)
        {
            isViewImage.Value = value;
            return null;
        }
    }

    internal sealed class ViewImageToggle : FSharpFunc<bool, Unit>
    {
        public ChangeableValue<bool> isViewImage;

        internal ViewImageToggle(ChangeableValue<bool> isViewImage)
        {
            this.isViewImage = isViewImage;
        }

        /// <summary>
        /// Wraps each write in its own transaction, so calling this with true marks every dependent
        /// of isViewImage for re-evaluation.
        /// </summary>
        public override Unit Invoke(bool value)
        {
            return TransactionModule.transact<Unit>(new ViewImageSetter(isViewImage, value));
        }
    }

    internal sealed class PairWithSetter : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
    {
        public FSharpFunc<bool, Unit> setValue;

        internal PairWithSetter(FSharpFunc<bool, Unit> setValue)
        {
            this.setValue = setValue;
        }

        /// <summary>
        /// Keeps the setter alongside every new flag value, so downstream code receives both the
        /// state and the way to change it in one adaptive input.
        /// </summary>
        public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool value)
        {
            return new Tuple<bool, FSharpFunc<bool, Unit>>(value, setValue);
        }
    }

    /// <summary>
    /// Owns the shared inputs for the header and renders the outer container. The two
    /// ChangeableValue fields are mutated through the setters handed down, not by this class
    /// directly.
    /// </summary>
    internal sealed class ToolDetailPanel
    {
        private const string PanelStyle =
            "background-color: var(--mud-palette-tertiary); padding: 0px 20px; display: flex; align-items: center; justify-content: space-between; min-height: 48px; ";

        public AdaptiveForm<ToolCuo, string> toolForm;
        public bool isEditable;
        public FSharpFunc<short, Unit> onRCStateChanged;
        public I18n i18n;
        public ChangeableValue<bool> isViewImage;
        public ChangeableValue<int> shapeRefreshCount;

        public ToolDetailPanel(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, I18n i18n, ChangeableValue<bool> isViewImage, ChangeableValue<int> shapeRefreshCount)
        {
            this.toolForm = toolForm;
            this.isEditable = isEditable;
            this.onRCStateChanged = onRCStateChanged;
            this.i18n = i18n;
            this.isViewImage = isViewImage;
            this.shapeRefreshCount = shapeRefreshCount;
        }

        /// <summary>
        /// Uses index for the div and index+1 for its style. The adaptive content then starts at
        /// index+2, and the index it returns is passed back after closing the div. For example,
        /// starting at 10, the content begins at 12.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", PanelStyle);

            var renderToolNumber = new ToolNumberRenderer(toolForm, isEditable, onRCStateChanged, i18n, shapeRefreshCount);
            FSharpFunc<bool, Unit> setIsViewImage = new ViewImageToggle(isViewImage);
            var content = AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(
                renderToolNumber,
                AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new PairWithSetter(setIsViewImage), isViewImage));
            // Converts the nested adaptive value into a render fragment that re-renders when any
            // of the three inputs changes.
            int next = DslAdaptive.adapt.Run(content).Invoke(comp, builder, index + 2);

            // The div must be closed after the content, because the content's own elements have to
            // nest inside it.
            builder.CloseElement();
            return next;
        }
    }

    internal static class SpacingRenderer
    {
        /// <summary>
        /// Adds only an attribute, so it must be called while a component or element is still open
        /// on the builder.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Spacing", 0);
            return index + 1;
        }
    }

    internal sealed class SpanValueRenderer
    {
        public int Value;

        public SpanValueRenderer(int value)
        {
            Value = value;
        }

        /// <summary>
        /// Uses two sequence numbers, one for the span and one for its text. For example, index 5
        /// yields span 5, content 6, and returns 7.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "span");
            builder.AddContent(index + 1, Value);
            builder.CloseElement();
            return index + 2;
        }
    }

    internal sealed class ConstantNumberRenderer : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly ConstantNumberRenderer Instance = new ConstantNumberRenderer();

        internal ConstantNumberRenderer()
        {
        }

        /// <summary>
        /// The fragment is constant, so updates come only from the surrounding bind producing a new
        /// one.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(int value)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanValueRenderer(value).Invoke));
        }
    }

    internal sealed class LabelFieldRenderer
    {
        public AdaptiveForm<ToolCuo, string> toolForm;
        public I18n i18n;

        public LabelFieldRenderer(AdaptiveForm<ToolCuo, string> toolForm, I18n i18n)
        {
            this.toolForm = toolForm;
            this.i18n = i18n;
        }

        /// <summary>
        /// Shows the tool number as read-only text. Each change of Number replaces the constant
        /// span through the bind on ConstantNumberRenderer.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var toolNrView = DslAdaptive.adapt.Run(
                AValModule.bind<int, NodeRenderFragment>(ConstantNumberRenderer.Instance, toolForm.UseFieldValue<int>(x => x.Number)));

            // The label comes from the i18n key, the view is passed as a node option, and "80px"
            // is the seventh argument. Every other option is passed as null, which F# treats as
            // None.
            return LabelField.Create(
                    FSharpOption<string>.Some(i18n.tran("WT.Tool.cmtToolsNr", Array.Empty<object>())),
                    null,
                    null,
                    FSharpOption<NodeRenderFragment>.Some(toolNrView),
                    null,
                    null,
                    FSharpOption<string>.Some("80px"),
                    null,
                    null,
                    null)
                .Invoke(comp, builder, index);
        }
    }

    internal sealed class ChildContentRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ChildContentRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Starts at sequence 0 because a child RenderFragment is built in its own sequence space,
        /// independent of the parent's index.
        /// </summary>
        internal void Invoke(RenderTreeBuilder builder)
        {
            content.Invoke(comp, builder, 0);
        }
    }

    internal sealed class MudItemRenderer
    {
        public AttrRenderFragment mudItem6_4;
        public NodeRenderFragment content;

        public MudItemRenderer(AttrRenderFragment mudItem6_4, NodeRenderFragment content)
        {
            this.mudItem6_4 = mudItem6_4;
            this.content = content;
        }

        /// <summary>
        /// The attributes from mudItem6_4 begin at index+1, and ChildContent takes whatever index
        /// they return. For example, index 3 with two attributes returns 5, places ChildContent at
        /// 5, and returns 6.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudItem>(index);
            int next = mudItem6_4.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class OptionalNumberRenderer
    {
        public FSharpOption<int> Number;

        public OptionalNumberRenderer(FSharpOption<int> number)
        {
            Number = number;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "span");
            // A None option arrives as null. Some 12 prints as "12" using invariant culture, so
            // the digits do not follow the user's locale, and None prints "_".
            string text = Number != null
                ? Number.Value.ToString(CultureInfo.InvariantCulture)
                : "_";
            builder.AddContent(index + 1, text);
            builder.CloseElement();
            return index + 2;
        }
    }

    internal sealed class OptionalNumberFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly OptionalNumberFactory Instance = new OptionalNumberFactory();

        internal OptionalNumberFactory()
        {
        }

        /// <summary>
        /// Produces a constant fragment per option value, so re-rendering depends on the caller
        /// binding it to a changing source.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> number)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalNumberRenderer(number).Invoke));
        }
    }

    internal static class NoOpRenderer
    {
        /// <summary>
        /// Returns index unchanged, so nothing is emitted and the next fragment reuses the same
        /// sequence number.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    /// <summary>
    /// Holds the form, the edit flag and translations together, with no behaviour of its own.
    /// </summary>
    internal sealed class ToolFormState
    {
        public AdaptiveForm<ToolCuo, string> toolForm;
        public bool isEditable;
        public I18n i18n;

        public ToolFormState(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
        {
            this.toolForm = toolForm;
            this.isEditable = isEditable;
            this.i18n = i18n;
        }
    }

    internal sealed partial class ChildContentState
    {
        /// <summary>
        /// Holds the same pair as ChildContentRenderer, the fragment and the component it is
        /// invoked with.
        /// </summary>
        public NodeRenderFragment content;
        public IComponent comp;

        public ChildContentState(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }
    }
}
