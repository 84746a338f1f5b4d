/*
 * Builds pieces of a Blazor render tree for an analysis-type selector and its grid layout, as
 * small objects whose Invoke methods write MudBlazor components and attributes into a
 * RenderTreeBuilder. Every Invoke that returns an int takes the next free sequence number, writes
 * its frames from there, and returns the number after the last one it used, so writers chain by
 * feeding one result into the next. Component writers open a component, let an attribute chain
 * fill its parameters, attach child content as a RenderFragment, then close it.
 * AnalysisTypeItemFactory joins these into a labelled MudSelect bound to a value and a setter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Analysis;

namespace RenderFragments
{
    internal static partial class AnalysisFragments
    {
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class SkeletonFragment
        {
            /// <summary>
            /// Writes a MudSkeleton with animation switched off. It uses two sequence numbers, the
            /// component at index and Animation at index + 1, so a start of 5 returns 7.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSkeleton>(index);
                int result;
                var value = index + 1;
                builder.AddAttribute(value, "Animation", (object)Animation.False);
                result = value + 1;
                builder.CloseComponent();
                return result;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class SkeletonAnimatedFragment
        {
            /// <summary>
            /// Differs from the static skeleton only in using Animation.Wave. Both use the same two
            /// sequence numbers, so either can sit at one position in a chain without shifting
            /// later numbers.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSkeleton>(index);
                int result;
                var value = index + 1;
                builder.AddAttribute(value, "Animation", (object)Animation.Wave);
                result = value + 1;
                builder.CloseComponent();
                return result;
            }
        }
        /// <summary>
        /// Only carries a sequence of child fragments in its field; nothing in this class renders
        /// them.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildItemsFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> childItems;

            public ChildItemsFragment(IEnumerable<NodeRenderFragment> childItems)
            {
                this.childItems = childItems;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ElevationFragment
        {
            /// <summary>
            /// Adds one attribute frame, Elevation 2, for a component the caller has already
            /// opened. Blazor accepts attribute frames only directly after an opening frame or
            /// another attribute, so this must run before any child content.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Elevation", (object)2);
                return index + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public TextAttribute(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Writes the captured string as the Text parameter and returns index + 1; the value is
            /// fixed once the object is built.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Text", (object)Text);
                return index + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class BoolCallbackInvoker2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, Unit> Callback;

            public BoolCallbackInvoker2(FSharpFunc<bool, Unit> callback)
            {
                this.Callback = callback;
            }

            /// <summary>
            /// Adapts the F# setter to an Action&lt;bool&gt; so it can go to EventCallback.Factory;
            /// the unit result is dropped.
            /// </summary>
            internal void Invoke(bool value)
            {
                Callback.Invoke(value);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ExpandedChangeBinding
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool value;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, Unit> Callback;

            public ExpandedChangeBinding(bool value, FSharpFunc<bool, Unit> callback)
            {
                this.value = value;
                this.Callback = callback;
            }

            /// <summary>
            /// Writes a two-way binding pair: Expanded with the stored value, then ExpandedChanged
            /// with the setter. The pair always takes index and index + 1, so a start of 3 returns
            /// 5. The stored value is a snapshot, so a changed state needs a new binding object.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Expanded", (object)value);
                // Passing comp as receiver makes Blazor deliver the event through that component's
                // event handling, which lets it re-render after the setter runs.
                builder.AddAttribute(index + 1, "ExpandedChanged", EventCallback.Factory.Create<bool>(comp,
                    new Action<bool>(new BoolCallbackInvoker2(Callback).Invoke)));
                return index + 2;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequencedAttributes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public SequencedAttributes(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// Runs render first and passes its returned number to render2, so the second writer
            /// starts exactly where the first stopped; the result is render2's return. Swapping the
            /// fields would reverse the order of the attribute frames.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class GridSizeFragment
        {
            /// <summary>
            /// Sets grid breakpoints xs = 6 and md = 4, which on MudBlazor's twelve-column grid is
            /// half width on small screens and a third from medium up. From index 0 it writes xs at
            /// 0, md at 1 and returns 2.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)6);
                var value = index + 1;
                builder.AddAttribute(value, "md", (object)4);
                return value + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AnalysisTypeCallbackInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<AnalysisType, Unit> Callback;

            public AnalysisTypeCallbackInvoker(FSharpFunc<AnalysisType, Unit> callback)
            {
                this.Callback = callback;
            }

            /// <summary>
            /// Forwards the chosen analysis type to the F# setter; the unit result is dropped.
            /// </summary>
            internal void Invoke(AnalysisType value)
            {
                Callback.Invoke(value);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AnalysisTypeBinding
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AnalysisType value;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<AnalysisType, Unit> Callback;

            public AnalysisTypeBinding(AnalysisType value, FSharpFunc<AnalysisType, Unit> callback)
            {
                this.value = value;
                this.Callback = callback;
            }

            /// <summary>
            /// Same Value/ValueChanged pair as the Expanded binding, typed for AnalysisType. It
            /// always uses index and index + 1 and returns index + 2. The value is fixed at
            /// construction, so the select shows a new value only after a new binding is built.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<AnalysisType>(comp,
                    new Action<AnalysisType>(new AnalysisTypeCallbackInvoker(Callback).Invoke)));
                return index + 2;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PassThroughFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public PassThroughFragment(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            /// <summary>
            /// Delegates straight to render2 with the same index, so it adds no frames and returns
            /// whatever render2 returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelFragment3
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Label;

            public LabelFragment3(AttrRenderFragment render, string label)
            {
                this.render = render;
                this.Label = label;
            }

            /// <summary>
            /// The wrapped writer goes first and Label takes the number it returns, so the label
            /// always follows the wrapped attributes. If render uses index and index + 1, Label
            /// lands on index + 2 and index + 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var b = render.Invoke(comp, builder, index);
                builder.AddAttribute(b, "Label", (object)Label);
                return b + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AnalysisTypeValueFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AnalysisType Value;

            public AnalysisTypeValueFragment(AnalysisType value)
            {
                this.Value = value;
            }

            /// <summary>
            /// Writes a fixed option value as the Value parameter; used for a select item, not for
            /// the two-way binding of the select itself.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Content;

            public TextContentFragment(string content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Writes the text as a content frame, not an attribute, so it belongs in a child
            /// content fragment and never in an attribute chain directly after an opening frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ChildContentInvoker(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            /// <summary>
            /// Runs inside the nested RenderFragment, which has its own builder and numbering, so
            /// the sequence restarts at 0 and the count the child returns is not needed.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                var a = childContent.Invoke(comp, tb, 0);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectItemFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public SelectItemFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Opens MudSelectItem&lt;AnalysisType&gt; at index, runs the attribute chain from
            /// index + 1, puts ChildContent at the number the chain returns, then closes. The child
            /// content is deferred: it runs only when MudBlazor renders the item, using the comp
            /// captured here.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelectItem<AnalysisType>>(index);
                var num = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent",
                    new RenderFragment(new ChildContentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                return num + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectChildContentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public SelectChildContentInvoker(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Like the item's invoker, this starts the select's options at 0 in their own
                // builder and discards the returned count.
                var a = childContent.Invoke(comp, tb, 0);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public SelectFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Same open, attributes, ChildContent, close order as the item writer, for
            /// MudSelect&lt;AnalysisType&gt;. The returned number is one past ChildContent; with
            /// three attribute frames and a start of 0, ChildContent sits at 4 and 5 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelect<AnalysisType>>(index);
                var num = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent",
                    new RenderFragment(new SelectChildContentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                return num + 1;
            }
        }
        /// <summary>
        /// Turns a pair of current analysis type and setter into a render fragment for the select,
        /// wrapped as an adaptive value.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisTypeItemFactory : FSharpFunc<Tuple<AnalysisType, FSharpFunc<AnalysisType, Unit>>,
            IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Translator used on each Invoke; labels and captions are looked up at every call, not
            /// when the factory is built.
            /// </summary>
            public I18n i18n;

            [DebuggerNonUserCode]
            internal AnalysisTypeItemFactory(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(
                Tuple<AnalysisType, FSharpFunc<AnalysisType, Unit>> binding)
            {
                AttrRenderFragment value;
                // Item1 is the current value and Item2 the setter; together they become the
                // select's Value and ValueChanged pair.
                value = new AttrRenderFragment(new AnalysisTypeBinding(binding.Item1, binding.Item2).Invoke);
                // Wrapping adds no frames, so the chain still starts with the binding pair.
                var value2 = new AttrRenderFragment(new PassThroughFragment(value).Invoke);
                var x = i18n.tran("Analysis.Type", Array.Empty<object>());
                // The label goes after the binding, so the select's attribute chain uses three
                // numbers: Value, ValueChanged, then Label.
                value = new AttrRenderFragment(new LabelFragment3(value2, x).Invoke);
                NodeRenderFragment b;
                AttrRenderFragment p;
                // The only option offered is Aggregator; its caption comes from its own
                // translation key.
                p = new AttrRenderFragment(new AnalysisTypeValueFragment(AnalysisType.Aggregator).Invoke);
                x = i18n.tran("Analysis.Types.Aggregator", Array.Empty<object>());
                var content = new NodeRenderFragment(new TextContentFragment(x).Invoke);
                b = new NodeRenderFragment(new SelectItemFragment(p, content).Invoke);
                // AValModule.constant gives an adaptive value that never changes by itself; a
                // different select appears only when the factory is invoked again. With the select
                // opened at 0: Value 1, ValueChanged 2, Label 3, ChildContent 4. In the options
                // fragment the item opens at 0, Value 1, ChildContent 2, and the caption sits at 0
                // in its own fragment.
                return AValModule.constant<NodeRenderFragment>(
                    new NodeRenderFragment(new SelectFragment(value, b).Invoke));
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ItemGridSizeFragment
        {
            /// <summary>
            /// Same breakpoints as GridSizeFragment; from index 4 it writes xs at 4, md at 5 and
            /// returns 6.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)6);
                var value = index + 1;
                builder.AddAttribute(value, "md", (object)4);
                return value + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ItemChildContentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ItemChildContentInvoker(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            /// <summary>
            /// Renders the cell's content from 0 in the nested builder and discards the returned
            /// count, as the other child content invokers do.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                var a = childContent.Invoke(comp, tb, 0);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ItemFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public ItemFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Wraps child content in a MudItem cell, with the same open, attributes, ChildContent,
            /// close order as the select writers. It returns the number after ChildContent, so a
            /// start of 0 with two grid attributes returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                var num = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent", new RenderFragment(new ItemChildContentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                return num + 1;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChartTypeCallbackInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<AnalysisChartType, Unit> Callback;

            public ChartTypeCallbackInvoker(FSharpFunc<AnalysisChartType, Unit> callback)
            {
                this.Callback = callback;
            }

            /// <summary>
            /// Forwards the chosen chart type to the F# setter; the unit result is dropped.
            /// </summary>
            internal void Invoke(AnalysisChartType value)
            {
                Callback.Invoke(value);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ChartTypeBinding
        {
            /// <summary>
            /// Chart type value stored together with the setter Callback that receives changes to
            /// it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AnalysisChartType value;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<AnalysisChartType, Unit> Callback;
        }
    }
}
