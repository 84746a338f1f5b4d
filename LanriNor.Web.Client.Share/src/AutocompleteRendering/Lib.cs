/*
 * Builds pieces of a Blazor render tree as small closure objects that render delegates call with a
 * component, a RenderTreeBuilder and a sequence index. Each attribute or content piece writes its
 * frames at the index it is given and returns the next free index. Pieces therefore compose by
 * feeding one piece's result into the next, as the pair and chain classes do. The Message
 * attribute classes wrap a node fragment in a RenderFragment that renders that node with the
 * captured component only when the delegate is later invoked. The DslCEInstances classes in four
 * Blazor namespaces expose builder objects as F# auto-opened module values, each read straight
 * from a member of AutocompleteRendering.m.AspNetCore.Components.
 */
using System;
using Microsoft.AspNetCore.Components;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;

namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        internal sealed partial class AttrFragmentSequence4
        {
            /// <summary>
            /// Runs render first and passes the index it returns into render2, so the two write
            /// consecutive sequence numbers and the result is render2's next free index. For
            /// example, starting at 5 with each writing one frame, render uses 5, render2 uses 6,
            /// and 7 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Holds one content value and writes it as a single content frame; the component argument
        /// is ignored.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentFragment4
        {
            /// <summary>
            /// Passed to AddContent unchanged, which renders it as text.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;

            public ContentFragment4(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Uses exactly one sequence number: called with 3 it writes at 3 and returns 4 for
            /// whatever piece follows.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a node fragment, plus an optional component, into the single-argument shape that
        /// a RenderFragment delegate needs.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ComponentNodeFragment
        {
            /// <summary>
            /// The node fragment that is rendered each time the delegate is invoked.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            /// <summary>
            /// Optional component; None is turned into null at render time by DefaultArg.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentNodeFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Numbering restarts at 0 because this runs as its own RenderFragment, apart from the
            /// sequence of the builder that created it. The index the fragment returns is not
            /// needed afterwards and is dropped.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int result = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes a parameter named Message whose value is a RenderFragment that renders the
        /// captured node fragment.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MessageAttrFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            public MessageAttrFragment(global::Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Wraps comp in Some so that the nested fragment later receives this same component
            /// rather than null. If comp is itself null, DefaultArg still yields null. The
            /// attribute takes one sequence slot, so called with 8 it writes at 8 and returns 9.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
                int position = index;
                string name = "Message";
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> value = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The delegate points at ComponentNodeFragment.Invoke, so fragment and component
                // stay captured. Nothing inside them runs until the delegate is invoked.
                target.AddAttribute(position, name, new global::Microsoft.AspNetCore.Components.RenderFragment(new global::AutocompleteRendering.FragmentBuilders.ComponentNodeFragment(fragment, value).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Combines two attribute fragments into one, threading the sequence index from the first
        /// into the second.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AttrFragmentPair2
        {
            /// <summary>
            /// Runs first; its returned index becomes the starting index for render2.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentPair2(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// Order matters: render2 must start where render ended. Starting both at index would
            /// give two frames the same sequence number.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Behaves like ContentFragment4: one content frame at index, the next index returned, the
        /// component unused.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentOnlyFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;

            public ContentOnlyFragment(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Called with 0 it writes the content at 0 and returns 1.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Same adaptation as ComponentNodeFragment; DefaultMessageAttrFragment builds its delegate
        /// from this class.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DefaultComponentNodeFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public DefaultComponentNodeFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Starts at 0 for the same reason as ComponentNodeFragment, and discards the final
            /// index.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int result = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Same Message parameter shape as MessageAttrFragment, but its delegate goes through
        /// DefaultComponentNodeFragment.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DefaultMessageAttrFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            public DefaultMessageAttrFragment(global::Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// The fragment is captured now with Some(comp) and only rendered when the Message
            /// delegate runs. The outer sequence advances by exactly one.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
                int position = index;
                string name = "Message";
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> value = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                target.AddAttribute(position, name, new global::Microsoft.AspNetCore.Components.RenderFragment(new global::AutocompleteRendering.FragmentBuilders.DefaultComponentNodeFragment(fragment, value).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Two-step attribute chain with the same index threading as AttrFragmentPair2.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AttrFragmentChain4
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentChain4(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// If render writes two attributes from 10 and returns 12, render2 starts at 12, and
            /// its returned index is the result.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Runs a preceding attribute fragment, then sets Message to a fixed MarkupString rather
        /// than a RenderFragment.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MarkupAttrFragment
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Boxed to object when added, so the receiving parameter is given a MarkupString
            /// value.
            /// </summary>
            public global::Microsoft.AspNetCore.Components.MarkupString Markup;

            public MarkupAttrFragment(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.AspNetCore.Components.MarkupString markup)
            {
                this.render = render;
                this.Markup = markup;
            }

            /// <summary>
            /// Message goes at the index render returns: called with 2 where render writes frames 2
            /// and 3, Message uses 4 and 5 is returned. Message is always written after render's
            /// attributes.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Message", (object)Markup);
                return next + 1;
            }
        }
    }

}

namespace Microsoft.AspNetCore.Components.Forms
{
    /// <summary>
    /// An auto-opened F# module, so F# code that opens Microsoft.AspNetCore.Components.Forms can
    /// use these builder values by bare name.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpen]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class DslCEInstances
    {
        /// <summary>
        /// The getter only reads hmm; nothing is built on each access.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.FormCE FormBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmm;
            }
        }

        /// <summary>
        /// Reads hmn on each access and returns it as the form field builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.FormFieldCE FormFieldBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmn;
            }
        }

        /// <summary>
        /// Reads hmo on each access and returns it as the form validation builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.FormValidationCE FormValidationBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmo;
            }
        }

        /// <summary>
        /// Reads hmp on each access and returns it as the form submit builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.FormSubmitCE FormSubmitBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmp;
            }
        }

        /// <summary>
        /// Reads hmq on each access and returns it as the form reset builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.FormResetCE FormResetBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmq;
            }
        }

        /// <summary>
        /// Reads hmr on each access and returns it as the form input builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.FormInputCE FormInputBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmr;
            }
        }
    }
}

