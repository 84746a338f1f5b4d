/*
 * Builds MudBlazor component attributes and content on a Blazor RenderTreeBuilder by wrapping
 * Fun.Blazor render fragments in small objects. Most wrappers hold an inner AttrRenderFragment:
 * they run it first, then add one named attribute at the sequence number it returned, and return
 * that number plus one. Chaining wrappers feed one fragment's returned sequence number into the
 * next, so many of these objects can be nested into one pass over the builder. The content
 * wrappers turn a NodeRenderFragment into a Blazor RenderFragment that keeps the current component
 * and renders later, starting its own numbering at zero.
 */
namespace AutocompleteRendering {
  internal static partial class FragmentBuilders {
    /// <summary>
    /// Runs two attribute fragments one after the other on the same builder and component, passing
    /// the sequence number returned by the first to the second.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChainedFragments2 {
      /// <summary>
      /// Runs first, so anything it writes comes before what render2 writes.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// Runs second and starts from whatever sequence number render returned.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;
      public ChainedFragments2(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
      /// <summary>
      /// The result is render2's return value, so the caller continues numbering after both
      /// fragments. For example, start at 3: render adds two frames and returns 5, render2 adds one
      /// at 5 and returns 6, and Invoke returns 6.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
      }
    }
    /// <summary>
    /// Adds a CheckedIcon attribute after the inner fragment. The wrappers from here through
    /// WithCanExpandValue share this shape and differ only in the attribute name and the value
    /// type.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithCheckedIcon {
      /// <summary>
      /// Inner fragment that must leave the builder where an attribute may be added, just after an
      /// opened component or element frame or after its other attributes. Otherwise
      /// RenderTreeBuilder.AddAttribute throws.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// Passed to the builder as it is, with no check for null or an empty string.
      /// </summary>
      public string x;
      public WithCheckedIcon(global::Fun.Blazor.AttrRenderFragment render, string x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The inner fragment runs first, so its frames keep the lower sequence numbers and this
        // attribute lands after them.
        int next = render.Invoke(comp, builder, index);
        // The cast to object selects the AddAttribute overload that takes an object value, rather
        // than a string or delegate overload.
        builder.AddAttribute(next, "CheckedIcon", (object)x);
        // Claims exactly one sequence number. If the inner fragment returns 4, the attribute uses
        // 4 and the caller gets 5.
        return next + 1;
      }
    }
    /// <summary>
    /// Adds an UncheckedIcon attribute after the inner fragment, in the same way as
    /// WithCheckedIcon.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithUncheckedIcon {
      public global::Fun.Blazor.AttrRenderFragment render;
      public string x;
      public WithUncheckedIcon(global::Fun.Blazor.AttrRenderFragment render, string x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The attribute sequence number is taken from the inner fragment's result and not from
        // index, so the two never reuse a number.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "UncheckedIcon", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a Value attribute of any type T after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithValue<T> {
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// When T is a value type, the cast to object on the AddAttribute call boxes a copy of it.
      /// </summary>
      public T x;
      public WithValue(global::Fun.Blazor.AttrRenderFragment render, T x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Value", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a Culture attribute holding a CultureInfo after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithCulture {
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// Given to the component as an object parameter. Its text is not formatted here.
      /// </summary>
      public global::System.Globalization.CultureInfo x;
      public WithCulture(global::Fun.Blazor.AttrRenderFragment render, global::System.Globalization.CultureInfo x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Culture", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a Text attribute after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithText {
      public global::Fun.Blazor.AttrRenderFragment render;
      public string x;
      public WithText(global::Fun.Blazor.AttrRenderFragment render, string x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Text", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a TextTypo attribute holding a MudBlazor Typo enum value after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithTextTypo {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::MudBlazor.Typo x;
      public WithTextTypo(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Typo x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // The cast boxes the enum value so it goes through the object overload of AddAttribute.
        builder.AddAttribute(next, "TextTypo", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a TextClass attribute holding a string after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithTextClass {
      public global::Fun.Blazor.AttrRenderFragment render;
      public string x;
      public WithTextClass(global::Fun.Blazor.AttrRenderFragment render, string x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "TextClass", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds an EndText attribute after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithEndText {
      public global::Fun.Blazor.AttrRenderFragment render;
      public string x;
      public WithEndText(global::Fun.Blazor.AttrRenderFragment render, string x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "EndText", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds an EndTextTypo attribute with a boxed Typo value after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithEndTextTypo {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::MudBlazor.Typo x;
      public WithEndTextTypo(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Typo x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "EndTextTypo", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds an EndTextClass attribute after the inner fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithEndTextClass {
      public global::Fun.Blazor.AttrRenderFragment render;
      public string x;
      public WithEndTextClass(global::Fun.Blazor.AttrRenderFragment render, string x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "EndTextClass", (object)x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a Disabled attribute that is always true. It stores no value, unlike WithDisabledValue.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithDisabled {
      public global::Fun.Blazor.AttrRenderFragment render;
      public WithDisabled(global::Fun.Blazor.AttrRenderFragment render) {
        this.render = render;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // Uses the bool overload of AddAttribute. For a component frame the value is passed on as
        // a parameter.
        builder.AddAttribute(next, "Disabled", true);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a Disabled attribute whose value is chosen by the caller.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithDisabledValue {
      public global::Fun.Blazor.AttrRenderFragment render;
      public bool x;
      public WithDisabledValue(global::Fun.Blazor.AttrRenderFragment render, bool x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // With the bool overload, false is still passed to a component as a parameter, but on an
        // element frame a false value leaves the attribute out.
        builder.AddAttribute(next, "Disabled", x);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a CanExpand attribute that is always true, with no stored value.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithCanExpand {
      public global::Fun.Blazor.AttrRenderFragment render;
      public WithCanExpand(global::Fun.Blazor.AttrRenderFragment render) {
        this.render = render;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // Uses one sequence number, just as the valued form does, so switching between the two
        // keeps numbering the same.
        builder.AddAttribute(next, "CanExpand", true);
        return next + 1;
      }
    }
    /// <summary>
    /// Adds a CanExpand attribute whose value is set by the caller.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithCanExpandValue {
      public global::Fun.Blazor.AttrRenderFragment render;
      public bool x;
      public WithCanExpandValue(global::Fun.Blazor.AttrRenderFragment render, bool x) {
        this.render = render;
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // Passes x to the bool overload, so false reaches a component as an explicit false
        // parameter.
        builder.AddAttribute(next, "CanExpand", x);
        return next + 1;
      }
    }
    /// <summary>
    /// Turns a Fun.Blazor NodeRenderFragment into a method that fits Blazor's RenderFragment
    /// delegate, which takes only a builder, by keeping the component alongside it.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeWithComponent {
      /// <summary>
      /// Node fragment that is run when Blazor renders the delegate, not when this object is built.
      /// </summary>
      public global::Fun.Blazor.NodeRenderFragment fragment;
      /// <summary>
      /// Component handed to the fragment. When it is None, the fragment gets null.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
      public NodeWithComponent(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        // DefaultArg unwraps Some and gives null for None. Numbering starts at 0 because the
        // delegate writes into its own fragment region, apart from the parent's sequence numbers.
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }
    /// <summary>
    /// Adds the inner attribute fragment, then a Content attribute whose value is a RenderFragment
    /// built from a node fragment.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WithContentFragment {
      /// <summary>
      /// Runs before the Content attribute is added and sets its sequence number.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public WithContentFragment(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.NodeRenderFragment fragment) {
        this.render = render;
        this.fragment = fragment;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // The node fragment is not rendered here. It is wrapped with the current component in Some
        // and handed over as a delegate, which runs only when the receiving component renders its
        // Content.
        builder.AddAttribute(next, "Content", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeWithComponent(fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
        // The delegate counts as one attribute frame, so only one sequence number is used however
        // much content it renders later.
        return next + 1;
      }
    }
    /// <summary>
    /// Only stores a sequence of node fragments and has no Invoke method of its own.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class FragmentSequence3 {
      /// <summary>
      /// Kept as the reference that was passed in. Nothing here enumerates it.
      /// </summary>
      public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;
      public FragmentSequence3(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments) {
        this.fragments = fragments;
      }
    }
    /// <summary>
    /// Same adapter as NodeWithComponent: it runs the node fragment with the unwrapped component at
    /// sequence 0 when the delegate is called.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeWithOptionalComponent {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
      public NodeWithOptionalComponent(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }
    /// <summary>
    /// Adds only a Content attribute and has no inner fragment, so the attribute goes directly at
    /// the index the caller passes.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WrapContent {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public WrapContent(global::Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The current component is kept in Some so that the delegated fragment sees the same
        // component when it renders later. The NodeWithOptionalComponent adapter supplies the
        // builder-only signature that RenderFragment needs.
        builder.AddAttribute(index, "Content", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeWithOptionalComponent(fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
        // Returns index plus one because exactly one frame was written.
        return index + 1;
      }
    }
    /// <summary>
    /// Same two-step chaining as ChainedFragments2: render runs first, and its returned sequence
    /// number starts render2.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChainedFragmentPair {
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;
      public ChainedFragmentPair(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // If render writes nothing and returns index unchanged, render2 starts at the same index
        // the caller passed.
        return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
      }
    }
    /// <summary>
    /// Writes one content frame holding x and ignores the component argument.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentObject {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object x;
      public ContentObject(object x) {
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Content goes at index directly, with no inner fragment before it.
        builder.AddContent(index, x);
        return index + 1;
      }
    }
    /// <summary>
    /// Adapter that runs the node fragment with the stored component, or null for None, at sequence
    /// 0 when the RenderFragment delegate is called.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeWithComponentRoot {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
      public NodeWithComponentRoot(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }
    /// <summary>
    /// Adds a Content attribute at the caller's index whose RenderFragment runs the node fragment
    /// later with the current component, in the same way as WrapContent.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WrapContentAttribute {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public WrapContentAttribute(global::Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Only the delegate is stored at this point. The node fragment's frames are produced later
        // in the receiving component's render pass.
        builder.AddAttribute(index, "Content", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeWithComponentRoot(fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
        return index + 1;
      }
    }
    /// <summary>
    /// Runs render and then render2 in sequence, as ChainedFragments2 does, returning the sequence
    /// number after both.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChainedFragmentTwin {
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;
      public ChainedFragmentTwin(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // render is evaluated first as the argument to render2, so the order of output is fixed
        // and the numbering carries forward without gaps.
        return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
      }
    }
    /// <summary>
    /// Writes x as a single content frame at the given index and does not use the component.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentValue {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object x;
      public ContentValue(object x) {
        this.x = x;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Uses one sequence number, so the returned index is the input plus one.
        builder.AddContent(index, x);
        return index + 1;
      }
    }
    /// <summary>
    /// Adapter that calls the node fragment with the unwrapped component starting at sequence 0,
    /// fitting Blazor's builder-only RenderFragment signature.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeWithComponentTop {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
      public NodeWithComponentTop(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }
    /// <summary>
    /// Puts the node fragment into a Content attribute at the caller's index through
    /// NodeWithComponentTop. Nothing runs until the receiving component renders that content.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WrapNodeContent {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public WrapNodeContent(global::Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The component passed to this Invoke is the one captured, so the deferred fragment
        // renders with the component that was current when the attribute was added.
        builder.AddAttribute(index, "Content", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeWithComponentTop(fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
        return index + 1;
      }
    }
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class FragmentPairHolder {
      /// <summary>
      /// Holds two attribute fragments as a pair. The same render-then-render2 order used by the
      /// chaining types applies when they are combined.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;
    }
  }
}
