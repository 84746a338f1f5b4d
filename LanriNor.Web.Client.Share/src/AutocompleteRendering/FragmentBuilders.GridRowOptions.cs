/*
 * Adds MudBlazor grid options, such as row classes and styles, selection, editing, loading and
 * toolbar content, as a chain of steps over Blazor's RenderTreeBuilder. Most steps wrap an earlier
 * AttrRenderFragment. Such a step runs the earlier one first, writes one named parameter at the
 * sequence number it returned, and passes that number plus one on. The row-function steps and
 * ToolBarContentWrapper write at the index they are given instead, and the pair classes join them
 * so the second fragment starts where the first stopped. The invoker classes turn a
 * NodeRenderFragment into a Blazor RenderFragment that renders it from sequence 0 against the
 * owning component.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Fun.Blazor;
using Heron.MudCalendar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace AutocompleteRendering
{
    static partial class FragmentBuilders
    {
        internal sealed partial class RowClassFragment
        {
            /// <summary>
            /// Runs the wrapped fragment first so its attributes take the lower sequence numbers,
            /// then writes "RowClass" at the number it returned. If the earlier chain started at 5
            /// and wrote two attributes, it returns 7; "RowClass" is written at 7 and 8 is
            /// returned. Writing before calling render would hand 5 to two different frames.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "RowClass", (object)this.RowClassValue);
                return num + 1;
            }
        }

        /// <summary>
        /// Writes the "RowStyle" parameter in the same way as the row-class step. The earlier chain
        /// runs, RowStyleValue is written at its returned number, and that number plus one goes to
        /// whatever comes next.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class RowStyleFragment
        {
            /// <summary>
            /// This is the preceding step in the chain, and its return value sets where this step
            /// writes.
            /// </summary>
            public AttrRenderFragment render;
            public string RowStyleValue;
            public RowStyleFragment(AttrRenderFragment render, string x) { this.render = render; this.RowStyleValue = x; }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "RowStyle", (object)this.RowStyleValue);
                return num + 1;
            }
        }

        /// <summary>
        /// Adapts an F# curried function T -&gt; int -&gt; string to a two-argument Invoke. That
        /// Invoke has the same shape as the Func&lt;T, int, string&gt; that RowClassFuncFragment
        /// stores.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class CurriedRowFunc<T>
        {
            public FSharpFunc<T, FSharpFunc<int, string>> Function;
            public CurriedRowFunc(FSharpFunc<T, FSharpFunc<int, string>> fn) { this.Function = fn; }
            internal string Invoke(T delegateArg0, int delegateArg1)
            {
                // InvokeFast passes both arguments in one call. If Function is an optimized
                // two-argument closure, no intermediate int -> string function is built. Otherwise
                // the arguments are applied one at a time. For example, fun row i -> if i % 2 = 0
                // then "even" else "odd" returns "odd" for (row, 3).
                return FSharpFunc<T, int>.InvokeFast<string>(this.Function, delegateArg0, delegateArg1);
            }
        }

        /// <summary>
        /// Holds a row-class delegate and passes it to the builder unchanged, with no earlier
        /// fragment of its own.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class RowClassFuncFragment<T>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Func<T, int, string> value;
            public RowClassFuncFragment(Func<T, int, string> value) { this.value = value; }
            /// <summary>
            /// Writes "RowClassFunc" at the incoming index and ignores the component argument.
            /// Given index 4, it writes at 4 and returns 5. To follow other attributes it has to be
            /// placed second in a pair class, which hands it the index the first fragment ended on.
            /// </summary>
            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "RowClassFunc", this.value);
                return index + 1;
            }
        }

        /// <summary>
        /// Joins two attribute fragments into one, so a whole option chain can be passed around as
        /// a single step.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class SequencedFragments
        {
            public AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public SequencedFragments(AttrRenderFragment render, AttrRenderFragment render2) { this.render = render; this.render2 = render2; }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner call runs first and its result becomes render2's start index, so the
                // two write consecutive numbers that do not overlap. If render starts at 0, writes
                // two attributes and returns 2, render2 starts at 2, writes one and returns 3.
                // Swapping them changes which frames get the lower numbers, and so the frame order
                // Blazor compares between renders.
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Works exactly like CurriedRowFunc but is kept as its own type. Its two-argument Invoke
        /// matches the Func&lt;T, int, string&gt; that RowStyleFuncFragment stores.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class CurriedRowStyleFunc<T>
        {
            public FSharpFunc<T, FSharpFunc<int, string>> Function;
            public CurriedRowStyleFunc(FSharpFunc<T, FSharpFunc<int, string>> fn) { this.Function = fn; }
            internal string Invoke(T delegateArg0, int delegateArg1)
            {
                // Passes both arguments at once through InvokeFast, falling back to applying them
                // one at a time when Function is not an optimized two-argument closure.
                return FSharpFunc<T, int>.InvokeFast<string>(this.Function, delegateArg0, delegateArg1);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class RowStyleFuncFragment<T>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Func<T, int, string> value;
            public RowStyleFuncFragment(Func<T, int, string> value) { this.value = value; }
            /// <summary>
            /// Writes "RowStyleFunc" at the given index without running any earlier fragment, and
            /// returns index + 1. A pair class must put it after other attributes so it does not
            /// reuse their numbers.
            /// </summary>
            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "RowStyleFunc", this.value);
                return index + 1;
            }
        }

        /// <summary>
        /// Joins two fragments the same way SequencedFragments does: render2 starts at the number
        /// render returns.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ChainedFragments
        {
            public AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public ChainedFragments(AttrRenderFragment render, AttrRenderFragment render2) { this.render = render; this.render2 = render2; }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class MultiSelectionFragment
        {
            public AttrRenderFragment render;
            public MultiSelectionFragment(AttrRenderFragment render) { this.render = render; }
            /// <summary>
            /// Always writes true for "MultiSelection" after the earlier chain. Use
            /// MultiSelectionValueFragment when the flag has to be false or chosen at run time.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "MultiSelection", true);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class MultiSelectionValueFragment
        {
            public AttrRenderFragment render;
            public bool MultiSelectionValue;
            public MultiSelectionValueFragment(AttrRenderFragment render, bool x) { this.render = render; this.MultiSelectionValue = x; }
            /// <summary>
            /// Writes the stored flag rather than a constant. MultiSelectionValueFragment(render,
            /// false) writes "MultiSelection" = false at the number render returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "MultiSelection", this.MultiSelectionValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class SelectOnRowClickFragment
        {
            public AttrRenderFragment render;
            public SelectOnRowClickFragment(AttrRenderFragment render) { this.render = render; }
            /// <summary>
            /// Sets "SelectOnRowClick" to true after the earlier chain has written its attributes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "SelectOnRowClick", true);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class SelectOnRowClickValueFragment
        {
            public AttrRenderFragment render;
            public bool SelectOnRowClickValue;
            public SelectOnRowClickValueFragment(AttrRenderFragment render, bool x) { this.render = render; this.SelectOnRowClickValue = x; }
            /// <summary>
            /// Writes the caller's SelectOnRowClickValue, so the option can be switched off as well
            /// as on.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "SelectOnRowClick", this.SelectOnRowClickValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class EditModeFragment
        {
            public AttrRenderFragment render;
            public DataGridEditMode? EditModeValue;
            public EditModeFragment(AttrRenderFragment render, DataGridEditMode? x) { this.render = render; this.EditModeValue = x; }
            /// <summary>
            /// EditModeValue is a nullable enum. If it has no value, the cast to object gives null,
            /// so the attribute is written with a null value rather than any default mode.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "EditMode", (object)this.EditModeValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class EditTriggerFragment
        {
            public AttrRenderFragment render;
            public DataGridEditTrigger? EditTriggerValue;
            public EditTriggerFragment(AttrRenderFragment render, DataGridEditTrigger? x) { this.render = render; this.EditTriggerValue = x; }
            /// <summary>
            /// Same as the edit-mode step: a DataGridEditTrigger? with no value is boxed to null
            /// before it is written as "EditTrigger".
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "EditTrigger", (object)this.EditTriggerValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class EditDialogOptionsFragment
        {
            public AttrRenderFragment render;
            public DialogOptions EditDialogOptionsValue;
            public EditDialogOptionsFragment(AttrRenderFragment render, DialogOptions x) { this.render = render; this.EditDialogOptionsValue = x; }
            /// <summary>
            /// Writes the DialogOptions reference as "EditDialogOptions" after the earlier chain,
            /// and does not inspect it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "EditDialogOptions", (object)this.EditDialogOptionsValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ItemsFragment<T>
        {
            public AttrRenderFragment render;
            public IEnumerable<T> ItemsValue;
            public ItemsFragment(AttrRenderFragment render, IEnumerable<T> x) { this.render = render; this.ItemsValue = x; }
            /// <summary>
            /// Writes the sequence under "Items" as the object it was given. This step does not
            /// enumerate it, so a lazy sequence is not evaluated here.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Items", (object)this.ItemsValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class LoadingFragment
        {
            public AttrRenderFragment render;
            public LoadingFragment(AttrRenderFragment render) { this.render = render; }
            /// <summary>
            /// Sets "Loading" to true. LoadingValueFragment is the variant that takes a flag.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Loading", true);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class LoadingValueFragment
        {
            public AttrRenderFragment render;
            public bool LoadingValue;
            public LoadingValueFragment(AttrRenderFragment render, bool x) { this.render = render; this.LoadingValue = x; }
            /// <summary>
            /// Writes the stored LoadingValue, so one chain can show or clear the loading state
            /// depending on the value it was built with.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Loading", this.LoadingValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class CanCancelEditFragment
        {
            public AttrRenderFragment render;
            public CanCancelEditFragment(AttrRenderFragment render) { this.render = render; }
            /// <summary>
            /// Sets "CanCancelEdit" to true after the earlier attributes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "CanCancelEdit", true);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class CanCancelEditValueFragment
        {
            public AttrRenderFragment render;
            public bool CanCancelEditValue;
            public CanCancelEditValueFragment(AttrRenderFragment render, bool x) { this.render = render; this.CanCancelEditValue = x; }
            /// <summary>
            /// Writes the caller's CanCancelEditValue instead of a fixed true.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "CanCancelEdit", this.CanCancelEditValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class LoadingProgressColorFragment
        {
            public AttrRenderFragment render;
            public Color LoadingProgressColorValue;
            public LoadingProgressColorFragment(AttrRenderFragment render, Color x) { this.render = render; this.LoadingProgressColorValue = x; }
            /// <summary>
            /// Boxes the MudBlazor Color value and writes it as "LoadingProgressColor" at the
            /// number the earlier chain returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "LoadingProgressColor", (object)this.LoadingProgressColorValue);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ToolBarContentInvoker
        {
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public ToolBarContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            /// <summary>
            /// Acts as the body of the RenderFragment built for "ToolBarContent". DefaultArg
            /// unwraps the stored option and yields null when it is None.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // A RenderFragment gets its own builder, so the node fragment can start at
                // sequence 0. Nothing is written after it, so the next number it returns is not
                // needed.
                int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ToolBarContentFragment
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;
            public ToolBarContentFragment(AttrRenderFragment render, NodeRenderFragment fragment) { this.render = render; this.fragment = fragment; }
            /// <summary>
            /// Runs the earlier chain, then writes "ToolBarContent" as a RenderFragment at the
            /// returned number. The current component is captured in an option so the toolbar nodes
            /// are rendered against the same owner.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                // The node fragment does not run here. It runs only when Blazor invokes the
                // RenderFragment, at which point ToolBarContentInvoker.Invoke calls it with the
                // captured component.
                builder.AddAttribute(num, "ToolBarContent", (object)new RenderFragment(new ToolBarContentInvoker(this.fragment, owner).Invoke));
                return num + 1;
            }
        }

        /// <summary>
        /// Only stores a sequence of node fragments as given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class FragmentList2
        {
            public IEnumerable<NodeRenderFragment> fragments;
            public FragmentList2(IEnumerable<NodeRenderFragment> fragments) { this.fragments = fragments; }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ToolBarContentSecondInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public ToolBarContentSecondInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            /// <summary>
            /// Renders the captured node fragment from sequence 0 inside the RenderFragment's own
            /// builder, using the captured component, or null when the option is None.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ToolBarContentWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public ToolBarContentWrapper(NodeRenderFragment fragment) { this.fragment = fragment; }
            /// <summary>
            /// Unlike ToolBarContentFragment, this runs no earlier fragment and writes
            /// "ToolBarContent" straight at the given index. Given index 2, it writes at 2 and
            /// returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "ToolBarContent", (object)new RenderFragment(new ToolBarContentSecondInvoker(this.fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Joins two fragments in the same order as SequencedFragments, so the second continues
        /// numbering from the first.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class PairedFragments
        {
            public AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public PairedFragments(AttrRenderFragment render, AttrRenderFragment render2) { this.render = render; this.render2 = render2; }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ContentFragment2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;
            public ContentFragment2(object x) { this.Content = x; }
            /// <summary>
            /// Adds Content as a content frame at the given index and ignores the component
            /// argument. Given index 0, it returns 1, so a following step writes at 1.
            /// </summary>
            internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Holds a node fragment and its owner for a RenderFragment body, like the toolbar
        /// invokers.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class FooterInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public FooterInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            /// <summary>
            /// Renders the stored fragment from sequence 0 in the RenderFragment's builder, passing
            /// the captured component, or null when none was captured.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed partial class FragmentHolder
        {
            /// <summary>
            /// Stored exactly as passed to the constructor, with no null check.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public FragmentHolder(NodeRenderFragment fragment) { this.fragment = fragment; }
        }
    }
}
