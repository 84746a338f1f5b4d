/*
 * Builds Blazor render-tree pieces for editing a list of y-axis definitions: a function dropdown
 * for one definition, delete and add buttons, MudItem and MudGrid wrappers, a flex style attribute
 * and a text node. Every fragment with an Invoke taking a component, a builder and an index writes
 * its frames starting at that index and returns the next free sequence number, so callers can
 * chain fragments one after another. Child content is wrapped in plain RenderFragment delegates
 * that restart numbering at 0 inside the child. The y-field list and its setYFields callback are
 * captured when a fragment is built, and the click handlers never change that list; they build a
 * new list and pass it to setYFields.
 */
using System;
namespace RenderFragments {
    internal static partial class AnalysisFragments {
        /// <summary>
        /// Adapts a Fun.Blazor node fragment to the plain RenderFragment shape, which receives only
        /// a builder, by holding the fragment and an optional owning component until Blazor renders
        /// the child content.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class FragmentWithOptionalComponent {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;
            /// <summary>
            /// The owning component as an F# option; None becomes null when the fragment runs.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
            public FragmentWithOptionalComponent(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) { this.fragment = fragment; this.comp = comp; }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                // Numbering restarts at 0 because a child RenderFragment writes into its own
                // sequence space, separate from the parent's. DefaultArg yields the wrapped
                // component for Some and null for None, so the inner fragment receives null
                // whenever the option is empty. The next sequence number that the fragment returns
                // is not needed here and is dropped.
                this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Renders the function dropdown for one y definition as a MudSelect typed on
        /// AnalysisValueProcessor, with three options: Sum, Average and Count. It holds the
        /// translator, the whole y-field list, the callback that replaces that list, and the
        /// definition this dropdown belongs to, all fixed when the object is created.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class AnalysisFunctionSelect {
            public global::Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// The full list is kept, not only yField, so that a change to this one definition can
            /// be handed on as a replacement list through setYFields.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            /// <summary>
            /// Receives a complete replacement list; nothing in this class changes the list in
            /// place.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            public global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            public AnalysisFunctionSelect(global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields, global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField) { this.i18n = i18n; this.yFields = yFields; this.setYFields = setYFields; this.yField = yField; }
            /// <summary>
            /// Opens the MudSelect at index, writes the select's attributes starting at index + 1,
            /// puts ChildContent at the number those attributes return, and returns one past that.
            /// Example: with index 10 and attributes that use 11 to 13, the attribute chain returns
            /// 14, ChildContent goes at 14, and 15 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<global::MudBlazor.MudSelect<global::LanriNor.Client.Components.Analysis.AnalysisValueProcessor>>(index);
                int next;
                int sequence = index + 1;
                // The definition's current processor is the input for the fragment built on the
                // next line.
                global::LanriNor.Client.Components.Analysis.AnalysisValueProcessor processor = this.yField.definitionProcessor;
                // The attribute fragments are built in layers: valueAttributes from the current
                // processor, itemAttributes from the list, the callback, the definition and
                // valueAttributes, then selectAttributes from itemAttributes and the translated
                // label. Of these three, only selectAttributes is invoked in this method; the
                // other two reach it only through the constructors.
                global::Fun.Blazor.AttrRenderFragment valueAttributes = new global::Fun.Blazor.AttrRenderFragment(new ProcessorValueRenderer(processor).Invoke);
                global::Fun.Blazor.AttrRenderFragment itemAttributes = new global::Fun.Blazor.AttrRenderFragment(new ProcessorChangeBinder(this.yFields, this.setYFields, this.yField, valueAttributes).Invoke);
                // The label is looked up through i18n by key with no format arguments, so the key
                // alone decides the text shown.
                string text = this.i18n.tran("Analysis.Function", Array.Empty<object>());
                global::Fun.Blazor.AttrRenderFragment selectAttributes = new global::Fun.Blazor.AttrRenderFragment(new LabelAttributeRenderer(itemAttributes, text).Invoke);
                // One slot per option; the array order is the order in which the options are
                // written into the select.
                global::Fun.Blazor.NodeRenderFragment[] nodeRenderFragmentArray = new global::Fun.Blazor.NodeRenderFragment[3];

