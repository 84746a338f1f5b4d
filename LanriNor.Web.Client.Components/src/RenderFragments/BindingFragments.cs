/*
 * Builds MudBlazor render fragments for Fun.Blazor: dense outlined nullable-int fields bound to a
 * value-and-handler pair, MudItem grid cells that take an attribute writer and child content, and
 * adaptive pairing of two fragments. Every render class exposes Invoke(comp, builder, index),
 * which writes frames into a RenderTreeBuilder starting at sequence number index and returns the
 * next free number, so fragments chain by feeding one result into the next call. The field classes
 * read the current value and change handler from a tuple and route MudNumericField's ValueChanged
 * event through a small forwarder object to that handler. The adaptive mappers take a first
 * fragment and an adaptive second fragment and produce an adaptive fragment that renders both in
 * order, rebuilt when the second one changes.
 */
using System;

using Microsoft.AspNetCore.Components;

using FSharp.Data.Adaptive;

using Fun.Blazor;

using MudBlazor;

namespace RenderFragments;

internal static partial class BindingFragments
{
    /// <summary>
    /// Renders one MudNumericField&lt;int?&gt; from a (value, handler) tuple captured when the
    /// object is built; NumericFieldBindingFactory creates one per tuple and wraps its Invoke as a
    /// NodeRenderFragment.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NumericFieldBinding {
        /// <summary>
        /// Item1 is the number shown, with null meaning an empty field; Item2 is the F# function
        /// that receives each new number the user enters.
        /// </summary>
        public System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding;

        public NumericFieldBinding(System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding) {
            this.binding = binding;
        }

