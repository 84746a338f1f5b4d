/*
 * Renders a localized sort-direction dropdown for the analysis view as Blazor render-tree frames,
 * built from small closure classes whose Invoke methods match Fun.Blazor's attribute and node
 * fragment shapes. SortSelectFragment is the entry point: it opens a region and, when a sort
 * column is set, emits a MudSelect<AnalysisSort> with a value binding, a label and three
 * MudSelectItem children for None, Ascending and Descending. Each closure takes the next free
 * sequence number and returns the number after the last one it wrote, so chained closures must run
 * in order to keep numbers unique. Selection changes flow back through an EventCallback to an F#
 * handler.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Analysis;

namespace RenderFragments
{
    internal static partial class AnalysisFragments
    {
        /// <summary>
        /// Adapts the F# change handler to an Action&lt;AnalysisSort&gt; so it can be passed to
        /// EventCallback.Factory.Create; the Unit result is discarded.
        /// </summary>
        internal sealed class SortChangedHandler
        {
            public FSharpFunc<AnalysisSort, Unit> Handler;

            public SortChangedHandler(FSharpFunc<AnalysisSort, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke(AnalysisSort value)
            {
                Handler.Invoke(value);
            }
        }

        internal sealed class SortValueBinding
        {
            public AnalysisSort value;
            public FSharpFunc<AnalysisSort, Unit> Handler;

            public SortValueBinding(AnalysisSort value, FSharpFunc<AnalysisSort, Unit> handler)
            {
                this.value = value;
                Handler = handler;
            }

            /// <summary>
            /// Writes two attributes, so it consumes index and index + 1 and returns index + 2; for
            /// example, called with 1 it writes Value at 1 and ValueChanged at 2, then returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                // Passing comp as the callback receiver lets Blazor notify that component after
                // the handler runs, so the select's owner can re-render with the new value.
                builder.AddAttribute<AnalysisSort>(index + 1, "ValueChanged",
                    EventCallback.Factory.Create<AnalysisSort>(comp, new Action<AnalysisSort>(new SortChangedHandler(Handler).Invoke)));
                return index + 2;
            }
        }

        /// <summary>
        /// Forwards to the wrapped attribute fragment unchanged, including its sequence numbering.
        /// </summary>
        internal sealed class AttrPassThrough
        {
            public AttrRenderFragment render2;

            public AttrPassThrough(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        internal sealed class LabelledAttribute
        {
            public AttrRenderFragment render;
            public string Label;

            public LabelledAttribute(AttrRenderFragment render, string label)
            {
                this.render = render;
                Label = label;
            }

            /// <summary>
            /// The wrapped attributes are written first and Label takes the index they return; for
            /// example, if the inner fragment is called with 1 and returns 3, Label goes at 3 and 4
            /// is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Label", (object)Label);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the Value of the None item; it behaves the same as the Ascending and Descending
        /// value classes below.
        /// </summary>
        internal sealed class SortValueAttribute
        {
            public AnalysisSort Value;

            public SortValueAttribute(AnalysisSort value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the localized None label as a single text frame.
        /// </summary>
        internal sealed class NoneTextContent
        {
            public string Text;

            public NoneTextContent(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns a node fragment into a plain RenderFragment for ChildContent; numbering restarts
        /// at 0 because the child content is rendered by its own builder call.
        /// </summary>
        internal sealed class NoneItemFragment
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public NoneItemFragment(NodeRenderFragment content, IComponent comp)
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
        /// Emits one MudSelectItem for the None option with its Value attribute and a text child.
        /// </summary>
        internal sealed class NoneSelectItem
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public NoneSelectItem(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            /// <summary>
            /// The component frame takes index and its attributes start at index + 1; with one
            /// Value attribute, ChildContent lands at index + 2 and index + 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelectItem<AnalysisSort>>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                // The ChildContent delegate keeps comp, so the text fragment receives the same
                // owning component when the item renders its content.
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new NoneItemFragment(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the Value of the Ascending item.
        /// </summary>
        internal sealed class SortOptionValueAttribute
        {
            public AnalysisSort Value;

            public SortOptionValueAttribute(AnalysisSort value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the localized Ascending label as a single text frame.
        /// </summary>
        internal sealed class AscendingTextContent
        {
            public string Text;

            public AscendingTextContent(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps the Ascending text for ChildContent, restarting numbering at 0 inside the child
        /// builder.
        /// </summary>
        internal sealed class AscendingItemFragment
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public AscendingItemFragment(NodeRenderFragment content, IComponent comp)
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
        /// Emits the Ascending MudSelectItem; the sequence layout matches the None item: component
        /// at index, Value at index + 1, ChildContent at index + 2.
        /// </summary>
        internal sealed class AscendingSelectItem
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public AscendingSelectItem(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelectItem<AnalysisSort>>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new AscendingItemFragment(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the Value of the Descending item.
        /// </summary>
        internal sealed class SortItemValueAttribute
        {
            public AnalysisSort Value;

            public SortItemValueAttribute(AnalysisSort value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the localized Descending label as a single text frame.
        /// </summary>
        internal sealed class DescendingTextContent
        {
            public string Text;

            public DescendingTextContent(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps the Descending text for ChildContent, restarting numbering at 0 inside the child
        /// builder.
        /// </summary>
        internal sealed class DescendingItemFragment
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public DescendingItemFragment(NodeRenderFragment content, IComponent comp)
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
        /// Emits the Descending MudSelectItem with the same sequence layout as the other two items.
        /// </summary>
        internal sealed class DescendingSelectItem
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public DescendingSelectItem(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelectItem<AnalysisSort>>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new DescendingItemFragment(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class RenderList
        {
            /// <summary>
            /// Holds the item fragments whose combined Invoke becomes the select's child content.
            /// </summary>
            public IEnumerable<NodeRenderFragment> renders;

            public RenderList(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }

        /// <summary>
        /// Passes the wrapped component to the fragment when the option has a value, and null
        /// otherwise, always starting at sequence 0.
        /// </summary>
        internal sealed class OptionalComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Captures the translator, the current sort column and the (value, handler) pair needed to
        /// render the direction selector.
        /// </summary>
        internal sealed class SortSelectFragment
        {
            public Fun.Blazor.I18n.I18n I18n;
            /// <summary>
            /// An F# None option is null at runtime, which is what the null check in Invoke relies
            /// on.
            /// </summary>
            public FSharpOption<Guid> sortBy;
            public Tuple<AnalysisSort, FSharpFunc<AnalysisSort, Unit>> sortBinding;

            public SortSelectFragment(Fun.Blazor.I18n.I18n i18n, FSharpOption<Guid> sortBy, Tuple<AnalysisSort, FSharpFunc<AnalysisSort, Unit>> sortBinding)
            {
                I18n = i18n;
                this.sortBy = sortBy;
                this.sortBinding = sortBinding;
            }

            /// <summary>
            /// Opens a region so all inner frames number from 0 independently of the caller; the
            /// region uses one caller slot, so sequence + 1 is returned whether or not the select
            /// is emitted.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                // With no sort column chosen nothing is rendered inside the region, so no
                // direction can be picked until a column is set.
                if (sortBy != null)
                {
                    builder.OpenComponent<MudSelect<AnalysisSort>>(0);

                    // Value and ValueChanged come from the same tuple so the select shows the
                    // current direction and reports changes to the matching handler.
                    var binding = new AttrRenderFragment(new SortValueBinding(sortBinding.Item1, sortBinding.Item2).Invoke);
                    var passThrough = new AttrRenderFragment(new AttrPassThrough(binding).Invoke);
                    // The label wraps the binding, so attributes are written as Value,
                    // ValueChanged, then Label.
                    var selectAttrs = new AttrRenderFragment(
                        new LabelledAttribute(passThrough, I18n.tran("Analysis.SortDirection", Array.Empty<object>())).Invoke);

                    // Each item pairs a fixed AnalysisSort value with its translated text.
                    var noneItem = new NodeRenderFragment(new NoneSelectItem(
                        new AttrRenderFragment(new SortValueAttribute(AnalysisSort.None).Invoke),
                        new NodeRenderFragment(new NoneTextContent(I18n.tran("Analysis.SortDirections.None", Array.Empty<object>())).Invoke)).Invoke);

                    var ascendingItem = new NodeRenderFragment(new AscendingSelectItem(
                        new AttrRenderFragment(new SortOptionValueAttribute(AnalysisSort.Ascending).Invoke),
                        new NodeRenderFragment(new AscendingTextContent(I18n.tran("Analysis.SortDirections.Ascending", Array.Empty<object>())).Invoke)).Invoke);

                    var descendingItem = new NodeRenderFragment(new DescendingSelectItem(
                        new AttrRenderFragment(new SortItemValueAttribute(AnalysisSort.Descending).Invoke),
                        new NodeRenderFragment(new DescendingTextContent(I18n.tran("Analysis.SortDirections.Descending", Array.Empty<object>())).Invoke)).Invoke);

                    // The array order fixes the order the options appear in the dropdown: None,
                    // Ascending, Descending.
                    var items = new NodeRenderFragment[] { noneItem, ascendingItem, descendingItem };
                    var childContent = new NodeRenderFragment(new RenderList(items).Invoke);

                    // Attributes start at 1 because the MudSelect frame itself took 0: Value at 1,
                    // ValueChanged at 2, Label at 3, leaving 4 for ChildContent.
                    int next = selectAttrs.Invoke(comp, builder, 1);
                    builder.AddAttribute(next, "ChildContent",
                        (object)new RenderFragment(new OptionalComponentFragment(childContent, FSharpOption<IComponent>.Some(comp)).Invoke));
                    builder.CloseComponent();
                }
                // The region is closed in both branches so the builder's open and close calls stay
                // balanced.
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        internal sealed partial class NodeSequence
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeSequence(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        [Serializable]
        internal sealed partial class SortHeaderFactory : FSharpFunc<Tuple<AnalysisSort, FSharpFunc<AnalysisSort, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Holds the translator, the y-axis field definitions, the current sort column and its
            /// setter; the function maps a (direction, handler) pair to an adaptive node fragment.
            /// </summary>
            public Fun.Blazor.I18n.I18n I18n;
            public FSharpList<AnalysisYDefinition> yFields;
            public FSharpOption<Guid> sortBy;
            /// <summary>
            /// Receives an optional column id, so it can both set a sort column and clear it with
            /// None.
            /// </summary>
            public FSharpFunc<FSharpOption<Guid>, Unit> setSortBy;

            internal SortHeaderFactory(Fun.Blazor.I18n.I18n i18n, FSharpList<AnalysisYDefinition> yFields, FSharpOption<Guid> sortBy, FSharpFunc<FSharpOption<Guid>, Unit> setSortBy)
            {
                I18n = i18n;
                this.yFields = yFields;
                this.sortBy = sortBy;
                this.setSortBy = setSortBy;
            }
        }
    }
}
