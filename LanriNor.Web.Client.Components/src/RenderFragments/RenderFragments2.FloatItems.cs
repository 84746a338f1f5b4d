/*
 * Builds Blazor render-tree fragments for a Fun.Blazor UI. It has wrappers that emit a MudBlazor
 * MudItem, spans that print an optional float, singleton factories that turn an optional float
 * into a constant adaptive span fragment, pass-through fragments that write nothing, and holders
 * for a tool form, an editable flag and a localizer. The same bodies repeat under several name
 * suffixes. Every Invoke taking (component, builder, index) writes frames starting at sequence
 * number index and returns the next free number, so callers chain fragments by passing one result
 * into the next call. The ContentRenderer types adapt a NodeRenderFragment to the void
 * RenderFragment delegate so it can serve as ChildContent.
 */
namespace RenderFragments
{
    internal static partial class RenderFragments2
    {
        internal sealed partial class ContentRenderer2
        {
            /// <summary>
            /// Runs the body fragment for the captured component starting at sequence 0 and
            /// discards the returned next sequence number, because a RenderFragment delegate
            /// returns nothing. Starting at 0 is fine because ChildContent is rendered into the
            /// receiving component's own tree, not into the builder that created the MudItem.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => _ = this.body.Invoke(this.comp, tb, 0);
        }
        /// <summary>
        /// Pairs an attribute fragment with a content fragment and renders them as one MudItem
        /// component. Both fields are read only when Invoke runs, so changing them after
        /// construction affects later renders.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudItemWrapper2
        {
            /// <summary>
            /// Writes the MudItem's attributes. It receives the first sequence number after the
            /// component frame and must return the next free one, because Invoke places
            /// ChildContent at exactly that number.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment itemAttrs;

            /// <summary>
            /// Becomes the MudItem's ChildContent through a ContentRenderer2 that is built anew on
            /// every Invoke.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// Writes the component frame at index and the caller's attributes from index + 1. It
            /// then places ChildContent at the number itemAttrs returned and returns one past it.
            /// Example: with index 5 and itemAttrs writing attributes at 6 and 7 and returning 8,
            /// ChildContent goes at 8 and the result is 9.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int callId = this.itemAttrs.Invoke(comp, builder, index + 1);
                // ChildContent must come after the other attributes and before CloseComponent,
                // because the builder accepts attributes only directly after the component is
                // opened. The renderer captures the current comp, so the content is always invoked
                // for the component that rendered the wrapper.
                builder.AddAttribute(callId, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new RenderFragments2.ContentRenderer2(content, comp).Invoke));
                builder.CloseComponent();
                return callId + 1;
            }

