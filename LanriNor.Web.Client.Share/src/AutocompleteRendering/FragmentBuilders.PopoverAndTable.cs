/*
 * Builds chains of attribute writers for Blazor render trees. Each class calls the
 * AttrRenderFragment in render, which emits its own attributes and returns the next free sequence
 * number, then appends one named attribute at that number and returns the number after it. Nesting
 * one fragment inside another gives a single callable that writes a run of attributes such as
 * Open, Elevation, Dense or FixedHeader in a fixed order with consecutive sequence numbers.
 * Classes without a Value field write true; those with one write the value given to the
 * constructor. Only the builder and the running index pass through the chain.
 */
using Microsoft.AspNetCore.Components;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        internal sealed partial class OpenAttributeFragment
        {
            /// <summary>
            /// Emits the chain in render, then Open set to true. For example, if render starts at
            /// index 3, writes two attributes and returns 5, Open is written with sequence 5 and
            /// this method returns 6, where the next link starts. The comp and index arguments are
            /// only passed on to render; this method never reads them.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment has to run first. Its attributes take the lower sequence
                // numbers, and the number it returns is the first free one. Writing at index
                // instead would reuse a number the inner fragment has already taken.
                int attrIndex = render.Invoke(comp, builder, index);
                // The attribute attaches to whichever element or component frame is open in
                // builder. The whole chain therefore has to run right after that frame is opened
                // and before any child content is added.
                builder.AddAttribute(attrIndex, "Open", true);
                // Exactly one sequence number is used here, so the caller gets attrIndex + 1 as
                // its next starting point.
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Works like OpenAttributeFragment but holds the flag as data, so a chain can write Open
        /// as false as well as true.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class OpenValueAttributeFragment
        {
            public AttrRenderFragment render;

            /// <summary>
            /// Read on every Invoke rather than copied into the frame ahead of time. The field is
            /// public and mutable, so changing it after construction changes what later renders
            /// write.
            /// </summary>
            public bool Value;

            public OpenValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // Uses the bool overload of AddAttribute. Under Blazor's rules, if the open frame
                // is a plain element rather than a component, a false value is left out of the
                // output instead of being written.
                builder.AddAttribute(attrIndex, "Open", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes MaxHeight from a nullable int, so a chain can pass either a number or no value at
        /// all.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class MaxHeightAttributeFragment
        {
            public AttrRenderFragment render;

            /// <summary>
            /// No value is substituted when this is empty. The empty int? goes to the builder as
            /// null, and this class does not skip the attribute.
            /// </summary>
            public int? Value;

            public MaxHeightAttributeFragment(AttrRenderFragment render, int? value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // The cast picks the object overload of AddAttribute and boxes the int?. A Value
                // of 300 is stored as the boxed int 300; an empty Value becomes a null attribute
                // value.
                builder.AddAttribute(attrIndex, "MaxHeight", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Paper as true. PaperValueAttributeFragment is the variant that takes an
        /// explicit true or false.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class PaperAttributeFragment
        {
            public AttrRenderFragment render;

            public PaperAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The attribute order follows the nesting: whatever render holds is written before
                // Paper, at lower sequence numbers.
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Paper", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Paper from the caller's bool, so false can be written explicitly instead of being
        /// left out of the chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class PaperValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public PaperValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // The same Value is written on every render, because this object keeps it for as
                // long as the chain is reused.
                builder.AddAttribute(attrIndex, "Paper", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Elevation as a boxed int. No range check is made here, so zero, negative or large
        /// numbers reach the receiver unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ElevationValueAttributeFragment
        {
            public AttrRenderFragment render;

            public int Value;

            public ElevationValueAttributeFragment(AttrRenderFragment render, int value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // RenderTreeBuilder has no int-specific AddAttribute, so the cast only makes the
                // object overload explicit. The int is boxed before it is stored in the frame.
                builder.AddAttribute(attrIndex, "Elevation", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Square as true after the inner chain. SquareValueAttributeFragment is the
        /// variant for a chosen value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class SquareAttributeFragment
        {
            public AttrRenderFragment render;

            public SquareAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Square", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Square from the stored bool. If it is false and the open frame is a plain
        /// element, Blazor omits the attribute.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class SquareValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public SquareValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Square", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Fixed as true. Use FixedValueAttributeFragment when the flag must be able
        /// to be false.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class FixedAttributeFragment
        {
            public AttrRenderFragment render;

            public FixedAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Taking the index from render keeps numbering continuous. If render returns 2,
                // Fixed goes at 2 and 3 is returned.
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Fixed", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Fixed from the stored bool through the bool overload of AddAttribute.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class FixedValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public FixedValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Fixed", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Duration as a boxed double. The number is passed on as given; 0, negative values
        /// or NaN are not filtered here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class DurationAttributeFragment
        {
            public AttrRenderFragment render;

            public double Value;

            public DurationAttributeFragment(AttrRenderFragment render, double value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // The cast routes the double to the object overload, the only AddAttribute
                // overload that accepts it.
                builder.AddAttribute(attrIndex, "Duration", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Delay as a boxed double. It has the same shape as DurationAttributeFragment, but
        /// it is a separate link and uses its own sequence number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class DelayAttributeFragment
        {
            public AttrRenderFragment render;

            public double Value;

            public DelayAttributeFragment(AttrRenderFragment render, double value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // The value goes out unchanged. A Delay of 0.5 is stored as the boxed double 0.5.
                builder.AddAttribute(attrIndex, "Delay", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes AnchorOrigin from a MudBlazor Origin value through the object overload of
        /// AddAttribute.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class AnchorOriginAttributeFragment
        {
            public AttrRenderFragment render;

            public Origin Value;

            public AnchorOriginAttributeFragment(AttrRenderFragment render, Origin value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // The Origin value is handed to the builder as an object. The frame holds whatever
                // Value contained when Invoke ran.
                builder.AddAttribute(attrIndex, "AnchorOrigin", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes TransformOrigin from a MudBlazor Origin. It is independent of
        /// AnchorOriginAttributeFragment, and the two can nest in either order, each taking one
        /// sequence number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class TransformOriginAttributeFragment
        {
            public AttrRenderFragment render;

            public Origin Value;

            public TransformOriginAttributeFragment(AttrRenderFragment render, Origin value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "TransformOrigin", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes OverflowBehavior from a MudBlazor OverflowBehavior value through the object
        /// overload.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class OverflowBehaviorAttributeFragment
        {
            public AttrRenderFragment render;

            public OverflowBehavior Value;

            public OverflowBehaviorAttributeFragment(AttrRenderFragment render, OverflowBehavior value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // Like the other typed links, this consumes exactly one sequence number, whatever
                // Value holds.
                builder.AddAttribute(attrIndex, "OverflowBehavior", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes RelativeWidth as true after the inner chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class RelativeWidthAttributeFragment
        {
            public AttrRenderFragment render;

            public RelativeWidthAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "RelativeWidth", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes RelativeWidth from the stored bool, so the chain can also set it to false.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class RelativeWidthValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public RelativeWidthValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "RelativeWidth", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes IsEditRowSwitchingBlocked as true after the inner chain's attributes.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class IsEditRowSwitchingBlockedAttributeFragment
        {
            public AttrRenderFragment render;

            public IsEditRowSwitchingBlockedAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // The name string must match the receiving component's parameter exactly. Blazor
                // matches parameter names case-insensitively, and this class does not check the
                // name.
                builder.AddAttribute(attrIndex, "IsEditRowSwitchingBlocked", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes IsEditRowSwitchingBlocked from the stored bool through the bool overload.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class IsEditRowSwitchingBlockedValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public IsEditRowSwitchingBlockedValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "IsEditRowSwitchingBlocked", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Produces the same output as ElevationValueAttributeFragment: a boxed int written as
        /// Elevation after the inner chain, using one sequence number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class ElevationValueAttributeFragmentCopy
        {
            public AttrRenderFragment render;

            public int Value;

            public ElevationValueAttributeFragmentCopy(AttrRenderFragment render, int value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // The value is written as given, so an Elevation of 4 appears as the boxed int 4
                // at the number render returned.
                builder.AddAttribute(attrIndex, "Elevation", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Produces the same output as SquareAttributeFragment: Square set to true at the next free
        /// sequence number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class SquareFlagAttributeFragment
        {
            public AttrRenderFragment render;

            public SquareFlagAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Square", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Produces the same output as SquareValueAttributeFragment: Square written from the stored
        /// bool after the inner chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class SquareValueAttributeFragmentCopy
        {
            public AttrRenderFragment render;

            public bool Value;

            public SquareValueAttributeFragmentCopy(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Square", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Outlined as true. OutlinedValueAttributeFragment is the variant for a
        /// chosen value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class OutlinedAttributeFragment
        {
            public AttrRenderFragment render;

            public OutlinedAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Outlined", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Outlined from the stored bool. A false value is written as false on a component
        /// frame.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class OutlinedValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public OutlinedValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Outlined", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Bordered as true after the inner chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class BorderedAttributeFragment
        {
            public AttrRenderFragment render;

            public BorderedAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Bordered", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Bordered from the stored bool through the bool overload of AddAttribute.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class BorderedValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public BorderedValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Bordered", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Dense as true. If it wraps a HoverAttributeFragment whose chain returns 3,
        /// Hover goes at 3, Dense at 4, and 5 is returned.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class DenseAttributeFragment
        {
            public AttrRenderFragment render;

            public DenseAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Dense", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Dense from the stored bool, so a chain can switch it off explicitly.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class DenseValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public DenseValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Dense", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Hover as true after whatever render emits.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class HoverAttributeFragment
        {
            public AttrRenderFragment render;

            public HoverAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Hover", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Hover from the stored bool through the bool overload.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class HoverValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public HoverValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Hover", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes Striped as true after the inner chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class StripedAttributeFragment
        {
            public AttrRenderFragment render;

            public StripedAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Striped", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Striped from the stored bool. The value is read when Invoke runs, not when the
        /// object is built.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class StripedValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public StripedValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Striped", Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes Breakpoint from a MudBlazor Breakpoint value through the object overload of
        /// AddAttribute.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class BreakpointAttributeFragment
        {
            public AttrRenderFragment render;

            public Breakpoint Value;

            public BreakpointAttributeFragment(AttrRenderFragment render, Breakpoint value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // One sequence number is used, and the Breakpoint value is stored as an object in
                // the attribute frame.
                builder.AddAttribute(attrIndex, "Breakpoint", (object)Value);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Always writes FixedHeader as true after the inner chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class FixedHeaderAttributeFragment
        {
            public AttrRenderFragment render;

            public FixedHeaderAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "FixedHeader", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Writes FixedHeader from the stored bool, so either true or false can be passed through
        /// the chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class FixedHeaderValueAttributeFragment
        {
            public AttrRenderFragment render;

            public bool Value;

            public FixedHeaderValueAttributeFragment(AttrRenderFragment render, bool value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                // This is the last link type here, and it keeps the same contract as every other
                // one: render first, then one attribute, then the next free index.
                builder.AddAttribute(attrIndex, "FixedHeader", Value);
                return attrIndex + 1;
            }
        }
    }
}
