/*
 * Builds Blazor render-tree pieces for editing analysis Y definitions: a MudTextField bound to a
 * definition's name, MudItem grid wrappers, and MudSelectItem entries for choosing an
 * AnalysisValueProcessor. Each class captures the values it needs and exposes an Invoke method.
 * Its delegate form fits Fun.Blazor's AttrRenderFragment or NodeRenderFragment shape: it takes the
 * component, the RenderTreeBuilder and the next sequence number, and returns the next free one.
 * Attribute writers chain by running an inner fragment first and writing at the sequence it
 * returns, so attributes follow one another without gaps or reuse. Change handlers rebuild an
 * AnalysisYDefinition with one value replaced and pass it to UpdateYFields, along with the list
 * and setter captured at render time.
 */
namespace RenderFragments
{
    static partial class AnalysisFragments
    {
        /// <summary>
        /// Attribute fragment that appends a string "Value" attribute after whatever another
        /// attribute fragment writes. YNameFieldRenderer uses it to put the definition name into
        /// its text field, after the label.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextValueFragment
        {
            /// <summary>
            /// Inner fragment run first; the sequence number it returns decides where Value is
            /// written.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;
            /// <summary>
            /// Text written as Value. It is captured when the instance is built, so it does not
            /// track later changes to the definition it came from.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.String Text;
            public TextValueFragment(global::Fun.Blazor.AttrRenderFragment render, global::System.String Text)
            {
                this.render = render;
                this.Text = Text;
            }
            /// <summary>
            /// Runs the inner fragment from index, then writes Value at the sequence it returned.
            /// Example: with index 11 and an inner fragment that returns 12, Value goes at 12 and
            /// 13 is returned as the next free sequence for the caller.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                // Inner attributes come first so sequence numbers keep the same order on every
                // render; Blazor's diff matches frames by these numbers.
                int next = render(comp, builder, index);
                builder.AddAttribute(next, "Value", Text);
                // Returning next + 1 marks the slot just used; returning next would make the
                // following fragment write over the same sequence number.
                return next + 1;
            }
        }
        /// <summary>
        /// Change callback for the name text field. It replaces only the name of one Y definition
        /// and passes the result to UpdateYFields.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class YNameChangeHandler
        {
            /// <summary>
            /// List of Y definitions as it stood when the field was rendered. The update works from
            /// this captured list, not from any list produced after that render.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            /// <summary>
            /// Setter that receives the updated list; it is handed to UpdateYFields rather than
            /// called here.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            /// <summary>
            /// Definition being edited; its id, field and processor are copied into the
            /// replacement.
            /// </summary>
            public LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            public YNameChangeHandler(global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields, LanriNor.Client.Components.Analysis.AnalysisYDefinition yField)
            {
                this.yFields = yFields;
                this.setYFields = setYFields;
                this.yField = yField;
            }
            /// <summary>
            /// Builds a new AnalysisYDefinition from yField and leaves yField unchanged: id, field
            /// and processor are copied, and the name is set to v. Example: editing a definition
            /// named "A" to "B" yields a new definition named "B" with the other three values as
            /// before.
            /// </summary>
            internal void Invoke(global::System.String v)
            {
                AnalysisFragments.UpdateYFields(yFields, setYFields,
                    new LanriNor.Client.Components.Analysis.AnalysisYDefinition(yField.definitionId, v, yField.definitionField, yField.definitionProcessor));
            }
        }
        /// <summary>
        /// Node fragment that renders one MudTextField&lt;string&gt; for a Y definition's name. The
        /// field gets a translated label, the current name as Value, and a ValueChanged callback
        /// that writes edits back through UpdateYFields.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class YNameFieldRenderer
        {
            /// <summary>
            /// Translation source used to build the label text on each render.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// List and setter are not used for drawing; they are passed on to the change handler
            /// so an edit can rebuild the list.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            public LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            public YNameFieldRenderer(global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields, LanriNor.Client.Components.Analysis.AnalysisYDefinition yField)
            {
                this.i18n = i18n;
                this.yFields = yFields;
                this.setYFields = setYFields;
                this.yField = yField;
            }
            /// <summary>
            /// Opens the text field at index and writes attributes from index + 1, because the open
            /// frame itself takes index. Label and Value are chained through two fragments,
            /// ValueChanged goes at the sequence they return, and the method returns one past that.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                // Attributes may be added only between this open and the matching CloseComponent,
                // so every attribute step below must stay inside that span.
                builder.OpenComponent<global::MudBlazor.MudTextField<global::System.String>>(index);
                int result;
                // First sequence after the component frame; all attribute sequences count up from
                // here.
                int start = index + 1;
                global::Fun.Blazor.AttrRenderFragment valueAttrs, labelAttrs;
                // Label text comes from the "Analysis.YName" key on each render, not from a cached
                // value.
                global::System.String text = i18n.tran("Analysis.YName");
                // The label fragment is innermost in the chain, so Label is written before Value.
                labelAttrs = new global::Fun.Blazor.AttrRenderFragment(new AnalysisFragments.LabelTextFragment(text).Invoke);
                // The local is reused for the name; the label fragment already holds the earlier
                // string, so reassigning text does not change the label.
                text = yField.definitionName;
                // Value wraps the label fragment, so one call runs both in order: label first,
                // then Value at the sequence the label step returns.
                valueAttrs = new global::Fun.Blazor.AttrRenderFragment(new AnalysisFragments.TextValueFragment(labelAttrs, text).Invoke);
                // next is the first sequence after both the label and Value attributes.
                int next = valueAttrs(comp, builder, start);

                // Creating the EventCallback with comp as receiver lets Blazor dispatch the change
                // through the owning component, so that component's event handling follows the
                // callback. A new YNameChangeHandler is built on each render and holds that
                // render's list and definition.
                builder.AddAttribute<System.String>(next, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(comp,
                    new global::System.Action<System.String>(new AnalysisFragments.YNameChangeHandler(yFields, setYFields, yField).Invoke)));
                // One past ValueChanged is the first sequence the caller may use next.
                result = next + 1;
                // Closed only after all attributes; adding an attribute after this close would no
                // longer target the text field.
                builder.CloseComponent();
                return result;
            }
        }
        /// <summary>
        /// Adapts a Fun.Blazor NodeRenderFragment into a Blazor RenderFragment so it can be passed
        /// as a component's ChildContent.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class NodeChildrenInvoker
        {
            /// <summary>
            /// Child content to render; it runs each time Blazor invokes the wrapping
            /// RenderFragment, not once at construction.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            /// <summary>
            /// Component from the outer render, passed through so the child fragments get the same
            /// component argument.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public NodeChildrenInvoker(global::Fun.Blazor.NodeRenderFragment children, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }
            /// <summary>
            /// Starts at sequence 0 because the child content is rendered as its own fragment. The
            /// number the children return is not needed here and is dropped.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                this.children(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Node fragment that renders a MudItem with the given attributes and places the given
        /// children in its ChildContent.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudItemRenderer2
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attrs;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            public MudItemRenderer2(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment children)
            {
                this.attrs = attrs;
                this.children = children;
            }
            /// <summary>
            /// Opens MudItem at index, writes attrs from index + 1, puts ChildContent at the
            /// sequence they return, and returns one past it. Example: with index 5 and attrs that
            /// write only xs, as ExtraSmallGridRenderer does, xs goes at 6, ChildContent at 7, and
            /// 8 is returned.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                // attrs may write any number of attributes; only the sequence it returns matters
                // for what follows.
                int next = this.attrs(comp, builder, index + 1);
                // Children are wrapped rather than rendered inline, so MudItem decides when to
                // render them.
                builder.AddAttribute(next, "ChildContent",
                    new global::Microsoft.AspNetCore.Components.RenderFragment(new AnalysisFragments.NodeChildrenInvoker(this.children, comp).Invoke));
                builder.CloseComponent();
                // The return value comes after CloseComponent, but closing takes no sequence
                // number, so next + 1 is still the first unused one.
                return next + 1;
            }
        }
        /// <summary>
        /// Attribute fragment that writes a fixed "xs" value of 3. It captures nothing, so it is a
        /// static class with a static Invoke.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ExtraSmallGridRenderer
        {
            /// <summary>
            /// Writes one attribute at index and returns index + 1, the same contract as the other
            /// attribute fragments in this file.
            /// </summary>
            internal static global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddAttribute(index, "xs", 3);
                return index + 1;
            }
        }
        /// <summary>
        /// Attribute fragment that sets Value to a fixed AnalysisValueProcessor.
        /// ProcessorValueAttribute, ProcessorValueSetter and ProcessorAttributeValue have the same
        /// body.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ProcessorValueRenderer
        {
            /// <summary>
            /// Processor written as Value; it is fixed when the fragment is built.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor;
            public ProcessorValueRenderer(LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor)
            {
                this.Processor = Processor;
            }
            /// <summary>
            /// Writes a single attribute, so it always uses exactly one sequence number.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddAttribute(index, "Value", this.Processor);
                return index + 1;
            }
        }
        /// <summary>
        /// Change callback for a processor selection. It replaces only the processor of one Y
        /// definition and passes the result to UpdateYFields.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ProcessorChangeHandler
        {
            /// <summary>
            /// List captured when the selection was rendered, so the update starts from the list as
            /// it was then.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            /// <summary>
            /// Definition whose id, name and field are carried over unchanged.
            /// </summary>
            public LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            public ProcessorChangeHandler(global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields, LanriNor.Client.Components.Analysis.AnalysisYDefinition yField)
            {
                this.yFields = yFields;
                this.setYFields = setYFields;
                this.yField = yField;
            }
            /// <summary>
            /// Copies id, name and field from yField and takes the processor from v; yField itself
            /// is not changed. Example: choosing a different processor leaves the name typed
            /// earlier in that render intact.
            /// </summary>
            internal void Invoke(LanriNor.Client.Components.Analysis.AnalysisValueProcessor v)
            {
                AnalysisFragments.UpdateYFields(yFields, setYFields,
                    new LanriNor.Client.Components.Analysis.AnalysisYDefinition(yField.definitionId, yField.definitionName, yField.definitionField, v));
            }
        }
        /// <summary>
        /// Attribute fragment that appends a ValueChanged callback of type AnalysisValueProcessor
        /// after the attributes written by render.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ProcessorChangeBinder
        {
            public global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields;
            public LanriNor.Client.Components.Analysis.AnalysisYDefinition yField;
            /// <summary>
            /// Inner attributes, written before ValueChanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;
            public ProcessorChangeBinder(global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Microsoft.FSharp.Core.Unit> setYFields, LanriNor.Client.Components.Analysis.AnalysisYDefinition yField, global::Fun.Blazor.AttrRenderFragment render)
            {
                this.yFields = yFields;
                this.setYFields = setYFields;
                this.yField = yField;
                this.render = render;
            }
            /// <summary>
            /// Runs render from index and writes ValueChanged at the sequence it returns. Example:
            /// with index 3 and render returning 5, ValueChanged goes at 5 and 6 is returned.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                // Running the inner fragment first keeps ValueChanged after Value and the other
                // attributes on every render.
                int next = render(comp, builder, index);

                // The callback is typed EventCallback<AnalysisValueProcessor> so it fits a
                // ValueChanged parameter of that value type. comp as receiver routes the event
                // through the owning component, and a fresh ProcessorChangeHandler captures this
                // render's list and definition.
                builder.AddAttribute<LanriNor.Client.Components.Analysis.AnalysisValueProcessor>(next, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<LanriNor.Client.Components.Analysis.AnalysisValueProcessor>(comp,
                    new global::System.Action<LanriNor.Client.Components.Analysis.AnalysisValueProcessor>(new AnalysisFragments.ProcessorChangeHandler(yFields, setYFields, yField).Invoke)));
                return next + 1;
            }
        }
        /// <summary>
        /// Attribute fragment that appends a "Label" string after whatever render writes.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LabelAttributeRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;
            /// <summary>
            /// Label text, captured once when the fragment is built.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.String Label;
            public LabelAttributeRenderer(global::Fun.Blazor.AttrRenderFragment render, global::System.String Label)
            {
                this.render = render;
                this.Label = Label;
            }
            /// <summary>
            /// Same chaining as TextValueFragment: inner attributes first, Label at the returned
            /// sequence, then one past it is returned. Example: with index 2 and render returning
            /// 4, Label goes at 4 and 5 is returned.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                int next = render(comp, builder, index);
                builder.AddAttribute(next, "Label", Label);
                return next + 1;
            }
        }
        /// <summary>
        /// Same as ProcessorValueRenderer: writes the captured processor as Value and uses one
        /// sequence number.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ProcessorValueAttribute
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor;
            public ProcessorValueAttribute(LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor)
            {
                this.Processor = Processor;
            }
            /// <summary>
            /// Takes index directly because nothing is chained before it.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddAttribute(index, "Value", this.Processor);
                return index + 1;
            }
        }
        /// <summary>
        /// Node fragment that emits a single text node with the captured string. TextNodeRenderer
        /// and StringContentRenderer do the same.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContentRenderer3
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.String Text;
            public TextContentRenderer3(global::System.String Text)
            {
                this.Text = Text;
            }
            /// <summary>
            /// AddContent writes one text frame at index, so index + 1 is the next free sequence.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }
        /// <summary>
        /// Same adapter as NodeChildrenInvoker, used by SelectItemRenderer for its ChildContent.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class NodeChildrenInvokerA
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public NodeChildrenInvokerA(global::Fun.Blazor.NodeRenderFragment children, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // Sequences start again at 0 inside the child content, and the returned number is
                // discarded.
                this.children(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Node fragment that renders a MudSelectItem&lt;AnalysisValueProcessor&gt; with the given
        /// attributes and places the children in its ChildContent.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SelectItemRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attrs;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            public SelectItemRenderer(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment children)
            {
                this.attrs = attrs;
                this.children = children;
            }
            /// <summary>
            /// Same sequence layout as MudItemRenderer2: open at index, attributes from index + 1,
            /// ChildContent at the sequence they return. Example: with index 0 and attrs that write
            /// only Value, Value goes at 1, ChildContent at 2, and 3 is returned.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.OpenComponent<global::MudBlazor.MudSelectItem<LanriNor.Client.Components.Analysis.AnalysisValueProcessor>>(index);
                int next = this.attrs(comp, builder, index + 1);
                // The item's visible content is deferred to a RenderFragment, so the children
                // render inside the select item rather than beside it.
                builder.AddAttribute(next, "ChildContent",
                    new global::Microsoft.AspNetCore.Components.RenderFragment(new AnalysisFragments.NodeChildrenInvokerA(this.children, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        /// <summary>
        /// Writes the captured processor as Value at index and uses one sequence number, like
        /// ProcessorValueRenderer.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ProcessorValueSetter
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor;
            public ProcessorValueSetter(LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor)
            {
                this.Processor = Processor;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddAttribute(index, "Value", this.Processor);
                return index + 1;
            }
        }
        /// <summary>
        /// Emits the captured string as one text node; same behavior as TextContentRenderer3.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextNodeRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.String Text;
            public TextNodeRenderer(global::System.String Text)
            {
                this.Text = Text;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }
        /// <summary>
        /// Same adapter as NodeChildrenInvoker, used by SelectItemContentRenderer for its
        /// ChildContent.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class NodeChildrenInvokerB
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public NodeChildrenInvokerB(global::Fun.Blazor.NodeRenderFragment children, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                this.children(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Renders a MudSelectItem&lt;AnalysisValueProcessor&gt; with the same layout as
        /// SelectItemRenderer, but its ChildContent goes through NodeChildrenInvokerB.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SelectItemContentRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attrs;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            public SelectItemContentRenderer(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment children)
            {
                this.attrs = attrs;
                this.children = children;
            }
            /// <summary>
            /// Example: with index 10 and attrs writing one attribute at 11, ChildContent goes at
            /// 12 and 13 is returned.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.OpenComponent<global::MudBlazor.MudSelectItem<LanriNor.Client.Components.Analysis.AnalysisValueProcessor>>(index);
                int next = this.attrs(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent",
                    new global::Microsoft.AspNetCore.Components.RenderFragment(new AnalysisFragments.NodeChildrenInvokerB(this.children, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        /// <summary>
        /// Writes the captured processor as Value; same behavior as ProcessorValueRenderer.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ProcessorAttributeValue
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor;
            public ProcessorAttributeValue(LanriNor.Client.Components.Analysis.AnalysisValueProcessor Processor)
            {
                this.Processor = Processor;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddAttribute(index, "Value", this.Processor);
                return index + 1;
            }
        }
        /// <summary>
        /// Emits the captured string as one text node; same behavior as TextContentRenderer3.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class StringContentRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.String Text;
            public StringContentRenderer(global::System.String Text)
            {
                this.Text = Text;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }
        /// <summary>
        /// Same adapter as NodeChildrenInvoker, used by SelectOptionRenderer for its ChildContent.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class NodeChildrenInvokerC
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public NodeChildrenInvokerC(global::Fun.Blazor.NodeRenderFragment children, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                this.children(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Renders a MudSelectItem&lt;AnalysisValueProcessor&gt; with the same layout as
        /// SelectItemRenderer, but its ChildContent goes through NodeChildrenInvokerC.
        /// </summary>
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SelectOptionRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attrs;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment children;
            public SelectOptionRenderer(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment children)
            {
                this.attrs = attrs;
                this.children = children;
            }
            /// <summary>
            /// The component frame takes index, attributes follow from index + 1, and ChildContent
            /// takes the sequence after the last attribute.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index)
            {
                builder.OpenComponent<global::MudBlazor.MudSelectItem<LanriNor.Client.Components.Analysis.AnalysisValueProcessor>>(index);
                int next = this.attrs(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent",
                    new global::Microsoft.AspNetCore.Components.RenderFragment(new AnalysisFragments.NodeChildrenInvokerC(this.children, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        [global::System.Serializable, global::System.Runtime.CompilerServices.CompilerGenerated]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class NodeFragmentSequence
        {
            /// <summary>
            /// The node fragments are kept as the given sequence reference, without copying. If the
            /// sequence is lazy, it is evaluated when enumerated, not when stored here.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders;
            public NodeFragmentSequence(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }
    }
}
