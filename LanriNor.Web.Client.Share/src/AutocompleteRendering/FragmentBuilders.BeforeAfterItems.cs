/*
 * Builds Blazor render-tree callbacks that pass content and named template parameters to a
 * component that is being built. Each attribute or content writer takes the current component, the
 * RenderTreeBuilder and a sequence number. It writes one or more frames and returns the next free
 * sequence number, so writers chain by feeding one writer's result into the next. The template
 * writers wrap a node writer in a runner whose Invoke becomes a RenderFragment. That runner
 * restarts numbering at 0 and passes on the component captured when the attribute was written. The
 * pair types run two attribute writers back to back, and the remaining holders only store
 * references.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections;
using System.Collections.Generic;

namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        internal sealed partial class AttrChain2
        {
            /// <summary>
            /// Threads the sequence number through two writers. render writes first, starting at
            /// index, and the number it returns becomes render2's start. render2's return value is
            /// the result. Swapping the two calls would change both the frame order and which
            /// numbers each writer gets.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return this.render2(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Writes one stored value as a content frame and uses exactly one sequence number.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ContentBlock
        {
            /// <summary>
            /// Public and mutable. It is read on every Invoke, so a later assignment changes what
            /// the next render writes.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;

            public ContentBlock(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Example: index 7 writes the content at 7 and returns 8. Content is typed object, so
            /// the object overload of AddContent is chosen and the value becomes a text frame built
            /// from its string form, not markup or a nested fragment. comp is not read.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }
        /// <summary>
        /// Adapts a node writer to Blazor's RenderFragment shape, which takes only a builder, by
        /// carrying the component along with the writer.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ComponentNodeRunner4
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentNodeRunner4(NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Runs on the builder Blazor supplies when it renders the template, not on the builder
            /// that added the attribute. Numbering starts at 0 because these frames form the
            /// fragment's own content. The count the fragment returns is dropped because a
            /// RenderFragment returns nothing.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg yields the option's value, or null when the option is None.
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
                int next = this.fragment(component, tb, 0);
            }
        }

        /// <summary>
        /// Writes a single BeforeItemsTemplate attribute whose value renders the wrapped node
        /// writer.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class BeforeItemsFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public BeforeItemsFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Must run while the target component frame is open and before any of its content
            /// frames, because Blazor accepts attribute frames only in that position. Example:
            /// index 2 adds the attribute at 2 and returns 3.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int sequence = index;

                // The name must match a RenderFragment parameter on the receiving component.
                // Blazor throws when it sets a parameter the component does not declare, unless
                // the component captures unmatched values.
                string attrName = "BeforeItemsTemplate";

                // comp is captured here, so the template later renders with this same component
                // reference even though a RenderFragment has no component argument of its own.
                var compOption = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                // A new runner and delegate are created on every call, so each render hands the
                // component a different delegate instance as the attribute value.
                target.AddAttribute(sequence, attrName, new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentNodeRunner4(fragment, compOption).Invoke));

                return index + 1;
            }
        }

        /// <summary>
        /// Runs two attribute writers in sequence on the same open frame and returns the number
        /// after both.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AttrPair
        {
            /// <summary>
            /// First writer. Its returned number is the only link to render2, so it must return the
            /// next unused sequence number.
            /// </summary>
            public AttrRenderFragment render;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttrPair(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// Example: render writes attributes at 4 and 5 and returns 6. render2 then starts at
            /// 6, writes one more attribute and returns 7, which is the result.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // render is called through the delegate's Invoke method and render2 by a direct
                // call. Both forms execute the same way.
                return this.render2(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Template runner used by AfterItemsWithAttrs. It replays the node writer with the
        /// captured component on whatever builder Blazor passes in.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ItemsNodeRunner
        {
            public NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ItemsNodeRunner(NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Starts at sequence 0 and discards the final count, like the other runners. Any
            /// exception from the fragment surfaces while Blazor renders the template, not when the
            /// attribute is added.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
                int next = this.fragment(component, tb, 0);
            }
        }

        /// <summary>
        /// Combines leading attributes with an AfterItemsTemplate attribute, written in that order
        /// on one open component frame.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AfterItemsWithAttrs
        {
            /// <summary>
            /// Writes the leading attributes. Whatever number it returns is where the template
            /// attribute lands.
            /// </summary>
            public AttrRenderFragment render;

            public NodeRenderFragment fragment;

            public AfterItemsWithAttrs(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            /// <summary>
            /// Example: with index 3, render adds attributes at 3 and 4 and returns 5. The template
            /// then goes at 5 and the method returns 6. If render writes nothing and returns index
            /// unchanged, the template takes index itself.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // render runs first so that its attributes precede the template in the frame list.
                // Reversing the order would also shift every sequence number.
                int next = this.render(comp, builder, index);
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int sequence = next;

                string attrName = "AfterItemsTemplate";

                // The component is fixed at this point and travels inside the runner. Rendering
                // the template later cannot pick up a different component.
                var compOption = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                target.AddAttribute(sequence, attrName, new global::Microsoft.AspNetCore.Components.RenderFragment(new ItemsNodeRunner(fragment, compOption).Invoke));

                // One past the template's number, so a further chained writer does not reuse the
                // template's sequence.
                return next + 1;
            }
        }

        /// <summary>
        /// Only stores a sequence of node writers. Nothing here enumerates or renders them.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class FragmentList11
        {
            public global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments;

            /// <summary>
            /// Keeps the reference as given, with no copy and no enumeration. A lazy sequence is
            /// not evaluated here, and later changes to the underlying collection remain visible
            /// through this field.
            /// </summary>
            public FragmentList11(global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }
        /// <summary>
        /// Same adapter as the other runners. It is created per call by AfterItemsTagFragment.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class TagNodeRunner
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public TagNodeRunner(NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Ignores the caller's sequence numbers and begins at 0 inside the template's own
            /// content.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
                int next = this.fragment(component, tb, 0);
            }
        }

        /// <summary>
        /// Writes only an AfterItemsTemplate attribute, with no leading attributes. It always
        /// consumes one sequence number.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AfterItemsTagFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public AfterItemsTagFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Example: index 9 puts the template at 9 and returns 10. The same placement rule
            /// applies: the call must come before any child content of the component frame.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int sequence = index;

                string attrName = "AfterItemsTemplate";

                var compOption = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                target.AddAttribute(sequence, attrName, new global::Microsoft.AspNetCore.Components.RenderFragment(new TagNodeRunner(fragment, compOption).Invoke));

                return index + 1;
            }
        }

        /// <summary>
        /// Two-writer chain with the same contract as AttrPair: render first, and its returned
        /// number seeds render2.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AttrTandem
        {
            public AttrRenderFragment render;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttrTandem(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// If render2 returns its input unchanged, the result equals render's result. The chain
            /// is only as accurate as each writer's returned number.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return this.render2(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Emits one content frame from a stored value and advances the sequence by one.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ContentSlot
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;

            public ContentSlot(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Example: index 0 writes at 0 and returns 1. A null Content still takes a sequence
            /// number, because AddContent is called either way.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }
        /// <summary>
        /// Runner created by AfterItemsAttrFragment to replay the wrapped node writer inside the
        /// template.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AttrNodeRunner
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public AttrNodeRunner(NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// The builder here belongs to the template render. Frames written by the fragment land
            /// inside the AfterItemsTemplate content, not beside the attribute.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
                int next = this.fragment(component, tb, 0);
            }
        }

        /// <summary>
        /// AfterItemsTemplate writer that differs from AfterItemsTagFragment only in which runner
        /// type wraps the fragment. The frames it writes are the same.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AfterItemsAttrFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public AfterItemsAttrFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Adds one attribute at index and returns index + 1. comp is wrapped as Some even when
            /// it is null, and the runner turns that back into null.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int sequence = index;

                string attrName = "AfterItemsTemplate";

                var compOption = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                target.AddAttribute(sequence, attrName, new global::Microsoft.AspNetCore.Components.RenderFragment(new AttrNodeRunner(fragment, compOption).Invoke));

                return index + 1;
            }
        }

        /// <summary>
        /// Sequential pair of attribute writers. The second one continues numbering where the first
        /// one stopped.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AttrDuo
        {
            public AttrRenderFragment render;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttrDuo(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// Example: index 10, render returns 11 after one attribute, and render2 returns 13
            /// after two more attributes. The method returns 13.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return this.render2(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Content writer that turns the stored object into one text frame per call.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ContentCell
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;

            public ContentCell(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Uses a single slot: returns index + 1 whatever the content is, so a following writer
            /// continues right after it.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }
        /// <summary>
        /// Builder-only wrapper created by AfterItemsAttrNodeFragment. It holds both the fragment
        /// and the component so that the pair can be used as a RenderFragment.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class WrapNodeRunner
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public WrapNodeRunner(NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Sequence numbers restart at 0 here, independent of the index at which the owning
            /// attribute was written.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
                int next = this.fragment(component, tb, 0);
            }
        }

        /// <summary>
        /// Writes the AfterItemsTemplate attribute whose template invokes the fragment through
        /// WrapNodeRunner.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AfterItemsAttrNodeFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public AfterItemsAttrNodeFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Example: index 4 sets the attribute at 4 and returns 5. The template body does not
            /// run now; it runs each time Blazor renders the parameter.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int sequence = index;

                string attrName = "AfterItemsTemplate";

                var compOption = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                target.AddAttribute(sequence, attrName, new global::Microsoft.AspNetCore.Components.RenderFragment(new WrapNodeRunner(fragment, compOption).Invoke));

                return index + 1;
            }
        }

        /// <summary>
        /// Runs render and then render2 against one builder and one component, and returns
        /// render2's ending number.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AttrDouble
        {
            public AttrRenderFragment render;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttrDouble(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// Both writers receive the same comp and builder. Only the index changes between the
            /// two calls.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return this.render2(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Stores any object and writes it as text content when invoked.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ContentItem
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;

            public ContentItem(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Example: Content 42 at index 6 writes its string form at 6 and returns 7.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }
        /// <summary>
        /// Runner that AfterItemsAttrWrapFragment places inside its template delegate.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class SlotNodeRunner
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public SlotNodeRunner(NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Passes the captured component, or null, to the fragment, and begins numbering the
            /// template's frames at 0.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
                int next = this.fragment(component, tb, 0);
            }
        }

        /// <summary>
        /// One more AfterItemsTemplate writer. It wraps the fragment in SlotNodeRunner and
        /// otherwise matches the other single-attribute template writers.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AfterItemsAttrWrapFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public AfterItemsAttrWrapFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Example: index 1 adds the attribute at 1 and returns 2. Each call builds a new
            /// SlotNodeRunner, so the captured comp is the one passed to this call.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int sequence = index;

                string attrName = "AfterItemsTemplate";

                var compOption = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                target.AddAttribute(sequence, attrName, new global::Microsoft.AspNetCore.Components.RenderFragment(new SlotNodeRunner(fragment, compOption).Invoke));

                return index + 1;
            }
        }

        /// <summary>
        /// Pairs two attribute writers so that callers can treat them as one writer returning a
        /// single next index.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AttrJoin
        {
            public AttrRenderFragment render;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttrJoin(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// The order is fixed: render's frames always come before render2's, and render2 starts
            /// at render's returned number.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return this.render2(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Template runner that adapts the fragment and its captured component to a RenderFragment.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ChildNodeRunner
        {
            public NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ChildNodeRunner(NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Runs the fragment on the template's builder starting at 0. The resulting number is
            /// unused because nothing is returned.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                var component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
                int next = this.fragment(component, tb, 0);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed partial class NodeAttrPair
        {
            /// <summary>
            /// Attribute writer stored alongside fragment. This type only holds the two references.
            /// </summary>
            public AttrRenderFragment render;

            /// <summary>
            /// Node writer kept next to render. It is assigned once in the constructor and can be
            /// reassigned, because the field is public.
            /// </summary>
            public NodeRenderFragment fragment;

            public NodeAttrPair(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }
        }
    }

}
