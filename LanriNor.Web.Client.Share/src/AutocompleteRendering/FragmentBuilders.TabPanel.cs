/*
 * Builds Blazor render-tree writers for a tab panel component. The writers with an Invoke(comp,
 * builder, index) method take a component, a RenderTreeBuilder and a starting sequence index, and
 * return the next free index. Most of them first run a wrapped earlier writer and then add one
 * named attribute at the index it returned, so a chain of them emits attributes in order with
 * contiguous sequence numbers. The chaining classes join two writers by feeding the first one's
 * result into the second. The child-content writers wrap a node fragment in a RenderFragment, and
 * the value-binding writers adapt F# functions into EventCallbacks for ValueChanged.
 */
using System;
using System.Threading.Tasks;

namespace AutocompleteRendering {
    internal static partial class FragmentBuilders
    {
        internal sealed partial class ComponentFragmentRenderer
        {
            /// <summary>
            /// Stores the node fragment and the optional component it will later run with. Nothing
            /// is rendered here; the work happens only when Blazor calls Invoke through the
            /// RenderFragment delegate built by TabContentAttributeWriter.
            /// </summary>
            public ComponentFragmentRenderer(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                global::Fun.Blazor.NodeRenderFragment fragment = this.fragment;
                // DefaultArg unwraps the option and yields null when it is None.
                // TabContentAttributeWriter always passes Some(comp), so on that path a null here
                // can only come from a null comp that was wrapped.
                global::Microsoft.AspNetCore.Components.IComponent comp = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, default(global::Microsoft.AspNetCore.Components.IComponent));
                // The fragment starts its own sequence numbering at 0 instead of continuing the
                // parent's index, which this delegate has no access to. The returned next index is
                // discarded because nothing else is written into this builder afterwards.
                int written = fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Writes the TabContent parameter as a RenderFragment built from the node fragment. Unlike
        /// the chaining writers, it does not run an earlier writer first, so the index it is given
        /// is the slot it uses.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TabContentAttributeWriter
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            public TabContentAttributeWriter(global::Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
                int position = index;
                string attributeName = "TabContent";
                // Wrapping comp in Some always gives a filled option, even when comp is null. The
                // later DefaultArg therefore hands back comp itself in either case.
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The delegate captures this.fragment and the component now. It runs only when the
                // receiving component renders its tab content, which may happen later and more
                // than once, each time on a fresh builder.
                target.AddAttribute(position, attributeName, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentRenderer(this.fragment, component).Invoke));
                // Exactly one attribute frame was added, so exactly one sequence slot is consumed.
                // For example, index 5 puts TabContent at 5 and returns 6 for the next writer.
                return index + 1;
            }
        }

        /// <summary>
        /// Joins two attribute writers into one. render runs first and render2 starts at whatever
        /// index render returned, so their sequence numbers stay contiguous and in order. Swapping
        /// the two would change both the attribute order and the numbers each one gets.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChainedAttributeWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render2;

            public ChainedAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The inner call must finish first because its result is the outer call's start
                // index. For example, if render writes two attributes from index 3 it returns 5;
                // render2 then writes one attribute at 5, and 6 is returned.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Adds a single content frame holding Content at the given index. The component argument
        /// _arg7 is not used.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentWriter2
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;

