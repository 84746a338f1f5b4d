/*
 * Renders a job's tool-allocation panel as Blazor render-tree frames using Fun.Blazor's
 * index-threading delegates. Each fragment takes the component, the RenderTreeBuilder and a
 * starting sequence number, writes its frames, and returns the next free number for the following
 * fragment. JobAllocationPanel is the top-level renderer: it writes two nested divs, a style, an
 * adaptive switch bound to showAffectedToolsOnly, a spacer and divider, and then an adaptive list
 * rebuilt from the allocations value through AllocationListBuilder. The attribute, component and
 * combiner classes wrap or chain fragments so their sequence numbers never overlap.
 * AllocationPredicate returns true for allocations that have a neededTool or the offload flag.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using LanriNor.Client.Process;

using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
namespace ToolDuploColumns
{
    internal static partial class AllocationColumns2
    {
        /// <summary>
        /// Adds an OnClick handler after a wrapped attribute fragment, carrying the job context
        /// into a JobDialogState created on each render.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClickableAttrFragment
        {
            public int jobId;

            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public IComponentHook hook;

            /// <summary>
            /// A LoadingState value taken when this fragment was built, not the ChangeableValue
            /// held by JobAllocationPanel, so the handler sees the state from that moment.
            /// </summary>
            public LoadingState<FSharpList<MachiningToolLean.Allocation>> allocations;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ClickableAttrFragment(int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, LoadingState<FSharpList<MachiningToolLean.Allocation>> allocations, AttrRenderFragment render)
            {
                this.jobId = jobId;
                this.onClose = onClose;
                this.onFinished = onFinished;
                this.hook = hook;
                this.allocations = allocations;
                this.render = render;
            }

            /// <summary>
            /// Runs the wrapped attributes first and places OnClick at the number they return. For
            /// example, starting at 5 with two wrapped attributes, render returns 7, OnClick takes
            /// 7 and 8 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render(comp, builder, index);
                // Passing comp as the callback receiver makes Blazor re-render that component
                // after the handler's task completes; the JobDialogState is rebuilt on every
                // render, so it always holds this fragment's field values.
                builder.AddAttribute(num, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Func<MouseEventArgs, Task>(new JobDialogState(jobId, onClose, onFinished, hook, allocations).Invoke)));
                return num + 1;
            }
        }

        /// <summary>
        /// Appends a StartIcon attribute after the wrapped attributes, using one sequence number
        /// past whatever they consumed.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IconAttrFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public IconAttrFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render(comp, builder, index);
                // The icon is passed as raw SVG path markup in a string, which is the form
                // MudBlazor icon parameters accept.
                builder.AddAttribute(num, "StartIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 18v-2H8V4h2L7 1 4 4h2v2H2v2h4v8c0 1.1.9 2 2 2h8v2h-2l3 3 3-3h-2v-2h4zM10 8h6v6h2V8c0-1.1-.9-2-2-2h-6v2z\"/>");
                return num + 1;
            }
        }

        /// <summary>
        /// Writes a single text frame and so consumes exactly one sequence number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public TextContentFragment(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                // The text is added as content, so Blazor encodes it rather than treating it as
                // markup.
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate, which receives only a
        /// builder; the component is captured here because the delegate has no parameter for it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ChildContentRenderer(NodeRenderFragment children, IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content gets its own frame region, so its numbering restarts at 0; the
                // returned number is discarded because nothing follows in that region.
                int num = children(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudButton: the attributes come first, and the children are passed as the
        /// ChildContent parameter instead of being written inline.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudButtonFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public MudButtonFragment(AttrRenderFragment attrs, NodeRenderFragment children)
            {
                this.attrs = attrs;
                this.children = children;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame takes index itself, so the attributes start at index+1;
                // Blazor requires attributes to come directly after the open frame and before any
                // child frames.
                builder.OpenComponent<MudButton>(index);
                int num = attrs(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent", (MulticastDelegate)new RenderFragment(new ChildContentRenderer(children, comp).Invoke));
                builder.CloseComponent();
                // For example, with index 3 and two attributes, OpenComponent uses 3, the
                // attributes use 4 and 5, ChildContent uses 6, and 7 is returned.
                return num + 1;
            }
        }

        /// <summary>
        /// Writes Color=Error and then the given Text as two attributes, returning index+2.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColoredTextAttributes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public ColoredTextAttributes(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)Color.Error);
                int num = index + 1;
                builder.AddAttribute(num, "Text", (object)Text);
                return num + 1;
            }
        }

        /// <summary>
        /// A stateless renderer for a MudIcon with Color.Error and a fixed icon. It uses index,
        /// index+1 and index+2 and returns index+3.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class MudIconFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIcon>(index);
                int num;
                int num2 = index + 1;
                builder.AddAttribute(num2, "Color", (object)Color.Error);
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>");
                num = num3 + 1;
                // The frame is closed after both attributes, because attributes may only follow
                // the open frame directly.
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Performs the same adaptation as ChildContentRenderer for the tooltip's ChildContent,
        /// restarting numbering at 0 inside its own region.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TooltipContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public TooltipContentRenderer(NodeRenderFragment children, IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = children(comp, tb, 0);
            }
        }

        /// <summary>
        /// Follows the same pattern as MudButtonFragment for a MudTooltip: open at index,
        /// attributes from index+1, ChildContent at the number they return, and that number plus
        /// one returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudTooltipFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public MudTooltipFragment(AttrRenderFragment attrs, NodeRenderFragment children)
            {
                this.attrs = attrs;
                this.children = children;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTooltip>(index);
                int num = attrs(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent", (MulticastDelegate)new RenderFragment(new TooltipContentRenderer(children, comp).Invoke));
                builder.CloseComponent();
                return num + 1;
            }
        }

        /// <summary>
        /// Writes nothing and returns the index unchanged, so it can stand in as a no-op attribute
        /// fragment without shifting any numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class EmptyAttrFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        /// <summary>
        /// Chains two fragments so that render2 starts where render1 stopped, which keeps their
        /// sequence numbers from colliding.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequenceFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render2;

            public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // For example, if render1 starts at 10 and writes three frames, it returns 13;
                // render2 starts at 13, and whatever it returns becomes the result.
                return render2(comp, builder, render1(comp, builder, index));
            }
        }

        /// <summary>
        /// A curried form of SequenceFragment: it holds render1 and, when given render2, returns
        /// their chained fragment.
        /// </summary>
        [Serializable]
        internal sealed class SequenceCombiner : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;

            [DebuggerNonUserCode]
            internal SequenceCombiner(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequenceFragment(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Given render1, produces an adaptive fragment that always renders render1 followed by the
        /// current value of Source.
        /// </summary>
        [Serializable]
        internal sealed class AdaptiveSequenceMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IAdaptiveValue<NodeRenderFragment> Source;

            [DebuggerNonUserCode]
            internal AdaptiveSequenceMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                this.Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                // AVal.map recomputes the combination whenever Source changes, while render1 stays
                // fixed for the lifetime of this adaptive value.
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new SequenceCombiner(render1), Source);
            }
        }

        /// <summary>
        /// Returns the index unchanged and writes no frames, so it works as an empty node fragment.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class EmptyNodeFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        /// <summary>
        /// Behaves the same as SequenceFragment: render1 runs first and render2 continues from the
        /// number it returns.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OrderedSequenceFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render2;

            public OrderedSequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, render1(comp, builder, index));
            }
        }

        /// <summary>
        /// Behaves the same as SequenceCombiner, pairing a held render1 with a supplied render2
        /// through OrderedSequenceFragment.
        /// </summary>
        [Serializable]
        internal sealed class OrderedSequenceCombiner : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;

            [DebuggerNonUserCode]
            internal OrderedSequenceCombiner(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new OrderedSequenceFragment(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Behaves the same as AdaptiveSequenceMapper, mapping Source so that render1 always comes
        /// before its current fragment.
        /// </summary>
        [Serializable]
        internal sealed class OrderedAdaptiveMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IAdaptiveValue<NodeRenderFragment> Source;

            [DebuggerNonUserCode]
            internal OrderedAdaptiveMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                this.Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new OrderedSequenceCombiner(render1), Source);
            }
        }

        [Serializable]
        internal sealed partial class AllocationListBuilder : FSharpFunc<LoadingState<FSharpList<MachiningToolLean.Allocation>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// JobAllocationPanel copies these fields in on each render; the builder is the
            /// function bound over allocations, so every change to that value runs it with the new
            /// LoadingState.
            /// </summary>
            public int jobId;

            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n Translator;

            /// <summary>
            /// Carried through unchanged from JobAllocationPanel.
            /// </summary>
            public bool useRealDuplo;

            [DebuggerNonUserCode]
            internal AllocationListBuilder(int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, Fun.Blazor.I18n.I18n translator, bool useRealDuplo)
            {
                this.jobId = jobId;
                this.onClose = onClose;
                this.onFinished = onFinished;
                this.hook = hook;
                this.Translator = translator;
                this.useRealDuplo = useRealDuplo;
            }
        }

        /// <summary>
        /// Holds the job context and two changeable values; Invoke writes the whole panel, and only
        /// its adaptive parts update when those values change.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class JobAllocationPanel
        {
            public int jobId;

            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n Translator;

            public bool useRealDuplo;

            /// <summary>
            /// The allocation list area is bound to this value, so setting it rebuilds that area
            /// through AllocationListBuilder.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;

            /// <summary>
            /// Read by the switch through ValueAndSetterPairer and written back through
            /// ShowAffectedToolsSetter.
            /// </summary>
            public ChangeableValue<bool> showAffectedToolsOnly;

            public JobAllocationPanel(int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, Fun.Blazor.I18n.I18n translator, bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<bool> showAffectedToolsOnly)
            {
                this.jobId = jobId;
                this.onClose = onClose;
                this.onFinished = onFinished;
                this.hook = hook;
                this.Translator = translator;
                this.useRealDuplo = useRealDuplo;
                this.allocations = allocations;
                this.showAffectedToolsOnly = showAffectedToolsOnly;
            }

            /// <summary>
            /// The outer div takes index and the inner div takes index+1; every later frame
            /// continues from the number returned by the step before it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int num;
                int num2 = index + 1;
                builder.OpenElement(num2, ((IElementBuilder)DslElements_generated.div).Name);
                int num3;
                int sequence = num2 + 1;
                int num4;
                // The StringBuilder is rented from a shared pool, and the finally block returns it
                // even if building the style throws.
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    RenderTreeBuilder renderTreeBuilder = builder;
                    int sequence2 = sequence;
                    string name = "style";
                    // Formatting with the invariant culture keeps the number independent of the
                    // user's locale, producing "8px".
                    string text = 8.ToString(null, CultureInfo.InvariantCulture) + "px";
                    // CombineKeyValue runs FlexGapStyle over the pooled builder so its declaration
                    // is written first, and the padding declaration is appended after it.
                    StringBuilder styleBuilder = new Fun.Css.Internal.CombineKeyValue(new FlexGapStyle(text).Invoke).Invoke(stringBuilder);
                    // The final style is whatever FlexGapStyle wrote, followed by "padding: 10px;
                    // ".
                    renderTreeBuilder.AddAttribute(sequence2, name, styleBuilder.Append("padding").Append(": ").Append(10).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                // The style attribute consumed a single sequence number.
                num4 = sequence + 1;
                DslAdaptive.AdaptiviewBuilder adaptiviewBuilder = DslAdaptive.adapt;
                ShowAffectedSwitchFactory switchFactory = new ShowAffectedSwitchFactory(Translator);
                FSharpFunc<bool, Unit> setter = new ShowAffectedToolsSetter(showAffectedToolsOnly);
                // The flag is paired with its setter, and the pair is bound to the switch factory;
                // adapt.Run turns the resulting adaptive fragment into one that re-renders when
                // the flag changes.
                NodeRenderFragment switchFragment = adaptiviewBuilder.Run(AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(switchFactory, AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new ValueAndSetterPairer(setter), showAffectedToolsOnly)));
                int num5 = switchFragment(comp, builder, num4);
                // The spacer takes the number the switch returned, and the divider takes the one
                // after it.
                builder.OpenComponent<MudSpacer>(num5);
                builder.CloseComponent();
                int num6 = num5 + 1;
                builder.OpenComponent<MudDivider>(num6);
                int item;
                int num7;
                int sequence3 = num6 + 1;
                // FlexItem and Vertical are added before CloseComponent, because a component's
                // attributes must precede its closing.
                builder.AddAttribute(sequence3, "FlexItem", (object)true);
                int sequence4 = sequence3 + 1;
                builder.AddAttribute(sequence4, "Vertical", (object)true);
                num7 = sequence4 + 1;
                builder.CloseComponent();
                item = num7;
                // A new AllocationListBuilder is created on each render, capturing the current
                // field values, and the list continues numbering after the divider.
                num3 = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<FSharpList<MachiningToolLean.Allocation>>, NodeRenderFragment>(new AllocationListBuilder(jobId, onClose, onFinished, hook, Translator, useRealDuplo), allocations)).Invoke(comp, builder, item);
                // Closes the inner div and then the outer one; the number where the list stopped
                // is returned to the caller.
                builder.CloseElement();
                num = num3;
                builder.CloseElement();
                return num;
            }
        }

        /// <summary>
        /// A stateless predicate on an allocation, so one shared Instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class AllocationPredicate : FSharpFunc<MachiningToolLean.Allocation, bool>
        {
            [DebuggerNonUserCode]
            internal AllocationPredicate()
            {
            }

            public override bool Invoke(MachiningToolLean.Allocation x)
            {
                // A non-null neededTool returns true regardless of offload; otherwise offload
                // decides. For example, a null neededTool with offload false gives false.
                if (x.neededTool != null)
                {
                    return true;
                }
                return x.offload;
            }

            internal static readonly AllocationPredicate Instance = new AllocationPredicate();
        }
    }
}