            public MudItemWrapper2(global::Fun.Blazor.AttrRenderFragment itemAttrs, global::Fun.Blazor.NodeRenderFragment content)
            {
                this.itemAttrs = itemAttrs;
                this.content = content;
            }
        }
        /// <summary>
        /// Renders one optional float as plain text inside a span element, with no attributes.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FloatSpan
        {
            /// <summary>
            /// F# represents None as null, so a null here means no value.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<float> OptionalValue;

            /// <summary>
            /// Always uses exactly two sequence numbers, the span at index and its text at index +
            /// 1, and returns index + 2. For index 3 the result is 5.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The element name is taken from Fun.Blazor's span element builder rather than
                // written as a literal.
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
                int callId;
                int contentSeq = index + 1;
                float number;
                // A missing value and a stored 0 both print as "0", so the output cannot tell them
                // apart.
                if (this.OptionalValue != null)
                {
                    number = this.OptionalValue.Value;
                }
                else
                {
                    number = 0f;
                }
                // Invariant culture fixes the decimal point whatever the user's culture, so 1.5
                // prints as "1.5" even where the local separator is a comma. A null format selects
                // the general format.
                string value = number.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                builder.AddContent(contentSeq, value);
                callId = contentSeq + 1;
                builder.CloseElement();
                return callId;
            }

            public FloatSpan(global::Microsoft.FSharp.Core.FSharpOption<float> optionalValue)
            {
                this.OptionalValue = optionalValue;
            }
        }
        /// <summary>
        /// An F# function value that maps an optional float to an adaptive span fragment. It holds
        /// no state, so the one shared Instance serves every caller.
        /// </summary>
        [System.Serializable]
        internal sealed class FloatSpanFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<float>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FloatSpanFactory()
            {
            }

            /// <summary>
            /// Each call wraps a new FloatSpan in a constant adaptive value, which never reports a
            /// change. A different float therefore reaches the UI only through a new call with the
            /// new option.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<float> v) => global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new RenderFragments2.FloatSpan(v).Invoke));

            internal static readonly RenderFragments2.FloatSpanFactory Instance;

            /// <summary>
            /// The type initializer creates Instance before the type is first used, so reading
            /// Instance never yields null.
            /// </summary>
            static FloatSpanFactory() => RenderFragments2.FloatSpanFactory.Instance = new RenderFragments2.FloatSpanFactory();
        }
        /// <summary>
        /// A fragment that writes no frames at all.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class IndexPassThrough
        {
            /// <summary>
            /// Returns the incoming sequence number unchanged, so a chain that includes it numbers
            /// its neighbours exactly as it would without it.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) => i;
        }
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class ToolFormState3
        {
            /// <summary>
            /// Form state for a ToolCuo value, stored as passed in with no null check.
            /// </summary>
            public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm;

            /// <summary>
            /// A plain bool copied at construction, so it does not follow later changes in whatever
            /// supplied it.
            /// </summary>
            public bool isEditable;

            /// <summary>
            /// Localizer stored as passed in, for text shown alongside the form.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n Localizer;

            /// <summary>
            /// Stores the three values unchanged; no argument is validated.
            /// </summary>
            public ToolFormState3(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm, bool isEditable, global::Fun.Blazor.I18n.I18n localizer)
            {
                this.toolForm = toolForm;
                this.isEditable = isEditable;
                this.Localizer = localizer;
            }
        }
        /// <summary>
        /// Adapts a NodeRenderFragment and its component to the void RenderFragment signature that
        /// Blazor expects for ChildContent.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentRendererTwo
        {
            /// <summary>
            /// The fragment rendered as the MudItem's children.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// The component passed through to content on every render, namely the one that invoked
            /// the wrapper.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Starts content at sequence 0 and drops its returned next number, as
            /// ContentRenderer2.Invoke does.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => _ = this.content.Invoke(this.comp, tb, 0);

            public ContentRendererTwo(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
        }
        /// <summary>
        /// Same frame layout as MudItemWrapper2, but routes content through ContentRendererTwo.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudItemWrapperTwo
        {
            public global::Fun.Blazor.AttrRenderFragment itemAttrs;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// The returned value is one past the ChildContent number. Callers must continue
            /// numbering from it, or later frames would reuse sequence numbers already taken here.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                // itemAttrs decides how many numbers the attributes take. If it writes nothing and
                // returns index + 1, ChildContent sits at index + 1 and the result is index + 2.
                int callId = this.itemAttrs.Invoke(comp, builder, index + 1);
                // A fresh ContentRendererTwo is allocated on each render and captures comp at that
                // moment.
                builder.AddAttribute(callId, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new RenderFragments2.ContentRendererTwo(content, comp).Invoke));
                builder.CloseComponent();
                return callId + 1;
            }

            public MudItemWrapperTwo(global::Fun.Blazor.AttrRenderFragment itemAttrs, global::Fun.Blazor.NodeRenderFragment content)
            {
                this.itemAttrs = itemAttrs;
                this.content = content;
            }
        }
        /// <summary>
        /// Same output as FloatSpan: a span holding the option's value in invariant culture, or "0"
        /// for None.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FloatSpanTwo
        {
            public global::Microsoft.FSharp.Core.FSharpOption<float> OptionalValue;

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
                int callId;
                int contentSeq = index + 1;
                float number;
                // Some(2.25f) prints "2.25". A null option, meaning None, takes the else branch.
                if (this.OptionalValue != null)
                {
                    number = this.OptionalValue.Value;
                }
                else
                {
                    number = 0f;
                }
                // Invariant formatting keeps the output independent of the current thread culture.
                string value = number.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                builder.AddContent(contentSeq, value);
                callId = contentSeq + 1;
                builder.CloseElement();
                // Always index + 2, since a span and one text frame are written.
                return callId;
            }

            public FloatSpanTwo(global::Microsoft.FSharp.Core.FSharpOption<float> optionalValue)
            {
                this.OptionalValue = optionalValue;
            }
        }
        /// <summary>
        /// Stateless function object with one shared Instance, producing constant adaptive
        /// FloatSpanTwo fragments.
        /// </summary>
        [System.Serializable]
        internal sealed class FloatSpanFactoryTwo : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<float>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FloatSpanFactoryTwo()
            {
            }

            /// <summary>
            /// The adaptive value is constant, so dependents never recompute from it. A changed
            /// float needs a fresh Invoke.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<float> v) => global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new RenderFragments2.FloatSpanTwo(v).Invoke));

            internal static readonly RenderFragments2.FloatSpanFactoryTwo Instance;

            /// <summary>
            /// The single instance is created by the type initializer before first access.
            /// </summary>
            static FloatSpanFactoryTwo() => RenderFragments2.FloatSpanFactoryTwo.Instance = new RenderFragments2.FloatSpanFactoryTwo();
        }
        /// <summary>
        /// An empty fragment that consumes no sequence numbers.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class IndexPassThroughTwo
        {
            /// <summary>
            /// Returns i as given and touches neither builder nor component.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) => i;
        }
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class ToolFormStateTwo
        {
            /// <summary>
            /// Tool form held for this set of fragments, stored without checks.
            /// </summary>
            public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm;

            /// <summary>
            /// Copied value; later changes at the source are not seen here.
            /// </summary>
            public bool isEditable;

            /// <summary>
            /// Localizer kept as passed in.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n Localizer;

            public ToolFormStateTwo(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm, bool isEditable, global::Fun.Blazor.I18n.I18n localizer)
            {
                this.toolForm = toolForm;
                this.isEditable = isEditable;
                this.Localizer = localizer;
            }
        }
        /// <summary>
        /// Bridges a NodeRenderFragment to the void RenderFragment delegate for use as MudItem
        /// ChildContent.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentRendererThree
        {
            /// <summary>
            /// Child fragment rendered inside the MudItem.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// Component handed to content whenever the MudItem renders its children.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Begins at sequence 0 because the child content forms its own numbering region; the
            /// returned next number is not needed.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => _ = this.content.Invoke(this.comp, tb, 0);

            public ContentRendererThree(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
        }
        /// <summary>
        /// MudItem wrapper whose children go through ContentRendererThree; numbering matches
        /// MudItemWrapper2.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudItemWrapperThree
        {
            public global::Fun.Blazor.AttrRenderFragment itemAttrs;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// Frames run component, attributes, then ChildContent, then close. Reordering so
            /// ChildContent precedes itemAttrs would shift every attribute number and break the
            /// returned count.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int callId = this.itemAttrs.Invoke(comp, builder, index + 1);
                // Attributes are only legal right after OpenComponent, so ChildContent must be
                // written here, before CloseComponent.
                builder.AddAttribute(callId, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new RenderFragments2.ContentRendererThree(content, comp).Invoke));
                builder.CloseComponent();
                // One past the ChildContent frame. Example: itemAttrs returning 12 gives a result
                // of 13.
                return callId + 1;
            }

            public MudItemWrapperThree(global::Fun.Blazor.AttrRenderFragment itemAttrs, global::Fun.Blazor.NodeRenderFragment content)
            {
                this.itemAttrs = itemAttrs;
                this.content = content;
            }
        }
        /// <summary>
        /// Span that prints an optional float, or "0" when it is None.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FloatSpanThree
        {
            public global::Microsoft.FSharp.Core.FSharpOption<float> OptionalValue;

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
                int callId;
                int contentSeq = index + 1;
                float number;
                // A null option means None and yields 0f.
                if (this.OptionalValue != null)
                {
                    number = this.OptionalValue.Value;
                }
                else
                {
                    number = 0f;
                }
                // Culture-independent text: 0.5 prints as "0.5" in every locale.
                string value = number.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                builder.AddContent(contentSeq, value);
                callId = contentSeq + 1;
                builder.CloseElement();
                // Equals index + 2.
                return callId;
            }

            public FloatSpanThree(global::Microsoft.FSharp.Core.FSharpOption<float> optionalValue)
            {
                this.OptionalValue = optionalValue;
            }
        }
        /// <summary>
        /// Singleton F# function that turns an optional float into a constant adaptive
        /// FloatSpanThree fragment.
        /// </summary>
        [System.Serializable]
        internal sealed class FloatSpanFactoryThree : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<float>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FloatSpanFactoryThree()
            {
            }

            /// <summary>
            /// Every call allocates a new FloatSpanThree. The constant adaptive value means a new
            /// float reaches the UI only through another Invoke.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<float> v) => global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new RenderFragments2.FloatSpanThree(v).Invoke));

            internal static readonly RenderFragments2.FloatSpanFactoryThree Instance;

            /// <summary>
            /// Instance is created once by the type initializer.
            /// </summary>
            static FloatSpanFactoryThree() => RenderFragments2.FloatSpanFactoryThree.Instance = new RenderFragments2.FloatSpanFactoryThree();
        }
        /// <summary>
        /// Writes nothing and keeps the sequence counter where it was.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class IndexPassThroughThree
        {
            /// <summary>
            /// Identity on the sequence number.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) => i;
        }
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class ToolFormStateThree
        {
            /// <summary>
            /// Form over a ToolCuo, stored unchanged.
            /// </summary>
            public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm;

            /// <summary>
            /// Edit flag copied at construction.
            /// </summary>
            public bool isEditable;

            /// <summary>
            /// Localizer stored unchanged.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n Localizer;

            public ToolFormStateThree(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm, bool isEditable, global::Fun.Blazor.I18n.I18n localizer)
            {
                this.toolForm = toolForm;
                this.isEditable = isEditable;
                this.Localizer = localizer;
            }
        }
        /// <summary>
        /// Adapter that lets a NodeRenderFragment be used as a void RenderFragment for
        /// ChildContent.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentRendererFour
        {
            /// <summary>
            /// Fragment for the MudItem's children.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// Component passed to content on every child render.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Starts at sequence 0 and discards the next number that content returns.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => _ = this.content.Invoke(this.comp, tb, 0);

            public ContentRendererFour(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
        }
        /// <summary>
        /// MudItem wrapper using ContentRendererFour, laid out like MudItemWrapper2.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudItemWrapperFour
        {
            public global::Fun.Blazor.AttrRenderFragment itemAttrs;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// Returns the number after ChildContent so the caller can keep numbering in increasing
            /// order.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                // The attribute fragment starts at index + 1 because index itself is taken by the
                // component frame.
                int callId = this.itemAttrs.Invoke(comp, builder, index + 1);
                // ChildContent is the last attribute written before the component is closed.
                builder.AddAttribute(callId, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new RenderFragments2.ContentRendererFour(content, comp).Invoke));
                builder.CloseComponent();
                return callId + 1;
            }

            public MudItemWrapperFour(global::Fun.Blazor.AttrRenderFragment itemAttrs, global::Fun.Blazor.NodeRenderFragment content)
            {
                this.itemAttrs = itemAttrs;
                this.content = content;
            }
        }
        /// <summary>
        /// Prints an optional float in a span, with None shown as "0".
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FloatSpanFour
        {
            public global::Microsoft.FSharp.Core.FSharpOption<float> OptionalValue;

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
                int callId;
                int contentSeq = index + 1;
                float number;
                // A null option means None.
                if (this.OptionalValue != null)
                {
                    number = this.OptionalValue.Value;
                }
                else
                {
                    number = 0f;
                }
                // Invariant culture with the general format, so the output does not depend on the
                // thread culture.
                string value = number.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                builder.AddContent(contentSeq, value);
                callId = contentSeq + 1;
                builder.CloseElement();
                // index + 2, covering the span and its text.
                return callId;
            }

            public FloatSpanFour(global::Microsoft.FSharp.Core.FSharpOption<float> optionalValue)
            {
                this.OptionalValue = optionalValue;
            }
        }
        /// <summary>
        /// Stateless singleton mapping an optional float to a constant adaptive FloatSpanFour
        /// fragment.
        /// </summary>
        [System.Serializable]
        internal sealed class FloatSpanFactoryFour : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<float>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FloatSpanFactoryFour()
            {
            }

            /// <summary>
            /// The fragment it returns never changes once produced.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<float> v) => global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new RenderFragments2.FloatSpanFour(v).Invoke));

            internal static readonly RenderFragments2.FloatSpanFactoryFour Instance;

            /// <summary>
            /// Instance is set by the type initializer before first use.
            /// </summary>
            static FloatSpanFactoryFour() => RenderFragments2.FloatSpanFactoryFour.Instance = new RenderFragments2.FloatSpanFactoryFour();
        }
        /// <summary>
        /// Empty fragment that consumes no sequence numbers.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class IndexPassThroughFour
        {
            /// <summary>
            /// Returns i unchanged.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) => i;
        }
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class ToolFormStateFour
        {
            /// <summary>
            /// Tool form stored as given.
            /// </summary>
            public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm;

            /// <summary>
            /// Copied flag; later changes at the source are not reflected.
            /// </summary>
            public bool isEditable;

            /// <summary>
            /// Localizer stored as given.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n Localizer;

            public ToolFormStateFour(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm, bool isEditable, global::Fun.Blazor.I18n.I18n localizer)
            {
                this.toolForm = toolForm;
                this.isEditable = isEditable;
                this.Localizer = localizer;
            }
        }
        /// <summary>
        /// Adapter from a NodeRenderFragment to the RenderFragment delegate used for ChildContent.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentRendererFive
        {
            /// <summary>
            /// Children of the MudItem.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// Component forwarded to content when the children render.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Sequence restarts at 0 for the child content, and the result is dropped.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => _ = this.content.Invoke(this.comp, tb, 0);

            public ContentRendererFive(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
        }
        /// <summary>
        /// MudItem wrapper whose children go through ContentRendererFive; numbering matches the
        /// other wrappers.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudItemWrapperFive
        {
            public global::Fun.Blazor.AttrRenderFragment itemAttrs;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment content;

            /// <summary>
            /// Writes the component at index, attributes from index + 1, and ChildContent at the
            /// number itemAttrs returns, then returns that number plus one.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                // Must run before ChildContent is added, since its return value decides where
                // ChildContent goes.
                int callId = this.itemAttrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(callId, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new RenderFragments2.ContentRendererFive(content, comp).Invoke));
                builder.CloseComponent();
                return callId + 1;
            }

            public MudItemWrapperFive(global::Fun.Blazor.AttrRenderFragment itemAttrs, global::Fun.Blazor.NodeRenderFragment content)
            {
                this.itemAttrs = itemAttrs;
                this.content = content;
            }
        }
        /// <summary>
        /// Span showing an optional float in invariant culture, with None shown as "0".
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FloatSpanFive
        {
            public global::Microsoft.FSharp.Core.FSharpOption<float> OptionalValue;

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
                int callId;
                int contentSeq = index + 1;
                float number;
                // None arrives as null and falls through to 0f.
                if (this.OptionalValue != null)
                {
                    number = this.OptionalValue.Value;
                }
                else
                {
                    number = 0f;
                }
                // 3.75 prints as "3.75" regardless of locale.
                string value = number.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                builder.AddContent(contentSeq, value);
                callId = contentSeq + 1;
                builder.CloseElement();
                // Always index + 2.
                return callId;
            }

            public FloatSpanFive(global::Microsoft.FSharp.Core.FSharpOption<float> optionalValue)
            {
                this.OptionalValue = optionalValue;
            }
        }
        /// <summary>
        /// Singleton factory producing constant adaptive FloatSpanFive fragments from an optional
        /// float.
        /// </summary>
        [System.Serializable]
        internal sealed class FloatSpanFactoryFive : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<float>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FloatSpanFactoryFive()
            {
            }

            /// <summary>
            /// Each call builds a new FloatSpanFive and wraps it in a constant adaptive value, so
            /// the result never signals a change.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<float> v) => global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new RenderFragments2.FloatSpanFive(v).Invoke));

            internal static readonly RenderFragments2.FloatSpanFactoryFive Instance;

            /// <summary>
            /// Instance is created once, before first access.
            /// </summary>
            static FloatSpanFactoryFive() => RenderFragments2.FloatSpanFactoryFive.Instance = new RenderFragments2.FloatSpanFactoryFive();
        }
        /// <summary>
        /// Fragment that writes nothing.
        /// </summary>
        [System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class IndexPassThroughFive
        {
            /// <summary>
            /// Passes the sequence number through unchanged, so it adds no frames to a chain.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) => i;
        }
    }
}