            public ContentWriter2(object x)
            {
                this.Content = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Content is typed as object, so the object overload of AddContent is chosen
                // whatever the runtime type. The builder adds Content as text from its string
                // form.
                builder.AddContent(index, this.Content);
                // One frame uses one slot, so the next writer starts one higher.
                return index + 1;
            }
        }

        /// <summary>
        /// Plays the same role as ComponentFragmentRenderer for TabContentWrapper: it turns a node
        /// fragment plus an optional component into the body of a RenderFragment.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ComponentFragmentRunner4
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentFragmentRunner4(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                // Assignment order does not matter here, since both fields are read only later in
                // Invoke.
                this.comp = comp;
                this.fragment = fragment;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                global::Fun.Blazor.NodeRenderFragment fragment = this.fragment;
                // A None component becomes null here before it reaches the fragment.
                global::Microsoft.AspNetCore.Components.IComponent comp = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, default(global::Microsoft.AspNetCore.Components.IComponent));
                // Numbering inside the fragment restarts at 0, and the count of frames written is
                // ignored.
                int written = fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Writes TabContent the same way as TabContentAttributeWriter: one frame at the given
        /// index with no earlier writer. Its delegate runs through ComponentFragmentRunner4
        /// instead.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TabContentWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            public TabContentWrapper(global::Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
                int position = index;
                string attributeName = "TabContent";
                // Some(comp) is filled even for a null comp, so the runner later passes comp
                // through unchanged.
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The RenderFragment is built now, but the fragment inside it runs only when the
                // receiving component invokes its TabContent.
                target.AddAttribute(position, attributeName, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentRunner4(this.fragment, component).Invoke));
                // One slot consumed: index 2 writes TabContent at 2 and returns 3.
                return index + 1;
            }
        }

        /// <summary>
        /// Chains two attribute writers exactly as ChainedAttributeWriter does, with the second
        /// continuing from the index the first returned.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChainedFragments3
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render2;

            public ChainedFragments3(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Evaluation order matters: render's attributes get the lower sequence numbers,
                // and render2 begins where render stopped.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Runs a node fragment produced by TabWrapperContentFactory against the nested builder,
        /// together with the captured component.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ComponentFragmentInvoker3
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentFragmentInvoker3(global::Fun.Blazor.NodeRenderFragment render, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.comp = comp;
                this.render = render;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                global::Fun.Blazor.NodeRenderFragment render = this.render;
                // A None component yields null, which is then handed to the fragment.
                global::Microsoft.AspNetCore.Components.IComponent comp = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, default(global::Microsoft.AspNetCore.Components.IComponent));
                // Numbering starts at 0 inside this fragment, and the returned index is unused.
                int written = render.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Turns Builder, a function from an inner RenderFragment to a node fragment, into the
        /// function a RenderFragment&lt;RenderFragment&gt; needs. Given the inner content, it
        /// returns a RenderFragment that renders Builder's result with the captured component.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TabWrapperContentFactory
        {
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.RenderFragment, global::Fun.Blazor.NodeRenderFragment> Builder;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public TabWrapperContentFactory(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.RenderFragment, global::Fun.Blazor.NodeRenderFragment> fn, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.Builder = fn;
                this.comp = comp;
            }

            /// <summary>
            /// This runs each time the receiving component asks for wrapper content. Builder is
            /// therefore called again for every inner fragment passed in, and no result is cached
            /// between calls.
            /// </summary>
            internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::Microsoft.AspNetCore.Components.RenderFragment x)
            {
                global::Fun.Blazor.NodeRenderFragment nodeRenderFragment = this.Builder.Invoke(x);
                // When this.comp is None this gives null, and the next step wraps that null as
                // Some(null) rather than None. The invoker then unwraps it back to null.
                global::Microsoft.AspNetCore.Components.IComponent comp = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, default(global::Microsoft.AspNetCore.Components.IComponent));
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The invoker holds the freshly built node fragment and the component until Blazor
                // renders the returned delegate.
                ComponentFragmentInvoker3 renderer = new ComponentFragmentInvoker3(nodeRenderFragment, component);
                // The returned delegate renders nothing yet; it writes only when Blazor invokes it
                // with a builder.
                return new global::Microsoft.AspNetCore.Components.RenderFragment(renderer.Invoke);
            }
        }

        /// <summary>
        /// Runs the earlier writer and then adds TabWrapperContent as a
        /// RenderFragment&lt;RenderFragment&gt;. The receiving component can pass its own inner
        /// content in and get back markup produced by Builder around it.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TabWrapperContentWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.RenderFragment, global::Fun.Blazor.NodeRenderFragment> Builder;

            public TabWrapperContentWriter(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.RenderFragment, global::Fun.Blazor.NodeRenderFragment> fn)
            {
                this.render = render;
                this.Builder = fn;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The earlier writer goes first so that its attributes keep the lower sequence
                // numbers.
                int next = render.Invoke(comp, builder, index);
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
                int position = next;
                string attributeName = "TabWrapperContent";
                // The component is captured here so that TabWrapperContentFactory can later run
                // Builder's fragment with it.
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // A new factory is created on every Invoke, so each render hands the component a
                // new delegate that captures the same Builder.
                global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.RenderFragment> receiver = new global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.RenderFragment>(new TabWrapperContentFactory(Builder, component).Invoke);
                target.AddAttribute(position, attributeName, (object)receiver);
                // Example: if render returns 4, TabWrapperContent goes at 4 and 5 is returned.
                return next + 1;
            }
        }

        /// <summary>
        /// Appends the ToolTip string after the earlier writer's attributes.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ToolTipAttributeWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public string ToolTip;

            public ToolTipAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, string x)
            {
                this.render = render;
                this.ToolTip = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The cast to object selects the object overload of AddAttribute rather than the
                // string one.
                builder.AddAttribute(next, "ToolTip", (object)this.ToolTip);
                return next + 1;
            }
        }

        /// <summary>
        /// Shorthand writer that always sets Dense to true. DenseAttributeWriter carries an
        /// explicit value instead.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DenseFlagWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            public DenseFlagWriter(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The literal true goes through the bool overload of AddAttribute, and one slot is
                // used after the earlier writer's last index.
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Same as DenseFlagWriter, but writes the stored Dense value, so false can also be passed
        /// on.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DenseAttributeWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public bool Dense;

            public DenseAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.Dense = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", this.Dense);
                return next + 1;
            }
        }

        /// <summary>
        /// Always sets DisableGutters to true after the earlier writer.
        /// DisableGuttersAttributeWriter takes the value as a parameter instead.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableGuttersFlagWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            public DisableGuttersFlagWriter(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "DisableGutters", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the stored DisableGutters value, true or false, after the earlier writer and uses
        /// one slot.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableGuttersAttributeWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public bool DisableGutters;

            public DisableGuttersAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.DisableGutters = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "DisableGutters", this.DisableGutters);
                return next + 1;
            }
        }

        /// <summary>
        /// Always sets WrapContent to true. WrapContentAttributeWriter is the variant that carries
        /// a value.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class WrapContentFlagWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            public WrapContentFlagWriter(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "WrapContent", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the stored WrapContent value after the earlier writer's attributes.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class WrapContentAttributeWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public bool WrapContent;

            public WrapContentAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.WrapContent = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "WrapContent", this.WrapContent);
                return next + 1;
            }
        }

        /// <summary>
        /// Always sets Visible to true after the earlier writer.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class VisibleFlagWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            public VisibleFlagWriter(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Visible", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the stored Visible value; unlike VisibleFlagWriter, this allows false to be
        /// passed on.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class VisibleAttributeWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public bool Visible;

            public VisibleAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.Visible = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Visible", this.Visible);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends the HeaderText string after the earlier writer, using the object overload of
        /// AddAttribute.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class HeaderTextAttributeWriter
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public string HeaderText;

            public HeaderTextAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, string x)
            {
                this.render = render;
                this.HeaderText = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "HeaderText", (object)this.HeaderText);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes a Value attribute of any type T after the earlier writer.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ValueAttributeWriter<T>
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public T Value;

            public ValueAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, T x)
            {
                this.render = render;
                this.Value = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The cast to object boxes value types and selects the object overload of
                // AddAttribute, whatever T is.
                builder.AddAttribute(next, "Value", (object)this.Value);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# function returning unit into an Action&lt;T&gt;, so it can be handed to
        /// EventCallback.Factory. The unit result is dropped.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DelegateInvoker<T>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> Handler;

            public DelegateInvoker(global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
            {
                this.Handler = fn;
            }

            internal void Invoke(T delegateArg0)
            {
                // The argument is passed straight to Handler; any exception it throws propagates
                // to the event dispatcher.
                this.Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Writes a Value and ValueChanged pair in two consecutive slots without running an earlier
        /// writer. The receiving component gets both the current value and a callback through which
        /// to report a new one.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TwoWayValueBinder<T>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public T value;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> Handler;

            public TwoWayValueBinder(T value, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
            {
                this.value = value;
                this.Handler = fn;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The current value is boxed and written first, at the given index.
                builder.AddAttribute(index, "Value", (object)this.value);
                // The concatenation yields the name ValueChanged. Passing comp as the callback
                // receiver means that, if comp implements IHandleEvent, Blazor dispatches the
                // event through its HandleEventAsync. For ComponentBase, that re-renders the
                // component after Handler runs.
                builder.AddAttribute<T>(index + 1, "Value" + "Changed", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>((object)comp, new global::System.Action<T>(new DelegateInvoker<T>(this.Handler).Invoke)));
                // Two frames use two slots: index 7 puts Value at 7 and ValueChanged at 8, and
                // returns 9.
                return index + 2;
            }
        }

        /// <summary>
        /// Chains two attribute writers, running render before render2 and threading the index
        /// between them.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AttributePipeline
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render2;

            public AttributePipeline(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // render2 starts at render's result. If render added nothing, it returns index
                // unchanged and render2 starts at index itself.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Same adapter as DelegateInvoker, here used by ValueChangedAttributeWriter to turn
        /// Handler into an Action&lt;T&gt;.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ValueChangedInvoker<T>
        {
            public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> Handler;

            public ValueChangedInvoker(global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
            {
                this.Handler = fn;
            }

            internal void Invoke(T delegateArg0)
            {
                this.Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Writes only the ValueChanged callback, after the earlier writer. The Value attribute has
        /// to come from another writer, such as ValueAttributeWriter, earlier in the chain.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ValueChangedAttributeWriter<T>
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> Handler;

            public ValueChangedAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // A new invoker and EventCallback are built on each Invoke. comp is the receiver,
                // so event handling routes through that component when it implements IHandleEvent.
                builder.AddAttribute<T>(next, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>((object)comp, new global::System.Action<T>(new ValueChangedInvoker<T>(this.Handler).Invoke)));
                // One slot consumed after the earlier writer's last index.
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# function returning Task&lt;Unit&gt; into one returning a plain Task.
        /// </summary>
        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AsyncCallbackInvoker<T>
        {
            public global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

            public AsyncCallbackInvoker(global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn)
            {
                this.Handler = fn;
            }

            internal global::System.Threading.Tasks.Task Invoke(T x)
            {
                // Task<Unit> derives from Task, so the result is returned as it is, without
                // awaiting. Completion and faults surface to whoever awaits the returned task.
                return this.Handler.Invoke(x);
            }
        }

        [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class AsyncValueChangedBinder<T>
        {
            /// <summary>
            /// render is the earlier attribute writer, and Handler is the asynchronous change
            /// function returning Task&lt;Unit&gt;.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;
            public global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

            /// <summary>
            /// The constructor stores the earlier writer and the asynchronous handler unchanged;
            /// nothing runs until the binder is invoked.
            /// </summary>
            public AsyncValueChangedBinder(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }
        }
    }
}