namespace Microsoft.AspNetCore.Components.Routing
{
    /// <summary>
    /// Auto-opened for F# code that opens the Routing namespace, so the route builders are usable
    /// without qualification.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpen]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class DslCEInstances
    {
        /// <summary>
        /// Returns whatever hmk holds; the getter does no other work.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.RouteCE RouteBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmk;
            }
        }

        /// <summary>
        /// Returns whatever hml holds, typed as the route parameter builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.RouteParameterCE RouteParameterBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hml;
            }
        }
    }
}

namespace Microsoft.AspNetCore.Components.Web
{
    /// <summary>
    /// Auto-opened for F# code that opens the Web namespace, exposing the element, event, attribute
    /// and bind builders.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpen]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class DslCEInstances
    {
        /// <summary>
        /// Returns whatever hmg holds, typed as the element builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.ElementCE ElementBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmg;
            }
        }

        /// <summary>
        /// Returns whatever hmh holds, typed as the event builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.EventCE EventBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmh;
            }
        }

        /// <summary>
        /// Returns whatever hmi holds, typed as the attribute builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.AttributeCE AttributeBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmi;
            }
        }

        /// <summary>
        /// Returns whatever hmj holds, typed as the bind builder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.BindCE BindBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmj;
            }
        }
    }
}

namespace Microsoft.AspNetCore.Components
{
    /// <summary>
    /// Auto-opened for F# code that opens Microsoft.AspNetCore.Components itself, exposing the
    /// component builder.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpen]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class DslCEInstances
    {
        /// <summary>
        /// Returns whatever hmf holds, typed as the component builder; like the other getters here
        /// it only reads a stored member.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::DslCE.ComponentCE ComponentBuilder
        {
            get
            {
                return global::AutocompleteRendering.m.AspNetCore.Components.hmf;
            }
        }
    }
}