                // Reassigning processor, itemAttributes, text and content from here on leaves the
                // fragments already built unchanged, because each constructor received the value
                // its local held at that moment.
                processor = global::LanriNor.Client.Components.Analysis.AnalysisValueProcessor.Sum;
                itemAttributes = new global::Fun.Blazor.AttrRenderFragment(new ProcessorValueAttribute(processor).Invoke);
                text = this.i18n.tran("Analysis.Functions.Sum", Array.Empty<object>());
                global::Fun.Blazor.NodeRenderFragment content = new global::Fun.Blazor.NodeRenderFragment(new TextContentRenderer3(text).Invoke);
                // Slot 0 pairs the Sum processor with its translated label.
                nodeRenderFragmentArray[0] = new global::Fun.Blazor.NodeRenderFragment(new SelectItemRenderer(itemAttributes, content).Invoke);

                processor = global::LanriNor.Client.Components.Analysis.AnalysisValueProcessor.Average;
                itemAttributes = new global::Fun.Blazor.AttrRenderFragment(new ProcessorValueSetter(processor).Invoke);
                text = this.i18n.tran("Analysis.Functions.Average", Array.Empty<object>());
                content = new global::Fun.Blazor.NodeRenderFragment(new TextNodeRenderer(text).Invoke);
                // Slot 1 pairs the Average processor with its translated label.
                nodeRenderFragmentArray[1] = new global::Fun.Blazor.NodeRenderFragment(new SelectItemContentRenderer(itemAttributes, content).Invoke);

                processor = global::LanriNor.Client.Components.Analysis.AnalysisValueProcessor.Count;
                itemAttributes = new global::Fun.Blazor.AttrRenderFragment(new ProcessorAttributeValue(processor).Invoke);
                text = this.i18n.tran("Analysis.Functions.Count", Array.Empty<object>());
                content = new global::Fun.Blazor.NodeRenderFragment(new StringContentRenderer(text).Invoke);
                // Slot 2 pairs the Count processor with its translated label.
                nodeRenderFragmentArray[2] = new global::Fun.Blazor.NodeRenderFragment(new SelectOptionRenderer(itemAttributes, content).Invoke);

