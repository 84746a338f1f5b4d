/*
 * Turns F# event-handler functions and flags into Blazor component attributes, so that a
 * Fun.Blazor attribute chain can set a component's text, blur, input-change and key handlers. Each
 * builder holds the fragment for the attributes before it in render, plus one handler or value.
 * Its Invoke runs render first, writes one attribute at the sequence number render returns, and
 * hands back that number plus one, so builders nest into a single chain. Each handler class wraps
 * an FSharpFunc and exposes an Invoke shaped like Action<T> or Func<T, Task>, which
 * EventCallback.Factory.Create accepts. Synchronous handlers drop the F# unit result, while
 * asynchronous ones pass their Task<Unit> back as a plain Task for Blazor to await.
 */
using Fun.Blazor;
using Heron.MudCalendar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Threading.Tasks;
namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        internal sealed partial class ShrinkLabelBuilder
        {
            /// <summary>
            /// Extends the chain with a ShrinkLabel attribute, taking its value from this builder's
            /// ShrinkLabel member as it stands when the render pass runs.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Earlier fragments must write first so that their attributes take the lower
                // sequence numbers. next is the first slot they left free, not necessarily index.
                int next = render(comp, builder, index);
                builder.AddAttribute(next, "ShrinkLabel", ShrinkLabel);
                // Worked example: with index 3, render writes at 3 and 4 and returns 5.
                // ShrinkLabel then goes at 5, and 6 is returned for the fragment that follows.
                return next + 1;
            }
        }

        /// <summary>
        /// Bridges an F# string -&gt; unit function to the Action&lt;string&gt; delegate shape that
        /// EventCallback.Factory.Create takes, by giving it an instance Invoke with a matching
        /// signature that can be bound as a method group.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class StringHandlerWrapper
        {
            /// <summary>
            /// Public and mutable. It is set once by the constructor and read each time the event
            /// fires.
            /// </summary>
            public FSharpFunc<string, Unit> Handler;

            public StringHandlerWrapper(FSharpFunc<string, Unit> handler)
            {
                this.Handler = handler;
            }

            internal void Invoke(string delegateArg0)
            {
                // The F# unit result is discarded, so from Blazor's side the callback is finished
                // as soon as this call returns.
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds a TextChanged attribute whose callback runs a synchronous string handler, after
        /// everything the wrapped render fragment writes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextChangedBuilder
        {
            /// <summary>
            /// Fragment for all attributes earlier in the chain. Invoke runs it before this builder
            /// writes its own attribute.
            /// </summary>
            public Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Wrapped in a new StringHandlerWrapper on every call to Invoke, never cached between
            /// renders.
            /// </summary>
            public FSharpFunc<string, Unit> Handler;

            public TextChangedBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<string, Unit> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            /// <summary>
            /// Has the AttrRenderFragment signature: the component being rendered, its render tree
            /// builder, and the first free sequence number. It returns the next free number.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // comp is passed as the EventCallback receiver, so once the handler runs, Blazor
                // routes the event through that component's IHandleEvent support, which for
                // ComponentBase means a re-render. A new wrapper, delegate and callback are
                // created on every render pass.
                builder.AddAttribute(next, "TextChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Action<string>(new StringHandlerWrapper(Handler).Invoke)));
                // Returning next + 1 reserves exactly one slot, because this builder writes
                // exactly one attribute. A builder that wrote two would have to advance by two.
                return next + 1;
            }
        }

        /// <summary>
        /// Async counterpart of StringHandlerWrapper. Its Invoke matches Func&lt;string, Task&gt;,
        /// so an EventCallback built from it awaits the handler's work.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AsyncStringHandler
        {
            public FSharpFunc<string, Task<Unit>> Handler;

            public AsyncStringHandler(FSharpFunc<string, Task<Unit>> handler)
            {
                this.Handler = handler;
            }

            internal Task Invoke(string x)
            {
                // Task<Unit> derives from Task, so the F# result is returned as it is, without a
                // wrapping task. Blazor awaits it and so observes any fault it ends with.
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Same chaining as TextChangedBuilder, but the TextChanged callback is built from a
        /// Func&lt;string, Task&gt;. This lets the handler finish asynchronously before the
        /// receiver completes its event handling.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextChangedAsyncBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<string, Task<Unit>> Handler;

            public TextChangedAsyncBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<string, Task<Unit>> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // Building the callback through the Func overload of EventCallback.Factory.Create
                // is what makes Blazor await the returned task. Only the delegate type differs
                // from the synchronous builder, and the slot arithmetic is the same.
                builder.AddAttribute(next, "TextChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Func<string, global::System.Threading.Tasks.Task>(new AsyncStringHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# FocusEventArgs -&gt; unit function to Action&lt;FocusEventArgs&gt; so that
        /// it can back an OnBlur callback.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FocusHandler
        {
            public FSharpFunc<FocusEventArgs, Unit> Handler;

            public FocusHandler(FSharpFunc<FocusEventArgs, Unit> handler)
            {
                this.Handler = handler;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Web.FocusEventArgs delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds an OnBlur attribute whose callback passes the event's FocusEventArgs to a
        /// synchronous F# handler.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OnBlurBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<FocusEventArgs, Unit> Handler;

            public OnBlurBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<FocusEventArgs, Unit> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // The attribute name is a plain string that Blazor matches to a parameter of the
                // component being built. A name the component does not declare fails when its
                // parameters are set, unless the component captures unmatched values.
                builder.AddAttribute(next, "OnBlur", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.FocusEventArgs>(new FocusHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous focus adapter. The Task&lt;Unit&gt; from the F# function is handed back
        /// unchanged, typed as Task.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FocusAsyncHandler
        {
            public FSharpFunc<FocusEventArgs, Task<Unit>> Handler;

            public FocusAsyncHandler(FSharpFunc<FocusEventArgs, Task<Unit>> handler)
            {
                this.Handler = handler;
            }

            internal Task Invoke(global::Microsoft.AspNetCore.Components.Web.FocusEventArgs x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// OnBlur variant for handlers that return Task&lt;Unit&gt;, which are wrapped through
        /// FocusAsyncHandler so that Blazor awaits them.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OnBlurAsyncBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<FocusEventArgs, Task<Unit>> Handler;

            public OnBlurAsyncBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<FocusEventArgs, Task<Unit>> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // Uses the same slot arithmetic as OnBlurBuilder, so swapping the synchronous
                // builder for this one leaves every later sequence number unchanged.
                builder.AddAttribute(next, "OnBlur", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Func<global::Microsoft.AspNetCore.Components.Web.FocusEventArgs, global::System.Threading.Tasks.Task>(new FocusAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# ChangeEventArgs -&gt; unit function to Action&lt;ChangeEventArgs&gt;.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChangeHandler
        {
            public FSharpFunc<ChangeEventArgs, Unit> Handler;

            public ChangeHandler(FSharpFunc<ChangeEventArgs, Unit> handler)
            {
                this.Handler = handler;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.ChangeEventArgs delegateArg0)
            {
                // ChangeEventArgs.Value is typed object, so the F# handler has to test or cast the
                // value itself. This adapter passes it through untouched.
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds an OnInternalInputChanged attribute whose callback passes ChangeEventArgs to a
        /// synchronous F# handler.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChangeBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<ChangeEventArgs, Unit> Handler;

            public ChangeBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<ChangeEventArgs, Unit> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // The EventCallback is typed on ChangeEventArgs, so it only binds to a component
                // parameter declared as EventCallback<ChangeEventArgs> under this exact name.
                builder.AddAttribute(next, "OnInternalInputChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(new ChangeHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous ChangeEventArgs adapter, shaped as Func&lt;ChangeEventArgs, Task&gt;.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChangeAsyncHandler
        {
            public FSharpFunc<ChangeEventArgs, Task<Unit>> Handler;

            public ChangeAsyncHandler(FSharpFunc<ChangeEventArgs, Task<Unit>> handler)
            {
                this.Handler = handler;
            }

            internal Task Invoke(global::Microsoft.AspNetCore.Components.ChangeEventArgs x)
            {
                // The returned task is what Blazor waits on before the receiver component finishes
                // handling the change.
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// OnInternalInputChanged variant for handlers that return Task&lt;Unit&gt;, which are
        /// wrapped through ChangeAsyncHandler.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChangeAsyncBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<ChangeEventArgs, Task<Unit>> Handler;

            public ChangeAsyncBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<ChangeEventArgs, Task<Unit>> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // Writes the same attribute name as ChangeBuilder, at the same relative slot. A
                // chain should normally contain only one of the two.
                builder.AddAttribute(next, "OnInternalInputChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Func<global::Microsoft.AspNetCore.Components.ChangeEventArgs, global::System.Threading.Tasks.Task>(new ChangeAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# KeyboardEventArgs -&gt; unit function to Action&lt;KeyboardEventArgs&gt;
        /// for the OnKeyDown callback.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyDownHandler
        {
            public FSharpFunc<KeyboardEventArgs, Unit> Handler;

            public KeyDownHandler(FSharpFunc<KeyboardEventArgs, Unit> handler)
            {
                this.Handler = handler;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds an OnKeyDown attribute whose callback passes the KeyboardEventArgs, with its key,
        /// code and modifier flags, to a synchronous F# handler.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyDownBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<KeyboardEventArgs, Unit> Handler;

            public KeyDownBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<KeyboardEventArgs, Unit> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // comp is again the receiver, so each key-down that reaches this callback can
                // trigger a re-render of that component after the handler returns.
                builder.AddAttribute(next, "OnKeyDown", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(new KeyDownHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous key-down adapter. The Task&lt;Unit&gt; result is returned as a Task.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyDownAsyncHandler
        {
            public FSharpFunc<KeyboardEventArgs, Task<Unit>> Handler;

            public KeyDownAsyncHandler(FSharpFunc<KeyboardEventArgs, Task<Unit>> handler)
            {
                this.Handler = handler;
            }

            internal Task Invoke(global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// OnKeyDown variant for handlers that return Task&lt;Unit&gt;. Blazor awaits each
        /// handler's task as part of handling that key-down event.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyDownAsyncBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<KeyboardEventArgs, Task<Unit>> Handler;

            public KeyDownAsyncBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<KeyboardEventArgs, Task<Unit>> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // Same single-slot step as KeyDownBuilder. Only the delegate passed to
                // EventCallback.Factory.Create differs.
                builder.AddAttribute(next, "OnKeyDown", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Func<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs, global::System.Threading.Tasks.Task>(new KeyDownAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adds KeyDownPreventDefault with the fixed value true. It carries no handler, and like
        /// the other builders it adds exactly one attribute after the wrapped fragment.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyDownPreventDefaultBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public KeyDownPreventDefaultBuilder(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // The literal true is boxed into the attribute value each time. The flag builder
                // below reads the value from a field instead.
                builder.AddAttribute(next, "KeyDownPreventDefault", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Like KeyDownPreventDefaultBuilder, but the value written comes from the caller rather
        /// than always being true.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyDownPreventDefaultFlagBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Copied in by the constructor and written unchanged on each render, so passing false
            /// sets the attribute explicitly instead of leaving it unset.
            /// </summary>
            public bool PreventDefault;

            public KeyDownPreventDefaultFlagBuilder(Fun.Blazor.AttrRenderFragment render, bool preventDefault)
            {
                this.render = render;
                this.PreventDefault = preventDefault;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // The bool is boxed into the attribute value. Changing it takes a new builder,
                // because Invoke reads only the field fixed at construction.
                builder.AddAttribute(next, "KeyDownPreventDefault", PreventDefault);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# KeyboardEventArgs -&gt; unit function to Action&lt;KeyboardEventArgs&gt;
        /// for the OnKeyPress callback.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyPressHandler
        {
            public FSharpFunc<KeyboardEventArgs, Unit> Handler;

            public KeyPressHandler(FSharpFunc<KeyboardEventArgs, Unit> handler)
            {
                this.Handler = handler;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds an OnKeyPress attribute whose callback runs a synchronous key-press handler. It is
        /// chained the same way as the key-down builders.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyPressBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<KeyboardEventArgs, Unit> Handler;

            public KeyPressBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<KeyboardEventArgs, Unit> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // A new KeyPressHandler, delegate and EventCallback are created on each render
                // pass, as in the other builders.
                builder.AddAttribute(next, "OnKeyPress", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(new KeyPressHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous key-press adapter. The handler's Task&lt;Unit&gt; is returned as a Task for
        /// Blazor to await.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyPressAsyncHandler
        {
            public FSharpFunc<KeyboardEventArgs, Task<Unit>> Handler;

            public KeyPressAsyncHandler(FSharpFunc<KeyboardEventArgs, Task<Unit>> handler)
            {
                this.Handler = handler;
            }

            internal Task Invoke(global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// OnKeyPress variant for handlers that return Task&lt;Unit&gt;, which are wrapped through
        /// KeyPressAsyncHandler.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyPressAsyncBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<KeyboardEventArgs, Task<Unit>> Handler;

            public KeyPressAsyncBuilder(Fun.Blazor.AttrRenderFragment render, FSharpFunc<KeyboardEventArgs, Task<Unit>> handler)
            {
                this.render = render;
                this.Handler = handler;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // Uses the Func overload of EventCallback.Factory.Create so that the key-press
                // handler's task is awaited. Otherwise it matches KeyPressBuilder slot for slot.
                builder.AddAttribute(next, "OnKeyPress", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new global::System.Func<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs, global::System.Threading.Tasks.Task>(new KeyPressAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adds KeyPressPreventDefault with the fixed value true, taking no handler.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyPressPreventDefaultBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            public KeyPressPreventDefaultBuilder(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // One attribute written, one slot consumed. Example: if render returns 9, the flag
                // lands at 9 and 10 is returned.
                builder.AddAttribute(next, "KeyPressPreventDefault", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Key-press counterpart of KeyDownPreventDefaultFlagBuilder. It writes
        /// KeyPressPreventDefault with a value chosen by the caller.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyPressPreventDefaultFlagBuilder
        {
            public Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Fixed by the constructor and written as the attribute value on every render.
            /// </summary>
            public bool PreventDefault;

            public KeyPressPreventDefaultFlagBuilder(Fun.Blazor.AttrRenderFragment render, bool preventDefault)
            {
                this.render = render;
                this.PreventDefault = preventDefault;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // Passing false writes the attribute with false instead of omitting it.
                builder.AddAttribute(next, "KeyPressPreventDefault", PreventDefault);
                return next + 1;
            }
        }

        /// <summary>
        /// Holds an F# KeyboardEventArgs -&gt; unit function and exposes it through an Invoke with
        /// the Action&lt;KeyboardEventArgs&gt; shape, the same as KeyPressHandler.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyPressRelay
        {
            public FSharpFunc<KeyboardEventArgs, Unit> Handler;

            public KeyPressRelay(FSharpFunc<KeyboardEventArgs, Unit> handler)
            {
                this.Handler = handler;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs delegateArg0)
            {
                // The unit result is dropped, so a callback built from this Invoke completes when
                // the handler returns.
                Handler.Invoke(delegateArg0);
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class KeyPressState
        {
            /// <summary>
            /// Fragment for the attributes earlier in the chain, held alongside Handler as in
            /// KeyPressBuilder.
            /// </summary>
            public Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// F# key-press function kept next to render, with the same shape that KeyPressRelay
            /// accepts.
            /// </summary>
            public FSharpFunc<KeyboardEventArgs, Unit> Handler;
        }
    }
}
