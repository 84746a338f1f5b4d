/*
 * Builds component parameters for a Fun.Blazor render tree by chaining small objects, each holding
 * the preceding AttrRenderFragment and one captured value. Every attribute object's Invoke first
 * runs its held fragment against the same component and RenderTreeBuilder. It takes the sequence
 * number that fragment returns, writes one named attribute at that number and returns the number
 * plus one. A chain of these objects therefore gets consecutive sequence numbers in the order it
 * was built, innermost first. Click objects turn an F# function into an EventCallback bound to the
 * rendering component, and the activator objects wrap a node fragment into a RenderFragment passed
 * as a parameter.
 */
namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        /// <summary>
        /// Joins two attribute fragments into one. The combined Invoke runs the first fragment,
        /// then passes the sequence number it returns to the second, so both write into the same
        /// builder without reusing a sequence number.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChainedRenderFragment
        {
            /// <summary>
            /// Fragment run first; its return value becomes the starting index for render2.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Fragment run second. The attribute only hides it from debugger variable views; it is
            /// used normally at render time.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render2;

            /// <summary>
            /// Neither fragment is checked for null here, so a null fragment fails only when Invoke
            /// runs.
            /// </summary>
            public ChainedRenderFragment(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// Returns whatever render2 returns, which is the next free sequence number after both
            /// fragments. Example: index 0, render writes at 0 and 1 and returns 2; render2 starts
            /// at 2, writes one attribute and returns 3, and 3 is returned here.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The inner call has to run first: its frames must precede render2's, and render2
                // needs its result as the index to start from.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Adapts an F# function from MouseEventArgs to Unit into a void method, so that its Invoke
        /// can be bound as an Action&lt;MouseEventArgs&gt; when building an EventCallback.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MouseHandlerAdapter
        {
            /// <summary>
            /// Wrapped click handler. Its Unit result carries no data and is dropped.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::Microsoft.FSharp.Core.Unit> fn;

            /// <summary>
            /// Holds the function as passed; a null function only fails when a click is dispatched.
            /// </summary>
            public MouseHandlerAdapter(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::Microsoft.FSharp.Core.Unit> fn)
            {
                this.fn = fn;
            }

            /// <summary>
            /// Runs the handler synchronously on each event. Anything it throws goes straight back
            /// to the event dispatch that called this method.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
            {
                fn.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Appends a synchronous "OnClick" parameter after whatever the preceding fragment wrote,
        /// wiring a click to the captured F# function.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ClickHandlerAttribute
        {
            /// <summary>
            /// Preceding attribute chain, run before OnClick so that its sequence numbers come
            /// first.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Handler that receives the MouseEventArgs of each click.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::Microsoft.FSharp.Core.Unit> fn;

            /// <summary>
            /// Both values are captured at construction, so the same handler is wired every time
            /// this object renders.
            /// </summary>
            public ClickHandlerAttribute(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::Microsoft.FSharp.Core.Unit> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            /// <summary>
            /// Example: index 3, and render writes two attributes and returns 5. OnClick is then
            /// written at sequence 5 and 6 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                // comp is the EventCallback receiver, so Blazor dispatches the click through that
                // component; for a ComponentBase this re-renders it after the handler returns. A
                // new adapter and delegate are created on every render.
                builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(arg, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new FragmentBuilders.MouseHandlerAdapter(fn).Invoke));

                // OnClick used exactly one sequence slot, so the next attribute in the chain
                // starts one higher.
                return arg + 1;
            }
        }

        /// <summary>
        /// Async counterpart of MouseHandlerAdapter. It exposes a Task-returning method so that the
        /// EventCallback can await the handler instead of firing and forgetting it.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AsyncMouseHandlerAdapter
        {
            /// <summary>
            /// Handler whose task completes with Unit; that Unit value is never read.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn;

            public AsyncMouseHandlerAdapter(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn)
            {
                this.fn = fn;
            }

            /// <summary>
            /// Task&lt;Unit&gt; derives from Task, so the handler's task is returned unchanged for
            /// Blazor to await. The handler starts running inside this call and is not deferred.
            /// </summary>
            internal global::System.Threading.Tasks.Task Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs x)
            {
                return fn.Invoke(x);
            }
        }

        /// <summary>
        /// Same shape as ClickHandlerAttribute, but the OnClick callback waits for the F# task to
        /// finish before Blazor treats the event as handled.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AsyncClickHandlerAttribute
        {
            /// <summary>
            /// Preceding attribute chain, run before OnClick is written.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Asynchronous click handler, invoked once per click with that click's MouseEventArgs.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn;

            public AsyncClickHandlerAttribute(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            /// <summary>
            /// Sequence numbering matches the synchronous version: the handler is written at the
            /// number render returns, and that number plus one is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                // Because the adapter's Invoke returns Task, Create binds the Func<MouseEventArgs,
                // Task> form. comp is again the receiver, so a ComponentBase re-renders once the
                // task completes.
                builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(arg, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new FragmentBuilders.AsyncMouseHandlerAdapter(fn).Invoke));

                // One slot consumed, as in every attribute object in this chain.
                return arg + 1;
            }
        }

        /// <summary>
        /// Writes DisableGutters with a fixed true; DisableGuttersAttribute below takes the value
        /// from the caller instead.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableGuttersTrueAttribute
        {
            /// <summary>
            /// Preceding attribute chain; it runs first and decides where this attribute lands.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            public DisableGuttersTrueAttribute(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Example: render returns 4, so DisableGutters=true is written at 4 and 5 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                // This is the bool overload of AddAttribute. A component receives the value as a
                // parameter, while on a plain element a false value would leave the attribute out.
                builder.AddAttribute(arg, "DisableGutters", true);

                return arg + 1;
            }
        }

        /// <summary>
        /// Same as DisableGuttersTrueAttribute, but with a caller-chosen bool, so false can be
        /// passed explicitly.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableGuttersAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Captured once, so every render writes the same value until a new object is built.
            /// </summary>
            public bool value;

            public DisableGuttersAttribute(global::Fun.Blazor.AttrRenderFragment render, bool value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// The explicit false case matters on a component frame, where a false parameter is
            /// still passed and overrides the component's default.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "DisableGutters", value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes Inset with a fixed true after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class InsetTrueAttribute
        {
            /// <summary>
            /// Preceding attribute chain; it runs first.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            public InsetTrueAttribute(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Uses one sequence slot: the attribute is written at render's result, and that result
            /// plus one is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Inset", true);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes Inset with a caller-chosen bool, so it can also send false.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class InsetAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Value written as the Inset parameter on each render.
            /// </summary>
            public bool value;

            public InsetAttribute(global::Fun.Blazor.AttrRenderFragment render, bool value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Example: index 0, and render writes nothing and returns 0. Inset is written at 0 and
            /// 1 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Inset", value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes a string Label parameter after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LabelAttribute
        {
            /// <summary>
            /// Preceding attribute chain; it runs first.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Label text. It is not checked, so null or empty text goes through unchanged.
            /// </summary>
            public string value;

            public LabelAttribute(global::Fun.Blazor.AttrRenderFragment render, string value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// The returned index is one past the Label slot, ready for the next attribute in the
            /// chain.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                // The object cast selects the object overload of AddAttribute, so the string is
                // handed to a component as is, including null.
                builder.AddAttribute(arg, "Label", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the string ListClass parameter, the same way LabelAttribute writes Label.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ListClassAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Class text, passed on unchanged; it is not split, trimmed or validated.
            /// </summary>
            public string value;

            public ListClassAttribute(global::Fun.Blazor.AttrRenderFragment render, string value)
            {
                this.render = render;
                this.value = value;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                // Written at the sequence number returned by the preceding chain; through the
                // object overload a component receives the string as given.
                builder.AddAttribute(arg, "ListClass", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the string PopoverClass parameter after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PopoverClassAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Class text, passed on unchanged.
            /// </summary>
            public string value;

            public PopoverClassAttribute(global::Fun.Blazor.AttrRenderFragment render, string value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Example: render returns 9, so PopoverClass is written at 9 and 10 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "PopoverClass", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the string Icon parameter after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class IconAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Icon value, passed through as a string with no parsing here.
            /// </summary>
            public string value;

            public IconAttribute(global::Fun.Blazor.AttrRenderFragment render, string value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Consumes a single slot, like the other string attribute objects.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Icon", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes IconColor using a MudBlazor.Color value.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class IconColorAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Enum value. The object cast below boxes it, and the receiving component unboxes it
            /// by its parameter type.
            /// </summary>
            public global::MudBlazor.Color value;

            public IconColorAttribute2(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Color value)
            {
                this.render = render;
                this.value = value;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                // Boxing happens on every render. An integer cast to Color that no named member
                // covers still passes through here.
                builder.AddAttribute(arg, "IconColor", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the string StartIcon parameter after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class StartIconAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Icon value for the start position, passed through unchanged.
            /// </summary>
            public string value;

            public StartIconAttribute2(global::Fun.Blazor.AttrRenderFragment render, string value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Same numbering rule: written at render's result, and that number plus one is
            /// returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "StartIcon", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the string EndIcon parameter after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class EndIconAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Icon value for the end position, passed through unchanged.
            /// </summary>
            public string value;

            public EndIconAttribute2(global::Fun.Blazor.AttrRenderFragment render, string value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Example: render returns 2, so EndIcon is written at 2 and 3 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "EndIcon", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the Color parameter using a MudBlazor.Color enum value.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ColorAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Boxed when written; the component reads it back as Color.
            /// </summary>
            public global::MudBlazor.Color value;

            public ColorAttribute2(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Color value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// One slot per object, so chaining this after IconColorAttribute2 writes Color at the
            /// next number.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Color", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the Size parameter using a MudBlazor.Size enum value.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SizeAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Size value, boxed by the object cast when it is written.
            /// </summary>
            public global::MudBlazor.Size value;

            public SizeAttribute2(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Size value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Uses one sequence slot after the preceding chain.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Size", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the Variant parameter using a MudBlazor.Variant enum value.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class VariantAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Variant value, boxed when it is written.
            /// </summary>
            public global::MudBlazor.Variant value;

            public VariantAttribute2(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Variant value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Example: index 1, and render writes Color and Size at 1 and 2 and returns 3. Variant
            /// is written at 3 and 4 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Variant", (object)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes Dense with a fixed true after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DenseTrueAttribute
        {
            /// <summary>
            /// Preceding attribute chain; it runs first.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            public DenseTrueAttribute(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// The same bool overload rule as the other True objects applies: the constant true
            /// always reaches a component.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Dense", true);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes Dense with a caller-chosen bool.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DenseAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Captured at construction; false is sent explicitly and not omitted.
            /// </summary>
            public bool value;

            public DenseAttribute(global::Fun.Blazor.AttrRenderFragment render, bool value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Written at the number render returns; that number plus one is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "Dense", value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes FullWidth with a fixed true after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FullWidthTrueAttribute2
        {
            /// <summary>
            /// Preceding attribute chain; it runs first.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            public FullWidthTrueAttribute2(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Example: render returns 6, so FullWidth=true is written at 6 and 7 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "FullWidth", true);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes FullWidth with a caller-chosen bool.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FullWidthAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Value written on each render, true or false.
            /// </summary>
            public bool value;

            public FullWidthAttribute2(global::Fun.Blazor.AttrRenderFragment render, bool value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Uses one sequence slot, like the True version.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "FullWidth", value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes the nullable int MaxHeight parameter after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MaxHeightAttribute2
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Optional height. Having no value is a legal state, not an error.
            /// </summary>
            public int? value;

            public MaxHeightAttribute2(global::Fun.Blazor.AttrRenderFragment render, int? value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// The sequence slot is used whether or not the value is present.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                // Boxing a nullable int yields either a boxed int or a null reference. For
                // example, 300 is passed as the int 300, while an empty value is passed as null.
                builder.AddAttribute(arg, "MaxHeight", (object?)value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes PositionAtCursor with a fixed true after the preceding attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PositionAtCursorTrueAttribute
        {
            /// <summary>
            /// Preceding attribute chain; it runs first.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            public PositionAtCursorTrueAttribute(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// One slot used: the attribute is written at render's result, and that number plus one
            /// is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "PositionAtCursor", true);

                return arg + 1;
            }
        }

        /// <summary>
        /// Writes PositionAtCursor with a caller-chosen bool.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PositionAtCursorAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Captured value, sent as is on every render.
            /// </summary>
            public bool value;

            public PositionAtCursorAttribute(global::Fun.Blazor.AttrRenderFragment render, bool value)
            {
                this.render = render;
                this.value = value;
            }

            /// <summary>
            /// Example: render returns 8, so PositionAtCursor is written at 8 and 9 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                builder.AddAttribute(arg, "PositionAtCursor", value);

                return arg + 1;
            }
        }

        /// <summary>
        /// Body of the RenderFragment built by ActivatorContentAttribute. It renders the held node
        /// fragment into whatever builder Blazor supplies when that content is displayed.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ActivatorFragment
        {
            /// <summary>
            /// Node fragment producing the content; its returned sequence number is not used.
            /// </summary>
            public global::Fun.Blazor.NodeRenderFragment fragment;

            /// <summary>
            /// Component captured when the attribute was written, hidden from debugger views.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ActivatorFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// tb is the builder for the content's own render, not the builder that wrote the
            /// attribute.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg gives the option's value, or null when it is None. Numbering restarts
                // at 0 because the content is rendered separately from the attribute chain, and
                // the result is discarded because a RenderFragment returns nothing.
                int num = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the ActivatorContent parameter as a RenderFragment that renders the held node
        /// fragment with the component doing the current render.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ActivatorContentAttribute
        {
            /// <summary>
            /// Preceding attribute chain; it runs first.
            /// </summary>
            public global::Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Node fragment that becomes the activator content.
            /// </summary>
            public global::Fun.Blazor.NodeRenderFragment fragment;

            public ActivatorContentAttribute(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            /// <summary>
            /// Example: render returns 4, so ActivatorContent is written at 4 and 5 is returned.
            /// The content itself is rendered later, whenever the receiving component invokes the
            /// fragment.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int arg = render.Invoke(comp, builder, index);

                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder obj = builder;
                int seq = arg;
                string name = "ActivatorContent";
                // The component is wrapped in Some so that ActivatorFragment's DefaultArg returns
                // it; Some of a null component still yields null there.
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> value = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                // A new delegate and a new ActivatorFragment are created on every render, each
                // capturing that render's component.
                obj.AddAttribute(seq, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.ActivatorFragment(fragment, value).Invoke));

                // The whole fragment counts as one attribute, so only one slot is consumed.
                return arg + 1;
            }
        }

        /// <summary>
        /// Holds only a sequence of node fragments; no behaviour is defined on it.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FragmentList4
        {
            /// <summary>
            /// The reference passed in is stored, not a copy, so later changes to a mutable source
            /// collection show through it.
            /// </summary>
            public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;

            public FragmentList4(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Same logic as ActivatorFragment: it runs the held node fragment from sequence 0 with the
        /// captured component, or null when none was captured. Both of its fields are hidden from
        /// debugger views.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ComponentFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Matches the RenderFragment shape, so Invoke can serve as that delegate's method.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg yields null for None. The returned sequence number is discarded
                // because nothing follows in this builder.
                int num = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Holds a single node fragment, hidden from debugger views; no method is defined on it.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FragmentHolder2
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment fragment;

            public FragmentHolder2(global::Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
        }
    }
}
