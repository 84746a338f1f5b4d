/*
 * Builds pieces of a Blazor render tree for MudBlazor info panels out of small objects, each
 * holding its captured fragments and exposing an Invoke method. Attribute and node pieces take the
 * component, the RenderTreeBuilder and a sequence number, write frames starting at that number,
 * and return the next free number, so callers chain them by passing each result on to the next
 * piece. Wrapper pieces open a MudPaper, MudText or MudExpansionPanel, apply a captured attribute
 * fragment, and set ChildContent to a runner object whose Invoke fits the RenderFragment delegate.
 * Runners restart numbering at 0 inside their own delegate and drop the index they get back. The
 * remaining pieces write fixed values for padding, Elevation, MultiExpansion, Color, TitleContent
 * or a captured text.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

using MudBlazor;

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace RenderFragments
{
    internal static partial class ComponentFragments
    {
        /// <summary>
        /// Writes the style attribute "padding: 8px 0px; " at the given index and returns index +
        /// 1, ignoring the component argument. Example: called with index 4, it writes the style at
        /// 4 and returns 5 for the next piece.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class PaddingStyleFragment
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                // The StringBuilder is borrowed from Fun.Blazor's shared pool. ToString produces
                // the attribute value before the finally block hands the builder back, so the
                // value stored in the tree does not depend on the builder once it is reused.
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", sb.Append("padding: ").Append(8).Append("px ").Append(0).Append("px; ").ToString());
                }
                finally
                {
                    // Returning the builder in finally gives it back to the pool even when
                    // AddAttribute throws.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards the call to the captured node fragment with the same component, builder and
        /// index. It returns exactly the index that fragment returns, so it can stand in wherever
        /// that fragment could.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ToolTypeInfoFragment
        {
            public NodeRenderFragment toolTypeInfo;

            public ToolTypeInfoFragment(NodeRenderFragment toolTypeInfo)
            {
                this.toolTypeInfo = toolTypeInfo;
            }

            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                return toolTypeInfo.Invoke(c, b, i);
            }
        }

        /// <summary>
        /// Extends a captured attribute fragment by adding Elevation set to 1 after whatever
        /// attributes that fragment writes.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ElevationFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment BaseAttrFragment;

            public ElevationFragment(AttrRenderFragment baseAttrFragment)
            {
                this.BaseAttrFragment = baseAttrFragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The base attributes go first, and Elevation takes the index they return, so
                // sequence numbers keep rising across the chain. Example: with index 5, a base
                // fragment that writes two attributes returns 7, Elevation is written at 7, and 8
                // is returned.
                int index_1 = BaseAttrFragment.Invoke(comp, builder, index);
                builder.AddAttribute(index_1, "Elevation", (object)1);
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Adapts a captured node fragment and component to the RenderFragment delegate, which
        /// receives only the builder. PaperFragment uses it for the content of its MudPaper.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class BaseNodeFragmentRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment BaseNodeFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public BaseNodeFragmentRunner(NodeRenderFragment baseNodeFragment, IComponent comp)
            {
                this.BaseNodeFragment = baseNodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering starts at 0 because this runs as its own RenderFragment rather than
                // inside the caller's sequence. The returned index has no further use here, so it
                // is dropped.
                int index = BaseNodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits a MudPaper whose parameters come from attrFragment and whose ChildContent renders
        /// BaseNodeFragment with the same component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PaperFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment BaseNodeFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;

            public PaperFragment(NodeRenderFragment baseNodeFragment, AttrRenderFragment attrFragment)
            {
                this.BaseNodeFragment = baseNodeFragment;
                this.attrFragment = attrFragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame takes index, and its attributes start at index + 1. Example:
                // opened at 10, an attribute fragment that writes two attributes at 11 and 12
                // returns 13. ChildContent is then written at 13, and 14 is returned to the
                // caller.
                builder.OpenComponent<MudPaper>(index);
                int index_1 = attrFragment.Invoke(comp, builder, index + 1);
                // ChildContent holds a delegate over a new runner, so BaseNodeFragment does not
                // run during this call. It runs when MudPaper renders its content, using the comp
                // captured here.
                builder.AddAttribute(index_1, "ChildContent", new RenderFragment(new BaseNodeFragmentRunner(BaseNodeFragment, comp).Invoke));
                // Every attribute of the component, ChildContent included, has to be added before
                // CloseComponent. That is why ChildContent is set before the component is closed.
                builder.CloseComponent();
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Sets MultiExpansion to true at index and returns index + 1, ignoring the component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class MultiExpansionFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "MultiExpansion", true);
                return index + 1;
            }
        }

        /// <summary>
        /// Sets Color to Color.Primary at index and returns index + 1. ColorAttributeFragment and
        /// ColorValueFragment write this same attribute.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ColorFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)Color.Primary);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the captured text as a content frame at index and returns index + 1.
        /// TextNodeFragment and StringNodeFragment behave the same way.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string text;

            public LabelContentFragment(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// RenderFragment adapter used by TextFragment2 for the ChildContent of its MudText. It has
        /// the same shape as BaseNodeFragmentRunner.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NodeContentRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public NodeContentRunner(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int index = nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits a MudText whose attributes come from attrFragment and whose ChildContent renders
        /// nodeFragment. It uses sequence numbers the same way as PaperFragment: the component at
        /// index, attributes from index + 1, then ChildContent, returning one past it.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextFragment2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;

            public TextFragment2(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                int index_1 = attrFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(index_1, "ChildContent", new RenderFragment(new NodeContentRunner(nodeFragment, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Runs the captured fragment from index 0, passing the option's value as the component, or
        /// null when the option is None.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalComponentRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalComponentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg returns the value inside Some, and the default null when the option
                // is None.
                int index = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets TitleContent to a RenderFragment that renders the captured fragment with this
        /// component. It uses exactly one index, so it returns index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Wrapping comp in Some and unwrapping it in OptionalComponentRunner hands the
                // same comp through, null included, because Some holds whatever value it is given.
                // The null default is reached only through None, which this class never builds.
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new OptionalComponentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter that renders toolDimentionInfo from index 0 as the ChildContent of
        /// ExpansionPanelFragment's MudExpansionPanel.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DimensionInfoRunner
        {
            public NodeRenderFragment toolDimentionInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public DimensionInfoRunner(NodeRenderFragment toolDimentionInfo, IComponent comp)
            {
                this.toolDimentionInfo = toolDimentionInfo;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int index = toolDimentionInfo.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits a MudExpansionPanel with attributes from attrFragment and ChildContent that
        /// renders toolDimentionInfo. Index use matches PaperFragment: the component at index,
        /// attributes from index + 1, ChildContent at the returned index, and one past that
        /// returned.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ExpansionPanelFragment
        {
            public NodeRenderFragment toolDimentionInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;

            public ExpansionPanelFragment(NodeRenderFragment toolDimentionInfo, AttrRenderFragment attrFragment)
            {
                this.toolDimentionInfo = toolDimentionInfo;
                this.attrFragment = attrFragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudExpansionPanel>(index);
                int index_1 = attrFragment.Invoke(comp, builder, index + 1);
                // The runner captures the comp of this call, so the panel body is later rendered
                // with the same component that built the panel.
                builder.AddAttribute(index_1, "ChildContent", new RenderFragment(new DimensionInfoRunner(toolDimentionInfo, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Writes the same Color.Primary attribute as ColorFragment and returns index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ColorAttributeFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)Color.Primary);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the captured text as a single content frame at index and returns index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextNodeFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string text;

            public TextNodeFragment(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter used by TextWithAttrFragment for its ChildContent, running nodeFragment from
        /// index 0 with the captured component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ContentRunner(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int index = nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Builds the same MudText frames as TextFragment2, with ContentRunner as its content
        /// adapter. The returned index is one past ChildContent.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextWithAttrFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;

            public TextWithAttrFragment(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                int index_1 = attrFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(index_1, "ChildContent", new RenderFragment(new ContentRunner(nodeFragment, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Same behaviour as OptionalComponentRunner: a None option hands the fragment a null
        /// component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalFragmentRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int index = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the same TitleContent attribute as TitleContentFragment, going through
        /// OptionalFragmentRunner, and returns index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleContentOptionFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentOptionFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new OptionalFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter that renders toolOtherInfo from index 0 as the ChildContent of
        /// OtherExpansionPanelFragment.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OtherInfoRunner
        {
            public NodeRenderFragment toolOtherInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public OtherInfoRunner(NodeRenderFragment toolOtherInfo, IComponent comp)
            {
                this.toolOtherInfo = toolOtherInfo;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int index = toolOtherInfo.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits a second kind of MudExpansionPanel, whose body is toolOtherInfo. Its frames and
        /// index arithmetic are those of ExpansionPanelFragment.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OtherExpansionPanelFragment
        {
            public NodeRenderFragment toolOtherInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;

            public OtherExpansionPanelFragment(NodeRenderFragment toolOtherInfo, AttrRenderFragment attrFragment)
            {
                this.toolOtherInfo = toolOtherInfo;
                this.attrFragment = attrFragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudExpansionPanel>(index);
                int index_1 = attrFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(index_1, "ChildContent", new RenderFragment(new OtherInfoRunner(toolOtherInfo, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Writes Color set to Color.Primary at index and returns index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ColorValueFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)Color.Primary);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the captured text as a content frame at index and returns index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StringNodeFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string text;

            public StringNodeFragment(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs nodeFragment with the captured component from index 0, in the RenderFragment shape,
        /// and drops the returned index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SecondaryContentRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public SecondaryContentRunner(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int index = nodeFragment.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FragmentPair2
        {
            /// <summary>
            /// Holds an attribute fragment and a node fragment together, the same pair that
            /// TextFragment2 and TextWithAttrFragment receive.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;

            public FragmentPair2(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }
    }
}
