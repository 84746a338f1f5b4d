/*
 * Builds pieces of a Blazor render tree for a MudBlazor grid layout by writing frames straight
 * into a RenderTreeBuilder. Every Invoke follows one protocol: it receives the component and the
 * next free sequence number, writes its frames from that number on, and returns the first number
 * it left unused, so fragments can be chained. The MudGrid and MudItem fragments open a component,
 * let an attribute fragment write at index + 1, attach child content through a small invoker
 * object, and close the component. The factory singletons turn a double, or an optional double,
 * into a constant adaptive NodeRenderFragment that renders the number inside a span.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;

namespace RenderFragments
{
    internal static partial class ComponentFragments
    {
        internal sealed partial class MudGridFragment
        {
            /// <summary>
            /// Sequence numbers run: the component frame at index, then whatever _arg1_0 writes
            /// from index + 1, then ChildContent at the number _arg1_0 returns. The method returns
            /// one past ChildContent. For example, at index 4, if _arg1_0 writes one attribute at 5
            /// and returns 6, ChildContent goes at 6 and the method returns 7.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudGrid>(index);
                int next = _arg1_0.Invoke(comp, builder, index + 1);
                // ChildContent is added after the other attributes and before CloseComponent,
                // because Blazor only accepts attribute frames while the component frame is still
                // open.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentTrigger(_arg1_1, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Writes a single attribute and no element, so it only makes sense right after an
        /// OpenComponent, for example as the attribute step of the grid fragment.
        /// </summary>
        internal static class SpacingFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Spacing is set to the fixed value 0, boxed as an int, and takes exactly one
                // sequence number.
                builder.AddAttribute(index, "Spacing", (object)0);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders one double as the text of a span element, using two sequence numbers.
        /// </summary>
        internal sealed class SpanDoubleFragment
        {
            public double Value;

            public SpanDoubleFragment(double value)
            {
                Value = value;
            }

            /// <summary>
            /// For index 5 the span opens at 5 and the text goes at 6, and the method returns 7.
            /// The element name comes from the DSL's span builder instead of a literal tag.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                // The double is boxed and written as text content, not as markup.
                builder.AddContent(contentIndex, (object)Value);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// An F# function object that maps a double to an adaptive value holding a span fragment
        /// for that number.
        /// </summary>
        internal sealed class SpanDoubleFactory : FSharpFunc<double, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanDoubleFactory()
            {
            }

            /// <summary>
            /// AValModule.constant produces a value that never changes, so each call gives a new
            /// fixed fragment for v and nothing re-renders it when v changes elsewhere.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(double v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanDoubleFragment(v).Invoke));
            }

            /// <summary>
            /// There is one shared instance. The class has no fields, so a single instance can be
            /// reused by every caller.
            /// </summary>
            internal static readonly SpanDoubleFactory Instance = new SpanDoubleFactory();
        }

        /// <summary>
        /// A fragment that writes nothing. It returns index unchanged, so the next fragment in a
        /// chain starts at the same sequence number.
        /// </summary>
        internal static class EmptyFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormState
        {
            /// <summary>
            /// The constructor stores the form, the editable flag and the translations as given.
            /// The form and translations are held by reference.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;
            public Fun.Blazor.I18n.I18n Translations;

            public PartFormState(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
                Translations = translations;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment and its component to the RenderFragment delegate shape,
        /// which takes only a builder.
        /// </summary>
        internal sealed class ContentInvoker2
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ContentInvoker2(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// Numbering restarts at 0 because this delegate runs as the child content's own
            /// fragment when MudItem renders it, not inside the caller's sequence range. The int
            /// the content returns is discarded.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Wraps content in a MudItem component. Attributes come from itemAttributes, and the
        /// content becomes the item's ChildContent.
        /// </summary>
        internal sealed class MudItemFragment
        {
            public AttrRenderFragment itemAttributes;
            public NodeRenderFragment content;

            public MudItemFragment(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.itemAttributes = itemAttributes;
                this.content = content;
            }

            /// <summary>
            /// This uses the same sequence scheme as the grid. For index 10, if itemAttributes
            /// writes at 11 and 12 and returns 13, then ChildContent takes 13 and the method
            /// returns 14. If itemAttributes is an empty fragment, it returns 11 unchanged,
            /// ChildContent takes 11, and the method returns 12.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudItem>(index);
                int next = itemAttributes.Invoke(comp, builder, index + 1);
                // A fresh invoker captures content and comp on each render, so the child delegate
                // always renders with the component passed to this call.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentInvoker2(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Same rendering as SpanDoubleFragment: a span holding the double as text, two sequence
        /// numbers used.
        /// </summary>
        internal sealed class SpanDoubleFragmentTwo
        {
            public double Value;

            public SpanDoubleFragmentTwo(double value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                builder.AddContent(contentIndex, (object)Value);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Maps a double to a constant adaptive span fragment built from SpanDoubleFragmentTwo.
        /// Instance is the shared object.
        /// </summary>
        internal sealed class SpanDoubleFactoryTwo : FSharpFunc<double, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanDoubleFactoryTwo()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(double v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanDoubleFragmentTwo(v).Invoke));
            }

            internal static readonly SpanDoubleFactoryTwo Instance = new SpanDoubleFactoryTwo();
        }

        /// <summary>
        /// Writes nothing and returns index as is.
        /// </summary>
        internal static class EmptyFragmentTwo
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormStateTwo
        {
            /// <summary>
            /// Holds the form, the editable flag and the translations exactly as they are passed to
            /// the constructor.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;
            public Fun.Blazor.I18n.I18n Translations;

            public PartFormStateTwo(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
                Translations = translations;
            }
        }

        /// <summary>
        /// Turns content plus component into a RenderFragment that starts numbering at 0 and
        /// ignores the returned index.
        /// </summary>
        internal sealed class ContentInvokerTwo
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ContentInvokerTwo(NodeRenderFragment content, IComponent comp)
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
        /// Renders a MudItem: the component at index, attributes from index + 1, ChildContent at
        /// the number the attributes return, and that number plus one is returned.
        /// </summary>
        internal sealed class MudItemFragmentTwo
        {
            public AttrRenderFragment itemAttributes;
            public NodeRenderFragment content;

            public MudItemFragmentTwo(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.itemAttributes = itemAttributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudItem>(index);
                int next = itemAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentInvokerTwo(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the double as span text and returns index + 2.
        /// </summary>
        internal sealed class SpanDoubleFragmentThree
        {
            public double Value;

            public SpanDoubleFragmentThree(double value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                builder.AddContent(contentIndex, (object)Value);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Wraps each double in a constant adaptive value whose fragment renders it through
        /// SpanDoubleFragmentThree.
        /// </summary>
        internal sealed class SpanDoubleFactoryThree : FSharpFunc<double, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanDoubleFactoryThree()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(double v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanDoubleFragmentThree(v).Invoke));
            }

            internal static readonly SpanDoubleFactoryThree Instance = new SpanDoubleFactoryThree();
        }

        /// <summary>
        /// A no-op fragment. The caller keeps its sequence number.
        /// </summary>
        internal static class EmptyFragmentThree
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormStateThree
        {
            /// <summary>
            /// Holds the form, the editable flag and the translations as given.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;
            public Fun.Blazor.I18n.I18n Translations;

            public PartFormStateThree(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
                Translations = translations;
            }
        }

        /// <summary>
        /// Replays content into the child builder from sequence 0, using the stored component.
        /// </summary>
        internal sealed class ContentInvokerThree
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ContentInvokerThree(NodeRenderFragment content, IComponent comp)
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
        /// A MudItem wrapper with the same sequence arithmetic as MudItemFragment. ChildContent
        /// must follow the attribute frames while the component is still open.
        /// </summary>
        internal sealed class MudItemFragmentThree
        {
            public AttrRenderFragment itemAttributes;
            public NodeRenderFragment content;

            public MudItemFragmentThree(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.itemAttributes = itemAttributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudItem>(index);
                int next = itemAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentInvokerThree(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders an F# option of double inside a span, falling back to zero when no value is
        /// present.
        /// </summary>
        internal sealed class OptionalDoubleFragment
        {
            public FSharpOption<double> OptionalValue;

            public OptionalDoubleFragment(FSharpOption<double> optionalValue)
            {
                OptionalValue = optionalValue;
            }

            /// <summary>
            /// An F# None option is represented as null at runtime, which is why the null test
            /// below acts as the None case.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                // If OptionalValue is Some 2.5, the span shows 2.5. If it is None, the span shows
                // 0, so a missing value and a real zero look the same on screen.
                double value = OptionalValue != null ? OptionalValue.Value : 0d;
                builder.AddContent(contentIndex, (object)value);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// An F# function that takes an optional double and returns a constant adaptive fragment. A
        /// None input is passed on and rendered as 0.
        /// </summary>
        internal sealed class OptionalDoubleFactory : FSharpFunc<FSharpOption<double>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal OptionalDoubleFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<double> v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalDoubleFragment(v).Invoke));
            }

            internal static readonly OptionalDoubleFactory Instance = new OptionalDoubleFactory();
        }

        /// <summary>
        /// Returns index untouched and writes no frames.
        /// </summary>
        internal static class EmptyFragmentFour
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormStateFour
        {
            /// <summary>
            /// Holds the form, the editable flag and the translations as given.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;
            public Fun.Blazor.I18n.I18n Translations;

            public PartFormStateFour(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
                Translations = translations;
            }
        }

        /// <summary>
        /// Adapts content and its component to a builder-only RenderFragment. Numbering starts at
        /// 0.
        /// </summary>
        internal sealed class ContentInvokerFour
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ContentInvokerFour(NodeRenderFragment content, IComponent comp)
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
        /// Opens a MudItem, lets itemAttributes write from index + 1, attaches content as
        /// ChildContent at the returned number, and returns one past it.
        /// </summary>
        internal sealed class MudItemFragmentFour
        {
            public AttrRenderFragment itemAttributes;
            public NodeRenderFragment content;

            public MudItemFragmentFour(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.itemAttributes = itemAttributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudItem>(index);
                int next = itemAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentInvokerFour(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Shows an optional double in a span. None, which is null at runtime, is shown as 0, and
        /// the method returns index + 2.
        /// </summary>
        internal sealed class OptionalDoubleFragmentTwo
        {
            public FSharpOption<double> OptionalValue;

            public OptionalDoubleFragmentTwo(FSharpOption<double> optionalValue)
            {
                OptionalValue = optionalValue;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                double value = OptionalValue != null ? OptionalValue.Value : 0d;
                builder.AddContent(contentIndex, (object)value);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Maps an optional double to a constant adaptive fragment rendered by
        /// OptionalDoubleFragmentTwo.
        /// </summary>
        internal sealed class OptionalDoubleFactoryTwo : FSharpFunc<FSharpOption<double>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal OptionalDoubleFactoryTwo()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<double> v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalDoubleFragmentTwo(v).Invoke));
            }

            internal static readonly OptionalDoubleFactoryTwo Instance = new OptionalDoubleFactoryTwo();
        }

        /// <summary>
        /// A fragment that adds nothing and leaves the sequence number where it was.
        /// </summary>
        internal static class EmptyFragmentFive
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormStateFive
        {
            /// <summary>
            /// Holds the form, the editable flag and the translations as given.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;
            public Fun.Blazor.I18n.I18n Translations;

            public PartFormStateFive(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
                Translations = translations;
            }
        }

        /// <summary>
        /// Works like the other content invokers, but its constructor takes the component first and
        /// the content second, so swapping the arguments at a call site will not compile.
        /// </summary>
        internal sealed class ContentInvokerFive
        {
            public IComponent comp;
            public NodeRenderFragment content;

            public ContentInvokerFive(IComponent comp, NodeRenderFragment content)
            {
                this.comp = comp;
                this.content = content;
            }

            /// <summary>
            /// Renders content into the child builder from sequence 0 and discards the index it
            /// returns.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }
    }
}
