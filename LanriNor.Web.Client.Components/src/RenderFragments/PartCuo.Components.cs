/*
 * Builds small pieces of a Blazor render tree for a Fun.Blazor and MudBlazor UI, each written as a
 * closure class. Span renderers write an optional string into a span element and return the next
 * free sequence number. Factory function objects wrap a span renderer in a constant adaptive
 * value. MudItem renderers open a MudItem, let an attribute fragment add its attributes, and
 * attach the content as ChildContent through a small adapter. Pass-through renderers write
 * nothing, and holder classes pair an AdaptiveForm over PartCuo with an edit flag. These six
 * shapes repeat five times under different names.
 */
#nullable enable
namespace RenderFragments
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Core;
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using MudBlazor;
    using LanriNor.Share.Tool;

    internal static partial class ComponentFragments
    {
        /// <summary>
        /// Writes a span holding an optional string; it is a class so that the option is captured
        /// and Invoke can be bound to a NodeRenderFragment delegate.
        /// </summary>
        internal sealed class SpanContentRenderer
        {
            /// <summary>
            /// Null here is the F# None case, which renders as "_"; Some holding a null string
            /// renders as empty text.
            /// </summary>
            public FSharpOption<string> Value;

            public SpanContentRenderer(FSharpOption<string> value)
            {
                this.Value = value;
            }

            /// <summary>
            /// Writes three frames and returns the next free sequence number: with index 10 the
            /// span opens at 10, its text goes at 11, and 12 is returned for the caller's next
            /// frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Takes the tag name from the DSL's span element builder, not from a string
                // literal.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                // Keeps "no value" apart from "empty value": None shows "_", while Some "" and
                // Some null both show nothing.
                string text = Value == null ? "_" : (Value.Value ?? "");
                builder.AddContent(contentIndex, text);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// An F# function object that maps an option to a constant adaptive fragment, so F# code
        /// that maps adaptive values can take it like any other function.
        /// </summary>
        internal sealed class SpanContentFactory2 : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanContentFactory2()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> value)
            {
                // A constant never reports a change, so a new field value reaches the screen only
                // through a fresh call here, and each call builds a new renderer.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanContentRenderer(value).Invoke));
            }

            /// <summary>
            /// The class has no fields, so this one instance serves every call.
            /// </summary>
            internal static readonly SpanContentFactory2 Instance = new SpanContentFactory2();
        }

        /// <summary>
        /// A fragment that writes nothing: it returns the sequence number it was given, so the
        /// caller's next frame uses that same number.
        /// </summary>
        internal static class NoOpRenderer3
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormState5
        {
            /// <summary>
            /// Holds the form for a PartCuo model together with isEditable, so both travel as one
            /// captured value; the fields are public and writable.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;

            public PartFormState5(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
            }
        }

        /// <summary>
        /// Turns a NodeRenderFragment, which needs a component and a starting sequence number, into
        /// Blazor's RenderFragment, which is given only a builder.
        /// </summary>
        internal sealed class ContentClosure
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public ContentClosure(NodeRenderFragment content, IComponent comp)
            {
                this.Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Starts at 0 because this body is built while MudItem renders its own tree, where
                // sequence numbers begin again; the outer component is still passed so the content
                // renders against it.
                Content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Puts content inside a MudItem component; the attributes come from one fragment and the
        /// body from another.
        /// </summary>
        internal sealed class MudItemRenderer2
        {
            public AttrRenderFragment ItemAttributes;
            public NodeRenderFragment Content;

            public MudItemRenderer2(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.ItemAttributes = itemAttributes;
                this.Content = content;
            }

            /// <summary>
            /// Sequence example: with index 5 the component opens at 5 and its attributes start at
            /// 6; if they return 8, ChildContent is added at 8 and 9 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                // The attribute fragment returns the next free number, so ChildContent comes right
                // after however many attributes it wrote, even if it wrote none.
                int next = ItemAttributes.Invoke(comp, builder, index + 1);
                // ChildContent has to be added before CloseComponent, together with the other
                // attributes; Blazor expects every attribute of a component before anything else
                // inside it.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentClosure(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Acts like SpanContentRenderer: "_" for None, empty text for Some null, and a return
        /// value of index plus two.
        /// </summary>
        internal sealed class SpanTextRenderer2
        {
            public FSharpOption<string> Value;

            public SpanTextRenderer2(FSharpOption<string> value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Same span tag source as the other span renderers, so every span variant writes
                // the same element.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                string text = Value == null ? "_" : (Value.Value ?? "");
                builder.AddContent(contentIndex, text);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Same as SpanContentFactory2, but wraps SpanTextRenderer2; each call gives a fragment
        /// value that never changes.
        /// </summary>
        internal sealed class SpanTextFactory3 : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanTextFactory3()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> value)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanTextRenderer2(value).Invoke));
            }

            /// <summary>
            /// No fields, so one shared instance is enough.
            /// </summary>
            internal static readonly SpanTextFactory3 Instance = new SpanTextFactory3();
        }

        /// <summary>
        /// Writes no frames; the index passes straight through as the next free number.
        /// </summary>
        internal static class IdentityRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormHolder2
        {
            /// <summary>
            /// Same pairing of the PartCuo form and the edit flag as in PartFormState5.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;

            public PartFormHolder2(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
            }
        }

        /// <summary>
        /// Same adapter as ContentClosure: the body starts at sequence 0 inside MudItem and renders
        /// against the captured outer component.
        /// </summary>
        internal sealed class FragmentClosure
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public FragmentClosure(NodeRenderFragment content, IComponent comp)
            {
                this.Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Same MudItem wrapping as MudItemRenderer2, with FragmentClosure as the body adapter;
        /// returns the number that follows ChildContent.
        /// </summary>
        internal sealed class MudItemWrapper
        {
            public AttrRenderFragment ItemAttributes;
            public NodeRenderFragment Content;

            public MudItemWrapper(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.ItemAttributes = itemAttributes;
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                // The attributes begin one number after the component frame, and ChildContent
                // takes whatever number they hand back.
                int next = ItemAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentClosure(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Another copy of the optional-text span: "_" when the option is None, the string or empty
        /// text otherwise.
        /// </summary>
        internal sealed class SpanValueRenderer2
        {
            public FSharpOption<string> Value;

            public SpanValueRenderer2(FSharpOption<string> value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                // None is checked before Value is read, because reading Value through a null
                // option reference would throw.
                string text = Value == null ? "_" : (Value.Value ?? "");
                builder.AddContent(contentIndex, text);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Wraps SpanValueRenderer2 in a constant adaptive value, like the other span factories.
        /// </summary>
        internal sealed class SpanValueFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanValueFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> value)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanValueRenderer2(value).Invoke));
            }

            internal static readonly SpanValueFactory Instance = new SpanValueFactory();
        }

        /// <summary>
        /// Writes nothing and returns the index it was given.
        /// </summary>
        internal static class PassThroughRenderer3
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormSnapshot3
        {
            /// <summary>
            /// Holds the PartCuo form and whether it may be edited; both fields are public and can
            /// be reassigned after construction.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;

            public PartFormSnapshot3(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
            }
        }

        /// <summary>
        /// Turns a NodeRenderFragment into a RenderFragment for ChildContent, starting its
        /// numbering at 0 and passing the captured component.
        /// </summary>
        internal sealed class FragmentBinding
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public FragmentBinding(NodeRenderFragment content, IComponent comp)
            {
                this.Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudItem, adds attributes through the attribute fragment, then sets ChildContent
        /// through FragmentBinding.
        /// </summary>
        internal sealed class MudItemBinder
        {
            public AttrRenderFragment ItemAttributes;
            public NodeRenderFragment Content;

            public MudItemBinder(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.ItemAttributes = itemAttributes;
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int next = ItemAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentBinding(Content, comp).Invoke));
                builder.CloseComponent();
                // Returns one past the ChildContent number; CloseComponent uses no sequence number
                // of its own.
                return next + 1;
            }
        }

        /// <summary>
        /// Optional-text span in the same form as the others; a call with index n uses n and n plus
        /// one and returns n plus two.
        /// </summary>
        internal sealed class SpanOptionRenderer
        {
            public FSharpOption<string> Value;

            public SpanOptionRenderer(FSharpOption<string> value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                string text = Value == null ? "_" : (Value.Value ?? "");
                builder.AddContent(contentIndex, text);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Maps an option to a constant fragment built from SpanOptionRenderer.
        /// </summary>
        internal sealed class SpanOptionFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanOptionFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> value)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanOptionRenderer(value).Invoke));
            }

            internal static readonly SpanOptionFactory Instance = new SpanOptionFactory();
        }

        /// <summary>
        /// Leaves the render tree unchanged and returns the same sequence number.
        /// </summary>
        internal static class IdentityStep
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormEditor2
        {
            /// <summary>
            /// Pairs the PartCuo form with the edit flag, as the other holder classes do.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;

            public PartFormEditor2(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
            }
        }

        /// <summary>
        /// Body adapter for MudItemHost, with numbering starting at 0 inside the child content.
        /// </summary>
        internal sealed class ComponentBinding
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public ComponentBinding(NodeRenderFragment content, IComponent comp)
            {
                this.Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// MudItem wrapper that uses ComponentBinding for its body; its sequence numbers work as in
        /// MudItemRenderer2.
        /// </summary>
        internal sealed class MudItemHost
        {
            public AttrRenderFragment ItemAttributes;
            public NodeRenderFragment Content;

            public MudItemHost(AttrRenderFragment itemAttributes, NodeRenderFragment content)
            {
                this.ItemAttributes = itemAttributes;
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int next = ItemAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBinding(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Span renderer for an optional string: None shows "_", Some null shows empty text.
        /// </summary>
        internal sealed class SpanMaybeRenderer
        {
            public FSharpOption<string> Value;

            public SpanMaybeRenderer(FSharpOption<string> value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                string text = Value == null ? "_" : (Value.Value ?? "");
                builder.AddContent(contentIndex, text);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Each call wraps a new SpanMaybeRenderer in an adaptive constant, which never changes
        /// after it is made.
        /// </summary>
        internal sealed class SpanMaybeFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal SpanMaybeFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> value)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanMaybeRenderer(value).Invoke));
            }

            internal static readonly SpanMaybeFactory Instance = new SpanMaybeFactory();
        }

        /// <summary>
        /// A fragment that writes nothing and passes the index through unchanged.
        /// </summary>
        internal static class PassThroughStep
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PartFormViewer
        {
            /// <summary>
            /// Last of the form holders: the PartCuo form and its edit flag, kept in public
            /// writable fields.
            /// </summary>
            public AdaptiveForm<PartCuo, string> partForm;
            public bool isEditable;

            public PartFormViewer(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
            {
                this.partForm = partForm;
                this.isEditable = isEditable;
            }
        }
    }
}
