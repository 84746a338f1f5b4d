/*
 * Builds the pieces of MudBlazor data-grid columns for a tool list as Blazor render-tree writers.
 * Each writer is a small class whose Invoke takes a component, a RenderTreeBuilder and a starting
 * sequence number, writes elements, attributes or content, and returns the next free sequence
 * number. Writers compose by handing that returned number on, so an outer writer such as
 * ToolListPropertyColumn runs a chain of attribute writers and then adds its own CellTemplate
 * after them. Cell templates take a CellContext of ToolLists and return a RenderFragment whose
 * numbering restarts at zero. The newest revision and state are kept in FSharpRef cells that are
 * read when the fragment renders, not when it is built.
 */
using System;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolList;
using LanriNor.Share;
using LanriNor.Share.Tool;
namespace RenderFragments {
    static partial class ColumnFactories {
        internal sealed partial class RenderHolder {
            /// <summary>
            /// Runs the wrapped attribute writer first, then adds a Title attribute at the number
            /// it returned. For example, if the call starts at 5 and the inner writer returns 8,
            /// Title takes 8 and the caller gets 9.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int @out = render.Invoke(comp, builder, index);
                builder.AddAttribute(@out, "Title", (object)"V");
                return @out + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        /// <summary>
        /// Writes nothing and hands back the index it was given, so the caller's numbering
        /// continues as if this writer were absent. CellTemplateClosure uses it for a tool with no
        /// history.
        /// </summary>
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal static class PassThroughFragment {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return index;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class RevisionSpanFragment {
            /// <summary>
            /// The span's number is read from this shared cell at render time, so it shows whatever
            /// the cell holds then.
            /// </summary>
            public FSharpRef<int> revision;
            public RevisionSpanFragment(FSharpRef<int> revision) {
                this.revision = revision;
            }
            /// <summary>
            /// Uses two sequence numbers: the span element at index and its content at index + 1. A
            /// call starting at 6 returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int @out;
                int index2 = index + 1;
                int contents = revision.contents;
                builder.AddContent(index2, (object)contents);
                @out = index2 + 1;
                builder.CloseElement();
                return @out;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class FlexStyleBuilder {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string value;
            public FlexStyleBuilder(string value) {
                this.value = value;
            }
            /// <summary>
            /// Appends to the given builder and returns that same builder, so calls can chain. With
            /// value "4px" it appends "display: flex; align-items: center; gap: 4px; ", including
            /// the trailing "; ".
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb) {
                return sb
                    .Append("display")
                    .Append(": ")
                    .Append("flex")
                    .Append("; ")
                    .Append("align-items")
                    .Append(": ")
                    .Append("center")
                    .Append("; ")
                    .Append("gap")
                    .Append(": ")
                    .Append(value)
                    .Append("; ");
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class ToolStatusClosure {
            /// <summary>
            /// Gives the state identifier fragment that is rendered in front of the revision
            /// number.
            /// </summary>
            public ISystemComponent sysComp;
            public FSharpRef<int> revision;
            public FSharpRef<short> state;
            public ToolStatusClosure(
                ISystemComponent sysComp,
                FSharpRef<int> revision,
                FSharpRef<short> state
                ) {
                this.sysComp = sysComp;
                this.revision = revision;
                this.state = state;
            }
            /// <summary>
            /// A row of the release state's identifier and the revision number, 4px apart.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Sequence layout from index i: the div at i, its style at i + 1, and the state
                // identifier from i + 2. The revision span follows at whatever number the
                // identifier returns, and that span's result is passed back to the caller.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                // Invariant culture keeps the number free of culture-specific formatting, giving
                // "4px".
                string gap = 4.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) + "px";
                builder.AddAttribute(index + 1, "style", new FlexStyleBuilder(gap).Invoke(new StringBuilder()).ToString());
                // The identifier writer is chosen from the state value held when this row renders.
                // Its return value is the first free number, and the revision span must start
                // there.
                int next = sysComp.RCStateIdentifier(state.contents).Invoke(comp, builder, index + 2);
                next = new RevisionSpanFragment(revision).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        /// <summary>
        /// Turns a node writer into a plain RenderFragment so it can be handed to Blazor as cell
        /// content.
        /// </summary>
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class NodeRenderClosure {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public NodeRenderClosure(
                NodeRenderFragment render,
                FSharpOption<IComponent> comp
                ) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                // Numbering starts at zero for the content written here. The final number is
                // dropped because nothing follows it. A None component becomes null.
                int number = render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class CellTemplateClosure {
            public ISystemComponent sysComp;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public CellTemplateClosure(ISystemComponent sysComp, FSharpOption<IComponent> comp) {
                this.sysComp = sysComp;
                this.comp = comp;
            }
            /// <summary>
            /// The tool's newest release entry (the head of its history): state and revision; a
            /// tool with no history shows nothing.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolLists> ctx) {
                // ctx.Item is the row being drawn. A null option here is F# None, meaning the tool
                // has no history list at all.
                FSharpOption<FSharpList<RCHistory>> history = ctx.Item.toolNrNavigation.Rctools;
                // TryHead gives None for an empty list as well. So both a missing history and an
                // empty one end up as null here.
                FSharpOption<RCHistory> newest = history == null ? null : SeqModule.TryHead<RCHistory>(history.Value);
                // With no newest entry the cell writes nothing. Otherwise it shows that entry's
                // state and revision. For example, if the head entry has Revision 3 and
                // ChangeToState 2, the identifier for state 2 is drawn and then "3". Fresh ref
                // cells are made on each call, so rows never share them.
                NodeRenderFragment render = newest == null
                    ? new NodeRenderFragment(PassThroughFragment.Invoke)
                    : new NodeRenderFragment(new ToolStatusClosure(sysComp, new FSharpRef<int>(newest.Value.Revision), new FSharpRef<short>(newest.Value.ChangeToState)).Invoke);
                // DefaultArg unwraps the component, and a None becomes Some(null). The renderer
                // unwraps it again, so it gets either the original component or null.
                return new RenderFragment(new NodeRenderClosure(render, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null))).Invoke);
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class ToolListPropertyColumn {
            public ISystemComponent sysComp;
            public ToolListPropertyColumn(ISystemComponent sysComp) {
                this.sysComp = sysComp;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Opens a PropertyColumn whose row type is ToolLists and whose property type is an
                // optional list of RCHistory. Its attributes start at index + 1.
                builder.OpenComponent<PropertyColumn<ToolLists, FSharpOption<FSharpList<RCHistory>>>>(index);
                int @out;
                int index2 = index + 1;
                // Rebuilds the property selector by deserializing a stored F# quotation and
                // converting it to a LINQ lambda. The cast fixes the lambda's type to match the
                // column's property type. The Type array lists the types the quotation refers to.
                var historyExpression = LeafExpressionConverter.QuotationToLambdaExpression(FSharpExpr.Cast<Func<ToolLists, FSharpOption<FSharpList<RCHistory>>>>(FSharpExpr.Deserialize40(typeof(ColumnFactories), new Type[10]
                    {
                    typeof(ToolLists),
                    typeof(LanriNor.Share.Tool.ToolBrief),
                    typeof(Func<,>),
                    typeof(FSharpOption<>),
                    typeof(FSharpList<>),
                    typeof(LanriNor.Share.RCHistory),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>),
                    typeof(int)
                    }, System.Array.Empty<Type>(), System.Array.Empty<FSharpExpr>(), new byte[]
                    {
                    1, 1, 50, 1, 0, 1, 1, 48, 1, 1,
                    51, 1, 1, 52, 1, 1, 53, 1, 1, 120,
                    1, 1, 49, 1, 7, 82, 99, 116, 111, 111,
                    108, 115, 1, 16, 84, 111, 111, 108, 78, 114,
                    78, 97, 118, 105, 103, 97, 116, 105, 111, 110,
                    1, 1, 54, 1, 1, 55, 1, 1, 56, 1,
                    1, 57, 1, 10, 68, 101, 98, 117, 103, 82,
                    97, 110, 103, 101, 1, 100, 67, 58, 92, 85,
                    115, 101, 114, 115, 92, 100, 101, 118, 92, 68,
                    111, 99, 117, 109, 101, 110, 116, 115, 92, 67,
                    111, 100, 101, 92, 83, 119, 105, 115, 115, 92,
                    102, 115, 104, 97, 114, 112, 92, 83, 114, 99,
                    92, 87, 105, 110, 84, 111, 111, 108, 46, 67,
                    108, 105, 101, 110, 116, 46, 67, 111, 109, 112,
                    111, 110, 101, 110, 116, 115, 92, 84, 111, 111,
                    108, 76, 105, 115, 116, 92, 84, 111, 111, 108,
                    76, 105, 115, 116, 84, 111, 111, 108, 115, 76,
                    105, 115, 116, 46, 102, 115, 0, 128, 231, 5,
                    0, 33, 1, 1, 2, 0, 1, 1, 1, 2,
                    2, 1, 0, 1, 1, 2, 3, 1, 1, 1,
                    2, 4, 1, 1, 1, 2, 5, 1, 0, 0,
                    0, 0, 0, 1, 2, 6, 1, 2, 2, 1,
                    0, 0, 0, 4, 7, 1, 8, 0, 1, 0,
                    4, 2, 1, 9, 0, 1, 1, 0, 0, 0,
                    0, 1, 0, 8, 1, 1, 2, 10, 1, 1,
                    1, 2, 11, 1, 0, 1, 1, 2, 12, 1,
                    1, 1, 2, 11, 1, 0, 1, 1, 2, 13,
                    1, 0, 1, 1, 2, 13, 1, 0, 1, 1,
                    2, 13, 1, 0, 1, 1, 2, 13, 1, 0,
                    0, 0, 0, 1, 0, 12, 14, 1, 1, 2,
                    11, 1, 0, 0, 0, 1, 0, 8, 1, 1,
                    2, 12, 1, 1, 1, 2, 11, 1, 0, 1,
                    1, 2, 13, 1, 0, 1, 1, 2, 13, 1,
                    0, 1, 1, 2, 13, 1, 0, 1, 1, 2,
                    13, 1, 0, 0, 0, 1, 0, 12, 15, 1,
                    1, 2, 11, 1, 0, 0, 0, 1, 0, 20,
                    129, 15, 1, 1, 2, 13, 1, 0, 0, 0,
                    1, 0, 20, 44, 1, 1, 2, 13, 1, 0,
                    0, 0, 1, 0, 20, 129, 15, 1, 1, 2,
                    13, 1, 0, 0, 0, 1, 0, 20, 81, 1,
                    1, 2, 13, 1, 0, 0, 0, 0, 0, 0
                    })));
                // Builds the attribute chain from the inside out. Each wrapper is given the one
                // before it, and RenderHolder is outermost, so its Title is written after the
                // others.
                var historyAttr = new AttrRenderFragment(new HistoryPropertyAttribute(historyExpression).Invoke);
                // The same false value is passed to the filterable and sortable wrappers.
                bool? flag = false;
                var filterableAttr = new AttrRenderFragment(new FilterableWrapper(historyAttr, flag).Invoke);
                flag = false;
                var sortableAttr = new AttrRenderFragment(new SortableWrapper(filterableAttr, flag).Invoke);
                var titledAttr = new AttrRenderFragment(new RenderHolder(sortableAttr).Invoke);
                // Writes the whole attribute chain starting right after the component frame. It
                // returns the first number left free for CellTemplate.
                int number = titledAttr.Invoke(comp, builder, index2);
                RenderTreeBuilder obj = builder;
                int seq = number;
                string attributeName = "CellTemplate";
                var comp2 = FSharpOption<IComponent>.Some(comp);
                // A new template delegate is made on each render. It captures the system component
                // and this render's component for use in every cell.
                obj.AddAttribute(seq, attributeName, (object)new RenderFragment<CellContext<ToolLists>>(new CellTemplateClosure(sysComp, comp2).Invoke));
                // If the attribute chain returned n, CellTemplate took n and the caller continues
                // at n + 1.
                @out = number + 1;
                builder.CloseComponent();
                return @out;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class HideableAttributeFragment {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool? Hideable;
            public HideableAttributeFragment(bool? hideable) {
                this.Hideable = hideable;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Hideable", (object)Hideable);
                return index + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class PropertyAttributeFragment {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Linq.Expressions.Expression<System.Func<ToolLists, string>> PropertySelector;
            public PropertyAttributeFragment(AttrRenderFragment render, System.Linq.Expressions.Expression<System.Func<ToolLists, string>> propertySelector) {
                this.render = render;
                this.PropertySelector = propertySelector;
            }
            /// <summary>
            /// Same pattern as the Title wrappers: the inner writer runs first, and Property takes
            /// the number it returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int @out = render.Invoke(comp, builder, index);
                builder.AddAttribute(@out, "Property", (object)PropertySelector);
                return @out + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class TitleStringAttributeFragment {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Title;
            public TitleStringAttributeFragment(AttrRenderFragment render, string title) {
                this.render = render;
                this.Title = title;
            }
            /// <summary>
            /// Adds Title after the inner writer's attributes, using the number it returned, and
            /// reserves one more.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int @out = render.Invoke(comp, builder, index);
                builder.AddAttribute(@out, "Title", (object)Title);
                return @out + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal static class TypoEightFragment {
            /// <summary>
            /// Writes a single Typo attribute with subtitle2 and uses exactly one sequence number.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Typo", (object)Typo.subtitle2);
                return index + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class IntContentFragment {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Value;
            public IntContentFragment(int value) {
                this.Value = value;
            }
            /// <summary>
            /// Writes the integer as content at index and reserves one number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, (object)Value);
                return index + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class ChildContentClosure {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment childNode;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ChildContentClosure(NodeRenderFragment childNode, IComponent comp) {
                this.childNode = childNode;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                int number = childNode.Invoke(comp, tb, 0);
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class MudTextFragment {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment childNode;
            public MudTextFragment(AttrRenderFragment attrs, NodeRenderFragment childNode) {
                this.attrs = attrs;
                this.childNode = childNode;
            }
            /// <summary>
            /// Opens the MudText at index, writes its attributes from index + 1, and places
            /// ChildContent at the number they return. For example, from 0, a single Typo attribute
            /// takes 1, ChildContent takes 2, and 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudText>(index);
                int @out = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(@out, "ChildContent", new RenderFragment(new ChildContentClosure(childNode, comp).Invoke));
                builder.CloseComponent();
                return @out + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal static class TypoTwelveFragment {
            /// <summary>
            /// Writes a single Typo attribute with button and uses exactly one sequence number.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Typo", (object)Typo.button);
                return index + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class TextContentFragment {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            public TextContentFragment(string text) {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Writes the string as text content at index and reserves one number.
                builder.AddContent(index, (object)Text);
                return index + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class MudTextChildClosure {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment childNode;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IComponent comp;
            public MudTextChildClosure(NodeRenderFragment childNode, IComponent comp) {
                this.childNode = childNode;
                this.comp = comp;
            }
            /// <summary>
            /// Same as ChildContentClosure: the child writer starts at zero inside the content
            /// fragment.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int number = childNode.Invoke(comp, tb, 0);
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class MudTextWithChildFragment {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment childNode;
            public MudTextWithChildFragment(AttrRenderFragment attrs, NodeRenderFragment childNode) {
                this.attrs = attrs;
                this.childNode = childNode;
            }
            /// <summary>
            /// Has the same numbering layout as MudTextFragment: component at index, attributes
            /// from index + 1, ChildContent at their result, and that result plus one returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudText>(index);
                int @out = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(@out, "ChildContent", new RenderFragment(new MudTextChildClosure(childNode, comp).Invoke));
                builder.CloseComponent();
                return @out + 1;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class NodeListHolder {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> nodes;
            public NodeListHolder(IEnumerable<NodeRenderFragment> nodes) {
                this.nodes = nodes;
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class OptionalNodeRenderer {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public OptionalNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            /// <summary>
            /// Starts numbering at zero inside the fragment and unwraps a None component to null.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int number = render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed class ComponentHolder {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public ComponentHolder(FSharpOption<IComponent> comp) {
                this.comp = comp;
            }
            /// <summary>
            /// The tool's description as the cell's text.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolLists> ctx) {
                // The description is read and boxed once per cell when the template runs. The
                // writer below reuses that value each time the fragment renders.
                object text = ctx.Item.toolNrNavigation.Descript;
                // Writes one content frame at i and returns i + 1. The component parameter is
                // ignored.
                NodeRenderFragment render = (c, b, i) => { b.AddContent(i, text); return i + 1; };
                return new RenderFragment(new NodeRenderClosure(render, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null))).Invoke);
            }
        }
    }
}


namespace RenderFragments {
    static partial class ColumnFactories {
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        internal sealed partial class DescriptionColumn {
            /// <summary>
            /// Keeps the I18n instance passed to the constructor.
            /// </summary>
            public I18n Translator;
            public DescriptionColumn(I18n translator) {
                this.Translator = translator;
            }
        }
    }
}