        /// <summary>
        /// Writes five frames on consecutive sequence numbers: the component frame, then Margin,
        /// Variant, Value and ValueChanged. Starting at index 10 it uses 10 to 14 and returns 15,
        /// so a sibling fragment rendered next starts at 15 and never reuses a number. Blazor
        /// accepts attributes only directly after an open component frame, so all AddAttribute
        /// calls must stay between OpenComponent and CloseComponent with nothing else in between.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudBlazor.MudNumericField<System.Nullable<int>>>(index);
            int nextIndex;
            // The component frame itself takes index, so attribute numbering starts one higher.
            int marginIndex = index + 1;
            // Value and handler are read from the captured tuple on every render, so each render
            // shows the same value until a new tuple is supplied and a new object built.
            System.Nullable<int> value = this.binding.Item1;
            Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> onValueChanged = this.binding.Item2;
            builder.AddAttribute(marginIndex, "Margin", (object)MudBlazor.Margin.Dense);
            int valueIndex;
            int variantIndex = marginIndex + 1;
            builder.AddAttribute(variantIndex, "Variant", (object)MudBlazor.Variant.Outlined);
            valueIndex = variantIndex + 1;
            // Boxing an int? with no value yields a null reference, so an empty field passes null
            // as the Value parameter rather than zero.
            builder.AddAttribute(valueIndex, "Value", (object)value);
            // The handler is wrapped in a CallbackAdapter whose Invoke becomes the Action<int?>.
            // Passing comp as receiver makes Blazor route the event through that component after
            // the action runs, which for a ComponentBase schedules a re-render so the new value
            // can show up.
            builder.AddAttribute<System.Nullable<int>>(valueIndex + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>((object)comp, new System.Action<System.Nullable<int>>(new BindingFragments.CallbackAdapter(onValueChanged).Invoke)));
            // Value used valueIndex and ValueChanged used valueIndex + 1, so the first free number
            // is valueIndex + 2.
            nextIndex = valueIndex + 2;
            builder.CloseComponent();
            return nextIndex;
        }
    }

    /// <summary>
    /// F# function from a binding tuple to an adaptive fragment; the result never changes by
    /// itself, so showing a different value needs another call to Invoke with a new tuple.
    /// </summary>
    [System.Serializable]
    internal sealed class NumericFieldBindingFactory : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal NumericFieldBindingFactory() {
        }

        public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding) {
            // AVal.constant never reports a change, so anything depending on this value is not
            // recomputed; the fragment inside renders a NumericFieldBinding that holds the given
            // tuple.
            return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new BindingFragments.NumericFieldBinding(binding).Invoke));
        }

        /// <summary>
        /// One shared instance; the class has no fields, so all callers can use the same object.
        /// </summary>
        internal static readonly NumericFieldBindingFactory Instance = new NumericFieldBindingFactory();
    }

    /// <summary>
    /// Attribute writer with the same (comp, builder, index) shape as a fragment; it sets the
    /// Spacing parameter of whatever component is currently open, and comp is not read.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class SpacingAttributeWriter {
        internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // Uses exactly one sequence number: called with index 5 it writes at 5 and returns 6.
            // It only works when called directly after an OpenComponent, before any child frame.
            builder.AddAttribute(index, "Spacing", (object)1);
            return index + 1;
        }
    }

    /// <summary>
    /// Attribute writer that sets the open component's xs parameter to 4, taking one sequence
    /// number; comp is not read.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class ExtraSmallSizeWriter {
        internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // Called with index 1 it writes xs at 1 and returns 2, the slot a following
            // ChildContent attribute then uses.
            builder.AddAttribute(index, "xs", (object)4);
            return index + 1;
        }
    }

    /// <summary>
    /// Holds the F# value-changed function and exposes it as a void method so it can back an
    /// Action&lt;int?&gt; for EventCallback.Factory.Create; the Unit the function returns is
    /// dropped.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueChangedForwarder {
        /// <summary>
        /// Set once by the constructor and called on every ValueChanged event raised by the field
        /// that created this forwarder.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> Handler;

        public ValueChangedForwarder(Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> handler) {
            this.Handler = handler;
        }

        /// <summary>
        /// Passes the new value through unchanged, including null when the user clears the field.
        /// </summary>
        internal void Invoke(System.Nullable<int> value) {
            this.Handler.Invoke(value);
        }
    }

    /// <summary>
    /// Renders a MudNumericField&lt;int?&gt; like NumericFieldBinding but with an extra ReadOnly
    /// parameter, which shifts Value and ValueChanged one sequence number later and makes the
    /// fragment use six numbers instead of five.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ReadOnlyNumericField {
        /// <summary>
        /// Same (value, handler) pair as NumericFieldBinding: Item1 shown, Item2 called on change.
        /// </summary>
        public System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding;

        public ReadOnlyNumericField(System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding) {
            this.binding = binding;
        }

        /// <summary>
        /// Frame layout from index 0: component 0, Margin 1, Variant 2, ReadOnly 3, Value 4,
        /// ValueChanged 5, and 6 is returned. Reordering these attributes changes their sequence
        /// numbers, so any such change must keep each number unique and increasing within this
        /// component.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudBlazor.MudNumericField<System.Nullable<int>>>(index);
            int nextIndex;
            int marginIndex = index + 1;
            System.Nullable<int> value = this.binding.Item1;
            Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> onValueChanged = this.binding.Item2;
            builder.AddAttribute(marginIndex, "Margin", (object)MudBlazor.Margin.Dense);
            int valueIndex;
            int readOnlyIndex;
            int variantIndex = marginIndex + 1;
            builder.AddAttribute(variantIndex, "Variant", (object)MudBlazor.Variant.Outlined);
            readOnlyIndex = variantIndex + 1;
            // The bool overload of AddAttribute passes the value to a component as a parameter, so
            // ReadOnly arrives as false and the field accepts input.
            builder.AddAttribute(readOnlyIndex, "ReadOnly", false);
            valueIndex = readOnlyIndex + 1;
            builder.AddAttribute(valueIndex, "Value", (object)value);
            // The change event goes through ValueChangedForwarder, and comp as receiver lets
            // Blazor notify that component after the handler runs.
            builder.AddAttribute<System.Nullable<int>>(valueIndex + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>((object)comp, new System.Action<System.Nullable<int>>(new BindingFragments.ValueChangedForwarder(onValueChanged).Invoke)));
            // Two numbers after valueIndex were consumed by Value and ValueChanged.
            nextIndex = valueIndex + 2;
            builder.CloseComponent();
            return nextIndex;
        }
    }

    /// <summary>
    /// Adapts a Fun.Blazor NodeRenderFragment, which needs a component and a start index, to a
    /// plain Blazor RenderFragment that receives only a builder, by keeping the component alongside
    /// the content.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentRenderer {
        /// <summary>
        /// Fragment rendered as child content each time the wrapping RenderFragment runs.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment content;

        /// <summary>
        /// The component passed down to the content so event callbacks created inside it use the
        /// same receiver as the outer fragment.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.AspNetCore.Components.IComponent comp;

        public ContentRenderer(Fun.Blazor.NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp) {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
            // Starts at 0 because child content is rendered by the child component into its own
            // render tree, where numbering begins fresh; the returned next number is not used
            // since nothing follows.
            int nextIndex = content.Invoke(this.comp, tb, 0);
        }
    }

    /// <summary>
    /// Renders a MudItem whose parameters come from an attribute writer and whose ChildContent is
    /// the given fragment, so any writer and any content can be combined without a new class.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class MudItemWithAttributes {
        /// <summary>
        /// Attribute writer run right after the MudItem frame opens, for example
        /// ExtraSmallSizeWriter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment attributes;

        /// <summary>
        /// Fragment placed inside the MudItem through ContentRenderer.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment content;

        public MudItemWithAttributes(Fun.Blazor.AttrRenderFragment attributes, Fun.Blazor.NodeRenderFragment content) {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Trace with index 0 and ExtraSmallSizeWriter: MudItem opens at 0, xs is written at 1 and
        /// the writer returns 2, ChildContent takes 2, and 3 is returned. The count consumed
        /// depends on how many numbers the attribute writer uses.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudBlazor.MudItem>(index);
            // The writer must run first, because attributes must directly follow the component
            // frame and ChildContent is itself an attribute here.
            int nextIndex = this.attributes.Invoke(comp, builder, index + 1);
            // A new RenderFragment is built on each render, capturing comp so the inner content
            // raises its events on the same component as the outer tree.
            builder.AddAttribute(nextIndex, "ChildContent", (System.MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment(new BindingFragments.ContentRenderer(this.content, comp).Invoke));
            builder.CloseComponent();
            // One past the number ChildContent used, so a following sibling fragment does not
            // collide with it.
            return nextIndex + 1;
        }
    }

    /// <summary>
    /// Attribute writer identical in effect to ExtraSmallSizeWriter: xs set to 4 on the open
    /// component, one sequence number consumed.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class ExtraSmallSizeWriterSecond {
        internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // Index 1 in, xs written at 1, 2 returned.
            builder.AddAttribute(index, "xs", (object)4);
            return index + 1;
        }
    }

    /// <summary>
    /// Forwarder used by ReadOnlyNumericFieldCopy; it passes each new value, null included, to the
    /// stored F# function and drops its Unit result.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueChangedForwarderSecond {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> Handler;

        public ValueChangedForwarderSecond(Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> handler) {
            this.Handler = handler;
        }

        /// <summary>
        /// No checks are made here, so whatever the handler throws propagates back to the event
        /// dispatch.
        /// </summary>
        internal void Invoke(System.Nullable<int> value) {
            this.Handler.Invoke(value);
        }
    }

    /// <summary>
    /// Same field layout as ReadOnlyNumericField, reading its pair from binding2 and sending
    /// changes through ValueChangedForwarderSecond.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ReadOnlyNumericFieldCopy {
        public System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding2;

        public ReadOnlyNumericFieldCopy(System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding2) {
            this.binding2 = binding2;
        }

        /// <summary>
        /// From index 7: component 7, Margin 8, Variant 9, ReadOnly 10, Value 11, ValueChanged 12,
        /// and 13 is returned.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudBlazor.MudNumericField<System.Nullable<int>>>(index);
            int nextIndex;
            int marginIndex = index + 1;
            System.Nullable<int> value = this.binding2.Item1;
            Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> onValueChanged = this.binding2.Item2;
            builder.AddAttribute(marginIndex, "Margin", (object)MudBlazor.Margin.Dense);
            int valueIndex;
            int readOnlyIndex;
            int variantIndex = marginIndex + 1;
            builder.AddAttribute(variantIndex, "Variant", (object)MudBlazor.Variant.Outlined);
            readOnlyIndex = variantIndex + 1;
            // Passed as a component parameter, so the field stays editable.
            builder.AddAttribute(readOnlyIndex, "ReadOnly", false);
            valueIndex = readOnlyIndex + 1;
            // An int? with no value is boxed to null, giving the field an empty Value.
            builder.AddAttribute(valueIndex, "Value", (object)value);
            builder.AddAttribute<System.Nullable<int>>(valueIndex + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>((object)comp, new System.Action<System.Nullable<int>>(new BindingFragments.ValueChangedForwarderSecond(onValueChanged).Invoke)));
            nextIndex = valueIndex + 2;
            builder.CloseComponent();
            return nextIndex;
        }
    }

    /// <summary>
    /// Wraps a NodeRenderFragment with its component as a builder-only RenderFragment, for use as
    /// the ChildContent built by MudItemWithAttributesCopy.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentRendererCopy {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment content;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.AspNetCore.Components.IComponent comp;

        public ContentRendererCopy(Fun.Blazor.NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp) {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
            // Numbering restarts at 0 inside the child content, and the returned next number is
            // discarded.
            int nextIndex = content.Invoke(this.comp, tb, 0);
        }
    }

    /// <summary>
    /// MudItem with caller-supplied attributes and child content, wrapping the content through
    /// ContentRendererCopy.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class MudItemWithAttributesCopy {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment attributes;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment content;

        public MudItemWithAttributesCopy(Fun.Blazor.AttrRenderFragment attributes, Fun.Blazor.NodeRenderFragment content) {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Frames are laid out as MudItem at index, attributes from index + 1, then ChildContent at
        /// the number the writer returns; one past that is returned.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudBlazor.MudItem>(index);
            int nextIndex = attributes.Invoke(comp, builder, index + 1);
            // ChildContent is added after every attribute the writer produced, keeping all
            // parameters directly after the component frame.
            builder.AddAttribute(nextIndex, "ChildContent", (System.MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment(new BindingFragments.ContentRendererCopy(this.content, comp).Invoke));
            builder.CloseComponent();
            return nextIndex + 1;
        }
    }

    /// <summary>
    /// Attribute writer setting xs to 4 on the open component and returning index + 1; comp is not
    /// read.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class ExtraSmallSizeWriterThird {
        internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "xs", (object)4);
            return index + 1;
        }
    }

    /// <summary>
    /// Forwarder used by ReadOnlyNumericFieldThird to call the stored F# function with each new
    /// value.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueChangedForwarderThird {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> Handler;

        public ValueChangedForwarderThird(Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> handler) {
            this.Handler = handler;
        }

        internal void Invoke(System.Nullable<int> value) {
            this.Handler.Invoke(value);
        }
    }

    /// <summary>
    /// Same field layout as ReadOnlyNumericField, reading its pair from binding3 and using
    /// ValueChangedForwarderThird for changes.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ReadOnlyNumericFieldThird {
        public System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding3;

        public ReadOnlyNumericFieldThird(System.Tuple<System.Nullable<int>, Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit>> binding3) {
            this.binding3 = binding3;
        }

        /// <summary>
        /// Uses six sequence numbers: from index 20 it writes 20 through 25 and returns 26.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudBlazor.MudNumericField<System.Nullable<int>>>(index);
            int nextIndex;
            int marginIndex = index + 1;
            System.Nullable<int> value = this.binding3.Item1;
            Microsoft.FSharp.Core.FSharpFunc<System.Nullable<int>, Microsoft.FSharp.Core.Unit> onValueChanged = this.binding3.Item2;
            builder.AddAttribute(marginIndex, "Margin", (object)MudBlazor.Margin.Dense);
            int valueIndex;
            int readOnlyIndex;
            int variantIndex = marginIndex + 1;
            builder.AddAttribute(variantIndex, "Variant", (object)MudBlazor.Variant.Outlined);
            readOnlyIndex = variantIndex + 1;
            builder.AddAttribute(readOnlyIndex, "ReadOnly", false);
            valueIndex = readOnlyIndex + 1;
            builder.AddAttribute(valueIndex, "Value", (object)value);
            // comp is the event receiver, so after the forwarded handler runs Blazor lets that
            // component react, typically by re-rendering.
            builder.AddAttribute<System.Nullable<int>>(valueIndex + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>((object)comp, new System.Action<System.Nullable<int>>(new BindingFragments.ValueChangedForwarderThird(onValueChanged).Invoke)));
            nextIndex = valueIndex + 2;
            builder.CloseComponent();
            return nextIndex;
        }
    }

    /// <summary>
    /// Builder-only RenderFragment around a NodeRenderFragment and its component, created by
    /// MudItemWithAttributesThird.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentRendererThird {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment content;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.AspNetCore.Components.IComponent comp;

        public ContentRendererThird(Fun.Blazor.NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp) {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
            // Starts the inner numbering at 0 and ignores the number returned.
            int nextIndex = content.Invoke(this.comp, tb, 0);
        }
    }

    /// <summary>
    /// MudItem with caller-supplied attributes and child content, wrapping the content through
    /// ContentRendererThird.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class MudItemWithAttributesThird {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment attributes;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment content;

        public MudItemWithAttributesThird(Fun.Blazor.AttrRenderFragment attributes, Fun.Blazor.NodeRenderFragment content) {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// With a writer that uses one number, an item opened at index 4 writes its attribute at 5,
        /// ChildContent at 6, and returns 7.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudBlazor.MudItem>(index);
            int nextIndex = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(nextIndex, "ChildContent", (System.MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment(new BindingFragments.ContentRendererThird(this.content, comp).Invoke));
            builder.CloseComponent();
            return nextIndex + 1;
        }
    }

    /// <summary>
    /// Renders two fragments one after the other into the same builder by threading the sequence
    /// number from the first into the second.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SequencedRenderer {
        /// <summary>
        /// Fragment rendered first; the number it returns is where render2 starts.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render1;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render2;

        public SequencedRenderer(Fun.Blazor.NodeRenderFragment render1, Fun.Blazor.NodeRenderFragment render2) {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // The inner call runs first, so render1's frames come before render2's. If render1
            // starts at 0 and is a NumericFieldBinding, it returns 5 and render2 starts at 5; the
            // final number returned is render2's.
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Curried form of SequencedRenderer: holds the first fragment and, given a second, returns a
    /// fragment rendering both in that order.
    /// </summary>
    [System.Serializable]
    internal sealed class SequencedRendererFactory : Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment> {
        /// <summary>
        /// First fragment, fixed for the life of this object.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render1;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SequencedRendererFactory(Fun.Blazor.NodeRenderFragment render1) {
            this.render1 = render1;
        }

        public override Fun.Blazor.NodeRenderFragment Invoke(Fun.Blazor.NodeRenderFragment render2) {
            // Each call builds a new SequencedRenderer, so every new second fragment gives a new
            // combined fragment with the same first part.
            return new Fun.Blazor.NodeRenderFragment(new BindingFragments.SequencedRenderer(this.render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Given a first fragment, returns an adaptive fragment that pairs it with the current value of
    /// the stored adaptive second fragment.
    /// </summary>
    [System.Serializable]
    internal sealed class AdaptiveSequenceMapper : Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>> {
        /// <summary>
        /// Adaptive second fragment; its changes drive recomputation of the results built by
        /// Invoke.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Value;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AdaptiveSequenceMapper(FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> value) {
            this.Value = value;
        }

        /// <summary>
        /// AVal.map re-runs SequencedRendererFactory whenever Value changes, so the result always
        /// renders render1 followed by the latest second fragment. render1 stays fixed for a given
        /// result; a different first fragment needs another call to Invoke.
        /// </summary>
        public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Fun.Blazor.NodeRenderFragment render1) {
            return FSharp.Data.Adaptive.AValModule.map<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>((Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>)new BindingFragments.SequencedRendererFactory(render1), this.Value);
        }
    }

    /// <summary>
    /// Renders render1 and then render2 into one builder, passing the number returned by the first
    /// as the start of the second.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SequencedRendererCopy {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render1;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render2;

        public SequencedRendererCopy(Fun.Blazor.NodeRenderFragment render1, Fun.Blazor.NodeRenderFragment render2) {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // render1 runs first because its result is the start index argument for render2.
            return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Holds a first fragment and turns each second fragment into a SequencedRendererCopy that
    /// renders both in order.
    /// </summary>
    [System.Serializable]
    internal sealed class SequencedRendererFactoryCopy : Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment render1;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SequencedRendererFactoryCopy(Fun.Blazor.NodeRenderFragment render1) {
            this.render1 = render1;
        }

        /// <summary>
        /// A new combined fragment is created on every call; nothing is cached between calls.
        /// </summary>
        public override Fun.Blazor.NodeRenderFragment Invoke(Fun.Blazor.NodeRenderFragment render2) {
            return new Fun.Blazor.NodeRenderFragment(new BindingFragments.SequencedRendererCopy(this.render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Maps a stored adaptive second fragment into an adaptive pair of fragments whose first part
    /// is the one passed to Invoke.
    /// </summary>
    [System.Serializable]
    internal sealed class AdaptiveSequenceMapperCopy : Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Value;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AdaptiveSequenceMapperCopy(FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> value) {
            this.Value = value;
        }

        public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Fun.Blazor.NodeRenderFragment render1) {
            // The combined fragment is rebuilt through SequencedRendererFactoryCopy each time
            // Value changes, keeping render1 fixed.
            return FSharp.Data.Adaptive.AValModule.map<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>((Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>)new BindingFragments.SequencedRendererFactoryCopy(render1), this.Value);
        }
    }
}
