/*
 * Lets F# handlers receive mouse and keyboard events from the Blazor Monaco editor component
 * inside Fun.Blazor attribute chains. Each event has a pair of types. A small holder's Invoke
 * passes the event object to a stored F# function. An attribute type first runs the preceding
 * AttrRenderFragment, then adds one attribute named after the event's Original parameter, holding
 * an EventCallback built around a new holder. Handlers come in two shapes: Unit for synchronous
 * code, Task<Unit> for asynchronous code. The shape decides whether the holder is bound as an
 * Action or as a Func returning Task. Sequence numbers pass down the chain: each attribute type
 * lets the earlier fragment use what it needs, writes at the number that comes back and returns
 * one more.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using BlazorMonaco;
using BlazorMonaco.Editor;
using Microsoft.FSharp.Core;

namespace MonacoEvents
{
    internal static partial class Builders
    {
        /// <summary>
        /// Holds an asynchronous mouse-up handler so its Invoke can be bound to
        /// Func&lt;EditorMouseEvent, Task&gt;; MouseUpTaskAttribute.Invoke creates one instance on
        /// each call.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MouseUpTaskFunc
        {
            /// <summary>
            /// Set once by the constructor and read on every event; the holder keeps no other
            /// state.
            /// </summary>
            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public MouseUpTaskFunc(FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.Handler = fn;
            }

            /// <summary>
            /// Returns the handler's Task&lt;Unit&gt; as a plain Task without awaiting it. That is
            /// what lets this method fit Func&lt;EditorMouseEvent, Task&gt;, so the EventCallback
            /// awaits the handler's work.
            /// </summary>
            internal Task Invoke(EditorMouseEvent x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Appends the OnMouseUpOriginal attribute after whatever the wrapped fragment writes, so
        /// attributes can be chained in a fixed order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseUpTaskAttribute
        {
            /// <summary>
            /// The fragment that runs before this attribute. It may itself be a chain of earlier
            /// attributes, and its return value decides which sequence number this attribute gets.
            /// </summary>
            public Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// The asynchronous handler; it is not called here, only wrapped for the callback built
            /// in Invoke.
            /// </summary>
            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public MouseUpTaskAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            /// <summary>
            /// Returns the next free sequence number. Example: called with index 3, if render
            /// writes attributes at 3 and 4 and returns 5, this writes OnMouseUpOriginal at 5 and
            /// returns 6 for the next fragment.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                // The earlier fragment must run first: its return value is the only source here of
                // a sequence number that the builder has not yet used.
                int arg0 = render.Invoke(comp, builder, index);
                // Passing comp as the receiver makes Blazor dispatch the callback through that
                // component, so a component that handles events can re-render after the awaited
                // handler finishes.
                builder.AddAttribute<EditorMouseEvent>(arg0, "OnMouseUpOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditorMouseEvent>(comp, new Func<EditorMouseEvent, Task>(new MouseUpTaskFunc(Handler).Invoke)));
                // Adding one reserves exactly the slot written above; returning arg0 would hand
                // the same number to the next fragment.
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Synchronous counterpart of MouseUpTaskFunc. The handler returns Unit, so Invoke returns
        /// void and binds to an Action of EditorMouseEvent.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseUpActionFunc
        {
            public FSharpFunc<EditorMouseEvent, Unit> Handler;

            public MouseUpActionFunc(FSharpFunc<EditorMouseEvent, Unit> fn)
            {
                this.Handler = fn;
            }

            /// <summary>
            /// The Unit result is discarded, and the event object is passed through unchanged.
            /// </summary>
            internal void Invoke(EditorMouseEvent delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds the OnMouseDownOriginal callback for a synchronous handler, with the same
        /// sequence-number rule as the other attribute types in this class.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseDownActionAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<EditorMouseEvent, Unit> Handler;

            public MouseDownActionAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            /// <summary>
            /// Called with the component, builder and starting index, and returns the number after
            /// the one this attribute writes at.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // Binds through MouseUpActionFunc, whose Invoke only forwards the event to
                // Handler, so the mouse-down handler receives the event as is. With an Action, the
                // callback's work ends as soon as the handler returns.
                builder.AddAttribute<EditorMouseEvent>(arg0, "OnMouseDownOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditorMouseEvent>(comp, new Action<EditorMouseEvent>(new MouseUpActionFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Holds an asynchronous mouse-down handler. In this class, only MouseDownTaskAttribute
        /// uses it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseDownTaskFunc
        {
            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public MouseDownTaskFunc(FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.Handler = fn;
            }

            internal Task Invoke(EditorMouseEvent x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Writes OnMouseDownOriginal for an asynchronous handler. It uses the same parameter name
        /// as MouseDownActionAttribute; the two differ only in the delegate built around the
        /// handler.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseDownTaskAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public MouseDownTaskAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // A Func returning Task makes the EventCallback await the handler's Task before it
                // completes, unlike the Action form above.
                builder.AddAttribute<EditorMouseEvent>(arg0, "OnMouseDownOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditorMouseEvent>(comp, new Func<EditorMouseEvent, Task>(new MouseDownTaskFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Forwards context-menu events to a synchronous F# handler and discards its Unit result.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ContextMenuActionFunc
        {
            public FSharpFunc<EditorMouseEvent, Unit> Handler;

            public ContextMenuActionFunc(FSharpFunc<EditorMouseEvent, Unit> fn)
            {
                this.Handler = fn;
            }

            internal void Invoke(EditorMouseEvent delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds the OnContextMenuOriginal callback for a synchronous handler after the preceding
        /// fragment has written its attributes.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ContextMenuActionAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<EditorMouseEvent, Unit> Handler;

            public ContextMenuActionAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            /// <summary>
            /// The same render-then-append steps as the mouse attributes; only the parameter name
            /// and the holder type differ.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // A new ContextMenuActionFunc is made on each call, so the callback always wraps
                // the Handler this attribute instance was built with.
                builder.AddAttribute<EditorMouseEvent>(arg0, "OnContextMenuOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditorMouseEvent>(comp, new Action<EditorMouseEvent>(new ContextMenuActionFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Asynchronous context-menu holder. Invoke hands back the handler's Task without awaiting
        /// it, so completion and failure of that Task are seen by whoever awaits the callback.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ContextMenuTaskFunc
        {
            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public ContextMenuTaskFunc(FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.Handler = fn;
            }

            internal Task Invoke(EditorMouseEvent x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Writes OnContextMenuOriginal with a handler whose Task the callback awaits.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ContextMenuTaskAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public ContextMenuTaskAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // The receiver, the sequence slot and the returned arg0 + 1 follow the same rules
                // as every other attribute type here.
                builder.AddAttribute<EditorMouseEvent>(arg0, "OnContextMenuOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditorMouseEvent>(comp, new Func<EditorMouseEvent, Task>(new ContextMenuTaskFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Forwards mouse-move events to a synchronous handler, calling it once for each event
        /// delivered to the callback.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseMoveActionFunc
        {
            public FSharpFunc<EditorMouseEvent, Unit> Handler;

            public MouseMoveActionFunc(FSharpFunc<EditorMouseEvent, Unit> fn)
            {
                this.Handler = fn;
            }

            internal void Invoke(EditorMouseEvent delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnMouseMoveOriginal for a synchronous handler after the preceding fragment.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseMoveActionAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<EditorMouseEvent, Unit> Handler;

            public MouseMoveActionAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // With comp as the receiver, each mouse-move event delivered here can also trigger
                // a re-render of that component if it handles events.
                builder.AddAttribute<EditorMouseEvent>(arg0, "OnMouseMoveOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditorMouseEvent>(comp, new Action<EditorMouseEvent>(new MouseMoveActionFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Holds an asynchronous mouse-move handler so its Task&lt;Unit&gt; can be returned as the
        /// Task the callback awaits.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseMoveTaskFunc
        {
            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public MouseMoveTaskFunc(FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.Handler = fn;
            }

            internal Task Invoke(EditorMouseEvent x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Writes OnMouseMoveOriginal for an asynchronous handler, using the next sequence number
        /// the earlier fragment returns.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseMoveTaskAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

            public MouseMoveTaskAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                builder.AddAttribute<EditorMouseEvent>(arg0, "OnMouseMoveOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditorMouseEvent>(comp, new Func<EditorMouseEvent, Task>(new MouseMoveTaskFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Mouse-leave handlers take PartialEditorMouseEvent instead of EditorMouseEvent, so this
        /// holder and the two mouse-leave attribute types are typed to match.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseLeaveActionFunc
        {
            public FSharpFunc<PartialEditorMouseEvent, Unit> Handler;

            public MouseLeaveActionFunc(FSharpFunc<PartialEditorMouseEvent, Unit> fn)
            {
                this.Handler = fn;
            }

            internal void Invoke(PartialEditorMouseEvent delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnMouseLeaveOriginal for a synchronous handler of PartialEditorMouseEvent.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseLeaveActionAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<PartialEditorMouseEvent, Unit> Handler;

            public MouseLeaveActionAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<PartialEditorMouseEvent, Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // The type arguments of AddAttribute and EventCallback.Factory.Create must both
                // match the handler's PartialEditorMouseEvent parameter, or the Action built
                // around the holder would not convert.
                builder.AddAttribute<PartialEditorMouseEvent>(arg0, "OnMouseLeaveOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PartialEditorMouseEvent>(comp, new Action<PartialEditorMouseEvent>(new MouseLeaveActionFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Holds an asynchronous mouse-leave handler. Its Invoke returns the handler's Task typed
        /// as Task to fit a Func of PartialEditorMouseEvent.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseLeaveTaskFunc
        {
            public FSharpFunc<PartialEditorMouseEvent, Task<Unit>> Handler;

            public MouseLeaveTaskFunc(FSharpFunc<PartialEditorMouseEvent, Task<Unit>> fn)
            {
                this.Handler = fn;
            }

            internal Task Invoke(PartialEditorMouseEvent x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Writes OnMouseLeaveOriginal for an asynchronous handler after the preceding fragment.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseLeaveTaskAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<PartialEditorMouseEvent, Task<Unit>> Handler;

            public MouseLeaveTaskAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<PartialEditorMouseEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // Awaited like the other task-based callbacks; the attribute still takes exactly
                // one sequence number.
                builder.AddAttribute<PartialEditorMouseEvent>(arg0, "OnMouseLeaveOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PartialEditorMouseEvent>(comp, new Func<PartialEditorMouseEvent, Task>(new MouseLeaveTaskFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Keyboard holders carry KeyboardEvent instead of a mouse event; otherwise they forward to
        /// the handler just as the mouse holders do.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class KeyUpActionFunc
        {
            public FSharpFunc<KeyboardEvent, Unit> Handler;

            public KeyUpActionFunc(FSharpFunc<KeyboardEvent, Unit> fn)
            {
                this.Handler = fn;
            }

            internal void Invoke(KeyboardEvent delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnKeyUpOriginal for a synchronous keyboard handler after the preceding fragment.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class KeyUpActionAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<KeyboardEvent, Unit> Handler;

            public KeyUpActionAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<KeyboardEvent, Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // Example: if render returns 8, the key-up callback goes at 8 and the method
                // returns 9.
                builder.AddAttribute<KeyboardEvent>(arg0, "OnKeyUpOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<KeyboardEvent>(comp, new Action<KeyboardEvent>(new KeyUpActionFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Holds an asynchronous key-up handler whose Task the callback awaits.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class KeyUpTaskFunc
        {
            public FSharpFunc<KeyboardEvent, Task<Unit>> Handler;

            public KeyUpTaskFunc(FSharpFunc<KeyboardEvent, Task<Unit>> fn)
            {
                this.Handler = fn;
            }

            internal Task Invoke(KeyboardEvent x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Writes OnKeyUpOriginal for an asynchronous handler, sharing the parameter name with
        /// KeyUpActionAttribute.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class KeyUpTaskAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<KeyboardEvent, Task<Unit>> Handler;

            public KeyUpTaskAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<KeyboardEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // A Func returning Task keeps the EventCallback pending until the key-up handler's
                // Task completes.
                builder.AddAttribute<KeyboardEvent>(arg0, "OnKeyUpOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<KeyboardEvent>(comp, new Func<KeyboardEvent, Task>(new KeyUpTaskFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Forwards key-down events to a synchronous handler and drops its Unit result.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class KeyDownActionFunc
        {
            public FSharpFunc<KeyboardEvent, Unit> Handler;

            public KeyDownActionFunc(FSharpFunc<KeyboardEvent, Unit> fn)
            {
                this.Handler = fn;
            }

            internal void Invoke(KeyboardEvent delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnKeyDownOriginal for a synchronous keyboard handler, with the same render-first,
        /// write-at-returned-number order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class KeyDownActionAttribute
        {
            public Fun.Blazor.AttrRenderFragment render;

            public FSharpFunc<KeyboardEvent, Unit> Handler;

            public KeyDownActionAttribute(Fun.Blazor.AttrRenderFragment render, FSharpFunc<KeyboardEvent, Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int arg0 = render.Invoke(comp, builder, index);
                // Passing comp as the receiver lets a component that handles events re-render
                // after the key-down handler returns.
                builder.AddAttribute<KeyboardEvent>(arg0, "OnKeyDownOriginal", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<KeyboardEvent>(comp, new Action<KeyboardEvent>(new KeyDownActionFunc(Handler).Invoke)));
                return arg0 + 1;
            }
        }

        /// <summary>
        /// Holds an asynchronous key-down handler. Invoke returns the handler's Task&lt;Unit&gt;
        /// typed as Task, so it can serve as a Func of KeyboardEvent returning Task.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class KeyDownTaskFunc
        {
            public FSharpFunc<KeyboardEvent, Task<Unit>> Handler;

            public KeyDownTaskFunc(FSharpFunc<KeyboardEvent, Task<Unit>> fn)
            {
                this.Handler = fn;
            }

            /// <summary>
            /// The handler is called right away and its Task is returned without awaiting it, so
            /// the caller awaits it.
            /// </summary>
            internal Task Invoke(KeyboardEvent x)
            {
                return Handler.Invoke(x);
            }
        }
    }
}
