/*
 * Builds parts of a MudBlazor info panel as Fun.Blazor render fragments that write into a Blazor
 * RenderTreeBuilder. Each node fragment takes the owning component, the builder and a starting
 * sequence number, writes its frames, and returns the next free sequence number. That lets
 * fragments be chained, each starting where the previous one stopped. Container renderers open a
 * MudBlazor component, let an attribute fragment add attributes, then hand their children over as
 * a ChildContent or TitleContent RenderFragment whose inner numbering restarts at 0. Adaptive
 * mappers join a fixed fragment with one held in an adaptive value, and the last two function
 * objects write new values into changeable cells.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;

namespace RenderFragments
{
    internal static partial class RenderFragments2
    {
        internal sealed partial class DimensionInfoHolder
        {
            /// <summary>
            /// Opens a MudExpansionPanel at index, lets attrs write attributes from index + 1, then
            /// adds toolDimentionInfo as ChildContent at the number attrs returned. For example,
            /// with index 5 and attrs writing two attributes at 6 and 7 and returning 8,
            /// ChildContent takes 8 and the method returns 9. A following sibling therefore starts
            /// after every number used here.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudExpansionPanel>(index);
                // Attributes must come directly after OpenComponent and before any child content,
                // so attrs runs first and its returned index decides where ChildContent goes.
                var nextIndex = attrs.Invoke(comp, builder, index + 1);
                // The child fragment gets the same comp, so nested fragments render with the same
                // owner as the panel. Its numbering is separate from the outer sequence.
                builder.AddAttribute(nextIndex, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new global::RenderFragments.RenderFragments2.DimensionInfoRenderer(toolDimentionInfo, comp).Invoke));
                // ChildContent has to be added before this call, while the panel is still the open
                // component; the close pairs with the OpenComponent above.
                builder.CloseComponent();
                return nextIndex + 1;
            }
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ColorAttributes
        {
            /// <summary>
            /// Attribute fragment that sets Color to MudBlazor's Primary on whatever component is
            /// currently open. It ignores comp and uses exactly one sequence number, so index 4
            /// gives back 5.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", global::MudBlazor.Color.Primary);
                return index + 1;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class TextContent
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;

            /// <summary>
            /// Keeps the string as given; a null or empty Text is passed straight on to AddContent.
            /// </summary>
            public TextContent(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Writes Text as a single text frame and uses one sequence number, so it returns index
            /// + 1.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ChildContentRender
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childNodes;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Stores the children and their owner so the Invoke method can be handed to Blazor as
            /// a RenderFragment delegate.
            /// </summary>
            public ChildContentRender(global::Fun.Blazor.NodeRenderFragment childNodes, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.childNodes = childNodes;
                this.comp = comp;
            }

            /// <summary>
            /// Called with the builder of the component receiving the content. Numbering restarts
            /// at 0 there, and the next index childNodes returns is discarded because nothing else
            /// is written after the children.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                _ = childNodes.Invoke(comp, tb, 0);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class TextBlockRender
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attributes;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childNodes;

            public TextBlockRender(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childNodes)
            {
                this.attributes = attributes;
                this.childNodes = childNodes;
            }

            /// <summary>
            /// Follows the same open, attributes, ChildContent, close order as the expansion panel,
            /// but around a MudText. With index 0 and an attribute fragment that writes nothing and
            /// returns 1, ChildContent takes 1 and the method returns 2.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudText>(index);
                var nextIndex = attributes.Invoke(comp, builder, index + 1);
                // The children are wrapped in ChildContentRender with the same comp, so they
                // render under the text block with the current owner.
                builder.AddAttribute(nextIndex, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new global::RenderFragments.RenderFragments2.ChildContentRender(childNodes, comp).Invoke));
                builder.CloseComponent();
                return nextIndex + 1;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class OptionalComponentFragment2
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            /// <summary>
            /// comp is an F# option, so the owner may be absent; Invoke turns that into a plain
            /// reference.
            /// </summary>
            public OptionalComponentFragment2(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Renders fragment into the content builder starting at 0; the returned index is
            /// dropped because nothing follows it.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg yields the wrapped component when comp is Some and null when it is
                // None, so fragment always receives a plain IComponent, possibly null.
                _ = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class TitleContentRender
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            public TitleContentRender(global::Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Adds fragment as the TitleContent attribute of the component currently open in
            /// builder. Only one attribute is written, so the method returns index + 1 no matter
            /// how many frames the title itself produces later.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var target = builder;
                var position = index;
                var attributeName = "TitleContent";
                // Because comp is always wrapped in Some here, DefaultArg inside
                // OptionalComponentFragment2 passes comp on as given instead of falling back to
                // null.
                var owner = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                target.AddAttribute(position, attributeName, new global::Microsoft.AspNetCore.Components.RenderFragment(new global::RenderFragments.RenderFragments2.OptionalComponentFragment2(fragment, owner).Invoke));
                return index + 1;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class PresettingInfoRender
        {
            public global::Fun.Blazor.NodeRenderFragment toolPresettingInfo;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Pairs the fragment with its owner so Invoke can be used as a RenderFragment
            /// delegate.
            /// </summary>
            public PresettingInfoRender(global::Fun.Blazor.NodeRenderFragment toolPresettingInfo, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.toolPresettingInfo = toolPresettingInfo;
                this.comp = comp;
            }

            /// <summary>
            /// Renders toolPresettingInfo from 0 in the content builder with the stored owner and
            /// ignores the returned index.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                _ = toolPresettingInfo.Invoke(comp, tb, 0);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ToolPanelState
        {
            public global::Fun.Blazor.I18n.I18n i18n;

            public global::Fun.Blazor.NodeRenderFragment toolPresettingInfo;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            /// <summary>
            /// Keeps the translator and two fragments together. The code shown only stores them and
            /// attaches no behaviour.
            /// </summary>
            public ToolPanelState(global::Fun.Blazor.I18n.I18n i18n, global::Fun.Blazor.NodeRenderFragment toolPresettingInfo, global::Fun.Blazor.NodeRenderFragment render1)
            {
                this.i18n = i18n;
                this.toolPresettingInfo = toolPresettingInfo;
                this.render1 = render1;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ComponentRender
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childNodes;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Captures the children and the owner so the Invoke method can later serve as the
            /// panels' ChildContent.
            /// </summary>
            public ComponentRender(global::Fun.Blazor.NodeRenderFragment childNodes, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.childNodes = childNodes;
                this.comp = comp;
            }

            /// <summary>
            /// Renders childNodes from 0 with the stored owner; the next index is not needed
            /// because the content ends here.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                _ = childNodes.Invoke(comp, tb, 0);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ExpansionPanelsRender
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attributes;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childNodes;

            public ExpansionPanelsRender(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childNodes)
            {
                this.attributes = attributes;
                this.childNodes = childNodes;
            }

            /// <summary>
            /// Opens a MudExpansionPanels container, adds attributes from index + 1, places the
            /// panels as ChildContent at the returned number and closes it. It returns that number
            /// plus one, following the same numbering as the single panel above.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudExpansionPanels>(index);
                var nextIndex = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(nextIndex, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new global::RenderFragments.RenderFragments2.ComponentRender(childNodes, comp).Invoke));
                builder.CloseComponent();
                return nextIndex + 1;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal static class DividerRender2
        {
            /// <summary>
            /// Emits a MudDivider with no attributes or children. Opening and closing use the same
            /// sequence number, so it consumes only index and returns index + 1.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudDivider>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class SequenceRender
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render2;

            /// <summary>
            /// Keeps two fragments in the order they will be rendered: render1 first, then render2.
            /// </summary>
            public SequenceRender(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            /// <summary>
            /// Runs render1 from index and starts render2 at the number render1 returns. For
            /// example, with index 10 and render1 writing three frames, render2 starts at 13, and
            /// whatever render2 returns becomes the result for the pair.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        [global::System.Serializable]
        internal sealed class SequenceRenderFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SequenceRenderFunc(global::Fun.Blazor.NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            /// <summary>
            /// render1 is fixed when the object is built; each call joins it with the given render2
            /// into one new fragment, with render1 rendered first.
            /// </summary>
            public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2)
            {
                return new global::Fun.Blazor.NodeRenderFragment(new global::RenderFragments.RenderFragments2.SequenceRender(render1, render2).Invoke);
            }
        }

        [global::System.Serializable]
        internal sealed class AdaptiveSequenceMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Source;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AdaptiveSequenceMapper(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> source)
            {
                this.Source = source;
            }

            /// <summary>
            /// Uses AVal.map to derive an adaptive fragment from Source. Whenever Source changes,
            /// the fragment is rebuilt with render1 first and the current Source value after it.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.NodeRenderFragment render1)
            {
                // The map function fixes render1 once per call, so repeated calls with different
                // render1 values each give their own derived adaptive value over the same Source.
                return global::FSharp.Data.Adaptive.AValModule.map(new global::RenderFragments.RenderFragments2.SequenceRenderFunc(render1), Source);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class SequenceRenderPair
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render2;

            public SequenceRenderPair(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            /// <summary>
            /// Chains the two fragments the same way SequenceRender does: render2 begins at the
            /// index render1 returns, and the pair returns render2's result.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        [global::System.Serializable]
        internal sealed class PairRenderFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PairRenderFunc(global::Fun.Blazor.NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            /// <summary>
            /// Joins the stored render1 with the given render2 into a single fragment, keeping
            /// render1 first in the output.
            /// </summary>
            public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2)
            {
                return new global::Fun.Blazor.NodeRenderFragment(new global::RenderFragments.RenderFragments2.SequenceRenderPair(render1, render2).Invoke);
            }
        }

        [global::System.Serializable]
        internal sealed class AdaptivePairMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Source;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AdaptivePairMapper(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> source)
            {
                this.Source = source;
            }

            /// <summary>
            /// Maps Source through PairRenderFunc, so every new Source value yields a fragment that
            /// renders render1 ahead of that value.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.NodeRenderFragment render1)
            {
                return global::FSharp.Data.Adaptive.AValModule.map(new global::RenderFragments.RenderFragments2.PairRenderFunc(render1), Source);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal static class EmptyRender
        {
            /// <summary>
            /// Writes nothing and returns index unchanged. Chaining it before or after another
            /// fragment leaves the numbering exactly as if it were absent.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        /// <summary>
        /// From the tool's number to its form's lower part; carries isEditable and toolDbInfo.
        /// </summary>
        [global::System.Serializable]
        internal sealed partial class AdaptiveIntRenderFunc : global::Microsoft.FSharp.Core.FSharpFunc<int, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            public bool isEditable;

            public global::Fun.Blazor.NodeRenderFragment toolDbInfo;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AdaptiveIntRenderFunc(bool isEditable, global::Fun.Blazor.NodeRenderFragment toolDbInfo)
            {
                this.isEditable = isEditable;
                this.toolDbInfo = toolDbInfo;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class NodeSequenceHolder
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes;

            /// <summary>
            /// The enumerable is stored by reference, not copied, so later changes to a mutable
            /// collection behind it show up through nodes.
            /// </summary>
            public NodeSequenceHolder(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class KeyRender
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Key;

            public KeyRender(string key)
            {
                this.Key = key;
            }

            /// <summary>
            /// Assigns Key to the element or component currently open in builder, so it has to run
            /// while one is open. A key is not a frame and uses no sequence number, so index is
            /// returned unchanged.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        [global::System.Serializable]
        internal sealed class SetLoadingTrue : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The changeable cell is shared with its creator, so a write here reaches anything
            /// that reads or depends on isLoading.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SetLoadingTrue(global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }

            /// <summary>
            /// Sets isLoading to true on every call. Returning null is how an F# unit result is
            /// represented. Its unit-to-unit shape lets it be passed where an F# function from unit
            /// is expected.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                isLoading.Value = true;
                return null;
            }
        }

        [global::System.Serializable]
        internal sealed class RcStateTransaction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The cell being written; it is shared, so the new value reaches every reader of
            /// rcState.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<short> rcState;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public short Value;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RcStateTransaction(global::FSharp.Data.Adaptive.ChangeableValue<short> rcState, short value)
            {
                this.rcState = rcState;
                this.Value = value;
            }

            /// <summary>
            /// Writes the stored Value into rcState. Calling it again writes the same number again,
            /// because Value never changes after construction. The null result stands for F# unit.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                rcState.Value = Value;
                return null;
            }
        }
    }
}
