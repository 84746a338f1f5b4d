/*
 * Connects F# callbacks to the event attributes of an editor component from BlazorMonaco, one
 * event per binder. Each binder holds the attribute fragment built so far and an F# function. Its
 * Invoke runs that fragment first, appends one event-callback attribute at the sequence index the
 * fragment returned, and returns the next free index, so binders can be chained into a larger
 * fragment. The attribute value wraps the F# function in a small handler object, and that object's
 * Invoke adapts the function to the Action or Func delegate that EventCallback.Factory accepts.
 * Sync and async variants differ only in the delegate type and in whether a Task goes back to
 * Blazor to be awaited.
 */
using Microsoft.FSharp.Core;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using BlazorMonaco.Editor;
using BlazorMonaco.Languages;
using BlazorMonaco;

namespace MonacoEvents
{
  internal static partial class Builders
  {
    /// <summary>
    /// Binds a synchronous handler to the editor widget blur event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BlurWidgetSyncBinder
    {
      /// <summary>
      /// Fragment that renders the attributes composed before this one. Invoke calls it first, and
      /// the index it returns decides where this binder's attribute goes.
      /// </summary>
      public AttrRenderFragment render;

      /// <summary>
      /// Unit-taking F# callback. Invoke does not call it; it is passed on to a new handler object
      /// on every render.
      /// </summary>
      public FSharpFunc<Unit, Unit> Handler;

      /// <summary>
      /// Both arguments are stored as given, with no null check. A null render throws on the first
      /// Invoke, while a null fn throws only when the event fires.
      /// </summary>
      public BlurWidgetSyncBinder(AttrRenderFragment render, FSharpFunc<Unit, Unit> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The earlier fragment runs first so its attributes keep the lower sequence numbers, and
        // index1 is the first index it left unused. For example, if this is called with index 5
        // and the fragment adds two attributes, index1 is 7.
        int index1 = this.render(comp, builder, index);
        // A new handler wrapper and EventCallback are created on every render. Passing comp as the
        // receiver makes Blazor dispatch the event through that component, and a ComponentBase
        // receiver re-renders after the callback.
        builder.AddAttribute(index1, "OnDidBlurEditorWidgetModified", EventCallback.Factory.Create(comp, new Action(new Builders.BlurWidgetSyncHandler(this.Handler).Invoke)));
        // Continuing the example, the attribute sits at 7 and 8 is returned, which is where the
        // next binder in the chain starts.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes an asynchronous handler when the editor widget loses focus.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BlurWidgetAsyncHandler
    {
      /// <summary>
      /// Async F# callback. Its Task&lt;Unit&gt; is handed back as a plain Task so the
      /// EventCallback can await it.
      /// </summary>
      public FSharpFunc<Unit, Task<Unit>> Handler;

      public BlurWidgetAsyncHandler(FSharpFunc<Unit, Task<Unit>> fn) => this.Handler = fn;

      /// <summary>
      /// F# represents its single unit value as null, so passing null is the normal way to call a
      /// unit-taking function. Task&lt;Unit&gt; converts implicitly to the Task return type.
      /// </summary>
      internal Task Invoke() => this.Handler.Invoke((Unit) null);
    }

    /// <summary>
    /// Binds an asynchronous handler to the editor widget blur event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BlurWidgetAsyncBinder
    {
      /// <summary>
      /// Earlier fragment, run before this binder adds its own attribute.
      /// </summary>
      public AttrRenderFragment render;
      /// <summary>
      /// Stored only so each render can wrap it in a fresh BlurWidgetAsyncHandler.
      /// </summary>
      public FSharpFunc<Unit, Task<Unit>> Handler;

      public BlurWidgetAsyncBinder(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Same ordering as the sync binder: the earlier fragment claims its indices before this
        // attribute is added.
        int index1 = this.render(comp, builder, index);
        // Func<Task> is used instead of Action, so the EventCallback receives the handler's task
        // and awaits it rather than treating the handler as done once it returns.
        builder.AddAttribute(index1, "OnDidBlurEditorWidgetModified", EventCallback.Factory.Create(comp, new Func<Task>(new Builders.BlurWidgetAsyncHandler(this.Handler).Invoke)));
        // Exactly one attribute is added, so the returned index is always one past the slot just
        // used.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes a synchronous handler when the editor starts a composition.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionStartSyncHandler
    {
      /// <summary>
      /// Unit-taking callback for the composition start event, called once per event.
      /// </summary>
      public FSharpFunc<Unit, Unit> Handler;

      public CompositionStartSyncHandler(FSharpFunc<Unit, Unit> fn) => this.Handler = fn;

      /// <summary>
      /// The F# function's unit result is discarded, matching the void Action the binder builds
      /// from this method.
      /// </summary>
      internal void Invoke() => this.Handler.Invoke((Unit) null);
    }

    /// <summary>
    /// Binds a synchronous handler to the editor composition start event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionStartSyncBinder
    {
      /// <summary>
      /// Attributes rendered before this one.
      /// </summary>
      public AttrRenderFragment render;
      public FSharpFunc<Unit, Unit> Handler;

      public CompositionStartSyncBinder(AttrRenderFragment render, FSharpFunc<Unit, Unit> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      /// <summary>
      /// Same contract as the other binders: it takes the next free sequence index and returns the
      /// one after the attribute it adds.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render(comp, builder, index);
        // The attribute name is the only thing that separates this from the blur binder. Blazor
        // binds attributes to component parameters by name, so it must match a parameter the
        // editor component declares.
        builder.AddAttribute(index1, "OnDidCompositionStartModified", EventCallback.Factory.Create(comp, new Action(new Builders.CompositionStartSyncHandler(this.Handler).Invoke)));
        // One slot used, one added to the index.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes an asynchronous handler when the editor starts a composition.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionStartAsyncHandler
    {
      /// <summary>
      /// Async callback for composition start.
      /// </summary>
      public FSharpFunc<Unit, Task<Unit>> Handler;

      public CompositionStartAsyncHandler(FSharpFunc<Unit, Task<Unit>> fn) => this.Handler = fn;

      /// <summary>
      /// The null argument is F#'s unit value. The returned task is passed straight through so
      /// Blazor can await the callback.
      /// </summary>
      internal Task Invoke() => this.Handler.Invoke((Unit) null);
    }

    /// <summary>
    /// Binds an asynchronous handler to the editor composition start event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionStartAsyncBinder
    {
      public AttrRenderFragment render;
      /// <summary>
      /// Async callback, wrapped in a new CompositionStartAsyncHandler each time Invoke runs.
      /// </summary>
      public FSharpFunc<Unit, Task<Unit>> Handler;

      public CompositionStartAsyncBinder(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Earlier attributes go first so sequence numbers stay in increasing order.
        int index1 = this.render(comp, builder, index);
        // The Func<Task> overload makes the EventCallback await the composition start handler.
        builder.AddAttribute(index1, "OnDidCompositionStartModified", EventCallback.Factory.Create(comp, new Func<Task>(new Builders.CompositionStartAsyncHandler(this.Handler).Invoke)));
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes a synchronous handler when the editor ends a composition.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionEndSyncHandler
    {
      /// <summary>
      /// Callback for the composition end event.
      /// </summary>
      public FSharpFunc<Unit, Unit> Handler;

      public CompositionEndSyncHandler(FSharpFunc<Unit, Unit> fn) => this.Handler = fn;

      /// <summary>
      /// Calls the F# function with unit and drops its unit result.
      /// </summary>
      internal void Invoke() => this.Handler.Invoke((Unit) null);
    }

    /// <summary>
    /// Binds a synchronous handler to the editor composition end event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionEndSyncBinder
    {
      public AttrRenderFragment render;
      /// <summary>
      /// Callback held until render time; it is not called inside Invoke.
      /// </summary>
      public FSharpFunc<Unit, Unit> Handler;

      public CompositionEndSyncBinder(AttrRenderFragment render, FSharpFunc<Unit, Unit> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // index1 is the first index the earlier fragment did not use.
        int index1 = this.render(comp, builder, index);
        // Registered under the composition end attribute name. The handler object is rebuilt on
        // each render, so a later change to Handler takes effect on the next render.
        builder.AddAttribute(index1, "OnDidCompositionEndModified", EventCallback.Factory.Create(comp, new Action(new Builders.CompositionEndSyncHandler(this.Handler).Invoke)));
        // Returns the index for whatever attribute is chained after this one.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes an asynchronous handler when the editor ends a composition.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionEndAsyncHandler
    {
      /// <summary>
      /// Async callback for composition end.
      /// </summary>
      public FSharpFunc<Unit, Task<Unit>> Handler;

      public CompositionEndAsyncHandler(FSharpFunc<Unit, Task<Unit>> fn) => this.Handler = fn;

      /// <summary>
      /// The Task&lt;Unit&gt; from F# is returned as Task, and its unit result is ignored by
      /// Blazor.
      /// </summary>
      internal Task Invoke() => this.Handler.Invoke((Unit) null);
    }

    /// <summary>
    /// Binds an asynchronous handler to the editor composition end event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompositionEndAsyncBinder
    {
      public AttrRenderFragment render;
      /// <summary>
      /// Async callback wrapped per render in a CompositionEndAsyncHandler.
      /// </summary>
      public FSharpFunc<Unit, Task<Unit>> Handler;

      public CompositionEndAsyncBinder(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Runs the earlier fragment before adding this attribute.
        int index1 = this.render(comp, builder, index);
        // The Func<Task> overload lets Blazor await the composition end callback.
        builder.AddAttribute(index1, "OnDidCompositionEndModified", EventCallback.Factory.Create(comp, new Func<Task>(new Builders.CompositionEndAsyncHandler(this.Handler).Invoke)));
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes a synchronous handler when content is pasted into the editor.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PasteSyncHandler
    {
      /// <summary>
      /// Callback that receives the PasteEvent raised by the editor.
      /// </summary>
      public FSharpFunc<PasteEvent, Unit> Handler;

      public PasteSyncHandler(FSharpFunc<PasteEvent, Unit> fn) => this.Handler = fn;

      /// <summary>
      /// The event object is passed to the F# function unchanged.
      /// </summary>
      internal void Invoke(PasteEvent delegateArg0) => this.Handler.Invoke(delegateArg0);
    }

    /// <summary>
    /// Binds a synchronous handler to the editor paste event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PasteSyncBinder
    {
      public AttrRenderFragment render;
      public FSharpFunc<PasteEvent, Unit> Handler;

      /// <summary>
      /// Stores the fragment and the paste callback. Neither is used until Invoke runs.
      /// </summary>
      public PasteSyncBinder(AttrRenderFragment render, FSharpFunc<PasteEvent, Unit> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The earlier attributes claim their sequence numbers first.
        int index1 = this.render(comp, builder, index);
        // Generic overloads are used because this callback carries a PasteEvent, so the
        // EventCallback<PasteEvent> delivers the editor's argument to the handler's Invoke.
        builder.AddAttribute<PasteEvent>(index1, "OnDidPasteModified", EventCallback.Factory.Create<PasteEvent>(comp, new Action<PasteEvent>(new Builders.PasteSyncHandler(this.Handler).Invoke)));
        // Next free index after the paste attribute.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes an asynchronous handler when content is pasted into the editor.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PasteAsyncHandler
    {
      /// <summary>
      /// Async paste callback returning Task&lt;Unit&gt;.
      /// </summary>
      public FSharpFunc<PasteEvent, Task<Unit>> Handler;

      public PasteAsyncHandler(FSharpFunc<PasteEvent, Task<Unit>> fn) => this.Handler = fn;

      /// <summary>
      /// Passes the PasteEvent through and returns the F# task as a plain Task.
      /// </summary>
      internal Task Invoke(PasteEvent x) => this.Handler.Invoke(x);
    }

    /// <summary>
    /// Binds an asynchronous handler to the editor paste event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PasteAsyncBinder
    {
      public AttrRenderFragment render;
      public FSharpFunc<PasteEvent, Task<Unit>> Handler;

      /// <summary>
      /// Keeps the fragment and async paste callback for later rendering.
      /// </summary>
      public PasteAsyncBinder(AttrRenderFragment render, FSharpFunc<PasteEvent, Task<Unit>> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render(comp, builder, index);
        // Func<PasteEvent, Task> makes the typed EventCallback both pass the paste argument and
        // await the returned task.
        builder.AddAttribute<PasteEvent>(index1, "OnDidPasteModified", EventCallback.Factory.Create<PasteEvent>(comp, new Func<PasteEvent, Task>(new Builders.PasteAsyncHandler(this.Handler).Invoke)));
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes a synchronous handler for the editor's mouse up event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseUpSyncHandler
    {
      /// <summary>
      /// Callback for mouse up, receiving the editor's EditorMouseEvent.
      /// </summary>
      public FSharpFunc<EditorMouseEvent, Unit> Handler;

      public MouseUpSyncHandler(FSharpFunc<EditorMouseEvent, Unit> fn) => this.Handler = fn;

      /// <summary>
      /// The mouse event goes straight to the F# function, and the unit result is discarded.
      /// </summary>
      internal void Invoke(EditorMouseEvent delegateArg0) => this.Handler.Invoke(delegateArg0);
    }

    /// <summary>
    /// Binds a synchronous handler to the editor's mouse up event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseUpSyncBinder
    {
      public AttrRenderFragment render;
      public FSharpFunc<EditorMouseEvent, Unit> Handler;

      /// <summary>
      /// The mouse binders follow the same pattern as the paste binders, using EditorMouseEvent as
      /// the event argument type.
      /// </summary>
      public MouseUpSyncBinder(AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Unit> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Earlier attributes are rendered before the mouse up attribute.
        int index1 = this.render(comp, builder, index);
        // Adds a typed EventCallback<EditorMouseEvent> under the mouse up attribute name, with
        // comp as the receiver.
        builder.AddAttribute<EditorMouseEvent>(index1, "OnMouseUpModified", EventCallback.Factory.Create<EditorMouseEvent>(comp, new Action<EditorMouseEvent>(new Builders.MouseUpSyncHandler(this.Handler).Invoke)));
        // One attribute added, so the index advances by one.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes an asynchronous handler for the editor's mouse up event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseUpAsyncHandler
    {
      /// <summary>
      /// Async mouse up callback.
      /// </summary>
      public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

      public MouseUpAsyncHandler(FSharpFunc<EditorMouseEvent, Task<Unit>> fn) => this.Handler = fn;

      /// <summary>
      /// Returns the F# Task&lt;Unit&gt; as Task for Blazor to await.
      /// </summary>
      internal Task Invoke(EditorMouseEvent x) => this.Handler.Invoke(x);
    }

    /// <summary>
    /// Binds an asynchronous handler to the editor's mouse up event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseUpAsyncBinder
    {
      public AttrRenderFragment render;
      public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

      public MouseUpAsyncBinder(AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // index1 marks where the mouse up attribute goes.
        int index1 = this.render(comp, builder, index);
        // The async overload awaits the handler's task for each mouse up event.
        builder.AddAttribute<EditorMouseEvent>(index1, "OnMouseUpModified", EventCallback.Factory.Create<EditorMouseEvent>(comp, new Func<EditorMouseEvent, Task>(new Builders.MouseUpAsyncHandler(this.Handler).Invoke)));
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes a synchronous handler for the editor's mouse down event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseDownSyncHandler
    {
      /// <summary>
      /// Callback for mouse down, receiving the editor's EditorMouseEvent.
      /// </summary>
      public FSharpFunc<EditorMouseEvent, Unit> Handler;

      public MouseDownSyncHandler(FSharpFunc<EditorMouseEvent, Unit> fn) => this.Handler = fn;

      /// <summary>
      /// Passes the event argument through unchanged and ignores the unit result.
      /// </summary>
      internal void Invoke(EditorMouseEvent delegateArg0) => this.Handler.Invoke(delegateArg0);
    }

    /// <summary>
    /// Binds a synchronous handler to the editor's mouse down event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseDownSyncBinder
    {
      public AttrRenderFragment render;
      public FSharpFunc<EditorMouseEvent, Unit> Handler;

      public MouseDownSyncBinder(AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Unit> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The earlier fragment runs first to keep sequence numbers increasing.
        int index1 = this.render(comp, builder, index);
        // This binder is identical to the mouse up binder except for the attribute name, which
        // picks the mouse down parameter instead.
        builder.AddAttribute<EditorMouseEvent>(index1, "OnMouseDownModified", EventCallback.Factory.Create<EditorMouseEvent>(comp, new Action<EditorMouseEvent>(new Builders.MouseDownSyncHandler(this.Handler).Invoke)));
        // Returns the slot after the mouse down attribute.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes an asynchronous handler for the editor's mouse down event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseDownAsyncHandler
    {
      /// <summary>
      /// Async mouse down callback.
      /// </summary>
      public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

      public MouseDownAsyncHandler(FSharpFunc<EditorMouseEvent, Task<Unit>> fn) => this.Handler = fn;

      /// <summary>
      /// Hands the mouse event to the F# function and returns its task.
      /// </summary>
      internal Task Invoke(EditorMouseEvent x) => this.Handler.Invoke(x);
    }

    /// <summary>
    /// Binds an asynchronous handler to the editor's mouse down event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseDownAsyncBinder
    {
      public AttrRenderFragment render;
      public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

      public MouseDownAsyncBinder(AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Task<Unit>> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render(comp, builder, index);
        // Func<EditorMouseEvent, Task> lets Blazor await the mouse down handler.
        builder.AddAttribute<EditorMouseEvent>(index1, "OnMouseDownModified", EventCallback.Factory.Create<EditorMouseEvent>(comp, new Func<EditorMouseEvent, Task>(new Builders.MouseDownAsyncHandler(this.Handler).Invoke)));
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes a synchronous handler for the editor's context menu event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContextMenuSyncHandler
    {
      /// <summary>
      /// Callback for the context menu event. It gets the same EditorMouseEvent type as the mouse
      /// handlers.
      /// </summary>
      public FSharpFunc<EditorMouseEvent, Unit> Handler;

      public ContextMenuSyncHandler(FSharpFunc<EditorMouseEvent, Unit> fn) => this.Handler = fn;

      /// <summary>
      /// Forwards the event and drops the F# unit result.
      /// </summary>
      internal void Invoke(EditorMouseEvent delegateArg0) => this.Handler.Invoke(delegateArg0);
    }

    /// <summary>
    /// Binds a synchronous handler to the editor's context menu event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContextMenuSyncBinder
    {
      public AttrRenderFragment render;
      public FSharpFunc<EditorMouseEvent, Unit> Handler;

      public ContextMenuSyncBinder(AttrRenderFragment render, FSharpFunc<EditorMouseEvent, Unit> fn)
      {
        this.render = render;
        this.Handler = fn;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Earlier attributes are added before the context menu attribute.
        int index1 = this.render(comp, builder, index);
        // Registered under the context menu attribute name. Otherwise it is built the same way as
        // the mouse binders, with a new ContextMenuSyncHandler on every render.
        builder.AddAttribute<EditorMouseEvent>(index1, "OnContextMenuModified", EventCallback.Factory.Create<EditorMouseEvent>(comp, new Action<EditorMouseEvent>(new Builders.ContextMenuSyncHandler(this.Handler).Invoke)));
        // Advances past the single attribute just added.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Invokes an asynchronous handler for the editor's context menu event.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContextMenuAsyncHandler
    {
      /// <summary>
      /// Async context menu callback taking the editor's mouse event.
      /// </summary>
      public FSharpFunc<EditorMouseEvent, Task<Unit>> Handler;

      public ContextMenuAsyncHandler(FSharpFunc<EditorMouseEvent, Task<Unit>> fn) => this.Handler = fn;

      /// <summary>
      /// Forwards the event and returns the F# Task&lt;Unit&gt; as a Task, the shape a
      /// Func&lt;EditorMouseEvent, Task&gt; delegate needs.
      /// </summary>
      internal Task Invoke(EditorMouseEvent x) => this.Handler.Invoke(x);
    }
  }
}
