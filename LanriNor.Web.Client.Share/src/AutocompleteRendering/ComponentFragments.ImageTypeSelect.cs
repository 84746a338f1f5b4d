/*
 * Renders a MudBlazor single-choice string select through Fun.Blazor fragments, where every
 * attribute or node fragment takes the owning component, the render tree builder and a sequence
 * number, and returns the next free sequence number. FileImageTypeSelectBuilder threads that
 * number through a chain: the style, then the value and its change callback, then the label, then
 * a child-content fragment holding one select item per list string. SelectBindingFactory wraps
 * that builder in a constant adaptive value for a (value, setter) tuple. BindingTupleFactory and
 * PhotoTypeUpdater produce such tuples, and the setter writes the chosen string into a changeable
 * value inside a transaction. The remaining builders emit a container, dialog content, a disabled
 * flag or a handler that sets an optional byte array to None.
 */
using Fun.Blazor;
using Fun.Blazor.Utils;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace AutocompleteRendering
{
    internal static partial class ComponentFragments
    {
        /// <summary>
        /// Adapts a node fragment into a plain Blazor RenderFragment by capturing the component it
        /// should run against.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentFragmentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ComponentFragmentInvoker(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            /// <summary>
            /// Child content is a separate RenderFragment with its own frame range, so its sequence
            /// numbering restarts at 0 and the returned next index is discarded.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                _ = childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits a MudContainer whose attributes come from one fragment and whose ChildContent is
        /// another, all under the caller's sequence numbers.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContainerBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public ContainerBuilder(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// The component frame takes index and the attributes start at index + 1. ChildContent
            /// goes at whatever index the attributes return, and the method returns one past that.
            /// For example, with index 0 and two attributes: container 0, attributes 1 and 2,
            /// ChildContent 3, result 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudContainer>(index);
                int newIndex = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(newIndex, "ChildContent", new RenderFragment(new ComponentFragmentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                return newIndex + 1;
            }
        }

        /// <summary>
        /// Only holds a sequence of node fragments.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FragmentList
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentList(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Runs a node fragment against an optional component and passes null when the option is
        /// None.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalComponentFragmentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg unwraps Some to the component and turns None into null before the
                // fragment runs with sequence numbers starting at 0.
                _ = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        /// <summary>
        /// Supplies a fragment as the DialogContent parameter of the component currently open in
        /// the builder.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogContentBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public DialogContentBuilder(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder tb = builder;
                int index2 = index;
                string name = "DialogContent";
                // The component is wrapped in Some here, so OptionalComponentFragmentInvoker
                // always receives it and never falls back to null on this path.
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                tb.AddAttribute(index2, name, new RenderFragment(new OptionalComponentFragmentInvoker(fragment, comp2).Invoke));
                // Exactly one attribute frame is written, so the next free index is index + 1.
                return index + 1;
            }
        }

        /// <summary>
        /// Composes two attribute fragments so that the second starts at the index the first
        /// returns.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequencedAttributeFragments
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public SequencedAttributeFragments(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Inner call first: render writes from index, and render2 continues at the result.
                // With index 5 and one attribute each, render writes 5 and returns 6, and render2
                // writes 6 and returns 7.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Wraps an F# string handler so Blazor can call it as an Action&lt;string&gt;.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StringCallbackAdapter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Handler;

            public StringCallbackAdapter(FSharpFunc<string, Unit> Handler)
            {
                this.Handler = Handler;
            }

            internal void Invoke(string delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Writes a two-way binding pair: the current value and a callback that passes each new
        /// value to the handler.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueBinding
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Handler;

            public ValueBinding(string value, FSharpFunc<string, Unit> Handler)
            {
                this.value = value;
                this.Handler = Handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (string)value);
                // The callback is created with comp as its receiver, so Blazor dispatches the
                // change event through that component.
                builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackAdapter(Handler).Invoke)));
                // Two frames are written (Value at index and ValueChanged at index + 1), so the
                // next free index is index + 2.
                return index + 2;
            }
        }

        /// <summary>
        /// Writes a fixed inline style, then runs the wrapped attribute fragment right after it.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StyleAttributeBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public StyleAttributeBuilder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment render = render2;
                IComponent comp2 = comp;
                RenderTreeBuilder builder2 = builder;
                // The StringBuilder is borrowed from a shared pool and must go back in the finally
                // block, even if AddAttribute throws.
                StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
                RenderTreeBuilder builder3 = builder2;
                IComponent comp3 = comp2;
                AttrRenderFragment render3 = render;
                try
                {
                    RenderTreeBuilder tb = builder;
                    int index2 = index;
                    string name = "style";
                    StringBuilder stringBuilder2;
                    // Produces the text "width: 80px; flex-grow: 0; margin-top: -18px; " by
                    // appending names, values and units piece by piece.
                    StringBuilder strvalue = stringBuilder.Append("width").Append(": ").Append(80).Append("px; ");
                    stringBuilder2 = strvalue.Append("flex-grow").Append(": ").Append(0).Append("; ");
                    tb.AddAttribute(index2, name, ((object)stringBuilder2.Append("margin-top").Append(": ").Append(-18).Append("px; ")).ToString());
                }
                finally
                {
                    Internal.stringBuilderPool.Return(stringBuilder);
                }
                // The style used one frame at index, so the wrapped fragment starts at index + 1,
                // and its result becomes this builder's result.
                return render3.Invoke(comp3, builder3, index + 1);
            }
        }

        /// <summary>
        /// Runs the wrapped attributes first, then sets Label to null after them.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelAttributeBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public LabelAttributeBuilder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Label gets the next index that the wrapped chain returns, so it always comes
                // after those attributes in the frame order.
                builder.AddAttribute(next, "Label", (string)null);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets one Value attribute with the captured text.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueAttributeBuilder
        {
            public string Text;

            public ValueAttributeBuilder(string Text)
            {
                this.Text = Text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (string)Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Emits the captured text as one content frame.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentBuilder
        {
            public string Text;

            public TextContentBuilder(string Text)
            {
                this.Text = Text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs a select item's node fragment as its RenderFragment child content, starting at
        /// sequence 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectItemContentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public SelectItemContentInvoker(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                _ = childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits one MudSelectItem&lt;string&gt;. Its attributes start at index + 1, and
        /// ChildContent takes the index they return.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectItemBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public SelectItemBuilder(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelectItem<string>>(index);
                int newIndex = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(newIndex, "ChildContent", new RenderFragment(new SelectItemContentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                // For example, with index 10 and one Value attribute: item 10, Value 11,
                // ChildContent 12, result 13.
                return newIndex + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class SelectItemList
        {
            /// <summary>
            /// Holds the per-item fragments that FileImageTypeSelectBuilder collects.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> renders;

            public SelectItemList(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }

        /// <summary>
        /// Same as OptionalComponentFragmentInvoker, used for the select's ChildContent.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectContentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public SelectContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                _ = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        /// <summary>
        /// Builds a MudSelect&lt;string&gt; whose options are the captured string list and whose
        /// selection is bound through the captured (value, setter) tuple.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FileImageTypeSelectBuilder
        {
            public FSharpList<string> availableNCFileImageTypes;

            /// <summary>
            /// Item1 is the current value, and Item2 receives each newly selected string.
            /// </summary>
            public Tuple<string, FSharpFunc<string, Unit>> binding;

            public FileImageTypeSelectBuilder(FSharpList<string> availableNCFileImageTypes, Tuple<string, FSharpFunc<string, Unit>> binding)
            {
                this.availableNCFileImageTypes = availableNCFileImageTypes;
                this.binding = binding;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelect<string>>(index);
                int newIndex;
                int num = index + 1;
                AttrRenderFragment match;
                string value = binding.Item1;
                FSharpFunc<string, Unit> setValue = binding.Item2;
                // The attribute chain is built inside out: ValueBinding is innermost,
                // StyleAttributeBuilder wraps it and LabelAttributeBuilder wraps that. So at run
                // time the style comes first, then Value and ValueChanged, then Label.
                AttrRenderFragment render3 = new AttrRenderFragment(new ValueBinding(value, setValue).Invoke);
                AttrRenderFragment render2 = new AttrRenderFragment(new StyleAttributeBuilder(render3).Invoke);
                match = new AttrRenderFragment(new LabelAttributeBuilder(render2).Invoke);
                IEnumerable<NodeRenderFragment> fragments;
                ListCollector<NodeRenderFragment> listCollector;
                // The list is walked manually: the loop stops when the current node's tail is
                // null, which only happens at the empty end node. An empty list therefore yields
                // no items, and duplicates each get their own item.
                ListCollector<NodeRenderFragment> emptyCollector = default(ListCollector<NodeRenderFragment>);
                listCollector = emptyCollector;
                FSharpList<string> fSharpList = availableNCFileImageTypes;
                FSharpList<string> fSharpList2 = fSharpList.TailOrNull;
                while (fSharpList2 != null)
                {
                    // The variable value is reused here for each item's text. The binding's value
                    // was already captured in ValueBinding above, so overwriting it has no effect
                    // on the binding.
                    value = fSharpList.HeadOrDefault;
                    render2 = new AttrRenderFragment(new ValueAttributeBuilder(value).Invoke);
                    NodeRenderFragment fragment2 = new NodeRenderFragment(new TextContentBuilder(value).Invoke);
                    // Each item gets Value set to the string and shows the same string as its
                    // text.
                    listCollector.Add(new NodeRenderFragment(new SelectItemBuilder(render2, fragment2).Invoke));
                    fSharpList = fSharpList2;
                    fSharpList2 = fSharpList.TailOrNull;
                }
                fragments = listCollector.Close();
                NodeRenderFragment fragment = new NodeRenderFragment(new SelectItemList(fragments).Invoke);
                // Traced with index 0: select 0, style 1, Value 2, ValueChanged 3, Label 4. The
                // chain returns 5, ChildContent takes 5, and the method returns 6.
                int index2 = match.Invoke(comp, builder, num);
                RenderTreeBuilder tb = builder;
                int index3 = index2;
                string name = "ChildContent";
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                tb.AddAttribute(index3, name, new RenderFragment(new SelectContentInvoker(fragment, comp2).Invoke));
                newIndex = index2 + 1;
                // CloseComponent must come after every attribute of the select, and the returned
                // index must count the ChildContent frame.
                builder.CloseComponent();
                return newIndex;
            }
        }

        /// <summary>
        /// An F# function from a (value, setter) tuple to a constant adaptive fragment. A different
        /// tuple needs a new call rather than a change to an existing value.
        /// </summary>
        [Serializable]
        internal sealed class SelectBindingFactory : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpList<string> availableNCFileImageTypes;

            [DebuggerNonUserCode]
            internal SelectBindingFactory(FSharpList<string> availableNCFileImageTypes)
            {
                this.availableNCFileImageTypes = availableNCFileImageTypes;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FileImageTypeSelectBuilder(availableNCFileImageTypes, binding).Invoke));
            }
        }

        /// <summary>
        /// A deferred assignment of one string to a changeable value, run as the body of a
        /// transaction.
        /// </summary>
        [Serializable]
        internal sealed class PhotoTypeSetter2 : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<string> photoType;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string NewValue;

            [DebuggerNonUserCode]
            internal PhotoTypeSetter2(ChangeableValue<string> photoType, string NewValue)
            {
                this.photoType = photoType;
                this.NewValue = NewValue;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                photoType.Value = NewValue;
                // Unit is represented by null here, so null is the normal return value.
                return null;
            }
        }

        /// <summary>
        /// A setter for the changeable string. Adaptive changes are made inside transact, which
        /// runs the assignment and then marks dependents out of date.
        /// </summary>
        [Serializable]
        internal sealed class PhotoTypeUpdater : FSharpFunc<string, Unit>
        {
            public ChangeableValue<string> photoType;

            [DebuggerNonUserCode]
            internal PhotoTypeUpdater(ChangeableValue<string> photoType)
            {
                this.photoType = photoType;
            }

            public override Unit Invoke(string x)
            {
                return TransactionModule.transact<Unit>(new PhotoTypeSetter2(photoType, x));
            }
        }

        /// <summary>
        /// Pairs a given current value with a fixed setter, which gives the tuple shape that
        /// SelectBindingFactory consumes.
        /// </summary>
        [Serializable]
        internal sealed class BindingTupleFactory : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> setValue;

            [DebuggerNonUserCode]
            internal BindingTupleFactory(FSharpFunc<string, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x)
            {
                return new Tuple<string, FSharpFunc<string, Unit>>(x, setValue);
            }
        }

        /// <summary>
        /// Writes the captured flag as the Disabled attribute in one frame.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DisabledAttributeBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool Disabled;

            public DisabledAttributeBuilder(bool Disabled)
            {
                this.Disabled = Disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Disabled", (bool)Disabled);
                return index + 1;
            }
        }

        /// <summary>
        /// A mouse-event handler that ignores its event arguments.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearPhotoHandler
        {
            public FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto;

            public ClearPhotoHandler(FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto)
            {
                this.setPhoto = setPhoto;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // In F# interop, null is the None case of FSharpOption, so each event passes None
                // to the setter.
                setPhoto.Invoke(null);
            }
        }
    }
}