                // The array is handed over as an IEnumerable and combined into one node fragment,
                // which becomes the select's child content.
                global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> items = nodeRenderFragmentArray;
                content = new global::Fun.Blazor.NodeRenderFragment(new NodeFragmentSequence(items).Invoke);
                // The attributes must be written after OpenComponent and before ChildContent and
                // CloseComponent; childSequence is the first number the attribute chain left
                // unused.
                int childSequence = selectAttributes.Invoke(comp, builder, sequence);
                // The owning component is wrapped in Some, so the child fragment receives it
                // rather than null.
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                builder.AddAttribute(childSequence, "ChildContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentWithOptionalComponent(content, component).Invoke));
                next = childSequence + 1;
                builder.CloseComponent();
                return next;
            }
        }
        /// <summary>
        /// Plain RenderFragment that runs a node fragment against a stored component at sequence 0.
        /// Unlike the option-based wrappers there is no None-to-null step: whatever component was
        /// stored, null included, is passed straight through.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ComponentNodeRender {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childContent;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public ComponentNodeRender(global::Fun.Blazor.NodeRenderFragment childContent, global::Microsoft.AspNetCore.Components.IComponent comp) { this.childContent = childContent; this.comp = comp; }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                this.childContent.Invoke(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Renders a MudItem whose attributes come from one fragment and whose body comes from
        /// another, using the component passed to Invoke for both.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class MudItemWithContent {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attributes;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childContent;
            public MudItemWithContent(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childContent) { this.attributes = attributes; this.childContent = childContent; }
            /// <summary>
            /// Uses index for OpenComponent, so attributes start at index + 1; ChildContent takes
            /// the number they return, and one more is returned. Example: index 4 with one
            /// attribute at 5 gives ChildContent at 6 and a return value of 7.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int next = this.attributes.Invoke(comp, builder, index + 1);
                // The component given to this call is stored in the child fragment, so the body
                // renders against the same component as the item.
                builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentNodeRender(this.childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        /// <summary>
        /// Attribute fragment that adds one inline style attribute for a flex container whose
        /// content starts at the beginning of the main axis while the element aligns itself to the
        /// end of the cross axis. It uses exactly one sequence number.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal static class FlexStyleAttribute {
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                // A pooled StringBuilder saves allocating a new builder on every render.
                global::System.Text.StringBuilder stringBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    // The style value comes out as "display: flex; justify-content: flex-start;
                    // align-self: flex-end; ", trailing separator included. ToString runs before
                    // the builder goes back to the pool, so the stored string does not depend on
                    // any later use of that builder.
                    builder.AddAttribute(index, "style", stringBuilder.Append("display").Append(": ").Append("flex")
                      .Append("; ").Append("justify-content")
                      .Append(": ")
                      .Append("flex-start")
                      .Append("; ")
                      .Append("align-self")
                      .Append(": ")
                      .Append("flex-end")
                      .Append("; ").ToString());
                }
                finally {
                    // Placed in finally so the builder is returned to the pool even when
                    // AddAttribute throws.
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                // One attribute was written, so the next free number is index + 1.
                return index + 1;
            }
        }
        /// <summary>
        /// Predicate for ListModule.Filter that keeps each definition not equal to the captured
        /// one, comparing with Equals and F#'s GenericEqualityComparer. Every equal entry is
        /// dropped, not only the first: filtering [a; b; a2], where a2 equals a, yields [b]. When
        /// nothing matches, the result holds the same entries as the input.
        /// </summary>
        [global::System.Serializable]
        internal sealed class YFieldInequalityFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition, bool> {
            /// <summary>
            /// The definition to remove, fixed when the filter is created.
            /// </summary>
            public global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal YFieldInequalityFilter(global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField) { this.yField = yField; }
            public override bool Invoke(global::LanriNor.Client.Components.Analysis.AnalysisYDefinition y) {
                return !this.yField.Equals(y, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
        }
        /// <summary>
        /// Click handler that replaces the y-field list with one lacking this definition; the mouse
        /// event argument is ignored.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class RemoveYFieldHandler {
            public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            public global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            public RemoveYFieldHandler(global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields, global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField) { this.yFields = yFields; this.setYFields = setYFields; this.yField = yField; }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) {
                // Filters the list captured when the handler was built, not any later value. An
                // empty list gives an empty list, and setYFields is called even when nothing was
                // removed.
                this.setYFields.Invoke(global::Microsoft.FSharp.Collections.ListModule.Filter<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>(new YFieldInequalityFilter(this.yField), this.yFields));
            }
        }
        /// <summary>
        /// Renders a MudIconButton for one definition whose click runs RemoveYFieldHandler with the
        /// captured list, callback and definition.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class DeleteYFieldButton {
            public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            public global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            public DeleteYFieldButton(global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields, global::LanriNor.Client.Components.Analysis.AnalysisYDefinition yField) { this.yFields = yFields; this.setYFields = setYFields; this.yField = yField; }
            /// <summary>
            /// Uses index for the component, index + 1 for Icon and index + 2 for OnClick, and
            /// returns index + 3.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<global::MudBlazor.MudIconButton>(index);
                int next;
                int iconSequence = index + 1;
                // Icon receives SVG path markup as a plain string.
                builder.AddAttribute(iconSequence, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
                int clickSequence = iconSequence + 1;
                // The component is the callback's receiver; when the receiver implements
                // IHandleEvent, as ComponentBase does, Blazor re-renders it after the handler
                // runs, so the replacement list can show up.
                builder.AddAttribute(clickSequence, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(component, new RemoveYFieldHandler(this.yFields, this.setYFields, this.yField).Invoke));
                next = clickSequence + 1;
                builder.CloseComponent();
                return next;
            }
        }
        /// <summary>
        /// Attribute fragment that writes the wrapped attributes first and then adds "xs" with the
        /// integer 3 at the next free number, so "xs" always follows what the wrapped fragment
        /// wrote.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ExtraSmallColumnAttribute {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment AttributeFragment;
            public ExtraSmallColumnAttribute(global::Fun.Blazor.AttrRenderFragment attributeFragment) { this.AttributeFragment = attributeFragment; }
            /// <summary>
            /// Example: if the wrapped fragment writes two attributes at 5 and 6 and returns 7,
            /// "xs" goes at 7 and 8 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = this.AttributeFragment.Invoke(comp, builder, index);
                builder.AddAttribute(next, "xs", 3);
                return next + 1;
            }
        }
        /// <summary>
        /// Same shape as ComponentNodeRender: the stored component is passed directly and numbering
        /// inside the child starts at 0.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ContentNodeRender {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment NodeFragment;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public ContentNodeRender(global::Fun.Blazor.NodeRenderFragment nodeFragment, global::Microsoft.AspNetCore.Components.IComponent comp) { this.NodeFragment = nodeFragment; this.comp = comp; }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                this.NodeFragment.Invoke(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Renders a MudItem like MudItemWithContent, but its constructor takes the node fragment
        /// first and the attributes second, the reverse order.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class MudItemContainer {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment NodeFragment;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attributes;
            public MudItemContainer(global::Fun.Blazor.NodeRenderFragment nodeFragment, global::Fun.Blazor.AttrRenderFragment attributes) { this.NodeFragment = nodeFragment; this.attributes = attributes; }
            /// <summary>
            /// Same numbering as MudItemWithContent: open at index, attributes from index + 1,
            /// ChildContent at the number they return, and one past that returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int next = this.attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ContentNodeRender(this.NodeFragment, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed partial class NodeSequence2 {
            /// <summary>
            /// The node fragments to be rendered as one; MudGridContainer builds one of these from
            /// its own Nodes to form the grid body.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> Nodes;
            public NodeSequence2(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes) { this.Nodes = nodes; }
        }
        /// <summary>
        /// Same behaviour as FragmentWithOptionalComponent: runs the fragment at sequence 0, with
        /// null standing in for a None component.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class OptionalComponentFragment2 {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
            public OptionalComponentFragment2(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) { this.fragment = fragment; this.comp = comp; }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Renders a MudGrid that carries only ChildContent, with no other attributes, built from
        /// the stored node fragments.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class MudGridContainer {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> Nodes;
            public MudGridContainer(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes) { this.Nodes = nodes; }
            /// <summary>
            /// Uses index for the component and index + 1 for ChildContent, and returns index + 2.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<global::MudBlazor.MudGrid>(index);
                int next;
                global::Fun.Blazor.NodeRenderFragment renderFragmentData = new global::Fun.Blazor.NodeRenderFragment(new NodeSequence2(this.Nodes).Invoke);
                int sequence = index + 1;
                // Some is used, so the child fragment receives comp itself rather than null.
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                builder.AddAttribute(sequence, "ChildContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new OptionalComponentFragment2(renderFragmentData, component).Invoke));
                next = sequence + 1;
                builder.CloseComponent();
                return next;
            }
        }
        /// <summary>
        /// Holds a sequence of node fragments; only the field and constructor are declared here.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class NodeListHolder3 {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes;
            public NodeListHolder3(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes) { this.nodes = nodes; }
        }
        /// <summary>
        /// Click handler that appends one new definition to the end of the captured list and passes
        /// the result to setYFields; the mouse event argument is ignored.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class AddYFieldHandler {
            public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            public AddYFieldHandler(global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields) { this.yFields = yFields; this.setYFields = setYFields; }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) {
                // The new definition gets a fresh Guid, two empty strings and the Sum processor,
                // the first option in the function select. op_Append builds a new list of the old
                // entries followed by the new one: [a; b] gives [a; b; n], and an empty list gives
                // [n]. Because yFields is the list captured at render time, a second click handled
                // before the handler is rebuilt starts again from that same list.
                this.setYFields.Invoke(global::Microsoft.FSharp.Core.Operators.op_Append<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>(this.yFields, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>.Cons(new global::LanriNor.Client.Components.Analysis.AnalysisYDefinition(global::System.Guid.NewGuid(), "", "", global::LanriNor.Client.Components.Analysis.AnalysisValueProcessor.Sum), global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>.Empty)));
            }
        }
        /// <summary>
        /// Attribute fragment only: it writes no OpenComponent or CloseComponent, so the caller
        /// must already have opened a component that accepts Size, Variant, StartIcon and OnClick,
        /// and must close it afterwards.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class AddYFieldButton {
            public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            public AddYFieldButton(global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields) { this.yFields = yFields; this.setYFields = setYFields; }
            /// <summary>
            /// Writes four attributes at index through index + 3 and returns index + 4.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Size", global::MudBlazor.Size.Small);
                int clickSequence, iconSequence;
                int variantSequence = index + 1;
                builder.AddAttribute(variantSequence, "Variant", global::MudBlazor.Variant.Outlined);
                iconSequence = variantSequence + 1;
                // StartIcon receives SVG path markup as a plain string.
                builder.AddAttribute(iconSequence, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                clickSequence = iconSequence + 1;
                // The component is the callback's receiver, so after an add it can re-render and
                // rebuild this handler with the new list.
                builder.AddAttribute(clickSequence, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new AddYFieldHandler(this.yFields, this.setYFields).Invoke));
                return clickSequence + 1;
            }
        }
        /// <summary>
        /// Writes one text frame at index and returns index + 1; AddContent with a string adds it
        /// as text, so the value is encoded rather than treated as markup.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class TextContentRender {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            public TextContentRender(string text) { this.Text = text; }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }
    }
}
